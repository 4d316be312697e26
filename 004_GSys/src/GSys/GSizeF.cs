/*
 * Holds a float size that is loaded from XML on construction and can write its width and height
 * into the child elements of a given element.
 */
using System.Drawing;
namespace GSys
{
public partial class GSizeF : GBaseSize
{
private System.Drawing.SizeF _Size;
public GSizeF(System.Drawing.SizeF sz, GXmlElement xml)
{
	_Size = sz;
	ExecStateFromXmlDoc(xml);
}
public virtual float W
{ get { return _Size.Width; }
  set { _Size.Width = value; } }
public virtual float H
{ get { return _Size.Height; }
  set { _Size.Height = value; } }
public override void StateFromXmlDoc(GXmlElement inxml)
{
	ExecStateFromXmlDoc(inxml);
}
public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
	ExecStateToXmlDoc(inxml, fmt);
}
protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
int count;
	if (inxml==null)
	{
		count = 0;
	}
	else
	{
		count = inxml.Childs;
	}
	// Only child elements that are already present get filled: a name at index 0 of
	// GBaseSize._Props receives Width and index 1 receives Height, each formatted with fmt, while
	// other names are skipped.
	for (uint i = 1U; i<=(uint)count; i++)
	{
		System.Xml.XmlElement ele = inxml.NthXmlEle(i);
		GXmlElement xml = null;
		if (ele!=null)
		{
			xml = new GXmlElement(ele);
		}
		switch (GBaseSize._Props.GetXmlProp(xml))
		{
		case 0 :
			xml.FmtInTxtVal(fmt, _Size.Width);
			break;
		case 1 :
			xml.FmtInTxtVal(fmt, _Size.Height);
			break;
		}
	}
}
}
}
