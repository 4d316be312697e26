using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GSys
{
  /// <summary>
  ///  an Interface for connecting system tree with user data nodes.
  /// </summary>
  public interface ISysTreeDataNode : ISysDataNode
  {

    /// <summary>
    ///  Return a reference to a tree node.
    /// </summary>
    GSysTreeNode TreeNode 
      { get; set; }

    /// <summary>
    ///  Returns text of the node.
    /// </summary>
    string Text
      { get;}

    /// <summary>
    ///  Returns true if the node is shown in the tree.
    /// </summary>
    bool ShowInTree 
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Returns true if you're ready to import your node.
    /// </summary>
    bool TreeNodeOk
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    /// Hides the base ISysDataNode indexer so callers get typed tree children; the distinct indexer
    /// name keeps the two from clashing for languages that see indexers by name.
    /// </summary>
    [IndexerName("TDataAtn")]
    ISysTreeDataNode this [UInt32 n]
      { get; }

    /// <summary>
    ///  Retruns index representing unselected image.
    /// </summary>
    Int32 ImageIndex
      { get; }

    /// <summary>
    ///  Returns index representing unselected image expanded state.
    /// </summary>
    Int32 XpandedImageIndex
      { get; }

    /// <summary>
    ///  Returns index representing selected image.
    /// </summary>
    Int32 SelectedImageIndex
      { get; }

  }; // end-public-interface-ISysTreeDataNode


}; // end-namespace-GSys
