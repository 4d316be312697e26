/*
 * Lets a page edit one database object, a GKQDBDscObj kept in the mask object slot. LoadNewObject
 * builds the object from a name, loads it, updates the page captions and clears the dirty state.
 * Before another object is loaded, the pending cell edit is committed and the current object is
 * saved. A change event from the dispatcher or a call to EditObject starts such a switch, and
 * EditObject hands the work to the UI thread. The Execute key or character code 2 saves the
 * object, drops it and calls Resume.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyveRio;

using DBs;
using GSys;
using GDef;

namespace Apl
{
    public class GQEditObjPage : GQMaskPage
    {
        /// <summary>
        /// Holds the handler registered with the dispatcher so the same instance can be
        /// unsubscribed later. A null value means the page is not subscribed.
        /// </summary>
        private DBsObjChangedEventHandler _DBsObjChangedDlg;

        public GQEditObjPage(GXmlElement xml)
            : base(xml)
        {
            // If InitInst throws, bOk stays false and the finally block disposes what the base
            // constructor set up before the exception propagates.
            bool bOk = false;
            try
            {
                InitInst();
                bOk = true;
            }
            finally
            {
                if (!bOk)
                    base.Dispose(true);
            }
        }
        public GKQDBDscObj ActiveObj
        {
            // Gives null when the mask object is missing or is not a GKQDBDscObj.
            get { return _QMaskObj as GKQDBDscObj; }
            set { _QMaskObj = value; }
        }
        public override void BeforeDeletePage()
        {
            // Unsubscribes first so the dispatcher no longer calls OnDBsObjChanged on a page that
            // is being deleted.
            RemoveDelegates();
            base.BeforeDeletePage();
        }
        public void OnDBsObjChanged(object sender, DBsObjChangedEventArgs ea)
        {
            // Commits the open cell edit and saves the current object, so its edits survive the
            // switch.
            SaveActiveCell();
            if (ActiveObjOk)
                ActiveObj.Save();

            GQDBsNameDataNode dbsObj = ea.DBsObj;
            // When the event carries no object, the old object stays loaded, and it has just been
            // saved.
            if (dbsObj != null)
            {
                GKQName qname = dbsObj.ToGKQName();
                LoadNewObject(qname);
            }
        }
        public void MaskObjectChanged()
        {
            ;
        }
        public override void SaveObjectInDB()
        {
            // Nothing is saved or reset when ActiveObjOk is false. After a save, ShowJustLoaded
            // clears the dirty flag.
            if (ActiveObjOk)
            {
                SaveActiveCell();
                ActiveObj.Save();
                ShowJustLoaded();
            }
            ;
        }
        public override void ReLoadObjectFromDB()
        {
            // The cell edit is committed but the object is not saved, so the reload replaces its
            // unsaved changes with the stored version. If the load fails, the old object stays
            // active.
            SaveActiveCell();
            if (ActiveObjOk)
            {
                GKQName qname = ActiveObj.ToGKQName();
                LoadNewObject(qname);
            }
            ;
        }
        public void AddDelegates()
        {
            // This check stops the handler from being added twice when AddDelegates is called more
            // than once.
            if (_DBsObjChangedDlg == null)
            {
                DBsObjChangedEventHandler del = new DBsObjChangedEventHandler(OnDBsObjChanged);
                _DBsObjChangedDlg = del;
                Module1.GetDBsEvntDispatcher().DBsObjChanged += del;
            }
        }
        public unsafe void EditObject(KQName * name, KQName* msknam)
        {
            // The names are copied into GKQName objects, so the arguments passed through Invoke
            // are managed objects and not raw pointers.
            GKQName n = new GKQName(name);
            GKQName m = new GKQName(msknam);
            if (InvokeRequired)
            {
                object[] args = new object[] { n, m };
                // Invoke blocks the caller until ExecEditObject has run on the UI thread.
                Invoke(new EditObjectDlg(this.ExecEditObject), args);
            }
            else
                ExecEditObject(n, m);
        }
        protected override void OnKeyDown(KeyEventArgs ea)
        {
            // Only an unhandled Execute key triggers this, and base handling still runs
            // afterwards.
            if (!ea.Handled && ea.KeyCode == Keys.Execute)
            {
                ea.Handled = true;
                SaveObjectInDB();
                ActiveObj = null;
                Resume();
            }
            base.OnKeyDown(ea);
        }
        protected override void OnKeyPress(KeyPressEventArgs ea)
        {
            if (ea.Handled == false)
            {
                // Character code 2 does the same as the Execute key: save, drop the object,
                // Resume.
                if (ea.KeyChar == (char)2)
                {
                    ea.Handled = true;
                    SaveObjectInDB();
                    ActiveObj = null;
                    Resume();
                }
                else
                    ea.Handled = false;
            }
            base.OnKeyPress(ea);
        }
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            FocusInOnPage();
            base.OnMouseDown(ea);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe bool LoadNewObject(GKQName newnam)
        {
            GKQDBDscObj o = GKQDBDscObj.InitQDBObj(newnam.Name());

            // The && check skips Load when InitQDBObj returns null. On failure, the previous
            // object and captions are kept, but the page is still repainted.
            bool b = o != null && o.Load();
            if (b)
            {
                ActiveObj = o;
                // P1Text shows the database and type part of the name, and P10Text shows the full
                // name.
                P1Text = newnam.DBsAndType;
                P10Text = newnam.ToString();
                ShowJustLoaded();
            }
            PaintAll();

            return b;
        }
        protected void ShowJustLoaded()
        {
            SetDirty(false);
            // Reads ActiveObj, so callers must have a loaded object. The read-only state follows
            // that object's own flag.
            SetReadOnly(ActiveObj.IsReadOnly);
            _MaskLoaded = false;
        }
        private delegate void EditObjectDlg(GKQName newnam, GKQName msknam);
        private void InitInst()
        {
            _DBsObjChangedDlg = null;
        }
        private void RemoveDelegates()
        {
            if (_DBsObjChangedDlg != null)
            {
                Module1.GetDBsEvntDispatcher().DBsObjChanged -= _DBsObjChangedDlg;
                _DBsObjChangedDlg = null;
            }
        }
        private void ExecEditObject(GKQName newnam, GKQName msknam)
        {
            SaveActiveCell();
            if (ActiveObjOk)
                ActiveObj.Save();

            // The old object was saved above. When the new one fails to load, ActiveObj still
            // points to it, and Resume is called.
            if (!LoadNewObject(newnam))
                Resume();
        }
    }
}
