/*
 * A status strip that can hold a coordinate system combo box and a tool combo box, each added with
 * a descriptive label, and can enable or disable both together.
 */
using System.Windows.Forms;
using CyveRio;

namespace Apl
{
	public class GStatusStrip : GSys.GSysStatusStrip
	{
		private bool _EnableCsyAndPrbBox;
		private GPRBToolStripComboBox _PrbBox;
		private GCSYToolStripComboBox _CsyBox;

		public GStatusStrip()
		{
			try
			{
				this._EnableCsyAndPrbBox = false;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}
    
		public override bool EnableCsyAndPrbBox 
		{
			get 
			{
				return _EnableCsyAndPrbBox;
			}
			set 
			{
				// Both boxes must already exist through AddCsyBox and AddToolBox, because this
				// setter dereferences them; every set also resets the progress value to 0.
				_EnableCsyAndPrbBox = value;
				this._PrbBox.ComboBox.Enabled = value;
				this._CsyBox.ComboBox.Enabled = value;
				UpdProgBarValue(0);
			}
		}
    
		public override bool EnableCsyBox 
		{
			set 
			{
				this._CsyBox.ComboBox.Enabled = value;
			}
		}
    
		public override void AddCsyBox() 
		{
			GCSYToolStripComboBox b = new GCSYToolStripComboBox();
			this._CsyBox = b;
			this.Items.Add(b);
			AddSimpleLabel("OCSY","Active CoordinateSystem Name");
		}
    
		public override void AddToolBox() 
		{
			GPRBToolStripComboBox b = new GPRBToolStripComboBox();
			this._PrbBox = b;
			this.Items.Add(b);
			AddSimpleLabel("ProbePin","Active Tool Name");
		}
	}
}
