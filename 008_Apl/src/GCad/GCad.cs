/*
 * Wraps a native 3D viewer and its interactive context for managed callers, and keeps managed
 * state for presentation objects and CAD points. GCtx allocates and constructs the viewer in its
 * constructor and reads the context pointer out of the viewer block through Ctx. Each display,
 * selection, highlight, bounds and transform request then goes to a Module1 function with that
 * context, so none of them may run after Dispose has nulled the viewer. GPrsObj keeps a native
 * presentation pointer with visible and active flags. GCadPnt pairs a GQActNomPoint with a
 * GVisuPoint, fills display buffers (point, direction, mode, type code) exposed through its dsp
 * getters, and reports through visuChanged when those buffers no longer match the current
 * visualisation settings.
 */
namespace GCad
{
    using GSys;
    using GCad;
    using Apl;
    using DBs;
    using OCAS;
    using System.Windows;
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Windows.Forms;
    using System.Security.Cryptography; 
    using System.Runtime.InteropServices;

    // A 3D view System.IDisposable wrapper
    public class GCtx:IDisposable
    {
        /// <summary>
        /// Converts 0..1 channel values to a Color with the same scale-and-clamp rule as ToByte:
        /// each value is multiplied by 256, truncated, then clamped to 0..255, so 0.5 gives 128,
        /// 1.0 gives 256 clamped to 255, and -0.2 gives 0.
        /// </summary>
        public static System.Drawing.Color FromArgb(
            double r,
            double g,
            double b)
		{
			return System.Drawing.Color.FromArgb(Math.Min(Math.Max((int)(r * 256),0),
				255),Math.Min(Math.Max((int)(g * 256),0),255),Math.Min(Math.Max((int)
				(b * 256),0),255));
		}

        /// <summary>
        /// Native viewer owned by this object: set by the constructor, released and reset to null
        /// by Dispose, after which Ctx must not be read.
        /// </summary>
        public unsafe OCAS.KOCViewer* _viewer;
        
		/// <summary>
		/// Selection mode passed to every AddOrRemoveSelected and Restore call; nothing in this
		/// class assigns it, so it stays 0 unless a derived class sets it.
		/// </summary>
		protected int _selMode;

        protected int _noSelMode;

        // Conversions Real <-> UInt8
        public static int ToByte(double val)
        {
            // Scales by 256 rather than 255 and clamps, so 1.0 maps to 255 and any value at or
            // above 255/256 saturates.
            return Math.Min(Math.Max((int)(val * 256), 0), 255);
        }

        /// <summary>
        /// Inverse scale without clamping: 128 gives 0.5, 255 gives 0.99609375, so
        /// ToReal(ToByte(1.0)) is slightly below 1.
        /// </summary>
        public static double ToReal(int val)
        {
            return Convert.ToDouble(val) / 256.0;
        }

        // Constructor
		public unsafe GCtx(): base()
		{
			// Reserves 12 bytes of native memory and constructs the viewer in place in that block;
			// Ctx later reads the context pointer stored at byte offset 8 of it.
			KOCViewer* mem = (KOCViewer*)Module1.@new(12u);
			bool constructed = false;
			try
			{
				// A null allocation leaves _viewer null rather than throwing. If ViewerConstruct
				// throws, constructed stays false and the finally block frees the raw block before
				// the exception propagates.
				this._viewer = (mem != null) ? Module1.ViewerConstruct(mem) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed) Module1.delete((void*)mem);
			}
		}

        //私有对象释放器
        private unsafe void DestroyViewer() {
            // Runs the native destructor before freeing the memory, then nulls the field, so a
            // second call finds null and does nothing.
            KOCViewer* d = _viewer;
            if (d != null) {
                KOCViewer* _p = d;
                Module1.ViewerDestroy(_p);
                Module1.delete((void*)_p);
            }
            _viewer = null;
            return;
        }

        /// <summary>
        /// Same release sequence as DestroyViewer; this is the path Dispose(false) takes.
        /// </summary>
        private unsafe void FinalizeViewer() {
            KOCViewer* d = _viewer;
            if (d != null) {
                KOCViewer* _p = d;
                Module1.ViewerDestroy(_p);
                Module1.delete((void*)_p);
            }
            _viewer = null;
            return;
        }

		// Implementations

		// Create new view with given hWnd
        public unsafe KView* CreateView(IntPtr handle)
		{
			// Reserves 28 bytes and constructs the view in place, bound to this viewer and to the
			// given window handle. The result is null when allocation fails, and the block is
			// freed if construction throws. Nothing in this class frees the returned view.
			KView* mem = (KView*)Module1.@new(28u);
			KView* view = null;
			bool constructed = false;
			try
			{
				if (mem != null)
				{
					view = (KView*)Module1.ViewConstruct((KOCView*)mem, _viewer, handle.ToPointer());
				}
				constructed = true;
			}
			finally
			{
				if (!constructed) Module1.delete((void*)mem);
			}
			return view;
		}
        
        public unsafe void SetViewOff(KView* view)
		{
            Module1.ViewSetOff((KOCView*)view);
        }

        public unsafe void Deselect()
		{
            Module1.ContextClearSelection(Ctx);
        }
		
		public unsafe void DeselectFaces(KOCTDSShape* face)
		{
            Module1.ContextDeselectFaces(Ctx,face);
        }
		
		public unsafe void DeselectWires(KOCTDSShape* wire)
		{
            Module1.ContextDeselectWires(Ctx,wire);
        }
		
		public unsafe void Erase(KOCAISShape* obj)
		{
            Module1.ContextErase(Ctx,obj);
        }

        public unsafe void Erase(KOCAISObj* obj)
		{
            Module1.ContextErase(Ctx,obj);
        }

        public unsafe void EraseCurrent()
		{
            Module1.ContextEraseSelected(Ctx);
        }

		public unsafe void Display(KOCAISObj* obj)
		{
            // Always passes false as the third flag; DisplayShape is the entry point that lets the
            // caller choose it.
            Module1.ContextDisplay(Ctx,obj,false);
        }

        public unsafe void Display(KOCAISShape* shape)
		{
            Module1.ContextDisplay(Ctx,shape,false);
        }
		
		public unsafe bool DisplayShape(KOCAISShape* shape, bool w)
		{
            return Module1.ContextDisplayShape(Ctx,shape,w);
		}

        /// <summary>
        /// Shorthand for DisplayShape with the flag set to false.
        /// </summary>
        public unsafe bool DisplayShape(KOCAISShape* shape)
		{
            return DisplayShape(shape, false);
        }

        public unsafe void Redisplay(KOCAISObj* obj)
		{
			// Redisplay object
            Module1.ContextRedisplay(Ctx,obj,false);
        }
	
		public unsafe void Redisplay(KOCAISShape* shape)
		{
            Module1.ContextRedisplay(Ctx,shape,false);
		}	
		
		public unsafe bool IsDisplayed(KOCAISObj* obj)
		{
            return Module1.ContextIsDisplayed(Ctx,obj);
        }

        public unsafe void Hilight(KOCAISObj* obj)
		{
            Module1.ContextHighlight(Ctx,obj);
		}
		
		public unsafe void UnHilight(KOCAISObj* obj)
		{
            Module1.ContextUnhighlight(Ctx,obj);
		}
		
		public unsafe void UnHilightShape(KOCAISShape* shape)
		{
            Module1.ContextUnhighlightShape(Ctx,shape);
		}
		
		public unsafe void HilightShape(KOCAISShape* shape)
		{
            Module1.ContextHighlightShape(Ctx,shape);
		}
		
		public unsafe void EnableTransparency(bool use)
		{
            Module1.ContextEnableTransparency(Ctx,use);
		}
		
		public virtual unsafe void Remove(KOCAISShape* shape)
		{
            Module1.ContextRemove(Ctx,shape);
		}
		
		public virtual unsafe void Remove(KOCAISObj* obj)
		{
            Module1.ContextRemove(Ctx,obj);
		}
		
		/// <summary>
		/// Fills min and max through the caller's pointers, which must point at writable K3DP
		/// values.
		/// </summary>
		public unsafe void BoundsOfShape(KOCGroup* grp, K3DP* min, K3DP* max)
		{
            Module1.ContextGetBounds(Ctx,grp,min,max);
		}
		
		public unsafe void BoundsOfShape(KOCAISShape* shape, K3DP* min, K3DP* max)
		{
            Module1.ContextGetBounds(Ctx,shape,min,max);
		}
		
		public unsafe void SetModeGeoShp(KOCAISShape* shape)
		{
            Module1.ContextSetModeGeoShape(Ctx,shape);
		}
		
		public unsafe void SetModeEvaShp(KOCAISShape* shape)
		{
            Module1.ContextSetModeEvaShape(Ctx,shape);
		}
		
		public unsafe void SetModeSafShp(KOCAISShape* shape)
		{
            Module1.ContextSetModeSafShape(Ctx,shape);
		}
		
		public unsafe void SetModeSec(KOCAISShape* shape)
		{
            Module1.ContextSetModeSection(Ctx,shape);
		}

		/// <summary>
		/// Both translation methods pass the point P through unchanged, one for a shape and one for
		/// a generic object.
		/// </summary>
		public unsafe void SetTrsfSec(KOCAISShape* shape, K3DP* P)
		{
            Module1.ContextSetTranslation(Ctx,shape,P);
		}

		public unsafe void SetTrsfShp(KOCAISObj* obj, K3DP* P)
		{
            Module1.ContextSetTranslation(Ctx,obj,P);
		}
		
		/// <summary>
		/// The SetRotSec overloads differ only in how the rotation is given (two axes, one axis, a
		/// target point, or an angle step with a count); each forwards its arguments in order.
		/// </summary>
		public unsafe void SetRotSec(KOCAISShape* shape, K3DP* P, KD3* zDir, KD3* xDir, K3DP* PA)
		{
            Module1.ContextSetRotation(Ctx,shape,P,zDir,xDir,PA);
		}
		
		public unsafe void SetRotSec(KOCAISShape* shape, K3DP* P, KD3* zDir, K3DP* PA)
		{
            Module1.ContextSetRotation(Ctx,shape,P,zDir,PA);
		}
		
		public unsafe void SetRotSec(KOCAISShape* shape, K3DP* P, K3DP* PA)
		{
            Module1.ContextSetRotation(Ctx,shape,P,PA);
		}
		
		public unsafe void SetRotSec(KOCAISShape* shape, K3DP* P, double delta, int n)
		{
            Module1.ContextSetRotation(Ctx,shape,P,delta,n);
		}
		
		public unsafe void ResetLocation(KOCAISShape* shp)
		{
            Module1.ContextResetLocation(Ctx,shp);
		}
		
		/// <summary>
		/// Returns the native array pointer produced for the shape against the main group; this
		/// wrapper neither copies nor frees it.
		/// </summary>
		public unsafe KShapePtrAry* GenSecLines(KOCAISShape* shape, KOCGroup* mnShp)
		{
            return Module1.ContextGenSectionLines(Ctx,shape,mnShp);
		}
		
		/// <summary>
		/// The GetSelected methods report through the bool result whether a selection of that kind
		/// was found, writing it into the caller's out pointer.
		/// </summary>
		public unsafe bool GetSelectedFace(KOCTDSShape* face)
		{
            return Module1.ContextGetSelectedFace(Ctx,face);
		}

		public unsafe bool GetSelectedWire(KOCTDSShape* wire)
		{
            return Module1.ContextGetSelectedWire(Ctx,wire);
		}

		public unsafe bool GetSelectedWires(TopoDS_Compound* comp)
		{
            return Module1.ContextGetSelectedWires(Ctx,comp);
		}

		public unsafe bool GetSelectedEdge(K3DP* P1, K3DP* P2)
		{
            return Module1.ContextGetSelectedEdge(Ctx,P1,P2);
    	}

		public unsafe bool GetSelectedQdsPnts(KIVec* vIdx)
		{
            return Module1.ContextGetSelectedQdsPoints(Ctx,vIdx);
    	}

		public unsafe bool GetSelectedVertex(K3DP* P1)
		{
            return Module1.ContextGetSelectedVertex(Ctx,P1);
    	}

		public unsafe bool GetGeoFaceMainDir(KD3* D, KOCGroup* mnShp)
		{
            return Module1.ContextGetGeoFaceMainDir(Ctx,D,mnShp);
    	}
		
		public unsafe bool GenPntOnSurf(K3DP* P, KD3* D, K3DP* pt, KD3* di, KGenPntData* d)
		{
            return Module1.ContextGenPointOnSurface(Ctx,P,D,pt,di,d);
    	}
		
		public unsafe void Activate(KOCAISObj* obj, int type)
		{
            Module1.ContextActivate(Ctx,obj,type);
		}

		public unsafe void Activate(KOCAISShape* shape, int type)
		{
            Module1.ContextActivate(Ctx,shape,type);
		}

		public unsafe void Load(KOCAISObj* obj, int type, bool decomp)
		{
            Module1.ContextLoad(Ctx,obj,type,decomp);
		}

		public unsafe void Load(KOCAISShape* shape, int type, bool decomp)
		{
            Module1.ContextLoad(Ctx,shape,type,decomp);
		}

		public unsafe void EnableDrawHiddenLine(bool y)
		{
            Module1.ContextEnableHiddenLines(Ctx,y);
		}
		
		/// <summary>
		/// Toggles the group's membership in the selection using the current _selMode.
		/// </summary>
		public unsafe bool AddOrRemoveSelected(KOCGroup* grp)
		{
            return Module1.ContextAddOrRemoveSelected(Ctx,grp,_selMode);
    	}
		
		public unsafe bool AddOrRemoveSelected(TopoDS_Shape* shp)
		{
            return Module1.ContextAddOrRemoveSelected(Ctx,shp,_selMode);
    	}
		
		public unsafe void RestoreSelectedFaces(TopoDS_Shape* shp)
		{
            Module1.ContextRestoreSelectedFaces(Ctx,shp,_selMode);
		}
		
		public unsafe void RestoreSelectedGroup(KOCGroup* grp)
		{
            Module1.ContextRestoreSelectedGroup(Ctx,grp,_selMode);
		}

		public unsafe void SetDisplayPriority(KOCAISShape* shp, int prio)
		{
            Module1.ContextSetDisplayPriority(Ctx,shp,prio);
		}

		public unsafe void SetDisplayPriority(KOCAISObj* obj, int prio)
		{
            Module1.ContextSetDisplayPriority(Ctx,obj,prio);
		}

		public unsafe void SetDisplayMode(KOCAISShape* shp, int mod)
		{
            Module1.ContextSetDisplayMode(Ctx,shp,mod);
		}

		public unsafe void SetDisplayMode(KOCAISObj* obj, int mod)
		{
            Module1.ContextSetDisplayMode(Ctx,obj,mod);
        }

        // Returns 3d context
        protected unsafe KContext* Ctx
        {
            // Dereferences _viewer, so it requires a live viewer; calling any context method after
            // Dispose, or after a failed allocation left _viewer null, dereferences null.
            get
            {
                return *(KContext**)((byte*)_viewer + 8);
            }
        }

        /// <summary>
        /// Both branches release the native viewer, and because the release nulls the field,
        /// repeated Dispose calls are harmless.
        /// </summary>
        protected virtual unsafe void Dispose(bool a)
		{
			if (a)
			{
                // For normal destruction
                DestroyViewer();
            }
			else
			{
				// Do not touch it ! called by the finalizer !
                FinalizeViewer();
			}
		}

		// Implements System.IDisposable::Dispose
		public void  Dispose()
		{
			// Call unmanaged destructor
			this.Dispose(true);
			// Avoid calling the finalizer
            GC.SuppressFinalize(this);
		}
	}

	// Presentation object
	public partial class GPrsObj:IDisposable
	{
		// Member data
		private unsafe KOCAISObj* _myObject;
		/// <summary>
		/// Defaults set by every constructor and by InitInst: visible true, active false.
		/// </summary>
		private bool _visible;
        private bool _active;

        // Constructor
		public unsafe GPrsObj(KOCAISObj* shp) : base()
		{
			this._visible = true;
			this._active = false;
			// Stores the caller's pointer as is; this class never allocates the object itself.
			this._myObject = shp;
		}

		// Default constructor
		public unsafe GPrsObj() : base()
		{
			// Default-constructed instances have no native object, so Obj returns null until
			// another path sets it.
			this._myObject = null;
			this._visible = true;
			this._active =  false;
		}

		// Destructor
		private void  Destroy()
		{
            bird();
		}

		/// <summary>
		/// May be null for default-constructed instances; callers must check before passing it to
		/// GCtx.
		/// </summary>
		public unsafe KOCAISObj* Obj
		{
			get{return _myObject;}
		}

		public bool isVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get{return _visible;}
            [param: MarshalAs(UnmanagedType.U1)]
            set{_visible = value;}
		}

        public bool isActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get{return _active;}
            [param: MarshalAs(UnmanagedType.U1)]
            set{_active = value;}
        }

        // Instance initializer
		private unsafe void  InitInst()
		{
			this._myObject = null;
			this._visible = true;
			this._active = false;
		}

        // Virtual destructor
		protected virtual  void Dispose(bool a)
		{
			// Both branches run the same Destroy.
			if (a)
			{
				// For normal destruction
                Destroy();
            }
			else
			{
				// Do not touch it ! called by the finalizer !
                Destroy();
			}
		}

		// Implements System.IDisposable::Dispose
		public void  Dispose()
		{
			// Call unmanaged destructor
			this.Dispose(true);
			// Avoid calling the finalizer
            GC.SuppressFinalize(this);
		}
	}

	// CAD View window of a gcad point CAD value object
	public partial class GCadPnt:IUniqueKey,IDisposable
	{
		// Constructor
		public GCadPnt(
			GQActNomPoint an, GVisuPoint vp) : base()
		{
			// All state setup goes through InitInst with the nominal/actual record and the
			// visualisation point.
			this.InitInst(an,vp);
		}

		// Default constructor
		public GCadPnt() : base()
		{
			// Both links start null, so UniqueKey returns null, HasSameKey returns false, and the
			// visualisation getters use their defaults.
			this.InitInst(null, null);
		}

		// Destructor
		private void  Destroy()
		{
            birk();
		}

		// Modifiers
		protected bool _isLine;

		/// <summary>
		/// Reading clears the flag, so it reports each change once: after isDirty = true, the first
		/// read gives true and the next gives false.
		/// </summary>
		public virtual bool isDirty
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get{bool rv = _dirty;_dirty = false;return rv;}
            [param: MarshalAs(UnmanagedType.U1)]
            set{_dirty = value;}
		}

		protected bool _Marked;
		protected bool _dirty;
		protected bool _reset;

		/// <summary>
		/// Setting the mark also pushes it to the linked GQActNomPoint, seen as a GQTblObj, so both
		/// stay in step.
		/// </summary>
		public virtual bool Marked
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get{return _Marked;}

            [param: MarshalAs(UnmanagedType.U1)]
            set
			{
            _Marked = value;
            GQActNomPoint x = _actnom;
            if (x != null) ((GQTblObj)x).Marked = value;
			}
		}

		// Getter
		public virtual double rtp
		{
			// Reads slot 7 of the visualisation point's data, or 0 when no visualisation point is
			// linked.
			get
			{
				double rv = 0;
				{
					GVisuPoint x = _visuPnt;
					if (x != null) rv = x._Data[7];
				}
				; //RTP de la B spline
				return rv;
			}
			// Writes slot 7; with no visualisation point the value is silently dropped.
			set
			{
				{
					GVisuPoint x = _visuPnt;
					if (x != null) x._Data[7] = value;
				}
				; //RTP de la B spline
			}
		}

		//this Cadpoint is a line

		public bool isLine
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get{return _lineFlag;}
            [param: MarshalAs(UnmanagedType.U1)]
            set{_lineFlag = value;}

		}

		//Getter/Setter
		public VisuMode visuMode
        {
            get{return _visuMode;} 
            set{_visuMode = value;}

		}

		// Getter/Setter
		public GVisuPoint VisuPnt
        {
            get{return _visuPnt;}
            set{_visuPnt = value;}
		}

		// Getter/Setter
		public int magni
        {
            get{return _magni;}

            set{_magni = value;}
		}

		// Getter/Setter
		public int nbr
        {
            get{return _nbr;}

            set{_nbr = value;}
		}

		/// <summary>
		/// Identity comes from the linked GQActNomPoint, so two points with the same record share a
		/// key.
		/// </summary>
		public virtual object UniqueKey
		{
			get
			{
				GQActNomPoint x = _actnom;
				return (x == null) ? null : x.UniqueKey;
			}
		}

		public bool VisuPntOk
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get{return (_visuPnt != null);}
		}

		/// <summary>
		/// These getters return the internal buffer pointers themselves, so callers see later
		/// writes by the CreateObj methods.
		/// </summary>
		public unsafe KV3* dspPnt {get{return _dspPnt;}}
		public unsafe KD3* dspDir {get{return _dspDir;}}
		public double dspDev {get{return _dspDev;}}
		public unsafe KString* dspText {get{return _dspText;}}
		public unsafe KString* dspText2 {get{return _dspText2;}}
		public int dspPType {get{return _dspPType;}}
		public uint dspMode {get{return _dspMode;}}
		public unsafe KD3* tanDir {get{return _tanDir;}}

		// Implementations

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool HasSameKey(IUniqueKey o)
		{
			GQActNomPoint x = _actnom;
			return (x == null) ? false : x.HasSameKey(o);
		}

		/// <summary>
		/// Only stores the flag; isReseted reports it back.
		/// </summary>
		public void ResetPnt(bool upd)
		{
			// Reset validation
			this._reset = upd;
		}


		// Public part implementation

		[return: MarshalAs(UnmanagedType.U1)]
		public bool isReseted()
		{
			return this._reset;
		}

		/// <summary>
		/// Each CreateObj method follows the same order: copy the point into the display buffer,
		/// set or reset the direction, set mode and type codes, switch the visualisation mode to
		/// PntDir, and clear the text. The _dspPnt and _dspDir buffers must already exist.
		/// </summary>
		public unsafe void CreateObjNullData(K3DP* xyz, LinId mode)
		{
			// Set display data
			KV3* loc1 = _dspPnt;
			// Copies the y, z and w fields only.
			loc1->y = xyz->y;
			loc1->z = xyz->z;
			loc1->w = xyz->w;
			// No direction is supplied here, so the display direction is reset.
			Module1.ResetD3(_dspDir);
			_dspMode = 3;
			_visuMode = VisuMode.PntDir;
			// The type code comes from the LinId value instead of a fixed code.
			_dspPType = (int)mode;
			ClearText();
		}

		/// <summary>
		/// Same layout as CreateObjNullData but with fixed mode and type codes.
		/// </summary>
		public unsafe void CreateObjPt3Data(K3DP* xyz)
		{
			// Set display data
			KV3* loc1 = _dspPnt;
			loc1->y = xyz->y;
			loc1->z = xyz->z;
			loc1->w = xyz->w;
			Module1.ResetD3(_dspDir);
			_dspMode =  4;
			_visuMode = VisuMode.PntDir;
			_dspPType = 54;
			ClearText();
		}

		/// <summary>
		/// Unlike the null and point variants, the start and end variants copy the given direction
		/// into the display buffer.
		/// </summary>
		public unsafe void CreateObjStartData(K3DP* xyz, KD3* di)
		{
			// Set display data
			KV3* loc1 = _dspPnt;
			loc1->y = xyz->y;
			loc1->z = xyz->z;
			loc1->w = xyz->w;
			Module1.AssignD3(_dspDir,di);
			_dspMode = 1;
			_visuMode = VisuMode.PntDir;
			_dspPType = 50;
			ClearText();
		}

		/// <summary>
		/// Same as CreateObjStartData apart from its mode and type codes.
		/// </summary>
		public unsafe void CreateObjEndData(K3DP* xyz, KD3* di)
		{
			// Set display data
			KV3* loc1 = _dspPnt;
			loc1->y = xyz->y;
			loc1->z = xyz->z;
			loc1->w = xyz->w;
			Module1.AssignD3(_dspDir,di);
			_dspMode = 3;
			_visuMode = VisuMode.PntDir;
			_dspPType = 51;
			ClearText();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool visuChanged(GCadEvaPntsData data)
		{
			bool rv = false;
			// With no visualisation point linked, nothing is compared and the result is false.
			GVisuPoint visu = _visuPnt;
			if (visu != null)
			{
				bool isDeviation = false;
				// Each of the two deviation modes asks for a rebuild whenever the data requests a
				// refresh.
				if (visu.visuMode == VisuMode.DevFromAct)
				{
					isDeviation = true;
					if (data.IsToRefresh())
					{
						rv = true;
					}
				}
				if (visu.visuMode == VisuMode.DevFromNom)
				{
					isDeviation = true;
					if (data.IsToRefresh())
					{
						rv = true;
					}
				}
				if (isDeviation)
				{
					// A mode change into a deviation mode adopts the new magnification and text
					// type at once, so the two checks below do not fire again for the same values.
					if (visu.visuMode != _visuMode)
					{
						_magni = data.magni;
						this._TxtType = (int)data.TxtFlag;
						rv = true;
					}
					// Updates the cached value as it compares, so a second call with the same data
					// returns false for this check; for example a cached 10 and data.magni 20
					// gives true once and false afterwards.
					if (data.magni != _magni)
					{
						_magni = data.magni;
						rv = true;
					}
					if (((int)data.TxtFlag) != this._TxtType)
					{
						this._TxtType = (int)data.TxtFlag;
						rv = true;
					}
					// Slot 6 of the visualisation data is compared with the displayed deviation; a
					// change above 0.00001 triggers a rebuild without updating any cache, so it
					// keeps returning true until _dspDev is set elsewhere.
					if (Math.Abs(_visuPnt._Data[6] - _dspDev) > 0.00001)
					{
						rv = true;
					}
				}
				else if (visu.visuMode != _visuMode)
				{
					// Outside the deviation modes, only a mode mismatch counts; _visuMode itself
					// is not updated here.
					rv = true;
				}
			}
			return rv;
		}

		public NPtType GetPtType()
		{
			GVisuPoint visu = _visuPnt;
			if (visu != null)
			{
				return visu.GetPtType();
			}
			// Default reported when no visualisation point is linked.
			return NPtType.PtCubBezKnot;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsPntDir()
		{
			// IsCLP, IsSDA and IsCDA below require this mode as well and then check the
			// visualisation point's type.
			return _visuMode == VisuMode.PntDir;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsCLP()
		{
			// False when no visualisation point is linked, even in PntDir mode.
			if (_visuMode == VisuMode.PntDir)
			{
				GVisuPoint visu = _visuPnt;
				if (visu != null && visu.GetPtType() == NPtType.PtCrvIntersect)
				{
					return true;
				}
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSDA()
		{
			if (_visuMode == VisuMode.PntDir)
			{
				GVisuPoint visu = _visuPnt;
				if (visu != null && visu.GetPtType() == NPtType.PtBarycenter)
				{
					return true;
				}
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsCDA()
		{
			if (_visuMode == VisuMode.PntDir)
			{
				GVisuPoint visu = _visuPnt;
				if (visu != null && visu.GetPtType() == NPtType.PtIntersectOnLocus)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Leaves P untouched when no visualisation point is linked, so callers should initialise
		/// it.
		/// </summary>
		public unsafe void GetXYZ(KV3* P)
		{
			GVisuPoint visu = _visuPnt;
			if (visu != null)
			{
				double[] data = visu._Data;
				// Data slots 0, 1 and 2 feed the y, z and w fields.
				P->y = data[0];
				P->z = data[1];
				P->w = data[2];
			}
		}

		public unsafe void GetUVW(KD3* D)
		{
			GVisuPoint visu = _visuPnt;
			if (visu != null)
			{
				visu.GetUVW(D);
			}
		}

		/// <summary>
		/// Only positive values are stored; 0 or a negative value keeps the previous parameter.
		/// </summary>
		public void SetLoc(double a)
		{
			if (a > 0)
			{
				_devPar = a;
			}
		}

		public double GetLoc()
		{
			return _devPar;
		}

		/// <summary>
		/// Copies out of _prjPnt, which must be non-null.
		/// </summary>
		public unsafe void GetPrj(K3DP* pin)
		{
			K3DP* pm = _prjPnt;
			pin->y = pm->y;
			pin->z = pm->z;
			pin->w = pm->w;
		}

		/// <summary>
		/// Copies out of _mirPnt, which must be non-null.
		/// </summary>
		public unsafe void GetMir(K3DP* M1)
		{
			K3DP* mir = _mirPnt;
			M1->y = mir->y;
			M1->z = mir->z;
			M1->w = mir->w;
		}

		// Reads the deviation direction component (_devDir).
		public unsafe void GetDevDir(KD3* pin)
		{
			Module1.AssignD3(pin,_devDir);
		}

		/// <summary>
		/// Stored as given with no range check.
		/// </summary>
		public void SetAng(double a)
		{
			this._ang = a;
		}

		public double GetAng()
		{
			return this._ang;
		}

		// Destructor
		// Overrides System.IDisposable::Dispose
		protected virtual  void Dispose(bool a)
		{
			if (a)
			{
				// For normal destruction
                Destroy();
            }
			else
			{
				// Do not touch it ! called by the finalizer !
                Destroy();
			}
		}

		// Implements System.IDisposable::Dispose
		public void  Dispose()
		{
			// Call unmanaged destructor
			this.Dispose(true);
			// Avoid calling the finalizer
            GC.SuppressFinalize(this);
		}

		private int _edgeIndex;
		private int _edgeOri;
		private int _onWireOrSurf;
		private double _uPar;
		private double _vPar;
		private unsafe K3DP* _mirPnt; // OC position of the mirrored point or of the intersection computed point
		private unsafe K3DP* _prjPnt; // Projection on surface or curve
		private unsafe KD3* _devDir;

		// Holds the direction of coincidence surface used to define the deviation length (direction normal
		// to curve from where deviation is done, normal to surface, or NULL).
		private double _devPar;
		private double _ang;
			/// <summary>
			/// Last applied text flag, kept as an int so visuChanged can compare it with
			/// data.TxtFlag.
			/// </summary>
			private int _TxtType;

			private bool _NbrType;

			private unsafe KV3* _dspPnt;
			private unsafe KD3* _dspDir;
			/// <summary>
			/// Deviation currently shown; visuChanged compares it with slot 6 of the visualisation
			/// data.
			/// </summary>
			private double _dspDev;
			private unsafe KString* _dspText;
			private unsafe KString* _dspText2;
			private int _dspPType;
			/// <summary>
			/// Display mode code written by each CreateObj method.
			/// </summary>
			private uint _dspMode;
			private unsafe KD3* _tanDir;
			/// <summary>
			/// Backing field for isLine, separate from the protected _isLine.
			/// </summary>
			private bool _lineFlag;
			private Apl.VisuMode _visuMode;
			/// <summary>
			/// May be null; most getters then fall back to a default instead of throwing.
			/// </summary>
			private GVisuPoint _visuPnt;
			private int _magni;
			private int _nbr;
	}
}
