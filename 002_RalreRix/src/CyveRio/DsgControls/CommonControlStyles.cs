namespace CyveRio.DsgControls
{
    /// <summary>
    /// Styles for all common controls.
    /// </summary>
    public enum CommonControlStyles
    {
        /// <summary>
        /// Positions the control at the top of the parent window's client area,
        /// and sets the width to be the same as the parent window's width.
        /// </summary>
        CCS_TOP=1,
        /// <summary>
        /// Positions the control at the current vertical position,
        /// and sets the width to be the same as the parent window's width.
        /// </summary>
        CCS_NOMOVEY=2,
        /// <summary>
        /// Positions the control at the bottom of the parent window's client area,
        /// and sets the width to be the same as the parent window's width.
        /// </summary>
        CCS_BOTTOM=3,
        /// <summary>
        /// Prevents a control from automatically sizing itself.
        /// The control ignores requests to resize itself that occur during
        /// creation and as a result of sending a TB_AUTOSIZE message.
        /// </summary>
        CCS_NORESIZE = 4,
        /// <summary>
        /// A control will not adjust to fit size of its parent window
        /// </summary>
        CCS_NOPARENTALIGN = 8,
        /// <summary>
        /// This style indicates that a control can be resized horizontally.
        /// </summary>
        CCS_ADJUSTABLE = 32,
        /// <summary>
        /// Prevents a two-pixel highlight from being drawn at the top of the control.
        /// </summary>
        CCS_NODIVIDER = 64,
        /// <summary>
        /// Creates a vertically docked control.  
        /// A vertically docked control is sized and moved in the vertical
        /// dimension when its height is changed. It remains at a fixed
        /// position and does not change its width when it receives a WM_SIZE message.
        /// A vertically docked control can be moved horizontally by
        /// using a method such as the SetWindowPos function.
        /// </summary>
        CCS_VERT = 128,
        /// <summary>
        /// CCS_TOP | CCS_VERT
        /// </summary>
        CCS_LEFT = CCS_TOP | CCS_VERT,
        /// <summary>
        /// CCS_BOTTOM | CCS_VERT
        /// </summary>
        CCS_RIGHT = CCS_BOTTOM | CCS_VERT,
        /// <summary>
        /// CCS_NOMOVEY | CCS_VERT
        /// </summary>
        CCS_NOMOVEX = CCS_NOMOVEY | CCS_VERT
    }
}
