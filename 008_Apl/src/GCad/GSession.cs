/*
 * Keeps a native CAD document session and raises managed events when documents are added, updated,
 * removed, changed or selected. It also mirrors the sorted list of document names into a stored
 * system string. The constructor creates the session and a default-files object with a lookup
 * folder under the installation directory plus a set of CAD file extensions. The search path is
 * loaded lazily: the first read of Path, or InitInst, calls UpdateDatabase and then RestorePath.
 * RestorePath imports a saved XML path, or stores the current one when none is saved. UpdDoc,
 * RemoveDocByName, Clear and the On handlers call UpdateDatabase, which rewrites the name list.
 */
using System;
using System.Collections;



using GSys;
using DBs;
using OCAS;
using Apl;

using System.Xml;
using System.IO;
using System.Runtime.InteropServices;


namespace GCad {

  public partial class GSession : IDisposable {
    /// <summary>
    /// Keys under which the sorted list of open document names and the exported search path are
    /// saved.
    /// </summary>
    private static GSysString _dbName   = new GSysString("XML:Cad$OpenDocs");
    private static GSysString _pathName = new GSysString("XML:Cad$SearchPath");

// ---------------------------------------------------------------------------  
    private bool _Initialized = false;

// ---------------------------------------------------------------------------
    unsafe private OCAS.KOCXDESession* _Documents;
    
// ---------------------------------------------------------------------------
    private GDefaultFiles _Files;
    
// ---------------------------------------------------------------------------
    unsafe
    public GSession () {
      // The session pointer created here is the handle passed to every GSessionPtrX and
      // KDocPtrAryX call below.
      _Documents = Module1.NewCadSession();

      _Files = new GDefaultFiles();      
      // The installation directory, after Concat, serves as the final lookup folder.
      GSysString ds = Module1.GetGEnv().QuindosInstDir();
      ds.Concat("Examples\\Cad\\");

// -------------------------------------------------------- 
// initialize
      _Files.FinalLookupFolder = ds;
// BREP
      _Files.AddExt( new GSysString(".brep") );
// IGES
      _Files.AddExt( new GSysString(".iges") );
      // Both the long and short spellings of IGES are registered; STEP below is handled the same
      // way.
      _Files.AddExt( new GSysString(".igs" ) );
// STEP
      _Files.AddExt( new GSysString(".step") );
      _Files.AddExt( new GSysString(".stp" ) );
// XDxf
      _Files.AddExt( new GSysString(".dxc" ) );
// StandardMES
      _Files.AddExt( new GSysString(".std" ) );
      _Files.AddExt( new GSysString(".xml" ) );
    }

    unsafe
    private void dispose () {
      _Files = null;
      _Documents = null;
    }    
  
#region events
// ---------------------------------------------------------------------------
    public event GDocumentHandler DocumentAdded;
// ---------------------------------------------------------------------------
    unsafe
    protected void raise_DocumentAdded( object value0, OCAS.KOCXDEDoc* value1 )
    {
      // Each raise_ method checks the event for null first, so raising with no subscribers does
      // nothing.
      if ( DocumentAdded != null ) DocumentAdded( value0, value1 );    
    }
    
// ---------------------------------------------------------------------------
    public event GDocumentHandler DocumentUpdate;
// ---------------------------------------------------------------------------
    unsafe
    protected void raise_DocumentUpdate( object value0, OCAS.KOCXDEDoc* value1 )
    {
      if ( DocumentUpdate != null ) DocumentUpdate( value0, value1 );    
    }

// ---------------------------------------------------------------------------
    public event GDocumentHandler DocumentRemoved;
// ---------------------------------------------------------------------------
    unsafe
    protected void raise_DocumentRemoved( object value0, OCAS.KOCXDEDoc* value1 )
    {
      if ( DocumentRemoved != null ) DocumentRemoved( value0, value1 );    
    }
    
// ---------------------------------------------------------------------------
    public event GDocumentHandler DocumentChanged;
// ---------------------------------------------------------------------------
    unsafe
    protected void raise_DocumentChanged ( object value0, OCAS.KOCXDEDoc* value1 )
      {
        if ( DocumentChanged != null ) DocumentChanged( value0, value1 );    
      }

// ---------------------------------------------------------------------------
    public event GDocumentHandler SelectedDocChanged;
// ---------------------------------------------------------------------------
    unsafe
    protected void raise_SelectedDocChanged ( object value0, OCAS.KOCXDEDoc* value1 )
    {
      if ( SelectedDocChanged != null ) SelectedDocChanged ( value0, value1 );    
    }
#endregion
    
#region properties
// ---------------------------------------------------------------------------
    unsafe
    public virtual KOCXDESession* SessionDocs {
      get {
        return _Documents;
      }
    }

// ---------------------------------------------------------------------------
    unsafe
    public virtual int Count{
      get {
        // Count is asked of the native session on every read and is not cached.
        return GSessionPtrX.GetItemNum( _Documents );
      }
    }
    
// ---------------------------------------------------------------------------
    public GDefaultFiles Path {
      get {
        // The first read writes the name list and restores the path. _Initialized becomes true
        // only when RestorePath finishes without an exception, so after a failure the next read
        // tries again.
        if ( !_Initialized ) {
          UpdateDatabase();
          RestorePath();
        }

        return _Files;
      }
    }
    
// ---------------------------------------------------------------------------
    public GSessionIterator Iterator {
      get {
        // Each read returns a new iterator over this session.
        return new GSessionIterator( this );
      }
    }
    
// ---------------------------------------------------------------------------
// selectieren
    unsafe
    public virtual KOCXDEDoc* SelectedDoc {
      get {
        return GSessionPtrX.GetSelDoc( _Documents );
      }

      set{
        // Assigning the doc that is already selected raises nothing. The event receives the doc
        // read back from the session after the set.
        if ( SelectedDoc != value ) {
          GSessionPtrX.SetSelDoc( _Documents, value );
          raise_SelectedDocChanged( this, SelectedDoc );
        }
      }
    }
#endregion

#region overloads
    unsafe
    public virtual KOCXDEDoc* AddDoc( 
      KString* name, KString* file ) {
      // These overloads default noEvent to false and the reader to null, and all forward to the
      // four-argument AddDoc.
      return AddDoc ( name, file, false );
    }

    unsafe
    public virtual KOCXDEDoc*  AddDoc( 
      KString* name, KString* file, [MarshalAs(UnmanagedType.U1)] bool noEvent) 
    {
      return AddDoc( name, file, noEvent, null );
    }

    unsafe
    public virtual KOCXDEDoc* AddDoc( 
      KString* name, KString* file, 
      KOCXDEDoc.CadFileReader frd ) 
    {
      return AddDoc( name, file, false, frd );
    }
#endregion

// methods 
#region s 
    unsafe
    public virtual void UpdDoc ( KOCXDEDoc* doc) {
      // A null doc is ignored. Otherwise the name list is refreshed, DocumentUpdate fires, and
      // then the doc is selected, which also raises SelectedDocChanged if it was not already
      // selected.
      if ( doc != null ) {
// update database
        UpdateDatabase();
// event
        if ( DocumentUpdate != null ) DocumentUpdate( this, doc );
// makierst den aktuellen
       SelectedDoc = doc;
      }
    }

    unsafe
    public virtual bool RemoveDocByName ( KString* name ) {
      bool ret = false;
// Document
      KOCXDEDoc* doc = KDocPtrAryX.GetDocByName( this._Documents, name);
      // Returns false when the name is not found; otherwise it returns RemoveDoc's result.
      if ( doc != null ) {
// Event        
        GDocumentHandler handler = DocumentRemoved;
        // DocumentRemoved fires before the removal, so handlers can still find the doc in the
        // session.
        if  (handler != null) handler( this, doc );
// Dokument aus liste entfernen
        ret = GSessionPtrX.RemoveDoc( _Documents, name );
// update database
        UpdateDatabase();
      }

      return ret;
    }
    
    unsafe
    public virtual void Clear (){
      // Walks indices from Count down to 1, so removing the item at i leaves the lower indices
      // unchanged. For example, with 3 docs the loop visits 3, 2 and then 1. Indices are 1-based
      // here, as in UpdateDatabase.
      for ( int i = GSessionPtrX.GetItemNum( _Documents ) ; 0 < i ; i -- ) {
        OCAS.KOCXDEDoc* doc = KDocPtrAryX.GetDocByIndex( _Documents, (uint) i );
        if ( doc != null ) {
// Event        
          GDocumentHandler handler = DocumentRemoved;
          if  (handler != null) handler( this, doc );
// Dokument aus liste entfernen
          GSessionPtrX.RemoveDoc( _Documents,
                        (KString*) ( ((byte*) doc) + 8 ) );
// update database
          UpdateDatabase();
        }
      }        

      // The selection is cleared after all removals; SelectedDocChanged fires only if a doc was
      // still selected.
      this.SelectedDoc = null;
    }
    
// ---------------------------------------------------------------------------
    unsafe
    public bool Contains( KString* name ){
      return (KDocPtrAryX.GetDocByName( _Documents, name ) != null);
    }

// ---------------------------------------------------------------------------
    public void RestorePath() {
      string pathStr = null;
      XmlDocument pathXml  = null;
      System.Exception exp = null;
      
      try {
        pathStr = Module1.GetDBsMgr().LoadSysStr( _pathName.Value );        
              
        // A non-empty string is parsed and imported into _Files. An empty one means nothing is
        // saved yet, so the current defaults are written out instead.
        if( Module1.StringNotEmpty( pathStr ) ) {
          pathXml = new XmlDocument();        
          pathXml.LoadXml( pathStr );
          
          _Files.Import( pathXml );
        } else {
          StorePath();
        }
        
         _Initialized = true;
      }
      catch( System.Exception e) {
        // Any exception from loading, parsing or importing is logged under CadRestorePath with its
        // type name and swallowed, and _Initialized stays false.
        exp = e;

        GQErrorLogItm errItm = new GQErrorLogItm( "CadRestorePath", "W$1", "", exp.GetType().Name );
        errItm.ApnToLog(true);
      }
    }

// ---------------------------------------------------------------------------
    public void StorePath() {
      try {
        // The path is exported to XML, written through a StringWriter and saved under _pathName.
        // Failures are logged and swallowed, as in RestorePath.
        XmlDocument pathXml = _Files.Export();
        StringWriter str    = new StringWriter();
        
        pathXml.Save( str ); 
        
        Module1.GetDBsMgr().SaveSysStr( _pathName, str.ToString() );
      }
      catch( System.Exception e) {
        System.Exception exp = e;

        GQErrorLogItm errItm = new GQErrorLogItm( "CadStorePath", "W$1", "", exp.GetType().Name );
        errItm.ApnToLog(true);
      }
    }
    
// ---------------------------------------------------------------------------
    unsafe
    public KOCXDEDoc* GetDocByName (KString* name){
      return KDocPtrAryX.GetDocByName( this._Documents, name);
    }

// ---------------------------------------------------------------------------
    unsafe
    public KOCXDEDoc* GetDocByIndex( uint idx ) {
      return KDocPtrAryX.GetDocByIndex( _Documents, idx);
    }
#endregion    

// on event methods
#region v
// ---------------------------------------------------------------------------
    unsafe
    public void OnDocumentChanged ( KString* name ){
      KOCXDEDoc* doc = KDocPtrAryX.GetDocByName( this._Documents, name );
      // Unknown names are ignored. Unlike the other On handlers, this one does not refresh the
      // name list.
      if ( doc != null ) {
        if  ( DocumentChanged != null) 
          DocumentChanged( this, doc );
      }
    }
    
// ---------------------------------------------------------------------------
    unsafe
    public void OnDocumentAdded( KOCXDEDoc* doc ){
// refresh
      UpdateDatabase();
// event
      GDocumentHandler handler = DocumentAdded;
      // The name list is refreshed before DocumentAdded fires, so handlers already see the stored
      // list with the new document.
      if  (handler != null) handler( this, doc );          
    }

// ---------------------------------------------------------------------------
    unsafe
    public void OnDocumentUpdate( KOCXDEDoc* doc ){
// refresh
      UpdateDatabase();
// event
      GDocumentHandler handler = DocumentUpdate;
      if  (handler != null) handler( this, doc );          
    }
#endregion
    
// --------------------------------------------------------------------------- 
// interne
    private void InitInst(){
      // Same lazy initialization as the Path getter, with the same retry after a failed restore.
      if ( !_Initialized ) {
        UpdateDatabase();
        RestorePath();
      }
    }
    
// ---------------------------------------------------------------------------
    unsafe
    private void OnDocumentRemoved( KOCXDEDoc* doc ){
// refresh
      UpdateDatabase();
// event
      GDocumentHandler handler = DocumentRemoved;
      if  (handler != null) handler( this, doc );          
    }
    
// ---------------------------------------------------------------------------
    unsafe
    private void UpdateDatabase(){
      ArrayList alist = new ArrayList();
      // Collects the names of documents 1 to Count, re-reading Count on each pass.
      for ( int i = 1; i <= this.Count; i++ ) {
        OCAS.KOCXDEDoc* doc = KDocPtrAryX.GetDocByIndex( _Documents, (uint) i );
        if ( doc != null ) {
          // Reads a 32-bit value at byte offset 24 of the document structure and uses it as a
          // pointer to a null-terminated byte string, which becomes the listed name.
          byte* bs = (byte*) *(int*) ( ((byte*) doc) + 24 );         
          alist.Add( new String( (sbyte*) bs) );
        }
      }
      
      // Sorting makes the stored list independent of the session's document order.
      alist.Sort();
      GCadLocalizer.SaveItemList( _dbName, alist );
    }
    
#region IDisposable
// ---------------------------------------------------------------------------
    unsafe
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
      // With disposing false nothing is cleared; with true only the managed references are
      // dropped.
      if (disposing) {
        _Files = null;
        _Documents = null;
      }
    }

// ---------------------------------------------------------------------------
    public void Dispose() {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
#endregion
  }

}     
