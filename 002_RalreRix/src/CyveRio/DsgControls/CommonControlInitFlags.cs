namespace CyveRio.DsgControls
{
    /// <summary>
    /// Comctl initialization flags
    /// </summary>
    public enum CommonControlInitFlags
    {
        /// <summary>
        /// Flags for common control initialisation; they may be combined with bitwise OR.
        /// </summary>
        ICC_LISTVIEW_CLASSES = 0x00000001, // listview, header
        ICC_TREEVIEW_CLASSES = 0x00000002, // treeview, tooltip
        ICC_BAR_CLASSES = 0x00000004, // toolbar, statusbar, trackbar, tooltip
        ICC_TAB_CLASSES = 0x00000008, // tab, tooltip
        ICC_UPDOWN_CLASS = 0x00000010, // updown
        ICC_PROGRESS_CLASS = 0x00000020, // progress
        ICC_HOTKEY_CLASS = 0x00000040, // hotkey
        ICC_ANIMATE_CLASS = 0x00000080, // animate
        /// <summary>
        /// Covers all eight flags above it, 0x01 through 0x80.
        /// </summary>
        ICC_WIN95_CLASSES = 0x000000FF,
        ICC_DATE_CLASSES = 0x00000100, // month picker, date picker, time picker, updown
        ICC_USEREX_CLASSES = 0x00000200, // comboex
        ICC_COOL_CLASSES = 0x00000400, // rebar (coolbar) control
        ICC_INTERNET_CLASSES = 0x00000800,
        ICC_PAGESCROLLER_CLASS = 0x00001000,// page scroller
        ICC_NATIVEFNTCTL_CLASS = 0x00002000 // native font control
    }
}
