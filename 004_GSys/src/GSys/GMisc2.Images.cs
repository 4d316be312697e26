using System.Drawing;
using System.IO;

namespace GSys
{
   public partial class GImageLists
   {
      /// <summary>
      /// The system's icon for the type of file filnam. No icon of the file type is available
      /// here, so 0 is returned and the lists' own images are used.
      /// </summary>
      private int GetFileTypeIcon(string filnam)
      {
         return 0;
      }
   }

   public partial class GPictureList
   {
      /// <summary>
      /// Loads picture ina from file fna and keeps it under ina; a missing or unreadable file keeps
      /// the loader's NotFoundImage instead.
      /// </summary>
      private void LoadPicture(GSysString ina, GSysString fna)
      {
         Image pic = null;
         if (fna != null && File.Exists(fna.Value))
         {
            try
            {
               using (Image img = Image.FromFile(fna.Value))
                  pic = new Bitmap(img);
            }
            catch (System.OutOfMemoryException)
            {
               pic = null;
            }
         }
         if (pic == null)
            pic = Module1.GetIconLoader().NotFoundImage;
         AddKeyObjPair(ina, pic);
      }
   }
}
