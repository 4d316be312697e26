/*
 * Wraps native query-name and database-object records in managed classes. GKQName owns a 100-byte
 * native KQName that it allocates and constructs itself, either from a KName or by copying another
 * KQName. The name stored 12 bytes into that record decides both Valid and CompareTo. GKQDBObj
 * holds a KQDBObj pointer, can copy its name into a KQName or wrap it in a new GKQName, and
 * forwards both make-in-LDB calls to Module1.
 */
using System;
using System.Runtime.InteropServices;

namespace Apl
{
	 public partial class GKQName: IComparable , IDisposable
	 {
		  
		  private unsafe DBs.KQName* _Name;
		  public unsafe GKQName(KName *name) {
				
				// If the allocation yields null, _Name stays null; the finally block frees the
				// buffer only when construction throws.
				DBs.KQName* mem=(DBs.KQName*)Module1.@new(100u);
				bool done=false;
				try {
					 _Name= mem==null? null: Module1.QNameConstruct(mem, 1);
					 done=true;
				} finally {
					 if (!done) Module1.delete((void*)mem);
				}
				// The KName lives 12 bytes into the native record, so the caller's name is
				// assigned there after construction.
				Module1.NameAssign((KName*)((Int32)_Name+12), name);

		  }
		  
		  public unsafe GKQName(DBs.KQName* name) {
				
				DBs.KQName* mem=(DBs.KQName*)Module1.@new(100u);
				bool done=false;
				try {
					 _Name= mem==null? null: Module1.QNameConstruct(mem, name, 1);
					 done=true;
				} finally {
					 if (!done) Module1.delete((void*)mem);
				}

		  }
		  
		  /// <summary>
		  /// True only when the string at offset 12 has a nonzero length, so an empty name counts
		  /// as invalid.
		  /// </summary>
		  public virtual unsafe bool Valid {[return: MarshalAs(UnmanagedType.U1)] get {return Module1.StringLength((KString*)((Int32)_Name+12))!=0;}}
		  
		  public unsafe DBs.KQName* Name() {
				return _Name;
		  }
		  
		  public virtual unsafe int CompareTo (object obj) {
				GKQName tobj=obj as GKQName;
				// A null or non-GKQName argument is logged as a fatal error instead of being
				// ordered.
				if (tobj ==null) Module1.LogFatalError((DrareNoClassId)44547, 1, null);
				return Module1.NameCompare((KName*)((Int32)_Name+12), tobj._Name==null? null: (KName*)((Int32)tobj._Name+12));
		  }
		  
		  public void Dispose(){
				
				Dispose(true);
				System.GC.SuppressFinalize(this);
				
		  }

	 }



	 public partial class GKQDBObj : IPrintable, IDisposable
	 {
		  
		  public unsafe GKQDBObj() {
				// A default instance has no native object and DelByDestructor reads true; the
				// pointer constructor below sets it false.
				_obj=(DBs.KQDBObj*)0;
				bind=true;
				_msknam=null;
		  }
		  
		  
		  private bool _IsReadOnly;
		  public virtual bool IsReadOnly {
				[return: MarshalAs(UnmanagedType.U1)]
				get {return _IsReadOnly;}
				[param: MarshalAs(UnmanagedType.U1)]
				set {_IsReadOnly=value;}
		  }
		  
		  
		  protected bool DelByDestructor {
				[return: MarshalAs(UnmanagedType.U1)]
				get {return bind;}
				[param: MarshalAs(UnmanagedType.U1)]
				set {bind=value;}
		  }
		  
		  
		  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool a) {
				
				if (a) 
					 bine();
				
		  }
		  
		  public void Dispose(){
				
				Dispose(true);
				System.GC.SuppressFinalize(this);
				
		  }
		  
		  private bool bind;
		  public unsafe GKQDBObj(DBs.KQDBObj* obj) {
				_obj=obj;
				_msknam=null;
				bind=false;
		  }
		  
		  public virtual unsafe string NextLineToPrint(int* line, [MarshalAs(UnmanagedType.U1)]bool all) {
				return (string)null;
		  }
		  
		  public virtual void SaveSysString(string str) {}
		  
		  
		  
		  
		protected unsafe DBs.KQDBObj* _obj;
		protected GKQName _msknam;
		  public unsafe void ToKQName(DBs.KQName* name) {
				// The name part is copied first, then QNameAssignBlock fills the rest from the object's name
				// block.
				Module1.NameAssign((KName*)((Int32)name+12), _obj==null? null: (KName*)((Int32)_obj+12));
				Module1.QNameAssignBlock(name, (DBs.KIQNamBlk*)_obj);
						 
		  }
		  
		  public unsafe GKQName ToGKQName() {
				// The object pointer is passed as a KQName, so the new GKQName copies its record
				// from the object's memory.
				return (GKQName)new GKQName((DBs.KQName*)_obj);
		  }
		  
		  [return: MarshalAs(UnmanagedType.U1)]
		  public unsafe bool MakeInLDBIfNotRW() {
				return (bool)Module1.DBObjMakeInLDBIfNotRW(_obj);
		  }
		  
		  [return: MarshalAs(UnmanagedType.U1)]
		  public unsafe bool MakeInLDBIfNotFound() {
				return (bool)Module1.DBObjMakeInLDBIfNotFound(_obj);
		  }

	 }

}
