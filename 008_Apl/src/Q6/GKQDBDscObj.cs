/*
 * Wraps a pointer to an unmanaged KQDBDscObj record as managed descriptor data and hands the
 * record's embedded name block to Q7.Module routines. The static ObjToXml and ObjFromXml methods
 * resolve a database name through InitQDBObj and then export to or import from an XML element. The
 * parameterless constructor leaves the pointer null and sets _DelByDStruc true, while the pointer
 * constructor sets it false.
 */
using System;
using System.Runtime.InteropServices;

using KInt16 = System.Int16;
using KInt32 = System.Int32;
using KIntPtr = System.Int32;
using GSys;
using System.Reflection;
using GSvgCtls;
using System.Windows.Forms;
using System.Windows;
using GSvgCtls.Props;
using Q7;

namespace Q6
{
    using DBs;

    public class GKQDBDscObj : GQDscData
    {
        /// <summary>
        /// Stays null after the parameterless constructor, in which case ToKQName and ToGKQName
        /// pass a zero address or null pointer on.
        /// </summary>
        protected unsafe DBs.KQDBDscObj* _obj;
        protected GKQName _msknam;
        protected Boolean _DelByDStruc;

        public unsafe GKQDBDscObj(DBs.KQDBDscObj* obj)
        {
            _obj = obj;
            _msknam = null;
            _DelByDStruc = false;
        }
        public unsafe GKQDBDscObj()
        {
            _obj = null;
            _msknam = null;
            _DelByDStruc = true;
        }
        public override unsafe KADscData* DscData
        {
            get
            {
                // Base-class code reads the same record through this pointer, reinterpreted as
                // KADscData.
                return (KADscData*)_obj;
            }
        }
        public override bool SupportsMask
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }
        public GKQName MskName
        {
            set
            {
                _msknam = value;
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetDialogPageName(DBs.KQDBName* dlpnam)
        {
            // Passes the object's name block and dlpnam to Q7.Module.aamz, then reports true
            // whatever that call did.
            Q7.Module.aamz(&_obj->KQNamBlk, (KQName*)dlpnam);
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool GetMaskName(KString* m, KInt32* i)
        {
            return false;
        }
        public unsafe void ToKQName(DBs.KQName* name)
        {
            // KIntPtr aliases Int32, so the address travels as a 32-bit integer, with 0 standing
            // for no object.
            KIntPtr a;
            if (_obj != null)
            {
                a = (KIntPtr)&_obj->KQNamBlk;
            }
            else
            {
                a = 0;
            }
            Q7.Module.rka(name, a);
        }
        public unsafe GKQName ToGKQName()
        {
            DBs.KQName* a;
            if (_obj != null)
            {
                a = (DBs.KQName*)&_obj->KQNamBlk;
            }
            else
            {
                a = null;
            }
            return new GKQName(a);
        }
        public static unsafe GKQDBDscObj ObjToXml(DBs.KQDBName* objnam, GXmlElement xmle)
        {
            KInt32 a;
            // When InitQDBObj gives no object, the name's Xt code decides whether the text from
            // Q7.Module.tgo is imported instead; only codes 56, 57, 58, 60, 61 and 65 take that
            // path.
            GKQDBDscObj b = InitQDBObj((KQName*)objnam);
            UInt32 c, d;
            GXmlElement e;
            Int32 f;
            String h;
            if (b == null)
            {
                a = objnam->Xt;
                switch (a)
                {
                    case 60:
                    case 61:
                    case 65:
                    case 58:
                    case 57:
                    case 56:
                        f = 1;
                        break;
                    default:
                        f = 0;
                        break;
                }
                if ((Byte)f != 0)
                {
                    GXmlElement g;
                    String g1 = Q7.Module.tgo((KQName*)objnam);
                    e = xmle.Document.ImportTopFromString(g1);
                    d = (UInt32)e.Childs;
                    // Children are indexed from 1 through Childs inclusive, so three children
                    // append elements 1, 2 and 3, and zero children skip the loop.
                    c = 1U;
                    if (1U <= d)
                    {
                        do
                        {
                            g = e.get_XmlEleAt(c);
                            xmle.AppendChild(g);
                            c = c + 1U;
                        } while (c <= d);
                    }
                }
            }
            else
            {
                // The QdsName attribute and the export happen only when Load succeeds, but b is
                // returned either way.
                if (b.Load())
                {
                    h = b.DBNameToSysString();
                    xmle.MakeSetAttrVal("QdsName", h);
                    b.XmlXport(xmle);
                }
            }
            return b;
        }
        public static unsafe GKQDBDscObj ObjFromXml(DBs.KQDBName* objnam, GXmlElement xmle)
        {
            GKQDBDscObj a = null;
            // Nothing is imported unless aamw accepts the name, and null is returned then; the
            // object is prepared by MakeInLDBIfDBuUdf before XmlImport runs.
            if (Q7.Module.aamw((KQName*)objnam))
            {
                a = InitQDBObj((KQName*)objnam);
                if (a != null)
                {
                    a.MakeInLDBIfDBuUdf();
                    a.XmlImport(xmle);
                }
            }
            return a;
        }
        public override GSysDscData Clone()
        {
            return null;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MakeInLDBIfDBuUdf()
        {
            Boolean a = Q7.Module.aamp((DBs.KQDBObj*)&_obj->KQNamBlk);
            // IsReadOnly is cleared whatever aamp returned.
            IsReadOnly = false;
            return a;
        }
        protected void InitInst()
        {
        }
    }
}
