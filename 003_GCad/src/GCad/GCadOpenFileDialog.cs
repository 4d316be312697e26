/*
 * Sets a CAD file filter on the base open dialog and, only when the dialog is confirmed, copies
 * the chosen file name into a caller-supplied KString.
 */
using System.Runtime.InteropServices;
using GDef;
using GSys;

namespace GCad
{
	public class GCadOpenFileDialog: GOpenFileDialog
	{
		public GCadOpenFileDialog():base()
		{
			SetCADFilter();
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetFileName(KString* fna)
		{
			bool ok;
			
			ok = Show();
			if (ok)
			{
				GCadString.ToKString(this.FileName,fna);
			}
			return ok;
		}
		
	}

}
