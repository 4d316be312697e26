/*
 * Builds an XML tree from a CAD document's groups and converts enum values to and from the text
 * stored in it. Format creates the Root/Doc skeleton and passes the Doc element to FormatDoc.
 * FormatGroup writes one group: it tries shape formatting first, then composite formatting, and
 * falls back to an Unknown element. CreateGroupElement writes the attributes every group element
 * carries: Name, Type, Hidden and Color. SetFile and GetFile find the same Doc element to store or
 * read a file name. The Format/Parse pairs turn hash codes, orientations and geometry types into
 * text that can be read back.
 */
namespace GCad
{
  using System;
  using System.Drawing;
  using System.Globalization; 
  using System.Runtime.InteropServices; 
  using System.Xml;

  public partial class GGroupXmlFormat
  {
    //---------------------------------------------------------------------
    // Create a XmlDocument instance and format the content of a group
    // with all connected parts (dependents). The XmlDocument instance
    // will return with the root element "Root" holding the "Doc" element.
    unsafe public static XmlDocument Format(OCAS.KOCXDEDoc* doc)  
    {
      // Stays null when doc is null, so callers must check the result before using it.
      XmlDocument xmlDoc = null;
      if (doc != null)
      {
        xmlDoc = new XmlDocument();
        XmlElement docNode;
        // The declaration is appended first because XmlDocument requires it to be the document's
        // first node.
        XmlDeclaration declaration = xmlDoc.CreateXmlDeclaration($"1.0", $"UTF-16", $"");
        xmlDoc.AppendChild(declaration);
        XmlElement rootNode = xmlDoc.CreateElement($"Root");
        xmlDoc.AppendChild(rootNode);
        docNode = xmlDoc.CreateElement($"Doc");
        rootNode.AppendChild(docNode);
        // FormatDoc gets a Doc element that is already attached under Root, so everything it
        // appends ends up in the returned document.
        GGroupXmlFormat.FormatDoc(docNode, doc);
      }
      return xmlDoc;
    }

    //---------------------------------------------------------------------
    // Store the filename in doc node of the XmlDocument container
    unsafe public static void SetFile(XmlDocument doc, KFileName* filnam)
    {
      if (doc != null)
      {
        // The indexer returns the first child element with that name. A document built by Format
        // has only Root at top level, so this lookup misses and the Root/Doc fallback below finds
        // the element; a Doc placed directly at top level is found here.
        XmlElement docNode = doc[$"Doc"];
        if (docNode == null)
        { 
          XmlElement rootNode = doc[$"Root"];
          if (rootNode != null)
            docNode = rootNode[$"Doc"];
          // If neither layout is present, the method returns without writing anything.
          if (docNode == null) return;
        }
        // The string constructor copies characters up to the first null character in the buffer.
        string file = new string(filnam->Buffer);
        // SetAttribute replaces an existing File attribute, so after repeated calls only the last
        // name remains.
        docNode.SetAttribute($"File", file);
      }
    }

    //---------------------------------------------------------------------
    // Gets the filename from doc node of the XmlDocument container
    public static void GetFile(XmlDocument doc, ref string filnam)
    {
      // filnam keeps its incoming value when doc is null or no Doc element is found, so a caller
      // can preset a default.
      if (doc != null)
      {
        XmlElement docNode = doc[$"Doc"];
        if (docNode == null)
        {
          XmlElement rootNode = doc[$"Root"];
          if (rootNode != null)
            docNode = rootNode[$"Doc"];
          if (docNode == null) return;
        }
        // GetAttribute returns an empty string when File was never set, and that empty string
        // overwrites the default.
        filnam = docNode.GetAttribute($"File");
      }
    }

    //---------------------------------------------------------------------
    public static string FormatHashCode(long hashCode)
    {
      // "X" writes uppercase hex with no prefix or padding. Negative values come out as 16-digit
      // two's complement: 255 gives "FF" and -1 gives "FFFFFFFFFFFFFFFF".
      Int64 newHashCode = (Int64)hashCode;
      return newHashCode.ToString($"X");
    }

    //---------------------------------------------------------------------
    // Parses the hexadecimal representation of a hashcode to its int64 value.
    public static long ParseHashCode(string s)
    {
      // HexNumber reads the text as two's complement, so "FFFFFFFFFFFFFFFF" returns -1 and any
      // long written by FormatHashCode reads back unchanged. A "0x" prefix, non-hex characters or
      // null make Int64.Parse throw.
      return Int64.Parse(s, NumberStyles.HexNumber);
    }

    //---------------------------------------------------------------------
    public static string FormatOrientation(TopAbs_Orientation o)
    {
      // Values outside the four cases leave d null.
      string d = null;
      switch (o)
      {
      case TopAbs_Orientation.FORWARD:
        d = $"FORWARD";
        break;
      case TopAbs_Orientation.REVERSED:
        d = $"REVERSED";
        break;
      case TopAbs_Orientation.INTERNAL:
        d = $"INTERNAL";
        break;
      case TopAbs_Orientation.EXTERNAL:
        d = $"EXTERNAL";
        break;
      }
      return d;
    }

    //---------------------------------------------------------------------
    public static TopAbs_Orientation ParseOrientation(string s)
    {
      // Any text that matches nothing, including null and the empty string, maps to FORWARD, so
      // FORWARD needs no test of its own. Matching is case-sensitive, so "reversed" also yields
      // FORWARD.
      TopAbs_Orientation r = TopAbs_Orientation.FORWARD;
      if (String.Compare(s, $"REVERSED") == 0)
        r = TopAbs_Orientation.REVERSED;
      else if (String.Compare(s, $"INTERNAL") == 0)
        r = TopAbs_Orientation.INTERNAL;
      else if (String.Compare(s, $"EXTERNAL") == 0)
        r = TopAbs_Orientation.EXTERNAL;
      return r;
    }

    //---------------------------------------------------------------------
    public static string FormatGeoType(KBaseGeoEle.GeoTyp type,
                                       [MarshalAs(UnmanagedType.U1)]
                                       bool shrt)
    {
      // A type not listed in the chosen switch returns this empty string.
      var s = String.Empty;
      // shrt selects the three-character codes that ParseGeoType matches in its length-3 branch;
      // otherwise the longer display names are returned.
      if (shrt)
      {
        switch (type)
        {
        case KBaseGeoEle.GeoTyp.Udf:
          s = $"Udf";
          break;
        case KBaseGeoEle.GeoTyp.Poi:
          s = $"Poi";
          break;
        case KBaseGeoEle.GeoTyp.Lin:
          s = $"Lin";
          break;
        case KBaseGeoEle.GeoTyp.Axi:
          s = $"Axi";
          break;
        case KBaseGeoEle.GeoTyp.Pla:
          s = $"Pla";
          break;
        case KBaseGeoEle.GeoTyp.Cir:
          s = $"Cir";
          break;
        case KBaseGeoEle.GeoTyp.Elp:
          s = $"Elp";
          break;
        case KBaseGeoEle.GeoTyp.Par:
          s = $"Par";
          break;
        case KBaseGeoEle.GeoTyp.Hyp:
          s = $"Hyp";
          break;
        case KBaseGeoEle.GeoTyp.Sph:
          s = $"Sph";
          break;
        case KBaseGeoEle.GeoTyp.Cyl:
          s = $"Cyl";
          break;
        case KBaseGeoEle.GeoTyp.Con:
          s = $"Con";
          break;
        case KBaseGeoEle.GeoTyp.Tor:
          s = $"Tor";
          break;
        case KBaseGeoEle.GeoTyp.Eld:
          s = $"Eld";
          break;
        case KBaseGeoEle.GeoTyp.Pad:
          s = $"Pad";
          break;
        case KBaseGeoEle.GeoTyp.Hyd:
          s = $"Hyd";
          break;
        case KBaseGeoEle.GeoTyp.Evo:
          s = $"Evo";
          break;
        case KBaseGeoEle.GeoTyp.Dis:
          s = $"Dis";
          break;
        case KBaseGeoEle.GeoTyp.Ang:
          s = $"Ang";
          break;
        case KBaseGeoEle.GeoTyp.D2E:
          // The D2E and D3E codes start with a digit while the enum names start with D, so these
          // codes cannot be derived from the enum name.
          s = $"2DE";
          break;
        case KBaseGeoEle.GeoTyp.D3E:
          s = $"3DE";
          break;
        case KBaseGeoEle.GeoTyp.RSl:
          s = $"RSl";
          break;
        case KBaseGeoEle.GeoTyp.CSl:
          s = $"CSl";
          break;
        case KBaseGeoEle.GeoTyp.Srf:
          s = $"Srf";
          break;
        case KBaseGeoEle.GeoTyp.PCi:
          s = $"PCi";
          break;
        case KBaseGeoEle.GeoTyp.Ud:
          // The trailing space pads this code to three characters so that ParseGeoType's length
          // test accepts it.
          s = $"Ud ";
          break;
        }
      }
      else
      {
        switch (type)
        {
        case KBaseGeoEle.GeoTyp.Udf:
          s = $"Undefined";
          break;
        case KBaseGeoEle.GeoTyp.Poi:
          s = $"Point";
          break;
        case KBaseGeoEle.GeoTyp.Lin:
          s = $"Line";
          break;
        case KBaseGeoEle.GeoTyp.Axi:
          s = $"Axis";
          break;
        case KBaseGeoEle.GeoTyp.Pla:
          s = $"Plane";
          break;
        case KBaseGeoEle.GeoTyp.Cir:
          s = $"Circle";
          break;
        case KBaseGeoEle.GeoTyp.Elp:
          s = $"Ellipse";
          break;
        case KBaseGeoEle.GeoTyp.Par:
          s = $"Parabel";
          break;
        case KBaseGeoEle.GeoTyp.Hyp:
          s = $"Hyperbel";
          break;
        case KBaseGeoEle.GeoTyp.Sph:
          s = $"Sphere";
          break;
        case KBaseGeoEle.GeoTyp.Cyl:
          s = $"Cylinder";
          break;
        case KBaseGeoEle.GeoTyp.Con:
          s = $"Cone";
          break;
        case KBaseGeoEle.GeoTyp.Tor:
          s = $"Torus";
          break;
        // Eld, Pad, Hyd, RSl and CSl use their three-character code as the long name as well.
        // Because those names are three characters long, ParseGeoType reads them back through its
        // short-code branch.
        case KBaseGeoEle.GeoTyp.Eld:
          s = $"Eld";
          break;
        case KBaseGeoEle.GeoTyp.Pad:
          s = $"Pad";
          break;
        case KBaseGeoEle.GeoTyp.Hyd:
          s = $"Hyd";
          break;
        case KBaseGeoEle.GeoTyp.D2E:
          s = $"2d Element";
          break;
        case KBaseGeoEle.GeoTyp.D3E:
          s = $"3d Element";
          break;
        case KBaseGeoEle.GeoTyp.Evo:
          s = $"Evolvent";
          break;
        case KBaseGeoEle.GeoTyp.Dis:
          s = $"Distance";
          break;
        case KBaseGeoEle.GeoTyp.Ang:
          s = $"Angle";
          break;
        case KBaseGeoEle.GeoTyp.RSl:
          s = $"RSl";
          break;
        case KBaseGeoEle.GeoTyp.CSl:
          s = $"CSl";
          break;
        case KBaseGeoEle.GeoTyp.Srf:
          s = $"Surface";
          break;
        case KBaseGeoEle.GeoTyp.PCi:
          s = $"Planar Circle";
          break;
        case KBaseGeoEle.GeoTyp.Ud:
          s = $"Undef. Surface";
          break;
        }
      }
      return s;
    }

    //---------------------------------------------------------------------
    public static KBaseGeoEle.GeoTyp ParseGeoType(string s)
    {
      // Null, text shorter than three characters, or any string that matches nothing returns Udf.
      KBaseGeoEle.GeoTyp r = KBaseGeoEle.GeoTyp.Udf;
      if (s != null)
      {
        // The length picks the table: text of exactly three characters is matched against the
        // short codes, longer text against the display names. Matching is case-sensitive, so "poi"
        // falls through to Udf.
        if (s.Length == 3)
        {
          if (String.Compare(s, $"Udf") == 0)
            r = KBaseGeoEle.GeoTyp.Udf;
          else if (String.Compare(s, $"Poi") == 0)
            r = KBaseGeoEle.GeoTyp.Poi;
          else if (String.Compare(s, $"Lin") == 0)
            r = KBaseGeoEle.GeoTyp.Lin;
          else if (String.Compare(s, $"Cir") == 0)
            r = KBaseGeoEle.GeoTyp.Cir;
          else if (String.Compare(s, $"Elp") == 0)
            r = KBaseGeoEle.GeoTyp.Elp;
          else if (String.Compare(s, $"Par") == 0)
            r = KBaseGeoEle.GeoTyp.Par;
          else if (String.Compare(s, $"Hyp") == 0)
            r = KBaseGeoEle.GeoTyp.Hyp;
          else if (String.Compare(s, $"2DE") == 0)
            r = KBaseGeoEle.GeoTyp.D2E;
          else if (String.Compare(s, $"Axi") == 0)
            r = KBaseGeoEle.GeoTyp.Axi;
          else if (String.Compare(s, $"Pla") == 0)
            r = KBaseGeoEle.GeoTyp.Pla;
          else if (String.Compare(s, $"Sph") == 0)
            r = KBaseGeoEle.GeoTyp.Sph;
          else if (String.Compare(s, $"Cyl") == 0)
            r = KBaseGeoEle.GeoTyp.Cyl;
          else if (String.Compare(s, $"Con") == 0)
            r = KBaseGeoEle.GeoTyp.Con;
          else if (String.Compare(s, $"Tor") == 0)
            r = KBaseGeoEle.GeoTyp.Tor;
          else if (String.Compare(s, $"Eld") == 0)
            r = KBaseGeoEle.GeoTyp.Eld;
          else if (String.Compare(s, $"Pad") == 0)
            r = KBaseGeoEle.GeoTyp.Pad;
          else if (String.Compare(s, $"Hyd") == 0)
            r = KBaseGeoEle.GeoTyp.Hyd;
          else if (String.Compare(s, $"3DE") == 0)
            r = KBaseGeoEle.GeoTyp.D3E;
          else if (String.Compare(s, $"Evo") == 0)
            r = KBaseGeoEle.GeoTyp.Evo;
          else if (String.Compare(s, $"Dis") == 0)
            r = KBaseGeoEle.GeoTyp.Dis;
          else if (String.Compare(s, $"Ang") == 0)
            r = KBaseGeoEle.GeoTyp.Ang;
          else if (String.Compare(s, $"RSl") == 0)
            r = KBaseGeoEle.GeoTyp.RSl;
          else if (String.Compare(s, $"CSl") == 0)
            r = KBaseGeoEle.GeoTyp.CSl;
          else if (String.Compare(s, $"Srf") == 0)
            r = KBaseGeoEle.GeoTyp.Srf;
          else if (String.Compare(s, $"PCi") == 0)
            r = KBaseGeoEle.GeoTyp.PCi;
          else if (String.Compare(s, $"Ud ") == 0)
            r = KBaseGeoEle.GeoTyp.Ud;
        }
        else if (s.Length > 3)
        {
          // The five long names that equal their codes (Eld, Pad, Hyd, RSl, CSl) need no entry
          // here, since their length of three sends them to the branch above.
          if (String.Compare(s, $"Undefined") == 0)
            r = KBaseGeoEle.GeoTyp.Udf;
          else if (String.Compare(s, $"Point") == 0)
            r = KBaseGeoEle.GeoTyp.Poi;
          else if (String.Compare(s, $"Line") == 0)
            r = KBaseGeoEle.GeoTyp.Lin;
          else if (String.Compare(s, $"Circle") == 0)
            r = KBaseGeoEle.GeoTyp.Cir;
          else if (String.Compare(s, $"Ellipse") == 0)
            r = KBaseGeoEle.GeoTyp.Elp;
          else if (String.Compare(s, $"Parabel") == 0)
            r = KBaseGeoEle.GeoTyp.Par;
          else if (String.Compare(s, $"Hyperbel") == 0)
            r = KBaseGeoEle.GeoTyp.Hyp;
          else if (String.Compare(s, $"2d Element") == 0)
            r = KBaseGeoEle.GeoTyp.D2E;
          else if (String.Compare(s, $"Axis") == 0)
            r = KBaseGeoEle.GeoTyp.Axi;
          else if (String.Compare(s, $"Plane") == 0)
            r = KBaseGeoEle.GeoTyp.Pla;
          else if (String.Compare(s, $"Sphere") == 0)
            r = KBaseGeoEle.GeoTyp.Sph;
          else if (String.Compare(s, $"Cylinder") == 0)
            r = KBaseGeoEle.GeoTyp.Cyl;
          else if (String.Compare(s, $"Cone") == 0)
            r = KBaseGeoEle.GeoTyp.Con;
          else if (String.Compare(s, $"Torus") == 0)
            r = KBaseGeoEle.GeoTyp.Tor;
          else if (String.Compare(s, $"3d Element") == 0)
            r = KBaseGeoEle.GeoTyp.D3E;
          else if (String.Compare(s, $"Evolvent") == 0)
            r = KBaseGeoEle.GeoTyp.Evo;
          else if (String.Compare(s, $"Distance") == 0)
            r = KBaseGeoEle.GeoTyp.Dis;
          else if (String.Compare(s, $"Angle") == 0)
            r = KBaseGeoEle.GeoTyp.Ang;
          else if (String.Compare(s, $"Surface") == 0)
            r = KBaseGeoEle.GeoTyp.Srf;
          else if (String.Compare(s, $"Planar Circle") == 0)
            r = KBaseGeoEle.GeoTyp.PCi;
          else if (String.Compare(s, $"Undef. Surface") == 0)
            r = KBaseGeoEle.GeoTyp.Ud;
        }
      }
      return r;
    }

    //------------------------------------------------------------------------------
    // Get the color of a part as the system color type
    unsafe public static Color GetGroupColor(OCAS.KOCGroup* group)
    {
      Quantity_Color* groupColor;
      Color color = Color.Empty;
      // Transparency above 0.999 returns Color.Empty. CreateGroupElement treats that as no color
      // and writes no Color attribute.
      if (group->Transparency <= 0.999d)
      {
        double transp = group->Transparency;
        // The Quantity_Color is read at a fixed byte offset into the group record rather than
        // through a field, so this offset must match the record's layout.
        groupColor = (Quantity_Color*)((byte*)group + 52);
        // Each channel is scaled from 0..1 to 0..255 and truncated; for example, 0.5 gives 127.
        int red = (Int32)(Module1.QuantityColorRed(groupColor) * 255d);
        int green = (Int32)(Module1.QuantityColorGreen(groupColor) * 255d);
        int blue = (Int32)(Module1.QuantityColorBlue(groupColor) * 255d);
        // Alpha is the inverse of transparency: 0 gives 255 (opaque) and 0.5 gives 127 after
        // truncation. Color.FromArgb throws if any value falls outside 0..255, so transparency and
        // channels are expected to lie between 0 and 1.
        color = Color.FromArgb((Int32)(255d - transp * 255d), red, green, blue);
      }
      return color;
    }

    //------------------------------------------------------------------------------
    unsafe static void FormatGroup(XmlElement node,
                                   OCAS.KOCGroup* grp,
                                   OCAS.KOCXDEDoc* doc)
    {
      // Each formatter returns true once it has written the group. The order matters because only
      // the first formatter that accepts the group writes it.
      bool k = FormatShapeGroup(node, grp, doc);
      if (!k)
      {
        k = FormatCompositeGroup(node, grp, doc);
        if (!k)
        {
          // When neither formatter accepts the group, an Unknown element is written with the
          // common attributes and the group's hash code in hex as its text. This is the same
          // output FormatUnknownGroup produces.
          XmlElement groupNode = CreateGroupElement(node, grp, $"Unknown");
          // Uses the same hex format as FormatHashCode, so ParseHashCode can read it back.
          String id = grp[0].HashCode.ToString($"X");
          groupNode.InnerText = id;
        }
      }
      return;
    }

    //---------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe static bool FormatUnknownGroup(XmlElement node,
                                          OCAS.KOCGroup* grp,
                                          OCAS.KOCXDEDoc* doc)
    {
      XmlElement groupNode = CreateGroupElement(node, grp, $"Unknown");
      String id = grp[0].HashCode.ToString($"X");
      groupNode.InnerText = id;
      // Always reports success, unlike the formatters tried in FormatGroup.
      return true;
    }

    //---------------------------------------------------------------------
    unsafe static void CreateShapeElement(XmlElement node, 
                                          TopoDS_Shape* shape)
    {
      // Every shape becomes a Face element whatever its actual type, and only its hash code in hex
      // is stored as text.
      XmlElement shapeNode = node.OwnerDocument.CreateElement($"Face");
      var id = Module1.ShapeHashCode(shape, false).ToString($"X");
      shapeNode.InnerText = id;
      node.AppendChild(shapeNode);
    }

    //---------------------------------------------------------------------
    unsafe static XmlElement CreateGroupElement(XmlElement node,
                                                OCAS.KOCGroup* grp,
                                                string name)
    {
      // Created through the node's owner document so that it can be appended to node.
      XmlElement groupNode = node.OwnerDocument.CreateElement(name);
      int h;
      Color color;
      // Name is written only when the name is non-empty; the buffer is read up to its first null
      // character.
      if (grp[0].NameLength > 0)
      {
        string name2 = new string(grp[0].NameBuffer);
        groupNode.SetAttribute($"Name", name2);
      }
      h = grp[0].GeoType;
      // A GeoType of 0 writes no Type attribute. Any other value is stored as its short code,
      // which ParseGeoType reads back.
      if (h != 0)
      {
        KBaseGeoEle.GeoTyp type = (KBaseGeoEle.GeoTyp)h;
        var s = GGroupXmlFormat.FormatGeoType(type, true);
        groupNode.SetAttribute($"Type", s);
      }
      // Any non-zero Hide byte counts as hidden; visible groups carry no Hidden attribute.
      if (grp[0].Hide != (Byte)0)
        groupNode.SetAttribute($"Hidden", $"true");
      color = GetGroupColor(grp);
      if (!color.IsEmpty)
        GPropsXmlFormat.FormatColor(groupNode, $"Color", color);
      // The element is appended and also returned, so callers can add its text or children.
      node.AppendChild(groupNode);
      return groupNode;
    }

    //---------------------------------------------------------------------
    private GGroupXmlFormat() { }
  }
}
