using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;

namespace GCad
{
    /// <summary>
    /// Double-buffers a tree view. Default painting and DoPaint both draw into an off-screen
    /// bitmap, which is then copied to the screen in one step.
    /// </summary>
    class OcTreeViewPainter: IDisposable
    {
      // treeview to paint
      IPaintableTreeView _treeView;

      // to-be clientrect
      Bitmap _bitmap;

      // graphics associated with bitmap
      Graphics _graphics;

      // constructor
      public OcTreeViewPainter(IPaintableTreeView treeView)
      {
      _treeView = treeView;
      _bitmap = null;
      _graphics = null;
      }

      // Disposes the resources maintained by the object
      private void ReleaseResources()
      {
      if (_graphics != null)
      _graphics.Dispose();
      _graphics = null;
      if (_bitmap != null)
      _bitmap.Dispose();
      _bitmap = null;
      }

      // Resizes the internal memory device context used for
      // double-buffering.
      public void Resize()
      {
          Bitmap bitmap;
      // Get the size of the view.
      Size _size = _treeView.MSize;
      // Reallocates only when the size changed; a zero width or height leaves the current bitmap
      // and graphics as they are.
      if((_bitmap == null) || ((_bitmap.Width != _size.Width) || (_bitmap.Height != _size.Height)))
      {
      // The bitmap is the wrong size, so we need to reallocate a
      // new one the correct size.
      if((_size.Width != 0) && (_size.Height != 0))
      {
          // The graphics is disposed before the bitmap it was created from.
          Graphics graphics = _graphics;
      if (graphics != null)
      graphics.Dispose();
      _graphics = null;
          Bitmap oldBitmap = _bitmap;
      if (oldBitmap != null)
      oldBitmap.Dispose();
      _bitmap = null;
      bitmap = new Bitmap(_size.Width, _size.Height);
      _bitmap = bitmap;
      // We create a graphics object from the new bitmap.
      _graphics = Graphics.FromImage((Image)bitmap);
      }
      }
      }

      public virtual unsafe bool WndProc(ref Message message)
      {
      switch (message.Msg)
      {
      case 0xf:
      // If the device context is NULL, recreate the bitmap, and
      // get a reference to its new DC.
      if(_graphics == null)
      Resize();
      // Still null means the view has no area yet, so returning false leaves WM_PAINT to default
      // handling.
      if(_graphics == null)
      break;
      // This is the WM_PAINT message. If there is an update
      // rectangle, we are in business.
      RECT _updateRect = new RECT();
      // A zero result means nothing needs repainting, so no BeginPaint/EndPaint pair is started.
      if(  GetUpdateRect(message.HWnd,_updateRect,false)==0)
      break;
      PAINTSTRUCT _paintStruct = new PAINTSTRUCT();
      Graphics _screen = Graphics.FromHdc(
      (IntPtr)BeginPaint(message.HWnd,_paintStruct));
      // First, we default-draw into the offscreen bitmap.
      IntPtr hdc = _graphics.GetHdc();
      // WM_PRINTCLIENT makes the tree view's default procedure render its client area into the
      // off-screen DC.
      Message _dpmessage = Message.Create(_treeView.Handle,
      0x318 /* WM_PRINTCLIENT */,hdc,IntPtr.Zero);
      _treeView.DoDefWndProc(ref _dpmessage);
      // The HDC must be released before DoPaint draws through _graphics, because GDI+ rejects
      // drawing calls while it is held.
      _graphics.ReleaseHdc(hdc);
      // Then, we call the OnPaint delegate to give anyone else
      // that needs to paint into the window a chance.
      Rectangle _invalidRect = Rectangle.FromLTRB(_updateRect.left,
      _updateRect.top,_updateRect.right,_updateRect.bottom);
      // DoPaint gets only the update rectangle, but the whole bitmap is copied afterwards; the
      // BeginPaint DC clips that copy to the update region.
      _treeView.DoPaint(new PaintEventArgs(_graphics,_invalidRect));
      // Finally, we blt the offscreen bitmap to the view with
      // GDI+.
      _screen.DrawImage(_bitmap,0,0);
      // Clean up our mess.
      _screen.Dispose();
      EndPaint(message.HWnd,_paintStruct);
      return true;
      case 0x14:
      // We should always claim to have erased the background when
      // painting because this will prevent the winforms default
      // code from wasting time clearing the rectangle we are
      // going to blt anyway.
      return true;
      }
      return false;
      }

    
      // Release resources.
      protected virtual void Dispose(bool disposing)
      {
      // Only an explicit Dispose releases the bitmap and graphics; Dispose(false) does nothing.
      if ( disposing) 
          ReleaseResources();
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
       }

      // Win32 structs used for P/Invoke.
      [StructLayout(LayoutKind.Sequential)]
      class RECT
      {
      public int left,top,right,bottom;
      }

      [StructLayout(LayoutKind.Sequential)]

      class PAINTSTRUCT
      {
          public IntPtr hdc;
          public int fErase;
          public readonly RECT rcPaint = new RECT();
          public int fRestore, fIncUpdate;
          /// <summary>
          /// Eight ints fill the 32 reserved bytes that end the Win32 PAINTSTRUCT, so its size
          /// matches.
          /// </summary>
          public int Reserved1, Reserved2, Reserved3;
          public int Reserved4, Reserved5, Reserved6, Reserved7, Reserved8;
      }

    
      // Win32 DLL methods used for painting.
      [DllImport("User32.dll")]
      static extern int GetUpdateRect(
      IntPtr hwnd,        // window handle
      RECT rect,  // update rectangle coordinates
      bool erase);               // flag for background deletion

      [DllImport("User32.dll",SetLastError=true)]
      static extern bool GetWindowRect(
      IntPtr handle,
      RECT rect);

      [DllImport("User32.dll")]
      static extern unsafe void* BeginPaint(
      IntPtr hWnd,        // handle to window
      PAINTSTRUCT paintStruct  // pointer to structure for paint information
      );

      [DllImport("User32.dll")]
      static extern bool EndPaint(
      IntPtr hWnd,        // handle to window
      PAINTSTRUCT paintStruct  // pointer to structure for paint information
      );
    }
}
