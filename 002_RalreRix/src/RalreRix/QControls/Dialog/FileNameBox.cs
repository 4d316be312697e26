/*
 * A designer control for picking a file or folder, plus a small descriptor that names which of its
 * properties can take bindings. Most properties read and write inherited backing fields directly
 * and add category attributes so the property grid groups them. The control keeps two language
 * containers, one for caption text and one for tooltips, and UpdateLang copies the caption for a
 * chosen language into Text. A static list of property names is shared by every instance through
 * RefList.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

using CyveRio.DsgControls;
using RalreRix.QDesigner;


namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Pairs the FileNameBox type with a fixed list of property names used for binding.
	/// </summary>
	public class FileNameBoxBindable : RalreRix.IBindable 
	{
		/// <summary>
		/// A string array seen through IList has a fixed size, so Add or Remove on Bindings throws
		/// NotSupportedException.
		/// </summary>
		IList _bindings = new string[] {"Descriptor", "HelpUrl", "ObjIndex", "UpdImm", "IsEnabled","ItemList"};
		public Type Type { get { return typeof(FileNameBox); } }
		public IList Bindings {	get { return _bindings; } }
	}

	/// <summary>
	/// Represents a control surface where an user can choose between
	/// SaveFileDialog or OpenFileDialog
	/// </summary>
	[Designer(typeof(RalreRix.QDesigner.QControlDesigner))]
	[TypeConverterAttribute(typeof(RalreRix.QControls.PropertyConverter))]
	public class FileNameBox : CyveRio.DsgControls.ButtonFileNameBox, RalreRix.QControls.IDialog
	{
		/// <summary>
		/// Static, so every FileNameBox returns this same list from RefList, and a change made
		/// through one control shows in all of them.
		/// </summary>
		private static readonly ArrayList refList = new ArrayList();
		/// <summary>
		/// Runs once, before the first use of the type, so the list is filled before any instance
		/// reads it.
		/// </summary>
		static FileNameBox()
		{
			refList.Add("Anchor");
			refList.Add("AllowRecentList");
			refList.Add("AllowDrop");
			refList.Add("BackColor");
			refList.Add("BindTo");
			refList.Add("CheckFileExists");
			refList.Add("DsgName");
			refList.Add("Location");
			refList.Add("Folder");
			refList.Add("Font");
			refList.Add("ForeColor");
			refList.Add("Filter");
			refList.Add("FilterIndex");
			refList.Add("InitialDir");
			refList.Add("InitialFileName");
			refList.Add("RootFolder");
			refList.Add("SelectedPath");
			refList.Add("SaveBox");
			refList.Add("ShowNewFolderButton");
			refList.Add("Size");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("XpoName");	
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("MaxDropDownItems");
			refList.Add("HelpKwd");
			refList.Add("DialogStyle");
		}

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();

		string   selLang = "de";
		string xpoName = "";
		string helpKwd = "";
		private BindTo bindTo;

		public FileNameBox() 
		{
			// Uses the runtime type, so a subclass gets a BindTo built for itself rather than for
			// FileNameBox.
			this.bindTo = new BindTo(this.GetType());
			this.Size = new System.Drawing.Size(300,21);
		}

		[Category("Quindos specific")]
		[Description("DsgName")]
		public string DsgName{
			get {
				// Needs a site: outside a designer container Site is null and this throws
				// NullReferenceException.
				return Site.Name;
			}
			set{
				// A taken name leaves the site name unchanged and only shows a message. Entering
				// the current name again finds this component itself and so also shows the
				// message.
				if (Site.Container.Components[value] != null)
				{
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
				}
				else
					Site.Name = value;
			}
		}

		[Description("HelpKeyword")]
		[Category("Quindos specific")]
		public string HelpKwd
		{
			get{return helpKwd;}
			set{helpKwd = value;}
		}

		[Description("sprachabhängige Texte")]
		[TypeConverter(typeof(LngTextConverter))]
		[Category("Quindos specific")]
		[Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer LanguageText
		{
			get{ return lngC;}
			set{lngC = value;}
		}
		
		
		[Description("sprachabhängige ToolTips")]
		[TypeConverter(typeof (LngTextConverter))]
		[Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Quindos specific")]
		public LanguageContainer ToolTipText
		{
			get{ return lngT;}
			set{lngT = value;}
		}

		[Description("Export Name für Process Instructions")]
		[Category("Quindos specific")]
		public string XpoName{
			get { return xpoName; }
			set{
				string outName = value;
				// XpoNameValid gets a ref copy of the value. When it returns true the original
				// value is kept; otherwise whatever it wrote into outName is stored.
				xpoName = Util.XpoNameValid(value, ref outName) ? value : outName;
			}
		}

		#region FileNameBox

		/// <summary>
		/// The settings from here on map one to one onto inherited fields, with no checks on the
		/// values.
		/// </summary>
		[Category("Quindos specific")]
		public FileDialogStyle DialogStyle
		{
			get
			{
				return _DialogStyle;
			}
			set
			{
				_DialogStyle = value;
			}
		}

		[Category("Quindos specific")]
		public bool AllowRecentList
		{
			get
			{
				return _AllowRecentList;
			}
			set
			{
				_AllowRecentList = value;
			}
		}
		[Category("Quindos specific FolderDialog")]
		public bool ShowNewFolderButton
		{
			get
			{
				return _ShowNewFolderButton;
			}
			set
			{
				_ShowNewFolderButton = value;
			}
		}
		[Category("Quindos specific FolderDialog")]
		public string SelectedPath
		{
			get
			{
				return _SelectedPath;
			}
			set
			{
				_SelectedPath = value;
			}
		}
		[Category("Quindos specific FolderDialog")]
		public Environment.SpecialFolder RootFolder
		{
			get
			{
				return _RootFolder;
			}
			set
			{
				_RootFolder = value;
			}
		}
		[Category("Quindos specific FileDialog")]
		public bool CheckFileExists
		{
			get
			{
				return _CheckFileExists;
			}
			set
			{
				_CheckFileExists = value;
			}
		}
		[Category("Quindos specific FileDialog")]
		public int FilterIndex
		{
			get
			{
				return _FilterIndex;
			}
			set
			{
				_FilterIndex = value;
			}
		}
		[Description("Text (*.txt)|*.txt")]
		[Category("Quindos specific FileDialog")]
		public string Filter
		{
			get
			{
				return _Filter;
			}
			set
			{
				_Filter = value;
			}
		}
		[Category("Quindos specific FileDialog")]
		public string InitialFileName
		{
			get
			{
				return _InitialFileName;
			}
			set
			{
				_InitialFileName = value;
			}
		}
		[Category("Quindos specific FileDialog")]
		public string InitialDir
		{
			get
			{
				return _InitialDir;
			}
			set
			{
				_InitialDir = value;
			}
		}

		/// <summary>
		/// SaveBox and Folder always read false and discard any assigned value, yet both stay in
		/// refList.
		/// </summary>
		[Browsable(false)]
		public bool SaveBox
		{
			get
			{
				return false;
			}
			set
			{

			}
		}
		[Browsable(false)]
		public  bool Folder
		{
			get
			{
				return false;
			}
			set
			{

			}
		}
		#endregion

		#region IDialog Members

		[Browsable(false)]
		public string SelectedLanguage
		{
			get
			{
				// Defaults to "de" until set.
				return selLang;
			}
			set
			{
				selLang = value;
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
			get
			{
				return this.bindTo;
			}
			set
			{
				this.bindTo = value;
			}

		}

		public void UpdateLang(string lng)
		{
			// Only the caption changes here; the tooltip container lngT is not applied.
			Text = lngC.Text(lng);
		}

		/// <summary>
		/// Does nothing, so property grid edits trigger no extra work in this control.
		/// </summary>
		public void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
		}
		#endregion

		#region IDialog Member

		
		/// <summary>
		/// Explicit interface members forward to the Control properties, so IDialog callers see the
		/// same Location and Size as the designer.
		/// </summary>
		Point IDialog.Location 
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		Size IDialog.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}
		#endregion
	}
}
