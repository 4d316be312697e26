/*
 * Wraps an XML color-table node together with its QdsName attribute, which also serves as its
 * display text. Parse reads a node, and Format appends a new one.
 */
using System.Xml;
using System.Drawing.Design;

using System.Windows.Forms;
using System.Windows.Forms.Design ;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization ;
namespace RalreRix.QControls
{
	#region ColorTable
	[TypeConverter(typeof(ObjectConverterPureXml))]
	public class ColorTable
	{
		public ColorTable(){}

		public ColorTable(XmlNode xn)
		{					
			Parse(xn);
		}

		public XmlNode ColorTableNode
		{
			get { return colorTable;}
			set {Parse(value);}
		}

		#region otherProperties
	

		[Description("QdsName")]
		[Category("Quindos specific")]
		[Browsable(true)]
		
		public string QdsName
		{
			get {return qdsName;}
			set {qdsName = value;}
		}

		#endregion otherProperties
		#region Misc

		public override string ToString()
		{
			return QdsName;
		}

		/// <summary>
		/// A missing attribute is ignored and the earlier qdsName is kept, but the node is stored
		/// in either case.
		/// </summary>
		public virtual void Parse(XmlNode xn)
		{
			try
			{  
				this.qdsName= xn.Attributes.GetNamedItem("QdsName").Value;										
			}
			catch
			{
			}										
			this.colorTable=xn;						
		}
		public virtual void Format(XmlNode xn)
		{			
			XmlElement xctn= xn.OwnerDocument.CreateElement("ColorTable");				
			xn.AppendChild(xctn);
			// Names of four characters or fewer are not written: "Blue" is skipped, while "Blue1"
			// is written.
			if (this.qdsName!= null && this.qdsName.Length>4)
			{
				xctn.SetAttribute("QdsName",this.qdsName);
			}	
		}


		#endregion Misc
		#region Data

		private XmlNode colorTable;
		private string qdsName;
		#endregion Data
	}
	#endregion
}
