/*
 * A light-gray panel that lays out GSysSimpleRB buttons and labels and passes child click
 * notifications up to its parent. Each Add method creates the control, sets the width only when it
 * is positive, docks it (Left by default), adds it to Controls and returns it so the caller can
 * configure it further.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
	public class GSysRBPanel : Panel, IClickable
	{
		public GSysRBPanel ()
		{
			var instanceCreated = false;
			try
			{
				InitInst ();
				instanceCreated = true;
			}
			finally {
				// If InitInst throws, the half-built panel is disposed before the exception leaves
				// the constructor.
				if (instanceCreated == false)
					Dispose(true);
			}
		}

		public virtual void ChildClicked (object o, uint at)
		{
			// Forwards the call unchanged only when the parent also implements IClickable, so
			// clicks bubble up a chain of such containers and stop at the first parent that does
			// not.
			var pp = Parent as IClickable;
            if (pp != null)
                pp.ChildClicked(o, at);
        }

        public GSysSimpleRB AddNewButton(int w, string text)
        {
            return AddNewButton(w, text, DockStyle.Left);
        }

        public GSysSimpleRB AddNewButton(int w, string text, DockStyle dst)
        {
            GSysSimpleRB crb = new GSysSimpleRB();
            if (w > 0)
                crb.Width = w;
            crb.Dock = dst;
            crb.Text = text;
            Controls.Add(crb);
            return crb;
        }

        public Label AddLabel(int w, string text)
        {
            return AddLabel(w, text, DockStyle.Left);
        }

        public Label AddLabel(int w, string text, DockStyle dst)
        {
            var lbl = new Label();
            if (w > 0)
                lbl.Width = w;
            lbl.Dock = dst;
            lbl.Text = text;
            Controls.Add(lbl);
            return lbl;
        }

        private void InitInst()
        {
            BackColor = Color.LightGray;
        }
    }
}
