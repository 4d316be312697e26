namespace GSys
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Encoding of the XML declaration written by SaveToString/SaveToFile (0 writes none).
    /// </summary>
    public static class GEfa
    {
        public const uint IndentAll = 8;
    }

    public partial class GXmlDocument
    {
        /// <summary>
        /// Parses s; the document is Valid when it has a root element. Malformed text leaves it
        /// invalid.
        /// </summary>
        public bool LoadFromString(string s)
        {
            try
            {
                this._xmld.LoadXml(s);
                this._valid = this._xmld.DocumentElement != null;
            }
            catch (XmlException)
            {
                this._valid = false;
            }
            return this._valid;
        }

        /// <summary>
        /// Loads file fna, looked up as the .xml lookup finds it (else as given); a missing or
        /// malformed file leaves the document invalid.
        /// </summary>
        public bool LoadFromFile(GSysString fna)
        {
            GSysString f = _Files.GetFile(fna);
            string path = (f != null) ? f.Value : fna.Value;
            this._valid = false;
            if (File.Exists(path))
            {
                try
                {
                    this._xmld.Load(path);
                    this._valid = this._xmld.DocumentElement != null;
                }
                catch (XmlException)
                {
                }
            }
            return this._valid;
        }

        /// <summary>False when the file cannot be written.</summary>
        public bool SaveToFile(string fna, uint enc)
        {
            this.AddUTFEncoding(enc);
            try
            {
                this._xmld.Save(fna);
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            return true;
        }
    }
}
