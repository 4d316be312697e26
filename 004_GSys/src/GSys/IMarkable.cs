using System.Runtime.InteropServices;


namespace GSys
{
  /// <summary>
  ///  Generic MarkInfo bit-field.
  /// </summary>
  public interface IMarkable
  {
    /// <summary>
    ///  Gets/Sets marked bit
    /// </summary>
    bool Marked 
      { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

  }; // end-public-interface-IMarkable


}; // end-namespace-GSys
