/*
 * Wraps the system yes/no message box so it accepts native KString pointers. The texts become
 * GString objects, and ShowYes reduces the answer to a boolean.
 */
using System.Windows.Forms;
using GSys;
using DBs;


namespace Apl
{
    public partial class GMsgBoxYesNo:GSysMsgBoxYesNo
    {

        public GMsgBoxYesNo() : base()
        {}


       /// <summary>
       /// Returns true only for DialogResult.Yes; any other result gives false.
       /// </summary>
       public unsafe bool ShowYes(DBsU u, TypeId.QDaTy typ, KString* name, int idx, KString* title, ErrSevCode sc)
       {
           return (Show(u, typ, name, idx, title, sc) == DialogResult.Yes) ? true : false;
       }

       public unsafe DialogResult Show(KString* title, KString* body, ErrSevCode sc)
       {

           // Both pointers are dereferenced without a check, so neither may be null.
           GSysString ltit = new GString(body->pc);
           GSysString lmsg = null;

           lmsg = new GString(title->pc);

           return base.Show(ltit, lmsg, sc);

       }


    }
}
