/*
 * Wraps an IPrintable in a PrintDocument. The document keeps the print-all flag, the wrap column
 * and a running count of printed lines. SelectPrinter lets the user pick a printer through a
 * dialog bound to this document. WindowsPrinterName reports the system's default printer name into
 * a KString.
 */
using System ;
using System.Drawing ;          // Font.
using System.Drawing.Printing ; // PrintDocument.
using System.Windows.Forms ;    // PrintDialog, DialogResult.

namespace Apl
{
  /***********************************************************************
  *                                                                      *
  *    class GQPrintDocument : PrintDocument.                            *
  *																		 *
  ***********************************************************************/
  internal partial class GQPrintDocument : PrintDocument
  {
    IPrintable	_ToPrint ;
    int			_LinesPrinted ;
    bool		_All ;
    int			_WrapAt ;
    static Font	_PrintFont = null ;

    public GQPrintDocument (IPrintable toprint, bool all, int wrapat)
    {
      try
      {
	_ToPrint      = toprint ;
	_LinesPrinted = 0 ;
	_All          = all ;
	_WrapAt       = wrapat ;
      }
      catch ( Exception )
      {
	// If any assignment throws, the partly built document is disposed before the exception is
	// rethrown.
	Dispose(true) ;
	throw ;
      }
    }
    public bool SelectPrinter ()
    {
      PrintDialog	dlg = new PrintDialog () ;
      
      // Binding the dialog to this document makes the printer the user picks land in this
      // document's PrinterSettings.
      dlg.Document      = this ;
      dlg.AllowPrintToFile = false ;

      DialogResult	rslt = dlg.ShowDialog() ;

      // Cancel or closing the dialog gives false, and the caller should then not print.
      return (rslt == DialogResult.OK) ;
    }
    public static unsafe void WindowsPrinterName (KString * pna)
    {
      // A fresh PrintDocument starts on the default printer, so this reports that name and not one
      // chosen earlier in SelectPrinter.
      PrintDocument	prd = new PrintDocument () ;

      Module1.GToKString(prd.PrinterSettings.PrinterName,pna) ;
    }
  }
}
