/*
 * Restores a list column header from an XML element: each attribute is identified through _Props
 * and applied to one property, then a child identified as the title sets the header text.
 */
namespace GSys
{
using System;
using System.Windows.Forms;

public partial class GSysColumnHeader
{
  /// <summary>
  /// Reads the column from its element: the attributes DescriptorCode (code, e.g. "$T"), Width,
  /// TextAlign, XmlMode and LabelEdit, and the Title child (language text).
  /// </summary>
  protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
  {
    if (inxml == null) return;
    for (uint n = 1; n <= (uint)inxml.Attrs; n++)
    {
      GSysString v = inxml.NthAttrValue((int)n);
      if (v == null) continue;
      string s = v.Value.Trim();
      switch ((IdAttr)_Props.GetXmlAttr(n, inxml))
      {
        case IdAttr.AIdDescriptorCode: DescriptorCode = v.IntDsc(); break;
        case IdAttr.AIdWidth:
          {
            int w;
            // Any integer is kept in _AdjWidth, but only a value of 0 or more reaches Width; "-2"
            // sets _AdjWidth to -2 and leaves Width as it was.
            if (int.TryParse(s, out w)) { _AdjWidth = w; if (w >= 0) Width = w; }
          }
          break;
        case IdAttr.AIdTextAlign:
          {
            HorizontalAlignment a;
            // Matched ignoring case, so "center" gives Center; unrecognised text leaves TextAlign
            // unchanged.
            if (Enum.TryParse(s, true, out a)) TextAlign = a;
          }
          break;
        case IdAttr.AIdXmlMode:
          {
            uint m = _XmlParseModes.Index(v);
            _XmlParseMode = (XmlParseMode)m;
          }
          break;
        case IdAttr.AIdLabelEdit: LabelEdit = inxml.GetBoolAttr("LabelEdit", false); break;
      }
    }
    for (uint i = 1; i <= (uint)inxml.Childs; i++)
    {
      System.Xml.XmlElement xe = inxml.NthXmlEle(i);
      if (xe == null) continue;
      GXmlElement gx = new GXmlElement(xe);
      if (_Props.GetXmlProp(gx) == (int)IdProp.PIdTitle)
        Text = new GLanString(gx).Value;
    }
  }
}
}
