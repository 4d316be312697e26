/*
 * Wraps an apply dialog: callers set its title, info and object name through write-only GString
 * properties, show it with ShowOk, and then read the check box through IsChecked.
 */
using System.Runtime.InteropServices;
using GSys;

public class GApplyBox : GSysApplyBox
    {
    public GApplyBox() : base() {}

    public GString Title		{set {Text = value.S;}}
    public GString Info			{set {InfoText.Text = value.S;}}
    public GString Name			{set {ObjectName.Text = value.S;}}

    public bool IsChecked
        {get {bool t = true;
            return (CheckBx.Checked == t);
            }
        }

    /// <summary>
    /// Both overloads return true only for DialogResult.OK, as a one-byte bool for native callers.
    /// </summary>
    [return: MarshalAs (UnmanagedType.U1)]
    public unsafe bool ShowOk(int u, int typ, KString* name, int idx, GString title)
                                                 {return (Show(u, typ, name, idx, title) == System.Windows.Forms.DialogResult.OK);}
	[return: MarshalAs (UnmanagedType.U1)]
    public bool ShowOk() {return (ShowDialog() == System.Windows.Forms.DialogResult.OK);}
    }
