/// <summary>
/// Provides labels that load and save their state as XML, with the work run on the UI thread:
/// StateFromXmlDoc and StateToXmlDoc call the abstract Exec methods directly on that thread and
/// through Invoke from any other. SysControlBase forwards help, window and control queries to the
/// GSysControl object a subclass supplies through GSysCtrl, which must be non-null whenever these
/// are called or the control is created. GBaseLabel first lets that object handle the shared state.
/// It then matches child elements against its IdProp names and attributes against IdAttr through a
/// GXmlEnumProps table built once in the static constructor.
/// </summary>
public abstract class XmlFormattedLabel : System.Windows.Forms.Label, GSys.IXmlFormatted
{
    protected abstract void ExecStateFromXmlDoc(GSys.GXmlElement inxml);
    protected abstract void ExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt);

    public virtual void StateFromXmlDoc(GSys.GXmlElement inxml)
    {
        if (InvokeRequired)
        {
            object[] to = { inxml };
            Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), to);
        }
        else
        {
            ExecStateFromXmlDoc(inxml);
        }
    }

    public virtual void StateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
    {
        if (InvokeRequired)
        {
            object[] to = { inxml, fmt };
            Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), to);
        }
        else
        {
            ExecStateToXmlDoc(inxml, fmt);
        }
    }

    /// <summary>
    /// These non-virtual wrappers serve as the delegate targets passed to Invoke.
    /// </summary>
    protected void InvExecStateFromXmlDoc(GSys.GXmlElement inxml)
    {
        ExecStateFromXmlDoc(inxml);
    }

    protected void InvExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
    {
        ExecStateToXmlDoc(inxml, fmt);
    }
}

public abstract class SysControlBase : XmlFormattedLabel, GSys.IActionId, GSys.IGSysControl
{
    private GSys.ActionId _ActionId;
    private string _TextToShow;

    public abstract GSys.GSysControl GSysCtrl { get; set; }

    public static bool AltDown { get { return (System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Alt)) != 0; } }
    public static bool CtrlDown { get { return (System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Control)) != 0; } }
    public static bool ShiftDown { get { return (System.Windows.Forms.Control.ModifierKeys & (System.Windows.Forms.Keys.Shift)) != 0; } }
    public static bool NoModifiers { get { return (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.None); } }

    public virtual GSys.ActionId ActionId
    {
        get { return _ActionId; }
        set { _ActionId = value; }
    }

    public string TextToShow
    {
        get { return _TextToShow; }
        set { _TextToShow = value; }
    }

    public virtual bool CanInclude { get { return false; } }
    public virtual GSys.GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }
    public virtual System.Windows.Forms.Control BaseCtrl { get { return GSysCtrl.BaseCtrl; } }
    public virtual string HelpUrl { get { return GSysCtrl.HelpUrl; } }
    public virtual string HelpKwd { get { return GSysCtrl.HelpKwd; } }

    public virtual bool ShowHelpForControl()
    {
        return GSysCtrl.ShowHelpForControl();
    }

    public virtual GSys.IGSysControl FindParentSysControl(System.Windows.Forms.Control inctr)
    {
        return GSys.GSysControl.FindParentSysControl(inctr);
    }

    public virtual string FindHelpFileUrl()
    {
        return GSysCtrl.FindHelpFileUrl();
    }

    public virtual string FindHelpKwd()
    {
        return GSysCtrl.FindHelpKwd();
    }

    /// <summary>
    /// Reports creation to the wrapped GSysCtrl.
    /// </summary>
    protected override void OnCreateControl()
    {
        GSysCtrl.SetCreated();
    }

    protected virtual void ExecSetText(string s)
    {
        Text = s;
    }
}

namespace GSys
{
    using System.Windows.Forms;
    using System.Drawing;
    using System.Xml;

    public abstract class GBaseLabel : SysControlBase
    {
        static GBaseLabel()
        {
            InitStatic();
        }
        public GBaseLabel()
        {
            InitInst();
        }

        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            // The shared GSysControl state is applied first; the label-specific settings below are
            // applied after it.
            GSysCtrl.StateFromXmlDoc(inxml);
            GXmlElement xml;
            uint u;
            int i;
            // A null inxml gives a count of 0, so the loop does not run; children are numbered
            // from 1.
            for (u = 1, i = inxml == null ? 0 : inxml.Childs; u <= i; u++)
            {
                System.Xml.XmlElement x = inxml.NthXmlEle(u);
                xml = null;
                if (x != null)
                {
                    xml = new GXmlElement(x);
                }
                // An id that matches no case leaves the label unchanged for that element.
                switch (_Props.GetXmlProp(xml))
                {
                    case (int)IdProp.PIdText:
                        GSysString m = new GLanString(xml);
                        Text = m.Value;
                        break;
                    case (int)IdProp.PIdBorderStyle:
                        BorderStyle s = BorderStyle;
                        BorderStyle = GBorderStyle.Style(s, xml);
                        break;
                    case (int)IdProp.PIdAutoSize:
                        AutoSize = xml.ParseInTxtTrue();
                        break;
                    case (int)IdProp.PIdTextAlign:
                        ContentAlignment a = TextAlign;
                        {
                            string smod = xml.SysInText.Value;
                            TextAlign = xml.GetContentAln(a);
                        }
                        break;
                }
            }
            GSysString s0;
            // Attributes are read after the children, so a Content attribute sets Text after any
            // Text child element, and its value wins.
            for (u = 1, i = inxml == null ? 0 : inxml.Attrs; u <= i; u++)
            {
                switch (_Props.GetXmlAttr(u, inxml))
                {
                    case (int)IdAttr.AIdContent:
                        s0 = inxml.GetSAttr("Content");
                        // Text comes from the database manager's LoadSysStr lookup of the
                        // attribute value, not from the value directly.
                        Text = Module1.GetDbsManager().LoadSysStr(s0.Value);
                        break;
                }
            }
        }

        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            // Writing mirrors reading: the shared state goes first, then each recognized child
            // element is filled from the current property, so only elements already present in
            // inxml are written.
            GSysCtrl.StateToXmlDoc(inxml, fmt);

            GXmlElement xml;
            uint u;
            int i, j;
            for (u = 1, i = inxml == null ? 0 : inxml.Childs; u <= i; u++)
            {
                System.Xml.XmlElement x = inxml.NthXmlEle(u);
                xml = null;
                if (x != null)
                {
                    xml = new GXmlElement(x);
                }
                j = _Props.GetXmlProp(xml);
                switch (j)
                {
                    case (int)IdProp.PIdText:
                        {
                            string s = Text;
                            GLanString.FmtLanString(xml, s);
                        }
                        break;
                    case (int)IdProp.PIdBorderStyle:
                        GBorderStyle.FmtStyle(BorderStyle, xml);
                        break;
                    case (int)IdProp.PIdAutoSize:
                        xml.FmtInTxtBool(AutoSize);
                        break;
                }
            }
        }

        private enum IdAttr
        {
            AIdContent = 0,
        }

        /// <summary>
        /// Enum.GetNames returns names in value order, so Props lists PIdText, PIdBorderStyle,
        /// PIdAutoSize and PIdTextAlign at positions 0 to 3, matching each member's value whatever
        /// order they are declared in.
        /// </summary>
        private enum IdProp
        {
            PIdText = 0,
            PIdTextAlign = (int)IdProp.PIdText + 3,
            PIdAutoSize = (int)IdProp.PIdText + 2,
            PIdBorderStyle = (int)IdProp.PIdText + 1,
        }

        private void InitInst()
        {
            this.AutoSize = false;
            // AutoSize false keeps the set size, and TabStop false keeps the label out of the tab
            // order.
            TabStop = false;
        }

        private static void InitStatic()
        {
            // Runs once per type from the static constructor, so every GBaseLabel shares the same
            // name tables.
            _Props = new GXmlEnumProps();
            _Props.Attrs = (string[])System.Enum.GetNames(typeof(IdAttr));
            _Props.Props = (string[])System.Enum.GetNames(typeof(IdProp));
        }

        /// <summary>
        /// The same name table is used by both the reading and the writing switch.
        /// </summary>
        private static GXmlEnumProps _Props;
    }

}
