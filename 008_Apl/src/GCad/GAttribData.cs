/*
 * Keeps its own native copy of an identifier string and offers caption helpers for number
 * formatting and localization. Its three virtual hooks leave the requested tree node, graph node
 * or shape output untouched in this base version.
 */
using System;
using System.Globalization;
using OCAS;
using System.Windows.Forms;

namespace GCad
{
	public partial class GAttribData : IDisposable
	{
		private unsafe KString* _id;
		
		public static string FormatDouble(double r)
		{
			if (double.IsNaN(r))
			{
				return "?";
			}
			// The invariant culture keeps a dot as the separator. The format shows at least one
			// decimal and at most five, so 2 gives "2.0" and 1.234567 gives "1.23457".
			return r.ToString("0.0####", CultureInfo.InvariantCulture);
		}
		
		public unsafe GAttribData(KString* id)
		{
			KString* buffer = (KString*)NativeMethods.New(20u);
			bool constructed = false;
			KString* copy;
			try
			{
				if (buffer != null)
				{
					copy = NativeMethods.CopyKString(buffer, id);
					constructed = true;
				}
				else
				{
					copy = null;
					constructed = true;
				}
			}
			finally
			{
				// The buffer is freed only if CopyKString throws; a failed allocation leaves _id
				// null instead.
				if (!constructed)
				{
					NativeMethods.Delete((void*)buffer);
				}
			}
			_id = copy;
		}
		
		public virtual unsafe void GetTreeNode(TDF_Attribute* attrib, Handle_TDataStd_TreeNode* node)
		{
		}
		
		public virtual unsafe void GetGraphNode(TDF_Attribute* attrib, Handle_XCAFDoc_GraphNode* node)
		{
		}
		
		public virtual unsafe void GetShape(TDF_Attribute* attrib, TopoDS_Shape* result)
		{
		}
		
		protected string Translate(string text)
		{
			return "[" + GCadLocalizer.Translate(text) + "] ";
		}
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
