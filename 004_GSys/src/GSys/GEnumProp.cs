/*
 * Holds a list of entries and a shared prefix: the indexer returns the prefix joined to the entry
 * at a position, or an empty string when out of range, and GetPropA searches the entries for the
 * prefix plus a given name.
 */
namespace GSys {
using System;

public class GEnumProp {

	private string _Prefix;
	private string[] _props;

	public GEnumProp() {
		_Prefix = "";
		_props = null;
	}
	
	public virtual int Count {
		get {
			string[] p = _props;
			return ((null == p) ? 0 : p.Length);
		}
	}

	public virtual string Prefix {
		set {_Prefix = value;}
	}

	public virtual string[] Props {
		set {_props = value;}
	}

	[System.Runtime.CompilerServices.IndexerName("PropSAt")]
	public string this[int at] {
		get {
			string s;
			if ((at >= 0) && (at < Count)) s = _Prefix + _props[at];
			else s = "";
			return s;			
		}
	}
	
	public int GetPropA(GSysString s) {
		return GetPropA(s.Value);
		}

	public int GetPropA(string s) {
		int n = 0;
		if (_props != null) {
			string x = _Prefix + s;
			n = Array.IndexOf(_props, x);
		}
		// Array.IndexOf gives -1 when the prefixed name is absent; with no entries set, the result
		// stays 0.
		return n;
	}
	
	private void Init() {
		_Prefix = "";
		_props = null;
	}
}
}
