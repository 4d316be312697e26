namespace GSys
{
  /// <summary>
  ///  Interface for named objects.
  /// </summary>
  public interface IIsNamed
  {
    /// <summary>
    ///  Returns reference to readonly string.
    /// </summary>
    GSysString DsgName
      { get; set; }

    /// <summary>
    ///  Returns string value of name.
    /// </summary>
    string DsgNameS
      { get; set; }

  }; // end-public-interface-IIsNamed


}; // end-namespace-GSys
