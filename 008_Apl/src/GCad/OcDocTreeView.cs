using System;
using System.Windows.Forms;
using OCAS;

namespace GCad
{
	/// <summary>
	/// The document page of the CAD trees: one node for each document of the session, captioned
	/// with its name. Selection and the current document come from OcTreeView.
	/// </summary>
	public class OcDocTreeView : OcTreeView
	{
		private OcMultipleTreeView _owner;

		public OcDocTreeView(OcMultipleTreeView owner)
		{
			_owner = owner;
		}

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
