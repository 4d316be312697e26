/*
 * Wraps a native grouped-shape object built for one XDE document and forwards group edits to it.
 * AddGroup, MergeGroup, RemoveGroup and DestroyGroup each call the native operation on a handle
 * read from inside the wrapper, then refresh the cached display shape with UpdateRoot followed by
 * UpdateGroups. SplitGroup makes only the split call. Identity follows the document: Equals
 * compares Doc pointers, and ToString and GetHashCode use the file name of a path read from the
 * document.
 */
using System;
using System.IO;
using GSys;
using OCAS;

namespace GCad
{
  public partial class GPrsGroupedShape: GPrsObj
  {

    //! constructor 
    public unsafe GPrsGroupedShape(KOCXDEDoc* doc)
    {
      bool flag = false;
      try {
        _myDoc = doc;
        // A 28-byte block is constructed in place for doc. It is freed and the exception rethrown
        // if construction fails; a null allocation leaves _myShape null.
        KOCAISGroupedShape* mmprtShape = (KOCAISGroupedShape*)OcasNative.New(28u);
        KOCAISGroupedShape* temp;
        try {
          KOCAISGroupedShape* temp2 = (mmprtShape != null) ? OcasNative.ConstructGroupedShape(mmprtShape, doc) : null;
          temp = temp2;
        }
        catch {
          OcasNative.Delete(mmprtShape);
          throw;
        }
        _myShape = temp;
        flag = true;
      }
      finally {
        // Any failure before flag is set disposes the base before the exception propagates.
        if (!flag) {
          base.Dispose(true);
        }
      }
    }

    public virtual unsafe KOCXDEDoc* Doc
    {
      get
      {
        return _myDoc;
      }
    }

    public virtual unsafe KOCAISGroupedShape* Shape
    {
      get
      {
        return _myShape;
      }
    }

    //! function to add definition of collection of shapes, which will be displayed
    public virtual unsafe KOCGroup* AddGroup(KOCGroup* grp)
    {
      KOCAISGroupedShape* shape = _myShape;
      // Returns whatever group pointer the native call returns, unchanged.
      KOCGroup* result = OcasNative.AddGroup(*(void**)((byte*)shape + 20), grp);
      AIS_GroupedShape* cachedShape = *(AIS_GroupedShape**)((byte*)shape + 4);
      OcasNative.UpdateRoot(cachedShape);
      // Root is refreshed before groups, the same order used in every editing method here.
      OcasNative.UpdateGroups(cachedShape);
      return result;
    }

    //! function to merge a definition of collection of shapes, which will be displayed
    public virtual unsafe KOCGroup* MergeGroup(KOCGroup* grp)
    {
      KOCAISGroupedShape* shape = _myShape;
      KOCGroup* result = OcasNative.MergeGroup(*(void**)((byte*)shape + 20), grp);
      AIS_GroupedShape* cachedShape = *(AIS_GroupedShape**)((byte*)shape + 4);
      OcasNative.UpdateRoot(cachedShape);
      OcasNative.UpdateGroups(cachedShape);
      return result;
    }

    //! function to remove child group
    public virtual unsafe void RemoveGroup(KOCGroup* grp)
    {
      KOCAISGroupedShape* shape = _myShape;
      OcasNative.RemoveGroup(*(void**)((byte*)shape + 20), grp);
      AIS_GroupedShape* cachedShape = *(AIS_GroupedShape**)((byte*)shape + 4);
      OcasNative.UpdateRoot(cachedShape);
      OcasNative.UpdateGroups(cachedShape);
    }

    public override unsafe string ToString()
    {
     // Reads a character pointer from the document and keeps only the file-name part. A path
     // ending in \parts\housing.stp gives "housing.stp".
     return Path.GetFileName(new string(*(char**)((byte*)_myDoc + 24)));
    }

    public unsafe override int GetHashCode()
    {
     // Hashes the file name, so objects with the same Doc also hash alike.
     return this.ToString().GetHashCode();
    }
    public override unsafe bool Equals(object obj)
    {
      GPrsGroupedShape a = obj as GPrsGroupedShape;
      // Null or a different type gives false. Otherwise equality is plain pointer identity of Doc.
      return Object.ReferenceEquals(a, null) == false && a.Doc == this.Doc;
    }

    //! function to remove child slavs from the group in displayed object
    public unsafe void SplitGroup(KOCGroup* grp)
    {
      // Unlike the other edits, no UpdateRoot or UpdateGroups call follows. UpdateGroups below
      // performs that refresh separately.
      OcasNative.SplitGroup(*(AIS_GroupedShape**)((byte*)_myShape + 4), grp);
    }

    //! function to remove child group
    public unsafe void DestroyGroup(KOCGroup* grp)
    {
      KOCAISGroupedShape* shape = _myShape;
      OcasNative.DestroyGroup(*(void**)((byte*)shape + 20), grp);
      AIS_GroupedShape* cachedShape = *(AIS_GroupedShape**)((byte*)shape + 4);
      OcasNative.UpdateRoot(cachedShape);
      OcasNative.UpdateGroups(cachedShape);
    }

    //! function to update the group contents in displayed object
    public unsafe void UpdateGroups()
    {
      AIS_GroupedShape* cachedShape = *(AIS_GroupedShape**)((byte*)_myShape + 4);
      OcasNative.UpdateRoot(cachedShape);
      OcasNative.UpdateGroups(cachedShape);
    }

    //! function to check doc state, wheter it is editable now or not
    public unsafe bool IsEditable()
    {
      // Treats a non-zero byte read from the document as editable.
      return *((byte*)Doc + 112) != 0;
    }

    protected override void Dispose(
    	bool disposing)
    {
        // A disposing call runs ReleaseManaged, and a finalizer call runs only ReleaseNative.
        // base.Dispose runs in both cases.
        if (disposing)
        {
            try
            {
                this.ReleaseManaged();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        else
        {
            try
            {
                this.ReleaseNative();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }

    private unsafe KOCXDEDoc* _myDoc;

    private unsafe KOCAISGroupedShape* _myShape;
}
}
