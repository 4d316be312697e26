/*
 * Routes the GSys base class's overridable string, image, picture and XML calls onto a few core
 * string-keyed overloads. Overloads taking a GSysString unwrap its Value and forward it. Several
 * of them return null for a null or empty name instead of calling through. Both legacy "DBs" names
 * forward to the same calls as their newer counterparts.
 */
using System;
using System.Drawing;
using GSys;
namespace Apl
{
    /// <summary>
    /// GDBsMgrクラスはソフト全般の環境を低レベルで取り扱うクラスである。
    /// このクラスではデータべースの取得やデータべースへの保存など
    /// ソフト全般に関する環境を取り扱う。
    /// </summary>
    public partial class GDBsMgr : GSys.GDBsMgr
    {
        public GDBsMgr() : base() { }
        /// <summary>
        /// Wraps the string from LoadSysStr in a new GSysString. The GSysString overload and
        /// LoadSysStringFromDBs reach the same lookup.
        /// </summary>
        public override GSys.GSysString LoadGSysStr(String gn)
        {
            return new GSysString(LoadSysStr(gn));
        }
        public override GSys.GSysString LoadGSysStr(GSys.GSysString gn)
        {
            return LoadGSysStr(gn.Value);
        }
        public override String LoadSysStringFromDBs(String gn)
        {
            return LoadSysStr(gn);
        }
        public override void SaveSysStr(GSys.GSysString gn, String s)
        {
            SaveSysStr(gn.Value, s);
        }
        public override void SaveSysStringToDBs(String gn, String s)
        {
            SaveSysStr(gn, s);
        }
        /// <summary>
        /// A null or empty name returns null without reaching the string overload. GetScaledImage,
        /// GetPicture and GetSVGXml follow the same pattern.
        /// </summary>
        public override System.Drawing.Image GetImage(GSys.GSysString gn)
        {
            if (gn != null && gn.Value.Length > 0)
            {
                return GetImage(gn.Value);
            }
            return null;
        }
        /// <summary>
        /// Requests the image through GetScaledImage with 0 for both width and height.
        /// LoadImgFromDBs also ends here.
        /// </summary>
        public override System.Drawing.Image GetImage(String gn)
        {
            return GetScaledImage(gn, 0, 0);
        }
        public override System.Drawing.Image LoadImgFromDBs(String gn)
        {
            return GetImage(gn);
        }
        public override System.Drawing.Image GetScaledImage(GSys.GSysString gn, int inw, int inh)
        {
            if (gn != null && gn.Value.Length > 0)
            {
                return GetScaledImage(gn.Value, inw, inh);
            }
            return null;
        }
        public override Object GetPicture(GSys.GSysString gn)
        {
            if (gn != null && gn.Value.Length > 0)
            {
                return GetPicture(gn.Value);
            }
            return null;
        }
        public override GSys.GXmlElement GetSVGXml(GSys.GSysString gn)
        {
            if (gn != null && gn.Value.Length > 0)
            {
                return GetSVGXml(gn.Value);
            }
            return null;
        }
        /// <summary>
        /// Only gn is tested for null or empty before nname.Value is read.
        /// </summary>
        public override GSys.GXmlElement GetXml(GSys.GSysString gn, GSys.GSysString nname)
        {
            if (gn != null && gn.Value.Length > 0)
            {
                return GetXml(gn.Value, nname.Value);
            }
            return null;
        }
        /// <summary>
        /// Base code that asks for a design table gets a GQDsgTable built from the given XML
        /// element.
        /// </summary>
        public override GSys.GDsgTable NewDsgTable(GXmlElement xml)
        {
            return new GQDsgTable(xml);
        }
        public override GSys.GDsgMenuTextBox NewDsgMenuTextBox(GXmlElement xml)
        {
            return new GQDsgMenuTextBox(xml);
        }
        /// <summary>
        /// Forwards to the four-argument overload with false as its last argument.
        /// CreateXmlItemList on the next line does the same.
        /// </summary>
        public override string DoubleToString(int inun, double inv, int inp) { return DoubleToString(inun, inv, inp, false); }
        public override uint CreateXmlItemList(GSysString gn, string s) { return CreateXmlItemList(gn, s, false); }
    }
}
