/*
 * Base track bar whose XML state is read and written through its GSysCtrl, and whose range starts
 * out as the full int span.
 */
using System;
using System.Windows.Forms;


using CyveRio;


/*
   TorreVia_BaseTrackBar.cs
*/

namespace GSys
{
	public abstract partial class GBaseTrackBar : SysTrackBarBase
	{
   	// static

		static GXmlEnumProps _Props;

		static GBaseTrackBar ()
		{
		   InitStatic ();
		}

		public GBaseTrackBar ()
		{
			bool ok = false;
			try
			{
			   InitInst ();
			   ok = true;
			}
			finally
			{
			   if (! ok)
				{
				   Dispose (true);
				}
			}
		}

		public void MakeShowBox ()
		{
		}

		public void MakeEditBox ()
		{
		}

		/// <summary>
		/// Mirror of ExecStateToXmlDoc: the shared control state is read.
		/// </summary>
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
		    GSysCtrl.StateFromXmlDoc(inxml);
		}
		protected override void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
		{
		   // Design state is written by GSysCtrl alone.
		   GSysCtrl.StateToXmlDoc (inxml, fmt);
		}

		private void InitInst ()
		{
		   // Minimum is set first, and int.MinValue can never exceed the current Maximum, so
		   // afterwards every int Value is accepted until the range is changed.
		   this.Minimum = int.MinValue;
			this.Maximum = int.MaxValue;
		}

		private enum IdProp { PIdMinimum = 0, PIdMaximum }

		private static void InitStatic ()
		{
		   _Props = new GXmlEnumProps ();
			_Props.Props = System.Enum.GetNames (typeof (IdProp) );
		}
	}
}
