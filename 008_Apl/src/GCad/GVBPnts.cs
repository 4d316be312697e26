/*
 * Manages point collection for a viewbox worker and the safety plane shown while collecting.
 * Picked points stay in the temporary pool until AppendTempPts copies them into the Quindos pool;
 * both pools are redrawn through the viewer after each change. Probe radius, clipping distance and
 * point type come from a GCadGenSnglPtData through UpdateGenSnglPtsData and can be written back
 * with GetGenSnglPtsData. The point type and the single-point flag decide whether the safety plane
 * shape is added or removed, and each shape operation runs only while SafShpOk reports a valid
 * native shape.
 */
using OCAS;
using DBs;



namespace GCad
{
	/// <summary>
	/// Base worker for collecting points in a viewbox and showing the
	/// safety plane.
	/// </summary>
	public partial class GVBPnts : GVBWorker
	{
		/// <summary>
		/// PoCMovType enum - kinds of point movement.
		/// </summary>
		public enum PoCMovType
		{
			PoCnoMov = 0,
			PoCMovWire = 1,
			PoCMovStrt = 2,
			PoCMovEnd = 3,
			PoCMovBoth = 4
		}

		#region variables
		private GPrsAisShape _SafShp;
		private bool _showSaf;
		private GCadSafData _SafData;

		private bool _NrmOrBnd;
		private double _clpBndsDist;
		private double _clpPntsDist;

		private double _ToolRad;
		private double _offsRtp;
		protected PoCMovType _moveMode;
		#endregion
		
		#region structure
		/// <summary>
		/// InitInst runs first, so the defaults, _SafData and _SafShp exist before any other member
		/// is used.
		/// </summary>
		protected GVBPnts(GQBaseViewBox vb) : base(vb)
		{
			InitInst();
		}
		#endregion structure

		#region properties

		protected GCadQdsPntsData QdsPntsData
		{
			get { return ViewBox.QdsPntsData; }
		}

		protected bool NrmOrBnd
		{
			get { return _NrmOrBnd; }
		}

		protected NPtType pntType
		{
			get 
			{
				// A probe point type gives 33 when only control points are in use and 1 otherwise;
				// every other active type gives 26.
				if (_pType == GCadGenSnglPtData.ActivePntTypes.LPTPRB)
				{
					if (ViewBox.ControlPntsOnly)
						return (NPtType)33;

					return (NPtType)1;
				}

				return (NPtType)26;
			}
		}

		protected GVQuindosPtsPool QdsPtsPool
		{
			get { return Viewer.QdsPtsPool; }
		}

		protected GVTempPtsPool TmpPtsPool
		{
			get { return Viewer.TmpPtsPool; }
		}

		protected GCadPntAry QdsPnts
		{
			get { return Viewer.QdsPtsPool.QdsPntAry; }
		}

		protected GCadPntAry TmpPnts
		{
			get { return Viewer.TmpPtsPool.TmpPntAry; }
		}

		protected GCadPnt get_QdsPnt(uint i)
		{
			return Viewer.QdsPtsPool.QdsPntAry.get_CadPnt(i);
		}

		[System.Runtime.CompilerServices.IndexerName("TmpPnt")]
		protected GCadPnt this[uint i]
		{
			get { return Viewer.TmpPtsPool.TmpPntAry.get_CadPnt(i); }
		}

		protected GCadGenPntsData GenPntsData
		{
			get { return ViewBox.GenPntsData; }
		}

		#endregion properties

		#region methods

		protected void InitShowSaf(bool s)
		{
			_showSaf = s;
		}

		unsafe protected void RemoveSafPla()
		{
			if (SafShpOk())
			{
				GPrsAisShape ada;
				ada = _SafShp;
				// The plane is erased only when SafShpOk confirms a valid shape; otherwise nothing
				// happens.
				Viewer.Erase((KOCAISShape *)ada.Shape);
			}
		}

		unsafe protected void MoveSafPla(K3DP *P)
		{
			// Only stores the position in the plane data; the shape is neither moved nor
			// redisplayed here.
			_SafData.Pxyz = P;
		}

		unsafe protected void MoveSafPla(K3DP *R, K3DP *P)
		{
			if (SafShpOk())
			{
				GCadSafData m_data;
				int m_ok;

				m_data = _SafData;
				// The Module1.bifg result for the view and the plane transform is passed to
				// MoveSaf as its third argument.
				m_ok = Module1.bifg(ViewBox.View, m_data.Tra);

				_SafData.MoveSaf(R, P, m_ok, 1);
				GPrsAisShape ada;
				ada = _SafShp;
				// The shape transform is set after the data moves, and Redisplay comes last so the
				// viewer draws the new position.
				Viewer.SetTrsfSec((KOCAISShape *)ada.Shape, P);

				GPrsAisShape ada1;
				ada1 = _SafShp;
				Viewer.Redisplay((KOCAISShape *)ada1.Shape);

			}
		}

		unsafe protected void RotSafPla(KD3 *dir)
		{
			_SafData.InitDir(dir, 1);
		}

		unsafe protected void TestPIJK2()
		{
			GCadSafData _saf;

			_saf = _SafData;
			Module1.bhkn(_saf._Pijk2, _saf._Pijk);
		}

		unsafe protected void GetPIJK2(KD3 *xd)
		{
			_SafData.GetPIJK2(xd);
		}

		unsafe protected void SetTransStep(double *step)
		{
			_SafData.PMovStep = *step;
		}

		public void AppendTempPts()
		{
			// Nothing happens when the Quindos pool has no CAD element, so the temporary points
			// are kept.
			if (Viewer.QdsPtsPool.CadEle != null)
			{
				Viewer.QdsPtsPool.AppendPts(Viewer.TmpPtsPool.TmpPntAry);
				Viewer.TmpPtsPool.ClearPnts();
				// The temporary array is already empty here, so this redraw clears the temporary
				// point graphics.
				Viewer.VisuDisplayPtAry(Viewer.TmpPtsPool.TmpPntAry);
				ViewBox.ReFresh(false);
				ViewBox.SendEvent(Apl.CCId.CollectionChanged);
				ViewBox.ReFresh(false);

			}
		}

		public void DeleteTempPts()
		{
			if (Viewer.TmpPtsPool.Count > 0)
			{
				// Only acts when temporary points exist, which avoids a redraw and refresh when
				// there is nothing to clear.
				Viewer.TmpPtsPool.ClearPnts();
				Viewer.VisuDisplayPtAry(Viewer.TmpPtsPool.TmpPntAry);
				ViewBox.ReFresh(false);
			}
		}

        /// <summary>
        ///  Removes temp points and deletes any grapic rep.
        /// </summary>
        public void ClearPoints()
        {
            this.DeleteTempPts();
        }

		public void DisplayTmpPts()
		{
			Viewer.VisuDisplayPtAry(Viewer.TmpPtsPool.TmpPntAry);
			ViewBox.ReFresh(false);
		}

		unsafe public virtual bool PntInsideShape(K3DP *P, KOCTDSShape *fc)
		{
			return true;
		}

		unsafe public virtual double GetRtp(K3DP *Pnt)
		{
			return 0;
		}
		
		protected void DisplayQdsPts()
		{
			GCadPntAry ary;
			ary = Viewer.QdsPtsPool.QdsPntAry;
			Viewer.VisuDisplayPtAry(ary);
			ViewBox.ReFresh(false);
		}
		
		unsafe protected void GetQdsEle(K3DEle *ele)
		{
			GVQuindosPtsPool m_pool = Viewer.QdsPtsPool;

			if (m_pool.CadEle != null)
			{
				if (m_pool.CadEle.VisuEle != null)
				{
				}
			}
		}

		unsafe protected void PntPrepareSAF(K3DP *Pnt, KD3 *Dir)
		{
			_clpBndsDist = ViewBox.GetDistFromBound(Pnt, Dir);
		}

		protected void SetLinLength(double len)
		{
			QdsPtsPool.QdsPntAry.SetLinLength(len);
			this.TmpPtsPool.SetLinLength(len);
		}

		protected void SetLinLength()
		{
			double d;

			// Does nothing without Quindos point data; the other overload applies an explicit
			// length to both pools.
			if (QdsPntsData != null)
			{
				d = QdsPntsData.qdsPntLen;
				QdsPtsPool.QdsPntAry.SetLinLength(d);
				TmpPtsPool.SetLinLength(d);
			}
		}

		protected double GetLinLength()
		{
			// Returns 5.0 when no Quindos point data is present.
			double ret = 5.0;
			if (QdsPntsData != null)
				ret = QdsPntsData.qdsPntLen;

				return ret;
		}

		protected void UpdateGenSnglPtsData(GCadGenSnglPtData data)
		{
			_NrmOrBnd = data.NrmOrBnd;
			_clpPntsDist = data.ClpPntsDist;
			_pType = data.actPntTyp;
			_posType = data.actPntPos;
			_ToolRad = data.Prbrad;
			_offsRtp = data.OffsRtp;
			// The probe radius is passed to both point arrays so temporary and committed points
			// use the same radius.
			Viewer.TmpPtsPool.TmpPntAry.UpdatePrbrad(_ToolRad);
			Viewer.QdsPtsPool.QdsPntAry.UpdatePrbrad(_ToolRad);
		}

		protected void GetGenSnglPtsData(GCadGenSnglPtData data)
		{
			// NrmOrBnd is read in but never written back.
			data.ClpPntsDist = _clpPntsDist;
			data.actPntTyp = _pType;
			data.actPntPos = _posType;
			data.Prbrad = _ToolRad;
			data.OffsRtp = _offsRtp;
		}

		protected void UpdateSafPla(bool updPla, bool sngl)
		{
			bool old = _showSaf;

            // Uses the same rule as IsToShowSafPla: in single-point mode the plane shows only for
            // LPTCLS, otherwise updPla decides. The shape changes only on a transition: old false
            // and new true adds it and refreshes, while true to true does nothing.
            if (sngl ? 
                (_pType == GCadGenSnglPtData.ActivePntTypes.LPTCLS) : 
                updPla)
            {
                _showSaf = true;
            }
            else
            {
                _showSaf = false;
            }

			if (_showSaf)
			{
				if (!old)
				{
					AddShapeSafPla();
					ViewBox.ReFresh(false);
				}
			}
			else
			{
				if (old)
				{
					RemoveSafPla();
					ViewBox.ReFresh(false);
				}
			}
		}

		protected bool IsToShowSafPla(bool updPla, bool sngl)
		{
            return sngl ? 
                (_pType == GCadGenSnglPtData.ActivePntTypes.LPTCLS) : 
                (updPla);
		}

		unsafe protected void GetTraQdsToCad(KT33 *tra)
		{
			// Builds the CAD-to-Quindos transform and then inverts it in place to get the reverse
			// direction.
			GetTraCadToQds(tra);
			Module1.TraInvert(tra);
			return;
		}

		unsafe protected void ProgressBarInit(bool init)
		{
			*((sbyte *)Module1.Sys() + 109) = 0;
			((GSys.GSysMainWindow)(Module1.GetMainWnd())).MainStatusStrip.ClearStopped(init);
		}			

		#endregion methods

		#region refactor
		private GCadSafData SafData
		{
			get { return _SafData; }
		}

		private GPrsAisShape SafShp
		{
			get { return _SafShp; }
		}

		void InitInst()
		{
			// Default clipping distances are 5.0, the default probe radius is 3.0, and the safety
			// plane starts hidden.
			_clpPntsDist = 5.0;
			_clpBndsDist = 5.0;
			_ToolRad = 3.0;
			_NrmOrBnd = true;
			_pType = GCadGenSnglPtData.ActivePntTypes.LPTCLN;
			_posType = GCadGenSnglPtData.ActivePosTypes.LPSLST;
			_showSaf = false;
			_SafData = new GCadSafData();
			_SafShp = new GPrsAisShape();
		}

		unsafe bool SafShpOk()
		{
			// True only when the wrapper, its Shape pointer and the native shape are all non-null.
			int ii = ((_SafShp != null) && (_SafShp.Shape != null) && 
				!Module1.IsShapeNull((KOCAISShape *)_SafShp.Shape)) ? 1 : 0;

			return (ii > 0)?true:false;
		}
		#endregion refactor
	}
}
