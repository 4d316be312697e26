/*
 * Thin open and save dialogs that pass an optional start directory to the GDef base dialogs and
 * keep a class-wide directory id that static methods set.
 */
using System.Windows.Forms;
using GDef;

namespace Q6
{
    public class GOpenFileDialog : GDef.GOpenFileDialog
    {
        static int _LastOpenFileDirId = 0;

        public GOpenFileDialog(GString inidir)
            : base(inidir.S)
        { }

        public GOpenFileDialog()
            : base()
        {
        }

        public static void SetLastOpenFileDirId(int id)
        {
            _LastOpenFileDirId = id;
        }
    };

    public class GSaveFileDialog : GDef.GSaveFileDialog
    {
        static int _LastSaveFileDirId = 0;

        public GSaveFileDialog(GString inidir)
            : base(inidir.S)
        {
            // Clears the inherited file name after the base constructor runs, so a save dialog
            // given a start directory opens with an empty name.
            _FileName = "";
        }

        public GSaveFileDialog()
            : base()
        {
        }

        public static void SetLastSaveFileDirId(int id)
        {
            _LastSaveFileDirId = id;
        }
    };
}
