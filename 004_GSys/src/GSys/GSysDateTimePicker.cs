/*
 * Date-time picker that lets a caller block until its drop-down closes: OnCloseUp sets waitev, and
 * WaitForClose waits on it. The parameterless constructor places the picker at the mouse position
 * in screen coordinates and converts it to parent client coordinates once it is parented.
 */
#pragma warning disable 28

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public class GSysDateTimePicker : DateTimePicker
	{
		private GEvent waitev;
		private Point createdAt;
		
		public GSysDateTimePicker() : base()
		{
			waitev = new GEvent();
			Point p = Control.MousePosition;
			createdAt = p;
			// This location is in screen coordinates until a parent is assigned.
			Location = p;
		}
		
		/// <summary>
		/// This overload creates waitev as well, so WaitForClose can be used.
		/// </summary>
		public GSysDateTimePicker(XmlElement xmle)
		{
			waitev = new GEvent();
		}

		protected override void OnParentChanged(EventArgs ea)
		{
			// Converts only if the picker has not been moved since creation. The XML constructor
			// leaves createdAt empty, so that path is skipped.
			if (Parent != null && Location == createdAt && createdAt != Point.Empty)
				Location = Parent.PointToClient(createdAt);
			base.OnParentChanged(ea);
		}

		public void WaitForClose()
		{
			// Pairs with the Set in OnCloseUp.
			waitev.Wait();
		}
		
		protected override void OnCloseUp(EventArgs ea)
		{
			waitev.Set();
			base.OnCloseUp(ea);
		}
	}
}
