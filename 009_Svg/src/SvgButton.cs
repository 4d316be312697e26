/*
 * A flat Windows Forms button that shows an SVG picture rendered to a bitmap, taken either from a
 * file path or from an XML node. Setting either source renders the image at once. The two size
 * properties re-render from whichever source is set, and use the file when both are. Width and
 * height start at zero and, the first time a source is set, default to the button's size minus 10
 * pixels, so the button's size at that moment decides the picture's size.
 */
using System.IO;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace Svg
{
	[ToolboxItem(true)]
		[ToolboxBitmap(typeof(SvgButton))]
    
	public class SvgButton : System.Windows.Forms.Button
	{
		private string fileName = null;
		private XmlNode svgNode = null;
		private float svgWidth = 0f;
		private float svgHeight = 0f;

		public SvgButton() : base()
		{
			base.FlatStyle = FlatStyle.Flat;
		}

		/// <summary>
		/// Path to svg-File
		/// </summary>
		[DescriptionAttribute("Path to the svg-File")]
			[Bindable(true)]
			
			[Category("Svg Image")]


		public string SourceFile
		{
			get {return fileName;}
			set
			{
				fileName = value;
				// A null path only clears the stored name; the image already shown stays.
				if (fileName != null)
				{
					// Zero means no size chosen yet; for example, an 85 by 30 button gets a 75 by
					// 20 image.
					if (svgWidth == 0)
						svgWidth = this.Width - 10;
					if (svgHeight == 0)
						svgHeight = this.Height - 10;
					
					base.Image = SvgExec.GetImage(fileName, svgWidth, svgHeight);
					this.Invalidate();
				}
			}
		}


		[Category("Svg Image")]
		[Description("XmlNode which represents the svg description")]
			[Bindable(true)]

		
		public XmlNode SourceXml 
		{
			get {return svgNode;}
			set
			{
				svgNode = value;
				if (svgNode != null)
				{
					// As for a file, the image size defaults to the button size minus 10.
					if (svgWidth == 0)
						svgWidth = this.Width - 10;
					if (svgHeight == 0)
						svgHeight = this.Height - 10;
					base.Image = SvgToImg.GetImg(svgNode, (int)svgWidth, (int)svgHeight);
				}
				this.Invalidate();
			}
		}

		[DefaultValue(0f)]
			[Category("Svg Image")]
			[DescriptionAttribute("width of the svg image")]
			[Bindable(true)]

		public float SvgWidth
		{
			get { return svgWidth; }
			set 
			{
				// Zero or negative values are ignored, so a size cannot be set back to the unset
				// zero.
				if (value > 0)
				{				
					svgWidth = value;
					if (fileName != null)
					{
						base.Image = SvgExec.GetImage(fileName, svgWidth, svgHeight);
					}
					else if (svgNode != null)
					{
						base.Image = SvgToImg.GetImg(svgNode, (int)svgWidth, (int)svgHeight);
					}
					this.Invalidate();
				}
			}
		}

		[DefaultValue(0f)]
			[Category("Svg Image")]
			[DescriptionAttribute("height of the svg image")]
			[Bindable(true)]

		public float SvgHeight
		{
			get { return svgHeight; }
			set 
			{
				if (value > 0)
				{				
					svgHeight = value;
					if (fileName != null)
					{
						base.Image = SvgExec.GetImage(fileName, svgWidth, svgHeight);
					}
					else if (svgNode != null)
					{
						base.Image = SvgToImg.GetImg(svgNode, (int)svgWidth, (int)svgHeight);
					}
					this.Invalidate();
				}
			}
		}

	}
}
