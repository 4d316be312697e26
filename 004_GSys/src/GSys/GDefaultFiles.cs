/*
 * Resolves short file identifiers to existing files on disk. The class is itself a sorted list
 * whose keys are ids and whose values are stored file names. Beside it the class keeps ordered
 * lookup folders, candidate extensions and one final fallback folder; Update and Import load these
 * from XML child elements, and Export writes them back. GetFile checks the list first and then
 * LookupDefaultFile, which tries a name as given, then under each lookup folder in order, then
 * under the final folder; a name without an extension gets each configured extension appended in
 * turn, and the first hit wins.
 */
namespace GSys {
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Xml;

[DefaultMember("Item")]
public class GDefaultFiles : SortedList {

	private ArrayList _LookupFolders;
	private ArrayList _Extensions;
	private GSysString _FinalLookupFolder;
	
	public GDefaultFiles() {
		_Extensions    = new ArrayList();
		_LookupFolders = new ArrayList();
		_FinalLookupFolder = new GSysString("");
	}
	
	public GSysString FinalLookupFolder {
		get {
			return _FinalLookupFolder;}
		set {
			_FinalLookupFolder = value;}
	}
	
	public IList LookupFolders {
		get {
			return _LookupFolders;}
		set {
			// Fills the existing list instead of keeping the passed one: items that are not
			// GSysString are skipped, and a null value just leaves the list empty. The Extensions
			// setter works the same way.
			_LookupFolders.Clear();
			if (value != null) {
				IEnumerator e = value.GetEnumerator();
				if (e.MoveNext()) {
					do {
						GSysString s = e.Current as GSysString;
						if (s != null) _LookupFolders.Add(s);
					} while (e.MoveNext());
				}
			}
		}	
	}

	public IList Extensions {
		get {
			return _Extensions;}
		set {
			_Extensions.Clear();
			if (value != null) {
				IEnumerator e = value.GetEnumerator();
				if (e.MoveNext()) {
					do {
						GSysString s = e.Current as GSysString;
						if (s != null) _Extensions.Add(s);
					} while (e.MoveNext());
				}
			}
		}		
	}
	
	public void AddLookupFolder(GSysString fna) {
		_LookupFolders.Add(fna);
	}
	
	/// <summary>
	/// Resets the id entries, extensions, lookup folders and final folder before reading, so the
	/// result reflects only this element; if FinalLookupFolder appears twice, the last one wins.
	/// </summary>
	public int Update(XmlElement node) {
		Clear();
		_Extensions.Clear();
		_LookupFolders.Clear();
		_FinalLookupFolder = new GSysString("");
		if (node.ChildNodes != null) {
			IEnumerator e = node.ChildNodes.GetEnumerator();
			XmlElement x;
			if (e.MoveNext()) {
				do {
					x = e.Current as XmlElement;
					if (x == null) continue;
					// Names are matched case-sensitively; text nodes, comments and elements with
					// other names are skipped.
					if (0 == string.Compare(x.Name,"FinalLookupFolder")) {
						_FinalLookupFolder = new GSysString(x.InnerText, true);
					}
					else if (0 == string.Compare(x.Name,"LookupFolder")) {
						_LookupFolders.Add(new GSysString(x.InnerText, true));
					}
					else if (0 == string.Compare(x.Name, "Ext")) {
						_Extensions.Add( new GSysString(x.InnerText, true));
					}
				} while (e.MoveNext());
			}
		}
		// The count covers every child node, skipped ones included, not just the entries loaded.
		return node.ChildNodes.Count;
	}
	
	public XmlDocument Export() {
		XmlDocument doc = new XmlDocument();
		XmlDeclaration xmlDecl = doc.CreateXmlDeclaration("1.0","UTF-16","");
		doc.AppendChild(xmlDecl);
		XmlElement root = doc.CreateElement("Root");
		doc.AppendChild(root);
		// Elements are written as Ext, then LookupFolder, then FinalLookupFolder, under a Root
		// element, which is the element Import looks for.
		int i = 0;
		if (_Extensions.Count > 0) {
			do {
				GSysString s = _Extensions[i] as GSysString;
				XmlElement node = doc.CreateElement("Ext");
				node.InnerText = s.Value;
				root.AppendChild(node);
				++i;
			} while (i < _Extensions.Count);
		}
		i = 0;
		if (_LookupFolders.Count > 0) {
			do {
				GSysString s = _LookupFolders[i] as GSysString;
				XmlElement node = doc.CreateElement("LookupFolder");
				node.InnerText = s.Value;
				root.AppendChild(node);
				++i;
			} while (i < _LookupFolders.Count);
		}
		if (0 != _FinalLookupFolder.Len()) {
			XmlElement node = doc.CreateElement("FinalLookupFolder");
			node.InnerText = _FinalLookupFolder.Value;
			root.AppendChild(node);			
		}
		return doc;
	}
	
	public void Import(XmlDocument doc) {
		if (doc != null) {
			XmlElement root = doc["Root"];
			if (root != null) Update(root);
		}
	}
	
	public void AddExt(GSysString ext) {
		_Extensions.Add(ext);
	}
	
	/// <summary>
	/// Returns null when nothing is found. For a known id, the stored name is returned if that file
	/// exists. Otherwise a name with an extension is searched for only when it has no directory
	/// part, and a name without an extension gets each extension appended. An unknown id is itself
	/// treated as a file name.
	/// </summary>
	public GSysString GetFile(GSysString id) {
		GSysString s = null;
		int i = IndexOfKey(id);
		if (i >= 0) {
			GSysString fna = GetByIndex(i) as GSysString;
			if (File.Exists(fna.Value)) s = fna;
			else {
				// True for any name with a directory part, relative ones such as sub\a included;
				// such names are checked only as written, never under the lookup folders.
				bool isabsolute = (0 != (Path.GetDirectoryName(fna.Value)).Length);
				if (Path.HasExtension(fna.Value)) {
					if (!isabsolute) s = LookupDefaultFile(fna);
				}
				else {
					int n = _Extensions.Count;
					int k = 0;
					bool exists;
					if (n > 0) {
						do {
							// GetExtAt is 1-based, so k is raised before use: with two extensions
							// the loop reads k = 1 and 2, that is list entries 0 and 1, and stops
							// early at the first match.
							++k;
							GSysString ext = GetExtAt(k);
							GSysString fn = new GSysString(fna);
							fn.Concat(ext);
							if (isabsolute) {
								exists = File.Exists(fn.Value);
								if (exists) s = fn;
							}
							else {
								s = LookupDefaultFile(fn);
								exists = (null != s);
							}
						} while ((!exists) && (k < n));
					}
				}
			}
		}
		else {
			s = LookupDefaultFile(id);
			if (null == s) {
				int n = _Extensions.Count;
				int i1 = 0;
				bool found;
				if (n > 0) {
					do {
						++i1;
						GSysString fn = new GSysString(id);
						fn.Concat(GetExtAt(i1));
						s = LookupDefaultFile(fn);
						found = (null != s);
					} while ((!found) && (i1 < n));
				}
			}
		}
		return s;
	}
	
	private GSysString GetFolderAt(int i) {
		return GetByIndex(i-1) as GSysString;
	}
	
	private GSysString GetLookupFolderAt(int i) {
		return _LookupFolders[i-1] as GSysString;
	}

	private GSysString GetExtAt(int i) {
		return _Extensions[i-1] as GSysString;
	}

	/// <summary>
	/// Returns a copy of fna when that file exists as given. Otherwise it returns the first lookup
	/// folder plus fna that exists, then, only for a name with no directory part, the final folder
	/// plus fna. If none of these exist it returns null, and a null or empty name returns null at
	/// once.
	/// </summary>
	private GSysString LookupDefaultFile(GSysString fna) {
		GSysString s = null;
		bool exists;
		if ((fna != null) && (fna.Value.Length > 0)) {
			s = new GSysString(fna);
			exists = File.Exists(fna.Value);
			int n = _LookupFolders.Count;
			int i = 0;
			if (!exists) {
				while (i < n) {
					s = new GSysString(GetLookupFolderAt(i+1));
					// The folder and name are joined by Concat with no separator inserted here, so
					// a folder entry needs its own trailing separator.
					s.Concat(fna);
					exists = File.Exists(s.Value);
					++i;
					if (exists) break;
				}
				if (!exists) {
					string dir = Path.GetDirectoryName(fna.Value);
					if ((dir == null) || (0 == dir.Length)) {
						s = new GSysString(_FinalLookupFolder);
						s.Concat(fna);
						exists = File.Exists(s.Value);
						if (exists) return s;
					}			
					s = null;
				}
			}		
		}
		return s;
	}
}
}
