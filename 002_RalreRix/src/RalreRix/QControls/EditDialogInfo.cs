/*
 * Provides small editors for designer settings. Two user controls place a property grid over a
 * DialogInfo or a table header list, and each raises DirtyChanged(true) whenever the grid changes
 * a value. A form edits a designed control's binding through EditBindToTyp. It writes the result
 * back only after CheckInputs passes, and then closes with OK.
 */
using System;
using System.Windows.Forms;

namespace RalreRix.QControls
{
	/// <summary>Edits a DialogInfo in a property grid; a change raises DirtyChanged(true).</summary>
	public class EditDialogInfo : UserControl
	{
		public delegate void DirtyChangeHandler(bool dirty);
		public event DirtyChangeHandler DirtyChanged;

		private PropertyGrid grid;
		private DialogInfo dialogInfo = new DialogInfo();

		public EditDialogInfo()
		{
			grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			// The null check keeps an edit from failing when nobody has subscribed to
			// DirtyChanged.
			grid.PropertyValueChanged += delegate { if (DirtyChanged != null) DirtyChanged(true); };
			Controls.Add(grid);
			// The grid edits this DialogInfo object directly, so changes land in it without any
			// copy step.
			grid.SelectedObject = dialogInfo;
		}

		public DialogInfo DialogInfo
		{
			get { return dialogInfo; }
			set
			{
				dialogInfo = value;
				grid.SelectedObject = value;
			}
		}
	}

	/// <summary>
	/// Edits a TableHeaderList: the headers in a list, the selected one in a property grid; a
	/// change raises DirtyChanged(true).
	/// </summary>
	public class EditTableHeader : UserControl
	{
		public delegate void DirtyChangeHandler(bool dirty);
		public event DirtyChangeHandler DirtyChanged;

		private ListBox lbHeaders;
		private PropertyGrid grid;
		private CyveRio.DsgControls.TableHeaderList headerList = new CyveRio.DsgControls.TableHeaderList();

		public EditTableHeader(int width)
		{
			// A width of zero or less keeps the control's default width.
			if (width > 0) Width = width;
			Height = 200;
			grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			// Repaints the header list after any grid edit, then reports the change.
			grid.PropertyValueChanged += delegate { lbHeaders.Refresh(); if (DirtyChanged != null) DirtyChanged(true); };
			lbHeaders = new ListBox();
			lbHeaders.Dock = DockStyle.Left;
			lbHeaders.Width = 150;
			lbHeaders.SelectedIndexChanged += delegate { grid.SelectedObject = lbHeaders.SelectedItem; };
			// The fill-docked grid is added before the left-docked list, so the list takes its
			// strip first and the grid fills what is left.
			Controls.Add(grid);
			Controls.Add(lbHeaders);
		}

		public CyveRio.DsgControls.TableHeaderList HeaderList
		{
			get { return headerList; }
			set
			{
				headerList = value;
				lbHeaders.Items.Clear();
				if (headerList != null)
					foreach (object h in headerList) lbHeaders.Items.Add(h);
				// The grid is cleared until a header is picked in the list.
				grid.SelectedObject = null;
			}
		}

		/// <summary>Every header needs a name.</summary>
		public bool CheckInputs()
		{
			// A null list counts as valid. Any header whose name is null, empty or only whitespace
			// fails the check.
			if (headerList == null) return true;
			foreach (CyveRio.DsgControls.TableHeader h in headerList)
				if (h.Name == null || h.Name.Trim().Length == 0) return false;
			return true;
		}
	}

	/// <summary>The "BindTo" verb's dialog: edits the binding of one designed control.</summary>
	public class EditBindTo : Form
	{
		private System.ComponentModel.IComponent comp;
		private EditBindToTyp ucEditBindToTyp;

		public EditBindTo(System.ComponentModel.IComponent c)
		{
			comp = c;
			Text = "BindTo";
			Width = 420;
			Height = 480;
			IDialog d = c as IDialog;
			// A control without a binding gets a new one for its runtime type, so the editor
			// always receives an object that belongs to the control.
			if (d.BindTo == null) d.BindTo = new BindTo(c.GetType());
			ucEditBindToTyp = new EditBindToTyp(d.BindTo, 400);
			ucEditBindToTyp.Dock = DockStyle.Fill;
			Controls.Add(ucEditBindToTyp);
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.Click += new EventHandler(OnOk);
			// The OK button is added after the fill-docked editor, so it docks at the bottom and
			// the editor fills the rest.
			Controls.Add(ok);
			AcceptButton = ok;
		}

		private void OnOk(object sender, EventArgs e)
		{
			// If the check fails, the dialog stays open and nothing is written back. Otherwise the
			// form values go into the binding before the dialog closes with OK.
			if (!ucEditBindToTyp.CheckInputs()) return;
			ucEditBindToTyp.GetBindFromForm();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
