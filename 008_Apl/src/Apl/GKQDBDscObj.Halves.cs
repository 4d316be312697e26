using System.Text;
using System.Xml;
using DBs;
using GSys;

namespace Apl
{
    /// <summary>
    /// The missing half of the DB object wrapper: making the wrapper of the right kind for a name,
    /// loading and saving through the kernel, and the XML item lists built from wildcard names.
    /// </summary>
    public partial class GKQDBDscObj
    {
        /// <summary>
        /// The wrapper for the object named n, chosen by the name's data type; null for types without one.
        /// </summary>
        public static unsafe GKQDBDscObj InitQDBObj(KQName* n)
        {
            if (n == null)
                return null;
            switch (Module1.GetDataType(n))
            {
                case TypeId.QDaTy.kuiQVHrc: return new GKQDBHrc(n);
                case TypeId.QDaTy.kuiQVWkP: return new GKQDBWkP(n);
                case TypeId.QDaTy.kuiQVEle: return new GKQDBEle(n);
                case TypeId.QDaTy.QDaTy_KQDBSta: return new GKQDBSta(n);
                case TypeId.QDaTy.QDaTy_KQDBQue: return new GKQDBQue(n);
                case TypeId.QDaTy.pris: return new GKQDBPri(n);
                case TypeId.QDaTy.prots: return new GKQDBPrt(n);
                case TypeId.QDaTy.xpas: return new GKQDBXPa(n);
            }
            return null;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Load()
        {
            return _obj != null && Module1.DBObjLoad((KQDBObj*)((byte*)_obj + 4));
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Save()
        {
            return _obj != null && !IsReadOnlyObj && Module1.DBObjSave((KQDBObj*)((byte*)_obj + 4));
        }

        private bool IsReadOnlyObj { get { return !SaveDataEnabled; } }

        /// <summary>The object's int and real fields are the ones the kernel lists for its record.</summary>
        public override unsafe uint NumOfInt() { return Module1.DscCount(DscData, FldType.UVal); }
        public override unsafe int GetNthIDsc(uint n) { return Module1.NthDsc(DscData, FldType.UVal, n); }
        public override unsafe uint NumOfReal() { return Module1.DscCount(DscData, FldType.RVal); }
        public override unsafe int GetNthRDsc(uint n) { return Module1.NthDsc(DscData, FldType.RVal, n); }

        /// <summary>The attribute list of the object's data type.</summary>
        public override unsafe string GetAttrListXml()
        {
            return _obj == null ? null : GetTypeAttrListXml(Module1.GetDataType((KQName*)((byte*)_obj + 4)));
        }

        static unsafe string KText(KString* s)
        {
            int p = s == null ? 0 : *(int*)((byte*)s + 16);
            return p == 0 ? "" : new string((sbyte*)p);
        }

        /// <summary>
        /// Writes an XML list (kind "PopupList" or "ItemList") of the names matching wld under the DB
        /// name xmlnam; a adds the empty entry first, ut keeps the names' case as typed (both else off).
        /// Returns the number of names listed.
        /// </summary>
        protected static unsafe uint CreateXmlListFromNames(string kind, KQName* xmlnam, KQWldName* wld, bool a, bool ut)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement top = doc.CreateElement(kind);
            doc.AppendChild(top);
            if (a)
                AddItem(doc, top, "");
            uint n = 0;
            KString nam = default(KString);
            while (wld != null && Module1.WldNameAt(wld, (int)n, &nam))
            {
                string s = KText(&nam);
                AddItem(doc, top, ut ? s : s.ToUpperInvariant());
                n++;
            }
            GSysDllStatic.Static.DBsMgr.SaveSysStringToDBs(KText((KString*)((byte*)xmlnam + 12)), doc.OuterXml);
            return n;
        }

        static void AddItem(XmlDocument doc, XmlElement top, string value)
        {
            XmlElement e = doc.CreateElement("Item");
            e.SetAttribute("Value", value);
            top.AppendChild(e);
        }
    }

    public partial class GKQName
    {
        /// <summary>"unit:type:name" of the name, for page titles.</summary>
        public unsafe string DBsAndType
        {
            get
            {
                KQName* n = _Name;
                if (n == null)
                    return "";
                int p = *(int*)((byte*)n + 12 + 16);
                string nam = p == 0 ? "" : new string((sbyte*)p);
                return Module1.GetUsage(n) + ":" + Module1.GetDataType(n) + ":" + nam;
            }
        }
    }
}
