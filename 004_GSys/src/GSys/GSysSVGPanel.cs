/*
 * SVG panel that saves and restores its setup through XML and can be driven from threads other
 * than its own. Public entry points check InvokeRequired and marshal to the control's thread
 * through the Inv* wrappers or ExecApplyCtxMnu; the Exec methods do the work. Loading passes the
 * element to the design data. For a source child, it then loads a stored string through the
 * database manager, parses it and uses its svg element as SourceXml. _DsgData starts null and must
 * be set by a derived class.
 */
using Svg;
using System;
using System.Windows.Forms;
using System.Xml;

namespace GSys {
    public class GSysSVGPanel : SvgPanel, IXmlFormatted  {

	private enum IdProp {PIdSource};
	private static GXmlEnumProps _Props;
	protected GXmlDsgData _DsgData;
	
	static GSysSVGPanel() {
	    InitStatic();
	}
	public GSysSVGPanel(String s) {
	    try {
		InitInst(s);
	    } catch {
		Dispose(true);
		throw;
	    }
	}
	public GSysSVGPanel() {
	    try {
		InitInst(null);
	    } catch {
		Dispose(true);
		throw;
	    }
	}
	public GSysControl GSysCtrl {
	    get {return _DsgData.GSysCtrl;}
	}
        public GSysMainWindow SysMainWnd {
            get{return GSysCtrl.SysMainWnd;}
        }
	public virtual GXmlDsgData DsgData {
	    get {return _DsgData;}
	}
	public virtual GSysString XpoName {
	    get {return (DsgData._XpoName);}
	}
	public virtual string XpoNameS {
	    get {return (XpoName.Value);}
	}
	public virtual GSysString DsgName {
	    get {return (DsgData.DsgName);}
	    set {DsgData.DsgName = value;}
	}
	public virtual string DsgNameS {
	    get {return (DsgName.Value);}
	    set {DsgData.DsgNameS = value;}
	}

	protected void InvExecStateFromXmlDoc(GXmlElement inxml) {
	    ExecStateFromXmlDoc(inxml);
	}
	protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
	    ExecStateToXmlDoc(inxml, fmt);
	}

	protected void ExecApplyCtxMnu(GXmlElement inxml) {
	    GSysCtrl.StateFromXmlDoc(inxml);
	}


	public virtual void StateFromXmlDoc(GXmlElement inxml) {
	    // Invoke blocks until the UI thread has run the load, so the caller returns only after the
	    // state is applied.
	    if (InvokeRequired) Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc),       
				       new object[] {inxml});
	    else ExecStateFromXmlDoc(inxml);
	}
	public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
	    if (InvokeRequired) Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc),       
				       new object[] {inxml, fmt});
	    else ExecStateToXmlDoc(inxml, fmt);
	}

	public void ApplyCtxMnu(string xmlstr) {
	    GXmlElement gel;
	    // Null, empty or unparsable strings are ignored. A parsed element is applied to the owning
	    // GSysControl, not to the panel.
	    if (xmlstr != null && xmlstr.Length > 0) {
		gel = GXmlElement.TopFromString(xmlstr);
		if (gel != null) {
		    if (InvokeRequired)  Invoke(new SimpleGXmlEDlg(ExecApplyCtxMnu),       
						new object[] {gel});
		    else ExecApplyCtxMnu(gel);
		}
	    }
	}
	public virtual void ExecStateFromXmlDoc(GXmlElement inxml) {
	    _DsgData.StateFromXmlDoc(inxml);
	
	    uint i;
	    uint pmax;
	    GXmlElement el;
	    pmax = (inxml == null)?0:(uint)inxml.Childs;
	    for(i = 1; i <= pmax; ++i) {
		System.Xml.XmlElement xel = inxml.NthXmlEle(i);
		el = (xel == null) ? null : new GXmlElement(xel);
		if (_Props.GetXmlProp(el) == (int)IdProp.PIdSource) {
		    GXmlElement xml;
		    GXmlElement elm;
		    // The child's inner text is a key for LoadGSysStr, not SVG markup. The loaded string
		    // is parsed and searched for the element named "svg".
		    GSysString str = Module1.GetDbsManager().LoadGSysStr(el.InText);
		    string tag = "svg";
		    xml = GXmlElement.TopFromString(str.Value);
		    elm = (xml == null) ? null : xml.FindNamedXmlEle(tag);

		    // If the string does not parse or has no svg element, SourceXml keeps its previous
		    // value.
		    if (elm != null) SourceXml = elm.XmlEle;
		
		}
	    }

	}
	public virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
	    _DsgData.StateToXmlDoc(inxml, fmt);
	
	    uint i;
	    uint pmax;
	    pmax = (inxml == null)?0:(uint)inxml.Childs;
	    for(i = 1; i <= pmax; ++i) {
		System.Xml.XmlElement xel = inxml.NthXmlEle(i);
		GXmlElement el = (xel == null) ? null : new GXmlElement(xel);
		_Props.GetXmlProp(el);
	    }
	}



	private void InitInst(String s) {
	    Text = (s == null) ? "SVGPanel" : s;
	    _DsgData = null;
	}
	
	private static void InitStatic() {
	    _Props = new GXmlEnumProps();
	    _Props.Props = Enum.GetNames(typeof(IdProp));
	}
    }
}
