using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using CyveRio.DsgControls;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix.QControls
{
	/// <summary>
	/// Edits the name of the list a binding refers to; a name makes it a global list.
	/// </summary>
	public abstract class EditNamedListTyp : UserControl
	{
		private RalreRix.Controls.LabeledTextBox lbtName;
		private BindTo bindTo;

		protected EditNamedListTyp(int width, string label)
		{
			Width = width;
			Height = 44;
			lbtName = new RalreRix.Controls.LabeledTextBox();
			lbtName.Label = Util.GetLng(label);
			lbtName.Width = width;
			lbtName.Height = 40;
			lbtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(lbtName);
		}

		/// <summary>The list's name, or null when the binding has no such list.</summary>
		protected abstract string ListName(BindTo b);

		/// <summary>Gives the binding its list (created when missing) under the name.</summary>
		protected abstract void SetList(BindTo b, string name);

		public BindTo BindTo
		{
			get { return bindTo; }
			set
			{
				bindTo = value;
				lbtName.Text = bindTo != null ? ListName(bindTo) ?? "" : "";
			}
		}

		public void GetBindFromForm()
		{
			if (bindTo == null) return;
			SetList(bindTo, lbtName.Text);
		}

		public bool CheckInputs()
		{
			return true;
		}
	}

	/// <summary>Edits the picture list a binding refers to.</summary>
	public class EditPictListTyp : EditNamedListTyp
	{
		public EditPictListTyp(int width) : base(width, "PictList") { }

		protected override string ListName(BindTo b) { return b.PictList != null ? b.PictList.QdsName : null; }

		protected override void SetList(BindTo b, string name)
		{
			if (b.PictList == null) b.PictList = new PictList();
			b.PictList.QdsName = name;
			if (name.Length > 0) b.PictList.Typ = DBListTyp.GlobalList;
		}
	}

	/// <summary>Edits the XML object list a binding refers to.</summary>
	public class EditXmlObjListTyp : EditNamedListTyp
	{
		public EditXmlObjListTyp(int width) : base(width, "XmlObjList") { }

		protected override string ListName(BindTo b) { return b.XmlObjList != null ? b.XmlObjList.QdsName : null; }

		protected override void SetList(BindTo b, string name)
		{
			if (b.XmlObjList == null) b.XmlObjList = new XmlObjList();
			b.XmlObjList.QdsName = name;
			if (name.Length > 0) b.XmlObjList.Typ = DBListTyp.GlobalList;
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
