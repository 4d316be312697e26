/*
 * SVG panel for designed layouts, kept out of the tab order. Every constructor gives it a leaf
 * GXmlDsgData and applies XML state when an element is given. If setup fails, it disposes itself
 * and rethrows.
 */
using System.Windows.Forms;
using GSys;

namespace GDef {
    public class GSVGPanel : GSysSVGPanel  {

	public GSVGPanel(GXmlElement xml) {
	    try {
		InitInst(xml);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	public GSVGPanel(GSysString str): base(str.Value) {
	    try {
		InitInst(null);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	public GSVGPanel(string str): base(str) {
	    try {
		InitInst(null);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	public GSVGPanel() {
	    try {
		InitInst(null);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	private void InitInst(GXmlElement xml)
	{
	    TabStop = false;
	    // _DsgData is set before ExecStateFromXmlDoc, which reads through it first.
	    _DsgData = new GXmlDsgData(this);
	    _DsgData.GXmlEle = xml;
	    _DsgData.IsLeaf = true;
	    if (xml != null) ExecStateFromXmlDoc(xml);
	}
    }
}
