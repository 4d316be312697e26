/*
 * Two partial classes live here. GQSaveStat links feature elements in a parts XML tree to entries
 * of an evaluation-order XML list by copying each matching entry's NBR into the feature's FNbr
 * attribute. GQRelDBs is an abstract database base class that tracks a connection flag, an error
 * code and an error message. Its helpers find SQL command sections in XML settings and set the
 * error state when one is missing.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using GSys;
using DBs;

namespace Apl
{
  public partial class GQSaveStat : IDisposable 
	{
		/// <summary>
		/// The lookup table is shared by all instances and filled once by the static constructor,
		/// with the "Qst" prefix and the QstTypes names.
		/// </summary>
		private static GEnumProp _QstTypes;
		
		private QstTypes _qst;
		private GString _file;
		private unsafe KQDasDfq *_fildfq;		
		private UInt32 _feacnt;
		private UInt32 _evaOrdcnt;
		private GXmlElement _EvaOrder;
		private GXmlElement _Parts;
		private GQKeyDef _qkey;
		private GQEsyDef _qEsy;
		private bool _v255;
		
		/// <summary>
		/// Casts the value GetPropA returns for the string to QstTypes, so it depends on _QstTypes
		/// already being filled.
		/// </summary>
		private static GQSaveStat.QstTypes ActiveQstType(GSysString s)
		{
		return (QstTypes)_QstTypes.GetPropA(s);
		}
		
		private static void InitStatic()
		{
		_QstTypes = new GEnumProp();
		_QstTypes.Prefix = "Qst";
		_QstTypes.Props = Enum.GetNames(typeof(QstTypes));		
		}
		/// <summary>
		/// Runs before any static member is used, so ActiveQstType never sees a null table.
		/// </summary>
		static GQSaveStat()
		{
		InitStatic();
		}

		public unsafe GQSaveStat(KFileName *filnam, KString *qsttyp) 
		{
		InitInst(filnam, qsttyp);
		}

public GXmlElement EvaOrder
{
get
{
return _EvaOrder;
}
}

public GXmlElement Parts
{
get
{
return _Parts;
}
}

public bool Att255 
{
	// U1 marshals the bool as a single byte for native callers; the property can only be set, and
	// the value is kept in _v255.
	[param:MarshalAs(UnmanagedType.U1)] 
	set {_v255 = value;}
}

/// <summary>
/// Acts only for the QstDFQ and QstDFX types and a non-empty evaluation order. It walks Qml, then
/// Parts, then Part, and checks each Characteristic or VariableCharacteristic child with FindNbr.
/// At the first child with no match it stops, calls bhlp or bhlo with _fildfq depending on the
/// type, and resets _evaOrdcnt to 0.
/// </summary>
public unsafe void FindFeaNbrFromOrd()
{
uint ii;
GXmlElement fea;
bool foundq;
GXmlElement qml0;
uint feacnt;
if(_qst == QstTypes.QstDFQ || _qst == QstTypes.QstDFX)
	{
	if(_EvaOrder != null && _EvaOrder.Childs > 0)
		{
		foundq = false;
		GXmlElement qml = _Parts.FindNamedXmlEle("Qml");
		if(qml != null)
		{
		GXmlElement parts = qml.FindNamedXmlEle("Parts");
		if (parts != null)
			{
			qml0 = parts.FindNamedXmlEle("Part");
			if(qml0 != null)
				{
				feacnt = (uint)qml0.Childs;
				// Here foundq means an unmatched feature was found, the opposite of its meaning in
				// FindNbr.
				foundq = false;
				// Child indices are 1-based, so the loop runs from 1 to feacnt inclusive.
				for(ii=1;ii<=feacnt;ii++)
					{
					if(foundq) break;
					fea = qml0.get_XmlEleAt(ii);
					if(fea != null)
						{
						GSysString name = fea.Name;
						if(IsFeature(name))
							{
							// FindNbr returns true on a match, so the negation flags the first
							// unmatched feature, and the check at the top of the loop ends the
							// scan.
							foundq = !FindNbr(fea);
							}
						}
					}
				if(foundq)
					{
					if(_qst == QstTypes.QstDFQ) Module1.bhlp(_fildfq);
					if(_qst == QstTypes.QstDFX) Module1.bhlo(_fildfq);
					_evaOrdcnt = 0;
					}
				}
			}
			}
		}
	}
}
/// <summary>
/// Looks through FEATURE children of _EvaOrder that have a non-empty NBR. An entry matches when,
/// for each of its children, the IOTEXT equals the attribute of fea named by that child's KField.
/// For example, a child with KField="K2001" and IOTEXT="Dia" needs fea to have K2001="Dia". The
/// first matching entry gets Valid="1", and its NBR is copied into fea's FNbr.
/// </summary>
[return:MarshalAs(UnmanagedType.U1)] 
private bool FindNbr(GXmlElement fea)
{
GXmlElement eas;
bool areq;
uint ii, jj, cnt;
GXmlElement fea0;
bool foundq = false;
uint cnt0 = (uint)_EvaOrder.Childs;
for(jj=1;jj<=cnt0;jj++)
	{
	if(foundq) break;
	eas = _EvaOrder.get_XmlEleAt(jj);
	if(eas != null)
		{
		if(eas.Name.Equals("FEATURE"))
			{
			GSysString nbr = eas.GetSAttr("NBR");
			if(nbr != null && nbr.Value.Length > 0)
				{
				cnt = (uint)eas.Childs;
				// areq starts true, so an entry with no children matches any feature; the loop
				// stops at the first differing value.
				areq = true;
				for(ii=1;ii<=cnt;ii++)
					{
					if(!areq) break;
					fea0 = eas.get_XmlEleAt(ii);
					if(fea0 != null)
						{
						GSysString ky = fea0.GetSAttr("KField");
						GSysString val = fea0.GetSAttr("IOTEXT");
						GSysString val0 = fea.GetSAttr(ky.Value);
						areq = val.CompareTo(val0) == 0;
						}
					}
				foundq = areq;
				if(areq)
					{
					fea.MakeSetAttrVal("FNbr", nbr.Value);
					eas.MakeSetAttrVal("Valid", "1");
					}
				}
			}
		}
	}
return foundq;
}

/// <summary>
/// Returns the first Characteristic or VariableCharacteristic child whose FNbr parses to nn, or
/// null if there is none. FNbr text that is not numeric makes Convert.ToInt32 throw
/// FormatException.
/// </summary>
private GXmlElement GetFeature(GXmlElement vals, uint nn)
{
GXmlElement ele;
GXmlElement fea = null;
uint ii;
bool foundq = false;
uint nele = (uint)vals.Childs;
for(ii=1;ii<=nele;ii++)
	{
	if(foundq) break;
	ele = vals.get_XmlEleAt(ii);
	if(ele != null)
		{
		GSysString nam = ele.Name;
		bool isq = nam.Equals("Characteristic");
		if(!isq) 
			{
			isq = nam.Equals("VariableCharacteristic");
			if(!isq) continue;
			}
		foundq = Convert.ToInt32(ele.GetSAttr("FNbr").Value) == (int)nn;
		if(foundq) fea = ele;
		}
	}
return fea;
}

/// <summary>
/// Accepts the same two element names that GetFeature and FindFeaNbrFromOrd treat as features.
/// </summary>
[return:MarshalAs(UnmanagedType.U1)] 
private bool IsFeature(GSysString gname)
{
bool isq = gname.Equals("Characteristic");
if(!isq)isq = gname.Equals("VariableCharacteristic");
return isq;
}

public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
/// <summary>
/// The numbers are fixed; FindFeaNbrFromOrd acts only for QstDFQ and QstDFX.
/// </summary>
public enum QstTypes
	{
		QstQML = 3,
		QstDFX = 2,
		QstDFQ = 1,
		QstNON = 0
	}


}
  public abstract partial class GQRelDBs: IDisposable 
  {
	/// <summary>
	/// An error code of 0 means no error, and RelDBsOk tests for that. The section helpers set this
	/// code and _LastErrorMessage, but none of them clears them on success.
	/// </summary>
	protected string _LastErrorMessage;
	protected int _ErrorCode;
	private bool _connectedq;

	/// <summary>
	/// Concrete database classes implement the connection and execution members declared below.
	/// </summary>
	[return:MarshalAs(UnmanagedType.U1)] 
	public abstract bool OpenConnection(string constr);
	public abstract unsafe string CreateConnectionString(KString* user, KString* pwd, 
				KString* host, GXmlElement consec);
	public abstract unsafe int ExecuteNonQuery(GXmlElement sqlxml, KString* secnam);
	public abstract int ExecuteNonQuery(string gcmd);
	public abstract object ExecuteScalar(string gcmd);
	public abstract unsafe int ExecuteInsert(string tblnam, GXmlElement sqlxml, KString* secnam, 
				KStringAry* sbary, KQNameAry *namary, TypeId.QDaTy subdty);
	public abstract unsafe int ExecuteSelect(string tblnam, GXmlElement sqlxml, KString* secnam, 
				KStringAry* sbary, KQName *dstnam, TypeId.QDaTy subdty);
	public abstract unsafe int ExecuteMultiSelect(string tblnam, GXmlElement sqlxml, KString* secnam, 
				KStringAry* sbary, KQDBDscObj *dstobj);
	public abstract unsafe int ExecuteSingleColumnSelect(string tblnam, GXmlElement sqlxml, KString* secnam, 
				KStringAry* strary);

	public GQRelDBs()
	{
		_LastErrorMessage = "";
		_ErrorCode = 0;
		_connectedq = false;
	}

private void RelDBsDisconnect()
{
_connectedq = false;
}

public bool RelDBsConnected
{
	[return:MarshalAs(UnmanagedType.U1)] 
	get {return _connectedq;}

	[param:MarshalAs(UnmanagedType.U1)] 
	set {_connectedq = value;}
}

public bool RelDBsOk
{
	[return:MarshalAs(UnmanagedType.U1)] 
	get {return _ErrorCode == 0;}
}

/// <summary>
/// Returns the connection flag; when it is false, RaiseRelDBsNotConnected also reports the problem
/// into state.
/// </summary>
[return:MarshalAs(UnmanagedType.U1)] 
public unsafe bool VfyConnected(KState *state)
{
	bool ret = _connectedq;
	if(!ret)
		RaiseRelDBsNotConnected(state);
	return ret;
}

/// <summary>
/// The &amp;&amp; short-circuits, so CheckRelDBsError runs only when the instance is connected.
/// </summary>
[return:MarshalAs(UnmanagedType.U1)] 
public unsafe bool CheckRelDBsOk(KState *state) 
{
return (VfyConnected(state) && CheckRelDBsError(state))? true : false;
}

/// <summary>
/// PtrToStringUni reads the native UTF-16 buffer cmd-&gt;A up to its first null character, and the
/// text goes to the string overload.
/// </summary>
protected virtual unsafe int ExecuteNonQuery(KString* cmd)	
{
  string gcmd = Marshal.PtrToStringUni((IntPtr)cmd->A);
  return ExecuteNonQuery(gcmd);
}

/// <summary>
/// Earlier errors stay set after a successful lookup, so callers reset _ErrorCode first, as
/// PrepareSingleColumnSelect does.
/// </summary>
protected GXmlElement retBindSection(GXmlElement sec)
{
GXmlElement ele = GXmlElement.TopKwdFromXml(sec, "BindTo");
if(ele == null)
{
	_ErrorCode = (int)Errors.BindToNotFound;
	_LastErrorMessage = "BindTo Information not found in Xml";
}
return ele;
}

protected GXmlElement retSqlSection(GXmlElement sec)
{
GXmlElement ele = GXmlElement.TopKwdFromXml(sec, "Sql");
if(ele == null)
{
	_ErrorCode = (int)Errors.SelectSqlNotFound;
	_LastErrorMessage = "Sql Section not found in Xml";
}
return ele;
}

protected GXmlElement retTransactionSection(GXmlElement sec)
{
GXmlElement ele = retSqlCommandsSubSection(sec, "Transaction");
if(ele == null)
{
_ErrorCode = (int)Errors.TransactionSqlSectionNotFound;
_LastErrorMessage = "Transaction Section not found in Xml";
}
return ele;
}

/// <summary>
/// subsec is optional; if it names no child, the Insert element itself is returned and no error is
/// set.
/// </summary>
protected GXmlElement retInsertSection(GXmlElement sec, string subsec)
{
GXmlElement ele = retSqlCommandsSubSection(sec, "Insert");
if(ele == null)
{
_ErrorCode = (int)Errors.InsertSqlSectionNotFound;
_LastErrorMessage = "Insert Section not found in Xml";
}
else if(subsec != null && subsec.Length > 0)
{
	GXmlElement subele = GXmlElement.TopKwdFromXml(ele, subsec);
	if(subele != null) ele = subele;
}
return ele;
}

protected GXmlElement retSelectSection(GXmlElement sec, string subsec)
{
GXmlElement ele = retSqlCommandsSubSection(sec, "Select");
if(ele == null)
{
	_ErrorCode = (int)Errors.SelectSqlSectionNotFound;
	_LastErrorMessage = "Select Section not found in Xml";
}
else if(subsec != null && subsec.Length > 0)
{
	GXmlElement subele = GXmlElement.TopKwdFromXml(ele, subsec);
	if(subele != null) ele = subele;
}
return ele;
}

protected GXmlElement retSingleColumnSelectSection(GXmlElement sec, string subsec)
{
GXmlElement ele = retSqlCommandsSubSection(sec, "SingleColumnSelect");
if(ele == null)
{
	_ErrorCode = (int)Errors.SingleColumnSelectSqlSectionNotFound;
	_LastErrorMessage = "Select Section not found in Xml";
}
else if(subsec != null && subsec.Length > 0)
{
	GXmlElement subele = GXmlElement.TopKwdFromXml(ele, subsec);
	if(subele != null) ele = subele;
}
return ele;
}

protected GXmlElement retMultiSelectSection(GXmlElement sec, string subsec)
{
GXmlElement ele = retSqlCommandsSubSection(sec, "MultiSelect");
if(ele == null)
{
	_ErrorCode = (int)Errors.SingleColumnSelectSqlSectionNotFound;
	_LastErrorMessage = "Select Section not found in Xml";
}
else if(subsec != null && subsec.Length > 0)
{
	GXmlElement subele = GXmlElement.TopKwdFromXml(ele, subsec);
	if(subele != null) ele = subele;
}
return ele;
}

/// <summary>
/// Empties strary and clears _ErrorCode. When secnam holds no character other than 32, no
/// subsection is used. The text of SqlCommands/SingleColumnSelect[/section]/Sql goes through
/// SubstituteTableName with tblnam and strary. It returns null and sets the error state when a
/// section is missing.
/// </summary>
protected unsafe string PrepareSingleColumnSelect(string tblnam, GXmlElement sqlxml, KString *secnam, KStringAry* strary)
{
Module1.StringArrayTruncate((ay*)strary, 0);
string retstr = null;
_ErrorCode = 0;
string section = Module1.StringFindFirstNot(secnam, 32) == 0 ? null : Marshal.PtrToStringUni((IntPtr)secnam->A);
GXmlElement secele = retSingleColumnSelectSection(sqlxml, section);
if(secele != null)
{
GXmlElement ele = GXmlElement.TopKwdFromXml(secele, "Sql");
if(ele == null)
	{
	_ErrorCode = (int)Errors.SelectSqlNotFound;
	_LastErrorMessage = "Sql Section not found in Xml";
	}
else 
	{
	// Create Select Commands
	retstr = ele.InText;
	// Put Table Name(s) there 
	retstr = SubstituteTableName(tblnam, retstr, strary);
	}
}
return retstr;
}




/// <summary>
/// Looks up two levels, SqlCommands and then secnam, and returns null if either is missing. It sets
/// no error itself; the calling helper does that.
/// </summary>
protected static GXmlElement retSqlCommandsSubSection(GXmlElement top, string secnam)
{
GXmlElement secele = null;
GXmlElement sqlele = GXmlElement.TopKwdFromXml(top, "SqlCommands");
if(sqlele != null)
	{
	secele = GXmlElement.TopKwdFromXml(sqlele, secnam);
	}
return secele;
}


	/// <summary>
	/// On disposing, only the connection flag is cleared.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if(disposing)
		{
		_connectedq = false;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

/// <summary>
/// These values are stored in _ErrorCode; 0, which is not in the list, means no error.
/// </summary>
protected enum Errors
{
	RelDBsNotConnected = 1,
	InsertSqlSectionNotFound = 2,
	InsertSqlNotFound = 3,
	SelectSqlSectionNotFound = 4,
	SelectSqlNotFound = 5,
	BindToNotFound=6,
	PlaceholdersNotFound = 7,
	SingleColumnSelectSqlSectionNotFound = 8,
	TransactionSqlSectionNotFound = 9
}

}
}
