/*
 * Manages documents in a KOCXDESession given through SetSessionDocs, which must be called first
 * because NumberOfDocs dereferences it and every other lookup passes it to Module. AddDoc and
 * RemoveDoc look a document up by name, call Module to add or remove it, run Purge, and raise
 * DocumentAdded or DocumentRemoved. OnDocumentChanged raises DocumentChanged for a named document.
 * Event subscription and raising are synchronized on the instance.
 */
using OCAS;
using GAppDllPrototypes;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;

namespace GCad
{
  public class GSession
  {
    // members

    private unsafe KOCXDESession* _Documents;

    // construction
    public unsafe GSession()
    {
      _Documents = null;
    }

    /// <summary>
    ///   Add/Remove/Find...  documents
    /// </summary>
    public unsafe void SetSessionDocs(KOCXDESession* docs)
    {
      _Documents = docs;
    }

    public unsafe KOCXDESession* SessionDocs()
    {
      KOCXDESession* ret = _Documents;

      return ret;
    }

    /// <summary>
    /// An unknown name creates the document through Module.jcv, runs Purge and forces triggerEvent
    /// to true, so DocumentAdded fires for every new document. An existing document raises the
    /// event only when the caller asks for it. A null result raises nothing and is returned as is.
    /// </summary>
    public unsafe KOCXDEDoc* AddDoc(KString* fna, bool triggerEvent)
    {
      KOCXDEDoc* ret;
      ret = GetDocByName(fna);
      if (ret == null)
      {
        ret = Module.jcv(_Documents, fna);
        Purge();
        triggerEvent = true;
      }

      if ((null != ret) && triggerEvent)
      {
        OnDocumentAdded(ret);
      }

      return ret;
    }
    /// <summary>
    /// Defaults triggerEvent to false, so adding a name that already exists raises no event.
    /// </summary>
    public unsafe KOCXDEDoc* AddDoc(KString* fna)
    {
      KOCXDEDoc* ret;
      ret = AddDoc(fna, false);
      return ret;
    }

    /// <summary>
    /// Returns false when the name is not found. DocumentRemoved is raised before Module.jcw
    /// removes the document, so handlers still get a document that is in the session; the return
    /// value is jcw's result.
    /// </summary>
    public unsafe bool RemoveDoc(KString* fna)
    {
      bool ret = false;
      KOCXDEDoc* doc;
      doc = GetDocByName(fna);
      if (null != doc)
      {
        OnDocumentRemoved(doc);
        ret = Module.jcw(_Documents, fna);
        Purge();
      }

      return ret;
    }
    /// <summary>
    /// Calls Module.jcx, which takes no session argument.
    /// </summary>
    public void Purge()
    {
      Module.jcx();
    }

    public unsafe KOCXDEDoc* GetDocByName(KString* fna)
    {
      KOCXDEDoc* ret;
      ret = Module.jcs(_Documents, fna);
      return ret;
    }

    public unsafe KOCXDEDoc* GetDocByIndex(uint idx)
    {
      KOCXDEDoc* ret;
      ret = Module.jct(_Documents, idx);
      return ret;
    }
    public unsafe uint DocInSession(KString* fna)
    {
      uint ret;
      ret = Module.jcu(_Documents, fna);
      return ret;
    }

    public unsafe uint NumberOfDocs()
    {
      // Dereferences _Documents directly, so this fails before SetSessionDocs has supplied a
      // session.
      uint ret = (uint)(_Documents->Documents.Number);
      return ret;
    }

    /// <summary>
    /// Raises DocumentChanged only when the name resolves to a document and a handler is attached;
    /// otherwise it does nothing.
    /// </summary>
    public unsafe void OnDocumentChanged(KString* fna)
    {
      KOCXDEDoc* doc;
      doc = GetDocByName(fna);
      if ((doc != null) && (_documentChanged != null))
        raise_DocumentChanged(this, doc);
    }


    // members
    private GDocumentHandler _documentAdded;
    private GDocumentHandler _documentRemoved;
    private GDocumentHandler _documentChanged;

    private unsafe void OnDocumentAdded(KOCXDEDoc* doc)
    {
      if(_documentAdded != null)
        raise_DocumentAdded(this, doc);
    }
    private unsafe void OnDocumentRemoved(KOCXDEDoc* doc)
    {
      if (_documentRemoved != null)
        raise_DocumentRemoved(this, doc);
    }

    // event declarations
    // -- public
    public event GDocumentHandler DocumentAdded
    {
      // Synchronized locks on this instance, so add and remove are serialized with each other and
      // with the raise methods.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        _documentAdded = (GDocumentHandler)Delegate.Combine(_documentAdded, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        _documentAdded = (GDocumentHandler)Delegate.Remove(_documentAdded, value);
      }
    }
    public event GDocumentHandler DocumentRemoved
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        _documentRemoved = (GDocumentHandler)Delegate.Combine(_documentRemoved, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        _documentRemoved = (GDocumentHandler)Delegate.Remove(_documentRemoved, value);
      }
    }
    public event GDocumentHandler DocumentChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        _documentChanged = (GDocumentHandler)Delegate.Combine(_documentChanged, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        _documentChanged = (GDocumentHandler)Delegate.Remove(_documentChanged, value);
      }
    }

    // event invokers
    // -- protected
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected unsafe void raise_DocumentAdded(Object i1, KOCXDEDoc* i2)
    {
      // Copying the delegate to a local keeps the null check and the call on the same handler
      // list. Because the method is synchronized, handlers run while this instance is locked, so
      // another thread that subscribes meanwhile waits until they return.
      var evThreadSafe = _documentAdded;
      if (null != evThreadSafe)
        evThreadSafe(i1, i2);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected unsafe void raise_DocumentRemoved(Object i1, KOCXDEDoc* i2)
    {
      var evThreadSafe = _documentRemoved;
      if (null != evThreadSafe)
        evThreadSafe(i1, i2);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected unsafe void raise_DocumentChanged(Object i1, KOCXDEDoc* i2)
    {
      var evThreadSafe = _documentChanged;
      if (null != evThreadSafe)
        evThreadSafe(i1, i2);
    }

  }
}
