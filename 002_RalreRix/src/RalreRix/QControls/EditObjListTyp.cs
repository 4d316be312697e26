using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using CyveRio.DsgControls;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix.QControls
{
	/// <summary>
	/// Edits the picture list a binding refers to: its name; a name makes it a global list.
	/// </summary>
	public class EditPictListTyp : UserControl
	{
		private RalreRix.Controls.LabeledTextBox lbtName;
		private BindTo bindTo;

		public EditPictListTyp(int width)
		{
			Width = width;
			Height = 44;
			lbtName = new RalreRix.Controls.LabeledTextBox();
			lbtName.Label = Util.GetLng("PictList");
			lbtName.Width = width;
			lbtName.Height = 40;
			lbtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(lbtName);
		}

		public BindTo BindTo
		{
			get { return bindTo; }
			set
			{
				bindTo = value;
				lbtName.Text = bindTo != null && bindTo.PictList != null ? bindTo.PictList.QdsName : "";
			}
		}

		public void GetBindFromForm()
		{
			if (bindTo == null) return;
			if (bindTo.PictList == null) bindTo.PictList = new PictList();
			bindTo.PictList.QdsName = lbtName.Text;
			if (lbtName.Text.Length > 0) bindTo.PictList.Typ = DBListTyp.GlobalList;
		}

		public bool CheckInputs()
		{
			return true;
		}
	}

	/// <summary>
	/// Edits the XML object list a binding refers to: its name; a name makes it a global list.
	/// </summary>
	public class EditXmlObjListTyp : UserControl
	{
		private RalreRix.Controls.LabeledTextBox lbtName;
		private BindTo bindTo;

		public EditXmlObjListTyp(int width)
		{
			Width = width;
			Height = 44;
			lbtName = new RalreRix.Controls.LabeledTextBox();
			lbtName.Label = Util.GetLng("XmlObjList");
			lbtName.Width = width;
			lbtName.Height = 40;
			lbtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(lbtName);
		}

		public BindTo BindTo
		{
			get { return bindTo; }
			set
			{
				bindTo = value;
				lbtName.Text = bindTo != null && bindTo.XmlObjList != null ? bindTo.XmlObjList.QdsName : "";
			}
		}

		public void GetBindFromForm()
		{
			if (bindTo == null) return;
			if (bindTo.XmlObjList == null) bindTo.XmlObjList = new XmlObjList();
			bindTo.XmlObjList.QdsName = lbtName.Text;
			if (lbtName.Text.Length > 0) bindTo.XmlObjList.Typ = DBListTyp.GlobalList;
		}

		public bool CheckInputs()
		{
			return true;
		}
	}

	/// <summary>Edits the commands of a binding's ToExecute, one per line.</summary>
	public class EditToExecute : UserControl
	{
		private System.Windows.Forms.TextBox tbCommands;
		private BindTo bindTo;

		public EditToExecute(int width)
		{
			Width = width;
			Height = 80;
			tbCommands = new System.Windows.Forms.TextBox();
			tbCommands.Multiline = true;
			tbCommands.ScrollBars = ScrollBars.Vertical;
			tbCommands.Dock = DockStyle.Fill;
			Controls.Add(tbCommands);
		}

		public BindTo BindTo
		{
			get { return bindTo; }
			set
			{
				bindTo = value;
				string[] lines = new string[bindTo != null && bindTo.ToExecute != null ? bindTo.ToExecute.Count : 0];
				if (lines.Length > 0) bindTo.ToExecute.CopyTo(lines, 0);
				tbCommands.Lines = lines;
			}
		}

		public void GetBindFromForm()
		{
			if (bindTo == null) return;
			StringCollection sc = new StringCollection();
			foreach (string s in tbCommands.Lines)
				if (s.Trim().Length > 0) sc.Add(s);
			bindTo.ToExecute = sc;
		}

		public bool CheckInputs()
		{
			return true;
		}
	}
}
