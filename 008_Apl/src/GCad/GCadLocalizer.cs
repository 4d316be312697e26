/*
 * Keeps a process-wide table that maps source strings to per-language translations. The table is
 * loaded once from a stored XML string when the class is first used, and the whole table is
 * written back whenever Translate meets an unknown string. LoadFromDB and SaveToDB move XML
 * documents to and from the system string store, logging exceptions instead of throwing them.
 * SaveItemList and LoadItemList reuse them for flat value lists. GSessionIterator walks a
 * session's documents by index and skips empty slots.
 */
namespace GCad;

using GSys;
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

public partial class GCadLocalizer
{
	/// <summary>
	/// Store key from which InitStatic loads the translation table and to which Translate saves it.
	/// </summary>
	private static GSys.GSysString _dbName = new GSys.GSysString("XML:Cad$TextRsc");

	/// <summary>
	/// Languages seeded with the untranslated text when Translate adds a new key; SortedList orders
	/// them by id, so their order here does not matter.
	/// </summary>
	private static System.String[] _defaultLans = { "en", "de", "fr", "it" };

	/// <summary>
	/// Source text to SortedList of language id to text, filled by Parse and then by Translate.
	/// </summary>
	private static System.Collections.Hashtable _table;

	static GCadLocalizer()
	{
		InitStatic();
	}

	private GCadLocalizer()
	{
	}

	public static System.Xml.XmlDocument LoadFromDB(GSys.GSysString name)
	{
		// Stays null when nothing or an empty string is stored; any exception, including malformed
		// XML, is logged and also yields null.
		System.Xml.XmlDocument xmldoc = null;
		try
		{
			GSys.GSysString str = DrarenoSyssrv.GetSysSrv().LoadGSysStr(name);
			if (DrarenoSyssrv.StringNotEmpty(str))
			{
				xmldoc = new System.Xml.XmlDocument();
				xmldoc.LoadXml(str.Value);
			}
		}
		catch (System.Exception ex)
		{
			Apl.GQErrorLogItm logitem = new Apl.GQErrorLogItm("GCadLocalizer.LoadFromDB", "W$1",
				"", ex.GetType().Name);
			logitem.ApnToLog(true);
		}
		return xmldoc;
	}

	public static System.Boolean SaveToDB(GSys.GSysString name, System.Xml.XmlDocument doc)
	{
		System.Boolean result = false;
		if ((object)name != null && doc != null)
		{
			try
			{
				System.IO.StringWriter text = new System.IO.StringWriter();
				doc.Save(text);
				GSys.GSysDllStatic.Static.DBsMgr.SaveSysStr(name, text.ToString());
				result = true;
			}
			catch (System.Exception e)
			{
				Apl.GQErrorLogItm logitem = new Apl.GQErrorLogItm("GCadLocalizer.SaveToDB", "W$1",
					"", e.GetType().Name);
				logitem.ApnToLog(true);
			}
		}
		return result;
	}

	public static System.Boolean ContainedInDB(GSys.GSysString name)
	{
		GSys.GSysString gsysStr = DrarenoSyssrv.GetSysSrv().LoadGSysStr(name);
		// True only when a non-null string of at least one character is stored.
		return ((object)gsysStr != null && gsysStr.Length >= 1);
	}

	public static System.String Translate(System.String text)
	{
		System.String currentLan = GSys.GLanString.ActiveLanIdS;
		System.Collections.SortedList list = _table[text] as System.Collections.SortedList;
		if (list != null)
		{
			// When the key exists but has no entry for the active language, the source text is
			// returned unchanged.
			System.String translated = list[currentLan] as System.String;
			if ((object)translated != null)
				text = translated;
		}
		else
		{
			list = new System.Collections.SortedList();
			// A new key maps every default language to the source text itself, so "Open" becomes
			// en, de, fr and it, each mapped to "Open".
			InsertEmptyEntry(list, text);

			_table.Add(text, list);
			// The whole table is saved on each new key; a failed save is only logged, and the
			// in-memory entry stays.
			SaveToDB(_dbName, Format());
		}
		return text;
	}

	public static void SaveItemList(GSys.GSysString name, System.Collections.IEnumerable items)
	{
		try
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			System.Xml.XmlDeclaration dcl = (System.Xml.XmlDeclaration)doc.CreateXmlDeclaration("1.0", "UTF-16", "");
			doc.AppendChild(dcl);
			System.Xml.XmlElement rootEl = doc.CreateElement("Root");
			doc.AppendChild(rootEl);
			System.Xml.XmlElement listElement = doc.CreateElement("ItemList");
			listElement.SetAttribute("Pairs", "No");
			rootEl.AppendChild(listElement);
			System.Collections.IEnumerator iter = items.GetEnumerator();
			while (iter.MoveNext())
			{
				System.Object itemObj = iter.Current;
				// Null items are written as the literal "<null>" so the list keeps its length.
				System.String itemStr = (itemObj != null ? itemObj.ToString() : "<null>");
				System.Xml.XmlElement itemEl = (System.Xml.XmlElement)doc.CreateElement("Item");
				itemEl.SetAttribute("Value", itemStr);
				listElement.AppendChild(itemEl);
			}
			SaveToDB(name, doc);
		}
		catch (System.Exception e)
		{
			Apl.GQErrorLogItm logitem = new Apl.GQErrorLogItm("SaveItemList", "W$1",
					"", e.GetType().Name);
			logitem.ApnToLog(true);
		}
	}

	public static System.Collections.IList LoadItemList(GSys.GSysString name)
	{
		System.Collections.ArrayList ar = null;
		System.Xml.XmlDocument xdoc = LoadFromDB(name);
		if (xdoc != null)
		{
			System.Xml.XmlElement el = xdoc["Root"];
			if (el != null)
			{
				// Accepts both the Root/ItemList layout and a nested Root/Root/ItemList layout.
				System.Xml.XmlElement listEl = el["Root"];
				if (listEl != null)
					el = listEl;
				listEl = el["ItemList"];
				if (listEl != null)
				{
					ar = new System.Collections.ArrayList();
					for (int i = 0; i < listEl.ChildNodes.Count; ++i)
					{
						System.Xml.XmlElement itemEl = listEl.ChildNodes.Item(i) as System.Xml.XmlElement;
						System.String itemS = itemEl.GetAttribute("Value");
						ar.Add(itemS);
					}
				}
			}
		}
		// Null when no document, Root or ItemList is found; otherwise holds each child's Value
		// attribute as a string.
		return ar;
	}

	private static void InitStatic()
	{
		_table = new System.Collections.Hashtable();
		System.Xml.XmlDocument xmldoc = LoadFromDB(_dbName);
		if (xmldoc != null)
		{
			try
			{
				// A parse exception is logged and keeps the entries added before it.
				Parse(xmldoc);
			}
			catch (System.Exception ex)
			{
				Apl.GQErrorLogItm logitem = new Apl.GQErrorLogItm("GCadLocalizer.InitStatic", "W$1",
					"", ex.GetType().Name);
				logitem.ApnToLog(true);
			}
		}
	}

	private static void InsertEmptyEntry(System.Collections.SortedList list, System.String text)
	{
		for (int i = 0; i < _defaultLans.Length; ++i)
		{
			System.String lanId = _defaultLans[i];
			list.Add(lanId, text);
		}
	}


	/// <summary>
	/// Items appearing twice with the same Key keep the first occurrence; later ones are skipped.
	/// </summary>
	private static void Parse(System.Xml.XmlDocument xdoc)
	{
		System.String currentLan = GLanString.ActiveLanIdS;
		System.Xml.XmlElement el = xdoc["Root"];
		if (el != null)
		{
			System.Xml.XmlElement listEl = el["Root"];
			if (listEl != null)
				el = listEl;
			for (int i = 0; i < el.ChildNodes.Count; ++i)
			{
				System.Xml.XmlElement itemEl = el.ChildNodes.Item(i) as System.Xml.XmlElement;
				System.String name = (itemEl != null ? itemEl.Name : "");
				if (itemEl != null && name.Equals("Item"))
				{
					System.String key = itemEl.GetAttribute("Key");
					System.Collections.SortedList list = new System.Collections.SortedList();
					for (int j = 0; j < itemEl.ChildNodes.Count; ++j)
					{
						System.Xml.XmlElement el2 = itemEl.ChildNodes.Item(j) as System.Xml.XmlElement;
						// The child element's name becomes the language id and its text the
						// translation.
						System.String locale = el2.Name;
						System.String text = el2.InnerText;
						list.Add(locale, text);
					}
					if (!_table.ContainsKey(key))
						_table.Add(key, list);
				}
			}
		}
	}

}

public class GSessionIterator
{
	private GSession _session;
	private unsafe OCAS.KOCXDEDoc* _next;
	private System.Int32 _index;

	public virtual unsafe OCAS.KOCXDEDoc* Current
	{
		get { return _next; }
	}

	public unsafe void Reset()
	{
		// Session documents are addressed from index 1.
		_index = 1;
		_next = null;
	}

	public unsafe System.Boolean MoveNext()
	{
		_next = null;
		// Skips indices where GetDocByIndex returns null: with Count 3 and slot 1 empty, the first
		// call fetches 1 (null), then 2, leaves _index at 3 and returns true.
		if (_index <= _session.Count)
			while (_next == null)
			{
				_next = _session.GetDocByIndex((uint)_index);
				_index = _index + 1;
				if (_index > _session.Count)
					break;
			}
		return ((IntPtr)_next != IntPtr.Zero);
	}

	public GSessionIterator(GSession s)
	{
		_session = s;
		Reset();
	}

};
