/*
 * Shows a save-file dialog and, only when the user confirms, copies the chosen file name into the
 * caller's KString.
 */
using GSys;
using GDef;

namespace GCad
{
	public class GCadSaveFileDialog : GSaveFileDialog
	{
		public GCadSaveFileDialog()
		{

		}

		///////////////////////////////////////////////////////////
		public unsafe bool GetFileName(KString* fna)
		{
			bool retVal = Show();
			if ( retVal )
			{	GCadString.ToKString(this.FileName, fna);
			}
			return retVal;
		}

	}
}
