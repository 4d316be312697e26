/*
 * Shows a list box of images, each paired with a string value, that closes its GSysPopupForm
 * parent on a key press or a double click. Every key press is consumed, stored in TermChar and
 * mapped to a DialogResult. The caller then reads the chosen image or string through the 1-based
 * GetNth accessors.
 */
using System;

namespace GSys
{
    using System.Windows.Forms;
    using System.Drawing;

public class GImageValPair
{
    private System.Drawing.Image _img;
    private string _val;

    public GImageValPair(System.Drawing.Image s, string o)
    {
        _img = s;
        _val = o;
    }

    /// <summary>
    /// DispMbr is the property named by DisplayMember, so the list shows this member.
    /// </summary>
    public System.Drawing.Image DispMbr { get { return _img; } }
    public string StringVal { get { return _val; } }
}

public class GSysImageListBox : System.Windows.Forms.ListBox
{
    /// <summary>
    /// Character code of the last key pressed in the list; NoTermChar resets it to 0.
    /// </summary>
    private int _TermChar;

    public GSysImageListBox()
    {
        InitInst();
    }
    public virtual int TermChar
    {
        get { return _TermChar; }
    }
    public void AddImageStringPair(System.Drawing.Image s, string o)
    {
        Items.Add(new GImageValPair(s, o));
    }
    public void ClearItems()
    {
        Items.Clear();
    }
    public void NoTermChar()
    {
        _TermChar = 0;
    }

    public string GetFirstSelVal()
    {
        return GetNthSelVal(1);
    }
    public string GetNthSelVal(uint n)
    {
        string s = null;
        GImageValPair j = GetNthSelPair(n);
        if (j != null)
        {
            s = j.StringVal;
        }
        return s;

    }
    public System.Drawing.Image GetFirstSelDispMbr()
    {
        return GetNthSelDispMbr(1);
    }
    public System.Drawing.Image GetNthSelDispMbr(uint n)
    {
        System.Drawing.Image s = null;
        GImageValPair j = GetNthSelPair(n);
        if (j != null)
        {
            s = j.DispMbr;
        }
        return s;
    }
    protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs ea)
    {
        if (!ea.Handled)
        {
            // The key is marked handled before the base call, so the default list box key handling
            // does not act on it.
            ea.Handled = true;
            char c = ea.KeyChar;
            _TermChar = ea.KeyChar;
            // Every character ends the dialog, and characters without their own case end it with
            // Abort; the caller can read TermChar to tell which key it was.
            switch (c)
            {
                case '\u0002':
                    TryExit(DialogResult.Cancel);
                    break;
                case '\b':
                    TryExit(DialogResult.No);
                    break;
                case '\r':
                    TryExit(DialogResult.OK);
                    break;
                case '\u001b':
                    TryExit(DialogResult.Cancel);
                    break;
                case ' ':
                    TryExit(DialogResult.Yes);
                    break;
                default:
                    TryExit(DialogResult.Abort);
                    break;
            }
        }
        base.OnKeyPress(ea);
    }

    protected override void OnDoubleClick(System.EventArgs ea)
    {
        TryExit(DialogResult.Yes);
        base.OnDoubleClick(ea);
    }

    private void InitInst()
    {
        Text = "ImageListBox";
        this.Font = Module1.GetFonts().GetFontOrDef(new GSysString("B"), -9.0f);
        DisplayMember = "DispMbr";
        ValueMember = "Val";
        NoTermChar();
    }

    private void TryExit(System.Windows.Forms.DialogResult drs)
    {
        // When the parent is not a GSysPopupForm, nothing is closed.
        GSysPopupForm mf = Parent as GSysPopupForm;
        if (mf != null)
        {
            mf.EndDialog(drs);
        }
    }

    private GImageValPair GetNthSelPair(uint n)
    {
        GImageValPair s = null;
        uint a = (uint)SelectedItems.Count;
        // n is 1-based. With three items selected, n = 1 to 3 maps to SelectedItems[0] to [2]; n =
        // 0, n = 4, or an item that is not a GImageValPair gives null.
        if (a > 0 && n > 0 && n <= a)
        {
            s = SelectedItems[(int)n - 1] as GImageValPair;
        }
        return s;
    }

    private System.Drawing.Image GetNthSelImage(uint n)
    {
        System.Drawing.Image s = null;
        uint a = (uint)SelectedItems.Count;
        if (a > 0 && n > 0 && n <= a)
        {
            s = SelectedItems[(int)n - 1] as System.Drawing.Image;
        }
        return s;
    }

 }

}
