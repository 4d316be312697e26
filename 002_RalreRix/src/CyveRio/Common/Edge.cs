using System.Windows.Forms;

namespace CyveRio.Common 
{
    /// <summary>
    /// Enumeration of the edges of a rectangle.
    /// </summary>
    public enum Edge 
    {
        /// <summary>
        /// Top border.
        /// </summary>
        Top,
        /// <summary>
        /// Left border.
        /// </summary>
        Left,
        /// <summary>
        /// Bottom border.
        /// </summary>
        Bottom,
        /// <summary>
        /// Right border.
        /// </summary>
        Right,
        /// <summary>
        /// No border.
        /// </summary>
        None,
    } //Edge

}
