namespace GSys
{
  /// <summary>
  /// Structure of show in where enumerations.
  /// </summary>
  public enum ShowInWhat
  {
    /// <summary>
    /// Ordinals are implicit; adding a target other than at the end renumbers the later ones.
    /// </summary>
    SIWIdPopupList, 
    SIWIdListBox,
    SIWIdComboBox
  }; // end-enum-ShowInWhat


}; // end-namespace-GSys
