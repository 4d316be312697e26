/*
 * Wraps a Windows Forms control and restores its state from XML. Each child element of the given
 * element is identified through _Props and written either to one property of the wrapped control
 * or to the help fields. Attributes are not read, and unknown child elements are skipped.
 */
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace GSys
{
	 public partial class GSysControl
	 {
		 public GSysControl(Control ctr)
		 {
			 InitInst(ctr);
		 }
		 /// <summary>
		 /// The target receives the actions of the control's context menu and toolbar.
		 /// </summary>
		 public GSysControl(Control ctr, IMenuItemActionTarget target)
		 {
			 InitInst(ctr);
			 _Target = target;
		 }
		 /// <summary>
		 /// Mirror of ExecStateToXmlDoc: reads the same properties back into the control.
		 /// </summary>
		 protected virtual void  ExecStateFromXmlDoc(GXmlElement inxml)
		 {
			 uint i1;
			 // A null element gives a loop bound of 0, so nothing is read; child indexes are
			 // 1-based.
			 for (i1 = 1; i1 <= (inxml == null?0:inxml.Childs); i1 = i1 + 1)
			 {
			 XmlElement xe= inxml.NthXmlEle(i1);
			 if (xe == null)
			continue;
			 GXmlElement gc= new GXmlElement(xe);
			 switch(_Props.GetXmlProp(gc))
			 {
			case (int) GSysControl.IdProp.PIdDock:
			// Dock, Location, Size and Bounds are built from the control's current value together
			// with the element.
			_ctr.Dock = GDockStyle.Style(_ctr.Dock, gc);
			break;

			case (int) GSysControl.IdProp.PIdLocation:
			_ctr.Location = new GPoint(_ctr.Location, gc).Point;
			break;

			case (int) GSysControl.IdProp.PIdSize:
			{ GSize sz= new GSize(_ctr.Size, gc); _ctr.Size = new Size(sz.W, sz.H); }
			break;

			case (int) GSysControl.IdProp.PIdBackColor:
			_ctr.BackColor = Module1.GetColors().GetColor(new GSysString(gc.InText));
			break;

			// Unlike the color, which is always assigned, the cursor is set only when the lookup
			// returns one.
			case (int) GSysControl.IdProp.PIdCursor:
			{ Cursor co= Module1.GetCursors().GetCursor(new GSysString(gc.InText));
			if (co != null)
			_ctr.Cursor = co; }
			break;

			case (int) GSysControl.IdProp.PIdBounds:
			_ctr.Bounds = new GRect(_ctr.Bounds, gc).Rect;
			break;

			case (int) GSysControl.IdProp.PIdText:
			_ctr.Text = new GLanString(gc).Value;
			break;

			case (int) GSysControl.IdProp.PIdHelpUrl:
			_HelpUrl = gc.InText;
			break;

			case (int) GSysControl.IdProp.PIdHelpKwd:
			_HelpKwd = gc.InText;
			break;
			 }
			 }
		 }
	 }
}
