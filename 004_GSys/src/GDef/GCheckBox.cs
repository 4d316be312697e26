/*
 * Builds a design-time check box. The base constructor leaves the design data null, so InitInst
 * creates it first, because reading XML starts with that design data.
 */
using System.Windows.Forms;

namespace GDef
{
	public class GCheckBox : GSys.GSysCheckBox
	{
		static GCheckBox()
		{
			InitStatic();
		}
		public GCheckBox(GSys.GXmlElement xml) {
			bool bInz=false;
			try {
				InitInst(xml);
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		public GCheckBox() {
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
