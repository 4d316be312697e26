using System;

namespace GSys
{
  /// <summary>
  ///  Interface for ListView data tag that is attached to a listviewitem.
  /// </summary>
  public interface ISysLVDataTag
  {
    /// <summary>
    ///   Finds or sets item image.
    /// </summary>
    Int32 GetImageIndex(GImageList imgl, GSysString def);


  }; // end-public-interface-ISysLVDataTag


}; // end-namespace-GSys
