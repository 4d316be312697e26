/*
 * Wraps native records, reached through KQDB pointers, in managed table objects. GKQEva, GKQNPt,
 * GKQAPt, GKQHis, GKQNam and GKQSND each hold one native pointer. That pointer is either adopted
 * from a caller or allocated with Module1.@new and filled by a Module1 …_Construct call.
 * Properties and methods forward to Module1 functions on that pointer or on its Nbase member.
 * Clone constructs a second native record from the first and wraps it through the adopting pointer
 * constructor. Each class sets a static ParseNumOnly default in its static constructor, and
 * Dispose(true) hands cleanup to a per-class helper.
 */
using System;
using DBs;
using GSys;

namespace Apl
{
	public partial class GKQEva : GQTblObj, IDisposable 
	{
		/// <summary>
		/// Adopts an existing native record: the pointer is stored as is, not copied, so the caller
		/// and this wrapper refer to the same object.
		/// </summary>
		public unsafe GKQEva(KQDBEva *n)
		{
			_eva = n ;
		}
		/// <summary>
		/// Runs once before the class is first used; _ParseNumOnly is static, so this sets a
		/// default shared across instances rather than one per object.
		/// </summary>
		unsafe static GKQEva()
		{
			_ParseNumOnly = true;
		}
		public unsafe GKQEva(KQRAB* rab)
		{
            // Raw storage is allocated first and then constructed from rab. If construction
            // throws, the raw block is released with Module1.delete and the exception is rethrown,
            // so nothing is left allocated. If @new yields null, _eva is set to null.
            KQDBEva* eva = (KQDBEva*)Module1.@new(132u);
            try
            {
                _eva = (eva != null) ? Module1.KQDBEva_Construct(eva, rab, 1) : null;
            }
            catch
            {
                Module1.delete(eva);
                throw;
            }
		}
		// Default
		public unsafe GKQEva()
		{
            // Same allocate, construct and delete-on-throw sequence as the rab constructor, but
            // with a null rab.
            KQDBEva* eva = (KQDBEva*)Module1.@new(132u);
            try
            {
                _eva = (eva != null) ? Module1.KQDBEva_Construct(eva, (KQRAB*)null, 1) : null;
            }
            catch
            {
                Module1.delete(eva);
                throw;
            }
		}
       
		public override unsafe bool IsBad
		{
			get
			{
				// Forwards the address of the embedded Nbase member, so _eva must be non-null
				// before this is read.
				return Module1.EvaIsBad(&(_eva->Nbase)) ;
			}
		}
		public override unsafe GSysDscData Clone() 
		{
            // Constructs a fresh native record from the current _eva, then wraps it through the
            // adopting constructor, so the clone works on its own native data rather than this
            // instance's.
            KQDBEva* _b = (KQDBEva*)Module1.@new(132u);
            KQDBEva* copy;
            try
            {
                copy = (_b != null) ? Module1.KQDBEva_Construct(_b, _eva, 1) : null;
            }
            catch
            {
                Module1.delete(_b);
                throw;
            }
			return new GKQEva(copy);
		}
		public unsafe virtual KQDBEva *Eva 
		{
			get
			{
				// Hands out the raw pointer, not a copy; changes made through it act on this
				// wrapper's record.
				return _eva ;
			}
		}


		public override bool ParseNumOnly
		{
			get 
			{
				return _ParseNumOnly	;
			}
			set 
			{
				// Writes the static field, so the new value is also seen by other instances and
				// lasts until it is set again.
				_ParseNumOnly = value	;
			}
		}

		public override bool SaveDataEnabled
		{
			get 
			{
				return true ;
			}
		}

		public override unsafe string GetAttrListXml() 
		{
			return GetTypeAttrListXml(TypeId.QDaTy.Eva);
		}
		public override unsafe bool GetDialogPageXtdName(KQName *n)
		{
			return GetDialogPageName(n) ;
		}
        public override int DscObjectType() { return (int)TypeId.QDaTy.Eva; }
        public void UpdTextFields(GXmlElement inxml)
		{
			// Looks for the Field element tagged $X and then its Value child. Only when both exist
			// and GetXText returns non-null is the text replaced; in every other case the XML is
			// left as it was.
			GXmlElement el = inxml.FindNamedXmlEleAndDsc("Field","$X") ;
			if (el != null) 
			{
				GXmlElement v = el.FindNamedXmlEle("Value");
				if (v != null)
				{
					string s = this.GetXText() ;
					if (s != null) 
					{
						v.InText = s;
					}
				}
			}
		}
		public unsafe bool SameEsyNameStr(KString* s)
		{
			return Module1.EvaEsyNameEquals(&(_eva->Nbase), s) ;
		}
		public unsafe void SetEsyNameStr(KString* s)
		{
			Module1.EvaSetEsyName(&(_eva->Nbase), s) ;
		}
		public unsafe void CopyActToNom()
		{
			Module1.EvaCopyActToNom(&(_eva->Nbase)) ;
		}
		public unsafe bool IsDMESy 
		{
			get 
			{
				return Module1.EvaIsDMESy(&(_eva->Nbase))  ;
			}
		}
		public unsafe bool IsFormESy
		{
			get
			{
				return Module1.EvaIsFormESy(&(_eva->Nbase)) ;
			}
		}
		public unsafe double FormVal()
		{
			KQBaseEva *p = &(_eva->Nbase) ;
			// The result is atkt minus atku on the same base record; for example, results of 5.0
			// and 2.0 give 3.0.
			return (Module1.atkt(p)-Module1.atku(p)) ;
		}
		public unsafe void FormTol(double v)
		{
			KQBaseEva *p = &(_eva->Nbase) ;
			// atkv receives v first, and only afterwards is atkw called with zero.
			Module1.atkv(p, v) ;
			Module1.atkw(p, 0)  ;
		}
		public unsafe bool GetTextName(KQName*n )
		{
			return Module1.EvaGetTextName(&(_eva->Nbase), n) ;
		}
		public unsafe void SetTextName(KQName*n )
		{
			Module1.EvaSetTextName(&(_eva->Nbase), n) ;
		}
		#region IDisposable members
		/// <summary>
		/// Only the disposing path does any work; a call with false returns without touching
		/// anything.
		/// </summary>
		protected virtual void Dispose(bool a)
		{
			if (a) 
			{
				binq() ;
			}
		}
		/// <summary>
		/// Sealed, so subclasses extend cleanup by overriding Dispose(bool). GC.SuppressFinalize
		/// runs after the cleanup has finished.
		/// </summary>
		public sealed override void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}  // GKQEva
	public partial class GKQNPt : GQActNomPoint,IDisposable 
	{	
		/// <summary>
		/// All allocating GKQNPt constructors share one allocate, construct and delete-on-throw
		/// pattern. They differ only in the arguments passed on to KQDBNPt_Construct.
		/// </summary>
		public unsafe GKQNPt(KQDataBase *dbs, IppDME.KDMEPoint *p, IppDME.KDMETaskTbl.TaskId id)
		{
			KQDBNPt *npt = (KQDBNPt*)Module1.@new(172u); 
			try
			{
				_npt = (npt != null) ? Module1.KQDBNPt_Construct(npt,dbs,p,id,1) : null ;
			}
			catch
			{
				Module1.delete(npt);
				throw;
			}
		}
		public unsafe GKQNPt(KQDataBase *dbs,CsyTyp ct, IppDME.KDMEMsg *msg, IppDME.KDMETaskTbl.TaskId id)
		{
			KQDBNPt *npt = (KQDBNPt*)Module1.@new(172u); 
			try
			{
				_npt = (npt != null) ? Module1.KQDBNPt_Construct(npt,dbs,ct,msg,id,1) : null ;
			}
			catch
			{
				Module1.delete(npt);
				throw;
			}
		}
		public unsafe GKQNPt(KQDBNPt *n)
		{
			_npt = n ;
		}
		public unsafe GKQNPt(KQPtsRAB *rab)
		{
			KQDBNPt *npt = (KQDBNPt*)Module1.@new(172u); 
			try
			{
				_npt = (npt != null) ? Module1.KQDBNPt_Construct(npt,rab,1) : null ;
			}
			catch
			{
				Module1.delete(npt);
				throw;
			}
		}
		public unsafe GKQNPt(KQDataBase *dbs)
		{
		    KQDBNPt *npt = (KQDBNPt*)Module1.@new(172u); 
			try
			{
				_npt = (npt != null) ? Module1.KQDBNPt_Construct(npt,dbs,1) : null ;
			}
			catch
			{
				Module1.delete(npt);
				throw;
			}
		}
		// Default
		public unsafe GKQNPt()
		{
			KQDBNPt *npt = (KQDBNPt*)Module1.@new(172u) ; 
			try
			{
				_npt = (npt != null) ? Module1.KQDBNPt_Construct(npt,(KQDataBase*)null,1) : null ;
			}
			catch
			{
				Module1.delete(npt);
				throw;
			}
		}
		public override bool ParseNumOnly
		{
			get 
			{
				return _ParseNumOnly	;
			}
			set 
			{
				_ParseNumOnly = value	;
			}
		}
        public unsafe bool MayHaveAPts
        {
            get
            {
                // The Nbase address is reinterpreted as KQBaseNPt before it is passed on.
                return (Module1.NPtMayHaveAPts((KQBaseNPt *)&(_npt->Nbase))) ;
            }
        }

        static unsafe GKQNPt()
        {
            // Sets the GKQNPt default to true, the same as most wrappers here; GKQHis is the one
            // that differs.
            _ParseNumOnly = true;
        }
        public override unsafe KQDBNPt* NPt 
		{
			get
			{
				return _npt ;
			}
		}
		public override unsafe KQDBAPt* APt 
		{
			get
			{
				// A GKQNPt never exposes an APt; it always returns null here.
				return null ;
			}
		}
		public override unsafe KIDBs3DPtDi * GetPoint()
		{
			KIDBs3DPtDi *p = null ;
            // Returns the address of the Px member, viewed as KIDBs3DPtDi, or null when _npt is
            // null. The pointer lies inside the native record, so it is valid only while that
            // record lives.
            if (_npt != null) p = (KIDBs3DPtDi *)(&((*_npt).Px)) ;
			return p ;
		}
		public override unsafe GSysDscData Clone() 
		{
			KQDBNPt *npt = (KQDBNPt*)Module1.@new(172u);
			KQDBNPt *copy ;
			try
			{
				copy = (npt != null) ? Module1.KQDBNPt_Construct(npt,_npt,1) : null ;
			}
			catch
			{
				Module1.delete(npt);
				throw;
			}
			return new GKQNPt(copy) ;
		}
		public override int DscObjectType() { return (int)TypeId.QDaTy.NPt ; }
		public unsafe uint DeleteEmbdApts()
		{
            KQDBNPt *n = _npt ;
		    // Passes the whole native record, not its Nbase member, and returns Module1's uint
		    // result unchanged.
		    return (Module1.NPtDeleteEmbdApts(n)) ;
		}

		public unsafe void ReverseDir()
		{
			// Nbase is viewed as KQBaseANPt, and that record's own Typ field is passed back, so
			// the reversal uses the type stored on the record.
			KQBaseANPt *p = (KQBaseANPt *)&(_npt->Nbase) ;
			Module1.ANPtReverseDir(p, p->Typ) ;
		}
		public void ReloadOnAPts()
		{
			// Reloads from the database only when MayHaveAPts reports true; otherwise nothing is
			// read.
			if (MayHaveAPts)
				ReloadFromDB() ;
		}
		#region IDisposable members
		protected virtual void Dispose(bool a)
		{
			if (a) {
				biob() ;
			}
		}
		public sealed override void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}  // GKQNPt
	public partial class GKQAPt : GQActNomPoint,IDisposable 
	{
		public unsafe GKQAPt(KQDBAPt *n)
		{
			// Adopts the caller's pointer without copying it, as the other wrappers do.
			_apt = n ;
		}
		public unsafe GKQAPt(KQPtsRAB *rab)
		{
			KQDBAPt *apt = (KQDBAPt*)Module1.@new(164u); 
			try
			{
				_apt = (apt != null) ? Module1.KQDBAPt_Construct(apt,rab,1) : null ;
			}
			catch
			{
				Module1.delete(apt);
				throw;
			}
		}
		// Default
		public unsafe GKQAPt()
		{
			KQDBAPt *apt = (KQDBAPt*)Module1.@new(164u) ; 
			try
			{
				// The default constructor passes a null rab through the same guarded construction
				// used with a real one.
				_apt = (apt != null) ? Module1.KQDBAPt_Construct(apt,(KQPtsRAB*)null,1) : null ;
			}
			catch
			{
				Module1.delete(apt);
				throw;
			}
		}


		public override bool ParseNumOnly 
		{
			get 
			{
				return _ParseNumOnly	;
			}
			set 
			{
				_ParseNumOnly = value	;
			}
		}

		static unsafe GKQAPt()
		{
			_ParseNumOnly = true;
		}


		public override unsafe KQDBAPt* APt 
		{
			get
			{
				return _apt ;
			}
		}
		public override unsafe KQDBNPt* NPt 
		{
			get
			{
				// Mirrors GKQNPt.APt: an actual-point wrapper always reports a null NPt.
				return null ;
			}
		}
		public override unsafe KIDBs3DPtDi * GetPoint()
		{
			KIDBs3DPtDi *p = null ;
            // Same pointer-into-record rule as GKQNPt.GetPoint, but here it reads Px from _apt.
            if (_apt != null) p = (KIDBs3DPtDi *)(&((*_apt).Px)) ;
			return p ;
		}
		public override unsafe GSysDscData Clone() 
		{
			KQDBAPt *apt = (KQDBAPt*)Module1.@new(164u);
			KQDBAPt *copy ;
			try
			{
				copy = (apt != null) ? Module1.KQDBAPt_Construct(apt,_apt,1) : null ;
			}
			catch
			{
				Module1.delete(apt);
				throw;
			}
			return new GKQAPt(copy) ;
		}
		public override string GetAttrListXml() 
		{
			return GetTypeAttrListXml(TypeId.QDaTy.APt);
		}
		public override unsafe bool GetDialogPageXtdName(KQName *n)
		{
			return GetDialogPageName(n) ;
		}
		public override int DscObjectType() { return (int)TypeId.QDaTy.APt ; }
		#region IDisposable members
		protected virtual void Dispose(bool a)
		{
			if (a) {
				bioc() ;
			}
		}
		public sealed override void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}  // GKQAPt
	public partial class GKQHis : GQTblObj,IDisposable 
	{
		public unsafe GKQHis(KQDBHis *his)
		{
			_his = his ;
		}
		public unsafe GKQHis(KQDBHrc *hrc)
		{
			KQDBHis *his = (KQDBHis*)Module1.@new(136u); 
			try
			{
				// Builds the history record from hrc under the same delete-on-throw guard.
				_his = (his != null) ? Module1.KQDBHis_Construct(his,hrc,1) : null ;
			}
			catch
			{
				Module1.delete(his);
				throw;
			}
		}
        static unsafe GKQHis()
		{
			// Unlike the other wrappers in this file, GKQHis starts with ParseNumOnly false.
			_ParseNumOnly = false;
		}
		public override bool ParseNumOnly 
		{
			get 
			{
				return _ParseNumOnly	;
			}
			set 
			{
				_ParseNumOnly = value	;
			}
		}
		public override bool SaveDataEnabled
		{
			get 
			{
				return true ;
			}
		}
		public override bool StringOk(int dsc,string s) 
		{
			// Accepts every string, whatever dsc is.
			return true;
		}
		public override int DscObjectType() { return (int)TypeId.QDaTy.His ; }
		public override string GetAttrListXml() 
		{
			return GetTypeAttrListXml(TypeId.QDaTy.His);
		}
		public override unsafe GSysDscData Clone() 
		{
			KQDBHis *his = (KQDBHis*)Module1.@new(136u);
			KQDBHis *copy ;
			try
			{
				copy = (his != null) ? Module1.KQDBHis_Construct(his,_his,1) : null ;
			}
			catch
			{
				Module1.delete(his);
				throw;
			}
			return new GKQHis(copy) ;
		}
		#region IDisposable members
		protected virtual void Dispose(bool a)
		{
			if (a) {
				bipk() ;
			}
		}
		public sealed override void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}  // GKQHis
	public partial class GKQNam : GQTblObj,IDisposable 
	{
		public unsafe GKQNam(KQDscNamBlk *n)
		{
			_nam = n ;
		}
		public unsafe GKQNam()
		{
			KQDscNamBlk *nam = (KQDscNamBlk*)Module1.@new(180u); 
			try
			{
				// Constructed from the fixed arguments 1u and 1 rather than from a source record.
				_nam = (nam != null) ? Module1.KQDscNamBlk_Construct(nam,1u,1) : null ;
			}
			catch
			{
				Module1.delete(nam);
				throw;
			}
		}
		unsafe static GKQNam()
		{
			_ParseNumOnly = true;
		}
		public override bool ParseNumOnly 
		{
			get 
			{
				return _ParseNumOnly	;
			}
			set 
			{
				_ParseNumOnly = value	;
			}
		}
		public override unsafe uint DBA
		{
			get 
			{
				// Copies the whole native block by value before reading Stor.DBA; the value read
				// is the same as reading it through the pointer.
				KQDscNamBlk ss = *_nam ;
				return ss.Stor.DBA; 
			}
		}
		public override bool SaveDataEnabled 
		{
			get 
			{
				return true;
			}
		}
		public override unsafe uint SaveObjInDB(KQDataBase *dbs)
		{
			// Delegates to Module1 with the name block and the target database, and returns its
			// uint result.
			return Module1.NamBlkSaveObjInDB(_nam, dbs) ;
		}
		public override void ReloadFromDB() 
		{
			// Does nothing, so a reload leaves the in-memory name block unchanged.
			return ;
		}
		public override bool StringOk(int dsc,string s) 
		{
			return true;
		}

		public override unsafe GSysDscData Clone() 
		{
			KQDscNamBlk *nam = (KQDscNamBlk*)Module1.@new(180u);
			KQDscNamBlk *copy ;
			try
			{
				copy = (nam != null) ? Module1.KQDscNamBlk_Construct(nam,_nam,1) : null ;
			}
			catch
			{
				Module1.delete(nam);
				throw;
			}
			return new GKQNam(copy) ;
		}
		public override string GetAttrListXml() 
		{
			// Reports the attribute list of the ANam type id.
			return GetTypeAttrListXml(TypeId.QDaTy.ANam);
		}
		#region IDisposable members
		protected virtual void Dispose(bool a)
		{
			if (a) {
				bipl() ;
			}
		}
		public sealed override void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}  // GKQNam
	public partial class GKQSND : GQTblObj,IDisposable 
	{
		public unsafe GKQSND(KQDBSND *n)
		{
			_snd = n ;
		}
		public unsafe GKQSND(KQRAB *rab)
		{
			KQDBSND *snd = (KQDBSND*)Module1.@new(140u); 
			try
			{
				_snd = (snd != null) ? Module1.KQDBSND_Construct(snd,rab,1) : null ;
			}
			catch
			{
				Module1.delete(snd);
				throw;
			}
		}
		// Default
		public unsafe GKQSND()
		{
			KQDBSND *snd = (KQDBSND*)Module1.@new(140u) ; 
			try
			{
				_snd = (snd != null) ? Module1.KQDBSND_Construct(snd,(KQRAB*)null,1) : null ;
			}
			catch
			{
				Module1.delete(snd);
				throw;
			}
		}
		static unsafe GKQSND() 
		{
			_ParseNumOnly = true;
		}
		public override bool ParseNumOnly 
		{
			get 
			{
				return _ParseNumOnly	;
			}
			set 
			{
				_ParseNumOnly = value	;
			}
		}
		public unsafe KQDBSND *SND 
		{
			get
			{
				return _snd ;
			}
		}
		public unsafe KQDBAPt *APt 
		{
			get
			{
				// Not an override of a base member; it always returns null.
				return null ;
			}
		}
		public override bool SaveDataEnabled
		{
			get 
			{
				return true ;
			}
		}
		public override bool StringOk(int dsc,string s) 
		{
			// Like GKQHis, GKQSND accepts any string for any dsc.
			return true;
		}
		public override unsafe GSysDscData Clone() 
		{
			KQDBSND *snd = (KQDBSND*)Module1.@new(140u);
			KQDBSND *copy ;
			try
			{
				copy = (snd != null) ? Module1.KQDBSND_Construct(snd,_snd,1) : null ;
			}
			catch
			{
				Module1.delete(snd);
				throw;
			}
			return new GKQSND(copy) ;
		}
		public override unsafe bool GetDialogPageXtdName(KQName *n)
		{
			return GetDialogPageName(n) ;
		}
		public override int DscObjectType() { return (int)TypeId.QDaTy.Snd ; }
		#region IDisposable members
		protected virtual void Dispose(bool a)
		{
			if (a) 
			{
				// Cleanup runs only on the disposing path, matching the other wrappers.
				bipm() ;
			}
		}
		public sealed override void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}  // GKQSND
}
