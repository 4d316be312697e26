/*
 * Wraps the Win32 caret calls for one Windows Forms control: a caret is built when the control
 * gains focus, destroyed when it loses focus, and rebuilt when the font, visibility or mode
 * changes. Line and Column are pixel coordinates in the client area, clamped to the control's
 * size. Each move reapplies them and raises PositionChanged. Optional handlers let a left click
 * move the caret and let the Insert key switch between a thin insert bar and a wide overwrite
 * block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Drareno
{
  ///<summary>
  ///Crude wrapper for handling Win9x caret
  ///</summary>
  public class Caret : IDisposable
  {
    #region DllImports
    /// <summary>
    /// A null (0) bitmap handle gives a solid caret of the given width and height.
    /// </summary>
    [DllImport("User32.dll")]
    private static extern bool CreateCaret(IntPtr hWnd, int hBitmap, int nWidth, int nHeight);
    [DllImport("User32.dll")]
    private static extern bool SetCaretPos(int x, int y);
    [DllImport("User32.dll")]
    private static extern bool DestroyCaret();
    [DllImport("User32.dll")]
    private static extern bool ShowCaret(IntPtr hWnd);
    [DllImport("User32.dll")]
    private static extern bool HideCaret(IntPtr hWnd);
    #endregion
    
    #region Private Members
    /// <summary>
    /// _created records that CreateCaret succeeded and DisposeCaret has not run since; _visible is
    /// the requested state, not whether a caret exists.
    /// </summary>
    private bool _created;
    private bool _observeMouse;
    private bool _observeKey;
    private bool _visible;
    private int _line;
    private int _column;
    private CaretMode _mode;
    private Control _control;
    #endregion
    
    #region Constructors / Destructor
    public Caret(Control ctrl)
    {
      _created = false;
      _visible = true;
      _line = 0;
      _column = 0;
      _mode = CaretMode.InsertMode;
      
      _control = ctrl;
      _control.FontChanged += new EventHandler(OnFontChanged);
      _control.GotFocus += new EventHandler(OnGotFocus);
      _control.LostFocus += new EventHandler(OnLostFocus);
      
      // Both fields already start false, so these setters see no change and attach no handler;
      // setting either to true later subscribes to the control's event.
      ObserveKeyDown = false;
      ObserveMouseDown = false;
    }
    #endregion
    
    #region Positioning Event
    private event EventHandler PositionChangedEvent;
    public event EventHandler PositionChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        PositionChangedEvent += value;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        PositionChangedEvent -= value;
      }
    }
    #endregion
    
    #region Caret Mode Changed Event
    private event EventHandler CaretModeChangedEvent;
    public event EventHandler CaretModeChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        CaretModeChangedEvent += value;
      }
        
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        CaretModeChangedEvent -= value;
      }
    }
    #endregion
    
    #region Members
    public bool Visible
    {
      get
      {
        return _visible;
      }
      
      set
      {
        // Hiding destroys the caret; showing recreates it only if the control has focus.
        if(_visible != value) {
          _visible = value;
          UpdateCaret();
        }
      }
    }
    
    public CaretMode CaretMode
    {
      get
      {
        return _mode;
      }
      
      set
      {
        // The caret is rebuilt with the new width before CaretModeChanged is raised, so handlers
        // already see the new shape.
        if(_mode != value) {
          _mode = value;
          UpdateCaret();
          
          OnCaretModeChanged(EventArgs.Empty);
        }
      }
    }
    
    public bool ObserveMouseDown
    {
      get
      {
        return _observeMouse;
      }
      
      set
      {
        if(_observeMouse != value) {
          _observeMouse = value;
          if(value)
            _control.MouseDown += new MouseEventHandler(this.OnMouseDown);
          else
            _control.MouseDown -= new MouseEventHandler(this.OnMouseDown);
        }
      }
    }
    
    public bool ObserveKeyDown
    {
      get
      {
        return _observeKey;
      }
      
      set
      {
        if(_observeKey != value) {
          _observeKey = value;
          if(value)
            _control.KeyDown += new KeyEventHandler(this.OnKeyDown);
          else
            _control.KeyDown -= new KeyEventHandler(this.OnKeyDown);
        }
      }
    }
    
    public int Line
    {
      get
      {
        return _line;
      }
      
      set
      {
        _line = value;
        UpdatePos();
      }
    }
    
    public int Column
    {
      get
      {
        return _column;
      }
      
      set
      {
        _column = value;
        UpdatePos();
      }
    }
    
    public Point Position
    {
      get
      {
        return new Point(_column, _line);
      }
      
      set
      {
        ChangePos(value.X, value.Y);
      }
    }
    #endregion
    
    #region Methods
    public void ChangePos(int x, int y)
    {
      _line = y;
      _column = x;
      UpdatePos();
    }
    
    public void ToggleCaretMode()
    {
      // Adds 1 modulo 2 to the mode's integer value, so 0 becomes 1 and 1 becomes 0; going through
      // the property rebuilds the caret and raises CaretModeChanged.
      this.CaretMode = (CaretMode)(((int)_mode + 1) % 2);
    }
    #endregion
    
    #region IDisposable implementation
    public void Dispose()
    {
      DestroyCaret();
    }
    #endregion
    
    #region Automatic caret handling
    private void CreateCaret()
    {
      if(_visible) {
        // Height is the font's line height less 2 pixels, and the overwrite width is 7/8 of the
        // font size: a size 8 font gives a 7-pixel-wide block.
        float h = _control.Font.GetHeight()-2;
        float w = _control.Font.Size*7/8;
        
        // Retries until the Win32 call reports success; insert mode uses a fixed 2-pixel bar.
        while(!_created && _visible) {
          switch(CaretMode) {
          case CaretMode.InsertMode:
            _created = CreateCaret(_control.Handle, 0, 2, (int)h);
            break;

          case CaretMode.OverwriteMode:
            _created = CreateCaret(_control.Handle, 0, (int)w, (int)h);
            break;
          }
        }
      
        // A newly created caret is hidden, so it is moved to the stored point and then shown.
        SetCaretPos(_column, _line);
        ShowCaret(_control.Handle);
      }
    }
    
    private void DisposeCaret()
    {
      if(_created) {
        HideCaret(_control.Handle);
        DestroyCaret();
        _created = false;
      }
    }
    
    private void UpdatePos()
    {
      // Clamps to the client size: a column of -5 becomes 0, and a column of 500 on a
      // 300-pixel-wide control becomes 300.
      _line = Math.Min(Math.Max(0,_line), _control.Height);
      _column = Math.Min(Math.Max(0,_column), _control.Width);
      
      SetCaretPos(_column, _line);
      // Moving the caret makes it visible again, which recreates it if it had been hidden;
      // PositionChanged fires even when the clamped point did not change.
      Visible = true;
      ShowCaret(_control.Handle);
      OnPositionChanged(EventArgs.Empty);
    }
    
    private void UpdateCaret()
    {
      if(!_visible) {
        DisposeCaret();
        return;
      }
      
      // Without focus nothing is built; OnGotFocus creates the caret later with the current font
      // and mode.
      if(_control.Focused) {
        DisposeCaret();
        CreateCaret();
        ShowCaret(_control.Handle);
      }
    }
    #endregion
    
    #region Event handling
    protected virtual void OnPositionChanged(EventArgs e)
    {
      if(PositionChangedEvent != null)
    	 PositionChangedEvent(this, e);
    }
    
    protected virtual void OnCaretModeChanged(EventArgs e)
    {
      if(CaretModeChangedEvent != null)
        CaretModeChangedEvent(this, e);
    }

    private void OnGotFocus(object sender, EventArgs e)
    {
      CreateCaret();
    }
    
    private void OnLostFocus(object sender, EventArgs e)
    {
      DisposeCaret();
    }
    
    private void OnFontChanged(object sender, EventArgs e)
    {
      UpdateCaret();
    }
    
    private void OnMouseDown(object source, MouseEventArgs e)
    {
      if(MouseButtons.Left == e.Button)
        ChangePos(e.X, e.Y);
    }
                                                                                        
    private void OnKeyDown(object source, KeyEventArgs e)
    {
      // Only a plain Insert key toggles; while the caret is hidden the mode is left unchanged.
      if(Keys.None  == e.Modifiers && Keys.Insert == e.KeyCode && _visible)
        ToggleCaretMode();
    }
    #endregion
  }
}
