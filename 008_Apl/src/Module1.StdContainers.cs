/*
 * Reads and writes fields of native geometry, presentation and container objects at fixed byte
 * offsets from raw pointers, and fills a set of static numeric fields with square roots and float
 * copies. The grouped-shape accessors reach a property block at offset 336 inside a shape, then
 * read or write doubles at offsets 40, 48 and 56 and a flag byte at 64 inside that block. The
 * container helpers treat each iterator as two 32-bit words: the owning container's first word at
 * offset 0 and a node or element pointer at offset 4. Misuse, such as mixing containers or going
 * out of range, is reported through _invalid_parameter_noinfo. Pointers are narrowed to int
 * throughout, so every layout here assumes 32-bit addresses.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
  /// <summary>
  /// Treats the 12 bytes at offset 12 of the property block as a Quantity_Color and fills the
  /// caller's three doubles through three separate accessor calls, so r, g and b must all point to
  /// writable storage.
  /// </summary>
  internal static unsafe void GetGroupedShapePropsColor(AIS_GroupedShapeProps* props, double* r, double* g, double* b) {
    AIS_GroupedShapeProps* color = (AIS_GroupedShapeProps*)((nint)props + 12);
    *r = bihw((Quantity_Color*)color);
    *g = bihv((Quantity_Color*)color);
    *b = bihu((Quantity_Color*)color);
  }
  /// <summary>
  /// Stores into the slot at offset 56. GetGroupedPropsPrimaryValue reads this slot, and
  /// GetGroupedPropsEffectiveValue falls back to it whenever the flag byte at 64 is zero.
  /// </summary>
  internal static unsafe void SetGroupedPropsPrimaryValue(AIS_GroupedShapeProps* props, double* t) {
    *(double*)((nint)props + 56) = *t;
  }
  /// <summary>
  /// Stores into the slot at offset 40. GetGroupedPropsEffectiveValue returns this slot only while
  /// the flag byte at 64 is non-zero, and this setter does not touch that flag, so writing here
  /// alone does not make the value take effect.
  /// </summary>
  internal static unsafe void SetGroupedPropsOverrideValue(AIS_GroupedShapeProps* props, double* t) {
    *(double*)((nint)props + 40) = *t;
  }
  /// <summary>
  /// Stores into the slot at offset 48, which only GetGroupedPropsSecondaryValue reads back; the
  /// effective-value choice never looks at it.
  /// </summary>
  internal static unsafe void SetGroupedPropsSecondaryValue(AIS_GroupedShapeProps* props, double* t) {
    *(double*)((nint)props + 48) = *t;
  }
  internal static unsafe double GetGroupedPropsPrimaryValue(AIS_GroupedShapeProps* props) {
    return *(double*)((nint)props + 56);
  }
  /// <summary>
  /// The flag byte at offset 64 selects between the override slot and the primary slot. For
  /// example, with flag 1, slot 40 = 0.5 and slot 56 = 2.0 the result is 0.5; with flag 0 it is
  /// 2.0.
  /// </summary>
  internal static unsafe double GetGroupedPropsEffectiveValue(AIS_GroupedShapeProps* props) {
    double value;
    if (*(byte*)((nint)props + 64) != 0) {
      value = *(double*)((nint)props + 40);
    } else {
      value = *(double*)((nint)props + 56);
    }
    return value;
  }
  internal static unsafe double GetGroupedPropsSecondaryValue(AIS_GroupedShapeProps* props) {
    return *(double*)((nint)props + 48);
  }
  /// <summary>
  /// The property block is embedded 336 bytes into the shape, so the returned pointer aliases the
  /// shape's own memory and is valid only while the shape is.
  /// </summary>
  internal static unsafe AIS_GroupedShapeProps* GetGroupedShapeProps(AIS_GroupedShape* shape) {
    return (AIS_GroupedShapeProps*)((nint)shape + 336);
  }
  internal static unsafe int GetGroupedShapeValue(OCAS.KOCAISGroupedShape* shape) {
    return *(int*)((nint)shape + 24);
  }
  internal static unsafe AIS_GroupedShapeProps* GetGroupedShapeWrapperProps(OCAS.KOCAISGroupedShape* shape) {
    // Reads a 32-bit object pointer stored at offset 4 of the wrapper and adds 336, the same step
    // as GetGroupedShapeProps on that object. A zero stored pointer yields address 336, not null.
    return (AIS_GroupedShapeProps*)(*(int*)((nint)shape + 4) + 336);
  }
  /// <summary>
  /// The U1 marshalling means aUpdate arrives as a single byte, which is written unchanged at
  /// offset 368.
  /// </summary>
  internal static unsafe void SetTexturedShapeUpdate(AIS_TexturedShape* shape, [MarshalAs(UnmanagedType.U1)] bool aUpdate) {
    *(bool*)((nint)shape + 368) = aUpdate;
  }
  /// <summary>
  /// Each numbered set of Init methods fills its own static fields. They must run before anything
  /// reads those fields, and each set stands alone.
  /// </summary>
  internal static void InitSqrtTwo1() {
    ajwf = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree1() {
    ajvx = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Divides by ajwf, so InitSqrtTwo1 must run first; otherwise this divides by whatever ajwf holds
  /// at that moment.
  /// </summary>
  internal static void InitInverseSqrtTwo1() {
    ajwd = 1d / ajwf;
  }
  /// <summary>
  /// Narrowing to float rounds to the nearest single-precision value, so ajwa can differ from ajwx
  /// in its low digits. ajwx itself must already be set.
  /// </summary>
  internal static void InitFloatA1_33() {
    ajwa = (float)ajwx;
  }
  internal static void InitFloatB1_33() {
    ajvz = (float)ajwv;
  }
  internal static void InitFloatC1_33() {
    ajwz = (float)ajvp;
  }
  internal static void InitFloatD1_33() {
    ajvt = (float)ajwk;
  }
  /// <summary>
  /// Second set, with the same structure and the same ordering rule as the first, on separate
  /// fields.
  /// </summary>
  internal static void InitSqrtTwo2() {
    ajxx = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree2() {
    ajxp = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on ajxx from InitSqrtTwo2 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo2() {
    ajxv = 1d / ajxx;
  }
  internal static void InitFloatA2_33() {
    ajxs = (float)ajyp;
  }
  internal static void InitFloatB2_33() {
    ajxr = (float)ajyn;
  }
  internal static void InitFloatC2_33() {
    ajyr = (float)ajxh;
  }
  internal static void InitFloatD2_33() {
    ajxl = (float)ajyc;
  }
  internal static void InitSqrtTwo3() {
    ajzp = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree3() {
    ajzh = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on ajzp from InitSqrtTwo3 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo3() {
    ajzn = 1d / ajzp;
  }
  internal static void InitFloatA3_33() {
    ajzk = (float)akah;
  }
  internal static void InitFloatB3_33() {
    ajzj = (float)akaf;
  }
  internal static void InitFloatC3_33() {
    akaj = (float)ajyz;
  }
  internal static void InitFloatD3_33() {
    ajzd = (float)ajzu;
  }
  internal static void InitSqrtTwo4() {
    akbh = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree4() {
    akaz = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on akbh from InitSqrtTwo4 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo4() {
    akbf = 1d / akbh;
  }
  internal static void InitFloatA4_33() {
    akbc = (float)akbz;
  }
  internal static void InitFloatB4_33() {
    akbb = (float)akbx;
  }
  internal static void InitFloatC4_33() {
    akcb = (float)akar;
  }
  internal static void InitFloatD4_33() {
    akav = (float)akbm;
  }
  internal static void InitSqrtTwo5() {
    akcy = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree5() {
    akcq = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on akcy from InitSqrtTwo5 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo5() {
    akcw = 1d / akcy;
  }
  internal static void InitFloatA5() {
    akct = (float)akdq;
  }
  internal static void InitFloatB5() {
    akcs = (float)akdo;
  }
  internal static void InitFloatC5() {
    akds = (float)akci;
  }
  internal static void InitFloatD5() {
    akcm = (float)akdd;
  }
  internal static void InitSqrtTwo6() {
    akep = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree6() {
    akeh = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on akep from InitSqrtTwo6 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo6() {
    aken = 1d / akep;
  }
  internal static void InitFloatA6() {
    akek = (float)akfh;
  }
  internal static void InitFloatB6() {
    akej = (float)akff;
  }
  internal static void InitFloatC6() {
    akfj = (float)akdz;
  }
  internal static void InitFloatD6() {
    aked = (float)akeu;
  }
  internal static void InitSqrtTwo7() {
    akge = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree7() {
    akfw = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on akge from InitSqrtTwo7 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo7() {
    akgc = 1d / akge;
  }
  internal static void InitFloatA7() {
    akfz = (float)akgu;
  }
  internal static void InitFloatB7() {
    akfy = (float)akgs;
  }
  internal static void InitFloatC7() {
    akgw = (float)akfr;
  }
  internal static void InitFloatD7() {
    akfu = (float)akgj;
  }
  internal static void InitSqrtTwo8() {
    akhq = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree8() {
    akhi = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on akhq from InitSqrtTwo8 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo8() {
    akho = 1d / akhq;
  }
  internal static void InitFloatA8() {
    akhl = (float)akig;
  }
  internal static void InitFloatB8() {
    akhk = (float)akie;
  }
  internal static void InitFloatC8() {
    akii = (float)akhd;
  }
  internal static void InitFloatD8() {
    akhg = (float)akhv;
  }
  internal static void InitSqrtTwo9() {
    akjs = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree9() {
    akjh = System.Math.Sqrt(3d);
  }
  /// <summary>
  /// Depends on akjs from InitSqrtTwo9 having been set earlier.
  /// </summary>
  internal static void InitInverseSqrtTwo9() {
    akjp = 1d / akjs;
  }
  internal static void InitFloatA9() {
    akjl = (float)akla;
  }
  internal static void InitFloatB9() {
    akjj = (float)akkr;
  }
  internal static void InitFloatC9() {
    akld = (float)akiv;
  }
  internal static void InitFloatD9() {
    akja = (float)akjy;
  }
  /// <summary>
  /// Placement form of new: it allocates nothing, ignores size and hands back the caller's buffer,
  /// so object lifetime and memory stay with whoever supplied _Where.
  /// </summary>
  internal static unsafe void* @new(uint size, void* _Where) {
    return _Where;
  }
  /// <summary>
  /// Counterpart to placement new. It frees nothing because the storage was never allocated here;
  /// ConstructEntry and ConstructEntryAt call it when construction fails.
  /// </summary>
  internal static unsafe void delete(void* pointer, void* place) {
  }
  /// <summary>
  /// The first word of the aux object holds the container pointer.
  /// </summary>
  internal static unsafe std._Container_base_aux* GetAuxContainer(std._Aux_cont* aux) {
    return (std._Container_base_aux*)(*(int*)aux);
  }
  /// <summary>
  /// A zero first word marks an iterator with no container; IteratorBaseAuxHasContainer tests for
  /// exactly this.
  /// </summary>
  internal static unsafe std._Iterator_base_aux* InitIteratorBaseAux(std._Iterator_base_aux* iterator) {
    *(int*)iterator = 0;
    return iterator;
  }
  /// <summary>
  /// Copies the container's first word rather than the container's address.
  /// </summary>
  internal static unsafe void AdoptIteratorContainer(std._Iterator_base_aux* iterator, std._Container_base_aux* _Pcont) {
    *(int*)iterator = *(int*)_Pcont;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorBaseAuxEquals(std._Iterator_base_aux* iterator, std._Iterator_base_aux* _Other) {
    // Compares only the first word, so any two iterators attached to the same container compare
    // equal.
    return *(int*)iterator == *(int*)_Other;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorBaseAuxHasContainer(std._Iterator_base_aux* iterator) {
    return *(int*)iterator != 0;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OrientItemIsSet(OCAS.KOCOrientItem* item) {
    // A value of -1 at offset 8 marks the item as unset; any other value, including 0, counts as
    // set.
    return *(long*)((nint)item + 8) != -1L;
  }
  internal static unsafe OCAS.KOCOrientIterator* GetOrientIterator(OCAS.KOCOriTbl* table, OCAS.KOCOrientIterator* iterator) {
    // biig fills the caller-provided iterator from the table, and the same pointer is returned so
    // the call can be chained.
    biig(iterator, table);
    return iterator;
  }
  internal static unsafe void ReleaseOrientMap(OCAS.KOCOriTbl* table) {
    // The shape-to-integer map sits embedded at offset 4 of the table, and biij receives its
    // address.
    biij((TopTools_DataMapOfShapeInteger*)((nint)table + 4));
  }
  internal static unsafe Quantity_Color* GetGroupColor(OCAS.KOCGroup* group) {
    return (Quantity_Color*)((nint)group + 52);
  }
  /// <summary>
  /// Allocates 128 bytes and copy-constructs the group into them through beji. If beji throws,
  /// constructed stays false and the finally block frees the raw block. If allocation returns null,
  /// null is returned and beji is never called.
  /// </summary>
  internal static unsafe OCAS.KOCGroup* CloneCompositeGroup(OCAS.KOCCompositeGroup* group) {
    OCAS.KOCCompositeGroup* memory = (OCAS.KOCCompositeGroup*)@new(128u);
    bool constructed = false;
    OCAS.KOCCompositeGroup* copy;
    try {
      if (memory != null) {
        copy = beji(memory, group);
      } else {
        copy = null;
      }
      constructed = true;
    } finally {
      if (!constructed) {
        delete((void*)memory);
      }
    }
    // Returned as the base group pointer type; the caller owns the new object.
    return (OCAS.KOCGroup*)copy;
  }
  internal static unsafe TopoDS_Shape* GetCompositeGroupShape(OCAS.KOCCompositeGroup* group) {
    return (TopoDS_Shape*)((nint)group + 108);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompositeGroupIsEmpty(OCAS.KOCCompositeGroup* group) {
    // Reads a count at offset 120; zero or any negative value is reported as empty.
    return *(int*)((nint)group + 120) < 1;
  }
  internal static unsafe OCAS.KOCHashTable* GetDocHashTable(OCAS.KOCXDEDoc* doc) {
    // The int at offset 48 is reinterpreted as the address of the document's hash table.
    return (OCAS.KOCHashTable*)(*(int*)((nint)doc + 48));
  }
  internal static unsafe void DestroyShapeEntry(std.dvc* entry) {
    // A shape entry holds an 8-byte key followed by a TopoDS_Shape at offset 8. Only the shape
    // needs destroying, so aura is called on it and the key is left alone.
    aura((TopoDS_Shape*)((nint)entry + 8));
  }
  /// <summary>
  /// The map's list is embedded at offset 8, so this repeats ListBegin on that list: the node
  /// pointer at list offset 20 (map offset 28) becomes the position, and the list's first word
  /// becomes the container.
  /// </summary>
  internal static unsafe std.duv.duy* HashMapBegin(stdext.dvd* map, std.duv.duy* result) {
    *(int*)((nint)result + 4) = *(int*)((nint)map + 8 + 20);
    *(int*)result = *(int*)((nint)map + 8);
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ListConstIteratorEquals(std.duv.duw* iterator, std.duv.duw* _Right) {
    // A checked comparison: the left iterator must have a container and both iterators must share
    // it, or _invalid_parameter_noinfo is called. Only then are the node words at offset 4
    // compared.
    int container = *(int*)iterator;
    if (container == 0 || container != *(int*)_Right) {
      _invalid_parameter_noinfo();
    }
    return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
  }
  /// <summary>
  /// The key is copied by value, and the shape is copy-constructed in place by auqz at offset 8.
  /// </summary>
  internal static unsafe std.dvc* ConstructShapeEntry(std.dvc* entry, long* _Val1, TopoDS_Shape* _Val2) {
    *(long*)entry = *_Val1;
    auqz((TopoDS_Shape*)((nint)entry + 8), _Val2);
    return entry;
  }
  /// <summary>
  /// Builds an iterator from a stored position: the node word comes from the position, and the
  /// container word comes from the map's embedded list.
  /// </summary>
  internal static unsafe std.duv.duy* HashMapIteratorAt(stdext.dvd* map, std.duv.duy* result, stdext.dvd._List_position* _Pos) {
    std.duv* list = (std.duv*)((nint)map + 8);
    *(int*)result = 0;
    *(int*)((nint)result + 4) = *(int*)((nint)_Pos + 4);
    if (list == null) {
      _invalid_parameter_noinfo();
    }
    *(int*)result = *(int*)list;
    return result;
  }
  internal static unsafe long* GetEntryKey(std.dvc* _Val) {
    // The key is at offset 0, so the entry address doubles as the key address.
    return (long*)_Val;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HashCompareLess(stdext.dve* compare, long* _Keyval1, long* _Keyval2) {
    // Plain signed less-than on the 64-bit keys; the compare object is not read.
    return *_Keyval1 < *_Keyval2;
  }
  /// <summary>
  /// Takes the node pointer stored at offset 20 of the list as the first position and the list's
  /// first word as the container.
  /// </summary>
  internal static unsafe std.duv.duy* ListBegin(std.duv* list, std.duv.duy* result) {
    *(int*)((nint)result + 4) = *(int*)((nint)list + 20);
    *(int*)result = *(int*)list;
    return result;
  }
  internal static unsafe stdext.dvd._List_position* VectorAt(std.dvn* vector, uint _Pos) {
    // Size is (last - first) >> 3 because each position is 8 bytes. For example, first 0x1000 and
    // last 0x1018 give 24 >> 3 = 3, so any _Pos of 3 or more reaches _invalid_parameter_noinfo.
    if (_Pos >= (uint)(*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12) >> 3)) {
      _invalid_parameter_noinfo();
    }
    // Element address is first + 8 * _Pos; with the example above, _Pos 2 gives 0x1010.
    return (stdext.dvd._List_position*)((int)(_Pos * 8u) + *(int*)((nint)vector + 12));
  }
  /// <summary>
  /// Zeroes both words, giving an iterator with no container and no node. The checked comparisons
  /// send such an iterator to _invalid_parameter_noinfo.
  /// </summary>
  internal static unsafe std.duv.duy* InitListIterator(std.duv.duy* iterator) {
    *(int*)iterator = 0;
    *(int*)((nint)iterator + 4) = 0;
    return iterator;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool PositionNotEqual(stdext.dvd._List_position* position, std.duv.duw* _Right) {
    // Compares only node words, without the container check that ListConstIteratorEquals performs.
    return *(int*)((nint)position + 4) != *(int*)((nint)_Right + 4);
  }
  internal static unsafe uint HashMapBucketCount(stdext.dvd* map) {
    return (uint)(*(int*)((nint)map + 64));
  }
  internal static unsafe float HashMapLoadFactor(stdext.dvd* map) {
    // Element count (offset 32) divided by bucket count (offset 64), both read as unsigned. For
    // example, 6 / 8 gives 0.75. A bucket count of zero gives infinity, or NaN when the count is
    // also zero, instead of an exception.
    return (float)((double)(float)(double)(uint)(*(int*)((nint)map + 32)) / (double)(float)(double)(uint)(*(int*)((nint)map + 64)));
  }
  internal static unsafe float HashMapMaxLoadFactor(stdext.dvd* map) {
    return *(float*)((nint)map + 68);
  }
  internal static unsafe std.dvf* AssignEntryAllocator(std.dvf* allocator, std.dvf* other) {
    // The allocator carries no state, so assignment copies nothing and returns the left side.
    return allocator;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool KeyLess(std.dvv* compare, long* _Left, long* _Right) {
    return *_Left < *_Right;
  }
  internal static unsafe std.dvc* GetNodeValue(std.dvu._Node* _Pnode) {
    // Each node starts with two link words, next at 0 and previous at 4, so the stored entry
    // begins at offset 8.
    return (std.dvc*)((nint)_Pnode + 8);
  }
  internal static unsafe uint VectorSize(std.dvn* vector) {
    // Uses the same byte-difference-over-8 formula as the bounds check in VectorAt.
    return (uint)(*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12) >> 3);
  }
  internal static unsafe uint VectorMaxSize(std.dvn* vector) {
    return 536870911u;
  }
  internal static unsafe void VectorAssign(std.dvn* vector, uint _Count, stdext.dvd._List_position* _Val) {
    belx(vector, _Count, _Val);
  }
  internal static unsafe std.dvo* AssignPositionAllocator(std.dvo* allocator, std.dvo* other) {
    return allocator;
  }
  /// <summary>
  /// The node is stored first; a null _Plist is reported to _invalid_parameter_noinfo before the
  /// container word is copied from it.
  /// </summary>
  internal static unsafe std.duv.duy* InitListIterator(std.duv.duy* iterator, std.dvu._Node* _Pnode, std.duv* _Plist) {
    *(int*)iterator = 0;
    *(int*)((nint)iterator + 4) = (int)_Pnode;
    if (_Plist == null) {
      _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
  }
  internal static unsafe std.duv.duy* InitListIteratorDefault(std.duv.duy* iterator) {
    // Default construction is delegated to bemd on the iterator reinterpreted as the const
    // iterator type.
    bemd((std.duv.duw*)iterator);
    return iterator;
  }
  internal static unsafe std.duv.duw* InitListConstIterator(std.duv.duw* iterator) {
    *(int*)iterator = 0;
    *(int*)((nint)iterator + 4) = 0;
    return iterator;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ListConstIteratorNotEqual(std.duv.duw* iterator, std.duv.duw* _Right) {
    // The container checks match ListConstIteratorEquals; only the final comparison is inverted.
    int container = *(int*)iterator;
    if (container == 0 || container != *(int*)_Right) {
      _invalid_parameter_noinfo();
    }
    return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
  }
  /// <summary>
  /// The position's node word at offset 4 becomes the iterator's node, and the container word comes
  /// from _List.
  /// </summary>
  internal static unsafe std.duv.duy* PositionToIterator(stdext.dvd._List_position* position, std.duv.duy* result, std.duv* _List) {
    *(int*)result = 0;
    *(int*)((nint)result + 4) = *(int*)((nint)position + 4);
    if (_List == null) {
      _invalid_parameter_noinfo();
    }
    *(int*)result = *(int*)_List;
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool PositionEquals(stdext.dvd._List_position* position, std.duv.duw* _Right) {
    return *(int*)((nint)position + 4) == *(int*)((nint)_Right + 4);
  }
  internal static unsafe std.dvy* InitAllocatorProxyA(std.dvy* proxy) {
    *(int*)proxy = 0;
    return proxy;
  }
  internal static unsafe std.dvz* InitAllocatorProxyB(std.dvz* proxy) {
    *(int*)proxy = 0;
    return proxy;
  }
  internal static unsafe uint HashMapSize(stdext.dvd* map) {
    // The same element count that HashMapLoadFactor divides.
    return (uint)(*(int*)((nint)map + 32));
  }
  internal static unsafe std.dvu._Node** NextNode(std.dvu._Node* _Pnode) {
    // Returns the address of the next link rather than its value, so callers can write through it.
    return (std.dvu._Node**)_Pnode;
  }
  internal static unsafe std.dvu._Node** PrevNode(std.dvu._Node* _Pnode) {
    return (std.dvu._Node**)((nint)_Pnode + 4);
  }
  internal static unsafe void DeallocateNode(std.dwb* allocator, std.dvu._Node* _Ptr, uint count) {
    // count is ignored; the single node's memory is released with delete.
    delete((void*)_Ptr);
  }
  internal static unsafe void DestroyNodeValue(std.dwb* allocator, std.dvu._Node* _Ptr) {
    // Destroys only the shape inside the node; the node's memory stays allocated until
    // DeallocateNode.
    std.dvc* entry = (std.dvc*)((nint)_Ptr + 8);
    aura((TopoDS_Shape*)((nint)entry + 8));
  }
  internal static unsafe void ConstructNodePointer(std.dwc* allocator, std.dvu._Node** _Ptr, std.dvu._Node** _Val) {
    // A null target is skipped; otherwise the 32-bit node pointer is copied into place.
    if (_Ptr != null) {
      *(int*)_Ptr = *(int*)_Val;
    }
  }
  /// <summary>
  /// Node pointers need no destruction, so the destroy helpers for pointers and positions do
  /// nothing.
  /// </summary>
  internal static unsafe void DestroyNodePointer(std.dwc* allocator, std.dvu._Node** _Ptr) {
  }
  internal static unsafe void DestroyPositions(std.dvn* vector, stdext.dvd._List_position* _First, stdext.dvd._List_position* _Last) {
  }
  internal static unsafe void DeallocatePositions(std.dvo* allocator, stdext.dvd._List_position* _Ptr, uint count) {
    delete((void*)_Ptr);
  }
  internal static unsafe uint PositionAllocatorMaxSize(std.dvo* allocator) {
    return 536870911u;
  }
  internal static unsafe std.duv.duw* InitListConstIterator(std.duv.duw* iterator, std.dvu._Node* _Pnode, std.duv* _Plist) {
    *(int*)iterator = 0;
    *(int*)((nint)iterator + 4) = (int)_Pnode;
    if (_Plist == null) {
      _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
  }
  internal static unsafe std.dvu._Node* GetConstIteratorNode(std.duv.duw* iterator) {
    return (std.dvu._Node*)(*(int*)((nint)iterator + 4));
  }
  internal static unsafe std.duv.duz* InitUncheckedIterator(std.duv.duz* iterator, std.dvu._Node* _Pnode, std.duv* _Plist) {
    *(int*)((nint)iterator + 4) = (int)_Pnode;
    *(int*)iterator = *(int*)_Plist;
    return iterator;
  }
  internal static unsafe std.dvu._Node* GetUncheckedConstIteratorNode(std.duv.dux* iterator) {
    return (std.dvu._Node*)(*(int*)((nint)iterator + 4));
  }
  internal static unsafe uint ListSize(std.duv* list) {
    // The element count is kept at offset 24 of the list.
    return (uint)(*(int*)((nint)list + 24));
  }
  internal static unsafe std.dwd* VectorBegin(std.dvn* vector, std.dwd* result) {
    // The first element pointer is at offset 12 and the last at 16. The check requires first <=
    // last before the vector's first word and first are written into the result.
    stdext.dvd._List_position* first = (stdext.dvd._List_position*)(*(int*)((nint)vector + 12));
    *(int*)result = 0;
    if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 16)))) {
      _invalid_parameter_noinfo();
    }
    *(int*)result = *(int*)vector;
    *(int*)((nint)result + 4) = (int)first;
    return result;
  }
  internal static unsafe std.dwd* VectorEnd(std.dvn* vector, std.dwd* result) {
    stdext.dvd._List_position* last = (stdext.dvd._List_position*)(*(int*)((nint)vector + 16));
    *(int*)result = 0;
    // The same ordering check as VectorBegin, but the returned position is the last pointer, one
    // past the final element.
    if (!((uint)(*(int*)((nint)vector + 12)) <= (nuint)(nint)last)) {
      _invalid_parameter_noinfo();
    }
    *(int*)result = *(int*)vector;
    *(int*)((nint)result + 4) = (int)last;
    return result;
  }
  internal static unsafe void VectorInsert(std.dvn* vector, std.dva _Where, uint _Count, stdext.dvd._List_position* _Val) {
    // bems performs the insertion of _Count copies of _Val before _Where.
    bems(vector, _Where, _Count, _Val);
  }
  internal static unsafe std.duv.dux* InitUncheckedConstIterator(std.duv.dux* iterator, std.dvu._Node* _Pnode, std.duv* _Plist) {
    *(int*)((nint)iterator + 4) = (int)_Pnode;
    *(int*)iterator = *(int*)_Plist;
    return iterator;
  }
  /// <summary>
  /// Copies the key and then the shape into the slot. If auqz throws, the two-argument delete runs,
  /// and that frees nothing, so the partly built slot stays the caller's to handle.
  /// </summary>
  internal static unsafe void ConstructEntry(std.dvf* allocator, std.dvc* _Ptr, std.dvc* _Val) {
    void* place = (void*)_Ptr;
    bool constructed = false;
    try {
      if (_Ptr != null) {
        *(long*)_Ptr = *(long*)_Val;
        auqz((TopoDS_Shape*)((nint)_Ptr + 8), (TopoDS_Shape*)((nint)_Val + 8));
      }
      constructed = true;
    } finally {
      if (!constructed) {
        delete((void*)_Ptr, place);
      }
    }
  }
  internal static unsafe uint ListMaxSize(std.duv* list) {
    return 178956970u;
  }
  internal static unsafe std.dwd* InitVectorIterator(std.dwd* iterator, stdext.dvd._List_position* _Ptr, std._Container_base_aux* _Pvector) {
    *(int*)iterator = 0;
    // _Ptr must lie within [first, last] of the vector; last itself is allowed as an end position.
    // A null vector or a pointer outside that range is reported.
    if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16)))) {
      _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Pvector;
    *(int*)((nint)iterator + 4) = (int)_Ptr;
    return iterator;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorConstIteratorNotEqual(std.dva* iterator, std.dva* _Right) {
    // A checked comparison in the same style as the list iterators: there must be a shared,
    // non-zero container before the element words are compared.
    int container = *(int*)iterator;
    if (container == 0 || container != *(int*)_Right) {
      _invalid_parameter_noinfo();
    }
    return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
  }
  internal static unsafe uint EntryAllocatorMaxSize(std.dvf* allocator) {
    return 178956970u;
  }
  internal static unsafe uint VectorCapacity(std.dvn* vector) {
    // Capacity is (end of storage at offset 20 - first) >> 3, and 0 when no storage exists. For
    // example, first 0x2000 and end 0x2040 give 64 >> 3 = 8.
    uint first = (uint)(*(int*)((nint)vector + 12));
    int capacity;
    if (first == 0u) {
      capacity = 0;
    } else {
      capacity = *(int*)((nint)vector + 20) - (int)first >> 3;
    }
    return (uint)capacity;
  }
  internal static unsafe std.dva* InitVectorConstIterator(std.dva* iterator, stdext.dvd._List_position* _Ptr, std._Container_base_aux* _Pvector) {
    *(int*)iterator = 0;
    if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16)))) {
      _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Pvector;
    *(int*)((nint)iterator + 4) = (int)_Ptr;
    return iterator;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorConstIteratorEquals(std.dva* iterator, std.dva* _Right) {
    int container = *(int*)iterator;
    if (container == 0 || container != *(int*)_Right) {
      _invalid_parameter_noinfo();
    }
    return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
  }
  internal static unsafe std.dwe* InitAllocatorProxyC(std.dwe* proxy) {
    *(int*)proxy = 0;
    return proxy;
  }
  internal static unsafe std.dwf* InitAllocatorProxyD(std.dwf* proxy) {
    *(int*)proxy = 0;
    return proxy;
  }
  internal static unsafe uint HashKey(long* _Keyval) {
    // Only the low 32 bits of the key are XORed with a fixed constant, so keys that differ only in
    // their upper half hash alike. Key 0 yields the constant itself, and key 1 yields the constant
    // with its lowest bit flipped.
    return (uint)(*_Keyval) ^ 3735928559u;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool EntryAllocatorEquals(std.dvf* allocator, std.dvf* other) {
    // Stateless allocators are interchangeable, so equality is always true.
    return true;
  }
  internal static unsafe void ListInsertRange(std.duv* list, std.duv.duw _Where, std.duv.duw _First, std.duv.duw _Last) {
    // The tag carries no data; it only selects the forward-iterator overload of benv.
    std.forward_iterator_tag category = default(std.forward_iterator_tag);
    benv(list, _Where, _First, _Last, category);
  }
  internal static unsafe void DestroyEntryAt(std.dvu._Node* _Ptr) {
    std.dvc* entry = (std.dvc*)((nint)_Ptr + 8);
    aura((TopoDS_Shape*)((nint)entry + 8));
  }
  internal static unsafe void ConstructNodePointerAt(std.dvu._Node** _Ptr, std.dvu._Node** _Val) {
    if (_Ptr != null) {
      *(int*)_Ptr = *(int*)_Val;
    }
  }
  internal static unsafe void DestroyNodePointerAt(std.dvu._Node** _Ptr) {
  }
  internal static unsafe void DestroyPositionRange(stdext.dvd._List_position* _First, stdext.dvd._List_position* _Last, std.dvo* _Al) {
  }
  internal static unsafe void ConstructEntryAt(std.dvc* _Ptr, std.dvc* _Val) {
    void* place = (void*)_Ptr;
    bool constructed = false;
    try {
      if (_Ptr != null) {
        *(long*)_Ptr = *(long*)_Val;
        auqz((TopoDS_Shape*)((nint)_Ptr + 8), (TopoDS_Shape*)((nint)_Val + 8));
      }
      constructed = true;
    } finally {
      if (!constructed) {
        delete((void*)_Ptr, place);
      }
    }
  }
  /// <summary>
  /// Always destroys the stored shape. The node's memory is freed only when bit 0 of flags is set,
  /// and the node pointer is returned in both cases.
  /// </summary>
  internal static unsafe void* DeleteNode(std.dvu._Node* node, uint flags) {
    std.dvc* entry = (std.dvc*)((nint)node + 8);
    aura((TopoDS_Shape*)((nint)entry + 8));
    if ((flags & 1u) != 0u) {
      delete((void*)node);
    }
    return (void*)node;
  }
  /// <summary>
  /// Same layout as the key-and-shape overload above, but both parts come from an existing entry.
  /// </summary>
  internal static unsafe std.dvc* ConstructShapeEntry(std.dvc* entry, std.dvc* source) {
    *(long*)entry = *(long*)source;
    auqz((TopoDS_Shape*)((nint)entry + 8), (TopoDS_Shape*)((nint)source + 8));
    return entry;
  }
  internal static unsafe void DestroyNode(std.dvu._Node* node) {
    std.dvc* entry = (std.dvc*)((nint)node + 8);
    aura((TopoDS_Shape*)((nint)entry + 8));
  }
  internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* category, std.duv.duw* iterator) {
    // Iterator tags are empty types, so these helpers return a tag and carry no information beyond
    // its type.
    return category;
  }
  internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(stdext.dvd._List_position** first, stdext.dvd._List_position** last) {
    return default(std._Nonscalar_ptr_iterator_tag);
  }
  internal static unsafe void DestroyPositionRange(stdext.dvd._List_position* _First, stdext.dvd._List_position* _Last, std.dvo* _Al, std._Nonscalar_ptr_iterator_tag category) {
  }
  internal static unsafe stdext.dvd._List_position* UncheckedPosition(stdext.dvd._List_position** _It) {
    // Reads the 32-bit pointer held in the iterator slot directly, without any checking.
    return (stdext.dvd._List_position*)(*(int*)_It);
  }
  internal static unsafe std.random_access_iterator_tag* GetRandomAccessCategory(std.random_access_iterator_tag* category, stdext.dvd._List_position** first, stdext.dvd._List_position** last) {
    return category;
  }
  internal static unsafe std._Undefined_move_tag GetMoveCategory(stdext.dvd._List_position** iterator) {
    return default(std._Undefined_move_tag);
  }
  internal static unsafe void DestroyPosition(std.dvo* allocator, stdext.dvd._List_position* _Ptr) {
  }
  internal static unsafe stdext.dvd._List_position* UncheckedPosition(stdext.dvd._List_position** _It, std._Unchanged_checked_iterator_base_type_tag category) {
    return (stdext.dvd._List_position*)(*(int*)_It);
  }
  internal static unsafe void DestroyPositionAt(stdext.dvd._List_position* _Ptr) {
  }
  /// <summary>
  /// Tenth set; same ordering rule: akne must be set before InitInverseSqrtTwo10 runs.
  /// </summary>
  internal static void InitSqrtTwo10() {
    akne = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree10() {
    akmw = System.Math.Sqrt(3d);
  }
  internal static void InitInverseSqrtTwo10() {
    aknc = 1d / akne;
  }
  internal static void InitFloatA10() {
    akmz = (float)aknw;
  }
  internal static void InitFloatB10() {
    akmy = (float)aknu;
  }
  internal static void InitFloatC10() {
    akny = (float)akmo;
  }
  internal static void InitFloatD10() {
    akms = (float)aknj;
  }
  internal static unsafe double GetColorItemValue(OCAS.KOCColorItem* item) {
    // Reads the item's double value at offset 8.
    return *(double*)((nint)item + 8);
  }
  internal static unsafe void GetColorItemFirstRgb(OCAS.KOCColorItem* item, double* r, double* g, double* b) {
    // The two colors are embedded 12 bytes apart, the first at offset 24 and the second at 36;
    // bicy splits each into r, g and b.
    bicy((Quantity_Color*)((nint)item + 24), r, g, b);
  }
  internal static unsafe void GetColorItemSecondRgb(OCAS.KOCColorItem* item, double* r, double* g, double* b) {
    bicy((Quantity_Color*)((nint)item + 36), r, g, b);
  }
  internal static unsafe OCAS.KOCColorItem* GetColorItem(OCAS.KOCColorTable* table, uint i) {
    // Indexing is 1-based over 56-byte items starting at the array pointer stored at offset 16.
    // For example, i = 1 gives the base address and i = 3 gives base + 112. There is no bounds
    // check, so i = 0 lands 56 bytes before the array.
    return (OCAS.KOCColorItem*)(*(int*)((nint)table + 16) + (int)(i * 56u) - 56);
  }
  internal static unsafe OCAS.KOCColorItem* GetColorItemFromTable(acn* table, uint i) {
    // Same address arithmetic as GetColorItem, applied to a table of type acn.
    return (OCAS.KOCColorItem*)(*(int*)((nint)table + 16) + (int)(i * 56u) - 56);
  }
  /// <summary>
  /// Eleventh set; akow must be set before InitInverseSqrtTwo11 divides by it.
  /// </summary>
  internal static void InitSqrtTwo11() {
    akow = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree11() {
    akoo = System.Math.Sqrt(3d);
  }
  internal static void InitInverseSqrtTwo11() {
    akou = 1d / akow;
  }
  internal static void InitFloatA11() {
    akor = (float)akpo;
  }
  internal static void InitFloatB11() {
    akoq = (float)akpm;
  }
  internal static void InitFloatC11() {
    akpq = (float)akog;
  }
  internal static void InitFloatD11() {
    akok = (float)akpb;
  }
  /// <summary>
  /// Twelfth set; akqu must be set before InitInverseSqrtTwo12 divides by it.
  /// </summary>
  internal static void InitSqrtTwo12() {
    akqu = System.Math.Sqrt(2d);
  }
  internal static void InitSqrtThree12() {
    akqj = System.Math.Sqrt(3d);
  }
  internal static void InitInverseSqrtTwo12() {
    akqq = 1d / akqu;
  }
  internal static void InitFloatA12() {
    akqn = (float)aksk;
  }
  internal static void InitFloatB12() {
    akql = (float)aksg;
  }
  internal static void InitFloatC12() {
    aksm = (float)akpy;
  }
  internal static void InitFloatD12() {
    akqd = (float)akra;
  }
  /// <summary>
  /// Compares the Euclidean distance between the x, y and z doubles (offsets 0, 8, 16) with the
  /// tolerance, inclusively. For example, (0,0,0) against (3,4,0) is 5, so a tolerance of 5 returns
  /// 1 and 4.9 returns 0.
  /// </summary>
  internal static unsafe uint PointIsEqual(gp_Pnt* point, gp_Pnt* Other, double LinearTolerance) {
    double delta = *(double*)point - *(double*)Other;
    double sum = delta * delta + 0d;
    delta = *(double*)((nint)point + 8) - *(double*)((nint)Other + 8);
    sum = delta * delta + sum;
    delta = *(double*)((nint)point + 16) - *(double*)((nint)Other + 16);
    return System.Math.Sqrt(delta * delta + sum) <= LinearTolerance ? 1u : 0u;
  }
  /// <summary>
  /// The same squared-difference sum as PointIsEqual, returned as the distance without any
  /// tolerance test.
  /// </summary>
  internal static unsafe double PointDistance(gp_Pnt* point, gp_Pnt* Other) {
    double delta = *(double*)point - *(double*)Other;
    double sum = delta * delta + 0d;
    delta = *(double*)((nint)point + 8) - *(double*)((nint)Other + 8);
    sum = delta * delta + sum;
    delta = *(double*)((nint)point + 16) - *(double*)((nint)Other + 16);
    return System.Math.Sqrt(delta * delta + sum);
  }
  internal static unsafe uint GetShapeKind(TopoDS_Shape* shape) {
    // Passes the shape's first 32-bit word to bibc and returns its result unchanged.
    return bibc(*(int*)shape);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CurveIsKindOne(KSysBaseCurve* curve) {
    // True only when the int at offset 8 is exactly 1.
    return *(int*)((nint)curve + 8) == 1;
  }
}
