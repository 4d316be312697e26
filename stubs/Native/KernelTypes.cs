// Stand-in for the native kernel, CAD-kernel and device types of 008 (Module1, Apl, GCad): generated plain
// declarations. Structs are opaque with sizes from the offsets the code touches; enums carry the members the code names.
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct AIS_Circle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct AIS_ClearMode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct AIS_ConstructShape { }
/// <summary>
/// This stub's AIS_DisplayMode has no members, unlike Open CASCADE, which defines AIS_WireFrame (0)
/// and AIS_Shaded (1), so no display mode can be named through this enum here.
/// </summary>
public enum AIS_DisplayMode {  }
[StructLayout(LayoutKind.Sequential, Size = 409)] public unsafe partial struct AIS_GroupedShape { }
[StructLayout(LayoutKind.Sequential, Size = 65)] public unsafe partial struct AIS_GroupedShapeProps { }
[StructLayout(LayoutKind.Sequential, Size = 168)] public unsafe partial struct AIS_InteractiveContext { }
[StructLayout(LayoutKind.Sequential, Size = 392)] public unsafe partial struct AIS_QdsPnts { }
[StructLayout(LayoutKind.Sequential, Size = 116)] public unsafe partial struct AIS_QdsPntsProps { }
[StructLayout(LayoutKind.Sequential, Size = 168)] public unsafe partial struct AIS_QdsPoint { }
[StructLayout(LayoutKind.Sequential, Size = 216)] public unsafe partial struct AIS_Shape { }
[StructLayout(LayoutKind.Sequential, Size = 369)] public unsafe partial struct AIS_TexturedShape { }
[StructLayout(LayoutKind.Sequential, Size = 296)] public unsafe partial struct AIS_UnsTrihedron { }
public enum Access { APPL_PRIVI = 0 }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct BRepBuilderAPI_Command { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct BRepBuilderAPI_MakeEdge { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public unsafe partial struct BRepBuilderAPI_MakeShape { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct BRepBuilderAPI_MakeWire { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct BRepLib_Command { }
[StructLayout(LayoutKind.Sequential, Size = 68)] public unsafe partial struct BRepLib_MakeEdge { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct BRepLib_MakeFace { }
[StructLayout(LayoutKind.Sequential, Size = 44)] public unsafe partial struct BRepLib_MakeShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct BRepLib_MakeVertex { }
[StructLayout(LayoutKind.Sequential, Size = 128)] public unsafe partial struct BRepLib_MakeWire { }
public enum CharType { ALPHA = 0, BLOCK_DELIM = 1, DELIMITER = 2, Letter_Spr = 3, NUMERIC = 4, SIGN = 5, UNSUPPORTED = 6 }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Cq_NamedObj { }
[StructLayout(LayoutKind.Explicit, Size = 36)] public unsafe partial struct Cq_acb { [FieldOffset(20)] public int DsCeqw; [FieldOffset(24)] public int Plct20; [FieldOffset(28)] public int Plctiw; [FieldOffset(32)] public int Plctky; [FieldOffset(0)] public int field_0; [FieldOffset(4)] public int field_4; [FieldOffset(8)] public int field_8; [FieldOffset(12)] public int field_C; }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct Cq_dbobj { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Cq_emb { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct Cq_ioc { }
[StructLayout(LayoutKind.Sequential, Size = 108)] public unsafe partial struct Cq_nam { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct Cq_rab { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public unsafe partial struct Cq_txt { }
[StructLayout(LayoutKind.Sequential, Size = 140)] public unsafe partial struct Cq_wkp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Cqstrg { }
public enum CrvPar {  }
public enum CsyTyp { Cartesian = 0, CsyAct = 1, CsyTyp_Cylindrical = 2, CsyTyp_Spherical = 3, csySPHDRG = 4, r8 = 5 }
public enum DMEAxis { R = 0 }
public enum DMECsy { Global = 0, Stack = 1 }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Extrema_SequenceOfPOnSurf { }
public enum FsmTransitStatId { ErrorPreset = 0 }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_BSplineCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_BSplineSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_BoundedSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_Curve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_Geometry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_Surface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_SurfaceOfLinearExtrusion { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_SurfaceOfRevolution { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Geom_SweptSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct GroupSelectionMode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_Axis { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_Circle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_ConstructShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_DataMapNodeOfDataMapOfILC { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_DataMapNodeOfDataMapOfIOStatus { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_Drawer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_GlobalStatus { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_GroupedShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_InteractiveContext { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_InteractiveObject { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_LocalContext { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_Plane { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_Point { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_QdsAxis { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_QdsLines { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_QdsPnts { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_SequenceNodeOfSequenceOfInteractive { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_Shape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_SimpleTool { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_TexturedShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_Trihedron { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AIS_UnsTrihedron { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Adaptor2d_HCurve2d { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Adaptor3d_HSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_AlienImage_AlienImage { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_AspectFillArea { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_AspectLine { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_AspectMarker { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_CircularGrid { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_ColorMap { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_ColorScale { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_Driver { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_FontMap { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_GraphicDevice { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_GraphicDriver { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_Grid { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_MarkMap { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_PixMap { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_RectangularGrid { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_SequenceNodeOfSequenceOfColorMapEntry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_SequenceNodeOfSequenceOfFontMapEntry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_SequenceNodeOfSequenceOfMarkMapEntry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_SequenceNodeOfSequenceOfTypeMapEntry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_SequenceNodeOfSequenceOfWidthMapEntry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_TypeMap { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_WidthMap { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Aspect_Window { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Aspect_WindowDriver { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_BOP_HistoryCollector { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_BRepCheck_DataMapNodeOfDataMapOfShapeResult { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_BRepCheck_ListNodeOfListOfStatus { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_BRepCheck_Result { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_BRepTools_Modification { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_BRepTools_ReShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Extrema_SequenceNodeOfSequenceOfPOnSurf { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom2d_BSplineCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom2d_BezierCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom2d_BoundedCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom2d_Curve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom2d_Geometry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom2d_TrimmedCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_GeomAdaptor_GHSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_GeomAdaptor_HSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_BSplineCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_BSplineSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_BoundedCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_BoundedSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_Curve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_Geometry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_Surface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_SurfaceOfLinearExtrusion { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_SurfaceOfRevolution { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Geom_SweptSurface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_Buffer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_DisplayList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_Drawer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_GraphicObject { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_Line { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_Primitive { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_SetOfSegments { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_TransientManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_View { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic2d_ViewMapping { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_ArrayOfPrimitives { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_ArrayOfTriangles { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_AspectFillArea3d { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_AspectLine3d { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_AspectMarker3d { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_AspectText3d { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_DataStructureManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_GraphicDriver { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_Group { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_HArray1OfBytes { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_HSetOfGroup { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_ListNodeOfListOfPArray { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_Plotter { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_SequenceNodeOfSequenceOfAddress { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_SequenceNodeOfSequenceOfGroup { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_Structure { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_StructureManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_Texture2D { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_TextureEnv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_TextureMap { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Graphic3d_TextureRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Graphic3d_WNTGraphicDevice { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_KOCColorScale { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_KOCDevProjector { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_KOCDevProjector_HArray1HArray1OfSphere { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_KOCDevProjector_HArray1OfSphere { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_KOCDevProjector_HSphereUBTree { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_MMgt_TShared { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_NCollection_BaseAllocator { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_PlotMgt_PlotterDriver { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Poly_Polygon2D { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Poly_Polygon3D { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Poly_PolygonOnTriangulation { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Poly_Triangulation { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_AngleAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_ArrowAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_BasicAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_CompositeAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_DatumAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_Drawer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_IsoAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_LengthAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_LineAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_PlaneAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_PointAspect { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Prs3d_Presentation { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_Projector { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_RadiusAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_ShadingAspect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Prs3d_TextAspect { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_PrsMgr_PresentableObject { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_PrsMgr_Presentation { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_PrsMgr_Presentation2d { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_PrsMgr_Presentation3d { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_PrsMgr_PresentationManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_PrsMgr_PresentationManager2d { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_PrsMgr_PresentationManager3d { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_PrsMgr_Prs { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_PrsMgr_SequenceNodeOfPresentations { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Quantity_HArray1OfColor { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Select3D_SensitiveEntity { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectBasics_EntityOwner { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_SelectBasics_ListNodeOfListOfSensitive { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_SelectBasics_SensitiveEntity { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectMgr_CompositionFilter { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectMgr_DataMapNodeOfDataMapOfObjectSelectors { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectMgr_EntityOwner { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectMgr_Filter { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectMgr_OrFilter { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_SelectMgr_SelectableObject { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_SelectMgr_Selection { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_SelectMgr_SelectionManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectMgr_SequenceNodeOfSequenceOfOwner { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_SelectMgr_SequenceNodeOfSequenceOfSelection { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_SelectMgr_ViewerSelector { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeAnalysis_Surface { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeAnalysis_Wire { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeBuild_ReShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeExtend_BasicMsgRegistrator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeExtend_WireData { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeFix_Edge { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeFix_Root { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_ShapeFix_Wire { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_DimensionError { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_DimensionMismatch { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_DomainError { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_Failure { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_ImmutableObject { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_NoSuchObject { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_OutOfMemory { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_ProgramError { }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct Handle_Standard_Transient { [FieldOffset(0)] public Standard_Transient* myStandard_Transient; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_Type { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_Standard_TypeMismatch { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_StdSelect_BRepOwner { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_StdSelect_ViewerSelector3d { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColGeom_HArray1OfBSplineCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_HSequenceOfExtendedString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_HSequenceOfReal { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_ListNodeOfListOfInteger { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_TColStd_ListNodeOfListOfTransient { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_SequenceNodeOfSequenceOfInteger { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_SequenceNodeOfSequenceOfReal { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_SequenceNodeOfSequenceOfTransient { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_StdMapNodeOfMapOfInteger { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColStd_StdMapNodeOfMapOfTransient { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColgp_HArray1OfPnt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColgp_HArray1OfVec { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColgp_HArray2OfPnt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColgp_HSequenceOfDir { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColgp_HSequenceOfPnt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColgp_SequenceNodeOfSequenceOfDir { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TColgp_SequenceNodeOfSequenceOfPnt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TCollection_MapNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TCollection_SeqNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TDF_Attribute { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TDF_TagSource { }
[StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct Handle_TDataStd_Name { [FieldOffset(0)] public int myTDataStd_Name; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TDataStd_TreeNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TNaming_NamedShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TShort_HArray1OfShortReal { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TShort_SequenceNodeOfSequenceOfShortReal { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopLoc_Datum3D { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopLoc_SListNodeOfSListOfItemLocation { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_DataMapNodeOfDataMapOfShapeListOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_DataMapNodeOfDataMapOfShapeShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_HArray1OfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_HSequenceOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_IndexedMapNodeOfIndexedMapOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_ListNodeOfListOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_SequenceNodeOfSequenceOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopTools_StdMapNodeOfMapOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopoDS_HShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopoDS_ListNodeOfListOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_TopoDS_TShape { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_CircularGrid { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_LayerMgr { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_Light { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_OrthographicView { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_PerspectiveView { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_Plane { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_RectangularGrid { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_View { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_V3d_Viewer { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Viewer_View { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Viewer_Viewer { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Visual3d_ClipPlane { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Visual3d_HSetOfClipPlane { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Visual3d_HSetOfLight { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Visual3d_Light { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Visual3d_View { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_Visual3d_ViewManager { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_WNT_GraphicDevice { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_WNT_HColorTable { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_WNT_Icon { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_WNT_Image { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_WNT_ImageManager { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_WNT_WClass { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Handle_WNT_Window { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_XCAFDoc_DataMapNodeOfDataMapOfShapeLabel { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_XCAFDoc_GraphNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_XCAFDoc_Location { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Handle_XCAFDoc_SequenceNodeOfGraphNodeSequence { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct IGroupEnumerator { }
[StructLayout(LayoutKind.Sequential, Size = 486)] public unsafe partial struct K1DBSpline { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K2DActPnt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K2DActPts { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K2DBezier { }
[StructLayout(LayoutKind.Explicit, Size = 48)] public unsafe partial struct K2DBox { [FieldOffset(0)] public int exists; [FieldOffset(4)] public int x0; [FieldOffset(8)] public int x1; [FieldOffset(12)] public int y0; [FieldOffset(16)] public int y1; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct K2DBoxAry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K2DCurve { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K2DLine { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K2DNurbsCurve { }
[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct K2DP { [FieldOffset(0)] public double X; [FieldOffset(8)] public double Y; }
[StructLayout(LayoutKind.Sequential, Size = 112)] public unsafe partial struct K3DActPnt { }
[StructLayout(LayoutKind.Explicit, Size = 25)] public unsafe partial struct K3DActPts { public void Clear() { fixed (K3DActPts* p = &this) { _vecs.BufAdjMove(0); box = default(box_t); point.size = 0; } } [FieldOffset(0)] public K3DActPts._vecs_t _vecs; [FieldOffset(8)] public K3DActPts.box_t box; [FieldOffset(16)] public zb point; [FieldOffset(24)] public bool poles;
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct _vecs_t { public uint Capacity; public void BufAdjMove(uint p0) { Capacity = p0; } }
    [StructLayout(LayoutKind.Explicit, Size = 13)] public unsafe partial struct box_t { [FieldOffset(0)] public bool bound; [FieldOffset(1)] public bool exists; [FieldOffset(2)] public bool @in; [FieldOffset(3)] public int lsb; [FieldOffset(7)] public bool pad; [FieldOffset(8)] public bool pad1; [FieldOffset(9)] public int x0; }
}
[StructLayout(LayoutKind.Sequential, Size = 1865)] public unsafe partial struct K3DBSpline { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public unsafe partial struct K3DBezier { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct K3DBezierPatch { }
[StructLayout(LayoutKind.Explicit, Size = 28)] public unsafe partial struct K3DBox { [FieldOffset(0)] public int exists; [FieldOffset(4)] public int x0; [FieldOffset(8)] public int x1; [FieldOffset(12)] public int y0; [FieldOffset(16)] public int y1; [FieldOffset(20)] public int z0; [FieldOffset(24)] public int z1; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct K3DBoxAry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K3DCurve { }
[StructLayout(LayoutKind.Explicit, Size = 1404)] public unsafe partial struct K3DEle { [FieldOffset(0)] public double EleAddAng; [FieldOffset(8)] public EleTypes EleType; public bool HasNomPosition() => throw new System.NotSupportedException(); [FieldOffset(12)] public K3DEle.PfmyPLY_t PfmyPLY; [FieldOffset(20)] public KBaseGeoEle.GeoTyp iGlsTyp; [FieldOffset(24)] public sbyte q4; [FieldOffset(25)] public uint qtracsy;
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct PfmyPLY_t { [FieldOffset(0)] public K3DGeoEle* plqLnk; }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K3DGeoAny { }
[StructLayout(LayoutKind.Explicit, Size = 1144)] public unsafe partial struct K3DGeoEle { [FieldOffset(0)] public K3DGeoEle.PfmyPLY_t PfmyPLY; [FieldOffset(8)] public int Plct80;
    [StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct PfmyPLY_t { [FieldOffset(0)] public KT33 plLctnM; [FieldOffset(8)] public int plqLctn; }
}
[StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct K3DNurbsCurve { [FieldOffset(0)] public int nap; }
[StructLayout(LayoutKind.Sequential, Size = 568)] public unsafe partial struct K3DNurbsSurface { }
[StructLayout(LayoutKind.Explicit, Size = 48)] public unsafe partial struct K3DP { [FieldOffset(8)] public double X; [FieldOffset(16)] public double Y; [FieldOffset(24)] public double Z; [FieldOffset(16)] public int field_10; [FieldOffset(24)] public int field_18; [FieldOffset(8)] public int field_8; [FieldOffset(32)] public double v; [FieldOffset(40)] public double w; [FieldOffset(8)] public double x; [FieldOffset(16)] public double y; [FieldOffset(24)] public double z; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct K3DSurfaceImsl { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KABaseDscData { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KADscData { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KAbsCurve {
    [StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct KChebyBayesCriter { [FieldOffset(0)] public int degmax; [FieldOffset(4)] public int degmin; [FieldOffset(8)] public int highstep; [FieldOffset(12)] public int highthreshold; [FieldOffset(16)] public int lowstep; [FieldOffset(20)] public int lowthreshold; }
}
[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct KActPntAtt { [FieldOffset(0)] public double TotAtts; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KActPtsAtt { [FieldOffset(0)] public KActPtsAtt.PlatxEaOBf_t PlatxEaOBf;
    [StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct PlatxEaOBf_t { [FieldOffset(0)] public int Platfoq; [FieldOffset(4)] public KActPtsAtt.PlatxEaOBf_t.UMexmwDV_t UMexmwDV;
        [StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct UMexmwDV_t { [FieldOffset(0)] public int IpncFw01kx; [FieldOffset(4)] public int IpncSp01y; [FieldOffset(8)] public int IpncTw01yx; [FieldOffset(12)] public int Spcl; }
    }
}
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KAlgInfo {
    public enum CalcTyp {  }
}
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayA { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayB { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayC { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayD { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayE { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayF { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayG { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayH { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayI { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayJ { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayK { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayL { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KArrayM { [FieldOffset(0)] public uint Cap; [FieldOffset(4)] public int Len; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KAry2 { }
[StructLayout(LayoutKind.Sequential, Size = 6)] public unsafe partial struct KAryLogicals { }
[StructLayout(LayoutKind.Sequential, Size = 68)] public unsafe partial struct KBaseCmm {
    public enum CmmClass {  }
    public enum CmmProto {  }
    public enum DSEType {  }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBaseCurve { }
[StructLayout(LayoutKind.Explicit, Size = 140)] public unsafe partial struct KBaseEnv { [FieldOffset(0)] public KBitFld* LtWh;
    public enum LanguageId {  }
}
[StructLayout(LayoutKind.Explicit, Size = 56)] public unsafe partial struct KBaseGeoEle { [FieldOffset(0)] public KBaseGeoEle.LgeoOABoz_t LgeoOABoz;
    public enum GeoTyp { ARC = 0, Ang = 1, Axi = 2, BEZIER = 3, BSPLINE = 4, CIRCLE = 5, CSl = 6, Cir = 7, Con = 8, Cyl = 9, D2E = 10, D3E = 11, Dis = 12, Eld = 13, Elp = 14, Evo = 15, GeoParObj = 16, Hyd = 17, Hyp = 18, K3DEIsBlock = 19, K3DEIsPath = 20, Lin = 21, PCi = 22, POINT = 23, Pad = 24, Par = 25, Pla = 26, Poi = 27, RSl = 28, SEGMENT = 29, Sph = 30, Srf = 31, Tor = 32, UNDEFINED = 33, Ud = 34, Udf = 35, WpGeoParam = 36, WpGeoScAP = 37, WpGeoScXYZ = 38, WpGeoUcAP = 39, WpGeoUcXYZ = 40 }
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct LgeoOABoz_t { [FieldOffset(0)] public KBaseGeoEle.LgeoOABoz_t.AggIiB_t AggIiB;
        [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct AggIiB_t { [FieldOffset(0)] public KBaseGeoEle.LgeoOABoz_t.AggIiB_t.ArRot_t ArRot;
            [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct ArRot_t { [FieldOffset(0)] public double Dqz; }
        }
    }
}
[StructLayout(LayoutKind.Explicit, Size = 9)] public unsafe partial struct KBaseMutex { [FieldOffset(0)] public int RMHnd; [FieldOffset(4)] public bool ost; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBaseSio { }
[StructLayout(LayoutKind.Sequential, Size = 96)] public unsafe partial struct KBaseSys { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBaseTopoDSWire { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBitFld { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KBool { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBoolXpr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBytes { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct KCPmn { }
[StructLayout(LayoutKind.Sequential, Size = 33)] public unsafe partial struct KCURegKey { }
[StructLayout(LayoutKind.Explicit, Size = 36)] public unsafe partial struct KCheby { [FieldOffset(0)] public int errmax; [FieldOffset(4)] public int extrapol; [FieldOffset(8)] public int itmax; [FieldOffset(12)] public int niter; [FieldOffset(16)] public KAbsCurve.KChebyBayesCriter orderestim; [FieldOffset(24)] public int predict; [FieldOffset(28)] public double toler; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KCmm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KCmmHwPf {
    public enum Bits {  }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KCmmHwSt {
    public enum Bits {  }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KContext { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KCsyType { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KD2 { }
[StructLayout(LayoutKind.Explicit, Size = 80)] public unsafe partial struct KD3 { [FieldOffset(8)] public double I; [FieldOffset(16)] public double J; [FieldOffset(24)] public double K; [FieldOffset(32)] public double a; public void aunk(KD3* p0) => throw new System.NotSupportedException(); public void awjc(double p0, double p1, double p2) => throw new System.NotSupportedException(); [FieldOffset(40)] public double b; [FieldOffset(48)] public double c; [FieldOffset(16)] public int field_10; [FieldOffset(24)] public int field_18; [FieldOffset(8)] public int field_8; [FieldOffset(56)] public double i; [FieldOffset(64)] public double j; [FieldOffset(72)] public double k; [FieldOffset(8)] public double x; [FieldOffset(16)] public double y; [FieldOffset(24)] public double z; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public unsafe partial struct KD3L { [FieldOffset(0)] public double c; [FieldOffset(8)] public double x; [FieldOffset(16)] public double y; [FieldOffset(24)] public double z; [FieldOffset(40)] public double Len; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDB { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KDBAAry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDBGeoPois { }
[StructLayout(LayoutKind.Explicit, Size = 40)] public unsafe partial struct KDMEMsgClt { [FieldOffset(0)] public void* CLMsg; [FieldOffset(8)] public KDMEMsgClt.KLPtr* FLMsg; [FieldOffset(16)] public KDMEMsgClt.KLPtr* LLMsg; [FieldOffset(24)] public KDMEMsgClt.KLPtr* RLMsg; [FieldOffset(32)] public int TCount; [FieldOffset(36)] public int cntn;
    [StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct KLPtr { [FieldOffset(0)] public KDMEMsgClt.KLPtr* Nxt; [FieldOffset(8)] public KDMEMsgClt.KLPtr* prv; }
}
[StructLayout(LayoutKind.Explicit, Size = 9)] public unsafe partial struct KDMEMsgPrt { [FieldOffset(0)] public bool EOP; [FieldOffset(1)] public KLock lck; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KData { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KDscString { }
[StructLayout(LayoutKind.Sequential, Size = 170)] public unsafe partial struct KEnv { }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KEvent { [FieldOffset(0)] public int EvtHnd; }
[StructLayout(LayoutKind.Sequential, Size = 112)] public unsafe partial struct KFile { }
[StructLayout(LayoutKind.Explicit, Size = 148)] public unsafe partial struct KFileIO { [FieldOffset(0)] public int c; [FieldOffset(4)] public int d; [FieldOffset(8)] public int* e; }
[StructLayout(LayoutKind.Explicit, Size = 80)] public unsafe partial struct KFileName { [FieldOffset(56)] public char* Buffer; [FieldOffset(64)] public KFileName.U19_t U19; [FieldOffset(72)] public KFileName.U21_t U21; [FieldOffset(48)] public int field_30;
    public enum FileNamePart {  }
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct U21_t { [FieldOffset(0)] public KString DirNamQv; }
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct U19_t { [FieldOffset(0)] public int Trc; }
}
[StructLayout(LayoutKind.Sequential, Size = 56)] public unsafe partial struct KFontInfo { }
[StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct KGauss { [FieldOffset(0)] public double errmax; [FieldOffset(8)] public int itmax; [FieldOffset(12)] public int niter; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KGeomLot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KGlobalEventFlagAry { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct KGmn { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KI2Vec { }
[StructLayout(LayoutKind.Explicit, Size = 649)] public unsafe partial struct KI3DBaseEle { [FieldOffset(0)] public KI3DBaseEle.PfmyPLY_t PfmyPLY;
    [StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct PfmyPLY_t { [FieldOffset(0)] public KT33 plLctnM; [FieldOffset(8)] public int plqLctn; }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KI3DDir { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KI3DPoint { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KI3DPtDi { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KI4Intrvals { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KIMmn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KIStr { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KIVec { }
[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct KIdxString { [FieldOffset(0)] public int slineLength; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KInt { [FieldOffset(0)] public int Num; }
[StructLayout(LayoutKind.Sequential, Size = 160)] public unsafe partial struct KIterInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KLimits { }
[StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct KLock { [FieldOffset(0)] public KBaseMutex mtx; [FieldOffset(8)] public KLock.vtx_t vtx;
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct vtx_t { [FieldOffset(0)] public int EvtHnd; }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KLtzProtocol { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KM22 { }
[StructLayout(LayoutKind.Sequential, Size = 80)] public unsafe partial struct KM33 { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct KMmn { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct KNStr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KNameAry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCAISQdsLines { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCGroupEnumerator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCGroupGenerator {
    [StructLayout(LayoutKind.Sequential, Size = 1194)] public unsafe partial struct FaceStruct { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCSrfGroupGenerator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCXDEDocArray { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KP2 { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KP3 { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KPerfTimer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KPriPloSrv { }
[StructLayout(LayoutKind.Sequential, Size = 168)] public unsafe partial struct KQ6NBl { }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct KQArg { [FieldOffset(0)] public int Plctjw; [FieldOffset(4)] public KQArg.U20_t U20;
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct U20_t { [FieldOffset(0)] public int Blnk; [FieldOffset(4)] public int Ls; }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQAryGrowBy16ZBSlots { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQAryGrowByN_4_64_0 { }
[StructLayout(LayoutKind.Explicit, Size = 624)] public unsafe partial struct KQBaseIpState { [FieldOffset(0)] public od Ank;
    public enum LevelType { CLOSED_LEV = 0, ERROR_LEV = 1, INIT_LEV = 2, OPEN_LEV = 3, UNWIND_WRAP = 4, WILL_UNWIND = 5 }
    public enum IpKeys { EQU_KEY = 0, FREEZE_KEY = 1 }
}
[StructLayout(LayoutKind.Sequential, Size = 148)] public unsafe partial struct KQBaseNBl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBAAry { }
[StructLayout(LayoutKind.Sequential, Size = 96)] public unsafe partial struct KQDBAxi { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBBoo { }
[StructLayout(LayoutKind.Sequential, Size = 80)] public unsafe partial struct KQDBChs { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBCmm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBCxc { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KQDBDvc { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KQDBEsy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBLongString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBPtd {
    [StructLayout(LayoutKind.Sequential, Size = 64)] public unsafe partial struct Item { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBRea { }
[StructLayout(LayoutKind.Sequential, Size = 176)] public unsafe partial struct KQDBSpd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBTol { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBTre { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBsNameMap { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBsSeaList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDMEIO { }
[StructLayout(LayoutKind.Explicit, Size = 1032)] public unsafe partial struct KQDMEXeEng { [FieldOffset(292)] public KQDMEXeEng.DMEToolList_t DMEToolList; [FieldOffset(300)] public bool _Redo; [FieldOffset(301)] public IppDME.KDMETaskTbl btsk; [FieldOffset(309)] public KQDMEIO* clrh; [FieldOffset(284)] public int field_11C; [FieldOffset(317)] public int leng;
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct DMEToolList_t { }
}
[StructLayout(LayoutKind.Sequential, Size = 92)] public unsafe partial struct KQDasDfq { }
[StructLayout(LayoutKind.Sequential, Size = 176)] public unsafe partial struct KQDasPos { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDasValue { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDataTypeDef { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDevTbl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQGpt { }
[StructLayout(LayoutKind.Sequential, Size = 44)] public unsafe partial struct KQHistory { }
[StructLayout(LayoutKind.Explicit, Size = 76)] public unsafe partial struct KQIp { [FieldOffset(0)] public int EnvrE53Sv; [FieldOffset(4)] public int RunMode; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct KQIpArg { [FieldOffset(0)] public KQIpArgs* a; [FieldOffset(8)] public int b; [FieldOffset(12)] public int c; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQIpArgList { }
[StructLayout(LayoutKind.Sequential, Size = 33)] public unsafe partial struct KQIpArgs { }
[StructLayout(LayoutKind.Explicit, Size = 56)] public unsafe partial struct KQIpArgsEco { [FieldOffset(48)] public KQIpArgsEco.U20_t U20; [FieldOffset(40)] public int field_28;
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct U20_t { [FieldOffset(0)] public int Ls; }
}
[StructLayout(LayoutKind.Sequential, Size = 112)] public unsafe partial struct KQIpCycleTimes { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQIpPhaseQueues { }
public enum KQIpStateVar { IpStaPaused = 0 }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQIpXeEng { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQNGraph { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQPPSBuf { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQPloSrv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQPriSrv { }
[StructLayout(LayoutKind.Sequential, Size = 6)] public unsafe partial struct KQRelations { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQSecurity { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQSioChannels { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQStack { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQStackItm { }
[StructLayout(LayoutKind.Sequential, Size = 112)] public unsafe partial struct KQTimeStats { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQdsDataBaseTable { }
[StructLayout(LayoutKind.Sequential, Size = 48)] public unsafe partial struct KR22 { }
[StructLayout(LayoutKind.Explicit, Size = 89)] public unsafe partial struct KR33 { [FieldOffset(0)] public int id; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KR8Xpr { }
[StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct KReal { [FieldOffset(0)] public KReal.U4_t U4;
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct U4_t { [FieldOffset(0)] public int R8v; }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KShapePtrAry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KSimpleAxi { }
[StructLayout(LayoutKind.Sequential, Size = 124)] public unsafe partial struct KSimpleGeoBase { }
[StructLayout(LayoutKind.Sequential, Size = 33)] public unsafe partial struct KSimpleRegKey { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public unsafe partial struct KSio { }
[StructLayout(LayoutKind.Explicit, Size = 21)] public unsafe partial struct KSioDevTbl { [FieldOffset(0)] public KSioDevTbl.U6_t U6;
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct TblItm { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct U6_t { [FieldOffset(0)] public int Tpct; }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KSort { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KSortItem { }
[StructLayout(LayoutKind.Explicit, Size = 32)] public unsafe partial struct KState { [FieldOffset(0)] public KState.U7_t U7; [FieldOffset(8)] public KState.U9_t U9;
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct U9_t { [FieldOffset(0)] public bool trc; }
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct U7_t { [FieldOffset(0)] public FsmTransitStatId evr; }
}
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KStringList { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KStringStringMap { }
[StructLayout(LayoutKind.Explicit, Size = 121)] public unsafe partial struct KSys { [FieldOffset(0)] public int IrpButtonClick; [FieldOffset(4)] public int enaUsrAbort; [FieldOffset(8)] public int enaUsrStop; }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KSysBaseCurve {
    public enum CurveRprs { BSpline = 0, Bezier = 1, CONIC = 2, Generic = 3, cvePCV = 4 }
    public enum CurveDim { Dim1D = 0, Dim2 = 1, Dim3 = 2, Dim3D = 3, THREE = 4, TWO = 5, cveD2 = 6 }
}
[StructLayout(LayoutKind.Sequential, Size = 112)] public unsafe partial struct KSysDMEPosTbl { }
[StructLayout(LayoutKind.Explicit, Size = 128)] public unsafe partial struct KT33 { [FieldOffset(0)] public KD3 q; }
[StructLayout(LayoutKind.Sequential, Size = 32)] public unsafe partial struct KTaggedStr { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public unsafe partial struct KThread { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KTimeBits { }
[StructLayout(LayoutKind.Explicit, Size = 44)] public unsafe partial struct KTimeStamp { [FieldOffset(8)] public int Day; [FieldOffset(12)] public int Hour; [FieldOffset(16)] public int Min; [FieldOffset(20)] public int Mon; [FieldOffset(24)] public int Msec; [FieldOffset(28)] public int Sec; [FieldOffset(32)] public int WDay; [FieldOffset(36)] public int YDay; [FieldOffset(40)] public int Year; [FieldOffset(0)] public int field_0; }
[StructLayout(LayoutKind.Explicit, Size = 128)] public unsafe partial struct KTriHedron { [FieldOffset(0)] public int O; [FieldOffset(4)] public KD3 X; [FieldOffset(12)] public KD3 Z; [FieldOffset(20)] public KD3L dirU; [FieldOffset(28)] public KD3L dirW; [FieldOffset(36)] public int du; [FieldOffset(40)] public int dv; [FieldOffset(44)] public KD3 m_X; [FieldOffset(52)] public KD3 m_Y; [FieldOffset(60)] public KTriHedron.pt_t pt; [FieldOffset(68)] public int ul;
    [StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct pt_t { [FieldOffset(0)] public int x; [FieldOffset(4)] public int y; [FieldOffset(8)] public int z; }
}
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KUIVec { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KV2 { }
[StructLayout(LayoutKind.Explicit, Size = 96)] public unsafe partial struct KV3 { [FieldOffset(8)] public double I; [FieldOffset(16)] public double J; [FieldOffset(24)] public double K; [FieldOffset(32)] public KV3.U3_t U3; [FieldOffset(40)] public KV3.U4_t U4; [FieldOffset(48)] public KV3.U5_t U5; [FieldOffset(8)] public double X; [FieldOffset(16)] public double Y; [FieldOffset(24)] public double Z; [FieldOffset(56)] public double a; [FieldOffset(64)] public double b; [FieldOffset(72)] public double c; [FieldOffset(16)] public int field_10; [FieldOffset(24)] public int field_18; [FieldOffset(8)] public int field_8; [FieldOffset(80)] public double v; [FieldOffset(88)] public double w; [FieldOffset(8)] public double x; [FieldOffset(16)] public double y; [FieldOffset(24)] public double z;
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct U3_t { [FieldOffset(0)] public KV3.U3_t.VcPfa_t VcPfa;
        [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct VcPfa_t { [FieldOffset(0)] public int IpncSb32y; }
    }
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct U4_t { [FieldOffset(0)] public KV3.U4_t.VcP321_t VcP321;
        [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct VcP321_t { [FieldOffset(0)] public int IpncTw01y; }
    }
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct U5_t { [FieldOffset(0)] public KV3.U5_t.VcP4BC_t VcP4BC;
        [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct VcP4BC_t { [FieldOffset(0)] public int IpncFw01k; }
    }
}
[StructLayout(LayoutKind.Sequential, Size = 40)] public unsafe partial struct KV4 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KValidI4 { }
[StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct KValidR8 { [FieldOffset(0)] public bool tl; [FieldOffset(1)] public double x; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KVarTable { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KVec { }
[StructLayout(LayoutKind.Sequential, Size = 216)] public unsafe partial struct KVisuTool { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KWString { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public unsafe partial struct KWinState { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KXYAry { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KXYZAry { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KXYZWAry { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KYStr { }
public enum LogEnums { INFO_ = 0 }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct MMgt_TShared { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct NCollection_AuxArray_1CadQds3DPnt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct NCollection_BaseAllocator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct NCollection_BaseVector {
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct NCollection_IncAllocator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct NCollection_ListNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct NxDB {
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQAryPtrGrowBy1Block { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct PrsMgr_Presentations { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct QdsPntsBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Quantity_Color { }
/// <summary>
/// This stub's Quantity_NameOfColor has no members, unlike Open CASCADE, which names hundreds of
/// colours such as Quantity_NOC_BLACK, so no colour can be named through this enum here.
/// </summary>
public enum Quantity_NameOfColor {  }
/// <summary>
/// This stub holds only Quantity_TOC_RGB, with value 0 as in Open CASCADE, but it lacks that enum's
/// other members, such as Quantity_TOC_HLS.
/// </summary>
public enum Quantity_TypeOfColor { Quantity_TOC_RGB = 0 }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct SelectMgr_SequenceOfSelection { }
[StructLayout(LayoutKind.Sequential, Size = 1112)] public unsafe partial struct ShapeAnalysis_Surface { }
public enum SpecialCsy { Global = 0 }
[StructLayout(LayoutKind.Sequential, Size = 369)] public unsafe partial struct Standard_Transient { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Standard_Type { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct StringTrimCodes { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TColStd_Array1OfInteger { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct TColStd_Array1OfReal { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TColStd_ListOfInteger { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TColStd_ListOfTransient { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TColStd_SequenceOfReal { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct TColgp_Array1OfPnt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TColgp_Array2OfPnt { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct TColgp_HArray1OfPnt { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct TCollection_BaseSequence { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TDF_Attribute { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TDF_AttributeIterator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TDF_ChildIterator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TDF_Label { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TDF_LabelNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TDF_TagSource { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TDataStd_TreeNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TNaming_NamedShape { }
/// <summary>
/// This stub numbers the orientations EXTERNAL 0, FORWARD 1, INTERNAL 2 and REVERSED 3 and drops
/// the TopAbs_ prefix, unlike Open CASCADE, whose TopAbs_FORWARD is 0, TopAbs_REVERSED 1,
/// TopAbs_INTERNAL 2 and TopAbs_EXTERNAL 3. An integer passed between this enum and the library's
/// therefore names a different orientation, except INTERNAL.
/// </summary>
public enum TopAbs_Orientation { EXTERNAL = 0, FORWARD = 1, INTERNAL = 2, REVERSED = 3 }
/// <summary>
/// This stub holds four members numbered EDGE 0, SHAPE 1, VERTEX 2 and WIRE 3, unlike Open CASCADE.
/// There, TopAbs_COMPOUND through TopAbs_SHAPE run from 0 to 8, with TopAbs_WIRE 5, TopAbs_EDGE 6,
/// TopAbs_VERTEX 7 and TopAbs_SHAPE 8, so the integer values here name other shape types there.
/// </summary>
public enum TopAbs_ShapeEnum { TopAbs_EDGE = 0, TopAbs_SHAPE = 1, TopAbs_VERTEX = 2, TopAbs_WIRE = 3 }
[StructLayout(LayoutKind.Sequential, Size = 28)] public unsafe partial struct TopExp_Explorer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopLoc_Location { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopLoc_SListOfItemLocation { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopTools_DataMapOfShapeInteger { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopTools_DataMapOfShapeListOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopTools_DataMapOfShapeShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopTools_ListOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopTools_MapOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopTools_SequenceOfShape { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopoDS_Compound { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct TopoDS_Edge { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct TopoDS_Face { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct TopoDS_Iterator { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopoDS_ListIteratorOfListOfShape { }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct TopoDS_Shape { [FieldOffset(0)] public void* m_shape; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopoDS_Shell { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TopoDS_TShape { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct TopoDS_Vertex { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct TopoDS_Wire { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct V3d_View { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct XCAFDoc_DataMapOfShapeLabel { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct XCAFDoc_GraphNode { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct XCAFDoc_Location { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct aaa { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct acn { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct acp { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct acv {
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct acw { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct acx {
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct Iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct acy { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct ade { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct ado { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct ags { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct agt { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct agv { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct aod { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct aoe { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct aof { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct aog { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct aoh { }
[StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct apk { [FieldOffset(12)] public uint field_C; }
[StructLayout(LayoutKind.Sequential, Size = 7)] public unsafe partial struct apl { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct apm { [FieldOffset(16)] public uint field_10; [FieldOffset(4)] public uint field_4; }
[StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct app { [FieldOffset(12)] public uint field_C; }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct aqv { [FieldOffset(0)] public int Plctiw; [FieldOffset(4)] public aqv.KLPtr* Plquay;
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KLPtr { [FieldOffset(0)] public aqv.KLPtr* Plqrat; }
}
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct ars { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct art { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct aw { [FieldOffset(0)] public int m; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct ay { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct az { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct ba { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct bbh {
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KLPtr { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct bc { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct bd {
    [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KLPtr { }
}
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct be { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct bf { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct bg { }
[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct bj { [FieldOffset(16)] public int b; [FieldOffset(20)] public uint c; [FieldOffset(4)] public int field_4; [FieldOffset(8)] public uint field_8; }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct bjy { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct bjz { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct bk { [FieldOffset(0)] public uint size; [FieldOffset(4)] public double* val; }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct bka { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct bm { [FieldOffset(0)] public uint val; }
[StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct bo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct bp { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct bq { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct br { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct bt { [FieldOffset(0)] public uint Ds; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct bv { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct bx { [FieldOffset(0)] public int** Pidx; }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct bxv { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct ca { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct cb { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct cc { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct dyj { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct emg { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public unsafe partial struct gp_Ax1 { }
[StructLayout(LayoutKind.Sequential, Size = 80)] public unsafe partial struct gp_Ax3 { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct gp_Dir { }
[StructLayout(LayoutKind.Sequential, Size = 72)] public unsafe partial struct gp_Mat { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct gp_Pln { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct gp_Pnt { }
[StructLayout(LayoutKind.Sequential, Size = 96)] public unsafe partial struct gp_Trsf { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct gp_XYZ { }
public enum iXYZ {  }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct jz { [FieldOffset(0)] public uint blocksize; [FieldOffset(4)] public uint size; [FieldOffset(8)] public uint val; }
[StructLayout(LayoutKind.Explicit, Size = 36)] public unsafe partial struct ka { [FieldOffset(24)] public uint blocksize; [FieldOffset(16)] public int field_10; [FieldOffset(4)] public int field_4; [FieldOffset(8)] public uint field_8; [FieldOffset(28)] public uint size; [FieldOffset(32)] public uint val; }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct lu { [FieldOffset(0)] public uint b; [FieldOffset(4)] public bool* d; }
[StructLayout(LayoutKind.Explicit, Size = 36)] public unsafe partial struct lw { [FieldOffset(16)] public uint a; [FieldOffset(20)] public int b; [FieldOffset(24)] public int c; [FieldOffset(28)] public bool* d; [FieldOffset(4)] public int field_4; [FieldOffset(8)] public uint field_8; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct lx { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct oc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct od { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct oe { [FieldOffset(16)] public uint field_10; [FieldOffset(4)] public int field_4; [FieldOffset(8)] public uint field_8; }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct qds_cprccm_t { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct qds_diofs_t { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct qds_kynstv_t { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct tm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct vq { }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct ys { [FieldOffset(0)] public uint blocksize; [FieldOffset(4)] public uint size; [FieldOffset(8)] public uint val; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct yt { }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct yu { [FieldOffset(0)] public uint blocksize; [FieldOffset(4)] public uint size; [FieldOffset(8)] public uint val; }
[StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct yv { [FieldOffset(0)] public uint blocksize; [FieldOffset(4)] public uint size; [FieldOffset(8)] public uint val; }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct yx { [FieldOffset(0)] public uint blocksize; [FieldOffset(4)] public uint size; [FieldOffset(8)] public uint val; }
[StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct yz { [FieldOffset(0)] public uint blocksize; [FieldOffset(4)] public uint size; [FieldOffset(8)] public uint val; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct za { [FieldOffset(0)] public uint blocksize; [FieldOffset(4)] public uint size; [FieldOffset(8)] public uint val; }
[StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct zb { [FieldOffset(0)] public uint Ds; [FieldOffset(4)] public uint blocksize; [FieldOffset(8)] public uint size; [FieldOffset(12)] public uint val; }
namespace Apl
{
    [StructLayout(LayoutKind.Sequential, Size = 336)] public unsafe partial struct KQDBByteStream { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBXml { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBZipString { }
}
namespace DBs
{
    public enum DBsU { BBasDBs = 0, NODE = 1, None = 2, UNDEF = 3, Undefined = 4, _BOOLEAN = 5, _NONE_ = 6 }
    [StructLayout(LayoutKind.Explicit, Size = 36)] public unsafe partial struct KBaseStatement { [FieldOffset(0)] public DBs.KQDBSym* a; [FieldOffset(4)] public DBs.KBaseStatement.StatemntType b; [FieldOffset(12)] public DBs.KBaseStatement.c_t c; [FieldOffset(20)] public int d; [FieldOffset(24)] public int e; [FieldOffset(28)] public int f;
        public enum StatemntType { dALV = 0, dALV2 = 1, dALV3 = 2, dANPT = 3, dLCC = 4, dNN = 5, dNONE = 6, kTsComment = 7, kTsKwkOData = 8, kTsKwkOParm = 9, kTsUnknown = 10 }
        [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct c_t { [FieldOffset(0)] public uint b; }
    }
    [StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct KDscStatement { [FieldOffset(0)] public int c; [FieldOffset(4)] public KString l; [FieldOffset(12)] public uint m; [FieldOffset(16)] public byte* w; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KIDBs3DPoint { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KIDBs3DPtDi { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] public unsafe partial struct KIQNamBlk { }
    [StructLayout(LayoutKind.Sequential, Size = 9)] public unsafe partial struct KIQSubTypeQObj { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KQAdrSizeItem { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KQBTData { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQBTNamePage { }
    [StructLayout(LayoutKind.Sequential, Size = 84)] public unsafe partial struct KQBTPgItm { }
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KQBaseANPt { [FieldOffset(0)] public int Typ; [FieldOffset(4)] public CsyTyp g; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQBaseAPt { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQBaseBTPage { }
    [StructLayout(LayoutKind.Sequential, Size = 5)] public unsafe partial struct KQBaseDBData { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQBaseEle { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQBaseEva { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQBaseNPt { }
    [StructLayout(LayoutKind.Sequential, Size = 296)] public unsafe partial struct KQCommand { }
    [StructLayout(LayoutKind.Sequential, Size = 66)] public unsafe partial struct KQCsyName { }
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KQDBAPt { [FieldOffset(0)] public DBs.KIDBs3DPtDi Px; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBARS { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KQDBAln { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBAny { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] public unsafe partial struct KQDBCsy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBData { }
    [StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct KQDBDscObj { [FieldOffset(0)] public bool IsReadOnly; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBDscSubType { }
    [StructLayout(LayoutKind.Explicit, Size = 1008)] public unsafe partial struct KQDBEle { [FieldOffset(0)] public int A; [FieldOffset(4)] public DBs.KQCsyName z; }
    [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct KQDBEva { [FieldOffset(0)] public DBs.KQBaseEva Nbase; }
    [StructLayout(LayoutKind.Sequential, Size = 104)] public unsafe partial struct KQDBFed { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBHis { }
    [StructLayout(LayoutKind.Explicit, Size = 224)] public unsafe partial struct KQDBHrc { public DBs.KQDBHrc* Construct(DBs.DBsU p0, byte* p1, int p2, int p3) => throw new System.NotSupportedException(); public DBs.KQDBHrc* Construct(DBs.DBsU p0, KString* p1, int p2, int p3) => throw new System.NotSupportedException(); public DBs.KQDBHrc* Construct(DBs.KIQNamBlk* p0, int p1) { fixed (DBs.KQDBHrc* a = &this) return Make(a, p0); } public unsafe delegate DBs.KQDBHrc* Maker(DBs.KQDBHrc* a, DBs.KIQNamBlk* n); /* the DB records' stand-in (Module1) sets it */ public static Maker Make; [FieldOffset(0)] public DBs.KQDBHrc.In_t* In;
        [StructLayout(LayoutKind.Explicit, Size = 8)] public unsafe partial struct In_t { [FieldOffset(0)] public DBs.KQRAB* Activ_his1; }
    }
    [StructLayout(LayoutKind.Sequential, Size = 160)] public unsafe partial struct KQDBIcn { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBLgd { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBListData { }
    [StructLayout(LayoutKind.Sequential, Size = 264)] public unsafe partial struct KQDBLong { }
    [StructLayout(LayoutKind.Sequential, Size = 340)] public unsafe partial struct KQDBMsk { public struct CellAtn_t { public int Line; }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct MskFld { }
    }
    [StructLayout(LayoutKind.Explicit, Size = 100)] public unsafe partial struct KQDBNPt { [FieldOffset(0)] public DBs.KQBaseNPt Nbase; [FieldOffset(8)] public DBs.KIDBs3DPtDi Px; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBNamBlk { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] public unsafe partial struct KQDBName { }
    [StructLayout(LayoutKind.Sequential, Size = 104)] public unsafe partial struct KQDBNameList { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KQDBObj { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBPcd { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBPrb { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBPri { }
    [StructLayout(LayoutKind.Sequential, Size = 160)] public unsafe partial struct KQDBPrt { }
    [StructLayout(LayoutKind.Sequential, Size = 276)] public unsafe partial struct KQDBQue { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBSAD { }
    [StructLayout(LayoutKind.Sequential, Size = 104)] public unsafe partial struct KQDBSND { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBSqO { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBSta { }
    [StructLayout(LayoutKind.Sequential, Size = 116)] public unsafe partial struct KQDBStr { }
    [StructLayout(LayoutKind.Sequential, Size = 168)] public unsafe partial struct KQDBSubQObj { }
    [StructLayout(LayoutKind.Sequential, Size = 264)] public unsafe partial struct KQDBSym { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBTqd { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KQDBTra { }
    [StructLayout(LayoutKind.Explicit, Size = 328)] public unsafe partial struct KQDBTxt { [FieldOffset(0)] public int Lfns; [FieldOffset(4)] public int g; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBUVS { }
    [StructLayout(LayoutKind.Sequential, Size = 72)] public unsafe partial struct KQDBV3V3 { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBVFR { }
    [StructLayout(LayoutKind.Sequential, Size = 164)] public unsafe partial struct KQDBVec { }
    [StructLayout(LayoutKind.Sequential, Size = 176)] public unsafe partial struct KQDBWkP { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQDBXPa { }
    [StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct KQDBsDsc { [FieldOffset(0)] public int __Ix01DI;
        [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct Hdr { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KQDBsName { }
    [StructLayout(LayoutKind.Explicit, Size = 20)] public unsafe partial struct KQDataBase { [FieldOffset(0)] public int PageId; }
    [StructLayout(LayoutKind.Sequential, Size = 200)] public unsafe partial struct KQDataBaseTable { }
    [StructLayout(LayoutKind.Explicit, Size = 112)] public unsafe partial struct KQDscNamBlk { [FieldOffset(0)] public DBs.KQDscNamBlk.Stor_t Stor;
        [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct Stor_t { [FieldOffset(0)] public uint DBA; }
    }
    [StructLayout(LayoutKind.Explicit, Size = 336)] public unsafe partial struct KQDscStatement { [FieldOffset(0)] public DBs.KBaseStatement c; [FieldOffset(8)] public KString m; [FieldOffset(16)] public uint p; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQHdr { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public unsafe partial struct KQNamBlk { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQNameAry { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KQPtsRAB { }
    [StructLayout(LayoutKind.Explicit, Size = 32)] public unsafe partial struct KQRAB { [FieldOffset(0)] public uint a; [FieldOffset(4)] public uint b; }
    [StructLayout(LayoutKind.Sequential, Size = 300)] public unsafe partial struct KQShrDataBase { }
    [StructLayout(LayoutKind.Sequential, Size = 140)] public unsafe partial struct KQWldName { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KQWldNameData { }
    [StructLayout(LayoutKind.Explicit, Size = 12)] public unsafe partial struct KTag { [FieldOffset(0)] public DBs.TQDBOrderHelp Tag_hlpfkt; [FieldOffset(4)] public int Tag_id; [FieldOffset(8)] public int Tag_id2; }
    [StructLayout(LayoutKind.Sequential, Size = 80)] public unsafe partial struct KV7 { }
    [StructLayout(LayoutKind.Explicit, Size = 168)] public unsafe partial struct KV7NPt { [FieldOffset(0)] public double Approach; [FieldOffset(0)] public K3DP P; [FieldOffset(48)] public KD3L L; [FieldOffset(8)] public DBs.KV7NPt.Dir_t Dir; [FieldOffset(16)] public double J; [FieldOffset(24)] public double K; [FieldOffset(40)] public double M; [FieldOffset(48)] public double MaxForce; [FieldOffset(56)] public DBs.NPtType N; [FieldOffset(60)] public double O; [FieldOffset(76)] public DBs.KV7NPt.ScaIntTypes Pbimd; [FieldOffset(84)] public DBs.NPtType PoiType; [FieldOffset(88)] public DBs.KV7NPt.Point_t Point; [FieldOffset(96)] public double Rtp; [FieldOffset(104)] public double Speed; [FieldOffset(112)] public double StepWeight; [FieldOffset(120)] public int a; public DBs.KV7NPt* attx(uint p0, int p1) { fixed (DBs.KV7NPt* p = &this) return p; } [FieldOffset(124)] public int b; [FieldOffset(128)] public int c; [FieldOffset(132)] public KString d; [FieldOffset(140)] public double rad; [FieldOffset(148)] public uint typ;
        [StructLayout(LayoutKind.Explicit, Size = 32)] public unsafe partial struct ScaIntTypes { [FieldOffset(0)] public double X; [FieldOffset(8)] public double Y; [FieldOffset(16)] public double Z; public static DBs.KV7NPt.ScaIntTypes sitNoIntervention; }
        [StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct Point_t { [FieldOffset(0)] public double I; [FieldOffset(8)] public double J; [FieldOffset(16)] public double K; }
        [StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct Dir_t { [FieldOffset(0)] public double I; [FieldOffset(8)] public double J; [FieldOffset(16)] public double K; }
    }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KV7NPtAry { }
    public enum NPtType { CLXY = 0, MRK = 1, PtBarycenter = 2, PtCrvIntersect = 3, PtCubBezKnot = 4, PtIntersectOnLocus = 5, SING = 6, XYZ = 7 }
    public enum TQDBOrderHelp {  }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TypeId {
        public enum QDaTy { AComputeCell = 0, AF2_Character = 1, ANam = 2, APt = 3, Csys = 4, DOUBLE = 5, Eva = 6, Frame = 7, GUID = 8, His = 9, INT = 10, MATRIX = 11, NPt = 12, NullTyp = 13, PUnEq = 14, QDB_Array = 15, QDB_Boolean = 16, QDB_Class = 17, QDB_Integer = 18, QDB_Longstring = 19, QDB_Parameter = 20, QDB_Point = 21, QDB_Range = 22, QDB_Real = 23, QDB_Selection = 24, QDB_Sound = 25, QDB_Struct = 26, QDaKQA = 27, QDaKQB = 28, QDaKQC = 29, QDaKQD = 30, QDaKQJ = 31, QDaKQK = 32, QDaKQS = 33, QDaKQT = 34, QDaTy_KNamingBlock = 35, QDaTy_KQDBQue = 36, QDaTy_KQDBSta = 37, QDaTy_LongBinary = 38, QDaTy_LongText = 39, QDaTy_PictSTRICN_Namings = 40, QDaTy_String = 41, QDaTy_Text = 42, QDaTy_Undef = 43, QDaTy_Xml = 44, QDaTy_ZipBinary = 45, QDaTy_ZipString = 46, QDaTy_ZipText = 47, QDaTy_ZipXml = 48, QDmskTy = 49, QDtFed = 50, QDtPcd = 51, QDtSad = 52, QDtSetpoint = 53, QTySgd = 54, STRING = 55, Snd = 56, TIME = 57, Trafo = 59, VECTOR = 60, Vecteur = 61, fcfs = 62, kuiQVAPt = 63, kuiQVEle = 64, kuiQVEva = 65, kuiQVHis = 66, kuiQVHrc = 67, kuiQVNPt = 68, kuiQVWkP = 69, pris = 70, prots = 71, selist = 72, subrs = 73, xpas = 74 }
    }
}
namespace GSys
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct GSysContouring { }
}
namespace IppDME
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBaseDMEXeEng { }
    [StructLayout(LayoutKind.Explicit, Size = 112)] public unsafe partial struct KDMEAlignment { [FieldOffset(0)] public IppDME.KDMEAlignment.PrimU_t PrimU; [FieldOffset(8)] public IppDME.KDMEAlignment.SecU_t SecU; [FieldOffset(16)] public bool sLock;
        [StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct PrimU_t { [FieldOffset(0)] public IppDME.KITCCV3 V; [FieldOffset(8)] public KD3 VecDir; }
        [StructLayout(LayoutKind.Explicit, Size = 16)] public unsafe partial struct SecU_t { [FieldOffset(0)] public IppDME.KITCCV3 V; [FieldOffset(8)] public KD3 VecDir; }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDMEDSE { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDMEDir { }
    [StructLayout(LayoutKind.Sequential, Size = 1210)] public unsafe partial struct KDMEKMG { }
    [StructLayout(LayoutKind.Sequential, Size = 36)] public unsafe partial struct KDMEMsg { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDMEPoint { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDMEPos { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDMEPosTbl { }
    [StructLayout(LayoutKind.Explicit, Size = 108)] public unsafe partial struct KDMEQualAtf { [FieldOffset(72)] public double field_48; [FieldOffset(104)] public int field_68; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KDMETaskTbl {
        [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct TaskId { }
    }
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct KITCCV3 { [FieldOffset(0)] public DMECsy CLSID; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KLtzMsg { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] public unsafe partial struct KTraChain { [FieldOffset(0)] public DMECsy ths; }
}
namespace OCAS
{
    [StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KBaseTopoDSEdge { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KBaseTopoDSFace { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KDocPtrAry { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KDocRefAry { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KGenPntData { }
    [StructLayout(LayoutKind.Sequential, Size = 600)] public unsafe partial struct KGenPtsOnCyl { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe partial struct KGenPtsOnPla { public bool MIsPntInsideShape(K3DP* p0) => throw new System.NotSupportedException(); [FieldOffset(0)] public double m_distClpSE; }
    [StructLayout(LayoutKind.Sequential, Size = 260)] public unsafe partial struct KGenPtsOnSrf { }
    [StructLayout(LayoutKind.Sequential, Size = 56)] public unsafe partial struct KGeomCrv { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KGeomFace { }
    [StructLayout(LayoutKind.Sequential, Size = 104)] public unsafe partial struct KGeomPla { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] public unsafe partial struct KGeomSurface { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KOCAISConstructShape { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KOCAISCtx { }
    [StructLayout(LayoutKind.Sequential, Size = 28)] public unsafe partial struct KOCAISGroupedShape { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KOCAISObj { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KOCAISQdsPnts { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCAISShape { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCAISSimpleTool { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KOCAISTexturedShape { }
    [StructLayout(LayoutKind.Sequential, Size = 44)] public unsafe partial struct KOCColorItem { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KOCColorTable { }
    [StructLayout(LayoutKind.Sequential, Size = 124)] public unsafe partial struct KOCCompositeGroup { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] public unsafe partial struct KOCCylGroupGenerator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCFacesNrmDirSorter { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCGearCreator { }
    [StructLayout(LayoutKind.Explicit, Size = 88)] public unsafe partial struct KOCGroup { [FieldOffset(8)] public int GeoType; [FieldOffset(40)] public int HashCode; [FieldOffset(48)] public byte Hide; [FieldOffset(28)] public sbyte* NameBuffer; [FieldOffset(36)] public int NameLength; [FieldOffset(64)] public double Transparency; [FieldOffset(72)] public OCAS.KOCCompositeGroup* c_Composite; [FieldOffset(8)] public int geoTyp; [FieldOffset(48)] public byte isHidden; [FieldOffset(80)] public int page;
        [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct HashCode_t { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCHashTable { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public unsafe partial struct KOCOriTbl { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KOCOrientItem { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCOrientIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCShapeGroup { }
    [StructLayout(LayoutKind.Sequential, Size = 216)] public unsafe partial struct KOCSprocketCreator { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KOCStrip { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KOCTDFLabel { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct KOCTDSShape { public bool MIsSame(OCAS.KOCTDSShape* p0) => throw new System.NotSupportedException(); public bool ValidData() => throw new System.NotSupportedException(); public OCAS.KOCTDSShape* avme(OCAS.KOCTDSShape* p0) => throw new System.NotSupportedException(); public OCAS.KOCTDSShape* avme() { fixed (OCAS.KOCTDSShape* p = &this) { NativeHeap.Zero((byte*)p, (uint)sizeof(OCAS.KOCTDSShape)); return p; } } public bool bhyt(OCAS.KOCTDSShape* p0) => throw new System.NotSupportedException(); public void bhza(K3DP* p0, KD3* p1, K3DP* p2, KD3* p3) => throw new System.NotSupportedException(); public void bhzb(K3DP* p0) => throw new System.NotSupportedException(); public void bhzc(OCAS.KGeomPla* p0) => throw new System.NotSupportedException(); }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KOCTDSShapeItEdge { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] public unsafe partial struct KOCTDSShapeIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct KOCView { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct KOCViewer { }
    [StructLayout(LayoutKind.Explicit, Size = 120)] public unsafe partial struct KOCXDEDoc { public OCAS.KOCOriTbl* GetOriTbl() => throw new System.NotSupportedException(); [FieldOffset(0)] public char* PkPath; [FieldOffset(64)] public char* file; [FieldOffset(88)] public TopoDS_Shape m_Main; [FieldOffset(80)] public OCAS.KOCGroup* m_NumGr; [FieldOffset(32)] public OCAS.KOCOriTbl* m_pTable; [FieldOffset(72)] public char* name; [FieldOffset(48)] public bool bNomSrfUpd;
        public unsafe delegate bool CadFileReader(KOCXDEDoc* doc, KString* file);
    }
    [StructLayout(LayoutKind.Sequential, Size = 32)] public unsafe partial struct KOCXDEDocRef { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct KOCXDESession { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KTopoDSFace { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KTopoDSShape { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct KTopoDSWire { }
    [StructLayout(LayoutKind.Explicit, Size = 24)] public unsafe partial struct KView { [FieldOffset(0)] public int AppMousePosX; [FieldOffset(4)] public int AppMousePosY; [FieldOffset(8)] public int Vpw; [FieldOffset(12)] public int c_Parent; [FieldOffset(16)] public int c_XOld; [FieldOffset(20)] public int c_YOld; }
}
namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct _Aux_cont { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct _Container_base_aux { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct _Iterator_base_aux { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct _Nonscalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct _Unchanged_checked_iterator_base_type_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct _Undefined_move_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct bidirectional_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 28)] public unsafe partial struct duv {
        [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct duy { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct duw { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct duz { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct dux { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct dva { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct dvc { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dvf { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public unsafe partial struct dvn { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dvo { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dvu {
        [StructLayout(LayoutKind.Sequential, Size = 16)] public unsafe partial struct _Node { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dvv { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dvy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dvz { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dwb { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dwc { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct dwd { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dwe { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dwf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct forward_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct logic_error { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct random_access_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public unsafe partial struct runtime_error { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct wy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct zf { }
}
namespace stdext
{
    [StructLayout(LayoutKind.Sequential, Size = 72)] public unsafe partial struct dvd {
        [StructLayout(LayoutKind.Sequential, Size = 8)] public unsafe partial struct _List_position { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public unsafe partial struct dve { }
}
