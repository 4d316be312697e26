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
		/// Reads the XML directly; design data is null here, so reading starts without it.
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
		/// <summary>
		/// Creates no design data, so the design data members are unusable on this instance.
		/// </summary>
		public GListBox() {}
		
		private void InitInst() { }
		private static void InitStatic() { }
	}
}
