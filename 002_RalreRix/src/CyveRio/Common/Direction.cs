namespace CyveRio.Common
{
    /// <summary>
    /// Directions.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Vertically.
        /// </summary>
        Vertical,
        /// <summary>
        /// Horizontally.
        /// </summary>
        Horizontal
    }

} // namespace CyveRio.Common
