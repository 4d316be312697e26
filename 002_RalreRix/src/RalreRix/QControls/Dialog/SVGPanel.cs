/*
 * Hosts an SVG drawing in a designer panel whose Source is a name that is looked up in the
 * database. Setting Source stores the name, calls Clear, then loads an XML string for that name.
 * It parses the string and looks for an svg element at one of three nesting levels, then hands
 * that element to SourceXml. Like the color picker control, it shares one static RefList and
 * builds a BindTo from its runtime type. It also keeps per-language text and tooltip containers,
 * and UpdateLang writes the chosen language into the base Text.
 */
using System;
using System.Xml;
using System.IO;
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

using Svg;
using Svg.Transforms;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Describes SVGPanel for binding; its list has four names, including "Pictures" in place of
	/// "UpdImm" and "IsEnabled".
	/// </summary>
	public class SVGPanelBindable : IBindable
	{
		public Type Type 
		{
			get
			{
				return typeof(SVGPanel);
			}
		}

		private string[] _bindings = new string[]{
													 "Descriptor",
													 "HelpUrl",
													 "ObjIndex",
													 "Pictures"
												 };

		public IList Bindings { get {return _bindings;} }
	}

	[TypeConverter(typeof(PropertyConverter))]
	[Designer(typeof(RalreRix.QDesigner.SvgPanelDesigner))]

	public class SVGPanel : Svg.SvgPanel, IDialog, ISvgControl
	{
		static private ArrayList refList;
		/// <summary>
		/// Holds the database name last assigned to Source, even when loading that name failed.
		/// </summary>
		private string source;

		static SVGPanel()
		{	
			refList = new ArrayList();

			refList.Add("DsgName");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ForeColor");
			refList.Add("Anchor");
			refList.Add("BorderStyle");
			refList.Add("Source");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("HelpKwd");
		}

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();

		string selLang = "de";

		string xpoName="";
		string helpKwd = "";


		public SVGPanel()
		{
			bindTo = new BindTo(this.GetType());
			// Gives a new panel a 200 by 200 area, which the designer shows before any size is
			// stored.
			this.Size = new Size(200,200);
		}


		[Category("Quindos specific")]    
		[Description("DsgName")]
		public string DsgName
		{
			// Needs the panel to be sited; the setter rejects a name already used in the container
			// and keeps the old one.
			get { return this.Site.Name; }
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

		[Category("Quindos specific")]    
		[Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get {return xpoName;}
			set 
			{
				string nxt=value; 
				// If Util.XpoNameValid returns false, the replacement it wrote into nxt is stored
				// instead of value.
				xpoName = Util.XpoNameValid(value, ref nxt)?value:nxt;
			}
		}

		[Category("Quindos specific")]    
		[Description("Source")]
		public string Source
		{
			get 
			{
				return source;
			}
			// The name is stored and Clear runs before the load is tried, so a failed load leaves
			// the new name in Source without a drawing from it.
			set 
			{
				source = value;
	
				Clear();

				// Any failure in the database lookup, the XML parse or the SourceXml assignment is
				// swallowed, and the setter returns with no error.
				try
				{
					string xmlstr = Designer.DatabaseManager.LoadSysStringFromDBs(source);

					StringReader stringreader = new StringReader(xmlstr);
					XmlDocument xmlDoc;
					xmlDoc = new XmlDocument();
					// A null resolver stops XmlDocument from fetching external DTDs or entities
					// while the string loads.
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(stringreader);

					XmlElement xDocEl = null;
					// Example: <Root><Root><svg/></Root></Root> yields the inner svg,
					// <Root><svg/></Root> yields the svg under Root, and a bare <svg/> document
					// yields its root element.
					XmlElement root = xmlDoc["Root"];
					if (root!=null)
					{
						XmlElement subroot = root["Root"];
						if (subroot!=null)
							xDocEl = subroot["svg"];
						else 
							xDocEl = root["svg"];
					}
					else xDocEl = xmlDoc["svg"];
					// xDocEl is null when Root exists but has no svg child where it is looked for,
					// and that null is passed to SourceXml.
					SourceXml = xDocEl;
				}
				catch 
				{
				}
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
			// Sets the base Text from lngC for lng; nothing else about the drawing is changed.
			base.Text = lngC.Text(lng);
		}



		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}
		#endregion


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
