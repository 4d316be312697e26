/*
 * Binds a toolbar button to a menu item. Construction attaches the button to the toolbar that the
 * item reports and then reads text, tooltip, image and style from an XML element. The designer
 * name, enabled state and click handling are forwarded to the menu item. The static constructor
 * builds one name lookup, shared by every instance, that maps XML attribute and child names onto
 * the IdAttr and IdProp members. Writing state back touches only the DsgName attribute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GSys
{

    public class GSysToolBarButton : System.Windows.Forms.ToolBarButton, IXmlFormatted
    {
        /// <summary>
        /// These member names are passed to _Props as the recognised child element names, so
        /// renaming a member changes which XML elements are matched.
        /// </summary>
        enum IdProp {
            PIdText,
            PIdToolTipText,
        };
        /// <summary>
        /// These member names are passed to _Props as the recognised attribute names, so renaming a
        /// member changes which XML attributes are matched.
        /// </summary>
        enum IdAttr {
            AIdDsgName,
            AIdImg,
            AIdStyle,
        }
        private static GXmlEnumProps _Props = null;
        private GSysMenuItem _MenuItem;

        static GSysToolBarButton()
        {
            InitStatic();
        }
        public GSysToolBarButton() :
            base()
        {
        }
        /// <summary>
        /// InitInst runs first so that MenuItem and the parent toolbar are set before
        /// ExecStateFromXmlDoc reads the action name and the image list. A null xml leaves only the
        /// menu link. On any failure the base is disposed and the exception rethrown.
        /// </summary>
        public GSysToolBarButton(GXmlElement xml, GSysMenuItem mi)
        {
				try {
					InitInst (mi);
					if (xml == null) return;
					ExecStateFromXmlDoc(xml);
				} catch {
					base.Dispose(true);
					throw;
				}
        }
        public GSysToolBarButton(GSysMenuItem mi)
        {
				try {
					InitInst (mi);
				} catch {
					base.Dispose(true);
					throw;
				}
        }
		private void ReleaseMenuItem()
		{
			_MenuItem = null;
		}
        public virtual GSysString DsgName
        {
            get
            {
                return MenuItem.DsgName;
            }
        }
		public virtual string DsgNameS
		{
			get
			{
				return MenuItem.DsgNameS;
			}
		}
        /// <summary>
        /// Yields null when the parent is not a GSysToolBar or ImageIndex is outside the list, for
        /// example -1 or a value equal to Count.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                GSysToolBar tb = this.Parent as GSysToolBar;
                System.Drawing.Image img = null;
                if (tb != null && ImageIndex >= 0 && ImageIndex < tb.ImgList.List.Images.Count) {
                    img = tb.ImgList.List.Images[ImageIndex];
                }
                return img;
            }
        }
		public GSysMenuItem MenuItem
		{
			get{
				return _MenuItem;
			}
			set{
				_MenuItem = value;
			}
		}
        /// <summary>
        /// Throws if MenuItem is null, which is the case after disposal.
        /// </summary>
        public void UpdateState()
        {
            Enabled = MenuItem.Enabled;
        }
        public bool XOnClicked()
        {
            return MenuItem.XOnClicked();
        }
		public virtual void StateFromXmlDoc(
			GXmlElement inxml)
		{
			ExecStateFromXmlDoc (inxml);
		}
		public virtual void StateToXmlDoc(
			GXmlElement inxml,
			NumberFormat fmt)
		{
			ExecStateToXmlDoc (inxml, fmt);
		}
        /// <summary>
        /// The tooltip starts as the action name and is then overridden by any ToolTipText child.
        /// The action name is also the key for image lookups.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(
			GXmlElement inxml)
        {
            GSysToolBar tb = this.Parent as GSysToolBar;
            GImageList lst = (tb != null) ? tb.ImgList : null;
            GSysString icon_name = MenuItem.ActionName;

            this.ToolTipText = MenuItem.ActionName.Value;
            //
            for (uint i_attr = 1; i_attr <= inxml.Attrs; i_attr++) {
                switch ((uint)_Props.GetXmlAttr(i_attr, inxml)) {
                case (uint)IdAttr.AIdImg:
                    if (lst != null) {
                        ImageIndex = inxml.GetImageIndex(lst, icon_name);
                    }
                    break;
                case (uint)IdAttr.AIdStyle:
                    GSysString st;
                    st = inxml.GetSAttr("Style");
					// An empty Style attribute leaves the current style unchanged.
					if (Module1.StringNotEmpty (st)) {
						Style = GToolBarButtonStyle.Style(st);
					}
					break;
				}
            }
            //
            for(uint i_child=1; i_child <= inxml.Childs; i_child++) {
                System.Xml.XmlElement xe = inxml.NthXmlEle(i_child);
                // Child positions that yield no element are skipped.
                if (xe == null) continue;
                GXmlElement e = new GXmlElement(xe);
                switch ((uint)_Props.GetXmlProp(e)) {
                case (uint)IdProp.PIdText:
                    GLanString lan = new GLanString(e);
                    Text = lan.Value;
                    break;
                case (uint)IdProp.PIdToolTipText:
                    GLanString lan2 = new GLanString(e);
                    ToolTipText = lan2.Value;
                    break;
                }
            }
            // If no Img attribute set an index, ImageIndex is still negative and the image is
            // looked up by action name. Nothing happens when the button has no GSysToolBar parent.
            if (ImageIndex < 0 && lst != null) {
                ImageIndex = lst.GetImageIdx(icon_name);
            }
        }
        /// <summary>
        /// The loop only visits attributes the element already has, so DsgName is written only if
        /// it is present.
        /// </summary>
        protected virtual void ExecStateToXmlDoc(
			GXmlElement inxml,
			NumberFormat fmt)
        {
            for(uint i_attr = 1; i_attr <= inxml.Attrs; i_attr++) {
                switch ((uint)_Props.GetXmlAttr(i_attr, inxml)) {
                case (uint)IdAttr.AIdDsgName:
                    GSysString ic = DsgName;
                    inxml.MakeSetAttrVal("DsgName", ic.Value);
                    break;
                }
            }
        }
        /// <summary>
        /// A null mi throws here, and the constructors catch this and dispose. The button is added
        /// only when the menu item finds a toolbar.
        /// </summary>
        private void InitInst(GSysMenuItem mi)
        {
            MenuItem = mi;
            GSysToolBar tb = mi.FindToolBar();
            if (tb != null) {
                tb.AddButton(this);
            }
        }
        private static void InitStatic()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
            _Props.Attrs = Enum.GetNames(typeof(IdAttr));
        }
		/// <summary>
		/// The finally block ensures the base is disposed even if releasing the menu item throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				try {
					ReleaseMenuItem();
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(disposing);
			}
		}
    }
}
