/*
 * Wraps an XmlDocument and adds a validity flag that controls whether it can be saved. Setting a
 * root through SetRoot or InitRoot marks the document valid, and SaveToString serializes only when
 * it is valid or forced, inserting an XML declaration first. The import methods parse or locate an
 * element elsewhere and deep-import it into this document so that it can be appended here. A
 * static constructor sets up one shared default-file lookup for all instances, with the ".xml"
 * extension and a folder under the installation directory. Helpers build small Location and Size
 * elements from integers.
 */
namespace GSys
{
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Xml;

    public partial class GXmlDocument
    {
        // Fields
        private static GDefaultFiles _Files;
        /// <summary>
        /// Every member reads and writes through this one underlying document.
        /// </summary>
        private XmlDocument _xmld;
        /// <summary>
        /// Stays false until a root is set or the Valid setter changes it; SaveToString checks it.
        /// </summary>
        private bool _valid;

        // Methods
        static GXmlDocument()
        {
            InitStatic();
        }

        public GXmlDocument(XmlDocument xmld)
        {
            this._valid = false;
            this._xmld = xmld;
            // With no resolver, external DTDs and entities referenced by loaded XML are not
            // fetched.
            xmld.XmlResolver = null;
        }

        public GXmlDocument()
        {
            this._valid = false;
            XmlDocument doc1 = new XmlDocument();
            this._xmld = doc1;
            doc1.XmlResolver = null;
        }

        /// <summary>
        /// enc selects the declaration: 0 adds nothing, 8 gives UTF-8, and any other value gives
        /// UTF-16 (for example 0x10). It needs a document element to exist, because the declaration
        /// is placed relative to it.
        /// </summary>
        public void AddUTFEncoding(uint enc)
        {
            if (enc > 0)
            {
                XmlDeclaration declaration;
                XmlElement docEle = this._xmld.DocumentElement;
                // If a declaration already sits just before the root, it is kept as it is, so
                // saving again neither adds a second one nor changes its encoding.
                if (!((docEle.PreviousSibling as XmlDeclaration) != null))
                {
                    declaration = this._xmld.CreateXmlDeclaration("1.0", null, null);
                    if (enc == 8)
                    {
                        declaration.Encoding = "UTF-8";
                    }
                    else
                    {
                        declaration.Encoding = "UTF-16";
                    }
                    this._xmld.InsertBefore(declaration, docEle);
                }
            }
        }

        public XmlAttribute CreateAttribute(string n)
        {
            return this._xmld.CreateAttribute(n);
        }

        public XmlElement ImportElement(GXmlElement xml)
        {
            // ImportNode makes a deep copy owned by this document but not yet inserted anywhere;
            // the caller has to append it.
            return (this._xmld.ImportNode(xml.XmlEle, true) as XmlElement);
        }

        public GXmlElement ImportGXmlE(GXmlElement xml)
        {
            return new GXmlElement((this._xmld.ImportNode(xml.XmlEle, true) as XmlElement));
        }

        public GXmlElement ImportTopFromFile(GSysString fna)
        {
            GXmlElement element2 = null;
            GXmlElement element3 = GXmlElement.TopFromFile(fna);
            // If the file yields no element, the method returns null and nothing is imported.
            if ((element3 != null))
            {
                element2 = new GXmlElement((this._xmld.ImportNode(element3.XmlEle, true) as XmlElement));
            }
            return element2;
        }

        public GXmlElement ImportTopFromString(string xmlstr)
        {
            GXmlElement element2 = null;
            GXmlElement element3 = GXmlElement.TopFromString(xmlstr);
            if ((element3 != null))
            {
                element2 = new GXmlElement((this._xmld.ImportNode(element3.XmlEle, true) as XmlElement));
            }
            return element2;
        }

        public GXmlElement ImportTopKwdFromString(string xmlstr, string kwd)
        {
            GXmlElement element2;
            GXmlElement element3;
            GXmlElement element4 = null;
            element2 = GXmlElement.TopFromString(xmlstr);
            element3 = null;
            if ((element2 != null))
            {
                // Searches the parsed tree for the element named kwd; the result is null when
                // parsing fails or no match is found.
                element3 = element2.FindNamedXmlEle(kwd);
            }
            if ((element3 != null))
            {
                element4 = new GXmlElement((this._xmld.ImportNode(element3.XmlEle, true) as XmlElement));
            }
            return element4;
        }

        public XmlNode ImportNode(GXmlElement xml)
        {
            return this._xmld.ImportNode(xml.XmlEle, true);
        }

        public GXmlElement MakeLocationGXmlE(int x, int y)
        {
            GXmlElement element;
            GXmlElement element2;
            int num;
            // Builds <Location><X>x</X><Y>y</Y></Location>; for (10, -5) the children hold "10"
            // and "-5". This method does not attach the returned element to the document.
            GXmlElement element4 = new GXmlElement(this._xmld, "Location");
            element = new GXmlElement(this._xmld, "X");
            num = x;
            element.InText = num.ToString();
            element4.AppendChild(element);
            element2 = new GXmlElement(this._xmld, "Y");
            num = y;
            element2.InText = num.ToString();
            element4.AppendChild(element2);
            return element4;
        }

        public GXmlElement MakeSizeGXmlE(int w, int h)
        {
            GXmlElement element;
            GXmlElement element2;
            int num;
            // Same shape as the Location builder, with Width and Height children; for (640, 480)
            // these hold "640" and "480".
            GXmlElement element4 = new GXmlElement(this._xmld, "Size");
            element = new GXmlElement(this._xmld, "Width");
            num = w;
            element.InText = num.ToString();
            element4.AppendChild(element);
            element2 = new GXmlElement(this._xmld, "Height");
            num = h;
            element2.InText = num.ToString();
            element4.AppendChild(element2);
            return element4;
        }

        public string SaveToString()
        {
            // An invalid document always gives back an empty string.
            string str2 = "";
            if (this._valid)
            {
                // 0x10 is neither 0 nor 8, so a missing declaration is added as UTF-16.
                this.AddUTFEncoding(0x10);
                StringWriter writer = new StringWriter();
                this._xmld.Save(writer);
                str2 = writer.ToString();
            }
            return str2;
        }

        public string SaveToString([MarshalAs(UnmanagedType.U1)] bool forcevalid, uint enc)
        {
            StringWriter writer;
            string str2 = "";
            // forcevalid serializes even while _valid is false; enc is passed on exactly as
            // AddUTFEncoding reads it.
            if (forcevalid || this._valid)
            {
                this.AddUTFEncoding(enc);
                writer = new StringWriter();
                this._xmld.Save(writer);
                str2 = writer.ToString();
            }
            return str2;
        }

        public GSysString SaveToGSysString()
        {
            return new GSysString(this.SaveToString());
        }

        public void SetRoot(XmlElement root)
        {
            // An XmlDocument allows only one document element, so a second root throws; root must
            // belong to this document, for example one made by InitRoot or one of the import
            // methods.
            this._xmld.AppendChild(root);
            this._valid = true;
        }

        public XmlElement InitRoot(string s)
        {
            XmlElement element = this._xmld.CreateElement(s);
            this._xmld.AppendChild(element);
            this._valid = true;
            return element;
        }

        public XmlElement InitRoot()
        {
            XmlElement element;
            // The element name used when no name is given.
            string r = "Root";
            element = this._xmld.CreateElement(r);
            this._xmld.AppendChild(element);
            this._valid = true;
            return element;
        }

        private static void InitStatic()
        {
            // Runs once, from the static constructor, before the type is first used; every
            // instance shares this lookup.
            _Files = new GDefaultFiles();
            GSysString ext = new GSysString(".xml");
            _Files.AddExt(ext);
            GSysString final = Module1.GetEnv().QuindosInstDir();
            final.Concat("Quindos7\\Xml\\");
            // The last folder searched is built from the installation directory reported by the
            // environment, with a fixed relative subfolder added.
            _Files.FinalLookupFolder = final;
        }

        // Properties
        public bool Valid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._valid;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Setting this directly lets a save go ahead without SetRoot or InitRoot having
                // been called.
                this._valid = value;
            }
        }

        public XmlElement DocumentElement
        {
            get
            {
                return this._xmld.DocumentElement;
            }
        }

        public XmlDocument Doc
        {
            get
            {
                return this._xmld;
            }
        }

        public GXmlElement Root
        {
            get
            {
                // Returns a new wrapper on every read; before a root exists, the wrapped
                // DocumentElement is null.
                return new GXmlElement(this._xmld.DocumentElement);
            }
        }

        public XmlElement XmlRoot
        {
            get
            {
                return this._xmld.DocumentElement;
            }
        }

        // Nested Types
        public enum ModXmlActionTyp
        {
            Attributes = 2,
            /// <summary>
            /// None is 0, which is also the enum's default value; the members hold the explicit
            /// values 0 to 7, so their declaration order does not matter.
            /// </summary>
            None = 0,
            XPathSelect = 7,
            SetValue = 6,
            CreateNode = 5,
            SetAttribute = 4,
            ChildNodes = 3,
            SelectSingleNode = 1
        }
    }
}
