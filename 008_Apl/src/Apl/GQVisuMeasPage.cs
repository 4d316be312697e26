/*
 * A tab page that shows one element's measured points in four parts: a selectable plot top left, a
 * data box with traffic lights top right, deviations bottom left and a histogram bottom right. The
 * element arrives through the dispatcher's VisualizeEle event once CadDoubleLinkVisualizeEle has
 * subscribed. OnVisualizeEle stores the element and, by change code, clears the native point
 * buffer, picks the plot, recalculates and redraws. Deviation selection changes go back out
 * through the same dispatcher, tagged with this page's id.
 */
using GSys;
using Drareno.PlotControls;
using Drareno.PlotControls.Data;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Apl
{
    public partial class GQVisuMeasPage : GSysTabPage
    {
        /// <summary>
        /// Set only by OnVisualizeEle, so it is null until the first event and VisuPtsEleOk stays
        /// false until then.
        /// </summary>
        private GQVisuPtsEle _VisuPtsEle;
        private QuadControl _QuadControl;

        private GQVisuDataBox _VisuDataBox;

        private DevControl _DevControl;
        private HistControl _HistControl;
        private LinearPlotControl _LinearPlotControl;
        private PlaneControl _PlaneControl;
        private PolarPlotControl _PolarPlotControl;

        /// <summary>
        /// Native buffer of actual points, owned by this page from InitInst onwards and passed to
        /// every CalculateAct call.
        /// </summary>
        private unsafe K3DActPts* _actpts;
        /// <summary>
        /// Null when the top-left quadrant is empty or holds something that is not a ControlBase.
        /// </summary>
        public ControlBase TopLeft
        {
            get { return (_QuadControl.TopLeft as ControlBase); }
        }

        public GQVisuPtsEle VisuPtsEle
        {
            get { return this._VisuPtsEle; }
        }

        /// <summary>
        /// Dereferences _VisuPtsEle without a check, so code in this class reads it only after
        /// VisuPtsEleOk is true.
        /// </summary>
        public unsafe Boolean MorePointsRequired
        {
            get { return (this._VisuPtsEle.MorePointsRequired(_actpts)); }
        }

        public Boolean VisuPtsEleOk
        {
            get
            {
                return ((_VisuPtsEle != null) && _VisuPtsEle.EleOk);
            }
        }

        /// <summary>
        /// A disabled page, or one without a usable element, returns true without doing anything.
        /// Otherwise ids 160 to 163 and 165 to 168 are accepted, while 164 and every other id
        /// signal no action and return false.
        /// </summary>
        public override Boolean HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {

            Boolean h = true;
            if ((this.Enabled) && (this.VisuPtsEleOk))
            {
                switch ((int)ai.ActionId)
                {
                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 165:
                    case 166:
                    case 167:
                    case 168:
                        break;
                    default:
                        Module1.GetSysStatic().SignalNoAction();
                        h = false;
                        break;
                }
            }
            return (h);
        }

        public override void MakeTopPage()
        {
            base.MakeTopPage();
            this.UpdChanges();
        }

        /// <summary>
        /// Null or empty text is ignored. Off the UI thread the call goes through the blocking
        /// Invoke, so the data box is only touched on its own thread.
        /// </summary>
        public void UseEleDataText(String xmlstr)
        {
            if ((xmlstr != null) && (xmlstr.Length > 0))
            {
                if (this.InvokeRequired)
                {
                    Object[] parameters = new Object[] { xmlstr };
                    this.Invoke(new SimpleStringDlg(this.ExecUseEleDataText), parameters);

                }

                else
                {
                    this.ExecUseEleDataText(xmlstr);
                }
            }
        }


        /// <summary>
        /// Empties all five point and deviation collections, locking each one before clearing and
        /// unlocking all of them afterwards.
        /// </summary>
        public void InitControls()
        {
            this.LockAndClearAllControls();
            this.UnLockAllControls();
        }


        /// <summary>
        /// Lights are None without a usable element, Green when CalculateAct succeeds, Yellow when
        /// it fails but more points are required, and Red when it fails otherwise. The result of
        /// CalculateAct is returned.
        /// </summary>
        public unsafe Boolean ReCalculate()
        {
            Boolean ok;
            TrafficLight lit = TrafficLight.None;
            ok = this.VisuPtsEleOk;
            if (ok)
            {
                ok = _VisuPtsEle.CalculateAct(_actpts);
                if (ok)
                {
                    lit = TrafficLight.Green;
                }
                else
                {
                    lit = (MorePointsRequired) ? TrafficLight.Yellow : TrafficLight.Red;
                }
            }
            this._VisuDataBox.SetLights(lit);
            // The element is outer when q4 is zero within 1e-12. This line dereferences
            // VisuPtsEle, so it runs only when VisuPtsEleOk is true.
            if (this.VisuPtsEleOk)
                this._VisuDataBox.IsOuter = (Math.Abs(VisuPtsEle.Ele->q4) < 1e-12);
            return (ok);
        }

        protected override void OnMouseDown(MouseEventArgs ea)
        {
            this.FocusInOnPage();
            base.OnMouseDown(ea);
        }

        /// <summary>
        /// Both paths call bipj, directly or through ReleasePage, and the finally blocks run the
        /// base disposal even if bipj throws.
        /// </summary>
        protected override void Dispose(Boolean itis)
        {
            if (itis)
            {
                try
                {
                    ReleasePage();
                }
                finally
                {
                    base.Dispose(true);
                }
            }

            else
            {
                try
                {
                    bipj();
                }
                finally
                {
                    base.Dispose(false);
                }
            }

        }


        void ReleasePage()
        {
            this.bipj();
        }
        public GQVisuMeasPage(GXmlElement xml)
        {
            try
            {
                this.InitInst(xml);
            }

            catch
            {
                base.Dispose(true);
                throw;
            }

        }


        /// <summary>
        /// Each call adds another subscription, so a second call makes OnVisualizeEle run twice per
        /// event; pair each call with RemVisualizeEleDlg.
        /// </summary>
        public void CadDoubleLinkVisualizeEle()
        {

            Module1.GetCadEvntDispatcher().VisualizeEle += this.OnVisualizeEle;
        }

        public void RemVisualizeEleDlg()
        {
            Module1.GetCadEvntDispatcher().VisualizeEle -= this.OnVisualizeEle;
        }

        private unsafe void InitInst(GXmlElement xml)
        {
            if (xml != null)
            {
                this.ExecStateFromXmlDoc(xml);
            }
            // The 160-byte native block is freed here only if ActPtsConstruct throws. After that, _actpts
            // owns it.
            K3DActPts* mem = (K3DActPts*)Module1.@new(160U);
            Boolean constructed = false;
            try
            {
                _actpts = (mem != null) ? Module1.ActPtsConstruct(mem, 0U, 1U) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)mem);
                }
            }

            _actpts->_vecs.BufAdjMove(8192U);


            // The linear and plane plots are created here but placed in the top-left quadrant only
            // later, by SelectQuadControl; the polar plot is shown first.
            this._VisuDataBox = new GQVisuDataBox(this);
            this._DevControl = new DevControl();
            this._HistControl = new HistControl();
            this._LinearPlotControl = new LinearPlotControl();
            this._PlaneControl = new PlaneControl();
            this._PolarPlotControl = new PolarPlotControl();
            _QuadControl = new QuadControl();
            _QuadControl.TopLeft = this._PolarPlotControl;

            this._DevControl.Deviations.SelectionChanged += this.OnDevSelectionChanged;
            _QuadControl.TopRight = this._VisuDataBox;

            _QuadControl.BottomLeft = this._DevControl;
            _QuadControl.BottomRight = this._HistControl;
            _QuadControl.Dock = DockStyle.Fill;
            this.Controls.Add(this._QuadControl);
        }


        /// <summary>
        /// The low four bits of PlotToUse pick the plot, and the next four bits control the curve
        /// outline. For 0x12 the plane plot is shown without its curve; for 0x03 the linear plot is
        /// shown with it; any low value from 3 to 15 selects the linear plot.
        /// </summary>
        private void SelectQuadControl()
        {
            int cod = this._VisuPtsEle.PlotToUse;
            switch (cod & 0x0f)
            {

                case 0:

                    this._QuadControl.TopLeft = null;

                    break;

                case 1:

                    this._QuadControl.TopLeft = this._PolarPlotControl;

                    break;

                case 2:

                    this._QuadControl.TopLeft = this._PlaneControl;

                    break;

                default:

                    this._QuadControl.TopLeft = this._LinearPlotControl;

                    break;
            }

            // When the low bits are 0 the quadrant is empty, so no curve flag is set.
            if (this.TopLeft != null)
            {
                Boolean show_outline = ((cod & 0xf0) == 0);
                this.TopLeft.DrawCurve = show_outline;

            }

            this.UpdControls();
        }


        private void LockAndClearAllControls()
        {
            this._DevControl.Deviations.Locked = true;
            this._HistControl.Deviations.Locked = true;
            this._LinearPlotControl.Points.Locked = true;
            this._PlaneControl.Points.Locked = true;
            this._PolarPlotControl.Points.Locked = true;
            this._DevControl.Deviations.Clear();
            this._HistControl.Deviations.Clear();
            this._LinearPlotControl.Points.Clear();
            this._PlaneControl.Points.Clear();
            this._PolarPlotControl.Points.Clear();
        }


        private void UnLockAllControls()
        {
            this._DevControl.Deviations.Locked = false;
            this._HistControl.Deviations.Locked = false;
            this._LinearPlotControl.Points.Locked = false;
            this._PlaneControl.Points.Locked = false;
            this._PolarPlotControl.Points.Locked = false;
        }


        /// <summary>
        /// Does nothing while the page is disabled, not even the lights. The controls are updated
        /// before calculating and again after a successful calculation, and the lights follow the
        /// same rule as ReCalculate.
        /// </summary>
        private unsafe void UpdChanges()
        {
            if (this.Enabled)
            {
                TrafficLight lit = TrafficLight.None;

                if (VisuPtsEleOk)
                {

                    this.UpdControls();

                    if (_VisuPtsEle.CalculateAct(_actpts))
                    {

                        lit = TrafficLight.Green;

                        this.UpdControls();

                    }
                    else
                    {

                        lit = (MorePointsRequired) ? TrafficLight.Yellow : TrafficLight.Red;
                    }
                }

                this._VisuDataBox.SetLights(lit);
                if (VisuPtsEleOk)
                    this._VisuDataBox.IsOuter = (Math.Abs(VisuPtsEle.Ele->q4) < 0.000000000001);
                this.Refresh();

            }

        }


        private void ExecUseEleDataText(String xmlstr)
        {
            this._VisuDataBox.UseEleDataText(xmlstr);
        }



        /// <summary>
        /// A non-null element in the event replaces the current one even when the page-id check
        /// below fails; a null element keeps the previous one.
        /// </summary>
        private unsafe void OnVisualizeEle(Object s, VisualizeEleEventArgs ea)
        {

            GQVisuPtsEle ve = ea._ele;

            if (ve != null)
            {

                this._VisuPtsEle = ve;

            }

            if ((ea.NotSamePId(this.PageId)) && (this.VisuPtsEleOk))
            {

                switch (ea.ChangeCode())
                {

                    // A core change discards the buffered actual points, reselects the plot from
                    // PlotToUse and reloads constant data before recalculating.
                    case VisuPtsEleChangeCode.core:
                        _actpts->Clear();
                        this.SelectQuadControl();
                        this.UpdateConstantData();
                        this.ReCalculate();
                        this.Refresh();
                        break;
                    // Calculation, plot-to-use and all changes share UpdChanges; any other change
                    // code is ignored.
                    case VisuPtsEleChangeCode.calculation:
                        this.UpdChanges();
                        break;
                    case VisuPtsEleChangeCode.plottouse:
                        this.UpdChanges();
                        break;
                    case VisuPtsEleChangeCode.all:
                        this.UpdChanges();
                        break;
                }
            }
        }


        /// <summary>
        /// Each deviation whose selection changed is mapped through its Tag to a line in the main
        /// measurement table, and a result of 0 means no line and is skipped. Otherwise a
        /// SelectLine or DeselectLine event carrying this page's id is raised, so this page acts on
        /// it only if NotSamePId(PageId) returns true.
        /// </summary>
        private void OnDevSelectionChanged(Object s, EventArgs ea)
        {
            System.Collections.IEnumerator it = this._DevControl.Deviations.GetEnumerator();

            if (it.MoveNext())
            {

                do
                {
                    Deviation d = it.Current as Deviation;

                    if (d.SelectedChanged)
                    {

                        int measptspagergl = (int)((GQTablePage)Module1.GetMainWnd().MainNPtMeas).FindDBALineInBuf((uint)d.Tag);

                        if (measptspagergl != 0)
                        {

                            CCId cod = (d.Selected) ? CCId.SelectLine : CCId.DeselectLine;

                            VisualizeEleEventArgs va = new VisualizeEleEventArgs(this.PageId, this.VisuPtsEle, measptspagergl, cod);

                            Module1.GetCadEvntDispatcher().OnVisualizeEle(this, va);

                        }
                    }

                }
                while (it.MoveNext());
            }
        }

        public enum DataColumns
        {
            FeaCol = 1,
            ActCol = 2,
            NomCol = 3,
            StartCol = 4,
            FixCol = 5,
            TrACol = 6,
        }
    }
}
