/*
 * Gives managed code handle-level operations over native graphics and selection objects, where
 * each handle is read and written as one 32-bit word at its start. The two-argument methods copy
 * that word from aHandle into self, pass self to bgwo through a cast to the Standard_Transient
 * handle type, and return self so that assignments can chain. The one-argument void methods pass
 * the handle to bgwp through the same cast. A few accessors read the word back as a typed object
 * pointer or add a fixed offset to reach an embedded field. The KOCAISCtx wrappers fetch the word
 * at offset 4 and forward it, with fixed flag arguments, to native routines. No method checks for
 * an empty handle or a null pointer, so callers must pass valid storage.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Assignment for a presentation-manager handle. The word is copied before bgwo runs, so bgwo
    /// receives self already holding the new value; reversing the two steps would hand bgwo
    /// whatever self held before. Example: if aHandle holds 0x1000, self holds 0x1000 on return,
    /// and the return value is self, not aHandle.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_PrsMgr_PresentationManager* avrg(Handle_PrsMgr_PresentationManager* self, Handle_PrsMgr_PresentationManager* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        // The cast to the Standard_Transient handle type lets one bgwo routine serve every handle
        // type in the file; only the pointer's static type changes, not the address.
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Same copy-then-bgwo sequence for the 3d presentation-manager handle. Only the leading four
    /// bytes are copied, so any bytes of the handle beyond them keep whatever self held.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_PrsMgr_PresentationManager3d* avrh(Handle_PrsMgr_PresentationManager3d* self, Handle_PrsMgr_PresentationManager3d* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Counterpart to the assignments: it passes self to bgwp and leaves the word in self
    /// unchanged, so reading the handle afterwards still yields the old word.
    /// </summary>
    internal unsafe static void avri(Handle_PrsMgr_PresentationManager* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    /// <summary>
    /// The aspect handles from here down to the arrow aspect use this identical pattern. Each
    /// differs only in pointer type, which keeps the caller's C# types distinct while the native
    /// work is shared.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Prs3d_BasicAspect* avrj(Handle_Prs3d_BasicAspect* self, Handle_Prs3d_BasicAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// The matching release below takes the basic-aspect handle type, so a shading-aspect pointer
    /// needs an explicit C# cast to that type before it can be passed to avrl.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Prs3d_ShadingAspect* avrk(Handle_Prs3d_ShadingAspect* self, Handle_Prs3d_ShadingAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Release entry for basic-aspect handles. Like every one-argument void method here, it returns
    /// nothing and does not reset the word in self.
    /// </summary>
    internal unsafe static void avrl(Handle_Prs3d_BasicAspect* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_Projector* avrm(Handle_Prs3d_Projector* self, Handle_Prs3d_Projector* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// After this assignment, self and aHandle hold the same word and so name the same native
    /// object; a change made through one is visible through the other.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_PrsMgr_PresentationManager2d* avrn(Handle_PrsMgr_PresentationManager2d* self, Handle_PrsMgr_PresentationManager2d* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic2d_GraphicObject* avro(Handle_Graphic2d_GraphicObject* self, Handle_Graphic2d_GraphicObject* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// The SelectBasics and SelectMgr owner assignments have matching bodies but are separate
    /// methods because each takes its own pointer type. The release avrr goes through the
    /// SelectBasics type.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_SelectBasics_EntityOwner* avrp(Handle_SelectBasics_EntityOwner* self, Handle_SelectBasics_EntityOwner* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_SelectMgr_EntityOwner* avrq(Handle_SelectMgr_EntityOwner* self, Handle_SelectMgr_EntityOwner* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    internal unsafe static void avrr(Handle_SelectBasics_EntityOwner* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    /// <summary>
    /// Assignments for map-node and data-map-node handles follow the same word copy. Node handles
    /// get no special treatment beyond their pointer type.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_TColStd_StdMapNodeOfMapOfTransient* avrs(Handle_TColStd_StdMapNodeOfMapOfTransient* self, Handle_TColStd_StdMapNodeOfMapOfTransient* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_SelectMgr_DataMapNodeOfDataMapOfObjectSelectors* avrt(Handle_SelectMgr_DataMapNodeOfDataMapOfObjectSelectors* self, Handle_SelectMgr_DataMapNodeOfDataMapOfObjectSelectors* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_SelectMgr_ViewerSelector* avru(Handle_SelectMgr_ViewerSelector* self, Handle_SelectMgr_ViewerSelector* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// The Aspect map handles (window driver and the colour, type, width, font and mark maps) each
    /// get their own assignment, although the bodies are identical.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Aspect_WindowDriver* avrv(Handle_Aspect_WindowDriver* self, Handle_Aspect_WindowDriver* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_ColorMap* avrw(Handle_Aspect_ColorMap* self, Handle_Aspect_ColorMap* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_TypeMap* avrx(Handle_Aspect_TypeMap* self, Handle_Aspect_TypeMap* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_WidthMap* avry(Handle_Aspect_WidthMap* self, Handle_Aspect_WidthMap* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_FontMap* avrz(Handle_Aspect_FontMap* self, Handle_Aspect_FontMap* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_MarkMap* avsa(Handle_Aspect_MarkMap* self, Handle_Aspect_MarkMap* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Sequence-node handles for the five kinds of map entry, each as a separate method with the
    /// same body.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Aspect_SequenceNodeOfSequenceOfColorMapEntry* avsb(Handle_Aspect_SequenceNodeOfSequenceOfColorMapEntry* self, Handle_Aspect_SequenceNodeOfSequenceOfColorMapEntry* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_SequenceNodeOfSequenceOfFontMapEntry* avsc(Handle_Aspect_SequenceNodeOfSequenceOfFontMapEntry* self, Handle_Aspect_SequenceNodeOfSequenceOfFontMapEntry* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_SequenceNodeOfSequenceOfMarkMapEntry* avsd(Handle_Aspect_SequenceNodeOfSequenceOfMarkMapEntry* self, Handle_Aspect_SequenceNodeOfSequenceOfMarkMapEntry* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_SequenceNodeOfSequenceOfTypeMapEntry* avse(Handle_Aspect_SequenceNodeOfSequenceOfTypeMapEntry* self, Handle_Aspect_SequenceNodeOfSequenceOfTypeMapEntry* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_SequenceNodeOfSequenceOfWidthMapEntry* avsf(Handle_Aspect_SequenceNodeOfSequenceOfWidthMapEntry* self, Handle_Aspect_SequenceNodeOfSequenceOfWidthMapEntry* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_LineAspect* avsg(Handle_Prs3d_LineAspect* self, Handle_Prs3d_LineAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_IsoAspect* avsh(Handle_Prs3d_IsoAspect* self, Handle_Prs3d_IsoAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Release for line-aspect handles. An iso-aspect handle assigned through avsh must be cast to
    /// this type to use it.
    /// </summary>
    internal unsafe static void avsi(Handle_Prs3d_LineAspect* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_AspectLine* avsj(Handle_Aspect_AspectLine* self, Handle_Aspect_AspectLine* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_AspectLine3d* avsk(Handle_Graphic3d_AspectLine3d* self, Handle_Graphic3d_AspectLine3d* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Release through the generic Aspect line handle; a Graphic3d line-aspect handle from avsk
    /// reaches bgwp through the same Standard_Transient cast after an explicit cast to this type.
    /// </summary>
    internal unsafe static void avsl(Handle_Aspect_AspectLine* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_TextAspect* avsm(Handle_Prs3d_TextAspect* self, Handle_Prs3d_TextAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_AspectText3d* avsn(Handle_Graphic3d_AspectText3d* self, Handle_Graphic3d_AspectText3d* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_CompositeAspect* avso(Handle_Prs3d_CompositeAspect* self, Handle_Prs3d_CompositeAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_ArrowAspect* avsp(Handle_Prs3d_ArrowAspect* self, Handle_Prs3d_ArrowAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Release for composite-aspect handles; the text, arrow and other aspect handles have no
    /// dedicated release here and would need a cast to a type that has one.
    /// </summary>
    internal unsafe static void avsq(Handle_Prs3d_CompositeAspect* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_PointAspect* avsr(Handle_Prs3d_PointAspect* self, Handle_Prs3d_PointAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_HArray1OfBytes* avss(Handle_Graphic3d_HArray1OfBytes* self, Handle_Graphic3d_HArray1OfBytes* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_LengthAspect* avst(Handle_Prs3d_LengthAspect* self, Handle_Prs3d_LengthAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_Drawer* avsu(Handle_Prs3d_Drawer* self, Handle_Prs3d_Drawer* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// The Graphic2d view, display-list, drawer and transient-manager handles below are assigned
    /// word by word in the same way; avsz is the only release among them and takes the drawer type.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Graphic2d_View* avsv(Handle_Graphic2d_View* self, Handle_Graphic2d_View* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic2d_DisplayList* avsw(Handle_Graphic2d_DisplayList* self, Handle_Graphic2d_DisplayList* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic2d_Drawer* avsx(Handle_Graphic2d_Drawer* self, Handle_Graphic2d_Drawer* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic2d_TransientManager* avsy(Handle_Graphic2d_TransientManager* self, Handle_Graphic2d_TransientManager* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    internal unsafe static void avsz(Handle_Graphic2d_Drawer* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_Graphic2d_Buffer* avta(Handle_Graphic2d_Buffer* self, Handle_Graphic2d_Buffer* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_PrsMgr_Presentation2d* avtb(Handle_PrsMgr_Presentation2d* self, Handle_PrsMgr_Presentation2d* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Maps a native 32-bit flag onto bool, with zero as false and any nonzero value as true.
    /// Example: 2 sets num to 1 and yields true; 0 sets num to 0 and yields false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StdBoolToBool(uint b)
    {
        int num;
        if (b == 0U)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        // The narrowing to byte cannot lose information because num is only ever 0 or 1. The
        // MarshalAs U1 attribute makes the bool marshal as a single byte.
        return (byte)num != 0;
    }

    [SpecialName]
    internal unsafe static Handle_AIS_InteractiveContext* avtc(Handle_AIS_InteractiveContext* self, Handle_AIS_InteractiveContext* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Reads the handle's word and reinterprets it as a context pointer without calling bgwo or
    /// bgwp. The word is not tested, so an empty handle yields whatever value it holds.
    /// </summary>
    internal unsafe static AIS_InteractiveContext* avtd(Handle_AIS_InteractiveContext* self)
    {
        return (AIS_InteractiveContext*)(*(int*)self);
    }

    /// <summary>
    /// This one-argument overload writes a fixed literal into the handle's word and returns self
    /// without calling bgwo, unlike the two-argument overload below. No argument contributes to the
    /// stored value.
    /// </summary>
    internal unsafe static Handle_AIS_InteractiveObject* avte(Handle_AIS_InteractiveObject* self)
    {
        *(int*)self = -16973824;
        Handle_AIS_InteractiveObject* result = self;
        return result;
    }

    [SpecialName]
    internal unsafe static Handle_AIS_InteractiveObject* avte(Handle_AIS_InteractiveObject* self, Handle_AIS_InteractiveObject* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Release typed on the SelectableObject handle. Interactive-object handles are released
    /// separately through avub, so both routes end in the same bgwp call.
    /// </summary>
    internal unsafe static void avtf(Handle_SelectMgr_SelectableObject* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_AIS_GlobalStatus* avtg(Handle_AIS_GlobalStatus* self, Handle_AIS_GlobalStatus* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_AIS_DataMapNodeOfDataMapOfIOStatus* avth(Handle_AIS_DataMapNodeOfDataMapOfIOStatus* self, Handle_AIS_DataMapNodeOfDataMapOfIOStatus* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_StdSelect_ViewerSelector3d* avti(Handle_StdSelect_ViewerSelector3d* self, Handle_StdSelect_ViewerSelector3d* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Release for viewer-selector handles; a 3d selector handle assigned with avti must be cast to
    /// this type to be released here.
    /// </summary>
    internal unsafe static void avtj(Handle_SelectMgr_ViewerSelector* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_SelectMgr_Filter* avtk(Handle_SelectMgr_Filter* self, Handle_SelectMgr_Filter* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_SelectMgr_CompositionFilter* avtl(Handle_SelectMgr_CompositionFilter* self, Handle_SelectMgr_CompositionFilter* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Filters have two releases: avtm for the base filter type and avto for composition filters.
    /// An or-filter handle from avtn needs a cast to one of these types.
    /// </summary>
    internal unsafe static void avtm(Handle_SelectMgr_Filter* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_SelectMgr_OrFilter* avtn(Handle_SelectMgr_OrFilter* self, Handle_SelectMgr_OrFilter* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    internal unsafe static void avto(Handle_SelectMgr_CompositionFilter* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_AIS_LocalContext* avtp(Handle_AIS_LocalContext* self, Handle_AIS_LocalContext* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_AIS_DataMapNodeOfDataMapOfILC* avtq(Handle_AIS_DataMapNodeOfDataMapOfILC* self, Handle_AIS_DataMapNodeOfDataMapOfILC* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_AIS_SequenceNodeOfSequenceOfInteractive* avtr(Handle_AIS_SequenceNodeOfSequenceOfInteractive* self, Handle_AIS_SequenceNodeOfSequenceOfInteractive* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// The drawer assignment is typed on the AIS drawer, while the release avtt below takes the
    /// Prs3d drawer type.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_AIS_Drawer* avts(Handle_AIS_Drawer* self, Handle_AIS_Drawer* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    internal unsafe static void avtt(Handle_Prs3d_Drawer* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    /// <summary>
    /// Reports whether the 32-bit word at byte offset 164 inside the native context is nonzero,
    /// returning 1 or 0. Example: a stored 5 gives 1, and a stored 0 gives 0. The uint result fits
    /// StdBoolToBool directly.
    /// </summary>
    internal unsafe static uint avtu(AIS_InteractiveContext* self)
    {
        int result;
        if (*(int*)((int)self + 164) == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (uint)result;
    }

    [SpecialName]
    internal unsafe static Handle_TColStd_ListNodeOfListOfInteger* avtv(Handle_TColStd_ListNodeOfListOfInteger* self, Handle_TColStd_ListNodeOfListOfInteger* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Inverts avty's answer for the object wrapper. The byte round-trip yields exactly true or
    /// false, and MarshalAs U1 makes it cross as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool avtz(OCAS.KOCAISObj* self)
    {
        return (byte)(!avty(self) ? 1 : 0) != 0;
    }

    internal unsafe static void avub(Handle_AIS_InteractiveObject* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    /// <summary>
    /// Shape-handle counterpart of the one-argument avte: it stores the same fixed literal and
    /// returns self without calling bgwo.
    /// </summary>
    internal unsafe static Handle_AIS_Shape* avuc(Handle_AIS_Shape* self)
    {
        *(int*)self = -16973824;
        Handle_AIS_Shape* result = self;
        return result;
    }

    [SpecialName]
    internal unsafe static Handle_AIS_Shape* avuc(Handle_AIS_Shape* self, Handle_AIS_Shape* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Same read-and-reinterpret step as avtd, for a shape handle. Its result is the pointer avue
    /// expects.
    /// </summary>
    internal unsafe static AIS_Shape* avud(Handle_AIS_Shape* self)
    {
        return (AIS_Shape*)(*(int*)self);
    }

    /// <summary>
    /// Returns the address 208 bytes into the AIS_Shape, typed as a TopoDS_Shape pointer. Nothing
    /// is copied, so the pointer stays meaningful only while that AIS_Shape stays in place.
    /// Example: an object at 0x2000 yields 0x20D0.
    /// </summary>
    internal unsafe static TopoDS_Shape* avue(AIS_Shape* self)
    {
        return (TopoDS_Shape*)((int)self + 208);
    }

    /// <summary>
    /// Returns the negation of IsShapeNull. This is the same pattern as avtz, applied to the shape
    /// wrapper.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool avug(OCAS.KOCAISShape* self)
    {
        return (byte)(!IsShapeNull(self) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Release for shape handles; shape handles have their own release rather than going through
    /// avub.
    /// </summary>
    internal unsafe static void avui(Handle_AIS_Shape* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    /// <summary>
    /// Passes the whole wrapper to ContextEraseSelected. The other context calls below instead
    /// pass the word at offset 4.
    /// </summary>
    internal unsafe static void avum(OCAS.KOCAISCtx* self)
    {
        ContextEraseSelected(self);
    }

    /// <summary>
    /// Reads the word at offset 4 of the wrapper and passes it to bgzq with two flags both set to
    /// 1. The wrapper itself is not passed, so bgzq works only from that word.
    /// </summary>
    internal unsafe static void avun(OCAS.KOCAISCtx* self)
    {
        bgzq(*(int*)((int)self + 4), 1U, 1U);
    }

    /// <summary>
    /// The int is cast to AIS_DisplayMode with no range check, so any value, including one outside
    /// the enum's named members, reaches bgzv. The trailing 1 is a fixed flag.
    /// </summary>
    internal unsafe static void ContextSetDisplayMode(OCAS.KOCAISCtx* self, int m)
    {
        bgzv(*(int*)((int)self + 4), (AIS_DisplayMode)m, 1U);
    }

    /// <summary>
    /// Forwards sz unchanged as a double. No bound is applied, so a zero or negative size passes
    /// straight to bgzx.
    /// </summary>
    internal unsafe static void avuv(OCAS.KOCAISCtx* self, double sz)
    {
        bgzx(*(int*)((int)self + 4), sz, 1U);
    }

    /// <summary>
    /// Passes only the word at offset 4, with no flag argument.
    /// </summary>
    internal unsafe static void avuy(OCAS.KOCAISCtx* self)
    {
        bgzz(*(int*)((int)self + 4));
    }

    /// <summary>
    /// Passes 0 as its flag, whereas avva and avvb below pass 1 to their routines.
    /// </summary>
    internal unsafe static void avuz(OCAS.KOCAISCtx* self)
    {
        bhaa(*(int*)((int)self + 4), 0U);
    }

    internal unsafe static void avva(OCAS.KOCAISCtx* self)
    {
        bhab(*(int*)((int)self + 4), 1U);
    }

    internal unsafe static void avvb(OCAS.KOCAISCtx* self)
    {
        bhac(*(int*)((int)self + 4), 1U);
    }

    /// <summary>
    /// Returns bhad's int unchanged. The four trailing arguments are fixed at 1, 1, 0 and 0 and
    /// cannot be chosen by the caller.
    /// </summary>
    internal unsafe static int avvc(OCAS.KOCAISCtx* self)
    {
        return bhad(*(int*)((int)self + 4), 1U, 1U, 0U, 0U);
    }

    /// <summary>
    /// The caller's int goes through unchanged as bhae's second argument, followed by a fixed 1.
    /// </summary>
    internal unsafe static void avvd(OCAS.KOCAISCtx* self, int context)
    {
        bhae(*(int*)((int)self + 4), context, 1U);
    }

    internal unsafe static void avve(OCAS.KOCAISCtx* self)
    {
        bhaf(*(int*)((int)self + 4), 1U);
    }

    /// <summary>
    /// Unlike most context calls here, no trailing flag is added; the clear mode is passed exactly
    /// as given.
    /// </summary>
    internal unsafe static void avvg(OCAS.KOCAISCtx* self, AIS_ClearMode mode)
    {
        bhag(*(int*)((int)self + 4), mode);
    }

    /// <summary>
    /// avvh and avvi take the same shape-type argument but forward it to different routines, bhai
    /// and bhaj, so swapping the two calls changes which native routine runs.
    /// </summary>
    internal unsafe static void avvh(OCAS.KOCAISCtx* self, TopAbs_ShapeEnum type)
    {
        bhai(*(int*)((int)self + 4), type);
    }

    internal unsafe static void avvi(OCAS.KOCAISCtx* self, TopAbs_ShapeEnum type)
    {
        bhaj(*(int*)((int)self + 4), type);
    }

    /// <summary>
    /// Release for viewer handles; no viewer assignment appears among these methods.
    /// </summary>
    internal unsafe static void avvk(Handle_V3d_Viewer* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    /// <summary>
    /// Release for SelectMgr owner handles, pairing with the assignment avrq; SelectBasics owners
    /// use avrr instead.
    /// </summary>
    internal unsafe static void avvl(Handle_SelectMgr_EntityOwner* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_TopTools_IndexedMapNodeOfIndexedMapOfShape* avvm(Handle_TopTools_IndexedMapNodeOfIndexedMapOfShape* self, Handle_TopTools_IndexedMapNodeOfIndexedMapOfShape* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_SequenceNodeOfSequenceOfGroup* avvn(Handle_Graphic3d_SequenceNodeOfSequenceOfGroup* self, Handle_Graphic3d_SequenceNodeOfSequenceOfGroup* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Graphic-driver handles come in an Aspect form and a Graphic3d form. The single release avvq
    /// takes the Aspect form.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Aspect_GraphicDriver* avvo(Handle_Aspect_GraphicDriver* self, Handle_Aspect_GraphicDriver* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_GraphicDriver* avvp(Handle_Graphic3d_GraphicDriver* self, Handle_Graphic3d_GraphicDriver* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    internal unsafe static void avvq(Handle_Aspect_GraphicDriver* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_Aspect_AspectFillArea* avvr(Handle_Aspect_AspectFillArea* self, Handle_Aspect_AspectFillArea* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_AspectFillArea3d* avvs(Handle_Graphic3d_AspectFillArea3d* self, Handle_Graphic3d_AspectFillArea3d* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Release for the Aspect fill-area handle type; a Graphic3d fill-area handle from avvs must be
    /// cast to this type first.
    /// </summary>
    internal unsafe static void avvt(Handle_Aspect_AspectFillArea* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_HSetOfGroup* avvu(Handle_Graphic3d_HSetOfGroup* self, Handle_Graphic3d_HSetOfGroup* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// The plane, datum, angle and radius aspect handles get assignments only, with the usual
    /// single-word copy.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Prs3d_PlaneAspect* avvv(Handle_Prs3d_PlaneAspect* self, Handle_Prs3d_PlaneAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_DatumAspect* avvw(Handle_Prs3d_DatumAspect* self, Handle_Prs3d_DatumAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_AngleAspect* avvx(Handle_Prs3d_AngleAspect* self, Handle_Prs3d_AngleAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Prs3d_RadiusAspect* avvy(Handle_Prs3d_RadiusAspect* self, Handle_Prs3d_RadiusAspect* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    /// <summary>
    /// Returns self without reading other, so the node's contents stay as they were. Unlike the
    /// handle assignments, it neither copies a word nor calls bgwo.
    /// </summary>
    [SpecialName]
    internal unsafe static NCollection_ListNode* avvz(NCollection_ListNode* self, NCollection_ListNode* other)
    {
        return self;
    }

    /// <summary>
    /// Primitive-array handles and their list-node and triangle-array forms are assigned word by
    /// word; avwd is the release and takes the primitive-array type.
    /// </summary>
    [SpecialName]
    internal unsafe static Handle_Graphic3d_ArrayOfPrimitives* avwa(Handle_Graphic3d_ArrayOfPrimitives* self, Handle_Graphic3d_ArrayOfPrimitives* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_ListNodeOfListOfPArray* avwb(Handle_Graphic3d_ListNodeOfListOfPArray* self, Handle_Graphic3d_ListNodeOfListOfPArray* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    [SpecialName]
    internal unsafe static Handle_Graphic3d_ArrayOfTriangles* avwc(Handle_Graphic3d_ArrayOfTriangles* self, Handle_Graphic3d_ArrayOfTriangles* aHandle)
    {
        *(int*)self = *(int*)aHandle;
        bgwo((Handle_Standard_Transient*)self);
        return self;
    }

    internal unsafe static void avwd(Handle_Graphic3d_ArrayOfPrimitives* self)
    {
        bgwp((Handle_Standard_Transient*)self);
    }
}
