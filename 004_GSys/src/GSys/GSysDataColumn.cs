/*
 * Defines a string-typed DataColumn that carries a descriptor number, a visibility flag and a
 * field type, and takes its name, descriptor and caption from an XML element. All instances share
 * one static _Props table, built from the private IdProp and IdAttr enums, that attributes and
 * child elements are matched against. GSysDataTable reads DescriptorIndex to choose which record
 * field fills the column.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Data;
using System.Reflection;


namespace GSys
{
[DefaultMember("Item")]
public abstract class GSysDataColumn : DataColumn, IXmlFormatted
{
	#region constants
	private enum IdProp
	{
		PIdAllowDBNull,
		PIdAutoIncrement,
		PIdCaption,
		PIdMaxLength,
		PIdReadOnly,
		PIdUnique
	} // `IdProp'

	private enum IdAttr
	{
		AIdDsgName,
		AIdDsc,
		AIdVisible
	} // `IdAttr'
	#endregion // constants


	#region staticfds
	private static GXmlEnumProps _Props;
	#endregion // staticfds


	#region instfds
	private int _Dsc;
	private bool _Visible;
	private FldType _TypeId;
	#endregion // instfds


	#region operator
	static GSysDataColumn()
	{
		InitStatic();
	} // `static GSysDataColumn'


	/// <summary>
	/// If InitInst throws, thro stays false and the base column is disposed before the exception
	/// leaves the constructor.
	/// </summary>
	public GSysDataColumn()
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
	} // `GSysDataColumn'
	#endregion // operator


	#region exports
	/// <summary>
	/// It is 0 until a Dsc attribute is read; GSysDataTable.UpdDataTable passes it to
	/// GSysDscData.ToString to pick each cell's text.
	/// </summary>
	public virtual int DescriptorIndex
	{
		get {
			return _Dsc;
		}
	} // `DescriptorIndex'

	public GSysString Name
	{
		get {
			return new GSysString(this.ColumnName);
		}
	} // `Name'

	public virtual FldType TypeId
	{
		set {
			_TypeId=value;
		}

		get {
			return _TypeId;
		}
	} // `TypeId'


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
		 
		// A null element yields zero attributes and zero children, so both loops are skipped and
		// nothing changes.
		id=((inxml!=null)?inxml.Attrs:(0));
		for(nid=1; nid<=id; nid++)
		{
			int ret=_Props.GetXmlAttr(((uint)nid),inxml);
			if(ret==((int)IdAttr.AIdDsc))
			{
				GSysString s;

				// The same integer names the column through GDscName and is kept as the descriptor
				// index.
				s=GSysString.GDscName( inxml.GetSAttr("Dsc").IntDsc());
				ColumnName= s.Value;
				s=inxml.GetSAttr("Dsc");
				_Dsc= s.IntDsc();
			}
			else if(ret==((int)IdAttr.AIdVisible))
			{
				// Read as GDataTable reads it; a missing attribute makes the column visible.
				_Visible= inxml.GetBoolAttr("Visible",true);
			}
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
 
			// A non-element child reaches GetXmlProp as null; only a Caption child changes state,
			// and it is read as a language string.
			int ret=_Props.GetXmlProp(next);
			if(ret==((int)IdProp.PIdCaption))
			{
				GSysString s=new GLanString(next);
				this.Caption=s.Value;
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
		// Enum.GetNames lists names in value order, so a name's position equals the enum value
		// that ExecStateFromXmlDoc compares the match result with.
		_Props.Props=Enum.GetNames(typeof(IdProp));
		_Props.Attrs=Enum.GetNames(typeof(IdAttr));
	} // `InitStatic'

	private void InitInst()
	{
		_Dsc=0;
		_Visible=true;
		_TypeId=FldType.LString;
		this.DataType=typeof(string);
	} // `InitInst'
	#endregion // statusutil
} // `GSysDataColumn'
} // `GSys' namespace
