/*
 * Provides a drop-down button for the dialog designer, and DropDownButtonBindable lists the
 * binding names that apply to it. Besides the naming, export-name, help-keyword and language
 * properties shared with the other dialog controls, it shows a picture loaded from the database.
 * The Picture setter loads a bitmap for "Img:" into orgImg, or an svg element for "SVG:" into
 * orgSvg. RecalculatePictureSize then turns whichever source is set into the button's Image, sized
 * by PictureSize or, when PictureSize has a zero side, by the button itself. Setting PictureSize
 * reruns that sizing from the stored source without reloading it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using CyveRio;
using CyveRio.DsgControls;
using RalreRix.QDesigner;
using RalreRix.QControls.Dialog;


namespace RalreRix.QControls.Dialog
{
	public class DropDownButtonBindable : IBindable
	{
		/// <summary>
		/// Binding names offered for DropDownButton. The array is returned as a fixed-size IList,
		/// so adding to it throws.
		/// </summary>
		private string[] _bindings = new string[]{"Descriptor", "HelpUrl", "ObjIndex", "UpdImm", "IsEnabled", "ClickBinding", "ToExecute", "Picture"};

		public DropDownButtonBindable()
		{
		}

		public Type Type
		{
			get{return typeof(DropDownButton);}
		}

		public IList Bindings
		{
			get{return _bindings;}
		}
	}

	/// <summary>
	/// DropDownButton ist von Button abgeleitet und besitzt neben einem normalen Button im unteren Teil einen kleinen
	/// Dreieckspfeil der das Anzeigen weiterer Buttons zur Folge hat.
	/// </summary>
	[Designer(typeof(QControlDesigner)),TypeConverter(typeof(PropertyConverter))]
	public class DropDownButton : CyveRio.DsgControls.DropDownButton , IDialog
	{
		/// <summary>
		/// Built once and shared by every instance; RefList hands out this same list.
		/// </summary>
		private static ArrayList refList;

		static DropDownButton()
		{
			refList = new ArrayList();
			refList.Add("Anchor");
			refList.Add("BindTo");
			refList.Add("DsgName");
			refList.Add("LanguageText");
			refList.Add("Location");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ForeColor");
			refList.Add("FlatAppearance");
			refList.Add("FlatStyle");
			refList.Add("Font");
			refList.Add("TabIndex");
			refList.Add("TabStop");
			refList.Add("TextAlign");
			refList.Add("Picture");
			refList.Add("PictureAlign");
			refList.Add("PictureSize");
			refList.Add("ToolTipText");
			refList.Add("Visible");
			refList.Add("XpoName");
			refList.Add("HelpKwd");
		}

		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();
		private string selLang = "de";

		private BindTo bindTo;

		private string xpoName;
		private string picture;
		/// <summary>
		/// Sources are kept at their original size so each resize scales from them rather than from
		/// an already scaled Image. A successful load sets one of orgImg and orgSvg and clears the
		/// other.
		/// </summary>
		private Image orgImg = null;
		private XmlElement orgSvg = null;
		private Size pictureSize = new Size(0,0);
		/// <summary>
		/// Working size filled in by RecalculatePictureSize. pictureSize keeps the designer's
		/// value, where a zero width or height means "fit to the button".
		/// </summary>
		private Size picSize = new Size(0,0);
		private string helpKwd ="";

		public DropDownButton()
		{
			bindTo = new BindTo(this.GetType());
		}

		[Category("Quindos specific"),Description("DsgName")]
		public string DsgName
		{
			get{return Site.Name;}
			set
			{
				if(Site.Container.Components[value]!=null)
				{
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				Site.Name = value;
			}
		}

		[Category("Quindos specific"),Description("HelpKeyword")]
		public string HelpKwd
		{
			get{return helpKwd;}
			set{helpKwd=value;}
		}

		[Category("Quindos specific"),Description("sprachabhängige Texte"),TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer LanguageText
		{
			get{return lngC;}
			set{lngC=value;}
		}

		[Category("Quindos specific"),Description("sprachabhängige ToolTips"),TypeConverter(typeof(LngTextConverter)), Editor(typeof(NullEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LanguageContainer ToolTipText
		{
			get{return lngT;}
			set{lngT=value;}
		}

		[Category("Quindos specific"),Description("Picture")]
		public string Picture
		{
			get{return picture;}
			set
			{ 
				picture = value; 
				// Cleared first, so a null value or a failed load leaves the button without a
				// picture.
				this.Image = null;
				// Any exception from the database calls, the XML parse or the resize is swallowed.
				// Image then stays cleared and no error is reported.
				try 
				{
					if(picture!=null)
					{
						// A value with neither marker loads nothing and leaves orgImg and orgSvg
						// as they were. Whatever they still hold is redrawn by
						// RecalculatePictureSize below.
						if ( picture.IndexOf("Img:")>-1 )
						{
							orgSvg = null;
							orgImg = Designer.DatabaseManager.LoadImgFromDBs( picture );
						}
						else if ( picture.IndexOf("SVG:")>-1 )
						{
							orgImg = null;
							string result = Designer.DatabaseManager.LoadSysStringFromDBs( picture );
							System.IO.StringReader sReader = new System.IO.StringReader(result);
							XmlDocument xDoc = new XmlDocument();
							// With no resolver, external resources referenced by the XML are not
							// fetched during parsing.
							xDoc.XmlResolver = null;

							xDoc.Load(sReader);

							// The svg element is looked up at Root/Root/svg, then Root/svg, then
							// as the document element. If a Root element exists but neither path
							// holds an svg, orgSvg ends up null and no image is produced.
							XmlElement elem = xDoc["Root"];
							if(elem!=null)
							{
								XmlElement elem2 = elem["Root"];
								if(elem2!=null)
								{
									orgSvg = elem2["svg"];
								}
								else
								{
									orgSvg = elem["svg"];
								}
							}
							else
							{
								orgSvg = xDoc["svg"];
							}
						}
						RecalculatePictureSize();
					}
				}catch{}
			}
		}

		[Category("Quindos specific"),Description("size of picture")]
		public System.Drawing.Size PictureSize
		{
			get{return pictureSize;}
			set
			{
				pictureSize = value;
				// Resizes from the stored source, so a new size needs no database access.
				RecalculatePictureSize();
			}
		}

		[Category("Quindos specific"),Description("alignment of picture")]
		public System.Drawing.ContentAlignment PictureAlign
		{
			// Maps directly onto the inherited ImageAlign, so no separate field is stored.
			get{return this.ImageAlign;}
			set{this.ImageAlign = value;}
		}

		[Category("Quindos specific"),Description("Export Name für Process Instructions")]
		public string XpoName
		{
			get{return xpoName;}
			set
			{
				string clean = value;
				xpoName = (Util.XpoNameValid(value, ref clean)) ? value : clean;
			}
		}

		[Browsable(false)]
		public string SelectedLanguage
		{
			get{return selLang;}
			set{selLang=value;}
		}

		[Browsable(false)]
		public ArrayList RefList
		{
			get{return refList;}
		}

		[ Browsable(false)]
		public BindTo BindTo
		{
			get{ return bindTo; }
			set{ bindTo = value; }
		}

		public void UpdateLang(string lng)
		{
			this.Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e)
		{
		}

		// hier wird nur die Anzeige berechnet
		// die Speicherung der Dimension wird letztlich von PictureSize übernommen
		private void RecalculatePictureSize()
		{
			// The 3-pixel inset applies only when the size is taken from the button, so the
			// picture stays inside the border.
			int frame = 3;
			picSize = pictureSize;
			if( pictureSize.Width==0 || pictureSize.Height==0)
			{
				picSize.Width = Width - frame;
				picSize.Height = Height - frame;
			}

			if( orgImg!=null)
			{
				float orgWdt = orgImg.Width;
				float orgHgt = orgImg.Height;
				float rel = orgWdt/orgHgt;
				// Example: a 200×100 image gives rel 2. With PictureSize (0,0) on a 50×40 button,
				// picSize is 47×37, so wdt = min(37·2, 47) = 47 and hgt = min(47/2, 37) = 23 after
				// truncation. The result is a 47×23 bitmap that keeps the image's proportions and
				// fits the box.
				int wdt = (int)(Math.Min(picSize.Height*rel, picSize.Width));
				int hgt = (int)(Math.Min(picSize.Width/rel, picSize.Height));
				Bitmap bmpNew = new Bitmap(orgImg,wdt,hgt);
				this.Image = bmpNew;
			}
			else if( orgSvg!=null)
			{
				// The SVG is rendered at picSize exactly; no aspect-ratio adjustment is made here.
				this.Image = Svg.SvgToImg.GetImg(orgSvg, picSize.Width, picSize.Height);
			}

		}

		#region IDialog Members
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
