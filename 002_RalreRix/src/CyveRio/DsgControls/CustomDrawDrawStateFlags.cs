namespace CyveRio.DsgControls
{
    /// <summary>
    /// The header control sends NM_CUSTOMDRAW notification code to the parent window with a pointer
    /// to a valid NMCUSTOMDRAW with the dwDrawStage member set to CDDS.This is set to set the context
    /// member within the corresponding NMCUSTOMDRAW object.
    /// </summary>
    public enum CustomDrawDrawStateFlags
    {
        /// <summary>
        /// Before the paint cycle begins.
        /// </summary>
        CDDS_PREPAINT = 0x00000001,
        /// <summary>
        /// After the paint cycle is complete.
        /// </summary>
        CDDS_POSTPAINT = 0x00000002,
        /// <summary>
        /// Before an item is erased.
        /// </summary>
        CDDS_PREERASE = 0x00000003,
        /// <summary>
        /// After an item has been erased.
        /// </summary>
        CDDS_POSTERASE = 0x00000004,
        /// <summary>
        /// Item-specific, can contribute to other flags.
        /// </summary>
        CDDS_ITEM = 0x00010000,
        /// <summary>
        /// Before an item is drawn.
        /// </summary>
        CDDS_ITEMPREPAINT = CDDS_ITEM | CDDS_PREPAINT,
        /// <summary>
        /// After an item has been drawn.
        /// </summary>
        CDDS_ITEMPOSTPAINT = CDDS_ITEM | CDDS_POSTPAINT,
        /// <summary>
        /// Before an item is erased.
        /// </summary>
        CDDS_ITEMPREERASE = CDDS_ITEM | CDDS_PREERASE,
        /// <summary>
        /// After an item has been erased.
        /// </summary>
        CDDS_ITEMPOSTERASE = CDDS_ITEM | CDDS_POSTERASE,
        /// <summary>
        /// Sub-item specific, can contribute to other flags.
        /// </summary>
        CDDS_SUBITEM = 0x00020000
    }

    /// <summary>
    /// Specify the background mode for TextOut function.
    /// </summary>
    public enum BackgroundMode
    {
        /// <summary>
        /// Transparent.
        /// </summary>
        TRANSPARENT = 1,
        /// <summary>
        /// Opaque
        /// </summary>
        OPAQUE = 2
    }//BackgroundMode

    /// <summary>
    /// Combo box messages.
    /// </summary>
    public enum ComboBoxMessages
    {
        /// <summary>
        /// Determines whether the list box of a combo box is dropped down.
        /// </summary>
        CB_GETDROPPEDSTATE = 0x0157,
    }
}
