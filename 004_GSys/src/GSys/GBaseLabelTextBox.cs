/*
 * Abstract label text box that sends its XML state in both directions to the shared GSysControl. A
 * static table of property names is built once for the type from the IdProp enum names.
 */
using System;
using System.Windows.Forms;
using CyveRio.DsgControls;


namespace GSys
{
	public abstract class GBaseLabelTextBox : ActionLabelTextBox
	{
		enum IdProp
		{
			PIdLabelText,
			PIdLabelWidth,
			PIdLabelBackColor,
			PIdTextBackColor,
			PIdBorderStyle,
			PIdReadOnly,
			PIdAllowDrop,
			PIdMultiline,
			PIdScrollBars,
			PIdTextAlign,
			PIdLabelTextAlign,			
			PIdPasswordChar,
			PIdLabelFont,
			PIdTextFont			
		};
		
		static GXmlEnumProps _Props;
		
		static GBaseLabelTextBox()
		{
			InitStatic();
		}
		
		public GBaseLabelTextBox()
		{
		}
		
		/// <summary>
		/// Mirror of ExecStateToXmlDoc: the shared control state is read.
		/// </summary>
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
		    GSysCtrl.StateFromXmlDoc(inxml);
		}
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			GSysCtrl.StateToXmlDoc(inxml, fmt);	
		}
		
		static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			
			// Enum.GetNames returns names in the order of their values, so each name's index
			// equals its IdProp value.
			_Props.Props = Enum.GetNames(typeof(GBaseLabelTextBox.IdProp));
		}
	}
}
