using System;
using System.Runtime.InteropServices;

namespace GSys
{
  /// <summary>
  ///  Interface that supports locating/sorting a unique key.
  /// </summary>
  public interface IUniqueKey : IMarkable
  {
    /// <summary>
    ///  Returns uniquekeyObject, usually of string or timestamp type.
    /// </summary>
    Object UniqueKey
      { get; }

    /// <summary>
    ///  Returns true if key is same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool HasSameKey(IUniqueKey obj);

  }; // end-public-interface-IUniqueKey


}; // end-namespace-GSys
