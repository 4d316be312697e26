using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace GSys
{
  /// <summary>
  ///  Interface for listview display stuff.
  /// </summary>
  public interface ISysLVDataItem
  {

    /// <summary>
    ///  Returns ptr to node Tag.
    /// </summary>
    ISysLVDataTag DataTag
      { get; }

    /// <summary>
    ///  Returns true if it's ok to create listview item
    /// </summary>
    bool LVItemOk
      { [return: MarshalAs(UnmanagedType.U1)] get; }

    /// <summary>
    ///  Returns index to image to be used for this item.
    /// </summary>
    int ImageIndex
      { get; }

    /// <summary>
    ///  Gets and sets associated listview item.
    /// </summary>
    GSysListViewItem LVItem
      { get; set; }

    /// <summary>
    ///  Update label from object.
    /// </summary>
    string FormatToString();

    /// <summary>
    ///  Retrieve _i_ th detail string.
    /// </summary>
    string GetDscString(Int32 dsc);

    /// <summary>
    ///  Retrieve _i_ th detail field
    /// </summary>
    string GetFmtdDscString(Int32 dsc, NumberFormat fmt);

    /// <summary>
    ///  Retrieve _i_ th detail field
    /// </summary>
    GSysString GetFmtdDscGSysString(Int32 dsc, NumberFormat fmt);

  }; // end-public-interface-ISysLVDataItem


}; // end-namespace-GSys
