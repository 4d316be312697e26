/*
 * Implements a modal password dialog that checks or changes a password by comparing hashed hex
 * strings, never raw text. For modes that check the old password, the caller sets CurrentHexPwd
 * before ShowPwdDialog. The dialog is shown again until the entries pass ActionResultOk or it
 * closes without OK. After an accepted change, GetNewPwdHex copies the hash of the new password
 * into a native string.
 */
using System;
using System.Drawing;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DBs;
using GSys;
using GSys;

namespace Apl;

public class GQPassWordDialog : GSysBaseForm
{
	/// <summary>
	/// None and GetOldPwd both fall into the default branches, which show and check only the old
	/// password.
	/// </summary>
	public enum PwdAction
	{
		None,
		GetOldPwd,
		CheckAndModPwd,
		ModPwd
	}

	/// <summary>
	/// A masked text box that keeps its own label, placed at x 5 while the box sits at x 140.
	/// AddLabel uses Parent, so it must run after the box is added to a form.
	/// </summary>
	private class PwdLabeldTextBox : MaskedTextBox
	{
		private Label _Label;

		/// <summary>
		/// Hashes the current text again on every read, so matching entries give matching strings
		/// for ActionResultOk.
		/// </summary>
		public string HexPwd => new GSysByteArray().ToHashedHexString(base.Text);

		public PwdLabeldTextBox(int y0, int ti, string s)
		{
			bool flag = false;
			try
			{
				BorderStyle = BorderStyle.FixedSingle;
				Location = new Point(140, y0);
				base.PasswordChar = '*';
				base.Size = new Size(220, 26);
				base.TabStop = true;
				base.TabIndex = ti;
				Label label = new Label();
				_Label = label;
				label.AutoSize = true;
				// Adding 6 to y0 lines the label up with the box. Boxes at y0 18, 48 and 78 are 30
				// pixels apart.
				_Label.Location = new Point(5, y0 + 6);
				_Label.Text = s;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					Dispose(disposing: true);
				}
			}
		}

		public void AddLabel()
		{
			base.Parent.Controls.Add(_Label);
		}

		/// <summary>
		/// Show and Hide also switch TabStop, so hidden boxes are skipped by Tab.
		/// </summary>
		public void Show()
		{
			base.Visible = true;
			_Label.Visible = true;
			base.TabStop = true;
		}

		public void Hide()
		{
			base.Visible = false;
			_Label.Visible = false;
			base.TabStop = false;
		}

		protected override void OnKeyDown(KeyEventArgs ea)
		{
			if (!ea.Handled && ea.KeyCode == Keys.Return)
			{
				// Setting DialogResult on a modally shown form closes it, so Enter acts like the
				// Ok button.
				ea.Handled = true;
				(base.Parent as GQPassWordDialog).DialogResult = DialogResult.OK;
			}
			base.OnKeyDown(ea);
		}
	}

	private Button _Cancel;

	private Button _Ok;

	private PwdLabeldTextBox _OldPwdTextBox;

	private PwdLabeldTextBox _NewPwdTextBox;

	private PwdLabeldTextBox _CnfPwdTextBox;

	private GroupBox _GroupBox;

	/// <summary>
	/// The stored password hash that the old-password box is compared against. It starts as "".
	/// </summary>
	private string _CurrentHexPwd;

	private PwdAction _Action;

	public GQPassWordDialog()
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
				Dispose(disposing: true);
			}
		}
	}

	public DialogResult ShowPwdDialog(PwdAction todo)
	{
		Action = todo;
		// The boxes are cleared once, before the loop, so failed entries stay visible when the
		// form is shown again.
		_OldPwdTextBox.Text = "";
		_NewPwdTextBox.Text = "";
		_CnfPwdTextBox.Text = "";
		switch (todo)
		{
		case PwdAction.CheckAndModPwd:
			_OldPwdTextBox.Show();
			_OldPwdTextBox.Select();
			_NewPwdTextBox.Show();
			_CnfPwdTextBox.Show();
			break;
		case PwdAction.ModPwd:
			_OldPwdTextBox.Hide();
			_NewPwdTextBox.Show();
			_NewPwdTextBox.Select();
			_CnfPwdTextBox.Show();
			break;
		default:
			_OldPwdTextBox.Show();
			_OldPwdTextBox.Select();
			_NewPwdTextBox.Hide();
			_CnfPwdTextBox.Hide();
			break;
		}
		DialogResult dialogResult;
		bool flag;
		// For example, in ModPwd with new "a" and confirm "b", the check fails, a beep sounds and
		// the form reopens. Cancel leaves the loop and returns Cancel.
		do
		{
			dialogResult = ShowForm();
			if (dialogResult != DialogResult.OK)
			{
				break;
			}
			flag = !ActionResultOk();
		}
		while (flag);
		return dialogResult;
	}

	public unsafe void GetNewPwdHex(KString* ks)
	{
		// Only meaningful after OK in CheckAndModPwd or ModPwd, because it reads whatever the new
		// box holds.
		string hexPwd = _NewPwdTextBox.HexPwd;
		Module1.GToKString(hexPwd, ks);
	}

	public string CurrentHexPwd
	{
		get
		{
			return _CurrentHexPwd;
		}
		set
		{
			_CurrentHexPwd = value;
		}
	}

	public PwdAction Action
	{
		get
		{
			return _Action;
		}
		set
		{
			_Action = value;
		}
	}

	private void InitInst()
	{
		Size size = new Size(400, 180);
		base.ClientSize = size;
		Action = PwdAction.None;
		CurrentHexPwd = "";
		_Ok = new Button();
		_OldPwdTextBox = new PwdLabeldTextBox(18, 1, "Old Password");
		// The three boxes take tab indexes 1 to 3, and the Ok and Cancel buttons take 4 and 5.
		_NewPwdTextBox = new PwdLabeldTextBox(48, 2, "New Password");
		_CnfPwdTextBox = new PwdLabeldTextBox(78, 3, "Confirm New Password");
		_GroupBox = new GroupBox();
		SuspendLayout();
		checked
		{
			Size clientSize = base.ClientSize;
			int width = clientSize.Width;
			clientSize = base.ClientSize;
			int height = clientSize.Height;
			// The button helpers receive the client width and height, which are 400 and 180 here.
			Button button = base.CreateOkButton(width, height, "Ok");
			_Ok = button;
			button.TabIndex = 4;
			Button button2 = base.CreateCancelButton(width, height, "Cancel");
			_Cancel = button2;
			button2.TabIndex = 5;
			_GroupBox.Anchor = AnchorStyles.Bottom;
			_GroupBox.FlatStyle = FlatStyle.Flat;
			Point point = new Point(10, 114);
			_GroupBox.Location = point;
			Size size2 = new Size(380, 10);
			_GroupBox.Size = size2;
			_GroupBox.TabStop = false;
			SizeF sizeF = new SizeF(6f, 13f);
			base.AutoScaleDimensions = sizeF;
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ControlBox = false;
			base.Controls.Add(_GroupBox);
			base.Controls.Add(_OldPwdTextBox);
			// Each label is added right after its box, because AddLabel needs the box's Parent.
			_OldPwdTextBox.AddLabel();
			base.Controls.Add(_NewPwdTextBox);
			_NewPwdTextBox.AddLabel();
			base.Controls.Add(_CnfPwdTextBox);
			_CnfPwdTextBox.AddLabel();
			base.Controls.Add(_Ok);
			base.Controls.Add(_Cancel);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.StartPosition = FormStartPosition.CenterParent;
			Text = "Quindos Password Dialog";
			base.TopMost = true;
			ResumeLayout(performLayout: false);
			PerformLayout();
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private bool ActionResultOk()
	{
		bool result = true;
		string text;
		string text2;
		// CheckAndModPwd requires the old hash to match and the new and confirm hashes to be
		// equal. ModPwd checks only that new and confirm match, and the other modes check only the
		// old password.
		switch (Action)
		{
		case PwdAction.CheckAndModPwd:
			if (!(_OldPwdTextBox.HexPwd == CurrentHexPwd))
			{
				result = false;
			}
			else
			{
				text = _NewPwdTextBox.HexPwd;
				text2 = _CnfPwdTextBox.HexPwd;
				if (!(text == text2))
				{
					result = false;
				}
			}
			break;
		case PwdAction.ModPwd:
			text = _NewPwdTextBox.HexPwd;
			text2 = _CnfPwdTextBox.HexPwd;
			if (!(text == text2))
			{
				result = false;
			}
			break;
		default:
			if (_OldPwdTextBox.HexPwd != CurrentHexPwd)
			{
				result = false;
			}
			break;
		}
		if (!result)
		{
			SystemSounds.Exclamation.Play();
		}
		return result;
	}
}
