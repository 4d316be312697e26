/*
 * A dialog asks for an object name of at most 16 characters. The constructor builds the controls
 * through InitInst, and the Entry property reads or presets the text. WhenEntryChanged rechecks
 * the length on every edit, turning overlong text red and disabling OK. OK and Cancel set the
 * dialog's result.
 */
using GSys;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GCad
{
	public class OcEnterNameDialog : Form
	{
		private TextBox entryBox;
    private Button okButton;
		
		public OcEnterNameDialog()
		{
			//
			// Required to make the Windows Form Designer support work
			//
      try
      {
			  // If InitInst throws, the form is disposed, which releases the controls created so
			  // far, and the exception is rethrown.
			  InitInst();
      }
      catch
      {
        Dispose(true);
        throw;
      }
		}

		public string Entry
		{
			get
			{
				return entryBox.Text;
			}
			set
			{
				// Setting Text raises TextChanged, so a preset value longer than 16 characters
				// disables OK at once.
				entryBox.Text = value;
			}
		}

		void InitInst()
		{
			Label label = new Label();
			entryBox = new TextBox();
			okButton = new GStdButton();
			Button cancelButton = new GStdButton();

			SuspendLayout();

			//
			// label
			//
			label.Location = new System.Drawing.Point(8, 16);
			label.Name = "entryLabel";
			label.Size = new Size(48, 20);
			label.TabIndex = 1;
			label.Text = "Name:";
			label.TextAlign = ContentAlignment.MiddleLeft;

			//
			// entryBox
			//
			entryBox.Anchor = (AnchorStyles)((int)AnchorStyles.Top | 
				(int)AnchorStyles.Left | (int)AnchorStyles.Right);
			entryBox.Location = new System.Drawing.Point(56, 16);
			entryBox.Size = new Size(182, 20);
			entryBox.TabIndex = 2;
			// This is set before the handler is attached, so it does not run the length check.
			entryBox.Text = "";
			entryBox.TextChanged += new System.EventHandler(WhenEntryChanged);

			//
			// okButton
			//
			okButton.Anchor = AnchorStyles.Top;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new System.Drawing.Point(32, 56);
			okButton.Name = "okButton";
			okButton.Size = new Size(80, 28);
			okButton.TabIndex = 10;
			okButton.Text = "OK";

			//
			// cancelButton
			//
			cancelButton.Anchor = AnchorStyles.Top;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(144, 56);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(80, 28);
			cancelButton.TabIndex = 11;
			cancelButton.Text = "cancel";

			//
			// EnterNameDialog
			//
			Controls.Add(label);
			Controls.Add(entryBox);
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			// Enter triggers the OK button and Escape triggers Cancel.
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new Size(256, 96);
			// The minimum and maximum heights are equal, so the tool window can only grow in width
			// and the text box stretches through its anchors.
			MinimumSize = new Size(264, 120); 
			MaximumSize = new Size(800, 120);
			ControlBox = false;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			Name = "EnterNameDialog";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Enter Object Name...";
			ResumeLayout(false);

      // Called last, after every control has been added and named.
      GDialogXmlFormat.RestoreLanguage(this);

		}

    void WhenEntryChanged(object sender, EventArgs e)
    {
      // Up to 16 characters are accepted. At 17 characters the text turns red and OK stays
      // disabled until the text is shortened.
      bool allow = entryBox.Text.Length <= 16;
      Color color;
      if (allow)
        color = SystemColors.ControlText;
      else
        color = Color.Red;
      entryBox.ForeColor = color;
      okButton.Enabled = allow;
    }
  }
}
