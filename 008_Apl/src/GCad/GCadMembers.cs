using System;
using System.Collections;
using System.Windows.Forms;
using GSys;
using OCAS;

// Members the GCad classes call on each other that no file held, written from their callers.
namespace GCad
{
    public partial class GShapeGroup
    {
        public unsafe GShapeGroup(KOCGroup* grp)
        {
            _myGroup = grp;
        }

        // Only the reference is dropped; the group belongs to its document.
        protected virtual unsafe void Dispose(bool disposing)
        {
            _myGroup = null;
        }
    }

    public unsafe partial class GCadLinAry
    {
        // Frees the native line objects; the erase object is a former display object.
        private void bisi()
        {
            if (_ersobj != null && _ersobj != _obj)
                OcasNative.Delete(_ersobj);
            if (_obj != null)
                OcasNative.Delete(_obj);
            _obj = null;
            _ersobj = null;
        }
    }

    public unsafe partial class GPrsSecLine
    {
        // The start and end points with their directions: native blocks, and the two points of the line.
        private void InitStartEnd()
        {
            if (_startpt == null) _startpt = (K3DP*)Module1.@new((uint)sizeof(K3DP));
            if (_startdi == null) _startdi = (KD3*)Module1.@new((uint)sizeof(KD3));
            if (_endpt == null) _endpt = (K3DP*)Module1.@new((uint)sizeof(K3DP));
            if (_enddi == null) _enddi = (KD3*)Module1.@new((uint)sizeof(KD3));
            if (_start == null) _start = new GCadPnt();
            if (_end == null) _end = new GCadPnt();
            if (_cpAry == null) _cpAry = new GCadPntAry();
            _StartToEnd = true;
        }

        private void birv()
        {
            if (_startpt != null) { Module1.delete(_startpt); _startpt = null; }
            if (_startdi != null) { Module1.delete(_startdi); _startdi = null; }
            if (_endpt != null) { Module1.delete(_endpt); _endpt = null; }
            if (_enddi != null) { Module1.delete(_enddi); _enddi = null; }
            if (_centerpt != null) { Module1.delete(_centerpt); _centerpt = null; }
        }

        /// <summary>The line starts at the picked point with the picked direction.</summary>
        public GCadPntAry ChangeStart(K3DP* P, KD3* D)
        {
            if (_start == null || _end == null) InitStartEnd();
            *_startpt = *P;
            *_startdi = *D;
            SetStartEnd();
            return _cpAry;
        }

        /// <summary>The line ends at the picked point with the picked direction.</summary>
        public GCadPntAry ChangeEnd(K3DP* P, KD3* D)
        {
            if (_start == null || _end == null) InitStartEnd();
            *_endpt = *P;
            *_enddi = *D;
            SetStartEnd();
            return _cpAry;
        }

        /// <summary>Start and end swap places, with their directions.</summary>
        public GCadPntAry ChangeStartEnd()
        {
            if (_start == null || _end == null) InitStartEnd();
            K3DP p = *_startpt; *_startpt = *_endpt; *_endpt = p;
            KD3 d = *_startdi; *_startdi = *_enddi; *_enddi = d;
            SetStartEnd();
            return _cpAry;
        }

        public void SetCenterPoint(K3DP* P)
        {
            if (_centerpt == null) _centerpt = (K3DP*)Module1.@new((uint)sizeof(K3DP));
            *_centerpt = *P;
        }
    }

    public unsafe partial class GPrsObj
    {
        // The presentation object belongs to the context that shows it; only the reference goes.
        private void bird()
        {
            _myObject = null;
        }
    }

    public unsafe partial class GCadPnt
    {
        // Native display data of the point: position, direction, tangent and the two texts.
        private void InitInst(Apl.GQActNomPoint an, GVisuPoint vp)
        {
            _actnom = an;
            _visuPnt = vp;
            _visuMode = (vp != null) ? vp.visuMode : default(Apl.VisuMode);
            _dspPnt = (KV3*)Module1.@new((uint)sizeof(KV3));
            _dspDir = (KD3*)Module1.@new((uint)sizeof(KD3));
            _tanDir = (KD3*)Module1.@new((uint)sizeof(KD3));
            _dspText = (KString*)Module1.@new((uint)sizeof(KString));
            _dspText2 = (KString*)Module1.@new((uint)sizeof(KString));
            _dspDir->K = 1.0;
            _magni = 1;
            _nbr = 0;
            _dirty = true;
            if (vp != null)
                CreateObjData(false, false);
        }

        private void birk()
        {
            if (_dspText != null) { KStrings.Clear(_dspText); Module1.delete(_dspText); _dspText = null; }
            if (_dspText2 != null) { KStrings.Clear(_dspText2); Module1.delete(_dspText2); _dspText2 = null; }
            if (_dspPnt != null) { Module1.delete(_dspPnt); _dspPnt = null; }
            if (_dspDir != null) { Module1.delete(_dspDir); _dspDir = null; }
            if (_tanDir != null) { Module1.delete(_tanDir); _tanDir = null; }
        }

        private void ClearText()
        {
            KStrings.Clear(_dspText);
            KStrings.Clear(_dspText2);
        }

        /// <summary>Shows the number n as the point's text (0: no text); true when the text changed.</summary>
        public bool SetText(int n)
        {
            string t = (n > 0) ? n.ToString(System.Globalization.CultureInfo.InvariantCulture) : "";
            if (KStrings.Text(_dspText) == t)
                return false;
            KStrings.Set(_dspText, t);
            _dirty = true;
            return true;
        }

        /// <summary>The point's number object: its number as text.</summary>
        public void CreateObjNbr()
        {
            SetText(_nbr);
        }

        /// <summary>
        /// Display data from the visual point: position and direction, the deviation, and the
        /// display mode (2 selected, 1 marked, 0 plain).
        /// </summary>
        public void CreateObjData(bool selected, bool marked)
        {
            GVisuPoint vp = _visuPnt;
            if (vp != null)
            {
                vp.Getxyz(_dspPnt);
                KV3 d;
                vp.Getuvw(&d);
                _dspDir->I = d.I; _dspDir->J = d.J; _dspDir->K = d.K;
                _dspDev = vp._Data[6];
                _visuMode = vp.visuMode;
            }
            _Marked = marked;
            _dspMode = selected ? 2u : (marked ? 1u : 0u);
            _dirty = true;
        }

        /// <summary>The direction is made unit length; a zero direction becomes +Z.</summary>
        public void VerifyDspDirNorm()
        {
            double l = Math.Sqrt(_dspDir->I * _dspDir->I + _dspDir->J * _dspDir->J + _dspDir->K * _dspDir->K);
            if (l < 1e-12)
            {
                _dspDir->I = 0; _dspDir->J = 0; _dspDir->K = 1;
            }
            else if (Math.Abs(l - 1.0) > 1e-12)
            {
                _dspDir->I /= l; _dspDir->J /= l; _dspDir->K /= l;
            }
        }

        public void InvertDir()
        {
            _dspDir->I = -_dspDir->I; _dspDir->J = -_dspDir->J; _dspDir->K = -_dspDir->K;
            _dirty = true;
        }

        /// <summary>The direction shown is the normal of the visual point.</summary>
        public void SetNrm()
        {
            GVisuPoint vp = _visuPnt;
            if (vp != null)
            {
                KV3 d;
                vp.Getuvw(&d);
                _dspDir->I = d.I; _dspDir->J = d.J; _dspDir->K = d.K;
                VerifyDspDirNorm();
                _dirty = true;
            }
        }
    }

    public unsafe partial class GCadPntAry
    {
        // The probe radius drawn with the points.
        private double _prbrad;
        public double Prbrad { get { return _prbrad; } }

        /// <summary>The erase object has been taken off the view.</summary>
        public void IsDone()
        {
            _ersobj = null;
            _dirty = false;
        }

        /// <summary>The stored line length goes to the native point set.</summary>
        private void UpdateFromProps()
        {
            KOCAISQdsPnts* p = _obj;
            if (_props != null && !OcasNative.IsNull((KOCAISObj*)p))
            {
                double len = *(double*)_props;
                if (len > 0.0)
                    SetLinLength(len);
            }
        }

        private void ReleaseNative()
        {
            if (_ersobj != null && _ersobj != _obj) OcasNative.Delete(_ersobj);
            if (_obj != null) OcasNative.Delete(_obj);
            if (_props != null) OcasNative.Delete(_props);
            _ersobj = null;
            _obj = null;
            _props = null;
        }

        public void UpdatePrbrad(double r)
        {
            _prbrad = r;
            _dirty = true;
        }

        // The measured and the temporary points take their line length from the display data.
        public void UpdateQdsData(GCadQdsPntsData data)
        {
            SetLinLength(data.qdsPntLen);
        }

        public void UpdateTmpData(GCadQdsPntsData data)
        {
            SetLinLength(data.qdsPntLen);
        }
    }

    public unsafe partial class GGroupData
    {
        /// <summary>A group that holds groups.</summary>
        public bool IsCompositeGroup
        {
            get
            {
                foreach (IntPtr g in OcasNative.SubGroups(Group))
                    return true;
                return false;
            }
        }
    }

    public unsafe partial class GShapeData
    {
        // Image 6 of the tree's list is the plain shape.
        public GShapeData(TopoDS_Shape* shape)
        {
            _shape = shape;
            _hashCode = -1;
            Text = SHAPE_ENUM[8];
            ImageIndex = 6;
            SelectedImageIndex = 6;
        }

        private void NullifyShape()
        {
            _shape = null;
        }

        /// <summary>
        /// The attribute nodes of the shape (its kind and hash code), added once below node;
        /// recurse adds them to the shape nodes below it too.
        /// </summary>
        public void InsertAttributes(bool recurse, GShapeData node)
        {
            if (node == null || node.Shape == null)
                return;
            if (node.Nodes.Count == 0)
            {
                AppendChild(node, node.Text, 1);
                AppendChild(node, node.HashCode.ToString("X"), 1);
            }
            if (recurse)
            {
                foreach (TreeNode n in node.Nodes)
                {
                    GShapeData sub = n as GShapeData;
                    if (sub != null && sub != node)
                        InsertAttributes(true, sub);
                }
            }
        }
    }

    public unsafe partial class GLabelData
    {
        // Image 4 of the tree's list is the label.
        public GLabelData(KOCTDFLabel* label)
        {
            _label = label;
            Text = "Label";
            ImageIndex = 4;
            SelectedImageIndex = 4;
        }

        // The label belongs to its document; only the reference goes.
        private void Deallocate()
        {
            _label = null;
        }
    }

    public unsafe partial class GSession
    {
        /// <summary>
        /// The document of that name, created in the session when it is new (its file name kept
        /// with it; the stand-in reads no CAD file). A new document raises DocumentAdded unless
        /// noEvent; it becomes the selected document.
        /// </summary>
        public virtual KOCXDEDoc* AddDoc(KString* name, KString* file, bool noEvent, KOCXDEDoc.CadFileReader frd)
        {
            KOCXDEDoc* doc = KDocPtrAryX.GetDocByName(_Documents, name);
            if (doc == null)
            {
                doc = GSessionPtrX.AddDoc(_Documents, name, file);
                if (noEvent)
                    UpdateDatabase();
                else
                    OnDocumentAdded(doc);
            }
            SelectedDoc = doc;
            return doc;
        }
    }

    public unsafe partial class GVBViewProps
    {
        /// <summary>The profile's display settings go to a shown document: shaded, transparent when the part colour is.</summary>
        public void ApplyTo(GPrsGroupedShape shape)
        {
            if (shape == null || shape.Shape == null)
                return;
            KOCAISShape* s = (KOCAISShape*)shape.Shape;
            Viewer.EnableTransparency(ViewBox.ProfilData.PartTrnsp > 0.0);
            Viewer.SetDisplayMode(s, 1);
            Viewer.Redisplay(s);
        }

        /// <summary>Shows the evaluation shape of the measured points, when there is one.</summary>
        private void DisplayEvaShape(bool redraw)
        {
            GPrsAisShape e = QdsPtsPool.EvaShape;
            if (e != null && e.EShape != null)
            {
                Viewer.DisplayShape((KOCAISShape*)e.EShape, redraw);
                if (redraw)
                    ViewBox.ReFresh(false);
            }
        }

        /// <summary>The colour-table image follows the colour table the evaluation data names.</summary>
        private void UpdateColorImg()
        {
            ViewBox.EvaPntsData.SetClrTblImg(ViewBox.EvaPntsData.ClrNam);
        }
    }

    public unsafe partial class GCadEvaPntsData
    {
        internal void SetClrTblImg(string name)
        {
            _ClrTblImg = name;
        }
    }

    public unsafe partial class GCadProfilData
    {
        private int _viewWidth;
        private int _viewHeight;

        /// <summary>The size of the view the image scale applies to.</summary>
        public void SetScale(int width, int height)
        {
            _viewWidth = width;
            _viewHeight = height;
        }

        /// <summary>The size an image of the view gets with the image scale.</summary>
        public System.Drawing.Size ImageSize
        {
            get { return new System.Drawing.Size((int)(_viewWidth * ImageScale), (int)(_viewHeight * ImageScale)); }
        }
    }

    public unsafe partial class GVBPnts
    {
        /// <summary>Shows the safety plane, when its shape exists.</summary>
        private void AddShapeSafPla()
        {
            if (SafShpOk())
                Viewer.DisplayShape((KOCAISShape*)_SafShp.Shape);
        }

        /// <summary>The transformation from CAD to measuring coordinates, from the point pool.</summary>
        protected void GetTraCadToQds(KT33* tra)
        {
            QdsPtsPool.TraCadToQds(tra);
        }
    }

    public unsafe partial class GVQuindosPtsPool
    {
        /// <summary>
        /// The geometric shape of the points becomes part of the document (its root group); null
        /// when there is none.
        /// </summary>
        public KOCAISConstructShape* SaveGeoToDoc(KOCXDEDoc* doc)
        {
            GPrsAisShape g = GeoShape;
            if (g == null || g.Shape == null || doc == null)
                return null;
            OcasNative.AddShape(OcasNative.DocRoot(doc), (TopoDS_Shape*)g.Shape);
            return g.Shape;
        }

        public void AppendPts(GCadPntAry pts)
        {
            _QdsPntAry.AddCadPnts(pts);
        }
    }

    public unsafe partial class GVBVisuEle
    {
        /// <summary>The points of the element from the given line on, with the current evaluation and generation data.</summary>
        private void DisplayPts(Apl.GQVisuPtsEle ele, uint line)
        {
            if (QdsPtsPool.UseCadEle(ele))
            {
                QdsPtsPool.CadEleLine = line;
                QdsPtsPool.UpdatePnts(ViewBox.EvaPntsData, ViewBox.GenPntsData);
                DisplayQdsPts();
            }
        }

        /// <summary>Before the element goes, its view is stored as image (under the name set for the next export).</summary>
        private void SaveBitmap()
        {
            ViewBox.ExportImageToDB(null);
        }
    }

    public unsafe partial class GPrsGroupedShape
    {
        /// <summary>True when the shape lies in one of the document's groups.</summary>
        public bool IsSame(KOCTDSShape* shape)
        {
            return OcasNative.Contains(OcasNative.DocRoot(_myDoc), (IntPtr)shape);
        }

        private void ReleaseManaged()
        {
            ReleaseNative();
        }

        private void ReleaseNative()
        {
            if (_myShape != null)
                OcasNative.Delete(_myShape);
            _myShape = null;
            _myDoc = null;
        }
    }

    public unsafe partial class GPrsAisShape
    {
        private void ReleaseNative()
        {
            if (_myGeoShape != null) OcasNative.Delete(_myGeoShape);
            if (_myEvaShape != null) OcasNative.Delete(_myEvaShape);
            _myGeoShape = null;
            _myEvaShape = null;
        }
    }

    public unsafe partial class GVBBoundaries
    {

        private void Init()
        {
            _BoundData = new GCadBoundData(GQBaseViewBox.DbName("CadBound"));
            _BoundShp = new GPrsAisShape();
            _BoundType = BoundTypeID.NoBndType;
            _selMode = 0;
        }

        // The boundary in use becomes a box or a cylinder; its shape is shown when it exists.
        public void AddBndBox()
        {
            RemoveBnd();
            BoundType = BoundTypeID.BoundBox;
            if (BoundShpOk())
                Viewer.DisplayShape((KOCAISShape*)_BoundShp.Shape);
        }

        public void AddBndCyl()
        {
            RemoveBnd();
            BoundType = BoundTypeID.BoundCyl;
            if (BoundShpOk())
                Viewer.DisplayShape((KOCAISShape*)_BoundShp.Shape);
        }

        /// <summary>The centre of the boundary into P; the result is half its largest extent.</summary>
        public double GetCenterOfBound(K3DP* P)
        {
            _BoundData.GetBxyz(P);
            return _BoundData.maxDir();
        }
    }

    public unsafe partial class GQLegend
    {
        // A legend starts with no target (a native point block), no delta points and nothing selected.
        public GQLegend()
        {
            _targetPoint = (K3DP*)Module1.@new((uint)sizeof(K3DP));
            _deltaPoints = new GSys.GArrayList();
            _selPoint = -1;
            _state = LegendState.Init;
        }

        private bool ContainsDeltaPoint(System.Drawing.PointF pt)
        {
            return _deltaPoints.Contains(pt);
        }

        /// <summary>The leader line from the box's anchor over the delta points to the target.</summary>
        private void DrawLines(System.Drawing.Graphics g, IQProjection project)
        {
            if (!TargetPointOk)
                return;
            System.Drawing.Pen pen = _selLine ? _selLinePen : _linePen;
            System.Drawing.PointF prev = project.PointToScreen(AnchorPointF);
            foreach (System.Drawing.PointF d in _deltaPoints)
            {
                System.Drawing.PointF p = project.PointToScreen(d);
                g.DrawLine(pen, prev, p);
                prev = p;
            }
            g.DrawLine(pen, prev, project.PointToScreen(TargetPointF));
        }

        private void ReleaseResources()
        {
            if (_deltaPoints != null)
                _deltaPoints.Clear();
            if (_targetPoint != null)
            {
                Module1.delete(_targetPoint);
                _targetPoint = null;
            }
        }

        /// <summary>Removes the selected delta point.</summary>
        public void RemoveSelectedPoint()
        {
            if (_selPoint >= 0 && _selPoint < _deltaPoints.Count)
                _deltaPoints.RemoveAt(_selPoint);
            _selPoint = -1;
        }

        /// <summary>A selected box follows the mouse from where the drag started.</summary>
        public void MoveBox(IQProjection project, MouseEventArgs e)
        {
            float sf = project.ScaleFactor;
            if (_selBox && sf > 0f)
                _bounds.Location = new System.Drawing.PointF(_startLoc.X + (e.X - _startPos.X) / sf, _startLoc.Y + (e.Y - _startPos.Y) / sf);
        }
    }

    public unsafe partial class GQOverlayForm
    {
        /// <summary>Places every legend on the grid around the view.</summary>
        public void LayoutLegends()
        {
            CreateGridBounds();
            System.Collections.IList legends = _project.Legends;
            if (legends == null)
                return;
            for (int i = 0; i < legends.Count; i++)
                LayoutLegend(i, legends, _gridBnds);
            UpdateLegends(legends, _gridBnds);
        }

        /// <summary>Draws the visible legends, then the selected parts on top.</summary>
        public void Draw(System.Drawing.Graphics g)
        {
            System.Collections.IList legends = _project.Legends;
            if (legends == null)
                return;
            for (int i = 0; i < legends.Count; i++)
            {
                GQLegend lgd = (GQLegend)legends[i];
                if (lgd.IsVisible(_project))
                    lgd.Draw(g, _project, i);
            }
            foreach (GQLegend lgd in legends)
                lgd.DrawSelected(g, _project);
        }

        /// <summary>A click selects the legend box under it; true when a box took the click.</summary>
        public bool HandleMouseDown(MouseEventArgs e)
        {
            bool selected = false;
            System.Collections.IList legends = _project.Legends;
            if (legends != null)
                foreach (GQLegend lgd in legends)
                    lgd.SelectBox(_project, e, &selected);
            return selected;
        }

        /// <summary>Dragging with the left button moves the selected box; true while one moves.</summary>
        public bool HandleMouseMove(MouseEventArgs e)
        {
            bool moved = false;
            System.Collections.IList legends = _project.Legends;
            if (legends != null && e.Button == MouseButtons.Left)
                foreach (GQLegend lgd in legends)
                    if (lgd.IsBoxSelected)
                    {
                        lgd.MoveBox(_project, e);
                        moved = true;
                    }
            return moved;
        }

        public bool HandleMouseUp(MouseEventArgs e)
        {
            System.Collections.IList legends = _project.Legends;
            if (legends != null)
                foreach (GQLegend lgd in legends)
                    if (lgd.IsBoxSelected)
                        return true;
            return false;
        }
    }

    public unsafe partial class GVBPntsOnPla
    {
        // The plane-points worker: its data, the section lines of the selected plane and their
        // boundary, the start/end markers and the native plane generator.
        private void Init()
        {
            _PlaPtsData = new GCadGenPlaPntsData(GQBaseViewBox.DbName("CadGenPlaPnts"));
            _PrsArray = new ArrayList();
            _start = new GCadPnt();
            _end = new GCadPnt();
            _null = new GCadPnt();
            _cpAry = new GCadPntAry();
            _pla = (KGenPtsOnPla*)Module1.@new((uint)(sizeof(KGenPtsOnPla) < 64 ? 64 : sizeof(KGenPtsOnPla)));
            _LinesPool = new GCadLinAry();
            _BndArray = new GArrayList();
            _BoundPool = new GCadLinAry();
            _selMode = 0;
            _IO = false;
            _hasBound = false;
        }

        /// <summary>
        /// The section lines of the selected plane, rebuilt: the kernel's sections of the plane's
        /// group go into the line pool, one PrsLine each. The stand-in kernel yields no sections.
        /// </summary>
        private void GenerateLines()
        {
            ClearLines();
            if (_IO && _PlaGrp != null)
            {
                foreach (IntPtr w in OcasNative.GroupShapes(_PlaGrp.Group))
                {
                    GPrsSecLine sec = new GPrsSecLine((KOCTDSShape*)w, _PlaGrp, null);
                    sec.CalcStartEnd();
                    PrsLine pl = new PrsLine(sec.StartPnt);
                    pl.PrsLines.Add(sec);
                    _PrsArray.Add(pl);
                    _LinesPool.AddSecLine(sec);
                }
                Viewer.VisuDisplayLnAry(_LinesPool);
            }
        }

        // n points from the start to the end of a section line, evenly spaced.
        private void AddPntsOnLine(GPrsSecLine sec, int n)
        {
            K3DP* a = sec.StartPnt;
            K3DP* b = sec.EndPnt;
            if (a == null || b == null || n < 1)
                return;
            for (int i = 0; i < n; i++)
            {
                double t = (n == 1) ? 0.5 : (double)i / (n - 1);
                K3DP p = *a;
                p.X = a->X + (b->X - a->X) * t;
                p.Y = a->Y + (b->Y - a->Y) * t;
                p.Z = a->Z + (b->Z - a->Z) * t;
                GCadPnt cp = new GCadPnt();
                cp.CreateObjPt3Data(&p);
                TmpPtsPool.AddNewPoint(cp);
            }
        }

        /// <summary>Points on every nLin-th of the first nLines lines (a grid of lines): NbrOfPnts each.</summary>
        private void GetPntsOnGrd(int nLines, uint nLin)
        {
            int step = (nLin > 1 && nLines > 1) ? Math.Max(1, (nLines - 1) / (int)(nLin - 1)) : 1;
            for (int i = 0; i < nLines && i < _PrsArray.Count; i += step)
            {
                PrsLine pl = (PrsLine)_PrsArray[i];
                if (pl.PrsLines.Count > 0)
                    AddPntsOnLine((GPrsSecLine)pl.PrsLines[0], _PlaPtsData.NbrOfPnts);
            }
        }

        /// <summary>Points along one boundary-offset line.</summary>
        private void GetPntsOnBOF(GPrsSecLine sec)
        {
            AddPntsOnLine(sec, _PlaPtsData.NbrOfPnts);
        }

        /// <summary>The boundary-offset lines are built again with the current corner radius, and their points.</summary>
        private void EdgeRoundingBOF()
        {
            if (_IO)
            {
                GenerateLines();
                GeneratePoints();
                ViewBox.ReFresh(false);
            }
        }

        /// <summary>The safety plane takes the main direction of the plane's faces.</summary>
        private void AlignPlane()
        {
            if (_PlaGrp != null)
            {
                KD3 d;
                if (Viewer.GetGeoFaceMainDir(&d, _PlaGrp.Group))
                    RotSafPla(&d);
            }
        }

        /// <summary>The boundary lines of the plane go into the boundary pool.</summary>
        private void CreateLinesBnd()
        {
            foreach (object o in _BndArray)
            {
                GPrsSecLine sec = o as GPrsSecLine;
                if (sec != null)
                    _BoundPool.AddSecLine(sec);
            }
        }

        private partial class PrsLine
        {
            public PrsLine(K3DP* h)
            {
                _h = (K3DP*)Module1.@new((uint)sizeof(K3DP));
                if (h != null)
                    *_h = *h;
                _PrsLines = new ArrayList();
                _selected = false;
            }

            private void ReleaseManaged()
            {
                _PrsLines.Clear();
                ReleaseUnmanaged();
            }

            private void ReleaseUnmanaged()
            {
                if (_h != null)
                {
                    Module1.delete(_h);
                    _h = null;
                }
            }
        }
    }

    public unsafe partial class GCadCreateName
    {
        private void Init(KName* name)
        {
            _name = name;
            _pseudoIdx = false;
            _inum = 0;
        }

        // The name belongs to the caller; only the reference goes.
        protected virtual void Dispose(bool disposing)
        {
            _name = null;
        }
    }

    public unsafe partial class GAttribData
    {
        protected virtual void Dispose(bool disposing)
        {
            if (_id != null)
            {
                KStrings.Clear(_id);
                NativeMethods.Delete(_id);
                _id = null;
            }
        }
    }

    public unsafe partial class GCadMockupModelData
    {
        // The mock-up data keeps no native members and reads its values on access.
        private void InitInMemory()
        {
        }
    }

    public unsafe partial class GPrsTool
    {
        // Disposes the pools and presentation objects the tool made, and its trihedron position.
        private void bisj()
        {
            DeleteSimplePrsTool();
            RemoveCsy();
            if (_QuindosPointsPool != null) { _QuindosPointsPool.Dispose(); _QuindosPointsPool = null; }
            if (_TempPointsPool != null) { _TempPointsPool.Dispose(); _TempPointsPool = null; }
            if (_TempLinesPool != null) { _TempLinesPool.Dispose(); _TempLinesPool = null; }
            if (_myGrpShapes != null) { _myGrpShapes.Clear(); }
            if (_TriHedronPosition != null) { KOCUTL.delete(_TriHedronPosition); _TriHedronPosition = null; }
        }
    }

    public unsafe partial class GPrsGroupedShape
    {
        /// <summary>True when the document holds no shapes or groups.</summary>
        public bool IsEmpty()
        {
            return !OcasNative.HasContent(OcasNative.DocRoot(_myDoc));
        }
    }

    public unsafe partial class GPrsAisShape
    {
        /// <summary>
        /// The geometric shape of an element through its points: a new presentation object for a
        /// non-empty point list; false without points.
        /// </summary>
        public bool MakeGeoShape(K3DEle* ele, GCadPntAry pts)
        {
            if (pts == null || pts.Count == 0)
                return false;
            if (_myGeoShape == null)
                _myGeoShape = OcasNative.ConstructShape((KOCAISConstructShape*)OcasNative.New(64u));
            _eleType = VisuEleTypeID.GeoEleType;
            return true;
        }
    }

    public unsafe partial class OcMultipleTreeView
    {
        // The last DB name the trees entered, a native block.
        private void dispNative()
        {
            if (_lastName != null)
            {
                Module1.QNameDestroy(_lastName);
                StaticInit.delete(_lastName);
                _lastName = null;
            }
        }
    }
}
