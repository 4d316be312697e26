namespace GSys
{
  /// <summary>
  /// Interface to put TabPage reference onto a WF object.
  /// </summary>
  public interface ITabPageRef
  {
    /// <summary>
    /// Tab page that hosts the object carrying this interface.
    /// </summary>
    GSysTabPage TabPage { get; }

  };


}; // end-namespace-GSys
