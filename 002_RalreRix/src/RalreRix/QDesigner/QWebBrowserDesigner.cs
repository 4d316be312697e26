using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using RalreRix.QControls;

namespace RalreRix.QDesigner {
	/// <summary>
	/// Designer for a QWebBrowser.
	/// </summary>
	public class QWebBrowserDesigner : ParentControlDesigner {
		private DesignerVerbCollection verbs;
		private IComponent comp;

		public QWebBrowserDesigner(){}

		public override void Initialize(IComponent c){
			// Kept for OnBindTo, which hands this component to the binding dialog.
			comp = c;
			base.Initialize(comp);

			// Verbs returns null until Initialize has run.
			verbs = new DesignerVerbCollection();
			verbs.Add(new DesignerVerb("BindTo", new EventHandler (OnBindTo), new CommandID(new Guid("00000000000000000000000000000000"), 1 )));
		}

		/// <summary>
		/// The associated actions (DesignerVerbs) for this objects context-menue.
		/// </summary>
		public override DesignerVerbCollection Verbs{
			get {
				return verbs;
			}
		}

		/// <summary>
		/// A method that shows an EditBindTo dialog for this QWebBrowser.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Details about the event.</param>
		private void OnBindTo(object sender, EventArgs e) { 
			IUIService ui = (IUIService)GetService(typeof(IUIService));
			// No dialog is shown when the host offers no IUIService.
			if(ui != null) {
				//create a new bind to window
				EditBindTo dlg = new EditBindTo(comp);
				//show it
				ui.ShowDialog(dlg);
			}
		}


	}//class
}//namespace
