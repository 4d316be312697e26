/*
 * Wraps a pointer to a kernel DB descriptor object so that dialog and XML code can read and act on
 * it. An instance either borrows a pointer given by its caller or starts empty with
 * DelByDestructor set. Most members reach the object's name block 4 bytes past the wrapped pointer
 * and hand it to Module1 helpers. ObjFromXml builds an instance through InitQDBObj, calls
 * MakeInLDBIfNotRW and then imports the XML. The static list helpers forward to
 * CreateXmlListFromNames with a list tag and flags.
 */
using System;
using GSys;

namespace Apl
{
    public partial class GKQDBDscObj : GQDscData, IDisposable
    {
        /// <summary>
        /// Backed by binb. It is true only for instances from the parameterless constructor and
        /// false when a caller-supplied pointer is wrapped.
        /// </summary>
        protected bool DelByDestructor
        {
            get { return binb; }
            set { binb = value; }
        }
        
        /// <summary>
        /// This is the borrowing constructor: the pointer comes from the caller.
        /// </summary>
        public unsafe GKQDBDscObj(DBs.KQDBDscObj *obj)
        {
            _obj = obj;
            _msknam = null;
            DelByDestructor = false;
        }

        /// <summary>
        /// With _obj null, members that dereference it must not be called until it is set. These
        /// are IsReadOnly, GetDialogPageName, IsAValidSubType and the MakeInLDB methods.
        /// </summary>
        public unsafe GKQDBDscObj()
        {
            _obj = null;
            _msknam = null;
            DelByDestructor = true;
        }

        /// <summary>
        /// For example, a value of "A" gives an Item element carrying Value="A".
        /// </summary>
        protected static GSys.GXmlElement CreateItemValueNode(GXmlDocument doc, string value)
        {
            GXmlElement xml_ele = new GXmlElement(doc.Doc, "Item");
            xml_ele.MakeSetAttrVal("Value", value);
            return xml_ele;
        }

        /// <summary>
        /// The list helpers differ only in tag and flags. The short forms pass false for both
        /// flags, and the PopupList forms always pass false as the last flag.
        /// </summary>
        public static unsafe uint CreateXmlPopupListFromNames(DBs.KQName* xmlnam,
                 DBs.KQWldName* wld, bool a)
        {
            return CreateXmlListFromNames("PopupList",xmlnam, wld, a,false);
        }

        public static unsafe uint CreateXmlPopupListFromNames(DBs.KQName* xmlnam,
                 DBs.KQWldName* wld)
        {
            return CreateXmlListFromNames("PopupList", xmlnam, wld, false,false);
        }

        public static unsafe uint CreateXmlItemListFromNames(DBs.KQName* xmlnam,
                 DBs.KQWldName* wld, bool a,bool ut)
        {
            return CreateXmlListFromNames("ItemList",xmlnam, wld, a,ut);
        
        }

        public static unsafe uint CreateXmlItemListFromNames(DBs.KQName* xmlnam,
                 DBs.KQWldName* wld)
        {
            return CreateXmlListFromNames("ItemList", xmlnam, wld, false,false);
        }

        /// <summary>
        /// Fixed to false, and the setter ignores any value.
        /// </summary>
        public override bool ParseNumOnly
        {
            get { return false; }
            set { }
        }

        public virtual unsafe DBs.KQDBDscObj*  DBDscObj 
        {
            get { return _obj; }
        }

        /// <summary>
        /// The DB object is the kernel's descriptor data of this object.
        /// </summary>
        public override unsafe KADscData* DscData
        {
            get { return (KADscData*)_obj; }
        }

        public override bool SaveDataEnabled 
        {
            get { return true; }
        }

        public override bool SupportsMask
        {
            get { return true; }
        }

        public virtual GKQName MskName
        {
            set { _msknam = value; }
        }

        public override unsafe bool IsReadOnly
        {
            set { _obj->IsReadOnly = value; }
        }

        /// <summary>
        /// Accepts every string for every descriptor index.
        /// </summary>
        public override bool StringOk(int dsc, string s)
        {
            return true;
        }

        public override unsafe bool GetDialogPageName(DBs.KQName *dlpnam)
        {
            // The name block starts 4 bytes into the object. ToGKQName, IsAValidSubType and both
            // MakeInLDB methods use the same offset.
            Module1.DBObjDialogName((DBs.KIQNamBlk*)((byte*)_obj + 4), dlpnam);
            return true;
        }
        public override unsafe bool GetMaskName(KString* m, int *i)
        {
            return false;
        }

        /// <summary>
        /// Returns null, so this wrapper cannot be duplicated through Clone.
        /// </summary>
        public override GSysDscData Clone()
        {
            return null;
        }
        public virtual unsafe GQDscData LoadSubTypeObj(KState *state, DBs.KQNamBlk *objnam)
        {
            return null;
        }
        public unsafe void ToKQName(DBs.KQName* name)
        {
            DBs.KIQNamBlk* blk_ptr;
            DBs.KQDBDscObj *ptr;
            // A null _obj makes both derived pointers null instead of faulting here. Otherwise ptr
            // is _obj+4 and the name part is 12 bytes further on, at _obj+16.
            if (_obj == null)
                ptr = null;
            else
                ptr = (DBs.KQDBDscObj*)((byte*)_obj+4);
            if (ptr == null)
                blk_ptr = null;
            else
                blk_ptr = (DBs.KIQNamBlk*)((byte*)ptr+12);
            // The name part is first copied into the target's field at offset 12, and then the
            // whole block is assigned from ptr.
            Module1.NameAssign((KName*)((byte*)name+12), (KName*)blk_ptr);
            Module1.QNameAssignBlock(name, (DBs.KIQNamBlk*)ptr);
        }

        public unsafe GKQName ToGKQName()
        {
            DBs.KQName* name;
            // A null _obj still yields a GKQName, built on a null pointer.
            if (_obj == null)
                name = null;
            else
                name = (DBs.KQName*)((byte*)_obj + 4);
            return new GKQName(name);
        }
        public unsafe bool IsAValidSubType(DBs.TypeId.QDaTy sty)
        {
            return Module1.DBObjIsValidSubType((DBs.KQDBObj*)((byte*)_obj+4), sty);
        }

        public unsafe bool MakeInLDBIfNotRW()
        {
            return Module1.DBObjMakeInLDBIfNotRW((DBs.KQDBObj*)((byte*)_obj + 4));
        }

        public unsafe bool MakeInLDBIfNotFound()
        {
            return Module1.DBObjMakeInLDBIfNotFound((DBs.KQDBObj*)((byte*)_obj + 4));
        }

        
        public static unsafe GKQDBDscObj ObjFromXml(DBs.KQName* objnam, GXmlElement xmle)
        {
            GKQDBDscObj oll = null;
            // Names that fail bgqs give null. MakeInLDBIfNotRW runs before XmlImport, so the
            // import acts on the object after that step.
            if (Module1.bgqs(objnam) == true)
            {
                oll = InitQDBObj(objnam);
                if (oll != null)
                {
                    oll.MakeInLDBIfNotRW();
                    oll.XmlImport(xmle);
                }
            }
           return oll;
        }
        protected virtual void Dispose(bool a)
        {
            // Only the disposing path calls binc. With false, nothing happens here.
            if (a)
            {
                binc();
            }
        }
        public sealed override void Dispose()
        {
            Dispose(true);
            // Dispose() is sealed, so subclasses change cleanup by overriding Dispose(bool).
            GC.SuppressFinalize(this);
        }
    }
}
