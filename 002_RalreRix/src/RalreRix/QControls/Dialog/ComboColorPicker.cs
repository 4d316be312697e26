/*
 * Wraps a designer color combo box so it can be placed, named, bound and translated in a form
 * designer. The static constructor fills one RefList of property names, which every instance
 * shares. The instance constructor creates a BindTo keyed on the runtime type. LanguageText and
 * ToolTipText hold per-language text, and UpdateLang copies the text for a given language into the
 * base Text. ComboColorPickerBindable is a separate descriptor that names this control type and
 * the properties it can bind.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;

using System.Drawing;
using System.Drawing.Imaging;
using CyveRio.DsgControls;
using RalreRix;
using RalreRix.QDesigner;
using RalreRix.QControls;
using RalreRix.QControls.PropertyFormatter;
using RalreRix.QControls.Dialog;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Pairs the ComboColorPicker type with a fixed list of five bindable property names, which
	/// Bindings returns in declaration order.
	/// </summary>
	public class ComboColorPickerBindable : IBindable
	{
		public Type Type 
		{
			get
			{
				return typeof(ComboColorPicker);
			}
		}

		private string[] _bindings = new string[]{
													 "Descriptor",
													 "HelpUrl",
													 "ObjIndex",
													 "UpdImm",
													 "IsEnabled",
												 };

		public IList Bindings { get {return _bindings;} }
	}

	[TypeConverter(typeof(PropertyConverter))]
	[Designer(typeof(RalreRix.QDesigner.QButtonDesigner))]

	public class ComboColorPicker : CyveRio.DsgControls.ComboColorPicker, IDialog
	{
		/// <summary>
		/// Static, so one list instance is returned by RefList for every ComboColorPicker.
		/// </summary>
		static private ArrayList refList;

		/// <summary>
		/// Runs once before the type is first used, so RefList is filled before any instance can
		/// read it.
		/// </summary>
		static ComboColorPicker()
		{	
			refList = new ArrayList();
			refList.Add("Anchor");
			refList.Add("BindTo");
			refList.Add("DsgName");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ForeColor");
			refList.Add("FlatStyle");
			refList.Add("Font");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("HelpKwd");
			refList.Add("ColorFilter");
			refList.Add("CustomColors");
			refList.Add("MaxDropDownItems");
		}

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();

		string selLang = "de";
		string helpKwd = "";

		public ComboColorPicker()
		{
			// Uses GetType() rather than typeof, so a subclass gets a BindTo keyed on its own
			// type.
			bindTo = new BindTo(this.GetType());
		}


		[Category("Quindos specific")]    
		[Description("DsgName")]
		public string DsgName
		{
			// Reads through Site, so this and the setter need the control to be sited in a
			// container first.
			get { return this.Site.Name; }
			// A name already held by another component in the same container shows a message and
			// returns, leaving the current name unchanged.
			set 
			{ 
				if (this.Site.Container.Components[value]!=null) 
				{
					MessageBox.Show(value.ToString()+Util.GetLng(" already exists!"));
					return;
				}
				this.Site.Name = value;
			}
		}
	
		[Category("Quindos specific")]  
		[Description("HelpKeyword")]
		public string HelpKwd
		{
			get {return helpKwd;}
			set {helpKwd = value;}
		}
		
		[Category("Quindos specific")]    
		[Description("sprachabhängige Texte")]
		[Editor(
			 typeof(NullEditor),
			 typeof(UITypeEditor))]
		[TypeConverter(typeof(LngTextConverter))]
		public LanguageContainer LanguageText
		{
			get 
			{
				return lngC;
			} 
			set 
			{
				lngC = value;
			}
		}

		[Category("Quindos specific")]    
		[Description("sprachabhängige ToolTips")]
		[Editor(
			 typeof(NullEditor),
			 typeof(UITypeEditor))]
		[TypeConverter(typeof(LngTextConverter))]
		public LanguageContainer ToolTipText
		{
			get 
			{
				return lngT;
			} 
			set 
			{
				lngT = value;
			}
		}

		string xpoName;
		[Category("Quindos specific")]    
		[Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get {return xpoName;}
			set 
			{
				string nxt=value; 
				// Keeps value when Util.XpoNameValid returns true; otherwise stores whatever the
				// call wrote into nxt, which starts as value.
				xpoName = Util.XpoNameValid(value, ref nxt)?value:nxt;
			}
		}


		#region IDialog Member

		[Browsable(false)]
		public string SelectedLanguage
		{
			get 
			{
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
			get{return refList;}
		}

		BindTo bindTo;
		[Browsable(false)]
		public BindTo BindTo
		{
			get {return bindTo;}
			set {bindTo = value;}
		}

		public void UpdateLang(string lng)
		{
			// Replaces the base Text with lngC's entry for lng; the tooltip container lngT is not
			// applied here.
			base.Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}
		#endregion

		// IDialog

		Point IDialog.Location 
		{
			get {return this.Location;}
			set {this.Location = value;}
		}
		Size IDialog.Size
		{
			get{return Size;}
			set {Size = value;}
		}

	}
}
