using System;
using System.Drawing;

namespace GSys
{
    public partial class GSysAutoSizePicBox
    {
        /// <summary>
        /// Shows the image held in bts; false (picture unchanged) when it is no image.
        /// </summary>
        public bool PicFromByteStream(GSysByteStream bts)
        {
            if (bts == null || bts.Length == 0)
                return false;
            try
            {
                bts.Position = 0;
                _PictureBox.Image = new Bitmap(Image.FromStream(bts));
            }
            catch (ArgumentException)
            {
                return false;
            }
            UpdSize();
            return true;
        }
    }
}
