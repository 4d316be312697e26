using System;
using System.Collections;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Snapshot of a grid selection. Cells are ordered by row, then column, so index 0 is the
	/// top-left cell; selected rows are ordered from the top.
	/// </summary>
	public class TableSelection
	{
		private int[] cellRows;
		private int[] cellCols;
		private int[] rows;
		private int top, left, bottom, right;

		public TableSelection(DataGridViewSelectedCellCollection cells, DataGridViewSelectedRowCollection selRows, DataGridViewSelectedColumnCollection selCols)
		{
			ArrayList list = new ArrayList();
			foreach (DataGridViewCell c in cells)
				list.Add(new int[] { c.RowIndex, c.ColumnIndex });
			list.Sort(new CellOrder());
			cellRows = new int[list.Count];
			cellCols = new int[list.Count];
			top = left = int.MaxValue;
			bottom = right = -1;
			for (int i = 0; i < list.Count; i++)
			{
				int[] rc = (int[])list[i];
				cellRows[i] = rc[0];
				cellCols[i] = rc[1];
				top = Math.Min(top, rc[0]);
				bottom = Math.Max(bottom, rc[0]);
				left = Math.Min(left, rc[1]);
				right = Math.Max(right, rc[1]);
			}
			rows = new int[selRows.Count];
			for (int i = 0; i < selRows.Count; i++)
				rows[i] = selRows[i].Index;
			Array.Sort(rows);
		}

		private class CellOrder : IComparer
		{
			public int Compare(object x, object y)
			{
				int[] a = (int[])x, b = (int[])y;
				return (a[0] != b[0]) ? a[0].CompareTo(b[0]) : a[1].CompareTo(b[1]);
			}
		}

		public int CellCount { get { return cellRows.Length; } }

		public int RowCount { get { return rows.Length; } }

		/// <summary>
		/// Rows of the cells' bounding block.
		/// </summary>
		public int CellRows { get { return (CellCount > 0) ? bottom - top + 1 : 0; } }

		/// <summary>
		/// Columns of the cells' bounding block.
		/// </summary>
		public int CellCols { get { return (CellCount > 0) ? right - left + 1 : 0; } }

		/// <summary>
		/// Topmost selected row (rows selected), else the top of the cells.
		/// </summary>
		public int LowestRow { get { return (RowCount > 0) ? rows[0] : top; } }

		/// <summary>
		/// The i-th selected row when rows are selected, else the row of the i-th cell.
		/// </summary>
		public int RowIndex(int i)
		{
			return (RowCount > 0) ? rows[i] : cellRows[i];
		}

		public int ColIndex(int i)
		{
			return cellCols[i];
		}

		public int RowOffs(int i)
		{
			return cellRows[i] - top;
		}

		public int ColOffs(int i)
		{
			return cellCols[i] - left;
		}

		/// <summary>
		/// True when the selected rows follow each other, or the cells fill their bounding block.
		/// </summary>
		public bool IsJoining
		{
			get
			{
				if (RowCount > 0)
					return rows[rows.Length - 1] - rows[0] + 1 == rows.Length;
				return CellCount == CellRows * CellCols;
			}
		}

		public SelectionTyp SelectionTyp
		{
			get
			{
				if (RowCount == 1) return SelectionTyp.OneRow;
				if (RowCount > 1) return SelectionTyp.MoreRows;
				if (CellCount == 1) return SelectionTyp.OneCell;
				return SelectionTyp.MoreCells;
			}
		}
	}
}
