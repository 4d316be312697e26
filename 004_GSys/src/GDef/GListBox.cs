using System.Windows.Forms;

namespace GDef
{
	public class GListBox : GSys.GSysListBox
	{
		static GListBox()
		{
			InitStatic();
		}
		/// <summary>
		/// Reads the XML into the design data that the base constructor made.
		/// </summary>
		public GListBox(GSys.GXmlElement xml) {
			bool bInz=false;
			try {
				ExecStateFromXmlDoc(xml);
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		public GListBox() {}
		
		private void InitInst() { }
		private static void InitStatic() { }
	}
}
