/*
 * Provides an info page that shows text and data-object details. Its constructors run InitInst and
 * optionally set the text, and if that fails they release the base before the exception leaves.
 * ShowObject moves calls onto the UI thread with Invoke, and OnDBsObjChanged redisplays the
 * changed object when it may be shown. Saving to a file is the only action it enables. On dispose,
 * it clears _StillValid and detaches from the data-object dispatcher.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DBs;
using GCad;
using GDef;
using GSys;
using OCAS;

namespace Apl;

public partial class GQInfoBox : GSysShowBox, IMenuItemActionTarget
{
	private unsafe KString* _KInfoText;

	/// <summary>
	/// Reported through StillValid; ReleaseManaged sets it to false.
	/// </summary>
	protected bool _StillValid;

	/// <summary>
	/// The flag stays false if InitInst or SetText throws. base.Dispose is a non-virtual call, so
	/// ReleaseManaged does not run for a box that was only partly built.
	/// </summary>
	public GQInfoBox(GSysString str)
	{
		bool flag = false;
		try
		{
			InitInst();
			SetText(str.Value);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				base.Dispose(true);
			}
		}
	}

	public GQInfoBox(string str)
	{
		bool flag = false;
		try
		{
			InitInst();
			SetText(str);
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				base.Dispose(true);
			}
		}
	}

	public GQInfoBox()
	{
		bool flag = false;
		try
		{
			InitInst();
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				base.Dispose(true);
			}
		}
	}

	private void ReleaseManaged()
	{
		_StillValid = false;
		Module1.GetDBsEvntDispatcher().DBsObjChanged -= OnDBsObjChanged;
		bima();
	}

	public GSysMainWindow MainWnd => Module1.GetUIs().MainUIForm;

	public virtual GSysMainMenu MainMenu => ((GSimpleTextBox)this).GSysCtrl.MainMenu;

	[IndexerName("ActionEnabled")]
	public virtual ActionCode this[ActionId macid] => (macid != ActionId.AcIdSaveToFile) ? ActionCode.AcCodeDsb : ActionCode.AcCodeEnb;

	public virtual bool StillValid
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return _StillValid;
		}
	}

	public virtual void SetContextTlB()
	{
		((GSimpleTextBox)this).GSysCtrl.SetContextTlB();
	}

	public void OnDBsObjChanged(object s, DBsObjChangedEventArgs ea)
	{
		GQDBsNameDataNode dBsObj = ea.DBsObj;
		// Acts only on a non-null object with EnbShow set while the box is in a container. The
		// object then replaces the current text, since apn is false.
		if (dBsObj != null && dBsObj.EnbShow && IsInContainer)
		{
			MakeTopPage();
			GKQName gKQName = dBsObj.ToGKQName();
			ExecShowObject(gKQName, false);
		}
	}

	public unsafe void ShowObject(KQName* name, [MarshalAs(UnmanagedType.U1)] bool apn)
	{
		if (InvokeRequired)
		{
			// The GKQName is built on the calling thread before Invoke, so the native name is read
			// there, and the call waits for the UI thread.
			Invoke(new SimpleNameBoolDlg(ExecShowObject), new GKQName(name), apn);
			return;
		}
		GKQName ob = new GKQName(name);
		ExecShowObject(ob, apn);
	}

	public override void OnPageSelected()
	{
	}

	public override void OnPageDeselected()
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool ClosePage()
	{
		// The page is hidden rather than destroyed, and the close is reported as done.
		HidePage();
		return true;
	}

	public void DisplayInfoText(string s)
	{
		MakeTopPage();
		SetText(s);
	}

	public unsafe void DisplayInfoText(DBsU u, TypeId.QDaTy typ, KString* n, int i)
	{
		MakeTopPage();
		// The page comes to the top even when GetText returns null, in which case the old text
		// stays.
		string text = GetText(u, typ, n, i);
		if (text != null)
		{
			SetText(text);
		}
	}

	public unsafe void DisplayInfoText(KQName* txtnam)
	{
		MakeTopPage();
		string text = GetText(txtnam);
		if (text != null)
		{
			SetText(text);
		}
	}

	protected override void OnKeyPress(KeyPressEventArgs ea)
	{
		if (!ea.Handled)
		{
			ea.Handled = true;
			if (ea.KeyChar != '\u0013')
			{
				ea.Handled = false;
			}
			else
			{
				GMenuItemActionInfo gMenuItemActionInfo = new GMenuItemActionInfo(MenuItemActionBy.ByOnKeyDown);
				gMenuItemActionInfo.ActionId = ActionId.AcIdSaveToFile;
				HandleMenuItemAction(null, gMenuItemActionInfo);
			}
		}
		base.OnKeyPress(ea);
	}

	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// A disposing call runs ReleaseManaged and then the base. Otherwise only bima runs before
		// the base.
		if (disposing)
		{
			try
			{
				ReleaseManaged();
			}
			finally
			{
				base.Dispose(disposing: true);
			}
			return;
		}
		try
		{
			bima();
		}
		finally
		{
			base.Dispose(disposing);
		}
	}
}
