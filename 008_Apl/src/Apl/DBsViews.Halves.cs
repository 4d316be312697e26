using System;
using System.Drawing;
using System.Text.RegularExpressions;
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
				Module1.GetMainWnd().AddToContainer("ObjBrowser", _ObjBrowserPage, ContainerIndex.PropsWIdx);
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
		/// Shows the search box; a confirmed search keeps its pattern in the list and the view lists its
		/// matches.
		/// </summary>
		private void ShowSearchBoxDialog()
		{
			if (_SearchBox.ShowDialog(this) == DialogResult.OK)
			{
				_SearchBox.AddUniqueItem();
				Nodes.Clear();
				InitRoot(new GQDBsSearchRootDataNode(_SearchBox.SearchString, _SearchBox.MatchCase), false);
			}
		}
	}

	/// <summary>
	/// Top of the search view: one unit root per DB unit holding objects that match the wildcard
	/// pattern (* any text, ? one character; "type:name" matches type and name, a closing "()" is
	/// ignored).
	/// </summary>
	public class GQDBsSearchRootDataNode : GSysTreeDataNode
	{
		readonly string _Pattern;
		readonly Regex _Re;
		readonly bool _Typed;

		public GQDBsSearchRootDataNode(string pattern, bool matchCase)
		{
			_Pattern = pattern ?? "";
			string p = _Pattern.EndsWith("()") ? _Pattern.Substring(0, _Pattern.Length - 2) : _Pattern;
			_Typed = p.IndexOf(':') >= 0;
			_Re = new Regex("^" + Regex.Escape(p).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
				matchCase ? RegexOptions.CultureInvariant : RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
		}

		public override string Text { get { return _Pattern; } }
		public override bool HasDataChildren { get { return true; } }
		public override bool ShowInTree { get { return true; } }

		public bool IsMatch(TypeId.QDaTy t, string name) { return _Re.IsMatch(_Typed ? t + ":" + name : name); }

		public override int CompareTo(object obj) { return string.Compare(Text, ((GSysTreeDataNode)obj).Text); }
		public override bool CanBeDropped(IDragDropSource dds, uint eff) { return false; }
		public override bool DropData(IDragDropSource dds, uint eff) { return false; }
		public override bool DeleteData() { return false; }

		public override void ExpandData()
		{
			if (DataExpanded)
				return;
			DataExpanded = true;
			UpdateData();
		}

		public override void UpdateData()
		{
			for (uint n = DataCount; n >= 1; n--)
				RmvDataAtn(n);
			foreach (DBsU u in Enum.GetValues(typeof(DBsU)))
			{
				GQDBsRootDataNode root = new GQDBsRootDataNode(u.ToString());
				root.Unit = u;
				root.Match = IsMatch;
				root.ExpandData();
				if (root.DataCount == 0)
					continue;
				root.Parent = this;
				AddData(root);
			}
		}
	}
}
