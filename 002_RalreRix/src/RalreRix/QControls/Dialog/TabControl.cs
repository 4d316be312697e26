/*
 * Extends FlatTabControl as a designer control with name, help keyword, language text, tooltip,
 * export name and binding properties. Setting LanguageText refreshes the caption at once, through
 * UpdateText and UpdateLang, in Util.ActiveLng. UpdateLang can instead take the caption from
 * Designer.DatabaseManager when content is set. OnControlAdded keeps the child collection limited
 * to tab pages.
 */
using System;
using System.Collections;
using System.ComponentModel;
using CyveRio.DsgControls;
using System.Windows.Forms;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Summary description for TabControlBindable.
	/// </summary>
	public class TabControlBindable: IBindable
	{
		#region IBindingControl Members
		/// <summary>
		/// Bindings returns this array itself; its size is fixed, so the IList cannot grow or
		/// shrink.
		/// </summary>
		private string[] _bindings = new string[] { "Descriptor", "HelpUrl", "ObjIndex", "IsEnabled" };
		public Type Type { get { return typeof(TabControl); } }
		public IList Bindings { get { return _bindings; } }

		#endregion
		public TabControlBindable()
		{
		}
	}

	/// <summary>
	/// Summary description for TabControl.
	/// </summary>
	[TypeConverter(typeof(PropertyConverter))]
	[System.ComponentModel.Designer(typeof(RalreRix.QDesigner.QTabControlDesigner))]
	public class TabControl : CyveRio.DsgControls.FlatTabControl, IDialog
	{
		/// <summary>
		/// Created once per type in the static constructor; every instance returns this same list
		/// from RefList.
		/// </summary>
		private static ArrayList refList;

		static TabControl()
		{
			refList = new ArrayList();
			refList.Add("Anchor");
			refList.Add("BackColor");
			refList.Add("BorderStyle");
			refList.Add("DsgName");
			refList.Add("Font");
			refList.Add("ForeColor");
			refList.Add("LanguageText");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("HelpKwd");
		}

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();

		private string selLang = "de";
		private string xpoName = "";
		private string helpKwd = "";
		private BindTo bindTo;
		private string content;

		public TabControl()
		{
			bindTo = new BindTo(GetType());
		}

		[Description("DsgName")]
		[Category("Quindos specific")]
		public string DsgName 
		{
			// Only usable on a sited control, since Site and Site.Container are read directly; a
			// duplicate name shows a message and leaves the name unchanged.
			set 
			{
				if (Site.Container.Components[value] != null)
				{
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				Site.Name = value;
			}
			get { return Site.Name; }
		}

		[Description("HelpKeyword")]
		[Category("Quindos specific")]
		public string HelpKwd
		{
			set {helpKwd = value;}
			get {return helpKwd;}
		}

		[Description("sprachabhängige Texte")]
		[Category("Quindos specific")]
		[TypeConverter(typeof(CyveRio.DsgControls.LngTextConverter))]
		[EditorAttribute(typeof(CyveRio.DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer LanguageText
		{
			set
			{
				lngC = value;
				// Refreshes Text right away in the active language, so a new LanguageText shows
				// without a separate UpdateLang call.
				UpdateText();
			}
			get
			{
				return lngC;
			}
		}

		[Category("Quindos specific")]
		[Description("sprachabhängige ToolTips")]
		[TypeConverter(typeof(CyveRio.DsgControls.LngTextConverter))]
		[EditorAttribute(typeof(CyveRio.DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer ToolTipText
		{
			set
			{
				lngT = value;
			}
			get
			{
				return lngT;
			}
		}
		
		[Category("Quindos specific")]
		[Description("Export Name für Process Instructions")]
		public string XpoName
		{
			set
			{
				string newXpoName = value;
				// If Util.XpoNameValid rejects the value, the name it produced in newXpoName is
				// kept instead.
				xpoName = Util.XpoNameValid(value, ref newXpoName) ? value : newXpoName;
			}
			get
			{
				return xpoName;
			}
		}


		[Browsable(false)]
		public string SelectedLanguage
		{
			set 
			{
				selLang = value;
			}
			get
			{
				return selLang;
			}
		}

		[Browsable(false)]
		public System.Collections.ArrayList RefList
		{
			get
			{
				return refList;
			}
		}

		[Browsable(false)]
		public BindTo BindTo
		{
			set { bindTo = value; }
			get { return bindTo; }
		}

		private void UpdateText()
		{
			UpdateLang(Util.ActiveLng);
		}

		public void UpdateLang(string lng)
		{
			// Null or values shorter than 5 characters fall back to the language text. Longer ones
			// are loaded from the database, and a failed load falls back too. Example: content
			// "abc" uses lngC.Text(lng).
			if (content == null || content.Length < 5)
			{
				Text = lngC.Text(lng);
			}
			else
			{
				try
				{
					Text = Designer.DatabaseManager.LoadSysStringFromDBs(content);
				}
				catch
				{
					Text = lngC.Text(lng);
				}
			}
		}

		public void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Any child that is not a TabPage is removed and replaced with a new page titled
			// "tabPage". Adding that page re-enters this method, which passes it through. base
			// still receives the original event args.
			TabPage tp = e.Control as TabPage;
			if(tp == null)
			{
				Controls.Remove(e.Control);
				Controls.Add(new TabPage("tabPage"));
			}
			base.OnControlAdded (e);
		}

		#region IDialog Members

		System.Drawing.Point IDialog.Location
		{
			get
			{
				return Location;
			}
			set
			{
				Location = value;
			}
		}

		System.Drawing.Size IDialog.Size
		{
			get
			{
				return Size;
			}
			set
			{
				Size = value;
			}
		}

		#endregion
	}
}
