/*
 * Declares loading and saving of named strings and images in a database, plus the read-only
 * ActiveLanIdS.
 */
using System.Drawing;

namespace Drareno.Services
{
    public interface IDBsMgr
    {
        string LoadSysStringFromDBs(string name);
        void SaveSysStringToDBs(string name, string str);
        System.Drawing.Image LoadImgFromDBs(string name);
        void SaveImgToDBs(string name, System.Drawing.Image img);
        string ActiveLanIdS { get; }
    }
}
