/*
 * Static unsafe helpers that reach native objects through raw pointers and fixed byte offsets.
 * Most are handle helpers: an Assign copies the pointer word from the source handle into the
 * destination, calls HandleBeginScope on the destination and returns it, and a Destroy calls
 * HandleEndScope. Group helpers pass a group operation to the container at offset 20 of the
 * wrapper, then invalidate and recompute the presentation at offset 4. Property and point-set
 * setters write fields at fixed offsets, often dropping out-of-range values so the old value
 * stays. Obj variants check IsObjectNull, then reach the point set through offset 4.
 */
#pragma warning disable 1591

using System;
using System.Runtime;
using System.Runtime.InteropServices;
using OCAS;

internal partial class Module1
{

    /// <summary>
    /// Copies only the first pointer-sized word of aHandle into a, then starts a scope on a. The
    /// order matters: HandleBeginScope runs after the copy, so it acts on the pointer a now holds.
    /// The old contents of a are overwritten with no HandleEndScope, so this suits a destination
    /// that holds no live handle yet. Returning a lets calls be chained. Every other Assign…Handle
    /// helper below follows this same two-step pattern.
    /// </summary>
    internal static unsafe Handle_AIS_GroupedShape* AssignGroupedShapeHandle(Handle_AIS_GroupedShape* a, Handle_AIS_GroupedShape* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Reads the object pointer out of the handle's first word as it stands. A null handle gives a
    /// null pointer back, and the handle's scope is not changed.
    /// </summary>
    internal static unsafe AIS_GroupedShape* GetGroupedShape(Handle_AIS_GroupedShape* a)
    {
        return *(AIS_GroupedShape**)a;
    }
    
    /// <summary>
    /// Invalidate comes before Recompute, so the recompute works from current data. Each
    /// group-editing helper below repeats this pair after changing the group.
    /// </summary>
    internal static unsafe void UpdateGroupedShape(AIS_GroupedShape* a)
    {
        GroupedShapeInvalidate(a);
        GroupedShapeRecompute(a);
    }
    
    /// <summary>
    /// The wrapper holds the group container at offset 20 and the AIS_GroupedShape presentation at
    /// offset 4. GroupAdd runs first, so the invalidate/recompute pair sees the new group. The
    /// result of GroupAdd is returned unchanged.
    /// </summary>
    internal static unsafe KOCGroup* GroupedShapeAddGroup(KOCAISGroupedShape* a, KOCGroup* shapes)
    {
        KOCGroup* ret = GroupAdd(*(void**)((byte*)a + 20), shapes);
        // The presentation pointer is read after GroupAdd. A change to the wrapper layout must
        // update offsets 4 and 20 here and in the three sibling helpers.
        void* hTool = *(void**)((byte*)a + 4);AIS_GroupedShape* pTool = (AIS_GroupedShape*)hTool;
        GroupedShapeInvalidate(pTool);
        GroupedShapeRecompute(pTool);
        return ret;
    }
    
    /// <summary>
    /// Same sequence as GroupedShapeAddGroup, with GroupRemove on the container at offset 20. Its
    /// result is handed back after the presentation is refreshed.
    /// </summary>
    internal static unsafe KOCGroup* GroupedShapeRemoveGroup(KOCAISGroupedShape* a, KOCGroup* shapes)
    {
        KOCGroup* ret = GroupRemove(*(void**)((byte*)a + 20), shapes);
        void* hTool = *(void**)((byte*)a + 4);AIS_GroupedShape* pTool = (AIS_GroupedShape*)hTool;
        GroupedShapeInvalidate(pTool);
        GroupedShapeRecompute(pTool);
        return ret;
    }
    
    /// <summary>
    /// Appends through the container at offset 20 and then refreshes the presentation. No result is
    /// returned, unlike the add and remove helpers.
    /// </summary>
    internal static unsafe void GroupedShapeAppend(KOCAISGroupedShape* a, KOCGroup* shapes)
    {
        GroupAppend(*(void**)((byte*)a + 20), shapes);
        void* hTool = *(void**)((byte*)a + 4);AIS_GroupedShape* pTool = (AIS_GroupedShape*)hTool;
        GroupedShapeInvalidate(pTool);
        GroupedShapeRecompute(pTool);
    }
    
    /// <summary>
    /// Erases through the container at offset 20, then runs the same invalidate/recompute pair on
    /// the presentation at offset 4.
    /// </summary>
    internal static unsafe void GroupedShapeErase(KOCAISGroupedShape* a, KOCGroup* shapes)
    {
        GroupErase(*(void**)((byte*)a + 20), shapes);
        void* hTool = *(void**)((byte*)a + 4);AIS_GroupedShape* pTool = (AIS_GroupedShape*)hTool;
        GroupedShapeInvalidate(pTool);
        GroupedShapeRecompute(pTool);
    }
    
    /// <summary>
    /// Unlike the other group helpers, this passes the presentation pointer at offset 4, not the
    /// container at offset 20, to GroupedShapeSetShapes. It runs no invalidate/recompute pair
    /// itself. GroupedShapeUpdate performs that pair when the display needs refreshing.
    /// </summary>
    internal static unsafe void GroupedShapeSetGroup(KOCAISGroupedShape* a, KOCGroup* shapes)
    {
        GroupedShapeSetShapes(*(void**)((byte*)a + 4), shapes);
    }
    
    /// <summary>
    /// Refreshes the presentation at offset 4 without touching the group container. Use it after
    /// GroupedShapeSetGroup or after outside edits.
    /// </summary>
    internal static unsafe void GroupedShapeUpdate(KOCAISGroupedShape* a)
    {
        void* hTool = *(void**)((byte*)a + 4);AIS_GroupedShape* pTool = (AIS_GroupedShape*)hTool;
        GroupedShapeInvalidate(pTool);
        GroupedShapeRecompute(pTool);
    }
    
    /// <summary>
    /// Passes the pointer stored at offset 4 of the context, with both flag arguments set to 1u, to
    /// ContextUpdateCurrentViewer.
    /// </summary>
    internal static unsafe void UpdateContext(KContext* a)
    {
        ContextUpdateCurrentViewer(*(void**)((byte*)a + 4), 1u, 1u);
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for graphic device handles.
    /// </summary>
    internal static unsafe Handle_Graphic3d_WNTGraphicDevice* AssignWntGraphicDeviceHandle(Handle_Graphic3d_WNTGraphicDevice* a, Handle_Graphic3d_WNTGraphicDevice* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Ends the scope of whatever pointer the handle holds, through the common
    /// Handle_Standard_Transient path. The handle's declared type only affects the cast.
    /// </summary>
    internal static unsafe void DestroyWntGraphicDeviceHandle(Handle_WNT_GraphicDevice* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for colour table handles.
    /// </summary>
    internal static unsafe Handle_WNT_HColorTable* AssignWntColorTableHandle(Handle_WNT_HColorTable* a, Handle_WNT_HColorTable* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Reads the context pointer stored at offset 8 of the viewer. No copy is made and no scope is
    /// started, so the result is valid only while the viewer is alive.
    /// </summary>
    internal static unsafe KContext* GetViewerContext(KOCViewer* a)
    {
        return *(KContext**)((byte*)a + 8);
    }
    
    /// <summary>
    /// ViewerDestructor always runs. The memory is freed only when bit 0 of b is set. For example,
    /// b = 1 or b = 3 destroys and frees, and b = 0 or b = 2 destroys only, leaving the storage to
    /// its owner. a is returned in every case, but after a free it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeleteViewer(KOCViewer* a, System.UInt32 b)
    {
        ViewerDestructor(a);
        if ((b & 1) == 1)
        {
            delete((void*)a);
        }
        return ((void*)(a));
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for construct-shape handles.
    /// </summary>
    internal static unsafe Handle_AIS_ConstructShape* AssignConstructShapeHandle(Handle_AIS_ConstructShape* a, Handle_AIS_ConstructShape* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for texture map handles.
    /// </summary>
    internal static unsafe Handle_Graphic3d_TextureMap* AssignTextureMapHandle(Handle_Graphic3d_TextureMap* a, Handle_Graphic3d_TextureMap* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Graphic3d_Texture2D* AssignTexture2DHandle(Handle_Graphic3d_Texture2D* a, Handle_Graphic3d_Texture2D* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Ends the texture map handle's scope. It pairs with AssignTextureMapHandle.
    /// </summary>
    internal static unsafe void DestroyTextureMapHandle(Handle_Graphic3d_TextureMap* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    internal static unsafe Handle_AlienImage_AlienImage* AssignAlienImageHandle(Handle_AlienImage_AlienImage* a, Handle_AlienImage_AlienImage* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_KOCColorScale* AssignColorScaleHandle(Handle_KOCColorScale* a, Handle_KOCColorScale* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Ends the 2D texture handle's scope. It pairs with AssignTexture2DHandle.
    /// </summary>
    internal static unsafe void DestroyTexture2DHandle(Handle_Graphic3d_Texture2D* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    /// <summary>
    /// Not a handle. The iterator state is copied by VectorIteratorCopy, and no scope call is made.
    /// </summary>
    internal static unsafe NCollection_BaseVector.Iterator* AssignVectorIterator(NCollection_BaseVector.Iterator* a, NCollection_BaseVector.Iterator* theVector)
    {
        VectorIteratorCopy(a, theVector);
        return a;
    }
    
    internal static unsafe Handle_Standard_DimensionError* AssignDimensionErrorHandle(Handle_Standard_DimensionError* a, Handle_Standard_DimensionError* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Standard_DimensionMismatch* AssignDimensionMismatchHandle(Handle_Standard_DimensionMismatch* a, Handle_Standard_DimensionMismatch* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Ends the scope of a dimension-error handle. It pairs with AssignDimensionErrorHandle.
    /// </summary>
    internal static unsafe void DestroyDimensionErrorHandle(Handle_Standard_DimensionError* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    internal static unsafe Handle_Standard_ProgramError* AssignProgramErrorHandle(Handle_Standard_ProgramError* a, Handle_Standard_ProgramError* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Standard_OutOfMemory* AssignOutOfMemoryHandle(Handle_Standard_OutOfMemory* a, Handle_Standard_OutOfMemory* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Ends the scope of a program-error handle. It pairs with AssignProgramErrorHandle.
    /// </summary>
    internal static unsafe void DestroyProgramErrorHandle(Handle_Standard_ProgramError* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    internal static unsafe Handle_TColStd_SequenceNodeOfSequenceOfTransient* AssignTransientSequenceNodeHandle(Handle_TColStd_SequenceNodeOfSequenceOfTransient* a, Handle_TColStd_SequenceNodeOfSequenceOfTransient* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Writes a fixed 32-bit constant into the first four bytes of the handle and returns it,
    /// without HandleBeginScope. InitQdsPntsHandle writes the same constant, so keep the two in
    /// step.
    /// </summary>
    internal static unsafe Handle_KOCDevProjector_HArray1OfSphere* InitSphereArrayHandle(Handle_KOCDevProjector_HArray1OfSphere* a)
    {
        *(int*)a = -16973824;
        return a;
    }
    
    internal static unsafe Handle_KOCDevProjector_HArray1OfSphere* AssignSphereArrayHandle(Handle_KOCDevProjector_HArray1OfSphere* a, Handle_KOCDevProjector_HArray1OfSphere* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Unlike AssignSphereArrayHandle, this passes the raw object pointer held by aHandle to
    /// HandleAssignTransient. The scope handling of a is left entirely to that call, instead of a
    /// raw copy followed by HandleBeginScope.
    /// </summary>
    internal static unsafe Handle_KOCDevProjector_HArray1OfSphere* SetSphereArrayHandle(Handle_KOCDevProjector_HArray1OfSphere* a, Handle_KOCDevProjector_HArray1OfSphere* aHandle)
    {
        HandleAssignTransient((Handle_Standard_Transient*)a, *(Standard_Transient**)aHandle);
        return a;
    }
    
    internal static unsafe Handle_KOCDevProjector_HArray1HArray1OfSphere* AssignSphereArrayArrayHandle(Handle_KOCDevProjector_HArray1HArray1OfSphere* a, Handle_KOCDevProjector_HArray1HArray1OfSphere* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_KOCDevProjector_HSphereUBTree* AssignSphereTreeHandle(Handle_KOCDevProjector_HSphereUBTree* a, Handle_KOCDevProjector_HSphereUBTree* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_KOCDevProjector* AssignDevProjectorHandle(Handle_KOCDevProjector* a, Handle_KOCDevProjector* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColgp_HArray1OfVec* AssignVecArrayHandle(Handle_TColgp_HArray1OfVec* a, Handle_TColgp_HArray1OfVec* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Copies the point member by member from b into a and returns a. The doubles at 8, 16, 24 and
    /// 104 and the ints at 152 to 164 are written directly. The KD3 at 32 goes through CopyD3 and
    /// the KStrings at 112 and 132 through CopyString, not raw byte writes. Bytes 0 to 7 of a are
    /// left as they were.
    /// </summary>
    internal static unsafe AIS_QdsPoint* CopyQdsPoint(AIS_QdsPoint* a, AIS_QdsPoint* b)
    {
        *(double*)((byte*)a + 8) = *(double*)((byte*)b + 8);
        *(double*)((byte*)a + 16) = *(double*)((byte*)b + 16);
        *(double*)((byte*)a + 24) = *(double*)((byte*)b + 24);
        // The KD3 starts at 32 and the next direct write is at 104. A change to KD3's size moves
        // every later offset in this method.
        CopyD3((KD3*)((byte*)a + 32), (KD3*)((byte*)b + 32));
        *(double*)((byte*)a + 104) = *(double*)((byte*)b + 104);
        CopyString((KString*)((byte*)a + 112), (KString*)((byte*)b + 112));
        // The second string sits 20 bytes after the first, so the two KString copies depend on
        // that exact size.
        CopyString((KString*)((byte*)a + 132), (KString*)((byte*)b + 132));
        *(int*)((byte*)a + 152) = *(int*)((byte*)b + 152);
        *(int*)((byte*)a + 156) = *(int*)((byte*)b + 156);
        *(int*)((byte*)a + 160) = *(int*)((byte*)b + 160);
        *(int*)((byte*)a + 164) = *(int*)((byte*)b + 164);
        return a;
    }
    
    internal static unsafe Handle_TopTools_HArray1OfShape* AssignShapeArrayHandle(Handle_TopTools_HArray1OfShape* a, Handle_TopTools_HArray1OfShape* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Standard_ImmutableObject* AssignImmutableObjectHandle(Handle_Standard_ImmutableObject* a, Handle_Standard_ImmutableObject* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TopTools_DataMapNodeOfDataMapOfShapeShape* AssignShapeMapNodeHandle(Handle_TopTools_DataMapNodeOfDataMapOfShapeShape* a, Handle_TopTools_DataMapNodeOfDataMapOfShapeShape* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_AIS_TexturedShape* AssignTexturedShapeHandle(Handle_AIS_TexturedShape* a, Handle_AIS_TexturedShape* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Graphic2d_Primitive* AssignPrimitive2dHandle(Handle_Graphic2d_Primitive* a, Handle_Graphic2d_Primitive* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Graphic2d_Line* AssignLine2dHandle(Handle_Graphic2d_Line* a, Handle_Graphic2d_Line* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe void DestroyPrimitive2dHandle(Handle_Graphic2d_Primitive* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    internal static unsafe Handle_Graphic2d_SetOfSegments* AssignSetOfSegmentsHandle(Handle_Graphic2d_SetOfSegments* a, Handle_Graphic2d_SetOfSegments* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe void DestroyLine2dHandle(Handle_Graphic2d_Line* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    internal static unsafe Handle_TShort_SequenceNodeOfSequenceOfShortReal* AssignShortRealSequenceNodeHandle(Handle_TShort_SequenceNodeOfSequenceOfShortReal* a, Handle_TShort_SequenceNodeOfSequenceOfShortReal* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColStd_StdMapNodeOfMapOfInteger* AssignIntegerMapNodeHandle(Handle_TColStd_StdMapNodeOfMapOfInteger* a, Handle_TColStd_StdMapNodeOfMapOfInteger* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TShort_HArray1OfShortReal* AssignShortRealArrayHandle(Handle_TShort_HArray1OfShortReal* a, Handle_TShort_HArray1OfShortReal* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Graphic2d_ViewMapping* AssignViewMappingHandle(Handle_Graphic2d_ViewMapping* a, Handle_Graphic2d_ViewMapping* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TopTools_ListNodeOfListOfShape* AssignShapeListNodeHandle(Handle_TopTools_ListNodeOfListOfShape* a, Handle_TopTools_ListNodeOfListOfShape* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_StdSelect_BRepOwner* AssignBRepOwnerHandle(Handle_StdSelect_BRepOwner* a, Handle_StdSelect_BRepOwner* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_Select3D_SensitiveEntity* AssignSensitiveEntityHandle(Handle_Select3D_SensitiveEntity* a, Handle_Select3D_SensitiveEntity* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe void DestroyBasicsSensitiveEntityHandle(Handle_SelectBasics_SensitiveEntity* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    internal static unsafe Handle_TColStd_HSequenceOfExtendedString* AssignExtendedStringSequenceHandle(Handle_TColStd_HSequenceOfExtendedString* a, Handle_TColStd_HSequenceOfExtendedString* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColgp_HSequenceOfDir* AssignDirSequenceHandle(Handle_TColgp_HSequenceOfDir* a, Handle_TColgp_HSequenceOfDir* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColgp_SequenceNodeOfSequenceOfDir* AssignDirSequenceNodeHandle(Handle_TColgp_SequenceNodeOfSequenceOfDir* a, Handle_TColgp_SequenceNodeOfSequenceOfDir* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColgp_HSequenceOfPnt* AssignPntSequenceHandle(Handle_TColgp_HSequenceOfPnt* a, Handle_TColgp_HSequenceOfPnt* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColgp_SequenceNodeOfSequenceOfPnt* AssignPntSequenceNodeHandle(Handle_TColgp_SequenceNodeOfSequenceOfPnt* a, Handle_TColgp_SequenceNodeOfSequenceOfPnt* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColStd_HSequenceOfReal* AssignRealSequenceHandle(Handle_TColStd_HSequenceOfReal* a, Handle_TColStd_HSequenceOfReal* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_TColStd_SequenceNodeOfSequenceOfInteger* AssignIntegerSequenceNodeHandle(Handle_TColStd_SequenceNodeOfSequenceOfInteger* a, Handle_TColStd_SequenceNodeOfSequenceOfInteger* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    internal static unsafe Handle_SelectMgr_SequenceNodeOfSequenceOfOwner* AssignOwnerSequenceNodeHandle(Handle_SelectMgr_SequenceNodeOfSequenceOfOwner* a, Handle_SelectMgr_SequenceNodeOfSequenceOfOwner* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Writes the same fixed constant as InitSphereArrayHandle into the first four bytes. No scope
    /// is begun.
    /// </summary>
    internal static unsafe Handle_AIS_QdsPnts* InitQdsPntsHandle(Handle_AIS_QdsPnts* a)
    {
        *(int*)a = -16973824;
        return a;
    }
    
    internal static unsafe Handle_AIS_QdsPnts* AssignQdsPntsHandle(Handle_AIS_QdsPnts* a, Handle_AIS_QdsPnts* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Takes a raw AIS_QdsPnts pointer, not a handle. HandleAssignTransient decides how a's
    /// previous and new references are handled.
    /// </summary>
    internal static unsafe Handle_AIS_QdsPnts* SetQdsPntsHandle(Handle_AIS_QdsPnts* a, AIS_QdsPnts* anItem)
    {
        HandleAssignTransient((Handle_Standard_Transient*)a, (Standard_Transient*)anItem);
        return a;
    }
    
    /// <summary>
    /// Returns the point-set pointer held in the handle's first word, null included. No scope
    /// change is made.
    /// </summary>
    internal static unsafe AIS_QdsPnts* GetQdsPnts(Handle_AIS_QdsPnts* a)
    {
        return *(AIS_QdsPnts**)a;
    }
    
    /// <summary>
    /// Props layout used by these accessors: lengths as doubles at 0, 8 and 16, colour at 44,
    /// display style at 92, colour table pointer at 96, magnification at 104, frequency at 112.
    /// Values of zero or below, and NaN (the comparison fails), are ignored. For example, -2.0
    /// keeps the old length and 0.5 stores 0.5.
    /// </summary>
    internal static unsafe void SetPropsFirstLength(AIS_QdsPntsProps* a, System.Double ll)
    {
        if (ll > 0.0)
        {
            *(double*)a = ll;
        }
    }
    
    /// <summary>
    /// Same positive-only rule, for the double at offset 8.
    /// </summary>
    internal static unsafe void SetPropsSecondLength(AIS_QdsPntsProps* a, System.Double ll)
    {
        if (ll > 0.0)
        {
            *(double*)((byte*)a + 8) = ll;
        }
    }
    
    /// <summary>
    /// Same positive-only rule, for the double at offset 16. No getter for this field appears here.
    /// </summary>
    internal static unsafe void SetPropsThirdLength(AIS_QdsPntsProps* a, System.Double ll)
    {
        if (ll > 0.0)
        {
            *(double*)((byte*)a + 16) = ll;
        }
    }
    
    /// <summary>
    /// Stored without any range check, so any uint is accepted.
    /// </summary>
    internal static unsafe void SetPropsDisplayStyle(AIS_QdsPntsProps* a, System.UInt32 ds)
    {
        *(uint*)((byte*)a + 92) = ds;
    }
    
    /// <summary>
    /// Stores the table pointer as given. The props only refer to the table, so the table must
    /// outlive every reader of GetPropsColorTable.
    /// </summary>
    internal static unsafe void SetPropsColorTable(AIS_QdsPntsProps* a, KOCColorTable* ct)
    {
        *(void**)((byte*)a + 96) = ct;
    }
    
    /// <summary>
    /// Unlike SetMagnification on the point set, which needs at least 1.0, any value is stored
    /// here, including zero, negative or NaN.
    /// </summary>
    internal static unsafe void SetPropsMagnification(AIS_QdsPntsProps* a, System.Double m)
    {
        *(double*)((byte*)a + 104) = m;
    }
    
    /// <summary>
    /// Only values of 1 or more are stored. A call with 0 or a negative number leaves the previous
    /// frequency in place.
    /// </summary>
    internal static unsafe void SetPropsFrequency(AIS_QdsPntsProps* a, System.Int32 f)
    {
        if (f > 0)
        {
            *(int*)((byte*)a + 112) = f;
        }
    }
    
    /// <summary>
    /// Returns a pointer into the props, not a copy. Writes through it change the props directly,
    /// and it is valid only as long as a is.
    /// </summary>
    internal static unsafe Quantity_Color* GetPropsColor(AIS_QdsPntsProps* a)
    {
        return (Quantity_Color*)((byte*)a + 44);
    }
    
    internal static unsafe System.Double GetPropsSecondLength(AIS_QdsPntsProps* a)
    {
        return *(double*)((byte*)a + 8);
    }
    
    internal static unsafe System.Double GetPropsFirstLength(AIS_QdsPntsProps* a)
    {
        return *(double*)a;
    }
    
    internal static unsafe System.UInt32 GetPropsDisplayStyle(AIS_QdsPntsProps* a)
    {
        return *(uint*)((byte*)a + 92);
    }
    
    internal static unsafe KOCColorTable* GetPropsColorTable(AIS_QdsPntsProps* a)
    {
        return *(KOCColorTable**)((byte*)a + 96);
    }
    
    internal static unsafe System.Double GetPropsMagnification(AIS_QdsPntsProps* a)
    {
        return *(double*)((byte*)a + 104);
    }
    
    internal static unsafe System.Int32 GetPropsFrequency(AIS_QdsPntsProps* a)
    {
        return *(int*)((byte*)a + 112);
    }
    
    /// <summary>
    /// The buffer is embedded at offset 384 of the point set. BufferReserve is called only when len
    /// exceeds the uint at buffer offset 8, so this call never shrinks it. For example, with 100
    /// stored, len 50 does nothing and len 200 reserves 200.
    /// </summary>
    internal static unsafe void ReservePoints(AIS_QdsPnts* a, System.UInt32 len)
    {
        QdsPntsBuffer* tmp = (QdsPntsBuffer*)((byte*)a + 384);
        if (len > *(uint*)((byte*)tmp + 8))
        {
            BufferReserve(tmp, len);
        }
    }
    
    /// <summary>
    /// The two writes are independent. Offset 264 takes len only above 1E-06, and offset 280 takes
    /// len / 10 whenever that is positive. Examples: len 20 gives 20 and 2; len 5E-07 leaves 264
    /// alone but sets 280 to 5E-08; zero, negative or NaN changes neither.
    /// </summary>
    internal static unsafe void SetVectorLength(AIS_QdsPnts* a, System.Double len)
    {
        if ((len > 1E-06) && (len > 0.0))
        {
            *(double*)((byte*)a + 264) = len;
        }
        if ((len / 10.0) > 0.0)
        {
            *(double*)((byte*)a + 280) = (len / 10.0);
        }
    }
    
    /// <summary>
    /// The second test is implied by the first, so in effect only widths of 1.0 or more reach
    /// offset 272. For example, 0.5 is ignored.
    /// </summary>
    internal static unsafe void SetLineWidth(AIS_QdsPnts* a, System.Double wd)
    {
        if ((wd >= 1.0) && (wd > 0.0))
        {
            *(double*)((byte*)a + 272) = wd;
        }
    }
    
    /// <summary>
    /// Values below 1.0 and NaN are dropped, so the magnification at 368 keeps its last accepted
    /// value.
    /// </summary>
    internal static unsafe void SetMagnification(AIS_QdsPnts* a, System.Double m)
    {
        if (m >= 1.0)
        {
            *(double*)((byte*)a + 368) = m;
        }
    }
    
    /// <summary>
    /// Written to offset 356 with no validation.
    /// </summary>
    internal static unsafe void SetDisplayStyle(AIS_QdsPnts* a, System.UInt32 ds)
    {
        *(uint*)((byte*)a + 356) = ds;
    }
    
    /// <summary>
    /// The boolean arrives as one byte (MarshalAs U1). The int at 208 gets 1 or 0.
    /// </summary>
    internal static unsafe void SetNoClp(AIS_QdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean noCLP)
    {
        if (noCLP)
        {
            *(int*)((byte*)a + 208) = 1;
        }
        else
        {
            *(int*)((byte*)a + 208) = 0;
        }
    }
    
    /// <summary>
    /// The true value stored at 212 is 3, not 1. Each flag setter uses its own constant, and the
    /// native side reads the exact value, so keep it.
    /// </summary>
    internal static unsafe void SetCspOnly(AIS_QdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean CSPonly)
    {
        if (CSPonly)
        {
            *(int*)((byte*)a + 212) = 3;
        }
        else
        {
            *(int*)((byte*)a + 212) = 0;
        }
    }
    
    /// <summary>
    /// The true value stored at 216 is 2.
    /// </summary>
    internal static unsafe void SetNoDeviation(AIS_QdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean noDev)
    {
        if (noDev)
        {
            *(int*)((byte*)a + 216) = 2;
        }
        else
        {
            *(int*)((byte*)a + 216) = 0;
        }
    }
    
    /// <summary>
    /// The true value stored at 220 is 1.
    /// </summary>
    internal static unsafe void SetDrawPath(AIS_QdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean path)
    {
        if (path)
        {
            *(int*)((byte*)a + 220) = 1;
        }
        else
        {
            *(int*)((byte*)a + 220) = 0;
        }
    }
    
    /// <summary>
    /// The true value stored at 224 is 3.
    /// </summary>
    internal static unsafe void SetDrawConnection(AIS_QdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean cnct)
    {
        if (cnct)
        {
            *(int*)((byte*)a + 224) = 3;
        }
        else
        {
            *(int*)((byte*)a + 224) = 0;
        }
    }
    
    /// <summary>
    /// Positive-only, like SetPropsFrequency, but written to offset 376 of the point set.
    /// </summary>
    internal static unsafe void SetFrequency(AIS_QdsPnts* a, System.Int32 f)
    {
        if (f > 0)
        {
            *(int*)((byte*)a + 376) = f;
        }
    }
    
    /// <summary>
    /// Stores the table pointer at 360 with no copy and no null check. The table must stay alive
    /// while the point set uses it.
    /// </summary>
    internal static unsafe void SetColorTable(AIS_QdsPnts* a, KOCColorTable* ctbl)
    {
        *(void**)((byte*)a + 360) = ctbl;
    }
    
    /// <summary>
    /// Values of zero or below and NaN are ignored, leaving the radius at 232 as it was.
    /// </summary>
    internal static unsafe void SetRadius(AIS_QdsPnts* a, System.Double rd)
    {
        if (rd > 0.0)
        {
            *(double*)((byte*)a + 232) = rd;
        }
    }
    
    /// <summary>
    /// The Obj helpers do nothing, silently, when IsObjectNull reports the wrapper empty. Otherwise
    /// the point set is found through the pointer at wrapper offset 4.
    /// </summary>
    internal static unsafe void QdsPntsObjUpdate(KOCAISQdsPnts* a)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            QdsPntsUpdate(*(void**)((byte*)a + 4));
        }
    }
    
    /// <summary>
    /// Repeats SetNoClp's write through the wrapper. The offsets and constants here are duplicates,
    /// so a layout change must be made in both places.
    /// </summary>
    internal static unsafe void QdsPntsObjSetNoClp(KOCAISQdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean noCLP)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            AIS_QdsPnts* qdsPnts = ((AIS_QdsPnts*)(*(void**)((byte*)a + 4)));
            if (noCLP)
            {
                *(int*)((byte*)qdsPnts + 208) = 1;
            }
            else
            {
                *(int*)((byte*)qdsPnts + 208) = 0;
            }
        }
    }
    
    /// <summary>
    /// Same as SetCspOnly through the wrapper. True stores 3 at offset 212.
    /// </summary>
    internal static unsafe void QdsPntsObjSetCspOnly(KOCAISQdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean y)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            AIS_QdsPnts* qdsPnts = ((AIS_QdsPnts*)(*(void**)((byte*)a + 4)));
            if (y)
            {
                *(int*)((byte*)qdsPnts + 212) = 3;
            }
            else
            {
                *(int*)((byte*)qdsPnts + 212) = 0;
            }
        }
    }
    
    /// <summary>
    /// Same as SetNoDeviation through the wrapper. True stores 2 at offset 216.
    /// </summary>
    internal static unsafe void QdsPntsObjSetNoDeviation(KOCAISQdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean noDev)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            AIS_QdsPnts* qdsPnts = ((AIS_QdsPnts*)(*(void**)((byte*)a + 4)));
            if (noDev)
            {
                *(int*)((byte*)qdsPnts + 216) = 2;
            }
            else
            {
                *(int*)((byte*)qdsPnts + 216) = 0;
            }
        }
    }
    
    /// <summary>
    /// Same as SetDrawPath through the wrapper. True stores 1 at offset 220.
    /// </summary>
    internal static unsafe void QdsPntsObjSetDrawPath(KOCAISQdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean path)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            AIS_QdsPnts* qdsPnts = ((AIS_QdsPnts*)(*(void**)((byte*)a + 4)));
            if (path)
            {
                *(int*)((byte*)qdsPnts + 220) = 1;
            }
            else
            {
                *(int*)((byte*)qdsPnts + 220) = 0;
            }
        }
    }
    
    /// <summary>
    /// Same as SetDrawConnection through the wrapper. True stores 3 at offset 224.
    /// </summary>
    internal static unsafe void QdsPntsObjSetDrawConnection(KOCAISQdsPnts* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean drawCnct)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            AIS_QdsPnts* qdsPnts = ((AIS_QdsPnts*)(*(void**)((byte*)a + 4)));
            if (drawCnct)
            {
                *(int*)((byte*)qdsPnts + 224) = 3;
            }
            else
            {
                *(int*)((byte*)qdsPnts + 224) = 0;
            }
        }
    }
    
    /// <summary>
    /// Same grow-only reserve as ReservePoints, applied to the buffer at offset 384 of the wrapped
    /// point set.
    /// </summary>
    internal static unsafe void QdsPntsObjReservePoints(KOCAISQdsPnts* a, System.UInt32 len)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            AIS_QdsPnts* qdsPnts = ((AIS_QdsPnts*)(*(void**)((byte*)a + 4)));
            QdsPntsBuffer* tmp = (QdsPntsBuffer*)((byte*)qdsPnts + 384);
            if (len > *(uint*)((byte*)tmp + 8))
            {
                BufferReserve(tmp, len);
            }
        }
    }
    
    /// <summary>
    /// Same independent thresholds as SetVectorLength. 1E-06 guards offset 264, and any positive
    /// len / 10 goes to offset 280.
    /// </summary>
    internal static unsafe void QdsPntsObjSetVectorLength(KOCAISQdsPnts* a, System.Double len)
    {
        if (!IsObjectNull((KOCAISObj*)a))
        {
            AIS_QdsPnts* qdsPnts = ((AIS_QdsPnts*)(*(void**)((byte*)a + 4)));
            if ((len > 1E-06) && (len > 0.0))
            {
                *(double*)((byte*)qdsPnts + 264) = len;
            }
            if ((len / 10.0) > 0.0)
            {
                *(double*)((byte*)qdsPnts + 280) = (len / 10.0);
            }
        }
    }
    
    /// <summary>
    /// Ends the scope begun by AssignQdsPntsHandle.
    /// </summary>
    internal static unsafe void DestroyQdsPntsHandle(Handle_AIS_QdsPnts* a)
    {
        HandleEndScope((Handle_Standard_Transient*)a);
    }
    
    /// <summary>
    /// Same pattern as DeleteViewer. TdsShapeDestructor always runs, and storage is freed only when
    /// bit 0 of b is set.
    /// </summary>
    internal static unsafe void* DeleteTdsShape(KOCTDSShape* a, System.UInt32 b)
    {
        TdsShapeDestructor(a);
        if ((b & 1) == 1)
        {
            delete((void*)a);
        }
        return ((void*)(a));
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for trihedron handles.
    /// </summary>
    internal static unsafe Handle_AIS_Trihedron* AssignTrihedronHandle(Handle_AIS_Trihedron* a, Handle_AIS_Trihedron* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for axis handles.
    /// </summary>
    internal static unsafe Handle_AIS_Axis* AssignAxisHandle(Handle_AIS_Axis* a, Handle_AIS_Axis* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for point handles.
    /// </summary>
    internal static unsafe Handle_AIS_Point* AssignPointHandle(Handle_AIS_Point* a, Handle_AIS_Point* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
    
    /// <summary>
    /// Same copy-then-begin-scope pattern, for plane handles.
    /// </summary>
    internal static unsafe Handle_AIS_Plane* AssignPlaneHandle(Handle_AIS_Plane* a, Handle_AIS_Plane* aHandle)
    {
        *(void**)a = *(void**)aHandle;
        HandleBeginScope((Handle_Standard_Transient*)a);
        return a;
    }
}
#pragma warning restore 1591
