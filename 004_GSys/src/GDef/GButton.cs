/*
 * Builds a design-time button. The base constructor leaves the design data null, so InitInst
 * creates it for this control and, only when XML is given, reads the button's state from it.
 */
using System.Windows.Forms;

namespace GDef
{
	public class GButton : GSys.GSysButton
	{
		static GButton()
		{
			InitStatic();
		}
		public GButton(GSys.GXmlElement xml) {
			bool bInz=false;
			try {
				InitInst(xml);
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		public GButton() {
			bool bInz=false;
			try {
				InitInst(null);
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		
		private void	InitInst(GSys.GXmlElement xml) {
			_DsgData=		new GSys.GXmlDsgData(this);
			if (xml!=null)	ExecStateFromXmlDoc(xml);
		}
		private static void InitStatic() { }
	}
}
