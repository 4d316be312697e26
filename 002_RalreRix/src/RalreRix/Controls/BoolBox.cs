/*
 * Shows a modal dialog and turns the result into a bool. Only DialogResult.OK gives true, and any
 * other result, such as closing the window, gives false.
 */
namespace RalreRix.Controls
{
    public class BoolBox
    {
        public static bool Show(string title, string msg, bool def)
        {
            // 创建对话框
            BoolBoxForm dlg = new BoolBoxForm();
            // 定义对话框的标记
            dlg.Title = title;
            dlg.Message = msg;
            // Sets which button the dialog starts with. This does not change how the result is
            // mapped.
            dlg.DefaultButton = def;
            // 显示对话框
            System.Windows.Forms.DialogResult dr = dlg.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
