/*
 * Maps XML element and attribute names to numeric ids through two GEnumProp tables: properties
 * with the prefix PId and attributes with the prefix AId. Each lookup returns -1 while its table
 * is unset; once set, the result comes from GEnumProp.GetPropA.
 */
namespace GSys {
using System;

public class GXmlEnumProps {

	private GEnumProp _attrs;
	private GEnumProp _props;
	
	public GXmlEnumProps() {
		_attrs = null;
		_props = null;
	}
	
	public virtual int AttrsCount {
		get {
			GEnumProp ep = _attrs;
			return ((null == ep) ? 0 : ep.Count);
		}
	}
	
	public virtual int PropsCount {
		get {
			GEnumProp ep = _props;
			return ((null == ep) ? 0 : ep.Count);
		}
	}

	public virtual string[] Attrs {
		 // Each assignment builds a fresh table and drops the old one; assigning null gives a
		 // table whose lookups return 0.
		 set	{GEnumProp e = new GEnumProp();
				_attrs = e ;
				e.Props = value;
				_attrs.Prefix = "AId";
		 }
	}

	public virtual string[] Props {
		set {GEnumProp e = new GEnumProp();
			_props = e;
			e.Props = value;
			_props.Prefix = "PId";
		}
	}
    	
	public int GetAttr(GSysString s) {
		string k = s.Value;
		GEnumProp e = _attrs;
		return ((null == e) ? -1 : e.GetPropA(k));
	}
    	
	public int GetAttr(string s) {
		GEnumProp e = _attrs;
		return ((null == e) ? -1 : e.GetPropA(s));
	}
    	
	public int GetPropA(GSysString s) {
		string k = s.Value;
		GEnumProp e = _props;
		return ((null == e) ? -1 : e.GetPropA(k));
	}
    	
	public int GetPropA(string s) {
		GEnumProp e = _props;
		return ((null == e) ? -1 : e.GetPropA(s));
	}
    	
	public int GetXmlRWProp(GXmlElement x) {
		int p;
		// An element whose RdO attribute is true yields -1 whatever its name.
		if (x.GetBoolAttr("RdO", false)) p = -1;
		else {
			p = GetXmlProp(x);
		}
		return p;		
	}
	
	public int GetXmlProp(GXmlElement x) {
		int p = -1;
		if ((x != null) && (x.XmlEle != null)) {
			string s = x.Name.Value;
			GEnumProp e = _props;
			p = ((null == e) ? -1 : e.GetPropA(s));
		}
		return p;
	}
    	
	/// <summary>
	/// n picks the attribute by position on the element and is cast to int for NthAttrName.
	/// </summary>
	public int GetXmlAttr(uint n, GXmlElement x) {
		int p = -1;
		if ((x != null) && (x.XmlEle != null)) {
			string s = x.NthAttrName((int) n).Value;
			GEnumProp e = _attrs;
			p = ((null == e) ? -1 : e.GetPropA(s));
		}
		return p;
	}
    	
	private void Init() {
		_attrs = null;
		_props = null;
	}
}
}
