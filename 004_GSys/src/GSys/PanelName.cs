namespace GSys
{
  /// <summary>
  ///  Structure of PanelName enumerations. 
  /// </summary>
  public enum PanelName
  {
    /// <summary>
    /// Values are explicit and leave gaps, so these numbers can be stored and compared; keep them
    /// fixed when adding panels.
    /// </summary>
    EOL = 0, 
    P1Text = 1,
    P10Text = 10, 
    P11Text = 11, 

    /// <summary>
    /// Values 14 to 20 are the state and control panels, kept apart from the text panel numbers.
    /// </summary>
    Dirty = 14, 
    ReadWrite = 15, 
    Docked = 16,  
    Collapse = 17, 
    Expand = 18,  
    AutoHide = 19,  
    ClosePanel = 20

  }; // end-enum-PanelName


}; // end-namespace-GSys
