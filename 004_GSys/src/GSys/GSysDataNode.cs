/*
 * Models a tree of data nodes whose children sit in a lazily created list read by 1-based index.
 * Derived classes supply ExpandData to fill children on demand, and the child-reading loops call
 * it before each read and re-check DataCount, since expansion may change the list. Marking, tag
 * and identity searches recurse depth-first in list order, while VfyDataNodesSubTree prunes
 * children from the last index down. Disposal disposes each child in turn, then drops the list,
 * the parent and the tag.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GSys
{
  public abstract class GSysDataNode : IIsNamed,ISysDataNode,IDisposable
  {
    /// <summary>
    /// The child count is taken once; each pass re-expands and re-reads DataCount, so an index past
    /// a shrunken list yields null and is skipped.
    /// </summary>
    private void ReleaseData() { 
                         if (_Data!=null) 
                         { 
                           GSysDataNode d=null;
                           uint dc=(uint)_Data.Count;
                           for (uint i=1; i<=dc; i++)
                           { d=null; ExpandData();
                             if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
                             if (d!=null) d.Dispose(); 
                           }
                           _Data.Clear();
                           _Data=null;
                         }
                         _Parent=null; _DataTag=null;
                       }
    #region IIsNamed Members
    public virtual GSysString DsgName { get { return null; } set {} }
    public virtual string DsgNameS { get { return null; } set {} }
    #endregion
    #region ISysDataNode Members
    public virtual ISysDataNode Parent { get { return _Parent; } set { _Parent=value; } }
    public virtual object DataTag { get { return _DataTag; } set { _DataTag=value; } }
    public virtual bool IsLeaf { get { return _IsLeaf; } set { _IsLeaf=value; } }
    public virtual bool DataExpanded { get { return _DataExpanded; } set { _DataExpanded=value; } }
    public virtual bool DataValid { get { return _DataValid; } set { _DataValid=value; } }
    public virtual bool Marked { get { return _Marked; } set { _Marked=value; } }
    [IndexerName("DataAtn")]
    public virtual ISysDataNode this[uint n] { get { return GetDataAtn(n); } }
    /// <summary>
    /// True only while no list exists; an allocated but empty list gives false here, though
    /// DataCount is 0 in both cases.
    /// </summary>
    public virtual bool NoData { get { return _Data==null; } }
    public virtual bool HasDataChildren { get { return (DataCount>0); } }
    public virtual uint DataCount { get { return NoData?0:(uint)_Data.Count; } }
    public virtual bool IsNode { get { return !_IsLeaf; } }
    public virtual bool IsEndNode { get { return IsNode && DataCount==0; } }
    public virtual bool MarkedForDelete { get { return _MarkedForDelete; } }
    public virtual object UniqueKey { get { return null; } }
    /// <summary>
    /// Returns the 1-based position of tofind by reference comparison, or 0 when absent; with
    /// tofind as the second of three children the loop stops at i=2.
    /// </summary>
    public virtual uint FindNodeIdx(ISysDataNode tofind)
    { uint i; bool found; uint n=DataCount; i=0; found=false;
      while (!found && i<n)
      { i++; ISysDataNode d=null; ExpandData();
        if (i<=DataCount) d=_Data[(int)i-1] as ISysDataNode; 
        found=(d==tofind);
      }
      return found?i:0;
    }
    public virtual void SortData() { _Data.Sort(); }
    public virtual void MarkForDelete() { _MarkedForDelete=true; }
    public virtual void MarkDataInvalid() { _DataValid=false; }
    /// <summary>
    /// Walks from the last index down to 1 so removing index k leaves the lower, unvisited indices
    /// unchanged. An invalid child is removed without recursing; a valid one has its subtree
    /// verified first and is removed only if it is MarkedForDelete and its DeleteData returns true.
    /// </summary>
    public virtual void VfyDataNodesSubTree()
    { int k=(int)DataCount;
      if (k>0)
      { do { ISysDataNode d=this[(uint)k];
          if (!d.DataValid) RmvDataAtn((uint)k);
          else
          { d.VfyDataNodesSubTree();
            if (d.MarkedForDelete) { if (d.DeleteData()) RmvDataAtn((uint)k); }
          }
          k=k-1;
        } while (k>0);
      }
    }
    /// <summary>
    /// Index n is 1-based, so n=1 removes the first child.
    /// </summary>
    public virtual void RmvDataAtn(uint n) { _Data.RemoveAt((int)n-1); }
    /// <summary>
    /// Returns this node if marked, otherwise the first marked node in a depth-first walk, or null
    /// when none is found.
    /// </summary>
    public GSysDataNode FirstMarkedNode()
    { uint i; GSysDataNode res=null;
      if (Marked) res=this;
      else
      { GSysDataNode d=null; uint n=DataCount;
        if (n>0) { i=0;
          do { i++; d=null; ExpandData(); 
            if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
            if (d.Marked) res=d; else res=d.FirstMarkedNode();
          } while (res==null && i<n);
        }
      }
      return res;
    }
    /// <summary>
    /// Tags are compared with object ==, i.e. by reference; each child is checked before its
    /// subtree is searched, and without deep only this node and its direct children are examined.
    /// </summary>
    public GSysDataNode FindTaggedNode(object tag,bool deep)
    { uint i; bool b; GSysDataNode res=null;
      b=(tag==DataTag); 
      if (b) res=this;
      else { uint n=DataCount;
             for (i=0; i<n; )
             { i++; GSysDataNode d=null; ExpandData(); 
               if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
               b=(tag==d.DataTag);
               if (b) { res=d; break; }
               if (deep) { res=d.FindTaggedNode(tag,deep); if (res!=null) break; }
             }
           }
     return res;
    }
    /// <summary>
    /// Same pre-order walk as FindTaggedNode, but matching the node itself by reference.
    /// </summary>
    public GSysDataNode FindNode(GSysDataNode tofind,bool deep)
    { uint i; bool b; GSysDataNode res=null;
      b=(this==tofind);
      if (b) res=this;
      else { uint n=DataCount;
             for (i=0; i<n; )
             { i++; GSysDataNode d=null; ExpandData(); 
               if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode; 
               b=(d==tofind);
               if (b) { res=d; break; }
               if (deep) { res=d.FindNode(tofind,deep); if (res!=null) break; }
             }
           }
      return res;
    }
    /// <summary>
    /// Sums SetMark results, so the return is the net change in marked nodes: with two unmarked
    /// children and b true it is +2. This node's own mark is untouched.
    /// </summary>
    public int SetChildNodesMark(bool b,bool deep)
    { uint i; int res=0; GSysDataNode d; uint n=DataCount;
      for (i=1; i<=n; i++)
      { d=null; ExpandData(); if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
        res=d.SetMark(b)+res; if (deep) res=d.SetChildNodesMark(b,true)+res;
      }
      return res;
    }
    /// <summary>
    /// Clears this node's mark, counting -1 if it was set, and only visits children while that
    /// count is below mnodes; children contribute only when deep is true, and the walk stops once
    /// the total reaches mnodes.
    /// </summary>
    public int UnMarkNodes(int mnodes,bool deep)
    { uint i; int res; int own=0; GSysDataNode d; uint n=DataCount;
      if (Marked) own=-1;
      Marked=false; res=own; i=0;
      if (own<mnodes)
      { while (i<n)
        { i++; d=null; ExpandData(); if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
          if (deep) res=d.UnMarkNodes(mnodes,deep)+res;
          if (res>=mnodes) break;
        }
      }
      return res;
    }
    /// <summary>
    /// Adds this node if marked, then gives each child the remaining quota tolist-res, stopping
    /// when res reaches tolist; with tolist=2 and this node marked, the first child may add at most
    /// one more.
    /// </summary>
    public uint FillMarkedItemsBuffer(uint tolist,GRWLockedArrayList buf)
    { uint res=0; uint num=tolist; uint n;
      if (Marked) { buf.Add(this); res=1; num=tolist-1; }
      n=DataCount;
      if (n>0)
      { if (res<tolist)
        { uint i=0;
          while (i<n)
          { i++; res=GetNodeAtn(i).FillMarkedItemsBuffer(tolist-res,buf)+res;
            if (res>=tolist) break;
          }
        }
      }
      return res;
    }
    /// <summary>
    /// Returns +1 when the node becomes marked, -1 when it becomes unmarked and 0 when unchanged;
    /// the summing methods above rely on these values.
    /// </summary>
    public int SetMark(bool b) { int res=0; if (b) { if (!Marked) res=1; } else if (Marked) res=-1; Marked=b; return res; }
    /// <summary>
    /// Counts marked direct children, plus marked descendants when deep is set; this node itself is
    /// not counted.
    /// </summary>
    public uint CountMarkedChildNodes(bool deep)
    { uint i; uint res=0; GSysDataNode d; uint n=DataCount;
      for (i=1; i<=n; i++)
      { d=null; ExpandData(); if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
        if (d.Marked) res=res+1;
        if (deep) res=d.CountMarkedChildNodes(deep)+res;
      }
      return res;
    }
    /// <summary>
    /// Only flags nodes; they are removed later by VfyDataNodesSubTree when their DeleteData
    /// agrees.
    /// </summary>
    public uint MarkMarkedChildNodesForDelete(bool deep)
    { uint i; uint res=0; GSysDataNode d; uint n=DataCount;
      for (i=1; i<=n; i++)
      { d=null; ExpandData(); if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
        if (d.Marked) { d.MarkForDelete(); res=res+1; }
        if (deep) res=d.MarkMarkedChildNodesForDelete(deep)+res;
      }
      return res;
    }
    /// <summary>
    /// This node's list is sorted before recursing, so children are visited in their sorted order.
    /// </summary>
    public void SortAllData()
    { uint i; uint n=DataCount;
      if (n>0)
      { SortData();
        for (i=1; i<=n; i++) 
        { GSysDataNode d=null; ExpandData();
          if (i<=DataCount) d=_Data[(int)i-1] as GSysDataNode;
          d.SortAllData();
        }
      }
    }
    /// <summary>
    /// Leaves an allocated empty list, so NoData becomes false afterwards.
    /// </summary>
    public void ClearAllData() { if (NoData) _Data=new GArrayList(); _Data.Clear(); }
    public void MarkAllChildNodes() { SetChildNodesMark(true,true); }
    public void MarkTaggedNode(object t)
    { GSysDataNode dn=FindTaggedNode(t,true); 
      if (dn!=null) dn.Marked=true; 
    }
    /// <summary>
    /// Refreshes children through UpdateData, then prunes invalid and deletable nodes.
    /// </summary>
    public void UpdDataNodes() { UpdateData(); VfyDataNodesSubTree(); }
    /// <summary>
    /// Finds this node's 1-based position in its parent and removes it there; a parent must be set.
    /// </summary>
    public void RemoveNode() { ISysDataNode p=Parent; uint i=p.FindNodeIdx(this); p.RmvDataAtn(i); }
    #endregion
    #region private
    protected void InitData(uint ll) { _Data=new GArrayList(ll); }
    protected void InitData() { _Data=new GArrayList(); }
    /// <summary>
    /// Creates the list on first add, so nodes start with no list until a child is added.
    /// </summary>
    protected void AddData(ISysDataNode d) { if (NoData) _Data=new GArrayList(); _Data.Add(d); }
    /// <summary>
    /// Expands first, then returns null rather than throwing when n exceeds the child count.
    /// </summary>
    protected virtual ISysDataNode GetDataAtn(uint n) { ISysDataNode res=null; ExpandData(); if (n<=DataCount) res=_Data[(int)n-1] as ISysDataNode; return res; }
    private GSysDataNode GetNodeAtn(uint n) { GSysDataNode res=null; ExpandData(); if (n<=DataCount) res=_Data[(int)n-1] as GSysDataNode; return res; }
    /// <summary>
    /// Default state: no child list, not a leaf, unexpanded, valid, unmarked and not flagged for
    /// delete.
    /// </summary>
    private void InitInst(object t,ISysDataNode p)
    {
      _Parent=p;
      _DataTag=t;
      _Data=null;
      _IsLeaf=false;
      _DataExpanded=false;
      _DataValid=true;
      _MarkedForDelete=false;
      _Marked=false;
    }
    private ISysDataNode _Parent;
    private object _DataTag;
    private GArrayList _Data;
    private bool _IsLeaf;
    private bool _DataExpanded;
    private bool _DataValid;
    private bool _Marked;
    private bool _MarkedForDelete;
    #endregion
    #region DrareNo
    public abstract int CompareTo(object obj);
    /// <summary>
    /// Marshals the bool result as a single byte for interop callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public abstract bool CanBeDropped(IDragDropSource dds,uint eff);
    [return: MarshalAs(UnmanagedType.U1)]
    public abstract bool DropData(IDragDropSource dds,uint eff);
    [return: MarshalAs(UnmanagedType.U1)]
    public abstract bool DeleteData();
    /// <summary>
    /// Called before every child read in the traversals above, so it may run many times during one
    /// walk.
    /// </summary>
    public abstract void ExpandData();
    public abstract void UpdateData();
    #endregion
    #region Constructors
    public GSysDataNode(object t,ISysDataNode p) { InitInst(t,p); }
    public GSysDataNode(object t) { InitInst(t,null); }
    public GSysDataNode() { InitInst(null,null); }
    /// <summary>
    /// Only the disposing path releases children; a false argument does nothing.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool a)
    {
      if (a) ReleaseData();
    }
    /// <summary>
    /// Disposes the whole subtree through ReleaseData and skips finalization of this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
