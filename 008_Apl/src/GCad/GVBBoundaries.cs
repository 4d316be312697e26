/*
 * Manages a boundary shape shown in a viewer. Activation saves the viewer's selection mode and
 * switches it to 99. Deactivation erases the boundary shape and puts the saved mode back.
 * OnActivate must run before OnDeActivate, since _selMode only holds a meaningful value once
 * activation has stored it. GetDistFromBound measures against the shape only when one exists.
 */
using Apl;
using Microsoft.VisualBasic;
using OCAS;
using GCad;
using static Apl.GKQDBUVS;

namespace GCad
{
    public partial class GVBBoundaries : GVBWorker
    {
        private GPrsAisShape _BoundShp;
        private BoundTypeID _BoundType;
        /// <summary>
        /// Holds the selection mode in force before OnActivate, written back on deactivation.
        /// </summary>
        private int _selMode;
        public GVBBoundaries(GQBaseViewBox vb)
            : base(vb)
        {
            Init();
        }

        public override void OnActivate()
        {
            _selMode = Viewer.SelectionMode;
            Viewer.SelectionMode = 99;
        }

        public override bool OnDeActivate()
        {
            RemoveBnd();
            Viewer.SelectionMode = _selMode;
            return true;
        }

        /// <summary>
        /// The index n is ignored, so every call returns the same boundary data.
        /// </summary>
        public override GKQDBUVS GetDscObj(uint n)
        {
            return _BoundData;
        }

        public GCadBoundData BoundData
        {
            get
            {
                return _BoundData;
            }
        }
        public virtual BoundTypeID BoundType
        {
            get
            {
                return _BoundType;
            }
            set
            {
                _BoundType = value;
            }
        }
        private GPrsAisShape BndShp
        {
            get
            {
                return _BoundShp;
            }
        }

        public enum BoundTypeID
        {
            NoBndType = 0,
            BoundBox = 1,
            BoundCyl = 2
        }

        public unsafe void RemoveBnd()
        {
            if (_BoundShp != null && _BoundShp.Shape != null)
                Viewer.Erase((KOCAISShape*)_BoundShp.Shape);
            // The type resets to NoBndType even when there was no shape to erase.
            BoundType = BoundTypeID.NoBndType;  
        }

        private unsafe bool BoundShpOk()
        {
            return _BoundShp != null && _BoundShp.Shape != null;
        }

        /// <summary>
        /// Without a boundary shape, 5.0 is returned without measuring; P, D and ndist are used
        /// only by ShapeDistFromPoint.
        /// </summary>
        public unsafe double GetDistFromBound(K3DP* P, KD3* D, double ndist)
        {
            double dist = 5.0;
            if (_BoundShp != null && _BoundShp.Shape != null)
            {
                dist = (double)Module1.ShapeDistFromPoint((KOCAISShape*)_BoundShp.Shape, P, D, ndist);
            }
            return dist;
        }
    }
}
