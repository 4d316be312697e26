/*
 * Two designer bases give the dialog controls and the containers the same BindTo verb. Initialize
 * keeps the component and builds the verb list, and invoking the verb opens an EditBindTo dialog
 * for that component. The empty subclasses below only choose a base: the container base for SVG
 * panels and tab controls, the plain one for the rest.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using RalreRix.QControls;

namespace RalreRix.QDesigner {
	/// <summary>
	/// Designer of the dialog controls: adds the "BindTo" verb, which edits the control's binding
	/// in an EditBindTo dialog shown through IUIService (as QWebBrowserDesigner).
	/// </summary>
	public class QControlDesigner : ControlDesigner {
		private DesignerVerbCollection verbs;
		private IComponent comp;

		public override void Initialize(IComponent c){
			// The component is stored before base.Initialize so that OnBindTo can later hand it to
			// EditBindTo.
			comp = c;
			base.Initialize(comp);
			verbs = new DesignerVerbCollection();
			verbs.Add(new DesignerVerb("BindTo", new EventHandler(OnBindTo), new CommandID(new Guid("00000000000000000000000000000000"), 1)));
		}

		public override DesignerVerbCollection Verbs{
			get { return verbs; }
		}

		private void OnBindTo(object sender, EventArgs e) {
			// Without an IUIService the verb does nothing. The dialog's result is not read here.
			IUIService ui = (IUIService)GetService(typeof(IUIService));
			if (ui != null) {
				EditBindTo dlg = new EditBindTo(comp);
				ui.ShowDialog(dlg);
			}
		}
	}

	/// <summary>Designer of the dialog containers (group box, panel, tab page): children can be dropped in.</summary>
	public class QParentControlDesigner : ParentControlDesigner {
		private DesignerVerbCollection verbs;
		private IComponent comp;

		/// <summary>
		/// Same verb setup as QControlDesigner, but on ParentControlDesigner so that containers
		/// accept dropped children.
		/// </summary>
		public override void Initialize(IComponent c){
			comp = c;
			base.Initialize(comp);
			verbs = new DesignerVerbCollection();
			verbs.Add(new DesignerVerb("BindTo", new EventHandler(OnBindTo), new CommandID(new Guid("00000000000000000000000000000000"), 1)));
		}

		public override DesignerVerbCollection Verbs{
			get { return verbs; }
		}

		private void OnBindTo(object sender, EventArgs e) {
			IUIService ui = (IUIService)GetService(typeof(IUIService));
			if (ui != null) {
				EditBindTo dlg = new EditBindTo(comp);
				ui.ShowDialog(dlg);
			}
		}
	}

	public class QButtonDesigner : QControlDesigner {}
	public class QLabelDesigner : QControlDesigner {}
	public class PictureBox2Designer : QControlDesigner {}
	public class SvgButtonDesigner : QControlDesigner {}
	public class XmlTreeViewDesigner : QControlDesigner {}
	public class XmlEditControlDesigner : QControlDesigner {}
	public class SvgPanelDesigner : QParentControlDesigner {}
	public class QTabControlDesigner : QParentControlDesigner {}
}
