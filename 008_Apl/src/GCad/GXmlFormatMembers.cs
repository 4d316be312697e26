using System;
using System.Globalization;
using System.Xml;

namespace GCad
{
    public partial class GPropsXmlFormat
    {
        /// <summary>
        /// Reads the profile stored under entry (prefixed as it was saved) into the box; false
        /// when there is no such profile.
        /// </summary>
        public static bool LoadProfile(GQBaseViewBox view, string entry, bool full)
        {
            bool ret_val = false;
            if (view != null && entry != null)
            {
                XmlDocument doc = GCadLocalizer.LoadFromDB(new GSys.GSysString(GCadLocalizer.AddXmlPrefix(entry)));
                if (doc != null)
                {
                    GPropsXmlFormat.Parse(doc, view, full);
                    ret_val = true;
                }
            }
            return ret_val;
        }

        // The default and reset profiles are written without the snapshot section and replace the stored ones.
        public static bool SaveDefaultProfile(GQBaseViewBox view)
        {
            return GPropsXmlFormat.SaveProfile(view, DefaultProfile, false, true);
        }

        public static bool SaveResetProfile(GQBaseViewBox view)
        {
            return GPropsXmlFormat.SaveProfile(view, ResetProfile, false, true);
        }

        /// <summary>The snapshot of the view: its selection mode and whether only control points are edited.</summary>
        private static void FormatShotProps(XmlElement node, GQBaseViewBox box)
        {
            FormatInt(node, "SelMode", box.Viewer.SelectionMode);
            FormatBool(node, "ControlPntsOnly", box.ControlPntsOnly);
        }

        private static void ParseShotProps(XmlElement node, GQBaseViewBox box)
        {
            XmlElement e = node["SelMode"];
            if (e != null)
                box.Viewer.SelectionMode = ParseInt(e);
            e = node["ControlPntsOnly"];
            if (e != null)
                box.ControlPntsOnly = ParseBool(e);
        }

        // Numbers are read with the invariant culture; a missing or malformed value reads as 0.
        public static int StringToInt(string s)
        {
            int v;
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public static double StringToDouble(string s)
        {
            double v;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
        }
    }

    public partial class GCadLocalizer
    {
        /// <summary>Database keys of XML entries carry the "XML:" prefix; names that already carry a prefix are kept.</summary>
        public static string AddXmlPrefix(string name)
        {
            if (name == null)
                return "XML:";
            if (name.StartsWith("XML:", StringComparison.Ordinal) || name.StartsWith("SDBXML:", StringComparison.Ordinal))
                return name;
            return "XML:" + name;
        }

        /// <summary>The text table as XML, as Parse reads it: one Item per text with one element per language.</summary>
        private static System.Xml.XmlDocument Format()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-16", ""));
            XmlElement root = doc.CreateElement("Root");
            doc.AppendChild(root);
            foreach (System.Collections.DictionaryEntry e in _table)
            {
                XmlElement item = doc.CreateElement("Item");
                item.SetAttribute("Key", (string)e.Key);
                foreach (System.Collections.DictionaryEntry l in (System.Collections.SortedList)e.Value)
                {
                    XmlElement el = doc.CreateElement((string)l.Key);
                    el.InnerText = (string)l.Value;
                    item.AppendChild(el);
                }
                root.AppendChild(item);
            }
            return doc;
        }
    }

    public partial class GGroupXmlFormat
    {
        /// <summary>
        /// The reverse of GetGroupColor: the colour goes to the group's colour at +52 and the alpha
        /// to its transparency; Color.Empty makes the group fully transparent. A null group is ignored.
        /// </summary>
        unsafe public static void SetGroupColor(OCAS.KOCGroup* group, System.Drawing.Color color)
        {
            if (group == null)
                return;
            if (color.IsEmpty)
            {
                group->Transparency = 1d;
                return;
            }
            Module1.QuantityColorSetValues((Quantity_Color*)((byte*)group + 52), color.R / 255d, color.G / 255d, color.B / 255d);
            group->Transparency = (255 - color.A) / 255d;
        }

        /// <summary>
        /// The reverse of Format: the session document the "Doc" element (top level or under
        /// "Root") names, added from its "File" when the session lacks it; null without a "Doc".
        /// </summary>
        unsafe public static OCAS.KOCXDEDoc* Parse(XmlDocument xdoc)
        {
            XmlElement docNode = xdoc[$"Doc"];
            if (docNode == null && xdoc[$"Root"] != null)
                docNode = xdoc[$"Root"][$"Doc"];
            if (docNode == null)
                return null;
            DBs.KQName* name = GQBaseViewBox.DbName(docNode.GetAttribute($"Name"));
            DBs.KQName* file = GQBaseViewBox.DbName(docNode.GetAttribute($"File"));
            return GCadStatic.Session().AddDoc((KString*)((byte*)name + 12), (KString*)((byte*)file + 12), true);
        }

        /// <summary>The document element: its name, then its group tree from the root group.</summary>
        unsafe static void FormatDoc(XmlElement node, OCAS.KOCXDEDoc* doc)
        {
            node.SetAttribute("Name", KStrings.Text((KString*)((byte*)doc + 8)));
            OCAS.KOCGroup* root = doc->m_NumGr;
            if (root != null)
                FormatGroup(node, root, doc);
        }

        /// <summary>A group that holds shapes: a "ShapeGroup" element with one element for each shape.</summary>
        unsafe static bool FormatShapeGroup(XmlElement node, OCAS.KOCGroup* grp, OCAS.KOCXDEDoc* doc)
        {
            bool any = false;
            XmlElement groupNode = null;
            foreach (IntPtr s in OcasNative.GroupShapes(grp))
            {
                if (groupNode == null)
                    groupNode = CreateGroupElement(node, grp, "ShapeGroup");
                CreateShapeElement(groupNode, (TopoDS_Shape*)s);
                any = true;
            }
            return any;
        }

        /// <summary>A group of groups: a "CompositeGroup" element with its sub-groups formatted below it.</summary>
        unsafe static bool FormatCompositeGroup(XmlElement node, OCAS.KOCGroup* grp, OCAS.KOCXDEDoc* doc)
        {
            bool any = false;
            XmlElement groupNode = null;
            foreach (IntPtr g in OcasNative.SubGroups(grp))
            {
                if (groupNode == null)
                    groupNode = CreateGroupElement(node, grp, "CompositeGroup");
                FormatGroup(groupNode, (OCAS.KOCGroup*)g, doc);
                any = true;
            }
            return any;
        }
    }
}
