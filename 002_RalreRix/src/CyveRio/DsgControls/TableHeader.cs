/*
 * Holds the settings of one column header in a designer table and moves them to and from XML.
 * Parse reads optional attributes from a node and keeps the defaults for any that are absent.
 * Format appends a new TableColHdr element with the same attribute names plus a Caption child, so
 * passing that element back to Parse restores the header. Headers sort by Pos, and the property
 * attributes decide how a property grid shows each setting.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using System.Drawing;


namespace CyveRio.DsgControls
{
/// <summary>
/// Describes a single column header of a designer table.
/// </summary>
public class TableHeader : System.IComparable
{
  #region Variable Declaration
  /// <summary>
  /// These defaults apply to headers built with the parameterless constructor and to any attribute
  /// Parse does not find.
  /// </summary>
  private String name = "Column";
  int pos;
  bool rdO;
  LanguageContainer caption=new LanguageContainer();
  private StringAlignment contentAlign;
  System.Windows.Forms.DataGridViewColumnSortMode sortMode;
  string descriptor = "";
  int width=50;
  int dcPtPos=5;
  Util.Units units = Util.Units.mm;
  bool visible=true;
  #endregion
  #region Construction

  public TableHeader()
  {
  }

  public TableHeader(XmlNode xn)
  {
    Parse(xn);
  }
  #endregion
  #region Methods
  /// <summary>
  /// Sorts by Pos ascending. Any object that is not a TableHeader makes this return -1, so this
  /// header sorts before it.
  /// </summary>
  public int CompareTo(object obj)
  {
    if(obj is TableHeader)
    {
      TableHeader th2=(TableHeader) obj;
      return this.pos.CompareTo(th2.Pos);
    }
    return -1;
  }
  #endregion
  #region Accessors
  public String Name
  {
    get{return name;}
    set{name=value;}
  }
  [System.ComponentModel.Browsable(false)]
  public override string ToString()
  {
    return name;
  }
  [System.ComponentModel.ReadOnly(true)]
  public int Pos
  {
    get{return pos;}
    set{pos=value;}
  }
  [System.ComponentModel.ReadOnly(true)]
  public StringAlignment ContentAlign
  {
    get{return this.contentAlign;}
    set{contentAlign=value;}
  }
  [System.ComponentModel.ReadOnly(true)]
  public int DcPtPos
  {
    get{return dcPtPos;}
    set{this.dcPtPos=value;}
  }
  [System.ComponentModel.ReadOnly(false)]
  public bool RdO
  {
    get{return this.rdO;}
    set{this.rdO=value;}
  }
  public bool Visible
  {
    get{return this.visible;}
    set {this.visible=value;}
  }
  [System.ComponentModel.Browsable(true)]
  public System.Windows.Forms.DataGridViewColumnSortMode SortMode
  {
    get { return sortMode; }
  }
  [System.ComponentModel.ReadOnly(true)]
  public Util.Units Units
  {
    get {return units;}
    set {this.units=value;}
  }
  [System.ComponentModel.Browsable(true)]
  public string Descriptor
  {
    get{return this.descriptor;}
    set{this.descriptor=value;}
  }
  [System.ComponentModel.Browsable(true)]
  public int Width
  {
    get{return this.width;}
    set{width=value;}
  }
  [System.ComponentModel.Editor(typeof(NullEditor),typeof(System.Drawing.Design.UITypeEditor))]
  public LanguageContainer Caption
  {
    get{return caption;}
    set { this.caption = value; }
  }
  /// <summary>
  /// Each attribute is optional and leaves the current value when absent. Width, DcPtPos and Pos go
  /// through Convert.ToInt32, and ContentAlign and Units through Enum.Parse, both of which throw on
  /// text they cannot read.
  /// </summary>
  public void Parse(XmlNode xn)
  {
    XmlNode n=xn.Attributes.GetNamedItem("Name");
    if(n!=null) name=n.Value;
    n=xn.Attributes.GetNamedItem("Dsc");
    if(n!=null) this.descriptor=n.Value;
    n=xn.Attributes.GetNamedItem("Visible");
    if(n!=null) this.visible=Util.GetBoolQ(n.Value,true);
    n=xn.Attributes.GetNamedItem("RdO");
    if(n!=null) this.rdO=Util.GetBoolQ(n.Value,false);
    n=xn.Attributes.GetNamedItem("Width");
    if(n!=null) width=Convert.ToInt32(n.Value);
    n=xn.Attributes.GetNamedItem("ContentAlign");
    if(n!=null) contentAlign=(StringAlignment)Enum.Parse(typeof(StringAlignment),n.Value);
    n=xn.Attributes.GetNamedItem("DcPtPos");
    if(n!=null) dcPtPos=Convert.ToInt32(n.Value);
    n=xn.Attributes.GetNamedItem("Pos");
    if(n!=null) Pos=Convert.ToInt32(n.Value);
    n=xn.Attributes.GetNamedItem("Units");
    if(n!=null) units=(Util.Units)Enum.Parse(typeof(Util.Units),n.Value);
    n=xn.SelectSingleNode("Caption");
    if(n!=null) caption.Parse(n);
    // A header whose name is empty or still the default 'Column' takes its name from the caption's
    // 'en' entry, so this must run after the caption is parsed.
    if(this.name.Length==0 || this.name=="Column")
    {
      if(caption!=null)
        name=caption["en"];
    }
  }
  public void Format(XmlNode xn)
  {
    // Writes the header as a new child of xn, not onto xn itself. Enums are written with ToString,
    // for example 'Center', which is the name Enum.Parse in Parse reads back.
    XmlElement x=xn.OwnerDocument.CreateElement("TableColHdr");
    xn.AppendChild(x);
    x.SetAttribute("Name",name);
    x.SetAttribute("Dsc",descriptor);
    x.SetAttribute("Visible",visible.ToString());
    x.SetAttribute("RdO",rdO.ToString());
    x.SetAttribute("Width",width.ToString());
    x.SetAttribute("ContentAlign",contentAlign.ToString());
    x.SetAttribute("DcPtPos",dcPtPos.ToString());
    x.SetAttribute("Pos",pos.ToString());
    x.SetAttribute("Units",units.ToString());
    XmlElement x1=xn.OwnerDocument.CreateElement("Caption");
    x.AppendChild(x1);
    this.caption.Format(x1);
  }
  #endregion
}
}
