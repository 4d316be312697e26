/*
 * Dialog page that shows one database object. It loads an object when the dispatcher reports a
 * change to an editable one, or when BrowseObject is called, possibly from another thread. Edits
 * are written back by SaveObjectInDB or the save key. Becoming the top page reloads the object
 * from the database, and closing only hides the page and clears its objects.
 */
using GDef;
using System.Windows.Forms;
using GSys;
using CyveRio;
using DBs;
using ValteTec;
namespace Apl
{
	public partial class GQObjBrowserPage : GQDialogPage
	{
		// Privates:
		// <none>
		// Constructors:
		public GQObjBrowserPage() : base()
		{
			InitInst();
		}

		// Publics:
		public GKQDBDscObj	DialogObj { get { return this[1u] as GKQDBDscObj; } }
		public virtual bool		DialogObjOk { get { return DialogObjCount > 0; } }
		public virtual bool		DialogObjReadOnly
		{
			get 
			{
				// With no object loaded, the page counts as read-only.
				bool	readonly_ = true;
				if (DialogObjOk)
					readonly_ = DialogObj.IsReadOnly;
				return readonly_;
			}
		}
		public override ActionCode	this[ActionId macid]
		{
			get
			{
				switch (macid)
				{
					case ActionId.AcIdPrint:			return ActionCode.AcCodeEnb;
					case ActionId.AcIdExtra1:	return ActionCode.AcCodeEnb;
					case ActionId.AcIdExtra2:	return ActionCode.AcCodeEnb;
				}
				return base[macid];
			}
		}
		// Data Display and Save
		public void OnDBsObjChanged(object s, DBsObjChangedEventArgs ea)
		{
			GQDBsNameDataNode	dataObj = ea.DBsObj;
			// Ignored unless the object exists, allows editing and the page sits in a container.
			if (dataObj != null && dataObj.EnbEdit && IsInContainer)
			{
				MakeTopPage();
				GKQName Gkqdbdsc = dataObj.ToGKQName();
				LoadNewObject(Gkqdbdsc);
			}
		}
		public void	SaveObjectInDB()
		{
			if (DialogObjOk)
			{
				// Read-only objects skip saving, but ShowJustLoaded still resets the read-only
				// state and clears the dirty flag.
				if (!DialogObjReadOnly)
				{
					SaveBoundData();
					DialogObj.Save();
				}
				ShowJustLoaded();
			}
		}
		public void ReLoadObjectFromDB()
		{
			if (DialogObjOk)
			{
				GKQName Gkqdbdsc = DialogObj.ToGKQName();
				LoadNewObject(Gkqdbdsc);
			}
		}
		public void AddDelegates()
		{
			Module1.GetDBsEvntDispatcher().DBsObjChanged += new DBsObjChangedEventHandler(OnDBsObjChanged);
		}
		public unsafe void BrowseObject(DBs.KQName* name, DBs.KQName* dlpnam)
		{
			// The native names are wrapped in GKQName objects before marshalling, so the Invoke
			// parameters are managed objects.
			GKQName		newNam = new GKQName(name);
			GKQName		dlmFun = new GKQName(dlpnam);
			if (InvokeRequired)
			{
				object[]	param = new object[2];
				param[0] = newNam;
				param[1] = dlmFun;
				Invoke(new BrowseObjectDlg(ExecBrowseObject), param);
			}
			else
				ExecBrowseObject(newNam, dlmFun);
		}
		public void ReLoadObjectIfOnTop()
		{
			if (IsTopPage)
				ReLoadObjectFromDB();
		}
		public override void MakeTopPage()
		{
			// Captured before base.MakeTopPage changes it, so the object reloads only when the
			// page was not already on top.
			bool	markAsFocus = !IsTopPage;
			base.MakeTopPage();
			if (markAsFocus)
				ReLoadObjectFromDB();
		}
		public override void HidePage()
		{
			ClearDialogObjects();
			base.HidePage();
		}
		public override void OnPageSelected()
		{
		}
		public override void OnPageDeselected()
		{
		}
		public override bool ClosePage()
		{
			// Closing hides the page and returns true instead of deleting it.
			HidePage();
			return true;
		}
		public override void BeforeDeletePage()
		{
			RemoveDelegates();
			base.BeforeDeletePage();
		}
		protected void ShowJustLoaded()
		{
			SetReadOnly(DialogObj.IsReadOnly);
			SetDirty(false);
		}
		protected override void OnKeyPress(KeyPressEventArgs ea)
		{
			if (!ea.Handled)
			{
				// Handled is set first and reset in the default case, so only the save key ends up
				// handled; the base still receives every key.
				ea.Handled = true;
				switch ((char)ea.KeyChar)
				{
					case (char)ActionId.AcIdSave:
						SaveObjectInDB();
						break;
					default:
						ea.Handled = false;
						break;
				}
			}
			base.OnKeyPress(ea); // Windows will also get it
		}
		// Privates:
		private void RemoveDelegates()
		{
			Module1.GetDBsEvntDispatcher().DBsObjChanged -= new DBsObjChangedEventHandler(OnDBsObjChanged);
		}
		private void InitInst()
		{
			Visible = true;
		}
		private void ExecBrowseObject(GKQName newNam, GKQName dlmFun)
		{
			LoadNewObject(newNam);
		}

		// Inner Classes:
		private delegate void BrowseObjectDlg(GKQName newNam, GKQName dlmFun);
	} // end class GQObjBrowserPage
} // end namespace Apl
