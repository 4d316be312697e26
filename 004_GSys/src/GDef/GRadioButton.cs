using System.Windows.Forms;

namespace GDef
{
	/// <summary>
	/// Radio button that owns its design data and can load its state from XML at construction.
	/// </summary>
	public class GRadioButton : GSys.GSysRadioButton
	{
		static GRadioButton()
		{
			InitStatic();
		}
		public GRadioButton(GSys.GXmlElement xml) {
			bool bInz=false;
			try {
				InitInst(xml);
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		public GRadioButton() {
			bool bInz=false;
			try {
				InitInst(null);
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		
		private void	InitInst(GSys.GXmlElement xml) {
			// Must come before the XML read, which uses design data first.
			_DsgData=		new GSys.GXmlDsgData(this);
			if (xml!=null)	ExecStateFromXmlDoc(xml);
		}
		private static void InitStatic() { }
	}
}
