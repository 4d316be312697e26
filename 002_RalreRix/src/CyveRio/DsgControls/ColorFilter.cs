namespace CyveRio.DsgControls
{
        // Summary:
        //     Defines the colors that are displayed by the System.Windows.Forms.ColorDialog.
        public enum ColorFilter
        {
            // Summary:
            //     All standard Web colors as defined in the System.Drawing.SystemColors class.
            System = 0,
            //
            // Summary:
            //     All Web-safe colors.
            Web = 1,
            //
            // Summary:
            //     Includes the 48 colors in the standard Windows 256-color palette, the 15
            //     other colors defined as part of the HTML 3.2 standard, and the custom colors.
            All = 2,
            //
            // Summary:
            //     Only the user's custom colors.
            Custom = 3,
        }
}
