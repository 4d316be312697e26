using System;
using System.Drawing.Design;
using System.Windows.Forms;
using CyveRio.DsgControls;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Text box that raises EnterPressed, CuupPressed and CudwPressed from the key message's LParam
	/// instead of letting Enter break the line.
	/// </summary>
	public class EnterTextBox:TextBox
	{
		private bool stopEnter = false;

		protected override bool ProcessKeyEventArgs(ref System.Windows.Forms.Message m)
			// override Enter-Key because of a mulline textbox
			// sending an OnEnterPressed event
		{
			
			int iData = Util.KeyLParam(m);
			// The LParam values are matched exactly, so a different repeat count or flag bits in
			// the message will not match.
			if (iData == 18612225) // enter
			{
				if (!stopEnter)
					this.OnEnterPressed(null);
				// The key-down and the character message of one press carry the same data; the
				// second only clears the flag.
				else
					stopEnter = false;
				// Rewriting WParam makes the base class process a '+' character instead of a line
				// break.
				m.WParam = (System.IntPtr)43; // insert a dummy character "+"
			}
			else if (iData==1835009)	//TAB
			{}
			else if (iData==21495809)	//key_up
				this.OnCuupPressed(null);
			else if (iData==22020097)	//key_down
				this.OnCudwPressed(null);
			return base.ProcessKeyEventArgs (ref m);
		}

		public event System.EventHandler EnterPressed;
		protected virtual void OnEnterPressed(System.EventArgs ea)
		{
			// Set before handlers run, so the next Enter message after this one raises no event.
			stopEnter = true;
			if (EnterPressed != null)
				EnterPressed(this,ea);
		}

		public event System.EventHandler CuupPressed;
		protected virtual void OnCuupPressed(System.EventArgs ea)
		{
			if (CuupPressed != null)
				CuupPressed(this,ea);
		}

		public event System.EventHandler CudwPressed;
		protected virtual void OnCudwPressed(System.EventArgs ea)
		{
			if (CudwPressed != null)
				CudwPressed(this,ea);
		}
	}
}
