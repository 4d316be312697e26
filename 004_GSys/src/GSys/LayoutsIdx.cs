namespace GSys
{
    /// <summary>Number (1-based) of a standard main-window layout, as the layout store counts them.</summary>
    public enum LayoutsIdx { }
}
