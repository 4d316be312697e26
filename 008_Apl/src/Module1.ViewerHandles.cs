/*
 * Pointer-level helpers over native object layouts: handle copies and defaults, shape and sequence
 * wrappers, fixed-offset field accessors, descriptor arithmetic and value comparisons. A handle is
 * treated as a struct whose pointer-sized field at offset 0 holds the object pointer. The default
 * overloads write the constant 0xFEFD0000 there, and the item overloads write the item, or that
 * constant when the item is null. avlv tests a shape's first field against the same constant. Most
 * copy overloads store the source pointer and then call bgwo on the destination, while
 * single-argument handle methods pass the handle to bgwp, and the getters and setters must agree
 * on the byte offsets they share.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Returns the pointer held in the handle's first field with no check, so a handle holding
    /// 0xFEFD0000 yields that constant as a pointer, not null.
    /// </summary>
    internal static unsafe Standard_Transient* avlt(Handle_Standard_Transient* self)
    {
        return (Standard_Transient*)(*(Standard_Transient**)((nint)self + 0));
    }
    /// <summary>
    /// Default state of an MMgt_TShared handle: writes 0xFEFD0000 at offset 0 and, unlike the item
    /// overload, does not call bgwo.
    /// </summary>
    internal static unsafe Handle_MMgt_TShared* auqk(Handle_MMgt_TShared* self)
    {
        *(Standard_Transient**)((nint)self + 0) = (Standard_Transient*)0xFEFD0000u;
        return self;
    }
    internal static unsafe Handle_MMgt_TShared* auqk(Handle_MMgt_TShared* self, MMgt_TShared* anItem)
    {
        Standard_Transient* transient;
        // A null anItem is stored as 0xFEFD0000, so the field ends up the same as after the
        // default overload; a non-null item is stored as its own address.
        if (anItem != null)
        {
            transient = (Standard_Transient*)anItem;
        }
        else
        {
            transient = (Standard_Transient*)0xFEFD0000u;
        }
        *(Standard_Transient**)((nint)self + 0) = transient;
        // bgwo is given the handle only after the field has been written, so it runs on the final
        // stored value, including the constant.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe uint avlv(TopoDS_Shape* self)
    {
        // Returns 1 only when the first field equals 0xFEFD0000; a field holding an actual zero
        // pointer compares unequal and gives 0.
        return (uint)((*(Standard_Transient**)((nint)self + 0) == (Standard_Transient*)0xFEFD0000u) ? 1 : 0);
    }
    internal static unsafe void avlw(TopTools_SequenceOfShape* self)
    {
        bhat(self);
    }
    internal static unsafe TopTools_SequenceOfShape* avlx(TopTools_SequenceOfShape* self)
    {
        // Runs bhas on the sequence viewed as its TCollection_BaseSequence at the same address,
        // then returns self so the call can be chained.
        bhas((TCollection_BaseSequence*)self);
        return self;
    }
    internal static unsafe Handle_NCollection_BaseAllocator* autf(Handle_NCollection_BaseAllocator* self)
    {
        *(Standard_Transient**)((nint)self + 0) = (Standard_Transient*)0xFEFD0000u;
        return self;
    }
    internal static unsafe Handle_NCollection_BaseAllocator* autf(Handle_NCollection_BaseAllocator* self, NCollection_BaseAllocator* anItem)
    {
        // Same null substitution as the MMgt_TShared item overload: with anItem null, offset 0
        // holds 0xFEFD0000 before bgwo is called.
        Standard_Transient* transient;
        if (anItem != null)
        {
            transient = (Standard_Transient*)anItem;
        }
        else
        {
            transient = (Standard_Transient*)0xFEFD0000u;
        }
        *(Standard_Transient**)((nint)self + 0) = transient;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_NCollection_BaseAllocator* avly(Handle_NCollection_BaseAllocator* self, Handle_NCollection_BaseAllocator* aHandle)
    {
        // Reads the raw pointer from aHandle's offset 0 and passes it to bgwn, so a source holding
        // 0xFEFD0000 passes that constant through unchanged.
        bgwn((Handle_Standard_Transient*)self, *(Standard_Transient**)((nint)aHandle + 0));
        return self;
    }
    internal static unsafe Handle_NCollection_BaseAllocator* avly(Handle_NCollection_BaseAllocator* self, NCollection_BaseAllocator* anItem)
    {
        // anItem goes to bgwn exactly as given; the null-to-0xFEFD0000 substitution done by autf
        // is not applied on this path.
        bgwn((Handle_Standard_Transient*)self, (Standard_Transient*)anItem);
        return self;
    }
    internal static unsafe OCAS.KTopoDSShape* auwd(OCAS.KTopoDSShape* self)
    {
        // The KTopoDSShape is used as a TopoDS_Shape at the same address with no offset
        // adjustment, initialized through auqz, and returned for chaining.
        auqz((TopoDS_Shape*)self);
        return self;
    }
    internal static unsafe void avlz(OCAS.KTopoDSShape* self)
    {
        // Hands the same TopoDS_Shape view that auwd initializes to aura.
        aura((TopoDS_Shape*)self);
    }
    internal static unsafe TopoDS_Shape* avma(OCAS.KTopoDSShape* self)
    {
        // avma and avmb are identical reinterpret casts; the result aliases self, so writes
        // through it change the KTopoDSShape itself.
        return (TopoDS_Shape*)self;
    }
    internal static unsafe TopoDS_Shape* avmb(OCAS.KTopoDSShape* self)
    {
        return (TopoDS_Shape*)self;
    }
    internal static unsafe Quantity_Color* avmc(Quantity_Color* self, Quantity_Color* Other)
    {
        // Returns whatever bhar returns rather than self, so chaining depends on bhar's result.
        return bhar(self, Other);
    }
    internal static unsafe void avmd(TopoDS_Compound* self)
    {
        // Uses the same aura routine as avlz, with the compound passed as its TopoDS_Shape view at
        // the same address.
        aura((TopoDS_Shape*)self);
    }
    internal static unsafe bool avmg(OCAS.KOCXDEDoc* self, KString* fna)
    {
        // Forwards to the three-argument avmg with false as the last argument.
        return avmg(self, fna, false);
    }
    internal static unsafe bool avmh(OCAS.KOCXDEDoc* self)
    {
        // Reads one byte at offset 112 and treats any nonzero value as true.
        return *(byte*)((nint)self + 112) != 0;
    }
    internal static uint avmi()
    {
        return (uint)(nuint)22;
    }
    internal static unsafe void avmm(DBs.KQDBUVS* self, DBs.DBsU u)
    {
        // Passes u to bgra with type code 34, the same code avnd returns, so the two must be
        // changed together.
        bgra((DBs.KQDBObj*)self, u, (DBs.TypeId.QDaTy)34);
    }
    internal static unsafe int avmn(DBs.KQDBUVS* self)
    {
        return (int)(nint)0;
    }
    internal static unsafe bool avmo(DBs.KQDBUVS* self, int dsc, KString* s)
    {
        return false;
    }
    internal static unsafe bool avmp(DBs.KQDBUVS* self, int dsc, double* v)
    {
        return false;
    }
    internal static unsafe bool avmq(DBs.KQDBUVS* self, int dsc, KString* s)
    {
        return false;
    }
    internal static unsafe bool avmw(DBs.KQDBUVS* self)
    {
        return *(byte*)((nint)self - 104) != 0;
    }
    internal static unsafe uint avmx(DBs.KQDBUVS* self, uint dscpos)
    {
        return (uint)(nuint)0;
    }
    internal static unsafe uint avmy(DBs.KQDBUVS* self, uint dscpos)
    {
        // Maps a 1-based position to an offset in 8-unit steps: dscpos 1 gives 0, dscpos 3 gives
        // 16. In an unchecked context dscpos 0 wraps around to 4294967288.
        return dscpos * 8U - 8U;
    }
    internal static unsafe uint avmz(DBs.KQDBUVS* self, uint dscpos)
    {
        // First position of a 32-wide, 1-based block: dscpos 1 gives 1, dscpos 2 gives 33.
        // Together with avna this bounds the block, so dscpos 2 covers 33 to 64.
        return (dscpos - 1) * 32U + 1;
    }
    internal static unsafe uint avna(DBs.KQDBUVS* self, uint dscpos)
    {
        // Last position of the block that avmz starts: dscpos 1 gives 32, dscpos 2 gives 64.
        return dscpos * 32U;
    }
    internal static unsafe DBs.TypeId.QDaTy avnd(DBs.KQDBUVS* self)
    {
        // Same type code 34 that avmm passes to bgra.
        return (DBs.TypeId.QDaTy)34;
    }
    internal static unsafe void avnh(DBs.KV7NPt* self, double* x, double* y, double* z)
    {
        double zValue;
        // y and z are read into locals before the first store, and x is read inside that store, so
        // every input is read before self is written, even if the inputs point into self's own
        // fields at 8 to 24.
        double yValue = *y;
        zValue = *z;
        *(double*)((nint)self + 8) = *x;
        *(double*)((nint)self + 16) = yValue;
        *(double*)((nint)self + 24) = zValue;
    }
    internal static unsafe void avni(DBs.KV7NPt* self, double* x, double* y, double* z)
    {
        // Builds the KD3L embedded at offset 40 from the three dereferenced values; this is
        // separate from the coordinates that avnh writes at offsets 8 to 24.
        KD3L_Construct((KD3L*)((nint)self + 40), *x, *y, *z);
    }
    internal static unsafe void avnj(DBs.KV7NPt* self, double r)
    {
        *(double*)((nint)self + 128) = r;
    }
    internal static unsafe void avnk(DBs.KV7NPt* self, uint t)
    {
        // Only codes 0 to 4 are kept; a larger value such as 7 is stored as 0, the same value avnl
        // sets. Because t is unsigned, no negative input can reach this check.
        if (t <= 4)
        {
            *(int*)((nint)self + 164) = (int)t;
        }
        else
        {
            *(int*)((nint)self + 164) = (int)(nint)0;
        }
    }
    internal static unsafe void avnl(DBs.KV7NPt* self)
    {
        *(double*)((nint)self + 120) = 0;
        *(int*)((nint)self + 160) = (int)(nint)1;
        *(double*)((nint)self + 128) = 0;
        *(double*)((nint)self + 136) = 0;
        *(double*)((nint)self + 144) = 0;
        *(double*)((nint)self + 152) = 0;
        *(int*)((nint)self + 164) = (int)(nint)0;
    }
    internal static unsafe void argr(KNStr* self, uint w)
    {
        *(int*)((nint)self + 28) = (int)w;
        *(sbyte*)((nint)self + 32) = 0;
        *(sbyte*)((nint)self + 33) = 0;
        *(sbyte*)((nint)self + 34) = 0;
        *(sbyte*)((nint)self + 35) = 1;
    }
    internal static unsafe void avno(KIStr* self, KStr* source)
    {
        // The steps run in a fixed order on self: avkt first, then avkw and avkv each receive
        // source and self with false, and avku runs last. Self is passed both as KStr and as
        // KString at the same address.
        avkt((KStr*)self);
        avkw(source, (KString*)self, false);
        avkv(source, (KString*)self, false);
        avku((KStr*)self);
    }
    internal static unsafe void avnu(KR8Xpr* self)
    {
    }
    internal static unsafe double avnw(KReal* self)
    {
        // Returns the double at offset 8 that avnx fills.
        return *(double*)((nint)self + 8);
    }
    internal static unsafe KReal* avnx(KReal* self, KStr* text)
    {
        *(double*)((nint)self + 8) = bgzg((KR8Xpr*)self, text);
        return self;
    }
    internal static unsafe void avoa(KReal* self)
    {
    }
    internal static unsafe Handle_Quantity_HArray1OfColor* avob(Handle_Quantity_HArray1OfColor* self, Handle_Quantity_HArray1OfColor* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe bool avoc(OCAS.KOCColorItem* self, OCAS.KOCColorItem* other)
    {
        int result;
        // Equality on the double at offset 8 with an absolute tolerance of 1E-05: 0.5 and 0.500004
        // differ by 4E-06 and compare equal. A NaN on either side makes the difference NaN, so the
        // result is false.
        if (Math.Abs(*(double*)((nint)other + 8) - *(double*)((nint)self + 8)) < 1E-05)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }
    internal static unsafe bool avod(OCAS.KOCColorItem* self, OCAS.KOCColorItem* other)
    {
        int result;
        // Strict less-than on the same field with no tolerance, so it can be true together with
        // avoc: 0.5 against 0.500004 is both equal and less.
        if (*(double*)((nint)self + 8) < *(double*)((nint)other + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }
    internal static unsafe bool avoe(OCAS.KOCColorItem* self, OCAS.KOCColorItem* other)
    {
        int result;
        // Strict greater-than that mirrors avod; with a NaN on either side, avoc, avod and avoe
        // all return false.
        if (*(double*)((nint)self + 8) > *(double*)((nint)other + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }
    internal static unsafe Handle_Aspect_Window* avof(Handle_Aspect_Window* self, Handle_Aspect_Window* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_WNT_Window* avog(Handle_WNT_Window* self, Handle_WNT_Window* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Same copy as avof; the WNT_Window handle is treated with the same single-field layout,
        // so only the cast differs.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avoh(Handle_Aspect_Window* self)
    {
        // Passes the Aspect_Window handle to bgwp; this method neither reads nor writes the
        // handle's field.
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_WNT_WClass* avoi(Handle_WNT_WClass* self, Handle_WNT_WClass* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Window-class handle copy; afterward both handles hold the same pointer, and the object
        // itself is not duplicated here.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_WNT_ImageManager* avoj(Handle_WNT_ImageManager* self, Handle_WNT_ImageManager* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Image-manager handle copy using the same offset-0 layout as the other handles.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_WNT_Image* avok(Handle_WNT_Image* self, Handle_WNT_Image* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Copy for WNT_Image handles; avom later passes such a handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_WNT_Icon* avol(Handle_WNT_Icon* self, Handle_WNT_Icon* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Icon handle copy; only the pointer at offset 0 is transferred.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avom(Handle_WNT_Image* self)
    {
        // bgwp call for WNT_Image handles, matching what avoh does for Aspect_Window handles.
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Aspect_GraphicDevice* avon(Handle_Aspect_GraphicDevice* self, Handle_Aspect_GraphicDevice* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Graphic-device handle copy. avoo repeats it for WNT_GraphicDevice, and avop passes an
        // Aspect_GraphicDevice handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_WNT_GraphicDevice* avoo(Handle_WNT_GraphicDevice* self, Handle_WNT_GraphicDevice* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avop(Handle_Aspect_GraphicDevice* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Viewer_View* avoq(Handle_Viewer_View* self, Handle_Viewer_View* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // View handles: avoq copies a Viewer_View handle and avor a V3d_View handle, while avos
        // and avpr pass the matching handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_V3d_View* avor(Handle_V3d_View* self, Handle_V3d_View* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avos(Handle_Viewer_View* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_TColStd_ListNodeOfListOfTransient* avot(Handle_TColStd_ListNodeOfListOfTransient* self, Handle_TColStd_ListNodeOfListOfTransient* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // List-node handle copy: the node pointer is shared with aHandle and is not duplicated.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Graphic3d_DataStructureManager* avou(Handle_Graphic3d_DataStructureManager* self, Handle_Graphic3d_DataStructureManager* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Copy for data-structure-manager handles; avow passes such a handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Visual3d_View* avov(Handle_Visual3d_View* self, Handle_Visual3d_View* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Visual3d_View handle copy through the same offset-0 transfer as
        // Graphic3d_DataStructureManager.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avow(Handle_Graphic3d_DataStructureManager* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Graphic3d_SequenceNodeOfSequenceOfAddress* avox(Handle_Graphic3d_SequenceNodeOfSequenceOfAddress* self, Handle_Graphic3d_SequenceNodeOfSequenceOfAddress* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Copy for sequence-node handles; the pointer is shared with aHandle.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Graphic3d_TextureRoot* avoy(Handle_Graphic3d_TextureRoot* self, Handle_Graphic3d_TextureRoot* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Texture handles: avoy copies a TextureRoot handle and avoz a TextureEnv handle, while
        // avpa passes a TextureRoot handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Graphic3d_TextureEnv* avoz(Handle_Graphic3d_TextureEnv* self, Handle_Graphic3d_TextureEnv* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avpa(Handle_Graphic3d_TextureRoot* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Visual3d_ClipPlane* avpb(Handle_Visual3d_ClipPlane* self, Handle_Visual3d_ClipPlane* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Clip-plane handle copy; avpd does the same for the set-of-clip-planes handle.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Visual3d_Light* avpc(Handle_Visual3d_Light* self, Handle_Visual3d_Light* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Light handle copy; avpe does the same for the set-of-lights handle.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Visual3d_HSetOfClipPlane* avpd(Handle_Visual3d_HSetOfClipPlane* self, Handle_Visual3d_HSetOfClipPlane* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Visual3d_HSetOfLight* avpe(Handle_Visual3d_HSetOfLight* self, Handle_Visual3d_HSetOfLight* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Graphic3d_Plotter* avpf(Handle_Graphic3d_Plotter* self, Handle_Graphic3d_Plotter* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Plotter handle copy using the shared offset-0 layout.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Aspect_Grid* avpg(Handle_Aspect_Grid* self, Handle_Aspect_Grid* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Grid handle copy. avpu, avpw, avpy and avpz repeat it for the rectangular and circular
        // grid types, and avpv, avpx and avqa pass the base handles to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_V3d_LayerMgr* avph(Handle_V3d_LayerMgr* self, Handle_V3d_LayerMgr* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Layer-manager handle copy; the pointer is shared with aHandle.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Graphic3d_Structure* avpi(Handle_Graphic3d_Structure* self, Handle_Graphic3d_Structure* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Structure handle copy; avqz passes a Graphic3d_Structure handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Graphic3d_Group* avpj(Handle_Graphic3d_Group* self, Handle_Graphic3d_Group* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Group handle copy using the same three steps.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Viewer_Viewer* avpk(Handle_Viewer_Viewer* self, Handle_Viewer_Viewer* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Viewer handles: avpk copies a Viewer_Viewer handle and avpl a V3d_Viewer handle, while
        // avpm passes a Viewer_Viewer handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_V3d_Viewer* avpl(Handle_V3d_Viewer* self, Handle_V3d_Viewer* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avpm(Handle_Viewer_Viewer* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Graphic3d_StructureManager* avpn(Handle_Graphic3d_StructureManager* self, Handle_Graphic3d_StructureManager* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Structure-manager handles: avpn and avpo copy them, and avpp passes a
        // Graphic3d_StructureManager handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Visual3d_ViewManager* avpo(Handle_Visual3d_ViewManager* self, Handle_Visual3d_ViewManager* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avpp(Handle_Graphic3d_StructureManager* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_V3d_OrthographicView* avpq(Handle_V3d_OrthographicView* self, Handle_V3d_OrthographicView* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Orthographic and perspective view handles (avps) are copied the same way as avor's
        // V3d_View handles.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avpr(Handle_V3d_View* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_V3d_PerspectiveView* avps(Handle_V3d_PerspectiveView* self, Handle_V3d_PerspectiveView* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_V3d_Light* avpt(Handle_V3d_Light* self, Handle_V3d_Light* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Light handle copy for the V3d type, separate from the Visual3d light copy in avpc.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Aspect_RectangularGrid* avpu(Handle_Aspect_RectangularGrid* self, Handle_Aspect_RectangularGrid* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avpv(Handle_Aspect_Grid* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_V3d_RectangularGrid* avpw(Handle_V3d_RectangularGrid* self, Handle_V3d_RectangularGrid* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avpx(Handle_Aspect_RectangularGrid* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Aspect_CircularGrid* avpy(Handle_Aspect_CircularGrid* self, Handle_Aspect_CircularGrid* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_V3d_CircularGrid* avpz(Handle_V3d_CircularGrid* self, Handle_V3d_CircularGrid* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avqa(Handle_Aspect_CircularGrid* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Aspect_AspectMarker* avqb(Handle_Aspect_AspectMarker* self, Handle_Aspect_AspectMarker* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Marker-aspect handles: avqb and avqc copy them, and avqd passes an Aspect_AspectMarker
        // handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Graphic3d_AspectMarker3d* avqc(Handle_Graphic3d_AspectMarker3d* self, Handle_Graphic3d_AspectMarker3d* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avqd(Handle_Aspect_AspectMarker* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_V3d_Plane* avqe(Handle_V3d_Plane* self, Handle_V3d_Plane* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Plane handle copy; the pointer is shared, not duplicated.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Aspect_ColorScale* avqf(Handle_Aspect_ColorScale* self, Handle_Aspect_ColorScale* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Color-scale handle copy using the shared layout.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Aspect_Driver* avqg(Handle_Aspect_Driver* self, Handle_Aspect_Driver* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Driver handles: avqg and avqh copy them, and avqi passes an Aspect_Driver handle to
        // bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_PlotMgt_PlotterDriver* avqh(Handle_PlotMgt_PlotterDriver* self, Handle_PlotMgt_PlotterDriver* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avqi(Handle_Aspect_Driver* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_Aspect_PixMap* avqj(Handle_Aspect_PixMap* self, Handle_Aspect_PixMap* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // PixMap handle copy using the same three steps.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avqk(OCAS.KView* self)
    {
        // The KView pointer is used as a KOCView pointer at the same address and passed to bgxm.
        bgxm((OCAS.KOCView*)self);
    }
    internal static unsafe void avqm(KVisuTool* self, KVisuTool* source)
    {
        *(double*)((nint)self + 8) = *(double*)((nint)source + 8);
        *(double*)((nint)self + 16) = *(double*)((nint)source + 16);
        *(double*)((nint)self + 24) = *(double*)((nint)source + 24);
        aqvd((KD3L*)((nint)self + 40), (KD3L*)((nint)source + 40));
        aqvd((KD3L*)((nint)self + 120), (KD3L*)((nint)source + 120));
        *(double*)((nint)self + 200) = *(double*)((nint)source + 200);
        *(double*)((nint)self + 208) = *(double*)((nint)source + 208);
    }
    internal static unsafe void avqp(KVisuTool* self)
    {
        // Passes self to ares as a KTriHedron at the same address.
        ares((KTriHedron*)self);
    }
    internal static unsafe Handle_SelectMgr_Selection* avqq(Handle_SelectMgr_Selection* self, Handle_SelectMgr_Selection* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Selection and selection-manager handle copies (avqq, avqr) use the same three steps.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_SelectMgr_SelectionManager* avqr(Handle_SelectMgr_SelectionManager* self, Handle_SelectMgr_SelectionManager* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_PrsMgr_PresentableObject* avqs(Handle_PrsMgr_PresentableObject* self)
    {
        *(Standard_Transient**)((nint)self + 0) = (Standard_Transient*)0xFEFD0000u;
        return self;
    }
    internal static unsafe Handle_PrsMgr_PresentableObject* avqs(Handle_PrsMgr_PresentableObject* self, Handle_PrsMgr_PresentableObject* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_SelectMgr_SelectableObject* avqt(Handle_SelectMgr_SelectableObject* self)
    {
        *(Standard_Transient**)((nint)self + 0) = (Standard_Transient*)0xFEFD0000u;
        return self;
    }
    internal static unsafe Handle_SelectMgr_SelectableObject* avqt(Handle_SelectMgr_SelectableObject* self, Handle_SelectMgr_SelectableObject* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avqu(Handle_PrsMgr_PresentableObject* self)
    {
        // Passes a presentable-object handle to bgwp, leaving its field untouched in this method.
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_SelectBasics_SensitiveEntity* avqv(Handle_SelectBasics_SensitiveEntity* self, Handle_SelectBasics_SensitiveEntity* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Sensitive-entity handle copy; avqw does the same for the list-node handle of the
        // sensitive list.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_SelectBasics_ListNodeOfListOfSensitive* avqw(Handle_SelectBasics_ListNodeOfListOfSensitive* self, Handle_SelectBasics_ListNodeOfListOfSensitive* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_SelectMgr_SequenceNodeOfSequenceOfSelection* avqx(Handle_SelectMgr_SequenceNodeOfSequenceOfSelection* self, Handle_SelectMgr_SequenceNodeOfSequenceOfSelection* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Selection sequence-node handle copy using the shared offset-0 layout.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_Prs3d_Presentation* avqy(Handle_Prs3d_Presentation* self, Handle_Prs3d_Presentation* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Prs3d_Presentation handle copy; avrf later passes such a handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avqz(Handle_Graphic3d_Structure* self)
    {
        // bgwp call for Graphic3d_Structure handles, the counterpart of the copy in avpi.
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_PrsMgr_SequenceNodeOfPresentations* avra(Handle_PrsMgr_SequenceNodeOfPresentations* self, Handle_PrsMgr_SequenceNodeOfPresentations* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Presentation sequence-node handle copy; the node pointer is shared with aHandle.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_PrsMgr_Presentation* avrb(Handle_PrsMgr_Presentation* self, Handle_PrsMgr_Presentation* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // Presentation handles: avrb and avrc copy them, and avrd passes a PrsMgr_Presentation
        // handle to bgwp.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe Handle_PrsMgr_Presentation3d* avrc(Handle_PrsMgr_Presentation3d* self, Handle_PrsMgr_Presentation3d* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avrd(Handle_PrsMgr_Presentation* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
    internal static unsafe Handle_PrsMgr_Prs* avre(Handle_PrsMgr_Prs* self, Handle_PrsMgr_Prs* aHandle)
    {
        *(Standard_Transient**)((nint)self + 0) = *(Standard_Transient**)((nint)aHandle + 0);
        // PrsMgr_Prs handle copy using the same three steps.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }
    internal static unsafe void avrf(Handle_Prs3d_Presentation* self)
    {
        // bgwp call for Prs3d_Presentation handles, matching the copy in avqy.
        bgwp((Handle_Standard_Transient*)self);
    }
}
