/*
 * Base class for the design-time menu text boxes. XML state is read and written entirely through
 * the shared GSysCtrl. A static table, built once from the two enums, lists the XML property and
 * attribute names this class recognizes.
 */
using System;
using System.Windows.Forms;
using CyveRio.DsgControls;

namespace GSys
{
	public abstract class GBaseMenuTextBox : ActionControlBase3
	{
		enum IdProp
		{
			PIdLabelText,
			PIdLabelWidth,
			PIdLabelBackColor,
			PIdLabelForeColor,
			PIdTextBackColor,
			PIdTextForeColor,
			PIdBorderStyle,
			PIdBackColorActive,
			PIdReadOnly,
			PIdAllowDrop,
			PIdMultiline,
			PIdScrollBars,
			PIdTextAlign,
			PIdLabelTextAlign,
			PIdLabelBold,
			PIdShowActiveMarker,
			PIdFlatStyle,
			PIdFlatAppearanceButton,
			PIdFlatAppearanceText
		};

		enum IdAttr
		{
			AIdAction
		};

		static GXmlEnumProps _Props;

		static GBaseMenuTextBox()
		{
			InitStatic();
		}
		public GBaseMenuTextBox()
			: base()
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
			// Enum.GetNames returns names in value order, so index i holds the name of value i.
			_Props.Props = Enum.GetNames(typeof(IdProp));
			_Props.Attrs = Enum.GetNames(typeof(IdAttr));
		}
	}
}
