using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Apl;
using GCad;
using GSys;
using OCAS;
using Xunit;

// Tests of the GCad classes, used as Apl's GCadViewService uses them.
public unsafe class GCadJobTests
{
    // The program's static system (environment, DB manager) that the GCad classes reach through Module1.
    static GCadJobTests() { KernelStart.SetInstDir(); GQ6Static.InitInst("Apl"); }

    internal static KString* K(string s)
    {
        KString* k = (KString*)NativeHeap.Alloc((uint)sizeof(KString));
        KStrings.Set(k, s);
        return k;
    }

    // The CAD session keeps documents by name and tracks the selected one.
    [Fact]
    public void Session_AddsFindsSelectsAndRemovesDocuments()
    {
        GSession s = GCadStatic.Session();
        KOCXDEDoc* d = s.AddDoc(K("SessDoc"), K("sess.step"));
        Assert.True(d == s.GetDocByName(K("SessDoc")));
        Assert.True(s.SelectedDoc == d);
        Assert.Contains("SessDoc", GCadLocalizer.LoadItemList(new GSysString("XML:Cad$OpenDocs")).Cast<string>());
        Assert.True(s.RemoveDocByName(K("SessDoc")));
        Assert.False(s.Contains(K("SessDoc")));
        // The saved list of open documents no longer holds the removed one.
        Assert.DoesNotContain("SessDoc", GCadLocalizer.LoadItemList(new GSysString("XML:Cad$OpenDocs")).Cast<string>());
    }

    // A group edit in group mode puts the new group, named and typed, below the selected one.
    [Fact]
    public void Viewer_AddGroup_GoesBelowSelectedGroup()
    {
        KOCXDEDoc* d = GCadStatic.Session().AddDoc(K("ViewDoc"), K("view.step"));
        GViewer v = new GViewer();
        v.AddShape(d);
        KOCGroup* sel = (KOCGroup*)NativeHeap.Alloc((uint)sizeof(KOCGroup));
        v.SelectionMode = ViwrSelMode.SelectGroups;
        v.SelectSubgroup(sel);
        KOCGroup* g = v.AddGroup("Holes", KBaseGeoEle.GeoTyp.Cyl);
        Assert.True(g != null);
        Assert.True(g->c_Composite == (KOCCompositeGroup*)sel);
        Assert.Equal((int)KBaseGeoEle.GeoTyp.Cyl, g->GeoType);
    }

    // Expanding a group node lists its sub-groups.
    [Fact]
    public void GroupTree_ExpandNode_ListsSubGroups()
    {
        KOCXDEDoc* d = GCadStatic.Session().AddDoc(K("TreeDoc"), K("tree.step"));
        GViewer v = new GViewer();
        v.AddShape(d);
        KOCGroup* sel = (KOCGroup*)NativeHeap.Alloc((uint)sizeof(KOCGroup));
        v.SelectionMode = ViwrSelMode.SelectGroups;
        v.SelectSubgroup(sel);
        v.AddGroup("A", KBaseGeoEle.GeoTyp.Pla);
        TreeNode parent = new TreeNode("doc");
        GGroupData node = new GGroupData(sel);
        parent.Nodes.Add(node);
        new GGroupTreeBuilder().ExpandNode(parent);
        Assert.Single(node.Nodes.Cast<TreeNode>());
    }

    // The CAD dialog page offers Close and answers Load/Save disabled; no view empties it.
    [Fact]
    public void DialogPage_CloseEnabled_SaveDisabled_NoViewEmpties()
    {
        GQViewerPage page = new GQViewerPage();
        Assert.Equal(ActionCode.AcCodeEnb, page[ActionId.AcIdClose]);
        Assert.Equal(ActionCode.AcCodeDsb, page[ActionId.AcIdSave]);
        page.UpdatePge(null, null);
        Assert.Equal(0, page.DialogObjCount);
    }

    // An end angle below the start lies one turn further on.
    [Fact]
    public void CirclePoints_EndAngleBelowStart_WrapsOneTurn()
    {
        DBs.KQName* n = KStrings.ConstructQName((DBs.KQName*)NativeHeap.Alloc(100));
        GCadGenCirPntsData data = new GCadGenCirPntsData(n);
        data.AngleS = 300;
        data.AngleE = 60;
        Assert.Equal(420.0, data.AngleE);
    }

    // The event hub passes a visualise-element event to its listeners.
    [Fact]
    public void EventHub_RaisesVisualizeEle()
    {
        GCadEventDispatcher hub = new GCadEventDispatcher();
        VisualizeEleEventArgs got = null;
        hub.VisualizeEle += (s, e) => got = e;
        VisualizeEleEventArgs ea = new VisualizeEleEventArgs(3, null, 1, CCId.NewCollection);
        hub.OnVisualizeEle(this, ea);
        Assert.Same(ea, got);
    }

    // A new text is entered for every language and stored with the table.
    [Fact]
    public void Localizer_NewTextIsStoredWithTable()
    {
        Assert.Equal("GCadTestText", GCadLocalizer.Translate("GCadTestText"));
        System.Xml.XmlDocument doc = GCadLocalizer.LoadFromDB(new GSysString("XML:Cad$TextRsc"));
        Assert.Contains("Key=\"GCadTestText\"", doc.OuterXml);
    }

    // Points in the temporary pool; a point's number text changes only when it differs.
    [Fact]
    public void PointPool_AddsPoint_TextChangesOnce()
    {
        GVTempPtsPool pool = new GVTempPtsPool();
        GCadPnt p = new GCadPnt();
        pool.AddNewPoint(p);
        Assert.Equal(1u, pool.Count);
        Assert.True(p.SetText(3));
        Assert.False(p.SetText(3));
    }

    // A click on a legend box selects it and a drag moves it.
    [Fact]
    public void Overlay_ClickSelectsLegend_DragMovesIt()
    {
        Projection prj = new Projection();
        GQLegend lgd = new GQLegend();
        lgd.Bounds = new RectangleF(10, 10, 40, 20);
        prj.Legends.Add(lgd);
        GQOverlayForm ov = new GQOverlayForm(prj);
        Assert.True(ov.HandleMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 20, 15, 0)));
        Assert.True(ov.HandleMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0)));
        Assert.Equal(20f, lgd.Bounds.X);
    }

    // A paper of scale 1 at the origin.
    class Projection : IQProjection
    {
        readonly ArrayList _legends = new ArrayList();
        public bool SnapToGrid => false;
        public bool AutoLayout => false;
        public float ScaleFactor => 1f;
        public PointF PaperOffset => PointF.Empty;
        public RectangleF ViewBounds => new RectangleF(0, 0, 500, 500);
        public RectangleF ClrTBounds => RectangleF.Empty;
        public IList Legends => _legends;
        public IList Frames => new ArrayList();
        public Image ClrTblImg => null;
        public PointF Project(K3DP* pt) => new PointF((float)pt->X, (float)pt->Y);
        public RectangleF RectToScreen(RectangleF r) => r;
        public PointF PointToScreen(PointF p) => p;
        public PointF PointToPaper(PointF p) => p;
    }
}
