/*
 * Abstract panel base for dialog pages that keeps a title and leaves setup against a view box and
 * worker, and visibility, to subclasses.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using System.Xml.Serialization;
using System.Runtime.InteropServices;


namespace GCad
{
	public abstract class OcDialogPanel : Panel, IDialogPanel
	{
		string _title;
		
		public OcDialogPanel()
		{
			try
			{
				_title=String.Empty;
			}
			catch
			{
				// Disposes the partly built panel before rethrowing the original exception.
				Dispose(true);
				throw;
			}
		}
		
		public virtual string Title
		{
			get {return _title;}
			set {_title=value;}
		}

		protected void BeginInit(Control ctrl)
		{
			// A control without ISupportInitialize is skipped; EndInit follows the same rule, so
			// calls are meant to come in pairs.
			ISupportInitialize supinit=ctrl as ISupportInitialize;
			if (supinit!=null) supinit.BeginInit();
		}
		
		protected void EndInit(Control ctrl)
		{
			ISupportInitialize supinit=ctrl as ISupportInitialize;
			if (supinit!=null) supinit.EndInit();
		}
		
		public abstract void Init(GQViewBox view,GVBWorker state);
		public abstract void SetVisible([MarshalAs(UnmanagedType.U1)] bool v);
	}
}
