/*
 * Holds each icon twice, in the base class's list at the constructor's size and in a second 32x32
 * list, and looks icons up by id through the base class.
 */
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

namespace GSys
{
	public class GIconList : GImageList
	{
		
		private ImageList _ImageList32 ;
		public GIconList(Size sz):base(sz)
		{
			_ImageList32 = new ImageList();
			
			_ImageList32.ImageSize = new Size(32,32);
		}
		/// <summary>
		/// Index of the icon registered for id (loaded on first use).
		/// </summary>
		public int GetIconIdx(GSysString id)
		{
			return GetImageIdx(id);
		}
		public ImageList IconList16
		{
			get
			{
				return _ImageList;
			}
		}
		public ImageList IconList32
		{
			get
			{
				return _ImageList32;
			}
		}
		
		public int AddIcons(XmlElement xmle)
		{
			return _Files.Update(xmle);
		}
		
		private int LoadIconImage(GSysString imgid, string gfna)
		{
			int ind; 
			Image img;
			int w16;int h16;
			int w32;int h32;
			w16 = _ImageList.ImageSize.Width;
			h16 = _ImageList.ImageSize.Height;
			img = Module1.GetIconLoader().LoadBitmapFromResource(gfna,w16,h16);
			// The index is read before appending, so it is the new image's position; the 32x32
			// copy is appended in the same call alongside it.
			ind = _ImageList.Images.Count;
			_ImageList.Images.Add(img);
			w32 = _ImageList32.ImageSize.Width;
			h32 = _ImageList32.ImageSize.Height;
			img = Module1.GetIconLoader().LoadBitmapFromResource(gfna,w32,h32);
			_ImageList32.Images.Add(img);
			AddKeyObjPair(imgid,ind);
			
			return ind;
		}
}
}
