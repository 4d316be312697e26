/*
 * Tree node that wraps a native document pointer and takes its caption from that document when
 * constructed. NullifyKOCXDocRef or Dispose can clear the pointer, and IsValid and FirstItemToDrop
 * check it before reading native memory.
 */
using System;
using System.Runtime.InteropServices;
using OCAS;
using System.Windows.Forms;
using GSys;

namespace GCad
{
	public class GDocData : GDragDropTreeNode, IComparable, IDisposable
	{
		private unsafe KOCXDEDoc* _doc;
		
		public unsafe GDocData(GDocData orig)
		{
			// Both nodes share one native document pointer; nothing native is duplicated.
			_doc = orig.Document;
			Text = orig.Text;
			ImageIndex = orig.ImageIndex;
			SelectedImageIndex = orig.SelectedImageIndex;
			Text = orig.Text;
		}
		
		public unsafe GDocData(KOCXDEDoc* doc)
		{
			_doc = doc;
			ImageIndex = 3;
			SelectedImageIndex = 3;
			// Reads a null-terminated byte-string pointer at byte offset 24 of the document and
			// uses that string as the caption.
			sbyte* name = *(sbyte**)((byte*)doc + 24);
			Text = new string(name);
		}
		
		private unsafe void Destroy()
		{
			_doc = null;
		}
		
		public unsafe void NullifyKOCXDocRef()
		{
			_doc = null;
		}
		
		/// <summary>
		/// Document nodes sort by their caption.
		/// </summary>
		public int CompareTo(object obj)
		{
			GDocData other = obj as GDocData;
			// The ordinal comparison is case-sensitive, so "Zeta" sorts before "alpha"; a null or
			// non-document argument returns 1.
			return (other == null) ? 1 : string.CompareOrdinal(Text, other.Text);
		}
		
		public virtual unsafe KOCXDEDoc* Document
		{
			get
			{
				return _doc;
			}
		}
		
		public virtual unsafe bool IsValid
		{
			[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return _doc != null;
			}
		}
		
		public override bool IsDragDropSource
		{
			[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return true;
			}
		}
		
		public override unsafe object FirstItemToDrop
		{
			get
			{
				string result;
				if (IsValid)
				{
					result = new string(*(sbyte**)((byte*)_doc + 24));
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
		}
		
		protected virtual new void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Only the reference is dropped; the native document is not freed here.
			if (disposing)
			{
				Destroy();
			}
		}
		
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
