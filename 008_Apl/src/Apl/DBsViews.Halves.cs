using System.Drawing;
using System.Windows.Forms;
using DBs;
using GSys;

namespace Apl
{
	// The missing halves of the DB tree views: the shared object browser page, the search box dialog,
	// the search view's type buttons, selecting an object by name, and the unit of a root node.

	public partial class GQDBsRootDataNode
	{
		private DBsU _Unit;

		/// <summary>The data base unit the root node lists.</summary>
		public DBsU Unit
		{
			get { return _Unit; }
			set { _Unit = value; }
		}
	}

	public partial class GQDBsBaseView
	{
		/// <summary>Creates the object browser page shared by all views, in the properties container.</summary>
		protected void CreateObjBrowserPage()
		{
			if (_ObjBrowserPage == null)
			{
				_ObjBrowserPage = new GQObjBrowserPage();
				Module1.badu().AddToContainer("ObjBrowser", _ObjBrowserPage, ContainerIndex.PropsWIdx);
			}
		}
	}

	public partial class GQObjBrowserPage
	{
		/// <summary>True while the page shows an object that still has a name in the data base.</summary>
		public bool ObjStillValid
		{
			get
			{
				GKQDBDscObj o = DialogObj;
				return o != null && o.ToGKQName().Valid;
			}
		}
	}

	public unsafe partial class GQDBsView
	{
		private void FreeResources()
		{
			if (_EleNameBindCrossReferenceList != null)
			{
				Module1.delete(_EleNameBindCrossReferenceList);
				_EleNameBindCrossReferenceList = null;
			}
		}

		/// <summary>Marks the objects named s (v is the shape's index and not needed to find them).</summary>
		private void ExecSelectFromShapeId(string s, int v)
		{
			DeSelectAll();
			GSysTreeDataNode root = TreeDataNode;
			if (root == null)
				return;
			for (uint r = 1; r <= root.DataCount; r++)
			{
				GSysDataNode rn = root[r] as GSysDataNode;
				for (uint t = 1; rn != null && t <= rn.DataCount; t++)
				{
					GSysDataNode tn = rn[t] as GSysDataNode;
					for (uint n = 1; tn != null && n <= tn.DataCount; n++)
					{
						GQDBsNameDataNode nd = tn[n] as GQDBsNameDataNode;
						if (nd != null && nd.Text == s)
							nd.Marked = true;
					}
				}
			}
			UpdateView();
		}
	}

	public partial class GQDBsSearchBox
	{
		/// <summary>One of the search box's default-type buttons, labelled with the type.</summary>
		private RadioButton AddRadioButton(TypeId.QDaTy t, int x, int y)
		{
			RadioButton rb = new RadioButton();
			rb.Text = t.ToString();
			rb.Tag = t;
			rb.Location = new Point(x, y);
			rb.AutoSize = true;
			return rb;
		}
	}

	public partial class GQDBsSearchView
	{
		/// <summary>
		/// Shows the search box; a confirmed search keeps its pattern in the list and refreshes the view.
		/// </summary>
		private void ShowSearchBoxDialog()
		{
			if (_SearchBox.ShowDialog(this) == DialogResult.OK)
			{
				_SearchBox.AddUniqueItem();
				UpdateView();
			}
		}
	}
}
