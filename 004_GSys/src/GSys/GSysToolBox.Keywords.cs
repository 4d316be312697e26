namespace GSys
  {
  public partial class GSysToolBox
    {
    /// <summary>
    /// Keyword list of the toolbox XML, in IdKwd order (1 = ColumnHeader).
    /// </summary>
    static void InitStatic () {
      _kwds = new GIdxString ("ColumnHeader ");
      }
    }
  }
