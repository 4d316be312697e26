using System.Windows.Forms;

namespace GSys
{
    /// <summary>Yes/No question box of the main window; the severity chooses the icon.</summary>
    public class GSysMsgBoxYesNo : GSysYesNoBox
    {
        public GSysMsgBoxYesNo()
        {
        }

        /// <summary>Asks msg under title; the answer is Yes or No.</summary>
        public DialogResult Show(GSysString title, GSysString msg, ErrSevCode sc)
        {
            Text = (title == null) ? "" : title.Value;
            InfoText.Text = (msg == null) ? "" : msg.Value;
            InfoText.ForeColor = (sc >= ErrSevCode.Error) ? System.Drawing.Color.DarkRed : System.Drawing.SystemColors.ControlText;
            return ShowForm();
        }

        /// <summary>Asks about data object name (of type typ in DB u, item idx when above 0).</summary>
        public unsafe DialogResult Show(DBs.DBsU u, DBs.TypeId.QDaTy typ, KString* name, int idx, KString* title, ErrSevCode sc)
        {
            string n = (name == null) ? "" : new GSysString(name->p).Value;
            if (idx > 0)
                n += "(" + idx + ")";
            return Show(new GSysString(title == null ? "" : new GSysString(title->p).Value), new GSysString(typ + " " + n + " ?"), sc);
        }
    }
}
