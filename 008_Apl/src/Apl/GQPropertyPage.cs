/*
 * A dialog page hosted by an IPropertyDialogHost. Closing notifies the host and then hides the
 * page, and Escape hides the info box. Disposal runs unmanaged cleanup on both the disposing and
 * finalizer paths, with base disposal guaranteed by finally.
 */
using System.Windows.Forms;
using GSys;
using GDef;
using System.Drawing.Drawing2D;

namespace Apl
{
    public partial class GQPropertyPage : GQDialogPage
    {
        delegate object ShowPropertyDialogDlg(GKQName onam, GKQName dnam);

        #region PROTECTED FIELDS
        /// <summary>
        /// Raw pointer to a K3DP, so the field and every use of it need an unsafe context; InitInst
        /// starts it as null.
        /// </summary>
        unsafe protected K3DP* _LastGoToPos;
        #endregion

        #region PRIVATE FIELDS
        protected IPropertyDialogHost _HostDialog;
        protected ActionId _LastActionId;
        protected ActionId _PickPointActionId;
        #endregion

        #region PRIVATE METHODS
        private void DisposeManagedObjects()
        {
            DisposeUnManagedObjects();
        }
        #endregion

        #region CONSTRUCTORS/DESTRUCTOR
        public GQPropertyPage(string xmls) : base(xmls)
        {
        try { InitInst();

        }catch { Dispose();  throw; }

        }
        public GQPropertyPage()
        {
        try { InitInst();

        }catch { Dispose();  throw; }

        }
        #endregion CONSTRUCTORS/DESTRUCTOR

        #region PUBLIC METHODS
        public IPropertyDialogHost HostDialog
        {
          get { return _HostDialog; }
          set { _HostDialog = value; }
        }

        public override bool ClosePage()
        {
            // HostDialog is null until assigned, so a host must be set before the page is closed.
            HostDialog.HandlePropertyPageClose();
            this.HidePage();
            return true;
        }
        unsafe public virtual void HandleGoTo(IppDME.KDMEPosTbl *tbl)
        {

        }
        protected GQDscData DscObject
        {
            get { return this[1];  }
        }
        #endregion

        #region METHOD OVERRIDES (SYSTEM )
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                HideInfoBox();
                e.Handled = true;
            }
            // base.OnKeyDown still runs after Escape, so KeyDown subscribers see the event with
            // Handled already true.
            base.OnKeyDown(e);
        }
        #endregion METHOD OVERRIDES (SYSTEM )

        unsafe private void InitInst()
        {
            _LastGoToPos = null;
            _HostDialog = null;
            _LastActionId = ActionId.AcIdRefresh;
            _PickPointActionId = ActionId.AcIdRefresh;

        } // InitInst()

        protected override void Dispose(bool disposing)
        {
            // The disposing path also reaches DisposeUnManagedObjects through
            // DisposeManagedObjects; finally makes base.Dispose run even when that cleanup throws.
            if (disposing) try { unsafe { DisposeManagedObjects(); }

            } finally { base.Dispose(true); }

            else  try { unsafe { DisposeUnManagedObjects(); }

            } finally { base.Dispose(false); }

        }

    }
}
