/*
 * Wraps one XmlElement held in zen and gives the rest of the program typed access to it. It offers
 * attribute getters that return GSysString, bool, int or enum values, setters that update or
 * create attributes, searches over the element and its direct children, and fillers that copy each
 * child's "Value" attribute into list and combo boxes. Positions are 1-based throughout
 * (NthXmlEle, NthXmlAtt, GetNthAttrNode, SetNthAttrVal, the fill loops), and a child slot holding
 * a non-element node such as text or a comment reads as null. Static helpers parse a string or
 * file into a GXmlDocument and wrap its root, which the instance searches then narrow down. New
 * nodes are created through the owner document so they can be appended under zen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public partial class GXmlElement : ISysLVDataTag
	{
		/// <summary>
		/// The wrapped element. It can be null when the wrapper was built from a non-element node;
		/// InText, Name and the Get...Attr readers dereference it without a check, while Childs,
		/// Attrs and IsOk treat null as empty.
		/// </summary>
		XmlElement zen;

		public GXmlElement(XmlNode node)
		{
			// `as` yields null for a text, comment or other non-element node, leaving the wrapper
			// with IsOk false instead of throwing.
			zen = node as XmlElement;
		}

		public GXmlElement(XmlElement xml)
		{
			zen = xml;
		}

		public GXmlElement(XmlDocument doc, string name)
		{
			// The new element belongs to doc but has no parent until it is appended, for example
			// through AppendChild on another wrapper.
			zen = doc.CreateElement(name);
		}

		public XmlElement XmlEle {
			get { return zen; }
			set { zen = value; }
		}

		public string InText {
			get { return zen.InnerText; }
			set { zen.InnerText = value; }
		}

		public GXmlDocument Document {
			// Each read builds a fresh GXmlDocument wrapper around the same owner document, so
			// state set on one wrapper is not seen through the next read.
			get { return new GXmlDocument(zen.OwnerDocument); }
		}

		public GXmlDocument ValidDocument {
			get {
				GXmlDocument r = new GXmlDocument(zen.OwnerDocument);
				// Marks the wrapper Valid without loading or checking anything; the owner document
				// is assumed to be usable.
				r.Valid = true;
				return r;
			}
		}

		public int Childs {
			get {
				XmlElement x = zen;

				return x != null ? x.ChildNodes.Count : 0;
			}
		}

		public int Attrs {
			get {
				XmlElement x = zen;

				return x != null ? x.Attributes.Count : 0;
			}
		}

		/// <summary>
		/// Gives the indexer the name XmlAttAt instead of the default Item; the index is 1-based,
		/// so this[1u] is the first attribute.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("XmlAttAt")]
		public XmlAttribute this[uint n]
		{
			get {
				return NthXmlAtt(n);
			}
		}

		public bool IsOk {
			get { return zen != null; }
		}

		public bool IsRdO {
			get { return GetBoolAttr("RdO", false); }
		}

		public GSysString Name {
			get { return new GSysString (zen.Name, true); }
		}

		public GSysString SysInText {
			get { return new GSysString (zen.InnerText); }
		}

		public GXmlElement FirstChild {
			// Takes child node 1 as it stands: if that node is whitespace, text or a comment, the
			// result is null even when later children are elements.
			get { XmlElement v = NthXmlEle(1u);

				return v != null ? new GXmlElement(v) : null;
			}
		}

		public GXmlElement get_XmlEleAt(uint n)
		{
			XmlElement v = NthXmlEle(n);

			return v != null ? new GXmlElement(v) : null;
		}

		public XmlAttribute GetAttrNode(string n)
		{
			XmlElement x = zen;
			XmlAttribute r = null;

			if (x != null) {
				r = x.GetAttributeNode(n);
			}

			return r;
		}

		public XmlAttribute GetNthAttrNode(int n)
		{
			XmlElement x = zen;
			XmlAttribute r = null;

			if (x != null) {
				// Converts the 1-based n to the collection's 0-based index, so n = 1 reads
				// Attributes[0].
				r = x.Attributes[n-1];
			}
 
			return r;
		}

		public GSysString GetSAttr(GSysString a)
		{
			string s = a.Value;

			return new GSysString(zen.GetAttribute(s),true);
		}

		public GSysString GetSAttr(String a)
		{
			return new GSysString(zen.GetAttribute(a),true);
		}

		public unsafe GSysString GetSAttr(byte* a)
		{
			// Reads a null-terminated 8-bit string from the pointer; the caller must keep that
			// memory valid for the call.
			return new GSysString(zen.GetAttribute(new String((sbyte*)a)),true);
		}

		public string GetStringAttr(String a)
		{
			return zen.GetAttribute(a);
		}

		public string GetDelimiter(String a,string def)
		{
			string r = null;
			string s = zen.GetAttribute(a);
			
			// GetAttribute gives an empty string for a missing attribute, so absent and empty
			// values both fall through to def. Example: attribute ";|" gives ";", missing
			// attribute with def "," gives ",", missing with def null gives null.
			if (s.Length > 0) {
				r = s.Substring(0,1);

			} else if (def != null && def.Length > 0) {
				r = def.Substring(0,1);
			}

			return r;
		}

		public bool HasAttr(GSysString a)
		{
			return zen.HasAttribute(a.Value);
		}

		public bool HasAttr(String a)
		{
			return zen.HasAttribute(a);
		}

		public unsafe bool HasAttr(byte* a)
		{
			return zen.HasAttribute(new String((sbyte*)a));
		}

		public GSysString GetXmlFmtrAttr()
		{
			String a = "XmlFmtr";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString GetFmtNameAttr()
		{
			String a = "FmtName";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString ImageListAttr()
		{
			String a = "ImageList";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString GetKeyAttr()
		{
			String a = "Key";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString GetValueAttr()
		{
			String a = "Value";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString GetImageAttr()
		{
			String a = "Image";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString XpoNameAttr()
		{
			String a = "XpoName";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString NameAttr()
		{
			String a = "Name";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString GetPictureAttr()
		{
			String a = "Picture";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString GetPictureCheckedAttr()
		{
			String a = "PictureChecked";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString GetXmlObjAttr()
		{
			String a = "XmlObj";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString DscNameAttr()
		{
			String a = "Dsc";
			GSysString s = new GSysString(zen.GetAttribute(a),true);

			// Round-trips the Dsc text through its integer code via IntDsc and maps the code back
			// to a name with GDscName, so the returned name comes from that mapping rather than
			// from the raw text.
			return GSysString.GDscName(s.IntDsc());
		}

		public void SetQdsNameAttr(string s)
		{
			this.MakeSetAttrVal("QdsName",s);
		}

		public GSysString QdsNameAttr()
		{
			String a = "QdsName";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public void RemQdsNameAttr()
		{
			zen.RemoveAttribute("QdsName");
		}

		public void SetIncludeAttr(string s)
		{
			this.MakeSetAttrVal("Include",s);
		}

		public GSysString GetIncludeAttr()
		{
			String a = "Include";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public bool IsFromInc()
		{
			return this.GetBoolAttr("Inc",false);
		}

		public void SetIsFromInc()
		{
			this.MakeSetAttrVal("Inc","Y");
		}

		public GSysString DscAttrS()
		{
			String a = "Dsc";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public int DscAttr()
		{
			String a = "Dsc";
			GSysString s = new GSysString(zen.GetAttribute(a),true);

			return s.IntDsc();
		}

		public GSysString StateDscAttrS()
		{
			String a = "StateDsc";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public int StateDscAttr()
		{
			String a = "StateDsc";
			GSysString s = new GSysString(zen.GetAttribute(a),true);

			return s.IntDsc();
		}

		public bool GetVisibleAttr()
		{
			return this.GetBoolAttr("Visible",true);
		}

		public void SetVisibleAttr(bool y)
		{
			this.MakeSetAttrVal("Visible",y ? "Y" : "N");
		}

		public bool GetNewAttr()
		{
			return this.GetBoolAttr("New",true);
		}

		public bool IsLanSpec()
		{
			bool r = false;
			string n = "LanSpec";
			XmlElement x = zen;
			XmlAttribute a = null;

			if (x != null) {
				a = x.GetAttributeNode(n);
			}

			// The attribute must exist; when present, GetBoolAttr runs with default true, so
			// LanSpec="" counts as set while a missing LanSpec gives false.
			if (a != null) {
				r = GetBoolAttr("LanSpec",true);
			}

			return r;
		}

		public AllUnits GetUnits()
		{
			String a = "Units";
			GSysString s = new GSysString(zen.GetAttribute(a),true);

			return NumberFormat.ParseUnits(s);
		}

		public AllUnits GetUAttr()
		{
			String a = "U";
			GSysString s = new GSysString(zen.GetAttribute(a),true);

			return NumberFormat.ParseUnits(s);
		}

		public int GetWAttr()
		{
			return this.GetI4Attr("W",12); 
		}

		public int GetWAttr(int def)
		{
			return this.GetI4Attr("W",def); 
		}

		public int GetPAttr()
		{
			return this.GetI4Attr("P",4); 
		}
		public int GetPAttr(int def)
		{
			return this.GetI4Attr("P",def); 
		}

		public GSysString GetTAttr()
		{
			String a = "T";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public bool HasTAttr()
		{
			String a = "T";

			return zen.HasAttribute(a);
		}

		public FldType GetTAttrVal()
		{
			String a = "T";

			return GSysDscData.TypeIdOf(new GSysString(zen.GetAttribute(a),true));
		}

		public bool GetBoolAttr(String a,bool def)
		{
			GSysString s = new GSysString(zen.GetAttribute(a),true);
			bool r = def;

			// A missing or empty attribute returns def unchanged; any non-empty value decides the
			// result on its own, so "x" gives false even when def is true.
			if (s.Len() != 0) {
				uint c = s.FirstNot(' ',1);

				// Compares the value FirstNot(' ', 1) returns against '1', 'y', 'Y', 't' and 'T'.
				// Example: " Yes" and "true" give true, "No" and "0" give false.
				r = c == '1' || c== 'y' || c=='Y' || c=='t' || c=='T';
			}

			return r;
		}

		public unsafe bool GetBoolAttr(byte* a,bool def)
		{
			GSysString s = new GSysString(zen.GetAttribute(new String((sbyte*)a)),true);
			bool r = def;

			if (s.Len() != 0) {
				uint c = s.FirstNot(' ',1);

				r = c == '1' || c== 'y' || c=='Y' || c=='t' || c=='T';
			}

			return r;
		}

		public void SetBoolAttr(String a, bool y)
		{
			// Writes "Y" or "N", which GetBoolAttr reads back as true or false.
			MakeSetAttrVal(a, y ? "Y" : "N");
		}
		
		/// <summary>
		/// Hands the expression s and this element's inner text to the database manager; the
		/// evaluated value is written through res, and the manager's own return value is passed
		/// back.
		/// </summary>
		public unsafe bool EvaluateBoolXpr(String s,bool* res)
		{
			String r = zen.InnerText;
			var p = Module1.GetDbsManager();

			return p.EvaluateBoolXpr(s,r,out *res);
		}

		public unsafe bool EvaluateBoolXpr(GSysString s,bool* res)
		{
			String r;

			// A null expression is passed on as null, leaving the manager to work from the inner
			// text alone.
			if (s == null) {
				r = zen.InnerText;
				var p = Module1.GetDbsManager();

				return p.EvaluateBoolXpr(null,r,out *res);
			} else {
				String str = s.Value;
				r = zen.InnerText;
				var p = Module1.GetDbsManager();
				
				return p.EvaluateBoolXpr(str,r,out *res);
			}
		}

		public virtual int GetImageIndex(GImageList imgl,GSysString def)
		{
			int r = -1;
			GSysString img ;
			string s = "Img";

			img = new GSysString(zen.GetAttribute(s),true);
			// The "Img" attribute wins when non-empty; otherwise def is looked up. The result is
			// -1 when there is no image list or neither name is available; otherwise it is
			// whatever GetImageIdx returns.
			if (imgl != null && img.LenNot0()) {
				r = imgl.GetImageIdx(img);
			} else if (imgl != null && def != null) {
				r = imgl.GetImageIdx(def);
			}

			return r;
		}

		public bool CheckDsgNameAttr(GSysString id)
		{
			// A null id never matches, even against an element that has no DsgName.
			if (id != null) {
				GSysString cmp;
				string s = "DsgName";

				cmp = new GSysString(zen.GetAttribute(s),true);
				if (GSysString.AreEqual(id,cmp)) {
					return true;
				}
			}

			return false;
		}

		public ContentAlignment GetContentAln(ContentAlignment old)
		{
			GSysString s = new GSysString(zen.InnerText);
			
			return GContentAln.Parse(old,s);
		}

		public Appearance GetAppearance()
		{
			GSysString s = new GSysString(zen.InnerText);

			return GAppearance.Parse(s);
		}

		public FlatStyle GetFlatStyle()
		{
			GSysString s = new GSysString(zen.InnerText);

			return GFlatStyle.GetFlatStyle (s);
		}

		public ComboBoxStyle GetComboBoxStyle()
		{
			GSysString s = new GSysString(zen.InnerText);

			return GComboBoxStyle.GetStyle (s);
		}

		public static GXmlElement TopFromString(GSysString s)
		{
			// Null and empty input both give null before any parsing takes place.
			return s == null || s.Value.Length == 0 ? null : TopFromString(s.Value);
		}

		public static GXmlElement TopFromString(string s)
		{
			GXmlElement r = null;

			if (s != null && s.Length > 0) {
				GXmlDocument doc = new GXmlDocument();

				doc.LoadFromString(s);
				// A document that fails to load leaves Valid false, so malformed text gives null
				// rather than a partly built element.
				if (doc.Valid) {
					r = new GXmlElement(doc.DocumentElement);
				}
			}

			return r;
		}

		public static GXmlElement TopKwdFromString(GSysString s,String k)
		{

			if (s == null || s.Value.Length == 0) return null;

			GXmlElement top = TopFromString(s.Value);

			// FindNamedXmlEle looks only at the root itself and its direct children, so a keyword
			// element nested deeper is not found.
			return top != null ? top.FindNamedXmlEle(k) : null;
		}

		public static GXmlElement TopKwdFromString(string s,String k)
		{
			GXmlElement top = TopFromString(s);

			return top != null ? top.FindNamedXmlEle(k) : null;
		}

		public static GXmlElement FirstChildFromString(GSysString s)
		{
			if (s == null || s.Value.Length == 0) return null;

			GXmlElement top = TopFromString(s.Value);

			if (top == null) return null;

			// Returns the root's first child node only if that node is an element; leading
			// whitespace text or a comment gives null.
			XmlElement v = top.NthXmlEle(1u);

			return v != null ? new GXmlElement(v) : null;
		}

		public static GXmlElement FirstChildFromString(string s)
		{

			GXmlElement top = TopFromString(s);

			if (top == null) return null;

			XmlElement v = top.NthXmlEle(1u);

			return v != null ? new GXmlElement(v) : null;
		}

		public static GXmlElement TopFromFile(GSysString fna)
		{
			GXmlElement r = null;
			if (fna != null) {
				GXmlDocument doc = new GXmlDocument();

				doc.LoadFromFile (fna);
				// Like TopFromString, a file that does not load into a Valid document gives null.
				if (doc.Valid) {
					r = new GXmlElement(doc.DocumentElement);
				}
			}

			return r;
		}

		public static GXmlElement TopKwdFromXml(GXmlElement top, String kwd)
		{
			GXmlElement r = null;

			if (top != null) {
				r = top.FindNamedXmlEle (kwd);
			}

			return r;
		}

		public static bool IsFieldNode(GXmlElement x)
		{
			// Matches any element name that starts with "Field", such as "Field" or "FieldList".
			return x != null && x.zen.Name.StartsWith ("Field") == true;
		}

		public static string IsStyNode(GXmlElement x)
		{

			string r= null;

			if (x != null)
			{
				XmlElement z = x.zen;
				string s = z.Name;
		
				// Returns the element name itself when it starts with "STY", otherwise null, so
				// callers get both the test and the name.
				if (!s.StartsWith("STY")) {
					s = null;
				}

				r = s;
			}
			return r;
		}

		public static uint CountChildren(GXmlElement x)
		{
			return (uint) (x != null ? x.Childs : 0);
		}

		public static uint CountAttributes(GXmlElement x)
		{
			return (uint) (x != null ? x.Attrs : 0);
		}

		public GXmlElement ThisNameIs(GSysString ename)
		{
			XmlElement root = zen;
			GXmlElement r = null;

			if (root != null && GSysString.AreEqual (new GSysString(root.Name, true), ename)) {
				r = this;
			}
			return r;
		}

		/// <summary>
		/// Scans the direct children, not this element, mapping each child name to a keyword number
		/// through kwds.Index and stopping at the first whose number equals kwd. When id is
		/// non-null, the child's DsgName must also equal id.
		/// </summary>
		public GXmlElement FindNamedXmlEle(GIdxString kwds,uint kwd,
		GSysString id)
		{
			GXmlElement r = null;
			uint n;
			// Childs counts every child node, including text and comments; those give a null x and
			// are stepped over.
			uint m = (uint)Childs;
			XmlElement x;

			if (m > 0) {
				n = 0;
				int k = 0;

				do {
					++n;
					// k is reset each pass so a non-element child or a failed DsgName check cannot
					// carry a match forward.
					k = 0;

					x = NthXmlEle (n);
					if (x != null) {
						GSysString name = new GSysString(x.Name, true);
							
						k = (int)kwds.Index (name);
						if (k != kwd) {
							// In a do-while, continue jumps to the n < m test, so a name mismatch
							// moves on to the next child.
							continue;
						}
						if (id != null) {
							GSysString un = new GSysString(x.GetAttribute ("DsgName"), true);
							if (GSysString.AreEqual (id, un) == false) {
								// A matching keyword with the wrong DsgName is turned back into a
								// miss, and the scan goes on.
								k = 0;
							}
						}
					}
					if (k == kwd) {
						break;
					}

				} while (n < m);

				// After the last child, k holds the result for that child only; anything other
				// than kwd means no child matched.
				if (k != (int) kwd) {
				       	return null;
				}
				r = new GXmlElement (x);
			}

			return r;
		}

		public GXmlElement FindNamedXmlEle(GIdxString kwds,uint kwd)
		{
			return FindNamedXmlEle(kwds,kwd,null);
		}

		public GXmlElement FindNamedXmlEle(String ename)
		{
			GXmlElement r = null;
			XmlElement root = zen;

			if (root != null) {
				string s = root.Name;
				// The element itself is tested first, then each direct child in order. CompareTo
				// is a culture-sensitive comparison, and the first matching child wins.
				if (ename.CompareTo (s) == 0) {
					r = this;
				} else {
					uint m = (uint)Childs;

					if (m > 0) {
						uint n = 0;

						do {
							++n;
							XmlElement x = NthXmlEle (n);
							if (x != null) {
								s = x.Name;
								if (ename.CompareTo (s) == 0) {
									r = new GXmlElement (x);
									break;
							       	}
							}
						} while (n < m);
					}
				}
			}
		       
			return r;
		}

		public GXmlElement FindGNamedXmlEle(GSysString ename)
		{
			GXmlElement r = null;
			XmlElement root = zen;

			if (root != null) {
				// Same search as FindNamedXmlEle(String), using GSysString.AreEqual for the name
				// comparison.
				bool cmp = GSysString.AreEqual (new GSysString (root.Name, true), ename);
				if (cmp) {
					r = this;
				} else {
					uint m = (uint)Childs;

					if (m > 0) {
						uint n = 0;

						do {
							++n;
							XmlElement x = NthXmlEle (n);
							if (x != null) 
							{
							       	cmp = GSysString.AreEqual(new GSysString (x.Name, true), ename);
								if (cmp) {
									r = new GXmlElement (x);
									break;
								}
							}
						} while (n < m);
					}
				}
			}
		       
			return r;
		}

		public GXmlElement FindNamedXmlEleAndDsc(String ename, String dsc)
		{
			bool cmp = false;
			GXmlElement r = null;
			XmlElement root = zen;

			if (root != null) {
				// A missing Dsc attribute reads as an empty string, so passing "" for dsc matches
				// elements that lack the attribute.
				if (ename.CompareTo (root.Name) == 0 && zen.GetAttribute ("Dsc").CompareTo (dsc) == 0) {
					r = this;
				} else {
					uint m = (uint)Childs;

					if (m > 0) {
						uint n = 0;

						do {
							++n;
							XmlElement x = NthXmlEle (n);
							if (x != null) {
								cmp = ename.CompareTo (x.Name) == 0;
								if (cmp) {
									cmp = x.GetAttribute ("Dsc").CompareTo (dsc) == 0;
									if (cmp)
										break;
								}
							}
						} while (n < m);
						// cmp can only be true here through the break, so n still indexes the
						// matching child and the node is fetched again by position.
						if (cmp) {
							XmlElement x = NthXmlEle (n);
							r = new GXmlElement (x);
						}
					}
				}
			}
		       
			return r;
		}

		public GXmlElement CloneNode()
		{
			// CloneNode(false) copies the element and its attributes but not its children; the
			// copy has no parent and the same owner document.
			return new GXmlElement(zen.CloneNode (false));
		}

		public GXmlElement CloneDeep()
		{
			return new GXmlElement(zen.CloneNode (true));
		}

		public void RemoveNamedChilds()
		{
			XmlElement root = zen;
			// The scan runs from the last child to the first, so removing a node never shifts the
			// index of a child that has not been visited yet.
			int n = root != null ? root.ChildNodes.Count -1 : -1;

			for (;n >= 0;n--) {
				XmlElement x = root.ChildNodes.Item(n) as XmlElement;

				// Any DsgName attribute qualifies, including an empty one; text, comments and
				// elements without DsgName stay in place.
				if (x == null || x.GetAttributeNode ("DsgName") == null) {
					continue;
				}
				root.RemoveChild (x);
			}
		}

		public GXmlElement FindDscXmlEle()
		{
			return FindNamedXmlEle("Dsc");
		}

		public GXmlElement FindFieldXmlEle()
		{
			return FindNamedXmlEle("Field");
		}

		public GXmlElement FindValueXmlEle()
		{
			return FindNamedXmlEle("Value");
		}

		public GXmlElement FindTypeXmlEle()
		{
			return FindNamedXmlEle("Type");
		}

		public GXmlElement FindToExecuteXmlEle()
		{
			return FindNamedXmlEle("ToExecute");
		}

		public GXmlElement FindNamedXmlEleAttr(string nodnam,string attnam,string attval)
		{
			GXmlElement r = null;
			XmlElement root = zen;

			if (root != null) {
				// Generalises FindNamedXmlEleAndDsc to any attribute: this element is tested
				// first, then the first direct child whose name and attribute value both match.
				if (nodnam.CompareTo (root.Name) == 0 && zen.GetAttribute (attnam).CompareTo (attval) == 0) {
					r = this;
				} else {
					uint m = (uint)Childs;

					if (m > 0) {
						uint n = 0;
						bool cmp = false;

						do {
							++n;
							XmlElement x = NthXmlEle (n);
							if (x != null) {
								cmp = nodnam.CompareTo (x.Name) == 0;
								if (cmp) {
									cmp = x.GetAttribute (attnam).CompareTo (attval) == 0;
									if (cmp)
										break;
								}
							}
						} while (n < m);
						if (cmp) {
							XmlElement x = NthXmlEle (n);
							r = new GXmlElement (x);
						}
					}
				}
			}
		       
			return r;
		}

		public GXmlElement AddNamedNodeWithAtt(GXmlDocument doc,string nodnam,string attnam,string attval)
		{
			// Because the search includes this element, a call on an element that already matches
			// returns it and adds nothing.
			GXmlElement nod = FindNamedXmlEleAttr (nodnam,attnam,attval);

			if (nod == null) {
				// doc.Doc must be zen's owner document; XmlNode.AppendChild rejects a node created
				// by a different document.
				nod = new GXmlElement (doc.Doc, nodnam);
				nod.MakeSetAttrVal (attnam, attval);
				zen.AppendChild (nod.zen);
			}

			return nod;
		}

		public void SetAttrVal(string n, string v)
		{
			XmlAttribute att = null;
			XmlElement x = zen;

			if (x != null) {
				att = x.GetAttributeNode (n);
			}

			// Only updates an existing attribute: a missing one is left missing. Use
			// MakeSetAttrVal to create it.
			if (att != null) {
				att.Value = v;
			}
		}

		public void SetAttrVal(string n, GSysString v)
		{
			string vs = v.Value;
			XmlAttribute att = null;
			XmlElement x = zen;

			if (x != null) {
				att = x.GetAttributeNode (n);
			}

			if (att != null) {
				att.Value = vs;
			}
		}

		public void SetNthAttrVal(int n,int v)
		{
			GSysString s = new GSysString();

			// Formats the integer into text through GSysString, then goes through the string
			// overload.
			s.FormatAt (1u,v,0u,false);
			SetNthAttrVal (n,s.Value);
		}

		public void SetNthAttrVal(int n,string v)
		{
			XmlElement x = zen;

			// n is 1-based, and values above the attribute count are ignored without error.
			if (x != null && n <= x.Attributes.Count) {
				zen.Attributes[n-1].Value = v;
			}
		}

		public void SetNthAttrVal(int n, GSysString v)
		{
			this.SetNthAttrVal(n,v.Value);
		}

		/// <summary>
		/// Find-or-create: an existing attribute keeps its position and gets the new value, while a
		/// missing one is created through the owner document and appended last.
		/// </summary>
		public void MakeSetAttrVal(string n,string v)
		{
			XmlAttribute att;
			XmlElement x = zen;
			XmlAttribute retval = null;

			if (x != null) {
				retval = x.GetAttributeNode (n);
			}

			att = retval;
			GXmlDocument doc;

			if( retval == null ) {
				doc = new GXmlDocument(zen.OwnerDocument);
				att = doc.CreateAttribute (n);
				att.Value = v;
				zen.Attributes.Append (att);
			}
			att.Value = v;
		}

		public GSysString BindToAttr()
		{
			string a = "BindTo";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public GSysString DsgNameAttr()
		{
			string a = "DsgName";

			return new GSysString(zen.GetAttribute(a),true);
		}

		public void SetDsgNameAttrVal(GSysString s)
		{
			String a = "DsgName";

			MakeSetAttrVal (a,s.Value );
		}

		public void SetDsgNameAttrVal(string s)
		{
			String a = "DsgName";

			MakeSetAttrVal (a,s);
		}

		public void SetNthAttrValYes(int n)
		{
			this.SetNthAttrVal(n,"Yes");
		}

		public void SetNthAttrValNo(int n)
		{
			this.SetNthAttrVal(n,"No");
		}

		public void SetNthBoolAttrVal(int n, bool y)
		{
			// "Yes" and "No" start with 'Y' and 'N', so GetBoolAttr reads them back correctly.
			if (y) {
				this.SetNthAttrVal(n,"Yes");
			} else {
				this.SetNthAttrVal(n,"No");
			}
		}

		public string ParseLanStr()
		{
			// Builds the text through GLanString from this element.
			GLanString s = new GLanString(this);

			return s.Value;
		}

		public void FmtLanStr(string s)
		{
			GLanString.FmtLanString(this,s);
		}

		public bool ParseInTxtTrue()
		{
			GSysString s = new GSysString(zen.InnerText);
			uint n;

			n = s.FirstNot (' ', 1u);
			// The result is true only for a leading '1', 'y', 'Y', 't' or 'T'; together with
			// ParseInTxtFalse, text such as "maybe" or "" counts as neither true nor false.
			switch (n) 
			{
				case '1':
				case 'y':
				case 'Y':
				case 't':
				case 'T':
					return true;

				default:
					return false;
			}

		}

		public bool ParseInTxtFalse()
		{
			GSysString s = new GSysString(zen.InnerText);
			uint n;

			n = s.FirstNot (' ', 1u);
			switch (n) 
			{
				case '0':
				case 'n':
				case 'N':
				case 'f':
				case 'F':
					return true;

				default:
					return false;
			}

		}

		public void FmtInTxtVal(NumberFormat fmt, float v)
		{
			String s = fmt.FormatR8 (v,false);

			zen.InnerText = s;
		}

		public void FmtInTxtVal(float v)
		{
			// Uses the program-wide default number format from Module1 rather than a
			// caller-supplied one.
			String s = Module1.GetFormatters().GetDefFormat().FormatR8( v, false);
			zen.InnerText = s;
		}

		public void FmtInTxtVal(NumberFormat fmt, int v)
		{
			String s = fmt.FormatI4 (v);

			zen.InnerText = s;
		}

		public void FmtInTxtVal(int v)
		{
			GSysString s = new GSysString();
	
			s.FormatAt (1u,v,0u,false);
			zen.InnerText = s.Value;
		}

		public void FmtInTxtBool(bool v)
		{
			if (v) {
				zen.InnerText = "Yes";
			} else {
				zen.InnerText = "No";
			}
		}

		public void AddChildITx(XmlDocument d,string n,GSysString s)
		{
			string ss = s.Value;
			// Each call appends a new child even when one with the same name already exists; d
			// must own zen for the append to be accepted.
			XmlElement x = d.CreateElement (n);
			x.InnerText = ss;

			zen.AppendChild (x);
		}

		public void AddChildITx(XmlDocument d,string n,double v)
		{
			GSysString s = new GSysString();
	
			s.FormatAt (1u,v,0u,4u,true);
			string ss = s.Value;
			XmlElement x = d.CreateElement (n);
			x.InnerText = ss;

			zen.AppendChild (x);
		}

		public void AddChildITx(XmlDocument d,string n,float v)
		{
			GSysString s = new GSysString();
	
			// Widens the float to double and then formats exactly as the double overload does.
			s.FormatAt (1u,(double)v,0u,4u,true);
			string ss = s.Value;
			XmlElement x = d.CreateElement (n);
			x.InnerText = ss;

			zen.AppendChild (x);
		}

		public void AddChildITx(XmlDocument d,string n,int v)
		{
			GSysString s = new GSysString();
	
			s.FormatAt (1u,v,0u,false);
			string ss = s.Value;
			XmlElement x = d.CreateElement (n);
			x.InnerText = ss;

			zen.AppendChild (x);
		}

		public void AddChildInTx(XmlDocument d,string n,String s)
		{
			XmlElement x = d.CreateElement (n);
			x.InnerText = s;
			zen.AppendChild (x);
		}

		public void AppendChild(GXmlElement c)
		{
			zen.AppendChild (c.zen);
		}
 
		public void AddAttrib(XmlDocument d,String n,String s)
		{
			XmlAttribute a = d.CreateAttribute (n);

			a.Value = s;
			// XmlAttributeCollection.Append removes an existing attribute with the same name and
			// adds the new one at the end, so repeated calls keep one attribute per name.
			zen.Attributes.Append (a);
		}

		public void AddAttrib(XmlDocument d,String n,GSysString s)
		{
			string ss = s.Value;
			XmlAttribute a = d.CreateAttribute (n);

			a.Value = ss;
			zen.Attributes.Append (a);
		}

		public void AddAttrib(XmlDocument d,String n, double v)
		{
			GSysString s = new GSysString();
	
			s.FormatAt (1u,v,0u,4u,true);
			string ss = s.Value;
			XmlAttribute a = d.CreateAttribute (n);

			a.Value = ss;
			zen.Attributes.Append (a);
		}

		public void AddAttrib(XmlDocument d,String n, uint v)
		{
			GSysString s = new GSysString();
	
			// In an unchecked context, values above int.MaxValue turn negative through this cast
			// before formatting.
			s.FormatAt (1u,(int)v,0u,false);
			string ss = s.Value;
			XmlAttribute a = d.CreateAttribute (n);

			a.Value = ss;
			zen.Attributes.Append (a);
		}

		public void AddAttrib(XmlDocument d,String n, int v)
		{
			GSysString s = new GSysString();
	
			s.FormatAt (1u,v,0u,false);
			string ss = s.Value;
			XmlAttribute a = d.CreateAttribute (n);

			a.Value = ss;
			zen.Attributes.Append (a);
		}

		public XmlElement NthXmlEle(uint n)
		{
			XmlElement x = zen;
			XmlElement e = null;

			// n is 1-based and may be at most the child-node count; zen is dereferenced here
			// without a null check, unlike in Childs.
			if (n <= x.ChildNodes.Count)
			{
				// Returns null when the node at that position is not an element.
				e = x.ChildNodes.Item ((int)n - 1) as XmlElement;
			}
			
			return e;
		}

		public GXmlElement NthGXmlEle(uint n)
		{
			XmlElement x = this.NthXmlEle(n);
			GXmlElement r = null;

			if (x != null) {
				r = new GXmlElement(x);
			}

			return r;
		}

		public XmlAttribute NthXmlAtt(uint n)
		{
			XmlElement x = zen;
			XmlAttribute a = null;

			// Same 1-based rule as NthXmlEle, applied to the attribute collection.
			if( n <= x.Attributes.Count )
			{
				a = x.Attributes.Item ((int)n-1) as XmlAttribute;
			}
			
			return a;
		}

		public GSysString NthAttrName( int n )
		{
			// Requires 1 <= n <= Attrs, since the attribute returned by NthXmlAtt is dereferenced
			// directly.
			return new GSysString(NthXmlAtt( (uint)n).Name, true);
		}

		public GSysString NthAttrValue( int n )
		{
			return new GSysString(NthXmlAtt( (uint)n).Value, true);
		}

		public unsafe int NthAttrI4Value( int n, bool *ok )
		{
			// The parse result flag is written through ok, so callers can tell a parsed zero from
			// a failed parse.
			return TextConverter.ParseI4Ok(NthXmlAtt( (uint)n).Value, ok);
		}

		public unsafe float NthAttrR4Value( int n, bool *ok )
		{
			return TextConverter.ParseR4Ok(NthXmlAtt( (uint)n).Value, ok);
		}

		public uint FillPopupList (GSysTextListBox box )
		{
			int cntm1, i;
			GXmlElement c;
			XmlElement an, x;
			uint count = 0;
			string s;

			x = zen;
			cntm1 = x != null ? x.ChildNodes.Count : 0;
			// With Pairs set, each entry shows the child's language string and carries its "Value"
			// attribute; without it, only the Value text is added.
			bool b = GetBoolAttr("Pairs",false);

			box.UsePairs = b;
			if( cntm1 > 0  ) 
			{
				i = 1;
				do
				{
					XmlElement v = zen;
					an = null;
					if (i <= v.ChildNodes.Count) {
						an = v.ChildNodes.Item (i-1) as XmlElement;
					}
					c = an != null ? new GXmlElement(an) : null;
					if( c != null ) {
						// Counts only element children, so the return value can be lower than the
						// child-node count when text or comments sit between the items.
						++count;
						s = c.zen.GetAttribute("Value");
						if (b) {
							GLanString n = new GLanString(c);
							box.AddStrObjPair(n.Value,s);
						} else {
							box.AddString(s);
						}
					}

				} while(++i <= cntm1);
			}

			return count;
		}
		
		/// <summary>
		/// Same walk as FillPopupList without the Pairs option: each element child's "Value"
		/// attribute becomes one combo item, and the count returned is the number of items added.
		/// </summary>
		public uint FillComboBox (GBaseComboBox box)
		{
			int cntm1, i;
			GXmlElement c;
			XmlElement an, x;
			uint count = 0;

			x = zen;
			cntm1 = x != null ? x.ChildNodes.Count : 0;
			if( cntm1 > 0  ) 
			{
				i = 1;
				do
				{
					XmlElement v = zen;
					an = null;
					if (i <= v.ChildNodes.Count) {
						an = v.ChildNodes.Item (i-1) as XmlElement;
					}
					c = an != null ? new GXmlElement(an) : null;
					if( c != null ) {
						++count;
						{
							String s = c.zen.GetAttribute("Value");

							box.AddItem(s);
						}
					}
				} while(++i <= cntm1);
			}

			return count;
		}

		/// <summary>
		/// Same walk as FillComboBox, feeding each element child's "Value" into a file-name box.
		/// </summary>
		public uint FillFileNameBox (GBaseFileNameBox box)
		{
			int cntm1, i;
			GXmlElement c;
			XmlElement an, x;
			uint count = 0;

			x = zen;
			cntm1 = x != null ? x.ChildNodes.Count : 0;
			if( cntm1 > 0  ) 
			{
				i = 1;
				do
				{
					XmlElement v = zen;
					an = null;
					if (i <= v.ChildNodes.Count) {
						an = v.ChildNodes.Item (i-1) as XmlElement;
					}
					c = an != null ? new GXmlElement(an) : null;
					if( c != null ) {
						++count;
						{
							String s = c.zen.GetAttribute("Value");

							box.AddItem(s);
						}
					}
				} while(++i <= cntm1);
			}

			return count;
		}

		public Font GetNativeFont()
		{
			Font f = null;
			float r = this.GetR4Attr("Size",0.0f);

			// A missing, empty or zero Size gives null without consulting the font manager;
			// otherwise Name, Style and Unit are passed as text, with missing attributes passed as
			// empty strings.
			if (r != 0.0) {
				GSysString un = new GSysString(zen.GetAttribute("Unit"),true);
				GSysString st = new GSysString(zen.GetAttribute("Style"),true);
				GSysString na = new GSysString(zen.GetAttribute("Name"),true);

				f = Module1.GetFonts().GetNativeFont(na.Value,st.Value,un.Value,r);
			}


			return f;
		}

		public String[] GetArray()
		{
			int n, i;
			GXmlElement x;
			XmlElement e;
			string [] r;
			XmlElement we = zen;

			n = we != null ? we.ChildNodes.Count : 0;
			// The array has one slot per child node, so slots for non-element nodes stay null.
			// Example: <a><b>x</b><!--c--><d>y</d></a> gives {"x", null, "y"}.
			r = new string [n];
			if (n > 0) {
				i = 1;
				do {
					XmlElement v = zen;
					e = null;
					if (i <= v.ChildNodes.Count) {
						e = v.ChildNodes.Item (i-1) as XmlElement;
					}
					x = e != null ? new GXmlElement(e) : null;
					if (x != null) {
						r[i-1] = x.zen.InnerText;
					}
				} while (++i <= n);
			}

			return r;
		}
	}
}
