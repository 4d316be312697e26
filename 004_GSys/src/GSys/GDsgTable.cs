/*
 * Provides a bound data-grid table. UseBindInfo reads UpdImm, sets the active language and picks
 * up a column header list, either inline or from a system string named by QdsName, then loads the
 * bound data. LoadBoundData fills the table only when it is bound and still empty, then publishes
 * it, sets column properties and clears Dirty. SaveBoundData writes back only when the table is
 * dirty and enabled. The database load and save hooks return false here, and subclasses override
 * them. The protected helpers add columns and rows and read or write cells of DataTbl.
 */
#pragma warning disable CS0108

using System;
using System.Data;
using System.Windows.Forms;
using CyveRio.DsgControls;

using GSys;

namespace GSys {
//--------- GSys.GDsgTable //---------
[System.Reflection.DefaultMember ("Item")]
public class GDsgTable : BindableTableBase
	{
	#region statics

	private static GXmlEnumProps _Props;
	/// <summary>
	/// A name table for cell-style sub-properties, kept separate from the top-level property names.
	/// </summary>
	private static GXmlEnumProps _CellStyleProps;

	private enum IdProp
	{
	PIdBackgroundColor,
	PIdMultiSelect,
	PIdGridColor,
	PIdAlternatingRowsDefaultCellStyle,
	PIdAutoSizeColumnsMode,
	PIdAutoSizeRowsMode,
	PIdAllowDrag,
	PIdAllowDrop,
	PIdAllowUserToAddRows,
	PIdAllowUserToDeleteRows,
	PIdAllowUserToOrderColumns,
	PIdAllowUserToResizeColumns,
	PIdAllowUserToResizeRows,
	PIdCaptionHeight,
	PIdCaptionText,
	PIdCaptionTextAlign,
	PIdCaptionForeColor,
	PIdCaptionBackColor,
	PIdCaptionFont,
	PIdCellBorderStyle,
	PIdColumnHeadersBorderStyle,
	PIdColumnHeadersDefaultCellStyle,
	PIdColumnHeadersHeight,
	PIdColumnHeadersHeightSizeMode,
	PIdColumnHeadersVisible,
	PIdDefaultCellStyle,
	PIdEditMode,
	PIdRowHeadersBorderStyle,
	PIdRowHeadersDefaultCellStyle,
	PIdRowHeadersWidth,
	PIdRowHeadersWidthSizeMode,
	PIdRowHeadersVisible,
	PIdStandardTab,
	PIdSelectionMode,
	};

	private enum IdCellStyleProp
	{
	PIdAlignment,
	PIdBackColor,
	PIdForeColor,
	PIdSelectionBackColor,
	PIdSelectionForeColor,
	PIdWrapMode,
	PIdFont,
	};

	static GDsgTable ()
		{
		InitStatic ();
		}

	#endregion

	#region fields

	#endregion

	#region contructors

	public GDsgTable (GXmlElement xml)
	{
		try
		{
			InitInst ();
			// Defaults are set first, then the XML state is applied. A failure disposes the
			// control and rethrows.
			ExecStateFromXmlDoc (xml);
			}
		catch
			{
			Dispose (true);
			throw;
			}
		}

	public GDsgTable ()
	{
		try
		{
			InitInst ();
			}
		catch
			{
			Dispose (true);
			throw;
			}
		}

	#endregion

	#region instance properties & methods

	public override bool Dirty
		{
		// A stored flag that LoadBoundData clears and that gates SaveBoundData.
		get	{ return _Dirty; }
		set	{ _Dirty = value; }
		}

	public override string GetValue(out bool ok,
									out bool b,
									out double v,
									out int i
									)
		{
			ok = false;
			b = false;
			// The current position comes back in the numeric outputs. For example, row 3 and
			// column 2 give v = 3.0 and i = 2, while ok and b stay false.
			v = LastRow;
			i = LastCol;

		return GetCurrentCellValue (); 
		}

	public override bool SetValue (double v, string s, string t)
		{
		// Only t is used, as the caption; v and s are ignored.
		CaptionText = t;

		return true;
		}

	//--- virtual instance methodss

	public override void ClearControlData ()
	{

	}

	public override void Reload()
	{
	}

    /// <summary>
    /// Hook that returns false here; a subclass supplies the actual database load.
    /// </summary>
    public virtual bool LoadDataTableFromDBs(GSysDscData obj, int what)
	{
		return false;
	}

	public virtual bool LoadDataTableFromDBs(GSysDscData obj, int what, string[] dscs)
	{
		return false;
	}

	public virtual bool SaveDataTableToDBs(GSysDscData obj, int what)
	{
		return false;
	}

	/// <summary>
	/// Mirror of ExecStateToXmlDoc: control state, then the design data.
	/// </summary>
	protected override void ExecStateFromXmlDoc(GXmlElement inxml)
	{
	    base.ExecStateFromXmlDoc(inxml);
	    DsgData.StateFromXmlDoc(inxml);
	}
	protected override void ExecStateToXmlDoc(GXmlElement inxml,
													NumberFormat fmt)
		{
		DsgData.StateToXmlDoc (inxml, fmt);
		base.ExecStateToXmlDoc (inxml, fmt);
		}

	public override void UseBindInfo (GXmlElement bixml)
		{
		// A null element leaves everything unchanged and loads nothing.
		if (bixml == null)
			return;

		// Immediate update defaults to true when the attribute is absent.
		UpdImm = bixml.GetBoolAttr ("UpdImm", true);

		// The active language is set before any header text is loaded.
		ActLng = GLanString.ActiveLanIdS;

		//------- header list

		GXmlElement xh = null;
		GXmlElement xd = null;

		xh = bixml.FindNamedXmlEle ("TableHeader");

		if (xh != null)
			{
			GXmlElement te;
			// A non-empty QdsName means the header comes from a system string loaded through the
			// database manager, not from the inline element.
			GSysString as_ = xh.GetSAttr("QdsName");

			if (as_.LenNot0())
				{
				string txt = Module1.GetDbsManager ().LoadSysStr (as_.Value);
				string ts = "TableHeader";
				// If the text does not parse or has no TableHeader element, HeaderList keeps its
				// previous value.
				te = GXmlElement.TopFromString (txt);
				xd = null;
				if (te != null)
					xd = te.FindNamedXmlEle (ts);
				if (xd != null)
					HeaderList = new TableHeaderList (xd.XmlEle);
				}
			else
				{
				HeaderList = new TableHeaderList (xh.XmlEle);
				}
			}

		// Loading runs even when the bind info has no TableHeader element.
		LoadBoundData ();

		}

	public override bool SaveBoundData ()
	{
		// Both conditions must hold. The result is true even if the database save reports false.
		if (Dirty && Enabled)
		{
			SaveDataTableToDBs(DscObj, 0);
		}
	return true;
	}

	public override void LoadBoundData()
	{
		// The empty-table guard stops a second call from reloading over rows already present.
		if (Bound && TableIsEmpty)
		{
		// A read-only table loads only the columns listed in the header list's Dscs, so HeaderList
		// must be set.
		if (ReadOnly)
			LoadDataTableFromDBs (DscObj, 0, HeaderList.Dscs);
		else
			LoadDataTableFromDBs (DscObj, 0);

		PublishDataTable ();
		SetColumnProperties ();
		}
		// Dirty is cleared even when nothing was loaded.
		Dirty = false;
	}


	#endregion

	#region OnXXX methods

	protected override void OnEnter (EventArgs ea)
		{
		SelectThisControl ();
		base.OnEnter (ea);
		}

	protected override void OnHelpRequested
							(HelpEventArgs ea)
		{
		ea.Handled = ShowHelpForControl ();
		base.OnHelpRequested (ea);
		}

	protected override void OnLeave (EventArgs ea)
		{
		MustUpdate ();
		base.OnLeave (ea);
		}

	#endregion

	#region private instance methods

	private void InitInst ()
		{
		UpdImm = true;
		}

	#endregion

	#region private statics

	private static void InitStatic()
		{
		_Props = new GXmlEnumProps ();
		_Props.Props = System.Enum.GetNames (typeof(IdProp));

		_CellStyleProps = new GXmlEnumProps ();
		// Built alongside _Props; positions follow the IdCellStyleProp values, starting with
		// PIdAlignment at 0.
		_CellStyleProps.Props = System.Enum.GetNames (typeof(IdCellStyleProp));
		}

	#endregion

	protected void AddTableColumn(Type type, string name)
	{
	DataColumn newCol = new DataColumn();

	newCol.DataType = type;
	newCol.ColumnName = name;

	// A name already present is skipped, and the existing column and its type are kept.
	if (!DataTbl.Columns.Contains(name))
		DataTbl.Columns.Add(newCol);
	}

	protected void AddTableRow ( )
	{
	// NewRow gives a row with the table's current columns, and the row is then appended.
	DataRow newRow = DataTbl.NewRow();
	DataTbl.Rows.Add(newRow);
	}

	protected void SetCellValue (int row, int col, object o)
	{
	// Row and column indexes are zero-based, and DataTable throws if either is out of range.
	DataTbl.Rows [row] [col] = o;
	}

	protected string GetCellValue (int row, int col) {
	// A DBNull cell returns an empty string from ToString.
	return DataTbl.Rows [row] [col].ToString();
	}

	} // DsgTable Class
} // GSys namespace
#pragma warning restore CS0108
