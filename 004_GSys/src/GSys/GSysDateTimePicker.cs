#pragma warning disable 28

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public class GSysDateTimePicker : DateTimePicker
	{
		/// <summary>
		/// Signalled when the drop-down closes.
		/// </summary>
		private GEvent waitev;
		
		public GSysDateTimePicker() : base()
		{
			waitev = new GEvent();
			// The picker opens where the mouse is when it is created.
			Point p = Control.MousePosition;
			Location = p;
		}
		
		/// <summary>
		/// This overload leaves waitev null, so WaitForClose would throw.
		/// </summary>
		public GSysDateTimePicker(XmlElement xmle)
		{
		}

		public void WaitForClose()
		{
			// Blocks until the drop-down is closed; calling it on the UI thread would hold up the
			// close it waits for.
			waitev.Wait();
		}
		
		protected override void OnCloseUp(EventArgs ea)
		{
			waitev.Set();
			base.OnCloseUp(ea);
		}
	}
}
