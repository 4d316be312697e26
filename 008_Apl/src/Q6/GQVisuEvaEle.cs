using System;
namespace Q6
{
    /// <summary>
    /// Zur Visualisierung von Evaluations-Objekten mit Bezug zu einem Cad-Element.
    /// </summary>
    public unsafe class GQVisuEvaEle
    {
        /// <summary>
        /// Visualisierung von Zwischenergebnisse der Elementbewertung als Bilder.
        /// Referenz-Koordinaten-Transformation des queried-Cad Elements nach World.      
        /// </summary>
        private KT33 * _FromCadRef;

        /// <summary>
        /// Visualisierung von Zwischenergebnisse der Elementbewertung als Bilder.
        /// Referenz-Koordinaten-Transformation von World in die Bild-Koordinaten des queried-Element.
        /// </summary>
        private KT33 * _ToCadRef;

        /// <summary>
        /// Ein Bewertungselement aus einer Evaluations-Tabelle.
        /// </summary>
        private unsafe DBs.KQDBEle *_Ele;

        /// <summary>
        /// Eine gefüllte Puffer mit Bewertugnsobjekten unter Bezug im Bewertungselement.
        /// </summary>
        private GSys.GSysDataBuffer _Evas;
        /// <summary>
        /// Für Darstellung des Zwischenergebnisses bereitstehende Zeichenelemente.
        /// </summary>
        private bool _VisuEleReady;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        public unsafe GQVisuEvaEle()
        {
            _VisuEleReady = false;
            // All three pointers start null; NewGeoEleType and TraFromCadRef dereference them, so
            // Ele must be set before NewGeoEleType is read.
            _ToCadRef=null ; _FromCadRef=null ; _Ele =null;
            _Evas = new GSys.GSysDataBuffer();
        }

        /// <summary>Geometrieart der Bewertungsobjekte Polygon oder Polylinie </summary>
        public int NewGeoEleType 
        {
            get
            {
                // Dereferences _Ele without a check; reading this before Ele has been assigned
                // faults.
                return _Ele->NewEleType;
            }

        }

        /// <summary>Das Bewertungselement als Zeiger.</summary>
        public unsafe DBs.KQDBEle *Ele
        {
            get
            {
                return _Ele;
            }
            set
            {
                _Ele=value;
           }

        }
        /// <summary>Referenz-Koordinaten-Transformation</summary>
        public unsafe KT33 * TraFromCadRef
        {
            set
            {
                // Only the pointer is kept, so the caller's transform must stay valid as long as
                // this object uses it.
                _FromCadRef = value;
                // The inverse needs its own unmanaged storage so that inverting it leaves the
                // caller's forward transform untouched; each assignment allocates a fresh block
                // with AllocHGlobal.
                _ToCadRef = (KT33*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(KT33));
                *_ToCadRef = *value;
                _ToCadRef->Invert();
            }
        }
        /// <summary>
        /// Die Anzahl der Bewertungsobjekte.
        /// </summary>
        public uint Evas
        {
            get
            {
                return _Evas.Count;
            }
        }

        /// <summary>
        /// Pufferspeicher mit die Bewertungsobjekte.
        /// </summary>
        public GSys.GSysDataBuffer DataBuffer
        {
            get
            {
                return _Evas;
            }
        }
        /// <summary>
        /// Bewertungsobjekt von seiner Sequenznummer.
        /// Falls nicht existiert ==> NULL
        /// </summary>
        public GKQEva get_EvaAtn(uint n)
        {
            // The 'as' cast yields null both for a missing index and for an item that is not a
            // GKQEva.
            return _Evas.get_DataItemAtn(n) as GKQEva;
        }
        /// <summary>
        /// Bewertungsobjekt als Zeiger von seiner Sequenznummer.
        /// Falls nicht existiert ==> NULL
        /// </summary>
        public unsafe DBs.KQDBEva *get_Eva(uint n)
        {
            // Unlike get_EvaAtn, this dereferences the result directly, so a missing index throws
            // instead of returning null.
            return get_EvaAtn(n).Eva;
        }
        /// <summary>
        /// Für Darstellung des Zwischenergebnisses bereitstehende Zeichenelemente.
        /// </summary>
        public bool VisuEleReady
        {
            get
            {
                return _VisuEleReady;
            }
            set
            {
                _VisuEleReady = value;
            }
        }
        /// <summary>
        /// Ein eindeutiger Schlüssel des Objekts von seiner Sequenznummer.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("UniqueKey")]
        public GSys.IUniqueKey this[uint n]
        {
            get
            {
                // Yields null when the item does not implement IUniqueKey.
                return _Evas.get_DataItemAtn(n) as GSys.IUniqueKey;
            }
        }
        /// <summary>Puffer für KQEva-Objekt-Sammlung freigeben.</summary>
        public void ClearEvas()
        {
            _Evas.ClearAllObjects();
        }
        /// <summary>
        /// Physisch löscht nur die Aktuelle KQEva-Objekt, 
        /// welches bei einem der Zwischenresultaten
        /// keine Messergebnis anzeigt. 
        /// Der Eva-Puffer muss schon aufgestellt  sein.
        /// </summary>
        public void RemoveEvaAtn(uint n)
        {
            // Sequence numbers are 1-based: 0 and anything above Evas are ignored silently, so the
            // call is a no-op on an empty buffer.
            if (n <= this.Evas && n > 0) 
             {
                _Evas.RemoveAtn(n);
             }
            
        }
        public void __dtor()
        {
            // Only suppresses finalization; it does not release the buffer or any unmanaged
            // transform.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Die Aufnahmemodus, ob mit die Transformationsdatensätze 
        /// der Querschnitt und des Messfahrzeuges projiziert wird.
        /// </summary>
        public enum ProjMode
        {
            /// <summary>Ohne Projektion. 
            /// Die Messpunkte werden bei alle
            /// Messfahrten gleich beide Cad-Bildflächen dargestellt. </summary>
            ProjOff = 1,
            /// <summary>Die letzten Referenz-Querschnittsdaten  werden als Cad-Darstellung bei
            /// Messfahrten, deren Ref-Querschnitte gleich sind,  aufgebaut.</summary>
            ProjToAct = 2,
            /// <summary>Die letzten Referenz-Querschnittsdaten werden als Cad-Darstellung 
            /// für alle Ref-Querschnitte aufgebaut.</summary>
            ProjToNom = 3,
        }
    }
}
