/*
 * Windows Forms helpers for the GSys layer. A worker thread can pause on GSysStatusBar until the
 * user clicks its seventh panel, with the signal carried by a ManualResetEvent. Picture box size
 * modes pass to and from XML text through enum names. Paths and their tags are kept in two
 * parallel lists indexed from 1. A rubber-band selection rectangle is drawn with reversible
 * frames, so each redraw erases the previous one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GSys
{
	public class GThread : GWinState
	{
		public unsafe GThread()
		{
			_Thread = null;
			ThreadAttributes = null;
			StackSize        = 0;
			CreationFlags    = 4;
			ThreadId         = 0;
			_Started         = false;
		}

		private GThread(GThread b)
		{}

		private GEvent _tev;
		private System.Threading.Thread _Thread;

		private unsafe _SECURITY_ATTRIBUTES* ThreadAttributes;

		private UInt32 StackSize;

		private UInt32 CreationFlags;
		private UInt32 ThreadId;

		private bool _Started;
	}

	public class GIWin32Wnd :  IWin32Window
	{
		public unsafe GIWin32Wnd()
		{
			_WndHandle = null;
		}

		/// <summary>
		/// Wraps the stored native pointer in an IntPtr on each read; the result is zero until
		/// WndHandle has been called.
		/// </summary>
		public virtual unsafe IntPtr Handle
		{
			get 
			{
				IntPtr ip = new IntPtr();
				ip = new IntPtr(_WndHandle);
				return ip;
			}
		}

		public unsafe HWND__* WinHandle
		{
			get {return _WndHandle;}
		}

		public unsafe void WndHandle(HWND__* hw)
		{
			_WndHandle = hw;
		}

		private unsafe HWND__* _WndHandle;
	}

	class GPictureBoxSizeMode
	{
		static GPictureBoxSizeMode()
		{
			InitStatic();
		}

		public static System.Windows.Forms.PictureBoxSizeMode SizeMode(System.Windows.Forms.PictureBoxSizeMode old, GSys.GXmlElement xml)
		{
			int ii;
			GSysString v = xml.SysInText;
			
			// A negative lookup result keeps the old mode. The index is cast straight to the enum,
			// which holds because Enum.GetNames orders names by value and these values run from
			// zero without gaps.
			ii = _PictureBoxSizeModes.GetPropA(v.Value);
			
			if (ii>=0)
				return (PictureBoxSizeMode) ii;
			else
				return old;
		}
		
		public static void FmtSizeMode(PictureBoxSizeMode style, GXmlElement xml)
		{
			xml.InText = _PictureBoxSizeModes[(int)style];
		}
		
		private static void InitStatic()
		{
			_PictureBoxSizeModes = new GEnumProp();
			_PictureBoxSizeModes.Props = System.Enum.GetNames(typeof(PictureBoxSizeMode));
		}
		
		private static GEnumProp _PictureBoxSizeModes;
	}
}

// GToolBarButton
//
// Define one button.

namespace GDef
{
	public class GToolBarButton : GSys.GSysToolBarButton
	{
		public GToolBarButton(GSys.GXmlElement xml, GSys.GSysMenuItem mi) : base(mi)
		{
			// A null element leaves the button as the base constructor set it up.
			if (xml!=null)
				ExecStateFromXmlDoc(xml);
		}

      public void InitInst()
      {
      }
	}
}

namespace GSys
{

	/// <summary>
	/// Slots 0, 1 and 2 are dirty, read-write and float. Each slot has a fixed image index and a
	/// state, where 0 hides the icon and 1 or 2 selects one of two shown variants.
	/// </summary>
	public class GSysFloatHeaderIcons
	{
		public GSysFloatHeaderIcons()
		{
			InitInst();
		}
		
		public int DirtyIndex   {get {return _idcs[0];}}
		public int DirtyState   {get {return _states[0];}}
		public int ReadWriteIndex {get {return _idcs[1];}}
		public int ReadWriteState {get {return _states[1];}}
		public int FloatIndex   {get {return _idcs[2];}}
		public int FloatState   {get {return _states[2];}}

		public void HideDirty() {_states[0] = 0;}
		public void ShowDirty() {_states[0] = 1;}
		public void ShowClean() {_states[0] = 2;}

		public void HideReadWrite() {_states[1] = 0;}
		public void ShowReadWrite() {_states[1] = 1;}
		public void ShowReadOnly()  {_states[1] = 2;}

		public void HideFixed() {_states[2] = 0;}
		public void ShowFixed() {_states[2] = 1;}
		public void ShowFloat() {_states[2] = 2;}

		/// <summary>
		/// Copies only the three states; the image indices keep their InitInst values.
		/// </summary>
		public void Eql(GSysFloatHeaderIcons b)
		{
			UInt32 i = 0;
			do _states[i] = b._states[i]; while(++i<3);
		}

		private void InitInst()
		{
			_idcs = new int[3]; _idcs.Initialize();
			_states = new int[3]; _states.Initialize();
			
			_idcs[0] = 17;
			_idcs[1] = 18;
			_idcs[2] = 19;
			
			_states[0] = 0;
			_states[1] = 0;
			_states[2] = 0;
		}
		
		private int[] _idcs;
		private int[] _states;
		
		private int _DirtyIndex;
		private int _DirtyState;
		private int _ReadWriteIndex;
		private int _ReadWriteState;
		private int _FloatIndex;
		private int _FloatState;
	}

	///<summary>
	///		Define and manage status bar panels
	/// </summary>
	public partial class GSysStatusBar : StatusBar
	{
		public GSysStatusBar()
		{
			InitInst();
		}

		/// <summary>
		/// Panels are numbered from 1, so this[7] is _Panels[6], the same panel that OnPanelClick
		/// checks.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Pan")]
		public StatusBarPanel this[UInt32 n]
		{
			get { return _Panels[(int)n - 1] as StatusBarPanel;}
		}
		
		public void SetLine(int l){_Line = l;UpdP8();}
		public void SetColumn(int c){_Column = c;UpdP8();}
		public void SetLineColumn(int l, int c){_Line = l;_Column = c;UpdP8();}
		
		/// <summary>
		/// Polls the event for 1 ms and returns true when it is set, meaning no pause is pending.
		/// </summary>
		public bool Waiting()
		{
			return _Pause.WaitOne(1, false);
		}
		
		/// <summary>
		/// SetWaiting is run on the UI thread when needed. The caller then blocks until Continue
		/// sets the event, and receives the mouse button recorded by the panel click.
		/// </summary>
		public int WaitForContinue()
		{
			if (InvokeRequired) Invoke(new MethodInvoker(SetWaiting)); else SetWaiting();
			_Pause.WaitOne();
			return _TermButton;
		}
		
		public void Pause()
		{
			_Pause.Reset();
		}
		
		public void Continue()
		{

			SetContinue();
			
			_Pause.Set();
		}
		
		/// <summary>
		/// The reset must come before the wait; otherwise an already set event would let the wait
		/// return at once.
		/// </summary>
		public int SetPauseAndWait()
		{
			Pause();
			return WaitForContinue();
		}

		protected override void OnDrawItem(StatusBarDrawItemEventArgs ea)
		{
			StatusBarPanel panel = ea.Panel;

			int i = _Panels.IndexOf(panel);

			// Only panels flagged in _ShowPanel get the custom fill and text, but base.OnDrawItem
			// runs for every panel.
			if (_ShowPanel[i])
			{
				RectangleF textArea = new RectangleF(ea.Bounds.Location, ea.Bounds.Size);
				Rectangle rect = ea.Bounds;
				ea.Graphics.FillRectangle(_BackBrush, rect);
				ea.Graphics.DrawString(panel.Text, Font, _FrontBrush, textArea);
			}
			
			base.OnDrawItem(ea);
		}
		
		protected override void OnPanelClick(StatusBarPanelClickEventArgs ea)
		{
			StatusBarPanel panel = ea.StatusBarPanel;
			
			if (_Panels.IndexOf(panel)==6)
			{
				_TermButton = (int)ea.Button;
				Continue();
			}
		}
		
		private void SetWaiting()
		{
			this[7].Text = _Pan7Text;
			// The width follows the text length; for example, 10 characters at 7.5 per character
			// gives 75.
			this[7].Width = (int)(this[7].Text.Length * _Pan7CharW);
			_BackBrush = Brushes.Red;
			_FrontBrush = SystemBrushes.HighlightText;
			this.Refresh();
		}
		
		private System.Collections.ArrayList _Panels;
		private bool[] _ShowPanel;
		private Brush _BackBrush;
		private Brush _FrontBrush;
		private System.Threading.ManualResetEvent _Pause;
		private int _TermButton;
		float _Pan7CharW;
		string _Pan7Text;
		private int _Line;
		private int _Column;
	}
}

namespace GDef
{
	public class GStatusBar : GSys.GSysStatusBar
	{
		public GStatusBar()
		{
		}
		
		public UInt32 H(){return (UInt32)Height;}
		public UInt32 W(){return (UInt32)Width;}
	}
}

namespace GSys
{
	public class GSysPathBuffer
	{
		public GSysPathBuffer()
		{
      InitInst();
		}

    public bool Empty {get {return _List.Empty;}}
    public int Count  {get {return _List.Count;}}

    /// <summary>
    /// Passes n unchanged, while the tag indexer subtracts 1, so both treat 1 as the first item.
    /// </summary>
    public GSysString get_ItemPath(UInt32 n)
    {
      return _List[n] as GSysString;
    }

		[System.Runtime.CompilerServices.IndexerName("ItemTag")]
			public object this[UInt32 n]
		{
			get { return _TagList[(int)n - 1];}
		}
    
    public Type TypeOfItems {get {return _TypeOfItems;} set {_TypeOfItems = value;}}

    public void Add(GSysString p, object tag)
    {
      _List.Add(p);
      _TagList.Add(tag);
    }

    public void Add(GSysString p)
    {
      Add(p, null);
    }
    
    /// <summary>
    /// Position 1 in the path list matches index 0 in the tag list, which keeps the two lists
    /// aligned; inserted tags are null.
    /// </summary>
    public void InsTop(GSysString p)
    {
      _List.InsBefore(p, 1);
      _TagList.Insert(0, null);
    }

    public void InsBefore(GSysString p, UInt32 n)
    {
      _List.InsBefore(p, (int)n);
      _TagList.Insert((int)n - 1, null);
    }

    public void Clear()
    {
      _List.Clear();
      _TagList.Clear();
    }

    public void LockR(){_List.LockR();}
    public void UnLockR(){_List.UnLockR();}

    public void LockW(){_List.LockW();}
    public void UnLockW(){_List.UnLockW();}

    private void InitInst()
    {
      _List    = new GRWLockedArrayList();
      _TagList = new System.Collections.ArrayList();
      _TypeOfItems = null;
    }

		private GRWLockedArrayList _List;
    private System.Collections.ArrayList _TagList;

    private Type _TypeOfItems;

	}


	public class GSelectBox
	{
		public GSelectBox(GSysControl c)
		{
			_c = c;
			_drawn = false;
		}
		
		public Control BaseCtrl{get {return _c.BaseCtrl;}}
		public GSysControl GSysCtrl{get {return _c;}}
		
		public bool Valid{get {return _Rect.Width!=0 && _Rect.Height!=0;}}
		
		/// <summary>
		/// Normalises a box dragged up or left. For example, origin (100,50) dragged to (80,70)
		/// gives width -20 and height 20, which becomes X 80, Y 50, width 20 and height 20.
		/// </summary>
		public Rectangle GetBox()
		{
			Rectangle r = _Rect;
			
			if (r.Width<0)
			{
				r.X = r.Width + r.X;
				r.Width = Math.Abs(r.Width);
			}
			if (r.Height<0)
			{
				r.Y = r.Height + r.Y;
				r.Height = Math.Abs(r.Height);
			}
			
			return r;
		}

		/// <summary>
		/// Erases any frame and zeroes the size before moving the origin, so the next
		/// DrawBox(Point) starts a fresh box.
		/// </summary>
		public void SetOrig(Point smp)
		{
			DrawBox();
			
			_Rect.Location = smp;
		}

		/// <summary>
		/// Redrawing a reversible frame over the same rectangle erases it. _drawn records whether a
		/// frame is on screen, so the old frame is removed before the size changes.
		/// </summary>
		public void DrawBox(Point smp)
		{
			if (_drawn)
			{
				_drawn = false;
				
				DrawFrame();
			}
			
			_drawn = true;
			
			_Rect.Width = smp.X - _Rect.X;
			_Rect.Height = smp.Y - _Rect.Y;
			
			DrawFrame();
		}

		public void DrawBox()
		{
			if (_drawn)
			{
				_drawn = false;
				
				DrawFrame();
			}
			
			_Rect.Width = 0;
			_Rect.Height = 0;
		}
		
		private void DrawFrame()
		{
			Color dc;
			
			Color c = BaseCtrl.BackColor;
			
			dc = c;
			
			// DrawReversibleFrame uses the back colour to choose a contrasting frame colour, and
			// it takes screen coordinates.
			ControlPaint.DrawReversibleFrame(_Rect, dc, FrameStyle.Thick);
		}
		
		private GSysControl _c;
		private System.Drawing.Rectangle _Rect;
		private bool _drawn;
	}

	public class GControlTracker : GRectTracker
	{
		/// <summary>
		/// The control passed in is the one returned through HostControl.
		/// </summary>
		public GControlTracker(GSysControl c, int enb) : base(enb)
		{
			_c = c;
		}
		public override GSysControl HostControl{get {return _c;}}
		public Control BaseCtrl{get {return _c.BaseCtrl;}}

		private GSysControl _c;
	}
}
