/*
 * Builds the fixed toolbars of the design view and a language chooser. DesignToolbar configures a
 * flat 600 by 26 bar at a fixed position and offers CreateTbButton, which tags each button with
 * its name, localizes its tooltip through Util.GetLng and loads its icon into the bar's own
 * ImageList. Each derived toolbar only calls these helpers in order. Pages such as XmlObjectPage
 * switch on the tags, so a tag is the link between a button and its action. ToolStripLanguage
 * lists the language codes and writes the chosen one to Util.ActiveLng.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
	/// <summary>
	/// Toolbar of the design view (as ToolbarSvgEdit): each button's Tag is its name, clicks go to
	/// the view's Toolbar_ButtonClick, which hands them to the selected page.
	/// </summary>
	public class DesignToolbar : ToolBar
	{
		/// <summary>
		/// Per-toolbar image list; each button's ImageIndex points into it.
		/// </summary>
		ImageList icoList;

		/// <summary>
		/// The view whose Toolbar_ButtonClick receives every click on this bar.
		/// </summary>
		protected ViewDesign parent;

		public DesignToolbar(ViewDesign p, string name)
		{
			this.parent = p;
			icoList = new System.Windows.Forms.ImageList();
			this.ImageList = icoList;
			this.Name = name;
			// Dock None together with AutoSize false keeps the bar at the Location and Size set
			// here, instead of the framework docking or resizing it.
			this.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			this.Appearance = ToolBarAppearance.Flat;
			this.Size = new System.Drawing.Size(600, 26);
			this.AutoSize = false;
			this.ButtonSize = new System.Drawing.Size(16, 16);
			this.Divider = false;
			this.Dock = DockStyle.None;
			this.DropDownArrows = true;
			this.Location = new System.Drawing.Point(60, 30);
			this.ShowToolTips = true;
			this.ButtonClick += parent.Toolbar_ButtonClick;
		}

		protected void CreateTbButton(string name, ToolBarButtonStyle style, string tooltip, string image)
		{
			ToolBarButton Tbb = new ToolBarButton();
			Tbb.Style = style;
			// The tag is the string the click handlers compare, such as tbbCode; all separators
			// share tbbSep.
			Tbb.Tag = name;
			Tbb.ToolTipText = Util.GetLng(tooltip);
			// Only buttons with an image add to the list, so the index is the count after adding
			// minus one. In ToolbarDlgDesign the leading separator adds nothing, tbbCut gets 0,
			// tbbCopy 1 and tbbPaste 2.
			if (image != null)
			{
				icoList.Images.Add(CyveRio.Common.ResourceHelper.LoadIcon(image));
				Tbb.ImageIndex = icoList.Images.Count - 1;
			}
			this.Buttons.Add(Tbb);
		}

		protected void CreateSeparator()
		{
			CreateTbButton("tbbSep", ToolBarButtonStyle.Separator, "", null);
		}
	}

	public class ToolbarDlgDesign : DesignToolbar
	{
		public ToolbarDlgDesign(ViewDesign p) : base(p, "tbDlgDesign")
		{
			// Buttons appear in call order, so the order of these calls is the left-to-right order
			// on the bar.
			CreateSeparator();
			CreateTbButton("tbbCut", ToolBarButtonStyle.PushButton, "Cut", "cut.ico");
			CreateTbButton("tbbCopy", ToolBarButtonStyle.PushButton, "Copy", "copy.ico");
			CreateTbButton("tbbPaste", ToolBarButtonStyle.PushButton, "Paste", "paste.ico");
			CreateTbButton("tbbDelete", ToolBarButtonStyle.PushButton, "Delete", "delete.ico");
			CreateSeparator();
			CreateTbButton("tbbGrid", ToolBarButtonStyle.ToggleButton, "show grid", "grid.ico");
			CreateTbButton("tbbSnap", ToolBarButtonStyle.ToggleButton, "snap to grid", "snap.ico");
			CreateTbButton("tbbLayoutMode", ToolBarButtonStyle.PushButton, "layout mode", "layout.ico");
			CreateSeparator();
			CreateTbButton("tbbCode", ToolBarButtonStyle.PushButton, "show code", "code.ico");
			CreateTbButton("tbbLng", ToolBarButtonStyle.PushButton, "edit languages", "lng.ico");
		}
	}

	public class ToolbarSvgDesign : DesignToolbar
	{
		public ToolbarSvgDesign(ViewDesign p) : base(p, "tbSvgDesign")
		{
			CreateSeparator();
			CreateTbButton("tbbDelete", ToolBarButtonStyle.PushButton, "Delete", "delete.ico");
			CreateTbButton("tbbGrid", ToolBarButtonStyle.ToggleButton, "show grid", "grid.ico");
			CreateTbButton("tbbSnap", ToolBarButtonStyle.ToggleButton, "snap to grid", "snap.ico");
			CreateTbButton("tbbToFront", ToolBarButtonStyle.PushButton, "to front", "tofront.ico");
			CreateTbButton("tbbToBack", ToolBarButtonStyle.PushButton, "to back", "toback.ico");
			CreateSeparator();
			CreateTbButton("tbbRect", ToolBarButtonStyle.PushButton, "rectangle", "rect.ico");
			CreateTbButton("tbbCircle", ToolBarButtonStyle.PushButton, "circle", "circle.ico");
			CreateTbButton("tbbEllipse", ToolBarButtonStyle.PushButton, "ellipse", "ellipse.ico");
			CreateTbButton("tbbLine", ToolBarButtonStyle.PushButton, "line", "line.ico");
			CreateTbButton("tbbPath", ToolBarButtonStyle.PushButton, "path", "path.ico");
			CreateTbButton("tbbPolyline", ToolBarButtonStyle.PushButton, "polyline", "polyline.ico");
			CreateTbButton("tbbPolygon", ToolBarButtonStyle.PushButton, "polygon", "polygon.ico");
			CreateTbButton("tbbText", ToolBarButtonStyle.PushButton, "text", "text.ico");
			CreateTbButton("tbbMarkerLine", ToolBarButtonStyle.PushButton, "marker line", "markerline.ico");
			CreateTbButton("tbbImage", ToolBarButtonStyle.PushButton, "image", "image.ico");
			CreateSeparator();
			CreateTbButton("tbbCode", ToolBarButtonStyle.PushButton, "show code", "code.ico");
		}
	}

	/// <summary>
	/// The item-list, extended-XML and table-header toolbars carry only the code button after a
	/// separator.
	/// </summary>
	public class ToolbarItemListDesign : DesignToolbar
	{
		public ToolbarItemListDesign(ViewDesign p) : base(p, "tbItemListDesign")
		{
			CreateSeparator();
			CreateTbButton("tbbCode", ToolBarButtonStyle.PushButton, "show code", "code.ico");
		}
	}

	public class ToolbarXmlEdit : DesignToolbar
	{
		public ToolbarXmlEdit(ViewDesign p) : base(p, "tbXmlEdit")
		{
			CreateSeparator();
			// tbbDesign reuses code.ico; each call loads the icon again into this bar's own list.
			CreateTbButton("tbbDesign", ToolBarButtonStyle.PushButton, "show design", "code.ico");
			CreateTbButton("tbbComment", ToolBarButtonStyle.PushButton, "comment code", "comment.ico");
			CreateTbButton("tbbUncomment", ToolBarButtonStyle.PushButton, "uncomment code", "uncomment.ico");
		}
	}

	public class ToolbarLngEdit : DesignToolbar
	{
		public ToolbarLngEdit(ViewDesign p) : base(p, "tbLngEdit")
		{
			CreateSeparator();
			CreateTbButton("tbbDesign", ToolBarButtonStyle.PushButton, "show design", "code.ico");
			CreateTbButton("tbbCode", ToolBarButtonStyle.PushButton, "show code", "code.ico");
		}
	}

	public class ToolbarExtXmlEdit : DesignToolbar
	{
		public ToolbarExtXmlEdit(ViewDesign p) : base(p, "tbExtXmlEdit")
		{
			CreateSeparator();
			CreateTbButton("tbbCode", ToolBarButtonStyle.PushButton, "show code", "code.ico");
		}
	}

	public class ToolbarTableHeaderEdit : DesignToolbar
	{
		public ToolbarTableHeaderEdit(ViewDesign p) : base(p, "tbTableHeaderEdit")
		{
			CreateSeparator();
			CreateTbButton("tbbCode", ToolBarButtonStyle.PushButton, "show code", "code.ico");
		}
	}

	/// <summary>Chooses the active language of the designed texts (Util.ActiveLng).</summary>
	public class ToolStripLanguage : ToolStrip
	{
		private ToolStripComboBox cbLanguage;

		public ToolStripLanguage()
		{
			Name = "tsLanguage";
			cbLanguage = new ToolStripComboBox();
			cbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			// The language codes the designed texts hold.
			foreach (string lng in new CyveRio.DsgControls.LanguageContainer().Keys)
				cbLanguage.Items.Add(lng);
			// Set before the handler is attached, so this initial selection does not write back to
			// Util.ActiveLng.
			cbLanguage.SelectedItem = Util.ActiveLng;
			// Every later change of the selection sets the active language immediately.
			cbLanguage.SelectedIndexChanged += delegate { Util.ActiveLng = (string)cbLanguage.SelectedItem; };
			Items.Add(new ToolStripLabel(Util.GetLng("Language")));
			Items.Add(cbLanguage);
		}
	}
}
