/*
 * Holds the main UI and a separate Win32 window, and picks which of them receives focus. Setting
 * MainUI also sets MainUIForm to its SMW, so assigning null throws. Win32FocusWnd returns the
 * separate window when Module.aaky(Module.Env()) is true and the main form otherwise. SwitchToXUI
 * shows the separate window, then calls Module.Wait with 100.
 */
using GSys;
using System.Windows.Forms;

namespace Q6
{
    public class GUIs : GSysGUIs
    {
        private GMainUI _MainUI;
        private GIWin32Wnd _XUI;

        public GUIs()
        {
            _MainUI = null;
            _XUI = new GIWin32Wnd();
        }

        public GMainUI MainUI
        {
            get
            { 
                return _MainUI;
            }
            set
            {
                _MainUI = value;
                MainUIForm = value.SMW;
            }
        }

        public unsafe HWND__* GetXUIWndHandle()
        {
            return (HWND__*)_XUI.WinHandle;
        }

        public unsafe void SwitchToXUI()
        {
            Module.ShowWindow(GetXUIWndHandle(), 5);
            Module.Wait(100u);
        }

        public unsafe HWND__* GetMainUIWndHandle()
        {
            return (HWND__*)((GSysUI)_MainUI).GetWndHandle();
        }

        public override unsafe IWin32Window Win32FocusWnd()
        {
            IWin32Window iWin32Window = Module.aaky(Module.Env()) ? (_XUI as IWin32Window) : (_MainUI.SMW as IWin32Window);
            return iWin32Window;
        }
    }
}
