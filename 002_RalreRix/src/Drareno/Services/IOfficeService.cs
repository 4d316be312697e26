/*
 * Declares Excel operations: open a workbook, add a worksheet, read or write a range as string[,],
 * and close one workbook or all of them. Every call passes a CState by ref.
 */
namespace Drareno.Services
{
    public interface IOfficeService
    {
        bool ExcelOpen(ref CState state, bool visible, string workbook);
        bool ExcelAddWorksheet(ref CState state, string workbook, string worksheet);
        string[,] ExcelRead(ref CState state, bool visible, string workbook, string worksheet, string range);
        bool ExcelWrite(ref CState state, bool visible, string workbook, string worksheet, string range, string[,] val);
        bool ExcelClose(ref CState state, bool save, string workbook);
        bool ExcelCloseAll(ref CState state, bool save);
    }
}
