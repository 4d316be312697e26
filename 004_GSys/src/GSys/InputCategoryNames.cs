namespace GSys
{
  /// <summary>
  ///  IDs of inputFormatted objects.
  /// </summary>
  public enum InputCategoryNames
  {
    /// <summary>
    /// Members carry no explicit values, so order fixes their numbers; insert new categories at the
    /// end only.
    /// </summary>
    ICNIdBool, 
    ICNIdNumber,
    ICNIdValue, 
    ICNIdAngle,
    ICNIdString,
    ICNIdObjectName,
    ICNIdDate,
    ICNIdTime,
    ICNIdTimeStamp

  };


}; // end-namespace-GSys
