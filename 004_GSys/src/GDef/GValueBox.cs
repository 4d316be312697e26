/*
 * Wraps the base value box; both constructors only run its setup.
 */
using System.Windows.Forms;

namespace GDef
{
	public class GValueBox : GSys.GSysValueBox
	{
		public GValueBox(GSys.GXmlElement xml) {}
		public GValueBox() {}
		
		private void InitInst(GSys.GXmlElement xml) {}
	}
}
