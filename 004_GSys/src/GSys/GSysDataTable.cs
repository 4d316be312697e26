/*
 * Keeps a DataTable whose rows are a text snapshot of a GSysDataBuffer of GSysDscData records.
 * Records enter the buffer through AddItemToBuf. When the buffer reports a change, UpdDataTable
 * empties the table and rebuilds one row per record, filling each visible column with the record's
 * text for that column's descriptor. Visible columns live in Columns and hidden ones in the
 * separate _HidnDataCols list; both are addressed by 1-based positions, and every entry is
 * expected to be a GSysDataColumn. Reading XML state sets only the table name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using System.Data;
using System.Collections;

namespace GSys
{
public abstract class GSysDataTable : DataTable, IXmlFormatted
{
	#region constants
	private enum IdProp
	{
		PIdCaseSensitive
	} // `IdProp'

	private enum IdAttr
	{
		AIdTableName,
		AIdFormater
	} // `IdAttr'
	#endregion // constants


	#region staticfds
	private static GXmlEnumProps _Props;
	#endregion // staticfds


	#region instfds
	protected NumberFormat _NumFmt;
	/// <summary>
	/// These columns are kept out of Columns, so UpdDataTable never fills them, yet FindDataCol
	/// still finds them by name.
	/// </summary>
	protected ArrayList _HidnDataCols;
	protected GSysDataBuffer _DataBuffer;
	#endregion // instfds


	#region operator
	static GSysDataTable()
	{
		InitStatic();
	} // `static GSysDataTable'


	public GSysDataTable()
	{
		bool thro=false;
		try
		{
			InitInst();
			thro=true;
		}
		finally {
			if(!thro) {
				base.Dispose(true);
			}
		}
	} // `GSysDataTable'
	#endregion // operator


	#region exports
	public Type TypeOfItems
	{
		set {
			_DataBuffer.TypeOfItems=value;
		}

		get {
			return _DataBuffer.TypeOfItems;
		}
	} // `TypeOfItems'

	public NumberFormat NumFmt
	{
		set {
			_NumFmt=value;
		}

		get {
			return _NumFmt;
		}
	} // `NumFmt'

	/// <summary>
	/// True while no NumberFormat has been assigned, which is the state after construction; the
	/// return is marshalled as a one-byte bool.
	/// </summary>
	public virtual bool NoNumFmt
	{
		[return: MarshalAsAttribute(UnmanagedType.U1)]
		get {
			return ((_NumFmt)==(null));
		}
	} // `NoNumFmt'

	public virtual uint HdrCols
	{
		get {
			return (uint)Columns.Count;
		}
	} // `HdrCols'

	public GSysDataBuffer DataBuffer
	{
		get {
			return _DataBuffer;
		}
	} // `DataBuffer'

	public DataRowCollection DataTableRows
	{
		get {
			return Rows;
		}
	} // `DataTableRows'


	public uint AddItemToBuf(GSysDscData rec)
	{
		return _DataBuffer.AddItem(rec);
	} // `AddItemToBuf'

	public void UpdDataTable()
	{
		if(_DataBuffer.Changed)
		{
			// Clear and AcceptChanges drop all old rows before the rebuild; with no visible
			// columns the table is simply left empty.
			Clear();
			AcceptChanges();
			uint i,cols=HdrCols;
			if(cols>=(1))
			{
				uint rows=DataBuffer.Count;
				// The buffer is write-locked while rows are copied and is unlocked even if
				// copying throws.
				DataBuffer.LockW();
				try
				{
				for(i=(1); i<=(rows); ++i)
				{
					DataRow dr=NewRow();
					GSysString s;
					int dsc;
					// Row i (1-based) is buffer record i-1; each cell is the record's text for the
					// descriptor of that column.
					GSysDscData r=((DataBuffer.ValidObjAtn((int)i-1) as GSysDscData));
					for(uint j=(1); j<=(cols); ++j)
					{
						// Example: with two columns whose descriptors are 5 and 3, row 1 holds
						// record 0's ToString(5) and ToString(3) values in that order.
						dsc=GetVisiColumn(((uint)j)).DescriptorIndex;
						s=r.ToString(dsc);
						dr[(int)j-(1)]=s.Value;
	}
					Rows.Add(dr);
				}
				// Accepting after the rebuild leaves the new rows Unchanged rather than Added.
				AcceptChanges();
				}
				finally
				{
					DataBuffer.UnLockW();
				}
			}
		}
	} // `UpdDataTable'


	public GSysDataColumn GetVisiColumn(uint n)
	{
		// n = 0 gives index -1, which the collection rejects; a column that is not a
		// GSysDataColumn comes back null, and callers reading Name or DescriptorIndex from it then
		// throw.
		return ((Columns[(int)n-(1)] as GSysDataColumn));
	} // `GetVisiColumn'

	public GSysString GetVisiColumnName(uint n)
	{
		return GetVisiColumn(n).Name;
	} // `GetVisiColumnName'

	public int GetVisiColumnDsc(uint n)
	{
		return GetVisiColumn(n).DescriptorIndex;
	} // `GetVisiColumnDsc'

	public GSysDataColumn GetHidnColumn(uint n)
	{
		return ((_HidnDataCols[(int)n-(1)] as GSysDataColumn));
	} // `GetHidnColumn'

	public GSysString GetHidnColumnName(uint n)
	{
		return GetHidnColumn(n).Name;
	} // `GetHidnColumnName'


	public GSysDataColumn RemVisiColumn(uint n)
	{
		GSysDataColumn dc=GetVisiColumn(n);
		// Later visible columns shift down one position after the removal.
		Columns.RemoveAt((int)n-(1));
		return dc;
	} // `RemVisiColumn'

	public GSysDataColumn RemHidnColumn(uint n)
	{
		GSysDataColumn dc=GetHidnColumn(n);
		_HidnDataCols.RemoveAt((int)n-(1));
		return dc;
	} // `RemHidnColumn'


	/// <summary>
	/// Returns the 1-based position of a visible column whose name equals id, the negated position
	/// of a hidden one, or 0 when none matches; visible columns are searched first.
	/// </summary>
	public int FindDataCol(GSysString id)
	{
		int rets=0,i;
		 
		bool m=false;
		int cols=Columns.Count;
		//visibleDataTable'sDataColumn
		for(i=(0); i<(cols) && (bool)(!m); ++i)
		{
			m=GSysString.AreEqual(GetVisiColumnName(((uint)i+(1))),id);
		}
		// The loop's ++i runs once after the matching pass, so i already holds the 1-based
		// position: a visible match at index 1 gives 2, and a hidden match at index 0 gives -1.
		if(((bool)(m))==((bool)(true)))
		{
			rets=i;
		}
		else
		{
			cols=_HidnDataCols.Count;
			for(i=(0); i<(cols) && (bool)(!m); ++i)
			{
				m=GSysString.AreEqual(GetHidnColumnName(((uint)i+(1))),id);
			}
			if(((bool)(m))==((bool)(true)))
			{
				rets=-i;
			}
		}
		return rets;
	} // `FindDataCol'

	public virtual void StateFromXmlDoc(GXmlElement inxml)
	{
		this.ExecStateFromXmlDoc(inxml);
	} // `StateFromXmlDoc'

	public virtual void StateToXmlDoc(GXmlElement inxml,NumberFormat fmt)
	{
		this.ExecStateToXmlDoc(inxml,fmt);
	} // `StateToXmlDoc'
	#endregion // exports


	#region implements

	protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
	{
		int id,nid;
		 
		id=((inxml!=null)?inxml.Attrs:(0));
		for(nid=1; nid<=id; nid++)
		{
			int ret=_Props.GetXmlAttr(((uint)nid),inxml);
			// Only the TableName attribute changes state; child elements are matched against
			// _Props but none is applied.
			if(ret==((int)IdAttr.AIdTableName))
			{
				GSysString s=inxml.GetSAttr("TableName");
				this.TableName=s.Value;
			}
		}

		id=((inxml!=null)?inxml.Childs:(0));
		for(nid=1; nid<=id; nid++)
		{
			XmlElement xe=inxml.NthXmlEle(((uint)nid));
			GXmlElement next=null;
 
			if(xe!=null)
			{
				next=new GXmlElement(xe);
			}
 
			_Props.GetXmlProp(next);
		}
	} // `ExecStateFromXmlDoc'

	protected virtual void ExecStateToXmlDoc(GXmlElement inxml,NumberFormat fmt)
	{
		int id,nid;
		 
		id=((inxml!=null)?inxml.Attrs:(0));
		for(nid=1; nid<=id; nid++)
		{
			_Props.GetXmlAttr(((uint)nid),inxml);
		}

		id=((inxml!=null)?inxml.Childs:(0));
		for(nid=1; nid<=id; nid++)
		{
			XmlElement xe=inxml.NthXmlEle(((uint)nid));
			GXmlElement next=null;
 
			if(xe!=null)
			{
				next=new GXmlElement(xe);
			}
 
			_Props.GetXmlProp(next);
		}
	} // `ExecStateToXmlDoc'
	#endregion // implements

	#region statusutil
	private static void InitStatic()
	{
		_Props=new GXmlEnumProps();
		_Props.Props=Enum.GetNames(typeof(IdProp));
		_Props.Attrs=Enum.GetNames(typeof(IdAttr));
	} // `InitStatic'

	private void InitInst()
	{
		_NumFmt=null;
		_HidnDataCols=new ArrayList();
		_DataBuffer=new GSysDataBuffer();
	} // `InitInst'
	#endregion // statusutil
} // `GSysDataTable'
} // `GSys' namespace
