/*
 * Windows Forms column header that carries a descriptor code, an optional number format and a
 * label-edit flag, and loads and saves its state through XML. Each constructor first applies
 * defaults in InitInst, then optionally loads XML. If either step throws, it disposes itself and
 * rethrows. The public XML methods are virtual and forward to protected Exec methods, so
 * subclasses override those to change the format. The static constructor builds the attribute,
 * property and parse-mode name tables once.
 */
namespace GSys
{
using System;
using System.Windows.Forms;



public partial class GSysColumnHeader: ColumnHeader
  , IXmlFormatted
{
  static GSysColumnHeader()
  {
    InitStatic();
  }


  public GSysColumnHeader(GXmlElement xml)
  {
    try
    {
      InitInst();
      if (xml == null) return;
      ExecStateFromXmlDoc(xml);
    }
    catch
    {
      this.Dispose(true);
      throw;
    }
  }


  public GSysColumnHeader()
  {
    try
    {
      InitInst();
    }
    catch
    {
      this.Dispose(true);
      throw;
    }
  }


  /// <summary>
  /// Follows the Windows Forms convention that a column width of -1 sizes the column to its longest
  /// item and -2 to its heading.
  /// </summary>
  public static int SizeLongestItem
  {
    get {return -1;}
  }


  public static int SizeLongestHeading
  {
    get {return -2;}
  }


  public NumberFormat NumFmt
  {
    set { _NumFmt = value; }
    get { return _NumFmt; }
  }


  public int DescriptorCode
  {
    set { _DescriptorCode = value; }
    get { return _DescriptorCode; }
  }


  public bool LabelEdit
  {
    set { _LabelEdit = value; }
    get { return _LabelEdit; }
  }


  public virtual GSysString DsgName
  {
    get {return GSysString.GDscName(DescriptorCode);}
  }


  public virtual string DsgNameS
  {
    get {return GSysString.DscName(DescriptorCode);}
  }


  public GSysColumnHeader.XmlParseMode ParseMode
  {
    get {return _XmlParseMode;}
  }


  public bool NoNumFmt
  {
    get {return NumFmt == null;}
  }


  /// <summary>
  /// Applies the stored width only when it is one of the negative sizing codes. With the default
  /// -1, the column autosizes to its longest item and true is returned; a positive value leaves
  /// Width untouched and returns false.
  /// </summary>
  public bool AdjWidth()
  {
    bool rv;
    int a;

    a = _AdjWidth;
    rv = a < 0;
    if (rv)
      this.Width = a;

    return rv;
  }


  public virtual void StateFromXmlDoc(GXmlElement inxml)
  {
    ExecStateFromXmlDoc(inxml);
  }


  public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  {
    ExecStateToXmlDoc(inxml, fmt);
  }


  private enum IdProp
  { PIdTitle
  }


  private enum IdAttr
  { AIdDescriptorCode
  , AIdVisible
  , AIdType
  , AIdTextAlign
  , AIdWidth
  , AIdXmlMode
  , AIdLabelEdit
  }


  public enum XmlParseMode
  { UserDefined
  , XmlAtt
  , XmlEle
  , XmlLan
  }


  protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  {}


  private static void InitStatic()
  {
    _Props = new GXmlEnumProps();
    _Props.Props = Enum.GetNames(typeof(IdProp));
    _Props.Attrs = Enum.GetNames(typeof(IdAttr));
    // Lists the parse modes other than UserDefined in one space-separated string, in the same
    // order as the enum.
    _XmlParseModes = new GIdxString("XmlAtt XmlEle XmlLan ");
  }


  /// <summary>
  /// Defaults give descriptor code 0, no number format (so NoNumFmt is true), UserDefined parsing,
  /// autosizing to the longest item, and a centred "Title" heading.
  /// </summary>
  private void InitInst()
  {
    DescriptorCode = 0;
    LabelEdit = false;
    NumFmt = null;
    _XmlParseMode = GSysColumnHeader.XmlParseMode.UserDefined;
    _AdjWidth = SizeLongestItem;
    Text = "Title";
    TextAlign = HorizontalAlignment.Center;
  }


  private static GXmlEnumProps _Props;
  private static GIdxString _XmlParseModes;

  private int _AdjWidth;
  private GSysColumnHeader.XmlParseMode _XmlParseMode;

  private NumberFormat _NumFmt;
  private int _DescriptorCode;
  private bool _LabelEdit;
}
}
