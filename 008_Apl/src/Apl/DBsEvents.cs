/*
 * Event argument types for the data-base views and statement pages. The three source-page classes
 * hand their page id to SourcePIdEventArgs and add their own payload. The object arguments keep
 * their node in a private field with a read-only property, so it is fixed once constructed. The
 * interpreter-start and active-object arguments expose their values as public fields that handlers
 * read and can overwrite.
 */
using System;
using System.Windows.Forms;
using GSys;

// Event arguments of the DB event dispatcher and the statement pages, taken over from Q6 (EVENTS.CS,
// qpageda.cs) and brought up to the members Apl reads.
namespace Apl
{
    public delegate void DscObjChangedEventHandler(object sender, DscObjChangedEventArgs ea);

    public partial class LSEActiveLineChangedEventArgs
    {
        public GKQStatement _Statement;
    }

    public partial class LSEStmChangedEventArgs
    {
        public GKQStatement _Statement;
    }

    public class DBsObjDoubleClickedEventArgs : SourcePIdEventArgs
    {
        private GQDBsNameDataNode _DoubleClickObj;

        /// <summary>
        /// aobj may be null; nothing here checks it.
        /// </summary>
        public DBsObjDoubleClickedEventArgs(int pid, GQDBsNameDataNode aobj) : base(pid)
        {
            _DoubleClickObj = aobj;
        }

        public GQDBsNameDataNode DBsObj { get { return _DoubleClickObj; } }
    }

    public class DBsObjChangedEventArgs : SourcePIdEventArgs
    {
        private GQDBsNameDataNode _DBsObj;

        public DBsObjChangedEventArgs(int pid, GQDBsNameDataNode obj) : base(pid)
        {
            _DBsObj = obj;
        }

        public GQDBsNameDataNode DBsObj { get { return _DBsObj; } }
    }

    public class StartIpEventArgs : SourcePIdEventArgs
    {
        public int _kyc;

        public int _stepcnt;

        /// <summary>
        /// kyc and stepcnt are stored unchanged, in that order.
        /// </summary>
        public StartIpEventArgs(int pid, int kyc, int stepcnt) : base(pid)
        {
            _kyc = kyc;
            _stepcnt = stepcnt;
        }
    }

    public class ActiveObjChangedEventArgs : EventArgs
    {
        /// <summary>
        /// A Keys value can combine a key code with modifier flags such as Shift or Control.
        /// </summary>
        public Keys _kc;

        public ActiveObjChangedEventArgs(Keys kc)
        {
            _kc = kc;
        }
    }
}
