/*
 * A Button that turns certain key messages into EnterPressed, CuupPressed and CudwPressed events,
 * picking the case by the value Util.KeyLParam gets from the message. An enter message also has
 * its WParam rewritten to Keys.Execute before the base class processes it. The write-only keyLeft,
 * keyRight, keyUp and keyDown properties decide, through IsInputKey, which arrow keys the button
 * keeps and which are left to the form.
 */
using System;
using System.Windows.Forms;
namespace CyveRio.DsgControls {
#region public class EnterButton : Button 
	public class EnterButton : Button
	{
		/// <summary>
		/// Set by OnEnterPressed and cleared right after the check in ProcessKeyEventArgs, so each
		/// matching enter message raises EnterPressed once.
		/// </summary>
		bool stopEnter=false;
		bool left=false;
		bool right=false;
		bool up=false;
		bool down=false;
		
		public bool keyLeft
		{
			set
			{ left = value;}
		}
		public bool keyRight
		{
			set
			{ right = value;}
		}
		public bool keyUp
		{
			set
			{ up = value;}
		}
		public bool keyDown
		{
			set
			{ down = value;}
		}
		// process our events
		protected override bool ProcessKeyEventArgs(ref Message m)
		{
			int key=Util.KeyLParam(m);
			switch(key)
			{
				case 0x11c0001: // enter (2)
					if(!stopEnter)
						OnEnterPressed(null);
					stopEnter=false;
					m.WParam = (IntPtr)Keys.Execute;
					break;
				case 0x1c0001: // del
					break;
				case 0x1480001: // cuup (3061)
					OnCuupPressed(null);
					break;
				case 0x1500001: // cudw (3062)
					OnCudwPressed(null);
					break;
			}
			return base.ProcessKeyEventArgs(ref m);
		}		
		public event EventHandler
			EnterPressed;
		protected virtual void OnEnterPressed(EventArgs ea)
		{
			stopEnter=true;
			if (EnterPressed != null)
			{
				EnterPressed(this,ea);
			}
		}
		public event EventHandler
			CuupPressed;
		protected virtual void OnCuupPressed(EventArgs ea)
		{
			if (CuupPressed != null)
			{
				CuupPressed(this,ea);
			}
		}
		public event EventHandler
			CudwPressed;
		protected virtual void OnCudwPressed(EventArgs ea)
		{
			if (CudwPressed != null)
			{
				CudwPressed(this,ea);
			}
		}
		// this sort of keyboard events get consumed by
		// the form if we don't catch these
		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys count as input keys by default; setting the matching key property to true
			// returns false so the form handles that arrow instead.
			bool ret=true;
			switch(keyData)
			  {        
			  case Keys.Left:
				  if(left)
                    ret=false;
				  break;
			  case Keys.Right:
				  if(right)
                    ret=false;
				  break;
			  case Keys.Up:
				  if(up)
                    ret=false;
				  break;
			  case Keys.Down:
				  if(down)
                    ret=false;
				  break;
			  default: 
                ret=base.IsInputKey (keyData); // preprocess all other keys for inputing
                break;
			  }
			return ret;
		}
	}
#endregion public class EnterButton : Button
}
