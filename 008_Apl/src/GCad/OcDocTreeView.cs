using System;
using System.Windows.Forms;
using OCAS;

namespace GCad
{
	/// <summary>
	/// The document page of the CAD trees: one node for each document of the session, captioned
	/// with its name; it follows the session's adds, removes and selection. Selection and the
	/// current document come from OcTreeView.
	/// </summary>
	public class OcDocTreeView : OcTreeView
	{
		private OcMultipleTreeView _owner;

		public unsafe OcDocTreeView(OcMultipleTreeView owner)
		{
			_owner = owner;
			GSession s = GCadStatic.Session();
			for (GSessionIterator i = new GSessionIterator(s); i.MoveNext(); )
				Add(i.Current);
			s.DocumentAdded += new GDocumentHandler(WhenDocAdded);
			s.DocumentRemoved += new GDocumentHandler(WhenDocRemoved);
			s.SelectedDocChanged += new GDocumentHandler(WhenSelDocChanged);
		}

		protected override unsafe void Dispose(bool disposing)
		{
			GSession s = GCadStatic.Session();
			s.DocumentAdded -= new GDocumentHandler(WhenDocAdded);
			s.DocumentRemoved -= new GDocumentHandler(WhenDocRemoved);
			s.SelectedDocChanged -= new GDocumentHandler(WhenSelDocChanged);
			base.Dispose(disposing);
		}

		// Session events may come from the kernel's thread: the nodes change on the tree's own.
		private void OnOwnThread(MethodInvoker m)
		{
			if (InvokeRequired) Invoke(m); else m();
		}
		private unsafe void WhenDocAdded(object source, KOCXDEDoc* doc) { IntPtr d = (IntPtr)doc; OnOwnThread(() => Add((KOCXDEDoc*)d)); }
		private unsafe void WhenDocRemoved(object source, KOCXDEDoc* doc) { IntPtr d = (IntPtr)doc; OnOwnThread(() => Remove((KOCXDEDoc*)d)); }
		private unsafe void WhenSelDocChanged(object source, KOCXDEDoc* doc) { IntPtr d = (IntPtr)doc; OnOwnThread(() => SelectedDocument = (KOCXDEDoc*)d); }

		public OcMultipleTreeView Owner
		{
			get { return _owner; }
		}

		protected override GTreeBuilder CreateBuilder()
		{
			return new GLabelTreeBuilder();
		}
	}
}
