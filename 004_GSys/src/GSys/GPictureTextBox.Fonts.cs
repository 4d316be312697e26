using System;
using System.Drawing;
using System.Globalization;

namespace GSys
{
    public partial class GPictureTextBox
    {
        /// <summary>
        /// Uses the native font fna/style/unit/size for the text, on the UI thread; false when no
        /// font results.
        /// </summary>
        public bool ApplyNativeFont(string fna, string style, string us, double fsz) {
            object r = InvokeRequired
                ? Invoke(new ApplyNativeFontDlg(ExecApplyNativeFont), fna, style, us, fsz)
                : ExecApplyNativeFont(fna, style, us, fsz);
            return (bool)r;
        }

        /// <summary>
        /// Font named by status variable name, written "family,size[,style]"; null when the
        /// variable is not set or gives no font.
        /// </summary>
        private Font FromStatusVariable(string name) {
            bool ok;
            double v;
            string s = Module1.GetDbsManager().GetStatusVariable(name, out ok, out v);
            if (!ok || string.IsNullOrEmpty(s))
                return null;
            string[] p = s.Split(',');
            float size;
            if (p.Length < 2 || !float.TryParse(p[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out size) || size <= 0)
                return null;
            return Module1.GetFonts().GetNativeFont(p[0].Trim(), p.Length > 2 ? p[2] : "", "Point", size);
        }
    }
}
