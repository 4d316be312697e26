/*
 * SVG button that saves and restores its setup through XML. A static table built from the IdProp
 * and IdAttr names tells the loader which child elements and attributes it knows.
 * ExecStateFromXmlDoc first hands the element to the design data, then walks attributes and
 * children, and sets SourceFile from a matching child. _DsgData is left null here, so a derived
 * class must supply it before the XML or design properties are used.
 */
using Svg;
using System;
using System.Windows.Forms;
using System.Xml;

namespace GSys {
    public class GSysSVGButton : SvgButton, IXmlFormatted  {

	private enum IdProp {PIdSourceFile};
	private enum IdAttr {NoOpAttr};
	private static GXmlEnumProps _Props;
	protected GXmlDsgData _DsgData;
	
	static GSysSVGButton() {
	    InitStatic();
	}
	public GSysSVGButton(String s) {
	    try {
		InitInst(s);
	    } catch {
		Dispose(true);
		throw;
	    }
	}
	public GSysSVGButton() {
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

	public virtual void StateFromXmlDoc(GXmlElement inxml) {
	    ExecStateFromXmlDoc(inxml);
	}
	public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
	    ExecStateToXmlDoc(inxml, fmt);
	}
	
	protected virtual void ExecStateFromXmlDoc(GXmlElement inxml) {
	    _DsgData.StateFromXmlDoc(inxml);
	
	    uint i;
	    uint pmax;
	    uint amax;
	    GXmlElement el;
	    // Attributes and children are counted from 1. A null element gives zero counts, so only
	    // _DsgData sees the null.
	    amax = (inxml == null)?0:(uint)inxml.Attrs;
	    for(i = 1; i <= amax;++i) _Props.GetXmlAttr(i, inxml);
	    pmax = (inxml == null)?0:(uint)inxml.Childs;
	    for(i = 1; i <= pmax; ++i) {
		System.Xml.XmlElement xel = inxml.NthXmlEle(i);
		el = (xel == null) ? null : new GXmlElement(xel);
		// A child for which GetXmlProp returns PIdSourceFile sets SourceFile to its inner text;
		// other children are ignored.
		if (_Props.GetXmlProp(el) == (int)IdProp.PIdSourceFile) {
		    SourceFile = el.InText;
		}
	    }
	}
	protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
	    _DsgData.StateToXmlDoc(inxml, fmt);
	
	    uint i;
	    uint pmax;
	    uint amax;
	    amax = (inxml == null)?0:(uint)inxml.Attrs;
	    for(i = 1; i <= amax;++i) _Props.GetXmlAttr(i, inxml);
	    pmax = (inxml == null)?0:(uint)inxml.Childs;
	    for(i = 1; i <= pmax; ++i) {
		System.Xml.XmlElement xel = inxml.NthXmlEle(i);
		GXmlElement el = (xel == null) ? null : new GXmlElement(xel);
		_Props.GetXmlProp(el);
	    }
	}



	private void InitInst(String s) {
	    // Null text falls back to the label "SVGButton".
	    Text = (s == null) ? "SVGButton" : s;
	    _DsgData = null;
	}
	
	private static void InitStatic() {
	    _Props = new GXmlEnumProps();
	    _Props.Props = Enum.GetNames(typeof(IdProp));
	    _Props.Attrs = Enum.GetNames(typeof(IdAttr));
	}
    }
}
