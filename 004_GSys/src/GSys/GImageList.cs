/*
 * Pairs a WinForms ImageList of fixed image size with id lookups. Images come from bitmaps, from
 * icon resources, or from an XML list of files that a default-files helper resolves against an
 * icon folder. Each image is appended to the ImageList before AddImage(imgid) records its id.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
    public partial class GImageList : GLockedSortedList
    {
        protected GDefaultFiles _Files;

        protected ImageList _ImageList;

        public ImageList List
        {
            get
            {
                return _ImageList;
            }
        }

        public GImageList(Size sz)
        {
            GSysString folder = Module1.GetEnv().QuindosInstDir();
            // The final lookup folder is an Icons subfolder under the installation directory, and
            // only the .ico extension is registered below.
            folder.Concat("Quindos7\\Icons\\");
            _Files = new GDefaultFiles
            {
                FinalLookupFolder = folder
            };
            _Files.AddExt(new GSysString(".ico"));
            _ImageList = new ImageList
            {
                ImageSize = sz
            };
        }

        public int AddImages(XmlElement xmle)
        {
            return _Files.Update(xmle);
        }

        public int AddImage(GSysString imgid, Bitmap bmp)
        {
            _ImageList.Images.Add(bmp);
            return AddImage(imgid);
        }

        public Image GetImage(GSysString imgid)
        {
            int imageIdx = GetImageIdx(imgid);
            Image result = null;
            if (imageIdx >= 0)
            {
                // A negative index returns null.
                result = _ImageList.Images[imageIdx];
            }
            return result;
        }

        private int LoadIcoImage(GSysString imgid, GSysString gfna)
        {
            // The bitmap is loaded at the list's own image size.
            Bitmap image = Module1.GetIconLoader().LoadBitmapFromResource(gfna.Value, _ImageList.ImageSize.Width, _ImageList.ImageSize.Height);
            _ImageList.Images.Add(image);
            return AddImage(imgid);
        }
    }
}
