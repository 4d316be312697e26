/*
 * Loads and caches the UI resources of this layer: cursors, bitmaps and icons, tree-view image
 * indices, image lists and pictures. Most are kept in sorted lists keyed by their id and are
 * resolved on first request, often through a GDefaultFiles table of lookup folders and extensions.
 * GIconLoader first asks an optional IIconLoader plugin found beside the library, then tries
 * files, and finally falls back to a drawn not-found image. GTreeViewImageList stores triples of
 * indices into the 16-pixel image list, so that list must exist before the tree-view list is
 * built. GuiHost carries the main window used for focus control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.IO;
using System.Reflection;
using System.Xml;


namespace GSys
{
   //  C U R S O R S
   [System.Reflection.DefaultMember("Item")]
   public class GCursors : System.Collections.SortedList
   {
      /// <summary>
      /// Resolves cursor ids to .cur files, first in the installation's cursor folder and then in
      /// the final system folder.
      /// </summary>
      private GDefaultFiles _Files;
      private System.Windows.Forms.Cursor _NwSe;
      private System.Windows.Forms.Cursor _NeSw;
      private System.Windows.Forms.Cursor _NoSo;
      private System.Windows.Forms.Cursor _WeEa;
      private System.Windows.Forms.Cursor _All;

      public GCursors()
      {
         GSysString tmp;
         // add look up folders
         _Files = new GDefaultFiles();
         tmp = Module1.GetEnv().QuindosInstDir();
         tmp.Concat("Quindos7\\Cursors\\");
         _Files.AddLookupFolder(tmp);
         _Files.FinalLookupFolder = new GSysString("%WINROOT%\\Cursors\\");
         // file extensions:
         _Files.AddExt(new GSysString(".cur"));
         // load default cursors
         _All = System.Windows.Forms.Cursors.SizeAll;
         // The five resize cursors are the stock Windows Forms ones; they are never loaded from
         // files or stored in the sorted list.
         _NeSw = System.Windows.Forms.Cursors.SizeNESW;
         _NwSe = System.Windows.Forms.Cursors.SizeNWSE;
         _NoSo = System.Windows.Forms.Cursors.SizeNS;
         _WeEa = System.Windows.Forms.Cursors.SizeWE;
      }

      /// <summary>
      /// Extends the id-to-file table from XML; cursors that are already cached keep their loaded
      /// object.
      /// </summary>
      public void  AddCursors(XmlElement xmle)
      {
         _Files.Update(xmle);
      }

      /// <summary>
      /// This is a pure lookup. It returns only cursors already loaded by GetCursor, and null
      /// otherwise, without touching the file system.
      /// </summary>
      public System.Windows.Forms.Cursor 
         GetCursorOrNil(GSysString csrid)
      {
         System.Windows.Forms.Cursor csr = null;
         int i;
         //  index in list
         i = IndexOfKey(csrid);
         if (i >= 0)
            csr = GetByIndex(i) as Cursor;
         return csr;
      }

      /// <summary>
      /// Loads a cursor on first request: if the id is not yet a key, its file is looked up and,
      /// when found, loaded and cached under the id. An id with no file returns null and is
      /// searched again on every later call.
      /// </summary>
      public System.Windows.Forms.Cursor 
         GetCursor(GSysString csrid)
      {
         System.Windows.Forms.Cursor csr = null;
         int i;
         GSysString fil;

         //  seems to be that one is not in list (yet)
         if (IndexOfKey(csrid) < 0)
         {  // search for a file with this name
            fil = _Files.GetFile(csrid);
            if (fil != null)
            {  //  load it and add to list
               System.Windows.Forms.Cursor csr2;
               // The Cursor constructor reads the file immediately, so a file that exists but is
               // not a valid cursor throws here.
               csr2 = new Cursor(fil.Value);
               Add(csrid, csr2);
            }
         }
         // index in list
         i = IndexOfKey(csrid);
         if (i >= 0)
            csr = this.GetByIndex(i) as Cursor;
         return csr;
      }
   
      public System.Windows.Forms.Cursor NwSe
      {
         get 
         {
            return _NwSe;
         }
      }

      public System.Windows.Forms.Cursor NeSw
      {
         get 
         {
            return _NeSw;
         }
      }

      public System.Windows.Forms.Cursor NoSo
      {
         get 
         {
            return _NoSo;
         }
      }

      public System.Windows.Forms.Cursor WeEa
      {
         get 
         {
            return _WeEa;
         }
      }

      public System.Windows.Forms.Cursor All
      {
         get 
         {
            return _All;
         }
      }
   }
   //...............................

   /// <summary>
   /// Zentrale Stelle zum Laden von Bildern und Icons aus Files oder Ressourcen.
   /// </summary>
   public class GIconLoader
   {
      /// <summary>
      /// Optional plugin that gets the first chance at every request; it stays null when no
      /// suitable type was found.
      /// </summary>
      private IIconLoader _IconLoader;
      /// <summary>
      /// Shared 16x16 placeholder returned for missing bitmaps; callers detect it by reference
      /// through IsNilOrNotFound.
      /// </summary>
      private Bitmap _NotFoundImg;

      /// <summary>
      /// Icons folder under the installation directory, put in front of names that do not exist as
      /// given.
      /// </summary>
      private GSysString _final;

      public GIconLoader()
      {
         InitInst();
      }

      public Bitmap NotFoundImage 
      {
         get { return _NotFoundImg; }
      }

      /// <summary>
      /// Tries the plugin first, then the name as a path, then the name inside the icons folder. A
      /// file is loaded as an icon of cx by cy and converted to a bitmap. This never returns null,
      /// because every failure yields NotFoundImage.
      /// </summary>
      public Bitmap LoadBitmapFromResource(string name, int cx, int cy)
      {
         Bitmap img = null;

         if (_IconLoader != null)
            img = _IconLoader.LoadBitmapFromResource(name, cx, cy);
         if (img == null)
         {
            // Example: "Open.ico" missing relative to the working directory becomes the icons
            // folder path followed by "Open.ico".
            if (!File.Exists(name))
               name = _final.Value + name;

            if (File.Exists(name))
            {
               unsafe
               {
                  const int LR_DEFAULTCOLOR = 0x00000000;
                  const int LR_LOADFROMFILE = 0x00000010;
                  void* hImage = null;
                  // LoadImageW needs a NUL-terminated UTF-16 string in unmanaged memory; that
                  // memory is released after the load.
                  IntPtr tmp = Marshal.StringToHGlobalUni(name);
                  char* fname = (char*)tmp.ToPointer();

                  hImage = Module1.LoadImageW(
                     (HINSTANCE__*)null,
                     fname,
                     1, // IMAGE_ICON     
                     cx,
                     cy,
                     LR_LOADFROMFILE | LR_DEFAULTCOLOR);
                  if (hImage != null)
                  {
                     IntPtr hIcon = new IntPtr(hImage);
                     img = Bitmap.FromHicon(hIcon);
                     Module1.DeleteObject(hImage);
                  }
                  Marshal.FreeHGlobal(tmp);
               }
            }
            if (img == null)
               img = _NotFoundImg;
         }
         return img;  
      }

      /// <summary>
      /// Unlike the bitmap path, there is no icons-folder prefix and no placeholder. It returns
      /// null when neither the plugin nor a file at name yields an icon, and a file that cannot be
      /// read as an icon is silently ignored.
      /// </summary>
      public Icon LoadIconFromResource(string name)
      {
         Icon icon = null;
         if (_IconLoader != null)
            icon = _IconLoader.LoadIconFromResource(name);

         if (icon == null && File.Exists(name))
         {
            try
            {
               icon = new Icon(name);
            }
            catch (Exception /*e*/)
            {
               /* ignored */
            }
         }
         return icon;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool IsNilOrNotFound(Bitmap bmp)
      {
         byte r;
         // The comparison is by reference, so only the shared placeholder instance counts, not a
         // bitmap that merely looks the same.
         if (bmp == null || (object)bmp == (object)_NotFoundImg)
            r = 1;
         else
            r = 0;
         return r!=0;
      }

      //  private/protected

      void InitInst()
      {
         string fil;
         Bitmap bmp;
         Graphics gr;
         System.Collections.IEnumerator iter;
         Assembly lib;
         Type dll;
         Type t;
         ConstructorInfo cons;

         lib = null;
         iter = null;
         t = null;
         cons = null;

         _IconLoader = null;
         _final = Module1.GetEnv().QuindosInstDir();
         // Concat appends in place, so _final becomes the installation folder followed by the
         // icons subfolder.
         _final.Concat("Quindos7\\Icons\\");
         
         // The placeholder is a white 16x16 square with a black border and a red cross.
         bmp = new Bitmap(16,16);
         _NotFoundImg = bmp;
         gr = Graphics.FromImage(bmp);
         gr.FillRectangle(Brushes.White, 0, 0, 15, 15);
         gr.DrawRectangle(Pens.Black, 0, 0, 15, 15);
         gr.DrawLine(Pens.Red, 1, 1, 14, 14);
         gr.DrawLine(Pens.Red, 1, 14, 14, 1);
         gr.Dispose();

         dll = typeof(IIconLoader);
         // The plugin assembly is looked for in the same folder as the assembly that defines
         // IIconLoader.
         fil = Path.GetDirectoryName(dll.Assembly.Location)
            + Path.DirectorySeparatorChar + "TalteTia.dll";

         // If the file is missing, or on any load or reflection error, the plugin stays null and
         // every request goes to the file fallbacks.
         if (File.Exists(fil))
         {
            try
            {
               lib = Assembly.LoadFrom(fil);
               if (lib != null)
               {
                  iter = lib.GetTypes().GetEnumerator();
                  // The loop stops at the first concrete type implementing IIconLoader that has a
                  // public parameterless constructor; an instance of that type becomes the plugin.
                  while (_IconLoader == null && iter.MoveNext())
                  {
                     t = iter.Current as Type;
                     if (!t.IsAbstract && dll.IsAssignableFrom(t))
                     {
                        cons = t.GetConstructor(Type.EmptyTypes);
                        if (cons != null && cons.IsPublic)
                           _IconLoader = cons.Invoke(Type.EmptyTypes) as IIconLoader;
                     }
                  }
               }
            }
            catch (Exception /* e */)
            { /* IGNORED */}
         }
      }
   }

   //  belongs to CTreeViewCtrlWr ... but anyway, here it is

   public class GTreeViewImageList : GLockedSortedList
   {
      /// <summary>
      /// Seeds the two fallback keys: ".Dir" for folders and ".Fil" for files without an entry of
      /// their own. Each key maps to three List16 indices (normal, extended, searched), so
      /// Module1.GetImageLists().List16 must already be set when this runs.
      /// </summary>
      public GTreeViewImageList()
      {
         {
            GSysString a;      // attr:
            GSysString b;      //  txad
            GSysString c;      //  txxd
            GSysString d;      //  txsd
            GSysString e;      // image:
            GSysString f;      //  txn
            GSysString g;      //  txx
            GSysString h;      //  txs
            // predefined in list: .Dir == !EmptyName!   .Ext == .Fil
            a = new GSysString(".Dir"); // dir 16-icon colored folder
            h = new GSysString("I001");
            g = new GSysString("I002");
            f = new GSysString("I001");
            // Arguments are key, normal, extended and searched, so the folder's extended state
            // gets a different image from its other two states.
            AddTreeViewImage(a,f,g,h);
            // file:
            d = new GSysString(".Fil");
            c = new GSysString("I209"); // txt.doc as generic file icon
            b = new GSysString("I209");
            a = new GSysString("I209");
            AddTreeViewImage(d,c,b,a);
         }
      }
      // name of identification in list 
      // normal status, extended status, searched status idx's
      [return: MarshalAs(UnmanagedType.U1)]
      public bool GetImgIndices(GSysString imglnam, [MarshalAs(UnmanagedType.U1)] bool create, int[] indices)
      {
         int i;
         uint j;
         int[] pic;

         // lock me ...
         LockR();
         // The whole check-then-add runs between LockR and UnLockR, so lookup and insertion happen
         // as one locked step.
         i = IndexOfKey(imglnam);
         if (i < 0 && create)
         {  // if not there, create it, uses idx of GImageList16
            pic = new int[3];
            pic[0] = Module1.GetImageLists().List16.GetImageIdx(imglnam);
            pic[1] = pic[0];
            pic[2] = pic[0];
            AddKeyObjPair(imglnam, pic);
            i = IndexOfKey(imglnam);
         }
         if (i >= 0)
         {
            pic = GetByIndex(i) as int[];
            for (j = 0; j < 3; j ++)
               indices[j] = pic[j];
         }
         // unlock me ...
         UnLockR();
         return i >= 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool AddTreeViewImages(XmlElement inxmle)
      {
         return false;
      }

      /// <summary>
      /// Adds the key only if it is absent and returns true only in that case; an existing entry is
      /// never overwritten, so false just means the key was already there.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public bool AddTreeViewImage(GSysString tnam,GSysString inam, GSysString xnam, GSysString snam)
      {
         int i;
         int[] pic;

         LockR();
         i = IndexOfKey(tnam);
         if (i < 0)
         {
            pic = new int[3];
            pic[0] = Module1.GetImageLists().List16.GetImageIdx(inam);
            pic[1] = Module1.GetImageLists().List16.GetImageIdx(xnam);
            pic[2] = Module1.GetImageLists().List16.GetImageIdx(snam);
            AddKeyObjPair(tnam, pic);
         }
         UnLockR();
         return i<0;
      }
      
   }

   public partial class GImageLists : GLockedSortedList
   {
      //  list keeps not track of object life time !

      static GXmlEnumProps _Props;
      /// <summary>
      /// Created only by InitTvList; GetTVImgIndices and GetTVFileImgIndices need it to be set.
      /// </summary>
      GTreeViewImageList _TVList;
      GImageList _List16;
      GImageList _List32;

      enum IdAttr
      {
         AIdName = 0,
         AIdW = 1,
         AIdH = 2
      };

      static GImageLists()
      {
         _Props = new GXmlEnumProps();
         _Props.Attrs = Enum.GetNames(typeof(IdAttr));
      }

      public GImageLists()
      {
      }

      public GImageList List16
      {
         get { return _List16;}
         set { _List16 = value;}
      }

      public GImageList List32
      {
         get { return _List32;}
         set { _List32 = value;}
      }

      /// <summary>
      /// Must run after List16 has been assigned, because the seeded entries take their indices
      /// from it.
      /// </summary>
      public void InitTvList()
      {
         _TVList = new GTreeViewImageList();
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool GetTVImgIndices(GSysString ina, [MarshalAs(UnmanagedType.U1)] bool cre, int[] indices)
      {
         return _TVList.GetImgIndices(ina, cre, indices);
      }

      /// <summary>
      /// Looks up the file's extension in upper case, e.g. C:\a\Report.txt gives ".TXT". If the
      /// extension is unknown and GetFileTypeIcon returns a positive value, an entry for the
      /// extension is added and read back, using the image name ".TXTIcon" for all three states.
      /// Otherwise the ".Fil" indices are copied, but false is still returned, so callers can tell
      /// a generic image from a specific one.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public bool GetTVFileImgIndices(string filnam, int[] indices)
      {
         bool r;
         GSysString ext;
         // get specific image for the file
         ext = new GSysString(new FileInfo(filnam).Extension);
         // no case sensitive
         ext.MakeUpper();
         // get indices just for this type of file
         r = _TVList.GetImgIndices(ext, false, indices);
         if (!r)
         { // if sett ext, take registered f-t icon
            r = GetFileTypeIcon(filnam) > 0;
            if (r)
            {  //  derive names for generic images from icon for extension
               GSysString x,s;
               GSysString n = new GSysString(ext);
               n.Concat("Icon");
               s = new GSysString(ext); 
               s.Concat("Icon");
               x = new GSysString(ext); 
               x.Concat("Icon");
               // and add it to tree view's image repository
               _TVList.AddTreeViewImage(ext, n, x, s);
               r = _TVList.GetImgIndices(ext, false, indices);
            }
            // otherwise take generic file image
            if (!r)
               _TVList.GetImgIndices(new GSysString(".Fil"), false, indices);
         }
         return r;
      }

      /// <summary>
      /// Takes the list name from the element's ImageList attribute.
      /// </summary>
      public GImageList GetImageList(GXmlElement xml)
      {
         GSysString imglnam;
         imglnam = xml.GetSAttr("ImageList");
         return GetImageList(imglnam);
      }

      /// <summary>
      /// Returns null when no list of that name has been added.
      /// </summary>
      public GImageList GetImageList(GSysString imglnam)
      {
         GImageList lis = null;
         int i;
         // prevents simultanoues read-write-actions ...
         LockR();
         i = IndexOfKey(imglnam);
         if (i >= 0)
            lis = GetByIndex(i) as GImageList;
         UnLockR();
         return lis;
      }

      /// <summary>
      /// Lists added without a size hold 16x16 images.
      /// </summary>
      public GImageList AddImageList(GSysString imglnam)
      {
         return AddImageList(imglnam, new Size(16,16));
      }

      public GImageList AddImageList(GSysString imglnam, Size sz)
      {
         GImageList lis = new GImageList(sz);
         LockAndAddKeyObjPair(imglnam, lis);
         return lis;
      }

      static void InitStatic()
      {
         _Props = new GXmlEnumProps();
         _Props.Attrs = Enum.GetNames(typeof(IdAttr));
      }
   }

   /// <summary>
   /// der Container für Handles von Windows eigenen Icons.
   /// und alle Dateien mit Ikonen.
   /// </summary>
   public partial class GIconsList : GLockedSortedList
   {  // keys are Sys-Icon-msg-ID's and corres. handles
      //  managed by GDefault-Files
      protected GDefaultFiles _Files;
      /// <summary>
      /// Fallback for ids that neither the loader nor the files resolve; it starts as the system
      /// application icon.
      /// </summary>
      static private Icon zfo = SystemIcons.Application;

      public GIconsList()
      {
         InitInst();
      }

      static public Icon DefaultIcon
      {
         get { return zfo; }
         set { zfo = value; }
      }

      /// <summary>
      /// Loads an icon on first request and caches the result under icoid, even when that result is
      /// the fallback. Changing DefaultIcon later therefore does not affect ids that are already
      /// cached.
      /// </summary>
      public Icon GetIcon(GSysString icoid)
      {
         Icon icon = null;
         int i;
         // prevents simultanoues read-write-actions ...
         LockR();

         i = IndexOfKey(icoid);
         if (i < 0)
         {  // create and add it to the list
            icon = LoadIconA(icoid);   // s.u.
            AddKeyObjPair(icoid, icon);
            i = IndexOfKey(icoid);
         }
         if (i >= 0)
            icon = GetByIndex(i) as Icon;
         // End Protection
         UnLockR();
         return icon;
      }

      /// <summary>
      /// Tries the id itself through the icon loader (plugin, then path), then the file
      /// GDefaultFiles maps to the id. If both fail, it returns DefaultIcon.
      /// </summary>
      public Icon LoadIconA(GSysString imgid)
      {
         Icon icon;

         icon = Module1.GetIconLoader().LoadIconFromResource(imgid.Value);
         if (icon == null)
         {
            GSysString fil = _Files.GetFile(imgid);
            if (fil != null)
               // load image from file
               icon = Module1.GetIconLoader().LoadIconFromResource(fil.Value);
            if (icon == null)
            // load from static inst instead, emergency case ...
               icon = zfo;
         }  
         return icon;
      }
   }

   public partial class GPictureList : GLockedSortedList
   {
      GDefaultFiles _Files;

      public GPictureList()
      {
         InitInst();
      }

      public void  AddPictures(XmlElement xmle)
      {
         _Files.Update(xmle);
      }

      /// <summary>
      /// On a cache miss, the picture is loaded via LoadPicture from the file found for ina and
      /// then read back from the list.
      /// </summary>
      public Image GetPicture(GSysString ina)
      {
         int i; 
         bool retr;
         Image pic;

         // lock me
         LockR();

         i = IndexOfKey(ina);
         retr = i >= 0;
         if (!retr)
         {
            GSysString fna = _Files.GetFile(ina);
            LoadPicture(ina, fna);
            i = IndexOfKey(ina);
         }
         pic = GetByIndex(i) as Image;
         // try _Default if available, if pic was found with retr !
         if (retr && pic.Equals(Module1.GetIconLoader().NotFoundImage))
         { 
            // A cached placeholder is dropped and loaded again, so a file made available later,
            // for example through AddPictures, can replace it. Pictures loaded in this same call
            // skip this check.
            RemoveAt(i);
            GSysString fna = _Files.GetFile(ina);
            LoadPicture(ina, fna);
            i = IndexOfKey(ina);
            pic = GetByIndex(i) as Image;
         }
         // unlock me
         UnLockR();
         return pic;
      }

      public Image GetPicture(GXmlElement xml)
      {
         GSysString pic;
         pic = xml.GetSAttr("Picture");
         return GetPicture(pic);
      }

      /// <summary>
      /// Wraps the native string's byte pointer in a GSysString and forwards it; the pointer must
      /// stay valid during the call.
      /// </summary>
      public unsafe Image GetPictureOrNil(KString *ina)
      {
         byte *t;
         t = ina->p;
         return GetPictureOrNil(new GSysString(t));
      }

      /// <summary>
      /// An empty name returns null without touching the cache or the files.
      /// </summary>
      public Image GetPictureOrNil(GSysString ina)
      {
         Image pic = null;
         if (ina.Len() > 0)
            pic = GetPicture(ina);
         return pic;
      }

      public unsafe void AddPicture(KString *ina, KString *fna)
      {
         byte *i, f;

         i = (byte*)ina->p;
         f = (byte*)fna->p;

         AddPicture(new GSysString(i), new GSysString(f));
      }

      /// <summary>
      /// Registers a name-to-file mapping only while the name is not cached, so a picture that is
      /// already loaded is not replaced through this call.
      /// </summary>
      public void AddPicture(GSysString ina, GSysString fna)
      {
         // lock me
         LockR();
         if (IndexOfKey(ina) < 0)
         {
            _Files.Add(ina,fna);
         }
         // unlock me
         UnLockR();
      }

      //private

      void InitInst()
      {
         GSysString x;
         _Files = new GDefaultFiles();
         // file extensions:
         _Files.AddExt(new GSysString(".gif"));
         _Files.AddExt(new GSysString(".bmp"));
         _Files.AddExt(new GSysString(".tiff"));
         _Files.AddExt(new GSysString(".ico"));
         x = Module1.GetEnv().QuindosInstDir();
         x.Concat("Quindos7\\Logos\\");
         // The logos folder under the installation directory is set as the final lookup folder; no
         // other folder is added here.
         _Files.FinalLookupFolder = x;
      }
   }

   /// <summary>
   /// Holds the application's main window, while subclasses supply the window that should receive
   /// focus.
   /// </summary>
   public abstract class GuiHost
   {
      private GSysMainWindow _MainUIForm;

      public abstract System.Windows.Forms.IWin32Window Win32FocusWnd(); 

      public GuiHost()
      {
         _MainUIForm = null;
      }

      public GSysMainWindow MainUIForm
      {
         set { _MainUIForm = value; }
         get { return _MainUIForm; }
      }
      /// <summary>
      /// The flag is inverted: KeepFocus(true) clears ReleaseFocus. MainUIForm must be set first,
      /// otherwise the assignment throws NullReferenceException.
      /// </summary>
      public void KeepFocus([MarshalAs(UnmanagedType.U1)] bool y)
      {
         byte a;
         a = (byte)(y ? 0 : 1);
         _MainUIForm.ReleaseFocus = a != 0;
      }
   }
}
