/*
 * Treats a path as a file only when its extension is .XML, compared case-insensitively; any path
 * that FileInfo rejects yields false.
 */
using System;
using GSys;
using System.IO;
using System.Windows.Forms;

namespace Q6
{
    public class GDBsMgr : GSys.GDBsMgr
    {
        public GDBsMgr() { }

        public new bool IsFile(GSysString path)
        {
            try
            {
                FileInfo fi = new FileInfo(path.S);

                return String.Compare(".XML", fi.Extension, true) == 0;
            }
            catch { return false; }
        }
    }
}
