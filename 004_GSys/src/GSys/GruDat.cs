/*
 * Text-box controls whose state comes from XML, which can take dropped items and can sit on tab
 * pages. GBaseTextBox applies the shared control state first. It then walks the element's
 * children, mapping each child to one text-box property through a keyword table built once per
 * type. GSimpleTextBox supplies the GSysControl that the base classes delegate to. GSysTextBox
 * adds page behaviour by forwarding to the host tab page when its parent refers to one, and its
 * XML entry points move to the control's thread with Invoke before the Exec methods run.
 * GSysShowBox is the read-only scrolling variant.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GSys
{
    public abstract class GBaseTextBox : DragDropControlBase
    {
        private enum IdProp
        {
            PIdText,
            PIdBorderStyle,
            PIdReadOnly,
            PIdAllowDrop,
            PIdMultiline,
            PIdScrollBars,
            PIdTextAlign,
            PIdPasswordChar
        }

        /// <summary>
        /// Loaded with the IdProp names in declaration order, so the index GetXmlProp returns is
        /// cast straight to IdProp. Renaming or reordering the enum changes which XML names map to
        /// which property.
        /// </summary>
        private static GXmlEnumProps _Props;

        static GBaseTextBox()
        {
            InitStatic();
        }

        public GBaseTextBox()
            : base()
        {
        }

        /// <summary>
        /// A single item becomes the text as it is; several items are joined in parentheses with ",
        /// " between them, read from dds with indexes 1 through ItemsToDrop. Example: items a, b
        /// and c give "(a, b, c)"; the loop covers items 1 and 2, each followed by a separator, and
        /// the last item closes the list. Returns true whenever at least one item was present; the
        /// effect mask is not used.
        /// </summary>
        public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
        {
            uint idc = (uint)dds.ItemsToDrop;
            int rhs;
            string itxt;
            if (idc > 0u)
            {
                itxt = null;
                switch (idc)
                {
                    case 1u:
                        itxt = dds.FirstItemToDrop.ToString();
                        break;
                    default:
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Append("(");
                        uint iidx = 1u;
                        uint lastidx = idc - 1u;
                        if (iidx <= lastidx)
                        {
                            do
                            {
                                object item = dds[iidx];
                                sb.Append(item.ToString());
                                sb.Append(", ");
                                iidx++;
                            } while (iidx <= lastidx);
                        }
                        object lastitem = dds[idc];
                        sb.Append(lastitem.ToString());
                        sb.Append(")");
                        itxt = sb.ToString();
                        break;
                }
                if (itxt != null)
                {
                    SetText(itxt);
                }
                rhs = 1;
            }
            else
            {
                rhs = 0;
            }
            return rhs != 0;
        }

        protected bool IsAngleFormat(string s)
        {
            int i;
            bool rhs = true;
            int nper = 0;
            if (s.StartsWith("-"))
            {
                s = s.Substring(1);
            }
            char ci;
            int len = s.Length;
            for (i = 0; rhs && i < len; i++)
            {
                ci = s[i];
                if (ci == '.')
                {
                    nper++;
                    rhs = nper <= 2;
                }
                else
                {
                    rhs = char.IsDigit(ci);
                }
            }
            return rhs && nper == 2;
        }

        /// <summary>
        /// Shared state is applied first through GSysCtrl. The children from 1 to Childs are then
        /// read in order, so a later child for the same property wins. A null element counts as
        /// having no children, and only the shared step runs.
        /// </summary>
        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            GSysCtrl.StateFromXmlDoc(inxml);

            uint idc;
            GXmlElement e1;
            string itxt;
            int nchilds;
            if (inxml == null)
            {
                nchilds = 0;
            }
            else
            {
                nchilds = inxml.Childs;
            }
            idc = 1u;
            if (idc <= (uint)nchilds)
            {
                do
                {
                    int rhs2;
                    System.Xml.XmlElement e0 = inxml.NthXmlEle(idc);
                    e1 = null;
                    if (e0 != null)
                    {
                        e1 = new GXmlElement(e0);
                    }
                    BorderStyle bstl;
                    switch ((IdProp)_Props.GetXmlProp(e1))
                    {
                        case IdProp.PIdText:
                            GSysString itx1 = new GLanString(e1);
                            Text = itx1.Value;
                            break;
                        case IdProp.PIdBorderStyle:
                            bstl = BorderStyle;
                            BorderStyle = GBorderStyle.Style(bstl, e1);
                            break;
                        case IdProp.PIdReadOnly:
                            ReadOnly = e1.ParseInTxtTrue();
                            break;
                        case IdProp.PIdAllowDrop:
                            AllowDrop = e1.ParseInTxtTrue();
                            break;
                        case IdProp.PIdMultiline:
                            Multiline = e1.ParseInTxtTrue();
                            break;
                        case IdProp.PIdScrollBars:
                            ScrollBars = GScrollBars.Parse(e1.SysInText);
                            break;
                        case IdProp.PIdTextAlign:
                            TextAlign = GHorAln.Parse(e1.SysInText);
                            break;
                        case IdProp.PIdPasswordChar:
                            // Only the first character of the text is used; empty or missing text
                            // leaves PasswordChar unchanged.
                            itxt = e1.InText;
                            if (itxt != null && itxt.Length > 0)
                            {
                                rhs2 = 1;
                            }
                            else
                            {
                                rhs2 = 0;
                            }
                            if (rhs2 != 0)
                            {
                                PasswordChar = itxt[0];
                            }
                            break;
                        // Children whose names are not in the table are ignored.
                        default:
                            break;
                    }
                    idc++;
                } while (idc <= (uint)nchilds);
            }
        }

        /// <summary>
        /// Writing state goes entirely to GSysCtrl; the text-box properties read in
        /// ExecStateFromXmlDoc are not written here.
        /// </summary>
        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GSysCtrl.StateToXmlDoc(inxml, fmt);
        }

        /// <summary>
        /// Gives a read-only, multi-line view with both scroll bars and no word wrap; MakeEditBox
        /// sets up the same view without the read-only flag.
        /// </summary>
        protected void MakeShowBox()
        {
            Multiline = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
            ReadOnly = true;
        }

        protected void MakeEditBox()
        {
            Multiline = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
        }

        private static void InitStatic()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }
    }

    public class GSimpleTextBox : GBaseTextBox
    {
        /// <summary>
        /// Created in the constructor from this control, so GSysCtrl is ready for the base-class
        /// members once construction finishes.
        /// </summary>
        private GSysControl _SysCtrl;

        public GSimpleTextBox()
            : base()
        {
            _SysCtrl = new GSysControl(this);
        }

        public override GSysControl GSysCtrl
        {
            get
            {
                return _SysCtrl;
            }
            set
            {
                _SysCtrl = value;
            }
        }
    }

    public class GSysTextBox : GSimpleTextBox, IHasPId
    {
        private int _PId;
        private int _TabOrder;
        /// <summary>
        /// Off by default; EnableClose turns it on, and ClosePage closes only while it is set.
        /// </summary>
        private bool _CloseEnabled;
        /// <summary>
        /// EventsEnabled combines this with _EventsEnabled; both start true.
        /// </summary>
        private bool _StillValid;
        private bool _EventsEnabled;

        public GSysTextBox(string s)
            : base()
        {
            InitInst();
            Text = s;
        }

        public GSysTextBox()
            : base()
        {
            InitInst();
        }

        /// <summary>
        /// Non-null only when the parent implements ITabPageRef; every page member below treats a
        /// null host as not embedded.
        /// </summary>
        public GSysTabPage HostTabPage
        {
            get
            {
                ITabPageRef tref = Parent as ITabPageRef;
                GSysTabPage rhs;
                if (tref != null)
                {
                    rhs = tref.TabPage;
                }
                else
                {
                    rhs = null;
                }
                return rhs;
            }
        }

        public virtual bool IsEmbedded
        {
            get
            {
                int rhs;
                if (HostTabPage == null)
                {
                    rhs = 0;
                }
                else
                {
                    rhs = 1;
                }
                return rhs != 0;
            }
        }

        public GSysFloatContainer FloatContainer
        {
            get
            {
                GSysFloatContainer rhs;
                if (IsEmbedded)
                {
                    rhs = HostTabPage.Cntnr;
                }
                else
                {
                    rhs = null;
                }
                return rhs;
            }
        }

        /// <summary>
        /// Each page-state flag is false outside a tab page and otherwise takes the host page's
        /// value.
        /// </summary>
        public virtual bool IsInContainer
        {
            get
            {
                int rhs;
                if (IsEmbedded && HostTabPage.IsInContainer)
                {
                    rhs = 1;
                }
                else
                {
                    rhs = 0;
                }
                return rhs != 0;
            }
        }

        /// <summary>
        /// Outside a tab page the index is NotInIdx.
        /// </summary>
        public virtual ContainerIndex ContainerIndex
        {
            get
            {
                ContainerIndex rhs;
                if (IsEmbedded)
                {
                    rhs = HostTabPage.ContainerIndex;
                }
                else
                {
                    rhs = ContainerIndex.NotInIdx;
                }
                return rhs;
            }
        }

        public virtual bool IsSelectedPage
        {
            get
            {
                int rhs;
                if (IsEmbedded && HostTabPage.IsSelectedPage)
                {
                    rhs = 1;
                }
                else
                {
                    rhs = 0;
                }
                return rhs != 0;
            }
        }

        public virtual bool IsTopPage
        {
            get
            {
                int rhs;
                if (IsEmbedded && HostTabPage.IsTopPage)
                {
                    rhs = 1;
                }
                else
                {
                    rhs = 0;
                }
                return rhs != 0;
            }
        }

        public virtual bool IsHidden
        {
            get
            {
                int rhs;
                if (IsEmbedded && HostTabPage.IsHidden)
                {
                    rhs = 1;
                }
                else
                {
                    rhs = 0;
                }
                return rhs != 0;
            }
        }

        public virtual bool WaitingForUser
        {
            get
            {
                int rhs;
                if (IsEmbedded && HostTabPage.WaitingForUser)
                {
                    rhs = 1;
                }
                else
                {
                    rhs = 0;
                }
                return rhs != 0;
            }
        }

        /// <summary>
        /// Page actions do nothing when the box is not on a tab page.
        /// </summary>
        public virtual void MakeFocusPage()
        {
            if (IsEmbedded)
            {
                HostTabPage.MakeFocusPage();
            }
        }

        public virtual void MakeTopPage()
        {
            if (IsEmbedded)
            {
                HostTabPage.MakeTopPage();
            }
        }

        public virtual void HidePage()
        {
            if (IsEmbedded)
            {
                HostTabPage.HidePage();
            }
        }

        public virtual int PageId
        {
            get
            {
                return _PId;
            }
            set
            {
                _PId = value;
            }
        }

        public virtual int TabOrder
        {
            get
            {
                return _TabOrder;
            }
            set
            {
                _TabOrder = value;
            }
        }

        /// <summary>
        /// True only while both the stored flag and _StillValid are set; the setter changes only
        /// the stored flag.
        /// </summary>
        public virtual bool EventsEnabled
        {
            get
            {
                int rhs;
                if (_EventsEnabled && _StillValid)
                {
                    rhs = 1;
                }
                else
                {
                    rhs = 0;
                }
                return rhs != 0;
            }
            set
            {
                _EventsEnabled = value;
            }
        }

        /// <summary>
        /// The text is read from and written to the host page; outside a page the getter gives null
        /// and the setter drops the value.
        /// </summary>
        public virtual string P1Text
        {
            get
            {
                string rhs;
                if (IsEmbedded)
                {
                    rhs = HostTabPage.P1Text;
                }
                else
                {
                    rhs = null;
                }
                return rhs;
            }
            set
            {
                if (IsEmbedded)
                {
                    HostTabPage.P1Text = value;
                }
            }
        }

    public virtual string P10Text
        {
            get
            {
                string rhs;
                if (IsEmbedded)
                {
                    rhs = HostTabPage.P10Text;
                }
                else
                {
                    rhs = null;
                }
                return rhs;
            }
            set
            {
                if (IsEmbedded)
                {
                    HostTabPage.P10Text = value;
                }
            }
        }

        public virtual string P11Text
        {
            get
            {
                string rhs;
                if (IsEmbedded)
                {
                    rhs = HostTabPage.P11Text;
                }
                else
                {
                    rhs = null;
                }
                return rhs;
            }
            set
            {
                if (IsEmbedded)
                {
                    HostTabPage.P11Text = value;
                }
            }
        }

        public virtual void UpdContainerHeader()
        {
            if (IsEmbedded)
            {
                HostTabPage.UpdContainerHeader();
            }
        }

        public virtual void BeforeDeletePage()
        {
        }

        /// <summary>
        /// Targets for Invoke from the public XML methods, so the virtual Exec methods run on the
        /// control's thread.
        /// </summary>
        protected void InvExecStateFromXmlDoc(GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
        }

        protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
        }

        protected void ExecApplyCtxMnu(GXmlElement inxml)
        {
            GSysCtrl.StateFromXmlDoc(inxml);
        }

        /// <summary>
        /// From another thread the call waits on the control's thread through Invoke, so the state
        /// has been applied when this returns.
        /// </summary>
        public override void StateFromXmlDoc(GXmlElement inxml)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), inxml);
            }
            else
            {
                ExecStateFromXmlDoc(inxml);
            }
        }

        public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            if (InvokeRequired)
            {
                Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), inxml, fmt);
            }
            else
            {
                ExecStateToXmlDoc(inxml, fmt);
            }
        }

        /// <summary>
        /// Null or empty text does nothing, and so does text that yields no top element. Otherwise
        /// the parsed element goes to GSysCtrl, on the control's thread when this is called from
        /// another thread.
        /// </summary>
        public void ApplyCtxMnu(string xmlstr)
        {
            if (xmlstr != null && xmlstr.Length > 0)
            {
                GXmlElement gxe = GXmlElement.TopFromString(xmlstr);
                object[] prmts = new object[1];
                if (gxe != null)
                {
                    prmts[0] = gxe;
                    if (InvokeRequired)
                    {
                        Invoke(new SimpleGXmlEDlg(ExecApplyCtxMnu), prmts);
                    }
                    else
                    {
                        ExecApplyCtxMnu(gxe);
                    }
                }
            }
        }

        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            base.ExecStateFromXmlDoc(inxml);
        }

        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            base.ExecStateToXmlDoc(inxml, fmt);
        }

        /// <summary>
        /// True only when the box is on a tab page and the host page reports that it took the
        /// focus.
        /// </summary>
        public bool FocusInOnPage()
        {
            int rhs;
            if (IsEmbedded && HostTabPage.FocusInOnPage())
            {
                rhs = 1;
            }
            else
            {
                rhs = 0;
            }
            return rhs != 0;
        }

        public void EnableClose(bool y)
        {
            _CloseEnabled = y;
        }

        public virtual void OnPageSelected()
        {
        }

        public virtual void OnPageDeselected()
        {
        }

        /// <summary>
        /// Closing only hides the host page. It needs EnableClose(true) and a host page, and the
        /// result says whether the page was hidden. Example: a box outside any tab page returns
        /// false even with closing enabled.
        /// </summary>
        public virtual bool ClosePage()
        {
            bool rhs;
            int rhs2;
            if (_CloseEnabled && IsEmbedded)
            {
                rhs2 = 1;
            }
            else
            {
                rhs2 = 0;
            }
            rhs = rhs2 != 0;
            if (rhs)
            {
                HostTabPage.HidePage();
            }
            return rhs;
        }

        /// <summary>
        /// Pairs with the SetCreated call that OnCreateControl makes on the same GSysCtrl.
        /// </summary>
        public void WaitForCreated()
        {
            GSysCtrl.WaitForCreated();
        }

        /// <summary>
        /// The host page is brought into focus before normal mouse handling, so clicking the box
        /// also activates its page.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            FocusInOnPage();
            base.OnMouseDown(ea);
        }

        /// <summary>
        /// Closing starts disabled and events start enabled.
        /// </summary>
        private void InitInst()
        {
            _CloseEnabled = false;
            _EventsEnabled = true;
            _StillValid = true;
        }
    }

    /// <summary>
    /// Text box set up by MakeShowBox during construction as a read-only scrolling view.
    /// </summary>
    public class GSysShowBox : GSysTextBox, IHasPId
    {
        public GSysShowBox()
            : base()
        {
            InitInst();
        }

        private void InitInst()
        {
            MakeShowBox();
        }
    }
}
