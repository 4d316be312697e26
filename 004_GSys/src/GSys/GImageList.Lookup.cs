using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
    public partial class GImageList
    {
        /// <summary>
        /// The folder icon files are finally looked up in.
        /// </summary>
        public GSysString IconFolder
        {
            get { return _Files.FinalLookupFolder; }
        }

        /// <summary>
        /// Registers imgid for the image last added to the list; returns its index.
        /// </summary>
        public int AddImage(GSysString imgid)
        {
            int idx = _ImageList.Images.Count - 1;
            LockW();
            if (IndexOfKey(imgid) < 0)
                AddKeyObjPair(imgid, idx);
            UnLockW();
            return idx;
        }

        /// <summary>
        /// Index of the image registered for imgid. An unknown id is loaded first (from its icon
        /// file, else the loader's placeholder) and registered.
        /// </summary>
        public int GetImageIdx(GSysString imgid)
        {
            LockR();
            int i = IndexOfKey(imgid);
            object idx = i >= 0 ? GetByIndex(i) : null;
            UnLockR();
            if (idx != null)
                return (int)idx;
            GSysString fil = _Files.GetFile(imgid);
            return LoadIcoImage(imgid, fil ?? imgid);
        }
    }

    public partial class GIconsList
    {
        /// <summary>
        /// Icon files are looked up in the icon folder of the icon list, with the .ico extension,
        /// as GImageList does.
        /// </summary>
        private void InitInst()
        {
            _Files = new GDefaultFiles
            {
                FinalLookupFolder = Module1.GetIconList().IconFolder
            };
            _Files.AddExt(new GSysString(".ico"));
        }
    }
}
