using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using GSys;

namespace Apl
{
    /// <summary>
    /// The string overloads the DB manager forwards to. The kernel's data bases of strings, pictures and
    /// XML are plain files in the program's Data folder, named after the DB name (characters a file name
    /// cannot hold become '_'): text as .txt, XML as .xml, drawings as .svg, pictures as .png/.bmp/.ico.
    /// </summary>
    public partial class GDBsMgr
    {
        public static string DataDir
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(GDBsMgr).Assembly.Location), "Data"); }
        }

        static string DataFile(string gn, string ext)
        {
            char[] bad = Path.GetInvalidFileNameChars();
            char[] c = gn.ToCharArray();
            for (int i = 0; i < c.Length; i++)
                if (Array.IndexOf(bad, c[i]) >= 0 || c[i] == ':' || c[i] == '$')
                    c[i] = '_';
            return Path.Combine(DataDir, new string(c) + ext);
        }

        /// <summary>The stored text, or "" when there is none.</summary>
        public override string LoadSysStr(string gn)
        {
            if (string.IsNullOrEmpty(gn)) return "";
            string f = DataFile(gn, ".txt");
            return File.Exists(f) ? File.ReadAllText(f) : "";
        }

        public override void SaveSysStr(string gn, string s)
        {
            if (string.IsNullOrEmpty(gn)) return;
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(DataFile(gn, ".txt"), s ?? "");
        }

        /// <summary>The picture, scaled to w by h when both are given; null when there is none.</summary>
        public override Image GetScaledImage(string gn, int inw, int inh)
        {
            if (string.IsNullOrEmpty(gn)) return null;
            foreach (string ext in new[] { ".png", ".bmp", ".ico" })
            {
                string f = DataFile(gn, ext);
                if (!File.Exists(f)) continue;
                Image img;
                using (Image src = Image.FromFile(f))
                    img = (inw > 0 && inh > 0) ? new Bitmap(src, inw, inh) : new Bitmap(src);
                return img;
            }
            return null;
        }

        /// <summary>A picture, or the SVG drawing when the name has no picture.</summary>
        public override object GetPicture(string gn)
        {
            object p = GetScaledImage(gn, 0, 0);
            return p ?? GetSVGXml(gn);
        }

        public override GXmlElement GetSVGXml(string gn)
        {
            if (string.IsNullOrEmpty(gn)) return null;
            string f = DataFile(gn, ".svg");
            return File.Exists(f) ? GXmlElement.TopFromString(File.ReadAllText(f)) : null;
        }

        /// <summary>The element named ngn in the XML stored as ggn (its top element when ngn is empty).</summary>
        public override GXmlElement GetXml(string ggn, string ngn)
        {
            if (string.IsNullOrEmpty(ggn)) return null;
            string f = DataFile(ggn, ".xml");
            if (!File.Exists(f)) return null;
            GXmlElement top = GXmlElement.TopFromString(File.ReadAllText(f));
            return (top == null || string.IsNullOrEmpty(ngn)) ? top : top.FindNamedXmlEle(ngn);
        }

        /// <summary>
        /// The value with inp decimals. Values come in the kernel's base units, which the strings keep,
        /// so unit and flag select nothing here.
        /// </summary>
        public string DoubleToString(int inun, double inv, int inp, bool flag)
        {
            return inv.ToString("F" + Math.Max(0, inp), CultureInfo.InvariantCulture);
        }
    }
}
