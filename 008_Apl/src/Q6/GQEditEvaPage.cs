using System;
using System.Windows.Forms;
using System.Drawing;
namespace Q6
{
    /// <summary>
    /// Edithilfe für Tabellenärt der Verarbeitung mit  Bw.Eva
    /// </summary>
    public unsafe partial class GQEditEvaPage : GQTablePage
    {
        /// <summary>
        /// Malkram für Visualisieren der Geoelemente mit  Verbindung zu die 
        /// Bewertungen eines Modus..
        /// </summary>
        protected GQVisuEvaEle _VisuEle;
        /*---------------------------------------------------------------------------*/
        /// <summary>Konstruktor </summary>
        public GQEditEvaPage(GSys.GXmlElement xml)
            : base(xml)
        {
            // Page items are typed as GKQEva, which the indexer and DrawTypeMarker rely on for
            // their casts.
            TypeOfItems = typeof(GKQEva);
            // Subscribes to the window's event; BeforeDeletePage must unsubscribe or the page
            // stays reachable through Bwwin.
            Bwwin.VisualizeEle += new GCad.VisualizeEleEventHandler(OnVisualizeEle);
        }
        /// <summary>Malkram für die Elementen dieses Modi</summary>
        public GQVisuEvaEle VisuEle
        {
            get
            {
                return _VisuEle;
            }
        }
        /// <summary>Sind die visualisierten Eigenschaften der Elemente eingestellt.</summary>
        public bool VisuEleReady
        {
            get
            {
                return _VisuEle.VisuEleReady;
            }
            set
            {
                _VisuEle.VisuEleReady = value;
            }
        }
        /// <summary>
        /// Vor der Löschung der Seite entlade ich alle angebundenen Delegaten
        /// </summary>
        public override void BeforeDeletePage()
        {
            // Delegates are detached before the base class tears the page down, so no
            // visualisation callback reaches a deleted page.
            RemoveDelegates();
            base.BeforeDeletePage();
        }
       
        /// <summary>
        /// Zugriff auf ein Objekte der Seite 
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("EvaAtn")]
        public GKQEva this[uint n]
        {
            get
            {
                // Returns null when the line holds no valid object or a non-GKQEva item.
                GKQEva bwe = ValidObjAtn((Int32)n) as GKQEva;
                return bwe;
            }
        }
        /// <summary>
        /// Anzahl der Bewertungen im Malkram.
        /// </summary>
        public uint Evas
        {
            get
            {
                return _VisuEle.Evas;
            }
        }
        public void DeleteEleData()
        {
            NewRAB();
            _VisuEle.DeleteEleData();
        }

        /*---------------------------------------------------------------------------*/
        /// <summary>Nachbegleiter der freigabe der Eingabe</summary>
        public override void ExecEnableUserInput()
        {
            // The ready flag is raised before the base enables input, so the WaitingForUser-gated
            // DoVisualizeEle(1) afterwards can draw.
            VisuEleReady = true;
            base.ExecEnableUserInput();
            DoVisualizeEle(1);
        }

        public void DoVisualizeEle(int line, int code)
        {
            // Visualisation requests are dropped while the page is not waiting for user input.
            if (!WaitingForUser) return;
        }
        /// <summary>
        /// Cad-Visualisierung des übergebenen Codes bezieht sich auf die Aktive Line
        /// </summary>
        public void DoVisualizeEle(int code)
        {
            if (WaitingForUser)
            {
                // Delegates to the (line, code) overload with the current active line.
                int l = (int)ActiveLine;
                DoVisualizeEle(l, code);
            }
        }
        /// <summary>
        /// Arbeitseinstellungen gelten der aktiven Existenz
        /// </summary>
        public override void UpdActiveLine()
        {
            UpdActiveLineFromDBA(_RAB.FrsDBA);
        }
        /*---------------------------------------------------------------------------*/
        /// <summary>
        /// Elemantanzahl ist geänderd worden.
        /// </summary>
        public override void CollectionChanged()
        {
            DoVisualizeEle(2);
        }


        /*---------------------------------------------------------------------------*/
        /// <summary>
        /// Aktive Element hat sich geändert
        /// </summary>
        public override void ObjectsChanged()
        {
            // Redraws only when an active object exists and is modified; unchanged objects cause
            // no visualisation.
            if (ActiveObjOk)
                if (ActiveObj.IsDirty)
                    DoVisualizeEle(7);
        }
        /// <summary>
        /// Aktive Zeile ist gewechsel worden zur Anzeige auffrischen
        /// </summary>
        public override void ActiveLineChanged()
        {
            // Base updates the active line first so code 6 refers to the new line.
            base.ActiveLineChanged();
            DoVisualizeEle(6);
        }

        /// <summary>
        /// Bei Selektionsänderung wird dieser nwExec ausgeführt.
        /// </summary>
        public override void SelectionChanged()
        {

            DoVisualizeEle(8);

        }
        /// <summary>
        /// Verlassen der Eingabe dieser Seite bedeutet keine Auswahl
        /// </summary>
        public override void Leaving()
        {
            // Order matters: clear the record and the evaluations and reset the line before
            // visualising code 5, then drop the ready flag last.
            NewRAB();
            VisuEle.ClearEvas();
            this.ActiveLine = 0;
            DoVisualizeEle(5);
            VisuEleReady = false;
        }
        /// <summary>
        /// Zuweisende Im Speicherbereich für die  Bewertung.
        /// </summary>
        public override void AddDataBuffer()
        {
            // The page's table shares the visualiser's buffer, so table rows and Evas count the
            // same objects.
            _VisuEle = new GQVisuEvaEle();
            TblObjects = _VisuEle.DataBuffer;
        }
        /// <summary>
        /// Zeichenformen für die Auflistung.
        /// </summary>
        public override void DrawTypeMarker(Graphics gc, int l, float y)
        {
            Brush brsh = Brushes.White;
            int m;
            // Assumes line l holds a GKQEva; a null here faults on IsBad.
            GKQEva bwe = this[(uint)l];

            // Bad evaluations are marked black regardless of tolerance use.
            if (bwe.IsBad)
                brsh = Brushes.Black;
            else
            {
                // Tolerance use in rounded percent: above 100 red, 71 to 100 orange, below -100
                // blue, otherwise white; for example 85 gives orange.
                m = MCo.GCvSys.Round(bwe.TolUtilColorCode());
                if (m > 100)
                    brsh = Brushes.Red;
                else if (m > 70)
                    brsh = Brushes.Orange;
                else if (m < -100)
                    brsh = Brushes.Blue;
            }

            DrawTypeMarkAt(gc, brsh, y);

        }
        /// <summary>
        /// Viriation: Entlädt diese Delegat Zeiger vom  Bewertungsfenster.
        /// </summary>
        protected void RemoveDelegates()
        {
            // A new delegate over the same method compares equal, so this removes the one added in
            // the constructor.
            Bwwin.VisualizeEle -= new GCad.VisualizeEleEventHandler(OnVisualizeEle);
        }
    }

}
