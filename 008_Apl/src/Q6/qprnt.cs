/*
 * Prints lines pulled from an IPrintable source. GQPrintDocument keeps the source, a count of
 * printed lines starting at zero and the all flag. SelectPrinter binds a print dialog to the
 * document.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Q6
{
public interface IPrintable
{
unsafe string NextLineToPrint(int *line, [MarshalAs(UnmanagedType.I1)] bool all);
}

internal class GQPrintDocument : PrintDocument 
{
private static Font _PrintFont = null;
private IPrintable _ToPrint;
private int _LinesPrinted;
private bool _All;

public GQPrintDocument(IPrintable toprint, [MarshalAs(UnmanagedType.I1)] bool all) 
{
 _ToPrint = toprint;
 _LinesPrinted = 0;
 _All = all;
}

[return:MarshalAs(UnmanagedType.I1)]
public bool SelectPrinter()
{
PrintDialog dlgp = new PrintDialog();
dlgp.Document = this;
dlgp.AllowPrintToFile = false;

// True only when the user confirms the dialog with OK.
return (dlgp.ShowDialog() == DialogResult.OK);
}
}
}
