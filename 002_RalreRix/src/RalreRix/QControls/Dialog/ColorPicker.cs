/*
 * Wraps the base color picker as a designer control that can also show a picture loaded through
 * Designer.DatabaseManager, either as a bitmap or as an SVG element. Setting Picture loads the
 * source into orgImg or orgSvg. RecalculatePictureSize then turns whichever is set into the shown
 * Image, sized by PictureSize or, when that is zero, by the control. ColorPickerBindable pairs the
 * control type with the binding names it accepts, and the static RefList holds a fixed set of
 * property names shared by every instance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using CyveRio.DsgControls;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Svg;
using System.Drawing;
using Util = CyveRio.DsgControls.Util;


namespace RalreRix.QControls.Dialog
{

	public class ColorPickerBindable: IBindable
	{
		#region IBindingControl Members
		/// <summary>
		/// Bindings returns this array as it is; an array is fixed-size, so callers can read or
		/// replace entries, but Add or Remove throws NotSupportedException.
		/// </summary>
		private string[] _bindings = new string[] { "Descriptor", "HelpUrl", "ObjIndex", "UpdImm", "IsEnabled", "Picture" };
		public Type Type { get { return typeof(ColorPicker); } }
		public IList Bindings { get { return _bindings; } }

		#endregion
		public ColorPickerBindable()
		{
		}
	}

	/// <summary>
	/// Summary description for ColorPicker.
	/// </summary>
	[TypeConverter(typeof(PropertyConverter))]
	[System.ComponentModel.Designer(typeof(RalreRix.QDesigner.QButtonDesigner))]
	public class ColorPicker : CyveRio.DsgControls.ColorPicker, IDialog, IPictureControl
	{
		/// <summary>
		/// Filled once in the static constructor; RefList hands out this same instance, so a change
		/// made through one control shows in all of them.
		/// </summary>
		private static ArrayList refList;

		static ColorPicker()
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
			refList.Add("TextAlign");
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
		private System.Drawing.Image orgImg;
		private System.Xml.XmlElement orgSvg;
		private Size pictureSize = new Size(0,0);
		private Size picSize = new Size(0,0);
		private string helpKwd = "";

		public ColorPicker()
		{
			bindTo = new BindTo(GetType());
		}

		[Category("Quindos specific")]
		[Description("DsgName")]
		public string DsgName 
		{
			// Works only while the control is sited in a design container, since Site and
			// Site.Container are read directly; a name already used by another component is
			// rejected with a message and the old name stays.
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

		[Category("Quindos specific")]
		[Description("HelpKeyword")]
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
		[Description("Picture")]
		public string Picture
		{
			get{return picture;}
			set
			{
				picture = value;
				// Cleared first, so a failed load below leaves no picture; a null value throws
				// inside the try and is swallowed the same way.
				Image = null;
				try
				{
					// The markers are searched anywhere in the string, and "Img:" wins when both
					// appear. A value with neither leaves orgImg and orgSvg as they were, so the
					// recalculation below redraws the earlier source.
					if (picture.IndexOf("Img:") > -1)
					{
						orgSvg = null;
						orgImg = Designer.DatabaseManager.LoadImgFromDBs(picture);
					}
					else if (picture.IndexOf("SVG:") > -1)
					{
						orgImg = null;
						string content = Designer.DatabaseManager.LoadSysStringFromDBs(picture);
						StringReader r = new StringReader(content); 
						XmlDocument doc = new XmlDocument();
						// With no resolver, the parser fetches no external DTDs or entities
						// referenced by the stored text.
						doc.XmlResolver = null;
						doc.Load(r);
						// The svg element is looked up at three depths: Root/Root/svg, then
						// Root/svg, then svg as the document element; if it is not found, orgSvg
						// is null.
						XmlElement xRoot = doc["Root"];
						if (xRoot != null)
						{
							XmlElement xSvg = xRoot["Root"];
							if (xSvg != null)
							{
								orgSvg = xSvg["svg"];
							}
							else
							{
								orgSvg = xRoot["svg"];
							}
						}
						else
						{
							orgSvg = doc["svg"];
						}
					}
					RecalculatePictureSize();
				}
				catch
				{}

				}
		}

		[Category("Quindos specific")]
		[Description("size of picture")]
		public Size PictureSize
		{
			get { return pictureSize; }
			set 
			{
				pictureSize = value;
				RecalculatePictureSize();
			}
		}
		
		[Category("Quindos specific")]
		[Description("alignment of picture")]
		public System.Drawing.ContentAlignment PictureAlign 
		{
			get {return ImageAlign;}
			set {ImageAlign = value;}
		}
		
		[Category("Quindos specific")]
		[Description("Export Name für Process Instructions")]
		public string XpoName
		{
			set
			{
				string newXpoName = value;
				// Util.XpoNameValid may rewrite newXpoName; when it reports the given value
				// invalid, the rewritten name is stored instead.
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

		public void UpdateLang(string lng)
		{
			Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{

		}

		private void RecalculatePictureSize()
		{
			// The target box is PictureSize, or the control size less this border in each
			// dimension when either PictureSize dimension is zero.
			int border = 3;
			picSize = pictureSize;

			if (pictureSize.Width == 0 || pictureSize.Height == 0)
			{
				picSize.Width = Width-border;
				picSize.Height = Height-border;
			}

			if (orgImg != null)
			{
				float width = orgImg.Width;
				float height = orgImg.Height;
				float ratio = (float)width/height;
				// Scales to the largest size that fits the box at the image's aspect ratio.
				// Example: a 200x100 image (ratio 2) in a 50x40 box gives min(40*2, 50) = 50 by
				// min(50/2, 40) = 25, so 50x25.
				int newWidth = (int)Math.Min(picSize.Height*ratio,picSize.Width);
				int newHeight = (int)Math.Min(picSize.Width/ratio,picSize.Height);
				Image image = new Bitmap(orgImg, newWidth, newHeight);
				Image = image;
				return;
			}
			else if (orgSvg != null)
			{
				// The SVG is passed the whole box size; no aspect ratio is computed here.
				Image = SvgToImg.GetImg(orgSvg, picSize.Width, picSize.Height);
			}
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
