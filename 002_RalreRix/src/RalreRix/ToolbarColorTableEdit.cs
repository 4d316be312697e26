/*
 * Builds a fixed-position flat toolbar for a ViewDesign and routes every button click to that
 * parent's Toolbar_ButtonClick. The constructor creates the image list before InitComponents so
 * buttons can register icons in it as they are made. Buttons are added in call order, which is
 * their left-to-right order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
	/// <summary>
	/// Summary description for ToolbarColorTableEdit.
	/// </summary>
	public class ToolbarColorTableEdit:ToolBar
	{
		ImageList icoList;

		int idx=0;

		ViewDesign parent;

		public ToolbarColorTableEdit(ViewDesign p)
		{
			this.parent = p;
			icoList = new System.Windows.Forms.ImageList();
			this.ImageList = icoList;
			this.Name = "tbColorTableEdit";
			this.InitComponents();
		}

		private void InitComponents()
		{
            CreateTbButton("tbbSep", ToolBarButtonStyle.Separator, "");
            // CreateTbButton disables these four nameless push buttons because their name is
            // empty; the separators, named tbbSep, stay enabled.
            CreateTbButton("", ToolBarButtonStyle.PushButton, "", null, null);
            CreateTbButton("", ToolBarButtonStyle.PushButton, "", null, null);
            CreateTbButton("", ToolBarButtonStyle.PushButton, "", null, null);
            CreateTbButton("", ToolBarButtonStyle.PushButton, "", null, null);
            CreateTbButton("tbbSep", ToolBarButtonStyle.Separator, "");
			CreateTbButton("tbbCode", ToolBarButtonStyle.PushButton, "show code", "code.ico", null);

			this.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
			this.Appearance = ToolBarAppearance.Flat;
			this.Size = new System.Drawing.Size(600, 26);
			this.AutoSize = false;
			this.ButtonSize = new System.Drawing.Size(16, 16);
			this.Divider = false;
			this.Dock = System.Windows.Forms.DockStyle.None;
			this.DropDownArrows = true;
			this.Location = new System.Drawing.Point(60, 30);
			this.ShowToolTips = true;
			this.ButtonClick += new ToolBarButtonClickEventHandler(parent.Toolbar_ButtonClick);
		}


		private void CreateTbButton(string name, ToolBarButtonStyle style, string tooltip)
		{
			CreateTbButton(name, style, tooltip, null, null);
		}
			
														
		private void CreateTbButton(string name, ToolBarButtonStyle style, string tooltip, string image, System.Windows.Forms.Menu ddMenu)
		{
			ToolBarButton Tbb = new ToolBarButton();
			Tbb.Style = style;
			// The name goes into Tag; separators share the name tbbSep, so tags are not unique.
			Tbb.Tag = name;
			if (style == ToolBarButtonStyle.DropDownButton)
				Tbb.DropDownMenu = ddMenu;
			Tbb.ToolTipText = Util.GetLng(tooltip);
			// An image string longer than 3 characters is loaded as an icon and gets the next list
			// index (code.ico becomes index 0 here). A shorter one is parsed as an existing index,
			// and non-numeric text makes Convert throw.
			if (image != null)
				if (image.Length > 3)
				{
					icoList.Images.Add(CyveRio.Common.ResourceHelper.LoadIcon(image));
					Tbb.ImageIndex = icoList.Images.Count - 1;
				}
				else
					Tbb.ImageIndex = Convert.ToInt32(image);
            if (name.Length == 0)
                Tbb.Enabled = false;
			this.Buttons.Add(Tbb);
			idx++;
		}
	}
}
