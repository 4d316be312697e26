/*
 * Holds what a CAD view needs to draw one element: a buffer of GQActNomPoint items, the element
 * pointer, a database pointer and two transforms that are inverses of each other. Setting
 * TraFromCadRef fills both transforms, and VisuEleReady becomes true only once both transforms and
 * the element are present. The buffer's item type decides whether points are drawn as NPt or APt.
 * AutoProjMode decides whether ProjToSurface moves a point onto the surface before CalcAbw runs.
 */
using System;
using GSys;
using GCad;
using DBs;
using IppLMZ;

namespace Q6
{
	public unsafe partial class GQVisuPtsEle : GCad.IVisuEle
	{
		// Projektion
		public enum ProjMode
		{
			ProjOff = 1,
			ProjToAct = 2,
			ProjToNom = 3
		};

		private KT33* _FromCadRef;
		private KT33* _ToCadRef;
		private K3DEle* _Ele;

		private GCad.GVisuPoint.VisuMode _ReqMode;
		private ProjMode _AutoProjMode;
		private KQDataBase* _dbs;
		private GSysDataBuffer _Points;
		
		private bool _CalculateOk;

		// Constructor
		public GQVisuPtsEle ()
		{
			// Starts with no transforms, database or element, so VisuEleReady is false until these
			// are supplied; projection is off and points are shown by name.
			_CalculateOk = false;
			
			_ToCadRef = null;
			_FromCadRef = null;
			_dbs = null;
			_Ele = null;
			
			_AutoProjMode = ProjMode.ProjOff;
			_ReqMode = GCad.GVisuPoint.VisuMode.VisuAsName;
			
			_Points = new GSysDataBuffer ();
		}
		
		// Properties
		public virtual int NewEleType
		{
			get
			{
				return _Ele->Type;
			}
		}
		
		public bool VisuEleReady
		{
			get
			{
				return (_FromCadRef != null) && (_ToCadRef != null) && (_Ele != null);
			}
		}
		
		public bool IsInner
		{
			get
			{
				// Returns false when the element is not ready, without reading it; otherwise
				// returns true only for ConstType 0.
				return VisuEleReady ? (_Ele->ConstType == 0) : false;
			}
		}
		
		public KQDataBase* DBs
		{
			get
			{
				return _dbs;
			}
			set
			{
				_dbs = value;
			}
		}
		
		public K3DEle* Ele
		{
			get
			{
				return _Ele;
			}
		}
		
		public KT33* TraFromCadRef
		{
			set
			{
				_FromCadRef = value;
				// Computes the inverse at once so the two transforms always stay paired, and calls
				// Update on it before it is used.
				_ToCadRef = KT33.InvertTra ( value, 1 );
				_ToCadRef->Update ();
			}
		}
		
		public virtual GVisuPoint.VisuMode ReqMode
		{
			get
			{
				return _ReqMode;
			}
			set
			{
				_ReqMode = value;
			}
		}
		
		public ProjMode AutoProjMode
		{
			get
			{
				return _AutoProjMode;
			}
			set
			{
				_AutoProjMode = value;
			}
		}
		
		public virtual uint Points
		{
			get
			{
				return _Points.Count;
			}
		}
		
		public GSysDataBuffer DataBuffer
		{
			get
			{
				return _Points;
			}
		}
		
		public GQActNomPoint PointAtn ( uint n )
		{
			// Uses a 1-based index and returns null when the slot does not hold a GQActNomPoint.
			return _Points.get_DataItemAtn ( n ) as GQActNomPoint;
		}
		
		public virtual GVisuPoint NewVisuPoint ( uint n )
		{
			// Picks the NPt or APt form according to VisuNPts, which depends on the buffer's item
			// type.
			return VisuNPts ? NewVisuNPt ( n ) : NewVisuAPt ( n );
		}

		public KQDBNPt* NPt ( uint n )
		{
			return PointAtn ( n ).NPt;
		}
		
		public KQDBAPt* APt ( uint n )
		{
			return PointAtn ( n ).APt;
		}
		
		public bool VisuNPts
		{
			get
			{
				return _Points.TypeOfItems == typeof ( GKQNPt );
			}
		}
		
		[System.Runtime.CompilerServices.IndexerName ( "UniqueKey" )]
		public virtual GSys.IUniqueKey this[ uint n ]
		{
			get
			{
				return _Points.get_DataItemAtn ( n ) as GSys.IUniqueKey;
			}
		}

		public int PlotToUse
		{
			get
			{
				// Plot number by element type: 17 for circle, cylinder and cone, 1 for line and
				// point, 34 for plane, and 0 for any other type or when there is no element.
				int n = 0;
				if ( _Ele != null )
					switch ( _Ele->Type )
					{
						case (int) NomEleType.lket_Circle:
						case (int) NomEleType.lket_Cylinder:
						case (int) NomEleType.lket_Cone:
							n = 17;
							break;
						case (int) NomEleType.lket_Line:
						case (int) NomEleType.lket_Point:
							n = 1;
							break;
						case (int) NomEleType.lket_Plane:
							n = 34;
							break;
					}
				return n;
			}
		}
		
		public virtual void ClearPoints ()
		{
			_Points.ClearAllObjects ();
		}

		public virtual void RemovePointAtn ( uint n )
		{
			// Removes only indexes in the range 1 to Points; with 3 points, n = 0 or n = 4 does
			// nothing.
			if ( Points >= n && n > 0 )
				_Points.RemoveAtn ( n );
		}
		
		public bool ProjToSurface ( GKQNPt gnpt )
		{
			// With ProjOff the point keeps its position and only CalcAbw runs; otherwise a failed
			// MakeSurfacePoint returns false and CalcAbw is skipped.
			bool ok = ( _AutoProjMode == ProjMode.ProjOff ) ? true : MakeSurfacePoint ( gnpt );
			return ok ? CalcAbw ( gnpt ) : false;
		}

		public void GetNthxyz ( uint n, KV3* xyz )
		{
			PointAtn ( n ).Getxyz ( xyz );
		}
		
		public void GetNthUVW ( uint n, KD3* uvw )
		{
			PointAtn ( n ).GetUVW ( uvw );
		}
	}
}
