/*
 * Loads a string-list property of root, chosen by name from the ProcInstTyp value through
 * TypeDescriptor, into a multiline box with one entry per line. On OK it replaces the property
 * with a new StringCollection built from the box.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalreRix
{
	/// <summary>
	/// Edits one process-step list of the designed dialog (InitialProcInst, ProcInst,
	/// VerifyProcInst or ExitProcInst), one command per line; OK writes the list back.
	/// </summary>
	public class EditProcInst : Form
	{
		private object root;
		private PropertyDescriptor property;
		private System.Windows.Forms.TextBox tbCommands;

		public EditProcInst(object root, ProcInstTyp typ)
		{
			this.root = root;
			// If root has no property with this name, property is null: the box starts empty and
			// OK writes nothing back.
			property = TypeDescriptor.GetProperties(root)[typ.ToString()];
			Text = typ.ToString();
			Width = 480;
			Height = 360;
			tbCommands = new System.Windows.Forms.TextBox();
			tbCommands.Multiline = true;
			tbCommands.ScrollBars = ScrollBars.Both;
			tbCommands.WordWrap = false;
			tbCommands.Dock = DockStyle.Fill;
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.Click += new EventHandler(OnOk);
			Controls.Add(tbCommands);
			Controls.Add(ok);
			StringCollection sc = property != null ? property.GetValue(root) as StringCollection : null;
			if (sc != null)
			{
				string[] lines = new string[sc.Count];
				sc.CopyTo(lines, 0);
				tbCommands.Lines = lines;
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			StringCollection sc = new StringCollection();
			foreach (string s in tbCommands.Lines)
				if (s.Trim().Length > 0) sc.Add(s);
			if (property != null) property.SetValue(root, sc);
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
