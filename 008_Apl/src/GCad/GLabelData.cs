/*
 * Tree node that holds a native label pointer. Both disposal paths end in Deallocate, because
 * Destroy only forwards to it.
 */
using System;
using OCAS;
using System.Windows.Forms;

namespace GCad
{
	public partial class GLabelData : TreeNode, IDisposable
	{
		private unsafe KOCTDFLabel* _label;
		
		private void Destroy()
		{
			Deallocate();
		}
		
		public virtual unsafe KOCTDFLabel* Label
		{
			get
			{
				return _label;
			}
		}
		
		protected virtual new void Dispose(bool disposing)
		{
			if (disposing)
			{
				Destroy();
				return;
			}
			Deallocate();
		}
		
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
