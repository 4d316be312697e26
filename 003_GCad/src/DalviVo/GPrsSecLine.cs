namespace DalviVo
{
    public unsafe partial class GPrsSecLine : GPrsObj
    {
        public OCAS.KOCTDSShape* _myWire;
        public OCAS.KOCAISConstructShape* _AIS;
        public GShapeGroup _mySecShape;
        public K3DP* _startpt;
        public KD3* _startdi;
        public K3DP* _endpt;
        public KD3* _enddi;
        public DalviVoPnt _start;
        public DalviVoPnt _end;
        public bool _StartToEnd;
        public DalviVoPntAry _cpAry;

        /// <summary>
        /// Count mode: the wire length is split into ianz steps, and both end offsets are the
        /// smaller of 0.01 and half a step. Example: ianz=4, wirelen=100 on an open wire gives step
        /// 25, offsets 0.01, then step (100-0.02)/3 = 33.327.
        /// </summary>
        private bool GetOffsetCount(int ianz, bool isClosed,
                                    double wirelen,
                        double* mmstartoffset, double* mmendoffset, double* mmstep)
        {
            double mindeltaturn = 1.0; // 1 mm fuer deltaturne ist gut
            double smin = 0.01;
            double smax = 0.5;
            *mmstep = 0.0;
            if(ianz > 0) // Step-Modus
            {
               *mmstep = (wirelen)/(ianz);
            }
            *mmstartoffset = *mmendoffset = ((smin) < (smax*(*mmstep))?(smin):(smax*(*mmstep)));
            // On an open wire the first and last points sit at the offsets, so ianz points span
            // ianz-1 gaps; a closed wire keeps ianz equal gaps.
            if(ianz>1 && !isClosed)
            {
            *mmstep = (wirelen-*mmstartoffset-*mmendoffset)/(ianz-1); // step aktualisieren
            }
            // Both the wire and the step must exceed 1 mm; with ianz <= 0 the step stays 0 and
            // this returns false.
            if(wirelen > mindeltaturn && *mmstep > mindeltaturn)
            {
            return true;
            }
            else
            {
            return false;
            }
        }

        /// <summary>
        /// Distance mode: dens is used as the step only from 1 mm upward, otherwise the step stays
        /// 0 and the result is false.
        /// </summary>
        private bool GetOffsetDist(double dens, bool isClosed,
                                   double wirelen,
                        double* mmstartoffset, double* mmendoffset, double* mmstep)
        {
            double mindeltaturn = 1.0; // 1 mm fuer deltaturne ist gut
            double smin = 0.01;
            *mmstep = 0.0;
            if(dens >= mindeltaturn) // Density-Modus
            {
            *mmstep = dens;
            }
            *mmstartoffset = *mmendoffset = smin;
            if(wirelen > mindeltaturn && *mmstep > mindeltaturn)
            {
            return true;
            }
            else
            {
            return false;
            }
        }

        public void CalcStartEnd() // Startpunkt und Endpunkt berechnen
        {
            InitStartEnd();
            // Fills the four native buffers that SetStartEnd reads, so InitStartEnd must come
            // first.
            Module.jem(Shape,_startpt,_startdi,_endpt,_enddi);
            SetStartEnd();
        }

        public DalviVoPntAry UseStartEnd()
        // gibt den verwendeten Startpunkt und Endpunkt in einem Feld
        // zurueck. Auf Position [0] und [1] Zugriff
        {
            // Only creates the point objects when missing; existing ones are refreshed from the
            // current buffers without recalculation.
            if(_start == null || _end == null)
            {
            InitStartEnd();
            }
            SetStartEnd();
            return _cpAry;
        }

        public DalviVoPntAry GetStartEndPnt()
        // gibt den Startpunkt und Endpunkt als CadPnts zurueck (immer die Werte aus der
        // internen CadPnt-Liste - ohne Neuberechnung)
        // -> Count==0 wenn keine Start- und Endpunkte vorhanden sind.
        // Auf Position [0] und [1] Zugriff
        {
            return _cpAry;
        }

        public DalviVoPntAry RemoveStartEnd()
        // setzt die Start- und Endpunkte zurueck und gibt das Feld zurueck.
        {
            _cpAry.ResetPnts();
            return _cpAry;
        }

        public bool IsSame(OCAS.KOCTDSShape* shp)
        /* prueft ob das triedset identisch ist */
        {
            return Module.jcz(Shape,shp);
        }

        public OCAS.KOCAISConstructShape* AISShape
        {
            get { return _AIS; }
        }

        public OCAS.KOCTDSShape* Shape
        {
            get { return _myWire; }
        }

        public GShapeGroup mnShp
        {
            get { return _mySecShape; }
        }

        /// <summary>
        /// The array is filled once with two entries and then updated in place at [0] and [1]; any
        /// other count leaves it unchanged.
        /// </summary>
        private void SetStartEnd()
        {
            _start.CreateObjStartData(_startpt, _startdi);
            _end.CreateObjEndData(_endpt, _enddi);
            if (_cpAry != null)
            {
                if (_cpAry.Count == 0)
                {
                    _cpAry.AddCadPnt(_start);
                    _cpAry.AddCadPnt(_end);
                }
                else if (_cpAry.Count == 2)
                {
                    _cpAry.UpdateCadPnt(0u, _start);
                    _cpAry.UpdateCadPnt(1u, _end);
                }
            }
        }
    }
}
