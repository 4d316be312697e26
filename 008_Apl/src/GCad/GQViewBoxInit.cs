using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DBs;
using OCAS;

namespace GCad
{
    // The set-up of the view boxes and the members their callers name but no file held.
    public abstract partial class GQBaseViewBox
    {
        GCadEvaPntsData _EvaPntsData;
        GCadGenPntsData _GenPntsData;
        GCadProfilData _ProfilData;
        GCadQdsPntsData _QdsPntsData;

        /// <summary>
        /// The panel that receives the mouse and key input becomes the page's embedded control.
        /// </summary>
        void InitInst()
        {
            _backPanel = new BackPanel(this);
            EmbdCtrl = _backPanel;
            Controls.Add(_backPanel);
            _interactive = false;
            _ready = false;
        }

        /// <summary>
        /// The point, evaluation, profile and display data of the view, read by their DB names, and
        /// the workers that act on them. The view starts in its start state.
        /// </summary>
        protected unsafe void InitData()
        {
            _EvaPntsData = new GCadEvaPntsData(DbName("CadEvaPnts"));
            _GenPntsData = new GCadGenPntsData(DbName("CadGenPnts"));
            _ProfilData = new GCadProfilData(DbName("CadProfil"));
            _QdsPntsData = new GCadQdsPntsData(DbName("CadQdsPnts"));
            _workers = new GVBWorkers(this);
            _currentState = StartState;
        }

        internal static unsafe KQName* DbName(string name)
        {
            KQName* n = (KQName*)Module1.@new(100u);
            Module1.ConstructKQName(n, 1);
            Module1.GToKString(name, (KString*)((byte*)n + 12));
            return n;
        }
    }

    public partial class GQViewBox
    {
        /// <summary>
        /// Creates the native view on the box's window, the shape and group trees, the data and
        /// workers; a copy shows the documents of the box it was copied from.
        /// </summary>
        private unsafe void InitInst(GQViewBox org)
        {
            _lastImgName = DbName("CadImage");
            _nextImgName = DbName("CadImage");
            _useNextImgName = false;
            _DeleteViewer = (org == null);
            _View = _Viewer.CreateView(CreateViewHandle());
            _shapeView = new OcShapeTreeView(this);
            _groupView = new OcGroupTreeView(this);
            InitData();
            AddDelegates();
            if (org != null)
            {
                _CSPonly = org._CSPonly;
                AddDocuments(org);
            }
            // The layout box signals readiness itself once its first image is drawn.
            if (!(this is GQLayoutViewBox))
                SignalMonitor();
        }

        /// <summary>
        /// Stores the current image of the view under the given name, or under the name set by
        /// SetNextImgName. Without a captured image nothing is stored.
        /// </summary>
        public override unsafe void ExportImageToDB(KQName* n)
        {
            KQName* name = _useNextImgName ? _nextImgName : n;
            _useNextImgName = false;
            Bitmap bm = BitMap;
            if (bm != null && name != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bm.Save(ms, ImageFormat.Png);
                    OcasNative.StoreImage(KStrings.Text((KString*)((byte*)name + 12)), ms.ToArray());
                }
                bm.Dispose();
            }
        }

        /// <summary>
        /// Applies the loaded display properties: the workers' view properties go to every shown
        /// document and the view is redrawn.
        /// </summary>
        public override void UpdateProperties()
        {
            foreach (GPrsGroupedShape shape in _Viewer.Documents)
                Workers.ViewProps.ApplyTo(shape);
            UpdateDialogState();
            ReFresh(false);
        }

        /// <summary>Shows the document in this box and makes it the selected one.</summary>
        public unsafe void ViewDoc(KOCXDEDoc* doc)
        {
            AddDoc(doc);
            _shapeView.SelectedDocument = doc;
            _groupView.SelectedDocument = doc;
        }

        /// <summary>Releases the native view and the image names; safe to call twice.</summary>
        private unsafe void bisq()
        {
            if (_View != null)
            {
                if (_Viewer != null)
                    _Viewer.SetViewOff(_View);
                _View = null;
            }
            if (_lastImgName != null) { Module1.QNameDestroy(_lastImgName); Module1.delete(_lastImgName); _lastImgName = null; }
            if (_nextImgName != null) { Module1.QNameDestroy(_nextImgName); Module1.delete(_nextImgName); _nextImgName = null; }
        }

        // The Invoke targets: pointers travel boxed as IntPtr.
        private unsafe void AddShapeInt(ValueType ip) { ExecAddShape((OCAS.KOCXDEDoc*)(IntPtr)ip); }
        private unsafe void AddAisShapeInt(ValueType ip) { ExecAddAisShape((OCAS.KOCAISShape*)(IntPtr)ip); }
        private unsafe void RemoveAisShapeInt(ValueType ip) { ExecRemoveAisShape((OCAS.KOCAISShape*)(IntPtr)ip); }
        private unsafe void AddSecLinesInt(ValueType ip) { ExecAddSecLines((TopTools_SequenceOfShape*)(IntPtr)ip); }
        private unsafe void UpdateGroupsInt(ValueType ip) { UpdateGroups((OCAS.KOCXDEDoc*)(IntPtr)ip); }
        private unsafe void RemoveDocInt(ValueType ip) { RemoveDoc((OCAS.KOCXDEDoc*)(IntPtr)ip); }

        /// <summary>Shows a shape the command thread built (a section or evaluation shape).</summary>
        private unsafe void ExecAddAisShape(OCAS.KOCAISShape* shape)
        {
            if (shape != null)
            {
                Viewer.SetNativeContext();
                Viewer.DisplayShape(shape);
                ReFresh(false);
            }
        }
        private unsafe void ExecRemoveAisShape(OCAS.KOCAISShape* shape)
        {
            if (shape != null)
            {
                Viewer.SetNativeContext();
                Viewer.Erase(shape);
                ReFresh(false);
            }
        }

        /// <summary>Redraws the view; fitall first fits the shown documents into it.</summary>
        private unsafe void ExecReFresh(bool fitall)
        {
            if (_View != null)
            {
                if (fitall)
                    Module1.ViewFitAll((OCAS.KOCView*)_View);
                RedrawView();
            }
        }

        /// <summary>The trees mark the group the viewer has selected.</summary>
        private void ExecUpdateSelection()
        {
            GShapeGroup sel = _Viewer.SelectedShapes;
            if (_shapeView != null)
                _shapeView.SelectedShapes = sel;
            if (_groupView != null)
                _groupView.SelectedShapes = sel;
        }

        /// <summary>A shape picked in a tree is toggled in the viewer's selection; without append the old selection goes.</summary>
        private unsafe void WhenShapeSelected(object sender, TopoDS_Shape* shape, bool apn)
        {
            if (shape != null)
            {
                if (apn == false)
                    _Viewer.Deselect();
                _Viewer.AddOrRemoveSelected(shape);
                ShapeSelChanged();
                ReFresh(false);
            }
        }

        /// <summary>A document picked in a tree becomes the selected document of the viewer and the session.</summary>
        private unsafe void WhenDocSelected(object source, OCAS.KOCXDEDoc* doc)
        {
            if (doc != null && ContainsDoc(doc))
            {
                _Viewer.SelectDoc(doc);
                Session.SelectedDoc = doc;
                UpdateDialogState();
            }
        }
    }
}
