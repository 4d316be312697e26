/*
 * Supplies the concrete colour-picker layer in GSys. A static constructor builds a name table once
 * from the IdProp and IdAttr enums. XML state is read and written only through the shared
 * GSysCtrl, so this control adds no state of its own to the document.
 */
#pragma warning disable CS0108
using System;
using System.Windows.Forms;
using CyveRio.DsgControls;

using GSys;

namespace GSys
{
	//--------- GSys.GBaseComboColorPicker ---------

	public abstract partial class GBaseComboColorPicker : SysComboColorPickerBase
		{
		  /// <summary>
		  /// Its single name becomes the Attrs list of _Props.
		  /// </summary>
		  private enum IdAttr { AIdNoOp }

		#region statics

		private static GXmlEnumProps _Props;
		private enum IdProp
		{
			PIdMaxDropDownItems
		};

		static GBaseComboColorPicker()
			{
			InitStatic ();
			}

		#endregion

		#region contructors

		public GBaseComboColorPicker()
			{
			}

		#endregion

		#region virtual instance methods

		/// <summary>
		/// Mirror of ExecStateToXmlDoc: the shared control state is read.
		/// </summary>
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
		    // Reading is delegated in full to the shared control object, as writing is.
		    GSysCtrl.StateFromXmlDoc(inxml);
		}
		protected override void	ExecStateToXmlDoc(GXmlElement inxml,
												NumberFormat fmt)
			{
			GSysCtrl.StateToXmlDoc (inxml, fmt);
			}

		#endregion

		#region private statics

		private static void InitStatic()
			{
			_Props = new GXmlEnumProps ();
			// Enum.GetNames orders the names by their enum value, so position 0 is
			// PIdMaxDropDownItems.
			_Props.Props = System.Enum.GetNames (typeof(IdProp));
			_Props.Attrs = System.Enum.GetNames (typeof(IdAttr));
			}

		#endregion

		}

	}
#pragma warning restore CS0108
