/*
 * SVG button for designed layouts. Each constructor builds a leaf GXmlDsgData before any XML state
 * is applied. A failing constructor disposes the half-built control and rethrows.
 */
using System.Windows.Forms;
using GSys;

namespace GDef {
    public class GSVGButton : GSysSVGButton  {

	public GSVGButton(GXmlElement xml) {
	    try {
		InitInst(xml);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	public GSVGButton(GSysString str): base(str.Value) {
	    try {
		InitInst(null);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	public GSVGButton(string str): base(str) {
	    try {
		InitInst(null);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	public GSVGButton() {
	    try {
		InitInst(null);
	    } catch {
		Dispose(true);
		throw;
	    }
	}

	private void InitInst(GXmlElement xml) 
	{
	    // Must come before ExecStateFromXmlDoc, which starts by handing the element to _DsgData.
	    _DsgData = new GXmlDsgData(this);
	    _DsgData.GXmlEle = xml;
	    _DsgData.IsLeaf = true;
	    if (xml != null) ExecStateFromXmlDoc(xml);
	}
    }
}
