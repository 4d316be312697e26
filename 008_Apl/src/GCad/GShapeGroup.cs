using System;
using System.Runtime.InteropServices;


namespace GCad
{
	/// <summary>Cshared's [KOCGroup] class binder.
	/// </summary>
	public partial class GShapeGroup : IDisposable
	{
		private unsafe OCAS.KOCGroup* _myGroup;

		public virtual unsafe OCAS.KOCGroup* Group => _myGroup;

		/// <summary>Compares two groups to see if they are the same</summary>
		/// <param name="grp">comparison group</param>
		/// <returns>true if this group is the same as the parameter group</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsSame(GShapeGroup grp)
		{
			// Two wrappers count as the same group when their native groups share the same page
			// value.
			return Group->page == grp.Group->page;
		}

		public void Dispose()
		{
			Dispose(true);
			// Finalization is skipped once Dispose(true) has run.
			GC.SuppressFinalize(this);
		}
	}
}
