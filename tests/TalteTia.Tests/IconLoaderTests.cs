/*
 * Starts GSys in the program's own way, then loads a bitmap and an icon through the plug-in it
 * finds.
 */
using System.Drawing;
using GSys;
using Xunit;

namespace TalteTia.Tests
{
    public class IconLoaderTests
    {
        class Sys : GSysStatic
        {
            /// <summary>
            /// Discards fatal errors instead of logging them.
            /// </summary>
            public override unsafe void LogFatalError(int cid, int fep, byte* s) { }
        }

        // GSys's start loads TalteTia.dll from its own folder and finds an icon through it.
        [Fact]
        public void GSysFindsIconThroughThePlugIn()
        {
            // The install folder is set first, and Static is assigned before InitInst runs.
            Apl.KernelStart.SetInstDir();
            var sys = new Sys();
            GSysDllStatic.Static = sys;
            sys.InitInst("Apl");
            Bitmap bmp = sys.IconLoader.LoadBitmapFromResource("SmallDelete.ico", 16, 16);
            Assert.False(sys.IconLoader.IsNilOrNotFound(bmp));
            Assert.NotNull(sys.IconLoader.LoadIconFromResource("ArrowUp"));
        }
    }
}
