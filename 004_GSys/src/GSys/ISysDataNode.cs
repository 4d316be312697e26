using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GSys
{
  /// <summary>
  ///  Interface to manage your node in a display tree.
  /// </summary>
  public interface ISysDataNode : IComparable,IMarkable
  {

    /// <summary>
    ///  Parent access.
    /// </summary>
    ISysDataNode Parent
      { get; set;}

    /// <summary>
    ///  Returns indexer of child-node
    /// </summary>
    [IndexerName("DataAtn")]
    ISysDataNode this [UInt32 n]
      { get; }

    /// <summary>
    ///  Returns true if this is an end node.
    /// </summary>
    bool IsEndNode
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Returns true if you're a leaf guy.
    /// </summary>
    bool IsLeaf
      { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    /// <summary>
    ///  Returns the node specific object.
    /// </summary>
    Object DataTag
      { get; set; }

    /// <summary>
    ///  Returns size of child list.
    /// </summary>
    UInt32 DataCount
      { get; }

    /// <summary>
    ///  Returns true if you have kids that respond to node programming.
    /// </summary>
    bool HasDataChildren
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Returns true if your children have been enumerated.
    /// </summary>
    bool DataExpanded
      { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    /// <summary>
    ///  Return true if there is sufficient information in the node
    ///  to build you.
    /// </summary>
    bool DataValid
      { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    /// <summary>
    ///  Returns true if you are marked to be deleted.
    /// </summary>
    bool MarkedForDelete
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Accept drag & drop events from owner nodes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool CanBeDropped(IDragDropSource dds, UInt32 eff);

    /// <summary>
    ///  Accept drag & drop events from owner nodes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool DropData(IDragDropSource dds, UInt32 eff);

    /// <summary>
    ///  Utility to find an index in your children array.
    /// </summary>
    UInt32 FindNodeIdx(ISysDataNode tofind);

    /// <summary>
    ///  Remove n-th nodedata
    /// </summary>
    void RmvDataAtn(uint n);

    /// <summary>
    ///  Sort nodedata array.
    /// </summary>
    void SortData();

    /// <summary>
    ///  Reset by marking for refresh.
    /// </summary>
    void MarkDataInvalid();

    /// <summary>
    ///  Marks the node for delete.
    /// </summary>
    void MarkForDelete();

    /// <summary>
    ///  Returns true if youre ready to be removed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool DeleteData();

    /// <summary>
    ///  Puts you into expanded state.
    /// </summary>
    void ExpandData();

    /// <summary>
    ///  Updates the node data.
    /// </summary>
    void UpdateData();

    /// <summary>
    ///  Do integrity checks on subtree.
    /// </summary>
    void VfyDataNodesSubTree();


  }; // end-public-interface-ISysDataNode


}; // end-namespace-GSys
