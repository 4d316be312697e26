/*
 * Wraps a GXmlDocument as design data for a control and delegates loading, importing and saving to
 * it, with output always fully indented. InitRoot points the inherited GXmlEle at the newly
 * created root.
 */
using System.Xml;
using System.Drawing.Drawing2D;

namespace GSys
{

    public class GXmlDsgDocument : GXmlDsgData
    {
        private GXmlDocument _XmlDoc = null;
        public GXmlDsgDocument(System.Windows.Forms.Control c)
            : base(c)
        {
				try {
					_XmlDoc = new GXmlDocument();
				} catch {
					base.Dispose(true);
					throw;
				}
        }

		public System.Xml.XmlDocument Doc
		{
			get{
				return _XmlDoc.Doc;
			}
		}
		public GXmlElement TrueRoot
		{
			get{
				return _XmlDoc.Root;
			}
		}
		/// <summary>
		/// The page is the root's first child element, and the result is null when the root has no
		/// element child.
		/// </summary>
		public GXmlElement PageRoot
		{
			get{
				XmlElement xe = _XmlDoc.Root.NthXmlEle(1);
				GXmlElement ret = null;
				if (xe != null) {
					ret = new GXmlElement(xe);
				}
				return ret;
			}
		}
		public GXmlElement ImportGXmlE(GXmlElement xml)
		{
			return _XmlDoc.ImportGXmlE(xml);
		}

		public GXmlElement ImportTopFromFile(GSysString fna)
		{
			return _XmlDoc.ImportTopFromFile(fna);
		}
		public GXmlElement ImportTopFromString(string xmlstr)
		{
			return _XmlDoc.ImportTopFromString(xmlstr);
		}
        public bool LoadDialogPage(string xmlstr)
        {
            return _XmlDoc.LoadFromString(xmlstr);
        }
        public string SaveToString() {
            return _XmlDoc.SaveToString(false, GEfa.IndentAll);
        }
        public GSysString SaveToGSysString()
        {
            return new GSysString (_XmlDoc.SaveToString(false, GEfa.IndentAll));
        }
        public void SaveToFile(string fna)
        {
            _XmlDoc.SaveToFile(fna, GEfa.IndentAll);
        }
        public void InitRoot()
        {
			_XmlDoc.InitRoot();
            // Keeps the base class element in step with the new root; otherwise it would still
            // refer to the previous element.
            GXmlEle = _XmlDoc.Root;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				try {
					// After disposal every member that uses _XmlDoc throws a
					// NullReferenceException.
					_XmlDoc = null;
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(disposing);
			}
		}
    }
}
