/*
 * Holds a free-standing array of temporary points plus two display shapes, with no bound CAD
 * element. Callers fill the array directly by adding, appending or inserting points, and most
 * other members forward straight to the array. Geometry for the shape is passed in by the caller
 * rather than taken from an element.
 */
using System;
using OCAS;


namespace GCad
{
	public class GVTempPtsPool : IDisposable
	{
		private GPrsAisShape _EvaShape;

		private GPrsAisShape _GeoShape;

		private GCadPntAry _tmpPnts;

		public GVTempPtsPool()
		{
			this._tmpPnts = new GCadPntAry();
		}

		public GCadPntAry TmpPntAry
		{
			get
			{
				return this._tmpPnts;
			}
		}

		public uint Count
		{
			get
			{
				return (uint)this._tmpPnts.Count;
			}
		}

		public GPrsAisShape EvaShape
		{
			get
			{
				return this._EvaShape;
			}
			set
			{
				this._EvaShape = value;
			}
		}

		public GPrsAisShape GeoShape
		{
			get
			{
				return this._GeoShape;
			}
			set
			{
				this._GeoShape = value;
			}
		}

		public void ClearPnts()
		{
			this._tmpPnts.ClearPnts();
		}

		public void AddNewPoint(GCadPnt p)
		{
			this._tmpPnts.AddCadPnt(p);
		}

		public void AddCadPnts(GCadPntAry pts)
		{
			this._tmpPnts.AddCadPnts(pts);
		}

		/// <summary>
		/// The unchecked cast turns a negative index into a huge unsigned one, so -1 becomes
		/// 4294967295.
		/// </summary>
		public void InsertCadPnt(int idx, GCadPnt pt)
		{
			this._tmpPnts.InsertCadPnt(unchecked((uint)idx), pt);
		}

		public void Alloc(uint len)
		{
			this._tmpPnts.Alloc(len);
		}

		public void SetLinLength(double len)
		{
			this._tmpPnts.SetLinLength(len);
		}

		public void UpdatePath(bool drawPath)
		{
			this._tmpPnts.UpdatePath(drawPath);
		}

		public void UpdateCLP(bool hideCLP)
		{
			this._tmpPnts.UpdateCLP(hideCLP);
		}

		/// <summary>
		/// Forwards to the array's temporary-data update rather than its UpdateQdsData.
		/// </summary>
		public void UpdateQdsData(GCadQdsPntsData data)
		{
			this._tmpPnts.UpdateTmpData(data);
		}

		public void UpdateEvaData(GCadEvaPntsData data)
		{
			this._tmpPnts.UpdateEvaData(data);
		}

		public void CadControlPntsOnly(bool y)
		{
			this._tmpPnts.CadControlPntsOnly(y);
		}

		/// <summary>
		/// The shape object is created on demand and kept even when building fails, in which case
		/// null is returned.
		/// </summary>
		public unsafe KOCAISConstructShape* UpdateGeoShape(K3DEle* geo)
		{
			KOCAISConstructShape* result = null;
			if (this._GeoShape == null)
			{
				this._GeoShape = new GPrsAisShape();
			}
			GCadPntAry tmpPnts = this._tmpPnts;
			if (this._GeoShape.MakeGeoShape(geo, tmpPnts) && this._GeoShape.IsValid())
			{
				result = this._GeoShape.Shape;
			}
			return result;
		}

		public unsafe bool GetFirstLastPt(int* first, int* last)
		{
			return this._tmpPnts.GetFirstLastPt(first, last);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				GCadPntAry tmpPnts = this._tmpPnts;
				if (tmpPnts != null)
				{
					tmpPnts.Dispose();
				}
				this._tmpPnts = null;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
