/*
 * Adapts Svg.SvgButton as a designer button whose picture is an SVG element loaded by name through
 * Designer.DatabaseManager. Setting Source stores the name, finds the svg element in the loaded
 * XML and hands it to the base class through SourceXml. SvgSize reads and writes the base SvgWidth
 * and SvgHeight as one Size. SVGButtonBindable pairs the control type with its binding names,
 * including the click-related ones, and the static RefList lists the exposed property names.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Svg;
using CyveRio.DsgControls;
using Util = CyveRio.DsgControls.Util;



namespace RalreRix.QControls.Dialog
{

	public class SVGButtonBindable: IBindable
	{
		#region IBindingControl Members
		/// <summary>
		/// Bindings returns this fixed-size array itself, so callers cannot add or remove names
		/// through the IList.
		/// </summary>
		private string[] _bindings = new string[] { "Descriptor", "HelpUrl", "ObjIndex", "UpdImm", "IsEnabled", "ClickBinding", "OnClicked", "OnClickedEmpty", "ToExecute", "Picture" };
		public Type Type { get { return typeof(SVGButton); } }
		public IList Bindings { get { return _bindings; } }

		#endregion
		public SVGButtonBindable()
		{
		}
	}

	/// <summary>
	/// Summary description for SVGButton.
	/// </summary>
	[TypeConverter(typeof(PropertyConverter))]
	[System.ComponentModel.Designer(typeof(RalreRix.QDesigner.SvgButtonDesigner))]
	public class SVGButton : Svg.SvgButton, IDialog, ISvgControl
	{
		/// <summary>
		/// Built once in the static constructor and shared by every instance through RefList.
		/// </summary>
		private static ArrayList refList;

		static SVGButton()
		{
			refList = new ArrayList();
			refList.Add("Action");
			refList.Add("DsgName");
			refList.Add("LanguageText");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ForeColor");
			refList.Add("FlatStyle");
			refList.Add("Font");
			refList.Add("BindTo");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("Anchor");
			refList.Add("Source");
			refList.Add("TextAlign");
			refList.Add("ImageAlign");
			refList.Add("SvgSize");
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
		private string source;
		private BindTo bindTo;
		private ButtonAction action;

		public SVGButton()
		{
			bindTo = new BindTo(GetType());
			// These defaults put the caption below a centered picture.
			TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
		}

		[Category("Quindos specific")]
		[Description("DsgName")]
		public string DsgName 
		{
			// Requires a sited control, as Site and Site.Container are read directly; a name used
			// by another component is refused with a message and the current name stays.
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

		[Category("Quindos specific")]
		[Description("sprachabhängige Texte")]
		[TypeConverter(typeof(CyveRio.DsgControls.LngTextConverter))]
		[EditorAttribute(typeof(CyveRio.DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer LanguageText
		{
			set
			{
				lngC = value;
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
				// A value rejected by Util.XpoNameValid is replaced by the name it wrote into
				// newXpoName.
				xpoName = Util.XpoNameValid(value, ref newXpoName) ? value : newXpoName;
			}
			get
			{
				return xpoName;
			}
		}


		[Category("Quindos specific")]
		[Description("Action of Button")]
		public ButtonAction Action 
		{
			set { action = value; }
			get { return action; }
		}

		[Category("Quindos specific")]
		[Description("Source")]
		public string Source
		{
			get { return source; }
			set 
			{
				// While no source has been set yet (null or empty), the drawing box defaults to
				// the control size less 10 in each dimension, e.g. an 80x60 button gets 70x50;
				// later assignments keep the existing SvgSize.
				if (source == null || source.Length == 0)
				{
					SvgWidth = Width -10;
					SvgHeight = Height - 10;
				}
				// Stored before loading, so Source reports the new name even when loading fails
				// and SourceXml then keeps its old element.
				source = value;
				try
				{
					string content = Designer.DatabaseManager.LoadSysStringFromDBs(source);
					StringReader r = new StringReader(content); 
					XmlDocument doc = new XmlDocument();
					// Without a resolver, no external DTDs or entities named in the stored text
					// are fetched.
					doc.XmlResolver = null;
					doc.Load(r);
					XmlElement xSvg = null;
					// Looks for svg under Root/Root, then under Root, then as the document
					// element; if it is not found there, SourceXml is set to null.
					XmlElement xRoot = doc["Root"];
					if (xRoot != null)
					{
						XmlElement xComp = xRoot["Root"];
						if (xComp != null)
						{
							xSvg = xComp["svg"];
						}
						else
						{
							xSvg = xRoot["svg"];
						}
					}
					else
					{
						xSvg = doc["svg"];
					}
					SourceXml = xSvg;
				}
				catch
				{
				}
			}
		}

		[Category("Quindos specific")]
		[Description("SvgSize")]
		public System.Drawing.Size SvgSize
		{
			get 
			{
				return new System.Drawing.Size((int)SvgWidth,(int)SvgHeight); 
			}
			set 
			{
				SvgWidth = value.Width;
				SvgHeight = value.Height;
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

		public void UpdateLang(string lng)
		{
			Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
		}

		#region IDialog Members

		/// <summary>
		/// These explicit IDialog members forward to the control's own Location and Size.
		/// </summary>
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
