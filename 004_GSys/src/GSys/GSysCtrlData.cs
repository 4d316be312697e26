/*
 * Holds a sorted, keyed collection of descriptor data together with designer-name, formatter,
 * format-name and include attributes that are read from and written back to XML elements. Entries
 * are keyed by GSysString and are added only when the key is absent, and lookups return null for
 * missing keys. XML attributes are matched through a static GXmlEnumProps whose attribute names
 * come from the IdAttr enum, so the enum's order and spelling matter. Includes are a
 * comma-separated list, and each one is loaded through the database manager and parsed into an
 * element that is handed to a control. Dispose clears the list and nulls the stored references.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GSys {
[DefaultMember("Item")]
public
class GSysCtrlData :
    SortedList,
    IIsNamed,
    IDisposable {

    #region Private Static Data Members
    /// <summary>
    /// The member names double as the XML attribute names registered in InitStatic, and the
    /// switches map matched attributes back through these values.
    /// </summary>
    private enum IdAttr {
        AIdDsgName,
        AIdXmlFmtr,
        AIdFmtName,
        AIdInclude,
    }
    /// <summary>
    /// Shared by every instance and built once by the static constructor.
    /// </summary>
    private static GXmlEnumProps _Props;
    #endregion
    #region Private Instance Data Members
    private GSysCtrlData _Parent;
    private GSysString _DsgName;
    private GSysString _XmlFmtr;
    private GSysString _FmtName;
    private GSysString _Include;
    private GSysString _Ona;
    private NumberFormat _Fmt;
    private int _Dsc;
    #endregion

    static
    GSysCtrlData() { InitStatic(); }
    public
    GSysCtrlData(GSysCtrlData p) { InitInst(p); }
    public
    GSysCtrlData() : this(null) { }
    private
    void ReleaseData() {
        Clear();
        _Parent = null;
        _DsgName = null;
        _XmlFmtr = null;
        _FmtName = null;
        _Include = null;
        _Ona = null;
        _Fmt = null;

    }
    #region Public Instance Properties
    public virtual bool HasIncludes {
        get {
        GSysString a;
            return (a = _Include) != null && a.LenNot0();
        }
    }
    public virtual GSysString DsgName {
        get { return _DsgName; }
        set { _DsgName = value; }
    }
    public virtual string DsgNameS {
        get { return _DsgName.Value; }
        set { _DsgName.Value = value; }
    }
    public GSysString XmlFmtr {
        get { return _XmlFmtr; }
        set { _XmlFmtr = value; }
    }
    public GSysString FmtName {
        get { return _FmtName; }
        set { _FmtName = value; }
    }
    public GSysString Include {
        get { return _Include; }
        set { _Include = value; }
    }
    #endregion

    #region Public Virtual Instance Methods
    public void AddData(GSysString ona, GSysDscData data) {
        // A duplicate key is skipped silently and the first data is kept, since SortedList.Add
        // would throw on a duplicate.
        if (IndexOfKey(ona)<0)
            Add(ona, data);
    }
    
    public GSysDscData GetData(GSysString ona) {
        // IndexOfKey gives -1 for an absent key, which GetDataAt turns into null.
        return GetDataAt(IndexOfKey(ona));
    }

    public GSysDscData GetDataAt(int at) {
        GSysDscData dsc = null;
        if (at>=0) {
            dsc = (GSysDscData)GetByIndex(at);
        }
        return dsc;
    }

    public uint Includes() {
    GSysString a;
        uint b = 0u;
        if ((a = _Include) != null && a.LenNot0())
            b = (_Include.CountChar(',')) + 1u;
        return b;
    }
    public GSysString NthInclude(uint n) {
        return _Include.NthNode(n, ',');
    }
    public uint ProcessIncludes(IXmlFormatted ctrl) {
        uint b; GSysString a; 
        uint n = Includes();
        // The index is 1-based to match NthInclude, and nothing runs when Includes returns 0.
        for (b = 1u; b <= n; b++) {
            GXmlElement x;
        GSysString s = NthInclude(b);
            a = Module1.GetDbsManager().LoadGSysStr(s);
            // A missing or empty loaded string yields a null element, which is still passed to
            // StateFromXmlDoc.
            if (a != null && !(a.Value.Length == 0))
                x = GXmlElement.TopFromString(a.Value);
            else
                x = null;
            ctrl.StateFromXmlDoc(x);
        }
        return n;
    }
    public void SetXmlAttrs(GXmlElement inxml) {
        uint x;
        // A null element counts as zero attributes, so the loop never dereferences it.
        int c = inxml == null ? 0 : inxml.Attrs;
        for (x = 1u; x<=(uint)c; x++) {
            // GetXmlAttr maps the x-th attribute, counted from 1, to an IdAttr value, and values
            // with no case fall through unchanged.
            switch ((IdAttr)_Props.GetXmlAttr(x, inxml)) {
            case IdAttr.AIdDsgName: DsgName = inxml.GetSAttr("DsgName"); break;
            case IdAttr.AIdXmlFmtr: XmlFmtr = inxml.GetSAttr("XmlFmtr"); break;
            case IdAttr.AIdFmtName: FmtName = inxml.GetSAttr("FmtName"); break;
            }
        }
    }
    /// <summary>
    /// Only attributes already present on the element are rewritten, using the current property
    /// values.
    /// </summary>
    public void FmtXmlAttrs(GXmlElement inxml) {
        uint x;
        int c = inxml == null ? 0 : inxml.Attrs;
        for (x = 1u; x<=(uint)c; x++) {
            switch ((IdAttr)_Props.GetXmlAttr(x, inxml)) {
            // DsgName is dereferenced here, so it must be set when the element carries a DsgName
            // attribute.
            case IdAttr.AIdDsgName: inxml.MakeSetAttrVal("DsgName", DsgName.Value); break;
            case IdAttr.AIdXmlFmtr: inxml.SetAttrVal("XmlFmtr", XmlFmtr); break;
            case IdAttr.AIdFmtName: inxml.SetAttrVal("FmtName", FmtName); break;
            }
        }
    }
    #endregion

    #region Private Instance (Constructor) Methods
    private void InitInst(GSysCtrlData p) {
        _Parent = p;
        _DsgName = null;
        _XmlFmtr = null;
        _FmtName = null;
        _Include = null;
        _Ona = null;
        _Fmt = null;
        _Dsc = 0;
    }
    
    #endregion
    #region Private Static (Constructor) Methods
    private static
    void InitStatic() {
        _Props = new GXmlEnumProps();
        _Props.Attrs = Enum.GetNames(typeof(IdAttr));
    }
    #endregion

    #region Implement IDisposable
    /// <summary>
    /// ReleaseData runs only when the argument is true.
    /// </summary>
    protected virtual void Dispose(bool a) { if (a) ReleaseData(); }
    public void Dispose() { Dispose(true); System.GC.SuppressFinalize(this); }
    #endregion

} /* GSysCtrlData */
} /* GSys */
