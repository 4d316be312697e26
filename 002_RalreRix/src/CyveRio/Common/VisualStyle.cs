namespace CyveRio.Common
{
    /// <summary>
    /// Drawing style choice for the controls.
    /// </summary>
    public enum VisualStyle { IDE, Plain };


} // namespace CyveRio.Common
