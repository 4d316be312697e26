/*
 * Keeps a point array in step with the points of one bound CAD element and holds the two display
 * shapes built from that array. UseCadEle binds the element, which is the point's source, and
 * UpdatePnts rebuilds or patches the array entries from the element's points, 1-based, before it
 * refreshes numbering, CLP, deviation, connection and path display. Most members return a neutral
 * value or do nothing while no element is bound. The array is created in the constructor, and
 * Dispose releases it and sets it to null.
 */
using System;
using Apl;
using GSys;
using OCAS;


namespace GCad
{
	public partial class GVQuindosPtsPool : IDisposable
	{
		private GCadEle _CadEle;

		private GPrsAisShape _EvaShape;

		private GPrsAisShape _GeoShape;

		/// <summary>
		/// Array entries mirror the element's points, and UpdatePnts keeps the two in step.
		/// </summary>
		private GCadPntAry _QdsPntAry;

		/// <summary>
		/// Sticky flag set by TestDev when any point shows a deviation mode, and cleared only when
		/// UseCadEle binds a new element.
		/// </summary>
		private bool _ActivDevWorker;

		/// <summary>
		/// Cached so the setting can also be pushed onto an element that is bound later.
		/// </summary>
		private bool _UseToolName;

		public GVQuindosPtsPool()
		{
			this._EvaShape = null;
			this._GeoShape = null;
			this._CadEle = null;
			this._QdsPntAry = new GCadPntAry();
			this._ActivDevWorker = false;
		}

		public GCadPntAry QdsPntAry
		{
			get
			{
				return this._QdsPntAry;
			}
		}

		public bool CadEleOk
		{
			get
			{
				return this._CadEle != null;
			}
		}

		public GQVisuPtsEle VisuEle
		{
			get
			{
				GCadEle cadEle = this._CadEle;
				GQVisuPtsEle result;
				if (cadEle != null)
				{
					result = cadEle.VisuEle;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}

		public virtual uint CountCadElePoints
		{
			get
			{
				GCadEle cadEle = this._CadEle;
				uint result;
				if (cadEle != null)
				{
					result = (uint)cadEle.VisuEle.CountPoints;
				}
				else
				{
					result = 0u;
				}
				return result;
			}
		}

		public virtual bool UseToolName
		{
			set
			{
				this._UseToolName = value;
				GCadEle cadEle = this._CadEle;
				if (cadEle != null)
				{
					GQVisuPtsEle visuEle = cadEle.VisuEle;
					if (visuEle != null)
					{
						visuEle.UseToolName = value;
					}
				}
			}
		}

		public GCadEle CadEle
		{
			get
			{
				return this._CadEle;
			}
			set
			{
				this._CadEle = value;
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

		/// <summary>
		/// Element line numbers are 1-based, and 0 means no element is bound. The setter casts with
		/// unchecked, so a value above int.MaxValue is stored as a negative line.
		/// </summary>
		public virtual uint CadEleLine
		{
			get
			{
				GCadEle cadEle = this._CadEle;
				int result;
				if (cadEle == null)
				{
					result = 0;
				}
				else
				{
					result = cadEle.Line;
				}
				return (uint)result;
			}
			set
			{
				GCadEle cadEle = this._CadEle;
				if (cadEle != null)
				{
					cadEle.Line = unchecked((int)value);
				}
			}
		}

		public void InitShapes()
		{
			this._EvaShape = null;
			this._GeoShape = null;
		}

		public void Reset()
		{
			this._CadEle = null;
		}

		public bool HasBinding()
		{
			return this._CadEle != null;
		}

		/// <summary>
		/// Writes the inverse of the element's transform to the CAD coordinate system into tra and
		/// returns true. If no element is bound it returns false and leaves tra untouched.
		/// </summary>
		public unsafe bool TraCadToQds(KT33* tra)
		{
			GCadEle cadEle = this._CadEle;
			bool result = cadEle != null;
			if (result)
			{
				Module1.CopyKT33(tra, cadEle.VisuEle.TraToCadCsy);
				Module1.InvertKT33(tra);
			}
			return result;
		}

		/// <summary>
		/// When no element is bound, this binds a new GCadEle wrapping ele, clears the deviation
		/// flag and returns true. When one is already bound it never rebinds, and it returns true
		/// only if ele is the same object as the bound VisuEle. In both cases the cached tool-name
		/// setting is then applied to the bound element.
		/// </summary>
		public bool UseCadEle(GQVisuPtsEle ele)
		{
			GCadEle cadEle = this._CadEle;
			bool result = true;
			if (cadEle != null)
			{
				result = ((ele != null && (object)this.VisuEle == (object)ele) ? true : false);
			}
			else
			{
				this._CadEle = new GCadEle(ele);
				this._ActivDevWorker = false;
			}
			GCadEle boundEle = this._CadEle;
			if (boundEle != null)
			{
				GQVisuPtsEle visuEle = boundEle.VisuEle;
				if (visuEle != null)
				{
					visuEle.UseToolName = this._UseToolName;
				}
			}
			return result;
		}

		public void UpdatePnts(GCadEvaPntsData Adata, GCadGenPntsData Ndata)
		{
			if (this._CadEle != null)
			{
				// Line and count are read once, so each point is compared against the same active
				// line throughout the loop.
				uint cadEleLine = this.CadEleLine;
				uint countCadElePoints = this.CountCadElePoints;
				uint oldCount = (uint)this._QdsPntAry.Count;
				// ResetAll runs before the loop and RemoveReseted runs after it. Each point
				// handled in between calls ResetPnt(false).
				this._QdsPntAry.ResetAll();
				if (countCadElePoints > 0u)
				{
					uint line = 1u;
					if (countCadElePoints >= line)
					{
						do
						{
							GQActNomPoint pntAtn = this._CadEle.VisuEle.get_PointAtn(line);
							bool active = line == cadEleLine;
							uint state;
							// State encodes the wanted look: 2 for the active line, 1 for a marked
							// point, 0 otherwise. For example, with cadEleLine 3, point 3 gets 2,
							// and a marked point 5 gets 1.
							if (active)
							{
								state = 2u;
							}
							else
							{
								bool marked = pntAtn.Marked;
								state = (marked ? 1u : 0u);
							}
							int idx = this._QdsPntAry.FindPntIdx(pntAtn, line);
							bool rebuild;
							if (idx >= 0)
							{
								GCadPnt cadPnt = this._QdsPntAry.get_CadPnt((uint)idx);
								this.TestDev(cadPnt);
								cadPnt.ResetPnt(false);
								// A rebuild is forced when the point is dirty, or when its current
								// kind disagrees with state. A line entry with state below 2 is
								// rebuilt, as is a marked entry whose state is not 1 and an
								// unmarked entry whose state is above 0.
								rebuild = this._CadEle.UpdatePointAtn(line, cadPnt);
								if (cadPnt.isDirty)
								{
									rebuild = true;
								}
								else
								{
									if (cadPnt.isLine)
									{
										if (state < 2u)
										{
											rebuild = true;
										}
									}
									else
									{
										bool marked2 = cadPnt.Marked;
										if (marked2)
										{
											if (state != 1u)
											{
												rebuild = true;
											}
										}
										else
										{
											if (state > 0u)
											{
												rebuild = true;
											}
										}
									}
								}
								if (cadPnt.visuChanged(Adata) || rebuild)
								{
									cadPnt.CreateObjData(active, pntAtn.Marked);
									this._QdsPntAry.UpdateCadPnt((uint)idx, cadPnt);
								}
							}
							else
							{
								// This point has no entry yet, so a new one is built and its
								// display data is created at once.
								GVisuPoint newVisuPoint = this._CadEle.get_NewVisuPoint(line);
								GCadPnt gCadPnt = new GCadPnt(pntAtn, newVisuPoint);
								this.TestDev(gCadPnt);
								gCadPnt.ResetPnt(false);
								gCadPnt.visuChanged(Adata);
								gCadPnt.CreateObjData(active, pntAtn.Marked);
								GCadPntAry qdsPntAry = this._QdsPntAry;
								// A point beyond the current array end is appended. Otherwise it
								// is inserted at its 0-based slot, line - 1.
								if (line > (uint)qdsPntAry.Count)
								{
									this._QdsPntAry.AddCadPnt(gCadPnt);
								}
								else
								{
									this._QdsPntAry.InsertCadPnt(line - 1u, gCadPnt);
								}
							}
							line += 1u;
						}
						while (line <= countCadElePoints);
					}
					// Leftovers can exist whenever the array held entries before this update.
					if (oldCount > 0u)
					{
						this._QdsPntAry.RemoveReseted();
					}
				}
				else
				{
					if (oldCount > 0u)
					{
						this._QdsPntAry.ResetAll();
						this._QdsPntAry.RemoveReseted();
					}
				}
				// The refresh steps run after every add, remove and update, including when the
				// element has no points.
				this._QdsPntAry.UpdateNbr();
				this._QdsPntAry.UpdateCLP(Adata.noCLP);
				this._QdsPntAry.UpdateDev(Adata.noDev);
				this._QdsPntAry.UpdateConnect(Adata.cnctSpik);
				this._QdsPntAry.UpdatePath(Ndata.measSeqOn);
				if (Adata.IsToRefresh())
				{
					Adata.RefreshDone();
				}
			}
		}

		/// <summary>
		/// Only the active line is touched, and only when it lies in 1..count and already has an
		/// entry. That entry is replaced by a freshly built point drawn as active.
		/// </summary>
		public void ReplacePointAtn(GCadEvaPntsData data)
		{
			uint cadEleLine = this.CadEleLine;
			uint countCadElePoints = this.CountCadElePoints;
			if (cadEleLine > 0u && cadEleLine <= countCadElePoints)
			{
				GQActNomPoint pntAtn = this._CadEle.VisuEle.get_PointAtn(cadEleLine);
				int idx = this._QdsPntAry.FindPntIdx(pntAtn, cadEleLine);
				if (idx >= 0)
				{
					GVisuPoint newVisuPoint = this._CadEle.VisuEle.get_NewVisuPoint(cadEleLine);
					GCadPnt gCadPnt = new GCadPnt(pntAtn, newVisuPoint);
					gCadPnt.visuChanged(data);
					gCadPnt.CreateObjData(true, pntAtn.Marked);
					this._QdsPntAry.UpdateCadPnt((uint)idx, gCadPnt);
					this._QdsPntAry.UpdateNbr();
				}
			}
		}

		/// <summary>
		/// Indexes the array 0-based up to the element's point count, not the array's own count.
		/// Points in PntDir mode keep their location, and every other point gets SetLoc(1.0) and
		/// SetNrm and is written back.
		/// </summary>
		public void UpdatePntsLoc()
		{
			uint countCadElePoints = this.CountCadElePoints;
			uint i = 0u;
			if (0u < countCadElePoints)
			{
				do
				{
					GCadPnt cadPnt = this._QdsPntAry.get_CadPnt(i);
					if (cadPnt.visuMode != VisuMode.PntDir)
					{
						cadPnt.SetLoc(1.0);
						cadPnt.SetNrm();
						this._QdsPntAry.UpdateCadPnt(i, cadPnt);
					}
					i += 1u;
				}
				while (i < countCadElePoints);
			}
		}

		public void ClearPnts()
		{
			this._QdsPntAry.ClearPnts();
		}

		public void DeletePnts()
		{
			this._QdsPntAry.Clear();
		}

		public void Alloc(uint len)
		{
			this._QdsPntAry.Alloc(len);
		}

		public void SetLinLength(double len)
		{
			this._QdsPntAry.SetLinLength(len);
		}

		/// <summary>
		/// Each entry is flagged dirty, and UpdatePnts treats a dirty entry as one to rebuild.
		/// </summary>
		public void SetMarked(bool mrk)
		{
			if (this._CadEle != null)
			{
				uint countCadElePoints = this.CountCadElePoints;
				if (countCadElePoints > 0u)
				{
					uint i = 0u;
					if (0u < countCadElePoints)
					{
						do
						{
							GCadPnt cadPnt = this._QdsPntAry.get_CadPnt(i);
							cadPnt.isDirty = true;
							cadPnt.Marked = mrk;
							i += 1u;
						}
						while (i < countCadElePoints);
					}
				}
			}
		}

		public void CadControlPntsOnly(bool y)
		{
			this._QdsPntAry.CadControlPntsOnly(y);
		}

		public void UpdateQdsData(GCadQdsPntsData data)
		{
			this._QdsPntAry.UpdateQdsData(data);
		}

		public void UpdateEvaData(GCadEvaPntsData data)
		{
			this._QdsPntAry.UpdateEvaData(data);
		}

		/// <summary>
		/// The shape object is created on demand. If building fails or the result is invalid, the
		/// object is dropped so the next call starts fresh, and null is returned.
		/// </summary>
		public unsafe KOCAISConstructShape* UpdateGeoShape()
		{
			KOCAISConstructShape* result = null;
			if (this._GeoShape == null)
			{
				this._GeoShape = new GPrsAisShape();
			}
			K3DEle* ele = this.VisuEle.Ele;
			GCadPntAry qdsPntAry = this._QdsPntAry;
			if (this._GeoShape.MakeGeoShape(ele, qdsPntAry) && this._GeoShape.IsValid())
			{
				result = this._GeoShape.Shape;
			}
			else
			{
				this._GeoShape = null;
			}
			return result;
		}

		/// <summary>
		/// Only a DevFromAct or DevFromNom visual mode sets the flag. Once it is set, later points
		/// are not inspected.
		/// </summary>
		public void TestDev(GCadPnt p)
		{
			if (!this._ActivDevWorker)
			{
				if (p.VisuPnt != null)
				{
					if (p.VisuPnt.visuMode == VisuMode.DevFromAct)
					{
						this._ActivDevWorker = true;
					}
					if (p.VisuPnt.visuMode == VisuMode.DevFromNom)
					{
						this._ActivDevWorker = true;
					}
				}
			}
		}

		public bool IsActDev()
		{
			return this._ActivDevWorker;
		}

		public unsafe bool GetFirstLastPt(int* first, int* last)
		{
			return this._QdsPntAry.GetFirstLastPt(first, last);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				GCadPntAry qdsPntAry = this._QdsPntAry;
				if (qdsPntAry != null)
				{
					qdsPntAry.Dispose();
				}
				this._QdsPntAry = null;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
