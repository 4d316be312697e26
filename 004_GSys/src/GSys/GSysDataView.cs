/*
 * Provides a DataView bound to a GSysDataTable and forwards buffer, row and item-type access to
 * that table, so callers can add records and rebuild rows through the view. Delete, edit and add
 * start allowed and can be switched by AllowDelete, AllowEdit and AllowNew child elements when
 * state is read from XML.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Data;
using System.Reflection;

namespace GSys
{
[DefaultMember("Item")]
public abstract class GSysDataView : DataView, IXmlFormatted
{
	#region constants
	private enum IdProp
	{
		PIdAllowDelete,
		PIdAllowEdit,
		PIdAllowNew
	} // `IdProp'

	private enum IdAttr
	{
		AIdDsgName
	} // `IdAttr'
	#endregion // constants


	#region staticfds
	private static GXmlEnumProps _Props;
	#endregion // staticfds


	#region instfds
	private int _Dsc;
	private bool _Visible;
	#endregion // instfds


	#region operator
	static GSysDataView()
	{
		InitStatic();
	} // `static GSysDataView'


	/// <summary>
	/// If InitInst throws, the base view is disposed before the exception propagates.
	/// </summary>
	public GSysDataView()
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
	} // `GSysDataView'
	#endregion // operator


	#region exports
	/// <summary>
	/// This is null when Table is unset or is not a GSysDataTable; every forwarding member below
	/// dereferences it and then throws.
	/// </summary>
	public GSysDataTable DTable
	{
		get {
			return ((Table as GSysDataTable));
		}
	} // `DTable'

	public GSysDataBuffer DataBuffer
	{
		get {
			return DTable.DataBuffer;
		}
	} // `DataBuffer'

	public DataRowCollection DataTableRows
	{
		get {
			return DTable.DataTableRows;
		}
	} // `DataTableRows'


	public Type TypeOfItems
	{
		set {
			DTable.TypeOfItems=value;
		}

		get {
			return DTable.TypeOfItems;
		}
	} // `TypeOfItems'


	public uint AddItemToBuf(GSysDscData rec)
	{
		return DTable.AddItemToBuf(rec);
	} // `AddItemToBuf'

	/// <summary>
	/// The table rebuilds its rows only when its buffer reports a change.
	/// </summary>
	public void UpdDataTable()
	{
		DTable.UpdDataTable();
	} // `UpdDataTable'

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
		GXmlElement next;
		int id,nid;
		 
		// A null element gives zero attributes and zero children, so nothing is changed.
		id=((inxml!=null)?inxml.Attrs:(0));
		for(nid=1; nid<=id; nid++)
		{
			_Props.GetXmlAttr(((uint)nid),inxml);
		}

		id=((inxml!=null)?inxml.Childs:(0));
		for(nid=1; nid<=id; nid++)
		{
			XmlElement xe=inxml.NthXmlEle(((uint)nid));
			next=null;
 
			if(xe!=null)
			{
				next=new GXmlElement(xe);
			}
 
			// A non-element child reaches GetXmlProp as null; each of the three Allow flags is set
			// from its matching child's text through ParseInTxtTrue.
			int ret=_Props.GetXmlProp(next);
			if(ret==((int)IdProp.PIdAllowDelete))
			{
				AllowDelete= next.ParseInTxtTrue();
			}
			else if(ret==((int)IdProp.PIdAllowEdit))
			{
				AllowEdit= next.ParseInTxtTrue();
			}
			else if(ret==((int)IdProp.PIdAllowNew))
			{
				AllowNew= next.ParseInTxtTrue();
			}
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

	/// <summary>
	/// All three permissions start true, so an XML element without those children leaves the view
	/// fully editable.
	/// </summary>
	private void InitInst()
	{
		AllowDelete=true;
		AllowEdit=true;
		AllowNew=true;
	} // `InitInst'
	#endregion // statusutil
} // `GSysDataView'
} // `GSys' namespace
