namespace CyveRio.DsgControls
{
    /// <summary>
    /// Win32 Cursor types.
    /// </summary>
    public enum CursorType : uint
    {
        /// <summary>
        /// Standard arrow.
        /// </summary>
        IDC_ARROW = 32512,//the standard arrow
        /// <summary>
        /// I-beam.
        /// </summary>
        IDC_IBEAM = 32513,//the Windows I-beam
        /// <summary>
        /// Hourglass (WAIT)
        /// </summary>
        IDC_WAIT = 32514,//the Windows hourglass
        /// <summary>
        /// Crosshair
        /// </summary>
        IDC_CROSS = 32515,//the crosshair
        /// <summary>
        /// UP arrow.
        /// </summary>
        IDC_UPARROW = 32516,//the Windows alternate (up) arrow
        /// <summary>
        /// Sizing; points north, east, south, and west
        /// </summary>
        IDC_SIZE = 32640,//Windows 95: Sizing (points north, east, south, and west)
        /// <summary>
        /// Icon
        /// </summary>
        IDC_ICON = 32641,//Windows 95: Windows icon
        /// <summary>
        /// Sizing (x left | right y)
        /// </summary>
        IDC_SIZENWSE = 32642,//Windows 95: Sizing (points northwest and southeast)
        /// <summary>
        /// Sizing (: /)
        /// </summary>
        IDC_SIZENESW = 32643,//Windows 95: Sizing (points northeast and southwest)
        /// <summary>
        /// Sizing (left - right)
        /// </summary>
        IDC_SIZEWE = 32644,//Windows 95: Sizing (points west and east)
        /// <summary>
        /// Sizing (up | down)
        /// </summary>
        IDC_SIZENS = 32645,//Windows 95: Sizing (points north and south)
        /// <summary>
        /// Sizing; points north, east, south, and west 
        /// (shouldn't be used, OS uses IDC_SIZE instead)
        /// </summary>
        IDC_SIZEALL = 32646,//Windows NT 4.0 only: Sizing (points north, east, south, and west)
        /// <summary>
        /// Not allowed symbol (circle with diagonals)
        /// </summary>
        IDC_NO = 32648,//Windows 95: Not-allowed symbol (circle with diagonal)
        /// <summary>
        /// Hand
        /// </summary>
        IDC_HAND = 32649,//Winver 4.x, and W2K/XP: Hand (IE 4.x link select, not sure how variants next to it are used though)
        /// <summary>
        /// Hourglass (WAIT + Standard arrow)
        /// </summary>
        IDC_APPSTARTING = 32650, //Windows 2000/XP: Standard arrow and small hourglass
        /// <summary>
        /// Help cursor (Standard Arrow + ?)
        /// </summary>
        IDC_HELP = 32651//Windows 2000/XP: Arrow and question mark
    }
}
