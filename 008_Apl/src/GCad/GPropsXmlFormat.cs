/*
 * Saves and restores CAD viewer display settings as XML profiles. Format reads the box's
 * ProfilData, QdsPntsData and EvaPntsData and writes them under Root/CadProfile in the sections
 * Doc, Viewer, optional SnapShot, QdsPnt and ActNom. Parse reads the same sections back, applies
 * only the elements that are present, then calls box.UpdateProperties. SaveProfile stores a
 * formatted document in the database under the prefixed entry name, and the Load methods read
 * named entries. SetTmpColor and SetQdsLen change single values inside an existing document.
 */
using System;
using System.Data.OracleClient;
using System.Xml;
using GSys;
using Apl;
using DBs;

namespace GCad
{
	public partial class GPropsXmlFormat
	{
        /// <summary>
        /// Database entry names of the built-in profiles read by the three Load…Profile methods
        /// below.
        /// </summary>
        private static string DefaultProfileStd = "SDBXML:Cad$DefltProf";
		private static string DefaultProfile  = "Cad$DefltProf";
		private static string ResetProfile    = "Cad$ResetProf";

		/// <summary>
		/// Passes true as the third argument; the reset and default loaders below pass false.
		/// </summary>
		public static bool LoadProfile(GQBaseViewBox view, string entry)
		{
			return GPropsXmlFormat.LoadProfile(view,entry,true);
		}

		/// <summary>
		/// Returns true only when the view is non-null and SaveToDB reports success. With overwrite
		/// false, an entry already in the database is left untouched and false is returned; with
		/// overwrite true it is written in every case. An exception from formatting or saving is
		/// logged as a warning item and yields false instead of propagating.
		/// </summary>
		private static bool SaveProfile(GQBaseViewBox view, string entry, bool full, bool overwrite)
		{
			bool ret_val = false;
            if(view != null)
			{
				// The database key gets the XML prefix, the same prefixed name that Format writes
				// into the CadProfile element.
				GSysString s = new GSysString(GCadLocalizer.AddXmlPrefix(entry));
				if(!overwrite)
				{
					overwrite = !GCadLocalizer.ContainedInDB(s);
					if(!overwrite)
						return false;
				}
				try
				{
					XmlDocument doc = GPropsXmlFormat.Format(view,entry,full);
					ret_val = GCadLocalizer.SaveToDB(s,doc);
				}
				catch(Exception e)
				{
					new GQErrorLogItm("SaveProfile","W$1","",e.GetType().Name).ApnToLog(true);
				}
			}
			return ret_val;
		}

		/// <summary>
		/// The public save always includes the SnapShot section and replaces an existing entry.
		/// </summary>
		public static bool SaveProfile(GQBaseViewBox view, string entry)
		{
			return GPropsXmlFormat.SaveProfile(view,entry,true,true);
		}

		public static void LoadResetProfile(GQBaseViewBox view)
		{
			GPropsXmlFormat.LoadProfile(view,ResetProfile,false);
		}

		public static void LoadDefaultProfile(GQBaseViewBox view)
		{
			GPropsXmlFormat.LoadProfile(view,DefaultProfile,false);
		}

		public static void LoadDefaultProfileDrarenoStd(GQBaseViewBox view)
		{
			GPropsXmlFormat.LoadProfile(view,DefaultProfileStd,false);
		}

		/// <summary>
		/// Builds Root/CadProfile with its sections in a fixed order. The SnapShot section is
		/// written only when full is true, so a document from a non-full format carries no snapshot
		/// data.
		/// </summary>
		private static XmlDocument Format(GQBaseViewBox box, string name, bool full)
		{
			GXmlDocument doc  = new GXmlDocument();
			GXmlElement root = new GXmlElement(doc.InitRoot());
			GXmlElement ele;
			ele = new GXmlElement(doc.Doc,"CadProfile");
			root.AppendChild(ele);
        
			// The QdsName attribute holds the prefixed name, the same key SaveProfile uses for the
			// database.
			name = GCadLocalizer.AddXmlPrefix(name);
			ele.SetQdsNameAttr(name);

			GXmlElement d;
			d = new GXmlElement(doc.Doc,"Doc");
			ele.AppendChild(d);
			GPropsXmlFormat.FormatDocProps(d.XmlEle,box);

			GXmlElement v = new GXmlElement(doc.Doc,"Viewer");
			ele.AppendChild(v);
			GPropsXmlFormat.FormatViewerProps(v.XmlEle,box);

			if(full)
			{
				GXmlElement vs = new GXmlElement(doc.Doc,"SnapShot");
				ele.AppendChild(vs);
				GPropsXmlFormat.FormatShotProps(vs.XmlEle,box);
			}
        
			GXmlElement qds;
			qds = new GXmlElement(doc.Doc,"QdsPnt");
			ele.AppendChild(qds);
			GPropsXmlFormat.FormatQdsPntProps(qds.XmlEle,box);

			GXmlElement enm;
			enm = new GXmlElement(doc.Doc,"ActNom");
			ele.AppendChild(enm);
			GPropsXmlFormat.FormatActNomProps(enm.XmlEle,box);
        
			return doc.Doc;
		}

		/// <summary>
		/// Uses the fixed name "temp" and always writes the full layout, including SnapShot.
		/// </summary>
		public static XmlDocument Format(GQBaseViewBox box)
		{
			return GPropsXmlFormat.Format(box,"temp",true);
		}

		/// <summary>
		/// Does nothing when the document, its Root or its CadProfile element is missing, and
		/// UpdateProperties is not called in that case. Each section and each value inside it is
		/// optional, so a partial profile changes only the settings it contains and leaves the rest
		/// of the box as it was.
		/// </summary>
		private static void Parse(XmlDocument doc, GQBaseViewBox box, bool full)
		{
			if(doc != null)
			{
				XmlElement root = doc["Root"];
				XmlElement ele  = root != null ? root["CadProfile"] : null;
				if(ele != null)
				{
					XmlElement doc1 = ele["Doc"];
					if(doc1 != null)
					{
						GPropsXmlFormat.ParseDocProps(doc1,box);
					}
        
					XmlElement view = ele["Viewer"];
					if(view != null)
					{
						GPropsXmlFormat.ParseViewerProps(view,box);
						// With full set, shot properties are read from the Viewer element as well,
						// and the SnapShot element, when present, is parsed after it.
						if(full)
							GPropsXmlFormat.ParseShotProps(view,box);
					}
					if(full)
					{
						XmlElement view1 = ele["SnapShot"];
						if(view1 != null)
							GPropsXmlFormat.ParseShotProps(view1,box);
					}
        
					XmlElement qds = ele["QdsPnt"];
					if(qds != null)
						GPropsXmlFormat.ParseQdsPntProps(qds,box);
        
					XmlElement enm = ele["ActNom"];
					if(enm != null)
						GPropsXmlFormat.ParseActNomProps(enm,box);

					// Runs once after all sections are applied, so the box refreshes with the
					// complete set of loaded values.
					box.UpdateProperties();
				}
			}
		}

		public static void Parse(XmlDocument doc, GQBaseViewBox box)
		{
			GPropsXmlFormat.Parse(doc,box,true);
		}

		/// <summary>
		/// Writes one child element named name whose A, R, G and B attributes hold the 0–255 colour
		/// components; for example, opaque red gives A=255, R=255, G=0, B=0.
		/// </summary>
		public static void FormatColor(XmlElement node, string name, System.Drawing.Color color)
		{
			XmlElement c = node.OwnerDocument.CreateElement(name);
			c.SetAttribute("A",GCnv.I4ToString(color.A));
			c.SetAttribute("R",GCnv.I4ToString(color.R));
			c.SetAttribute("G",GCnv.I4ToString(color.G));
			c.SetAttribute("B",GCnv.I4ToString(color.B));
			node.AppendChild(c);
		}

		/// <summary>
		/// Reverse of FormatColor. Color.FromArgb throws ArgumentException if any parsed component
		/// lies outside 0–255.
		/// </summary>
		public static System.Drawing.Color ParseColor(XmlElement node)
		{
			int a = StringToInt(node.GetAttribute("A"));
			int r = StringToInt(node.GetAttribute("R"));
			int g = StringToInt(node.GetAttribute("G"));
			int b = StringToInt(node.GetAttribute("B"));
			return System.Drawing.Color.FromArgb(a,r,g,b);
		}

		public static string BoolToString(bool v)
		{
			return v.ToString();
		}

		/// <summary>
		/// Checks only the first character, case-insensitively: "True" and "t" give true, while
		/// "False", "", null and "yes" give false. This matches BoolToString, whose bool.ToString
		/// output is "True" or "False".
		/// </summary>
		public static bool StringToBool(string v)
		{
			return v!=null && v.Length>0 && Char.ToLower(v[0]) == 't';
		}

		/// <summary>
		/// Writes X, Y and Z of the pointed-to point as attributes of a new child element; p must
		/// point to a valid K3DP.
		/// </summary>
		public static unsafe void FormatP3D(XmlElement node, string name, K3DP *p)	
		{
			XmlElement c = node.OwnerDocument.CreateElement(name);
			c.SetAttribute("X",GCnv.R8ToString(p->X));
			c.SetAttribute("Y",GCnv.R8ToString(p->Y));
			c.SetAttribute("Z",GCnv.R8ToString(p->Z));
			node.AppendChild(c);
		}

		/// <summary>
		/// All three values are parsed before any is stored, so if StringToDouble throws, the point
		/// stays unchanged.
		/// </summary>
		public static unsafe void ParseP3D(XmlElement node, K3DP *p)	
		{
			double z0 = StringToDouble(node.GetAttribute("X"));
			double z1 = StringToDouble(node.GetAttribute("Y"));
			double z2 = StringToDouble(node.GetAttribute("Z"));
			p->X = z0;
			p->Y = z1;
			p->Z = z2;
		}

		/// <summary>
		/// Stores one double in the Value attribute, the layout that SetQdsLen updates in place.
		/// </summary>
		public static void FormatDouble(XmlElement node, string name, double d)
		{
			XmlElement c = node.OwnerDocument.CreateElement(name);
			c.SetAttribute("Value",GCnv.R8ToString(d));
			node.AppendChild(c);
		}

		public static double ParseDouble(XmlElement node)
		{
			return StringToDouble(node.GetAttribute("Value"));
		}

		/// <summary>
		/// Updates the TmpColor element of the QdsPnt section in place, or appends a new one if it
		/// is absent. Nothing happens when the document lacks Root, CadProfile or QdsPnt. A later
		/// Parse applies the colour to QdsPntsData.tmpPntColor.
		/// </summary>
		public static void SetTmpColor(XmlDocument doc, System.Drawing.Color c)
		{
			if(doc != null)
			{
				XmlElement root = doc["Root"];
				XmlElement ele  = root != null ? root["CadProfile"] : null;
				if(ele != null)
				{
					XmlElement node = ele["QdsPnt"];
					if(node != null)
					{
						XmlElement col = node["TmpColor"];
						if(col != null)
						{
							col.SetAttribute("A",GCnv.I4ToString(c.A));
							col.SetAttribute("R",GCnv.I4ToString(c.R));
							col.SetAttribute("G",GCnv.I4ToString(c.G));
							col.SetAttribute("B",GCnv.I4ToString(c.B));
						}
						else
						{
							FormatColor(node,"TmpColor",c);
						}
					}
				}
			}
		}
        
		/// <summary>
		/// Same pattern as SetTmpColor, for the QdsLen value that Parse applies to qdsPntLen.
		/// </summary>
		public static void SetQdsLen(XmlDocument doc, double len)
		{
			if(doc != null)
			{
				XmlElement root = doc["Root"];
				XmlElement ele  = root != null ? root["CadProfile"] : null;
				if(ele != null) 
				{
					XmlElement node = ele["QdsPnt"];
					if(node != null) 
					{
						XmlElement col = node["QdsLen"];
						if(col != null) 
						{
							col.SetAttribute("Value",GCnv.R8ToString(len));
						}
						else 
						{
							FormatDouble(node,"QdsLen",len);
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the bool through bool.ToString, giving "True" or "False", which ParseBool reads
		/// back by its first letter.
		/// </summary>
		private static void FormatBool(XmlElement node, string name, bool b)
		{
			XmlElement c = node.OwnerDocument.CreateElement(name);
			c.SetAttribute("Value",b.ToString());
			node.AppendChild(c);
		}

		/// <summary>
		/// Uses the same first-letter rule as StringToBool; a missing Value attribute yields an
		/// empty string and therefore false.
		/// </summary>
		private static bool ParseBool(XmlElement node)
		{
			String v = node.GetAttribute("Value");
			return v!=null && v.Length>0 && Char.ToLower(v[0]) == 't';
		}

		/// <summary>
		/// Int counterpart of FormatDouble, used for Frequency and Text in the ActNom section.
		/// </summary>
		private static void FormatInt(XmlElement node, string name, int i)
		{
			XmlElement c = node.OwnerDocument.CreateElement(name);
			c.SetAttribute("Value",GCnv.I4ToString(i));
			node.AppendChild(c);
		}

		private static int ParseInt(XmlElement node)
		{
			return StringToInt(node.GetAttribute("Value"));
		}

		/// <summary>
		/// Two-dimensional variant of FormatP3D, with X and Y only.
		/// </summary>
		private static unsafe void FormatP2D(XmlElement node, string name, K2DP *p)
		{
			XmlElement c = node.OwnerDocument.CreateElement(name);
			c.SetAttribute("X",GCnv.R8ToString(p->X));
			c.SetAttribute("Y",GCnv.R8ToString(p->Y));
			node.AppendChild(c);
		}

		private static unsafe void ParseP2D(XmlElement node, K2DP *p)
		{
			double x = StringToDouble(node.GetAttribute("X"));
			double y = StringToDouble(node.GetAttribute("Y"));
        
			p->X = x;
			p->Y = y;
		}

		/// <summary>
		/// Stores a name in a QdsName attribute, the same layout the ColorTable element uses.
		/// </summary>
		private static void FormatName(XmlElement node, string name, string s)
		{
			XmlElement c = node.OwnerDocument.CreateElement(name);
			c.SetAttribute("QdsName",s);
			node.AppendChild(c);
		}
		
		private static string ParseName(XmlElement node)
		{
			return node.GetAttribute("QdsName");
		}
		/// <summary>
		/// Writes Material as an int, followed by the part, group and remaining colours and
		/// transparencies. Element names here must match the ones ParseDocProps looks up, for
		/// example PartTransp for PartTrnsp.
		/// </summary>
		private static void FormatDocProps(XmlElement node, GQBaseViewBox box)
		{
			int v0 = box.ProfilData.GetMaterial();
			XmlElement m = node.OwnerDocument.CreateElement("Material");
			m.SetAttribute("Value",GCnv.I4ToString(v0));
			node.AppendChild(m);
        
			System.Drawing.Color color4 = box.ProfilData.PartColor;
			FormatColor(node,"PartColor",color4);
			System.Drawing.Color color5 = box.ProfilData.GroupColor;
			FormatColor(node,"GroupColor",color5);
			System.Drawing.Color color6 = box.ProfilData.RemainColor;
			FormatColor(node,"RemainColor",color6);
        
			double v1 = box.ProfilData.PartTrnsp;
			string n1 = "PartTransp";
			XmlElement e1 = node.OwnerDocument.CreateElement(n1);
			e1.SetAttribute("Value",GCnv.R8ToString(v1));
			node.AppendChild(e1);
        
			double v2 = box.ProfilData.GroupTrnsp;
			string n2 = "GroupTransp";
			XmlElement e2 = node.OwnerDocument.CreateElement(n2);
			e2.SetAttribute("Value",GCnv.R8ToString(v2));
			node.AppendChild(e2);
        
			double v3 = box.ProfilData.RemainTrnsp;
			string n3 = "RemainTransp";
			XmlElement e3 = node.OwnerDocument.CreateElement(n3);
			e3.SetAttribute("Value",GCnv.R8ToString(v3));
			node.AppendChild(e3);
		}

		/// <summary>
		/// Viewer section: background, selection and highlight colours, plus ImageScale as a
		/// double.
		/// </summary>
		private static void FormatViewerProps(XmlElement node, GQBaseViewBox box)
		{
			System.Drawing.Color v1 = box.ProfilData.BackColor;
			FormatColor(node,"BackColor",v1);
			System.Drawing.Color v2 = box.ProfilData.SelectionColor;
			FormatColor(node,"SelectionColor",v2);
			System.Drawing.Color v3 = box.ProfilData.HilightColor;
			FormatColor(node,"HilightColor",v3);

			double i = box.ProfilData.ImageScale;
			string n = "ImageScale";
			XmlElement e = node.OwnerDocument.CreateElement(n);
			e.SetAttribute("Value",GCnv.R8ToString(i));
			node.AppendChild(e);
		}

		/// <summary>
		/// QdsPnt section. Names such as QdsLen and TmpColor are also looked up by
		/// ParseQdsPntProps, SetQdsLen and SetTmpColor, so renaming one means changing it in every
		/// one of these places.
		/// </summary>
		private static void FormatQdsPntProps(XmlElement node, GQBaseViewBox box)
		{
			GCadQdsPntsData data = box.QdsPntsData;
			System.Drawing.Color v1 = data.qdsPntColor;
			FormatColor(node,"QdsColor",v1);
			System.Drawing.Color v2 = data.tmpPntColor;
			FormatColor(node,"TmpColor",v2);

			double v3 = data.qdsPntLen;
			string n3 = "QdsLen";
			XmlElement qdsLen = node.OwnerDocument.CreateElement(n3);
			qdsLen.SetAttribute("Value",GCnv.R8ToString(v3));
			node.AppendChild(qdsLen);
        
			double v4 = data.qdsPntWdt;
			string n4 = "QdsWdt";
			XmlElement qdsWdt = node.OwnerDocument.CreateElement(n4);
			qdsWdt.SetAttribute("Value",GCnv.R8ToString(v4));
			node.AppendChild(qdsWdt);
        
			// The uint arrangement value is stored through an int cast, and ParseQdsPntProps casts
			// the parsed int back to uint.
			int v5 = (int)data.qdsPntArr;
			string n5 = "QdsArr";
			XmlElement qdsArr = node.OwnerDocument.CreateElement(n5);
			qdsArr.SetAttribute("Value",GCnv.I4ToString(v5));
			node.AppendChild(qdsArr);

			double v6 = data.qdsTxtSze;
			string n6 = "QdsTxtSze";
			XmlElement qdsTxtSze = node.OwnerDocument.CreateElement(n6);
			qdsTxtSze.SetAttribute("Value",GCnv.R8ToString(v6));
			node.AppendChild(qdsTxtSze);
			
			System.Drawing.Color v10 = data.CsyXColor;
			FormatColor(node,"CsyXColor",v10);
			System.Drawing.Color v11 = data.CsyYColor;
			FormatColor(node,"CsyYColor",v11);
			System.Drawing.Color v12 = data.CsyZColor;
			FormatColor(node,"CsyZColor",v12);
			double v13 = data.CsyAxiSize;
			string n13 = "CSYAxiLen";
			XmlElement csyAxiLen = node.OwnerDocument.CreateElement(n13);
			csyAxiLen.SetAttribute("Value",GCnv.R8ToString(v13));
			node.AppendChild(csyAxiLen);
			FormatBool(node,"CSYUseTxt",data.CsyTxtUse);
			FormatBool(node,"CSYUseFit",data.CsyFitUse);
			System.Drawing.Color v41 = data.PrsLinColor;
			FormatColor(node,"LinColor",v41);
			double v42 = data.PrsLinWdt;
			string n42 = "LinWdt";
			XmlElement prsLinWdt = node.OwnerDocument.CreateElement(n42);
			prsLinWdt.SetAttribute("Value",GCnv.R8ToString(v42));
			node.AppendChild(prsLinWdt);
		}
        
		/// <summary>
		/// ActNom section: colour table name, tolerances, warning limit, magnification, frequency,
		/// text flag, and a View element whose flags are written as "Y" or "N" together with the
		/// LVS string.
		/// </summary>
		private static void FormatActNomProps(XmlElement node, GQBaseViewBox box)
		{
			GCadEvaPntsData data = box.EvaPntsData;

			String v0 = data.ClrNam;
			String n0 = "ColorTable";
			XmlElement colorT = node.OwnerDocument.CreateElement(n0);
			colorT.SetAttribute("QdsName",v0);
			node.AppendChild(colorT);
			
			double v1 = data.uTol;
			string n1 = "LowerTol";
			XmlElement lowerT = node.OwnerDocument.CreateElement(n1);
			lowerT.SetAttribute("Value",GCnv.R8ToString(v1));
			node.AppendChild(lowerT);

			double v2 = data.oTol;
			string n2 = "UpperTol";
			XmlElement upperT = node.OwnerDocument.CreateElement(n2);
			upperT.SetAttribute("Value",GCnv.R8ToString(v2));
			node.AppendChild(upperT);

			int v3 = data.warn;
			string n3 = "WarnLim";
			XmlElement wlim = node.OwnerDocument.CreateElement(n3);
			wlim.SetAttribute("Value",GCnv.I4ToString(v3));
			node.AppendChild(wlim);

			int magni = data.magni;
			String n = "Magnification";
			XmlElement nm = node.OwnerDocument.CreateElement(n);
			nm.SetAttribute("Value",GCnv.I4ToString(magni));
			node.AppendChild(nm);

			FormatInt(node,"Frequency",data.freq);
			// Stores the int value of TxtFlag, which ParseActNomProps restores through SetTxtFlag.
			FormatInt(node,"Text",(int)data.TxtFlag);

			XmlElement d = node.OwnerDocument.CreateElement("View");
			d.SetAttribute("SPK",data.SPK? "Y": "N");
			d.SetAttribute("SPC",data.SPC? "Y": "N");
			d.SetAttribute("WCT",data.WCT? "Y": "N");
			d.SetAttribute("ASF",data.ASF? "Y": "N");
			d.SetAttribute("LVL",data.LVL? "Y": "N");
			d.SetAttribute("LVB",data.LevBlack? "Y": "N");
			d.SetAttribute("LVS",data.LevStr.Value);
			node.AppendChild(d);
		}

		/// <summary>
		/// A missing element leaves the matching ProfilData value unchanged. Material is applied
		/// through SetMaterial rather than through a property.
		/// </summary>
		private static void ParseDocProps(XmlElement node, GQBaseViewBox box)
		{
			XmlElement m = node["Material"];
			if(m!=null)
			{
				int i = StringToInt(m.GetAttribute("Value"));
				box.ProfilData.SetMaterial(i);
			}
			XmlElement v1 = node["PartColor"];
			if(v1 != null)
			{
				System.Drawing.Color color = ParseColor(v1);
				box.ProfilData.PartColor = color;
			}

			XmlElement v2 = node["GroupColor"];
			if(v2 != null)
			{
				System.Drawing.Color color = ParseColor(v2);
				box.ProfilData.GroupColor = color;
			}

			XmlElement v3 = node["RemainColor"];
			if(v3 != null)
			{
				System.Drawing.Color color = ParseColor(v3);
				box.ProfilData.RemainColor = color;
			}

			XmlElement v4 = node["PartTransp"];
			if(v4 != null)
			{
				double d = StringToDouble(v4.GetAttribute("Value"));
				box.ProfilData.PartTrnsp = d;
			}

			XmlElement v5 = node["GroupTransp"];
			if(v5 != null)
			{
				double d = StringToDouble(v5.GetAttribute("Value"));
				box.ProfilData.GroupTrnsp = d;
			}

			XmlElement v6 = node["RemainTransp"];
			if(v6 != null)
			{
				double d = StringToDouble(v6.GetAttribute("Value"));
				box.ProfilData.RemainTrnsp = d;
			}
		}

		private static void ParseViewerProps(XmlElement node, GQBaseViewBox box)
		{
			XmlElement v1 = node["BackColor"];
			if(v1 != null)
			{
				System.Drawing.Color color = ParseColor(v1);
				box.ProfilData.BackColor = color;
			}

			XmlElement v2 = node["SelectionColor"];
			if(v2 != null)
			{
				System.Drawing.Color color = ParseColor(v2);
				box.ProfilData.SelectionColor = color;
			}

			XmlElement v3 = node["HilightColor"];
			if(v3 != null)
			{
				System.Drawing.Color color = ParseColor(v3);
				box.ProfilData.HilightColor = color;
			}
        
			XmlElement is1 = node["ImageScale"];
			if(is1 != null)
			{
				double d = StringToDouble(is1.GetAttribute("Value"));
				box.ProfilData.ImageScale = d;
			}
		}

		/// <summary>
		/// Each element is optional and is applied to the box's QdsPntsData only when found.
		/// </summary>
		private static void ParseQdsPntProps(XmlElement node, GQBaseViewBox box)
		{
			GCadQdsPntsData data = box.QdsPntsData;

			XmlElement v0 = node["QdsColor"];
			if(v0 != null)
			{
				System.Drawing.Color color = ParseColor(v0);
				data.qdsPntColor = color;
			}
			XmlElement v8 = node["TmpColor"];
			if(v8 != null)
			{
				System.Drawing.Color color = ParseColor(v8);
				data.tmpPntColor = color;
			}

			XmlElement v1 = node["QdsLen"];
			if(v1 != null)
			{
				double d  = StringToDouble(v1.GetAttribute("Value"));
				data.qdsPntLen = d;
			}
			XmlElement v2 = node["QdsWdt"];
			if(v2 != null)
			{
				double d = StringToDouble(v2.GetAttribute("Value"));
				data.qdsPntWdt = d;
			}
			XmlElement v3 = node["QdsArr"];
			if(v3 != null)
			{
				int i = StringToInt(v3.GetAttribute("Value"));
				// Reverses the int cast made when the value was written.
				data.qdsPntArr = (uint)i;
			}
			XmlElement v4 = node["QdsTxtSze"];
			if(v4 != null)
			{
				int i = StringToInt(v4.GetAttribute("Value"));
				data.qdsTxtSze = i;
			}

			XmlElement v21 = node["CsyXColor"];
			if(v21 != null)
			{
				System.Drawing.Color color = ParseColor(v21);
				data.CsyXColor = color;
			}
			XmlElement v22 = node["CsyYColor"];
			if(v22 != null)
			{
				System.Drawing.Color color = ParseColor(v22);
				data.CsyYColor = color;
			}
			XmlElement v23 = node["CsyZColor"];
			if(v23 != null)
			{
				System.Drawing.Color color = ParseColor(v23);
				data.CsyZColor = color;
			}
			XmlElement v24 = node["CSYAxiLen"];
			if(v24 != null)
			{
				double d  = StringToDouble(v24.GetAttribute("Value"));
				data.CsyAxiSize = d;
			}
			// CSYUseTxt and CSYUseFit follow ParseBool's first-letter rule.
			XmlElement v25 = node["CSYUseTxt"];
			if(v25 != null)
				data.CsyTxtUse = ParseBool(v25);
			XmlElement v26 = node["CSYUseFit"];
			if(v26 != null)
				data.CsyFitUse = ParseBool(v26);

			XmlElement v51 = node["LinColor"];
			if(v51 != null)
			{
				System.Drawing.Color color = ParseColor(v51);
				data.PrsLinColor = color;
			}
			XmlElement v52 = node["LinWdt"];
			if(v52 != null)
			{
				double d = StringToDouble(v52.GetAttribute("Value"));
				data.PrsLinWdt = d;
			}
		}

		private static void ParseActNomProps(XmlElement node, GQBaseViewBox box)
		{
			GCadEvaPntsData data = box.EvaPntsData;

			XmlElement v0 = node["ColorTable"];
			if(v0 != null)
			{
				String s = v0.GetAttribute("QdsName");
				data.ClrNam = s;
			}
			XmlElement v1 = node["LowerTol"];
			if(v1 != null)
			{
				double d = StringToDouble(v1.GetAttribute("Value"));
				data.uTol = d;
			}
			XmlElement v2 = node["UpperTol"];
			if(v2 != null)
			{
				double d = StringToDouble(v2.GetAttribute("Value"));
				data.oTol = d;
			}
			XmlElement v3 = node["WarnLim"];
			if(v3 != null)
			{
				int i = StringToInt(v3.GetAttribute("Value"));
				data.warn = i;
			}
			XmlElement v4 = node["Magnification"];
			if(v4 != null)
			{
				int i = StringToInt(v4.GetAttribute("Value"));
				data.magni = i;
			}
			// Runs after the colour table name, tolerances, warning limit and magnification are
			// applied and before frequency, text flag and view flags, so it sees the new values of
			// the first group only.
			data.UpdateColorTable();
			XmlElement v5 = node["Frequency"];
			if(v5 != null)
			{
				int i = StringToInt(v5.GetAttribute("Value"));
				data.freq = i;
			}
			XmlElement v7 = node["Text"];
			if(v7 != null)
			{
				int i = StringToInt(v7.GetAttribute("Value"));
				data.SetTxtFlag(i);
			}
			// Each flag is true only for the exact string "Y"; any other value or a missing
			// attribute gives false, and a missing LVS gives an empty LevStr string.
			XmlElement d1 = node["View"];
			if(d1 != null)
			{
				data.SPK = d1.GetAttribute("SPK")  == "Y";
				data.SPC = d1.GetAttribute("SPC")  == "Y";
				data.WCT = d1.GetAttribute("WCT")  == "Y";
				data.ASF = d1.GetAttribute("ASF")  == "Y";
				data.LVL = d1.GetAttribute("LVL")  == "Y";
				data.LevBlack = d1.GetAttribute("LVB")  == "Y";
				data.LevStr = new GSysString(d1.GetAttribute("LVS"));
			}
		}

		/// <summary>
		/// The private constructor keeps the class from being created with new, so callers use only
		/// its static members.
		/// </summary>
		private GPropsXmlFormat()
		{
		}

	}

}
