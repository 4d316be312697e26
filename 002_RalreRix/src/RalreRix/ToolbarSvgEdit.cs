/*
 * Builds the editing toolbar for a ViewDesign: cut, copy, paste and delete, then design view and
 * comment/uncomment actions, with separators between the groups. All clicks go to the parent's
 * Toolbar_ButtonClick. Icons are loaded into an image list that must exist before InitComponents,
 * since each button appends its icon there as it is created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Util = CyveRio.DsgControls.Util;


namespace RalreRix
{
	/// <summary>
	/// Summary description for ToolbarSvgEdit.
	/// </summary>
	public class ToolbarSvgEdit : ToolBar
	{
		ImageList icoList;
		int idx = 0;

		ViewDesign parent;

		public ToolbarSvgEdit(ViewDesign p)
		{
			this.parent = p;
			icoList = new System.Windows.Forms.ImageList();
			this.ImageList = icoList;
			this.Name = "tbSvgEdit";
			this.InitComponents();
		}

		private void InitComponents()
		{
			CreateTbButton("tbbSep1", ToolBarButtonStyle.Separator, "");

			// Icons are appended in call order, so cut.ico gets index 0, copy 1, paste 2, delete
			// 3, code.ico 4, comment 5 and uncomment 6.
			CreateTbButton("tbbCut", ToolBarButtonStyle.PushButton, "Cut", "cut.ico", null);
			CreateTbButton("tbbCopy", ToolBarButtonStyle.PushButton, "Copy", "copy.ico", null);
			CreateTbButton("tbbPaste", ToolBarButtonStyle.PushButton, "Paste", "paste.ico", null);
            CreateTbButton("tbbDelete", ToolBarButtonStyle.PushButton, "Delete", "delete.ico", null);

			CreateTbButton("tbbSep", ToolBarButtonStyle.Separator, "");

			CreateTbButton("tbbDesign", ToolBarButtonStyle.PushButton, "show design", "code.ico", null);
			CreateTbButton("tbbComment", ToolBarButtonStyle.PushButton, "comment code", "comment.ico", null);
			CreateTbButton("tbbUncomment", ToolBarButtonStyle.PushButton, "uncomment code", "uncomment.ico", null);
			CreateTbButton("tbbSep", ToolBarButtonStyle.Separator, "");
			this.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			this.Appearance = ToolBarAppearance.Flat;
			// With AutoSize off and Dock None, the bar keeps this 600 by 26 size at the fixed
			// location rather than resizing with its container.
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


		private void CreateTbButton(string name, ToolBarButtonStyle style, string tooltip)
		{
			CreateTbButton(name, style, tooltip, null, null);
		}


		private void CreateTbButton(string name, ToolBarButtonStyle style, string tooltip, string image, System.Windows.Forms.Menu ddMenu)
		{
			ToolBarButton Tbb = new ToolBarButton();
			Tbb.Style = style;
			Tbb.Tag = name;
			// The drop-down menu is attached only for DropDownButton style; every call here
			// creates push buttons or separators with a null menu.
			if (style == ToolBarButtonStyle.DropDownButton)
				Tbb.DropDownMenu = ddMenu;
			Tbb.ToolTipText = Util.GetLng(tooltip);
			if (image != null)
				if (image.Length > 3)
				{
					icoList.Images.Add(CyveRio.Common.ResourceHelper.LoadIcon(image));
					Tbb.ImageIndex = icoList.Images.Count - 1;
				}
				else
					Tbb.ImageIndex = Convert.ToInt32(image);
			this.Buttons.Add(Tbb);
			idx++;
		}
	}
}
