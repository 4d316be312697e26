namespace GSys
{
  public unsafe partial class GLanString
  {
    /// <summary>
    /// The active language (the same as ActiveLanId).
    /// </summary>
    public static LanguageId LanId {
      get { return _ActiveLanId; }
    }
  }
}
