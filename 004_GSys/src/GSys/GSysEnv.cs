/*
 * Builds and creates the folders an application uses and loads its XML settings from them. The
 * constructor reads the install directory from the local-machine registry and records the
 * application name. Each DirString method composes a path under Program Files, the roaming
 * application data folder or the all-users data folder, and creates it if missing, so even
 * read-style calls touch the file system. LoadXmlFromFile searches those places in a fixed order
 * through the environment and database manager returned by Module1.
 */
namespace GSys {
using System;
using System.Diagnostics;
using Microsoft.Win32;

public class GSysEnv {
	private string _QuindosInstDir;
	private string _QuindosDocuDir;
	private string _ApplicationName;
	private string _ApplicationDocuDir;
	
	public GSysEnv(string aplnam) {
		InitInst(aplnam);
	}
	
	/// <summary>
	/// Looks for infna in the user Xml folder, then the all-users Xml folder, then the program Xml
	/// folder, then the shared Xml folder under the install directory, and stops at the first
	/// non-empty load. The folders come from Module1.GetEnv(), not from this instance, and the last
	/// attempt's result is returned even if null or empty.
	/// </summary>
	public GSysString LoadXmlFromFile(string infna) {
		GSysString s = new GSysString(Module1.GetEnv().AplUserXmlDirString());
		s.Concat(infna);
		GSysString s1 = Module1.GetDbsManager().LoadGSysStr(s);
		if ((s1 == null) || s1.LenIs0()) {
			GSysString s2 = new GSysString(Module1.GetEnv().AplAllUserXmlDirString());
			s2.Concat(infna);
			s1 = Module1.GetDbsManager().LoadGSysStr(s2);
		}
		if ((s1 == null) || s1.LenIs0()) {
			// Creating the folder under Program Files can be refused without elevated rights; that
			// exception is ignored and the search moves on.
			try {
				GSysString s3 = new GSysString(Module1.GetEnv().AplXmlDirString());
				s3.Concat(infna);
				s1 = Module1.GetDbsManager().LoadGSysStr(s3);
			} catch (UnauthorizedAccessException) {
			}
		}
		if ((s1 == null) || s1.LenIs0()) {
			GSysString s4 = new GSysString(Module1.GetEnv()._QuindosInstDir);
			s4.Concat("Quindos7\\Xml\\");
			string s5 = s4.Value;
			if (!System.IO.Directory.Exists(s5)) System.IO.Directory.CreateDirectory(s5);
			s4.Concat(infna);
			s1 = Module1.GetDbsManager().LoadGSysStr(s4);
		} 
		return s1;
	}

	public string AplName() {
		return _ApplicationName;
	}
	
	public string ApplicationDocuDir() {
		return _ApplicationDocuDir;
	}

	public GSysString QuindosInstDir() {
		return new GSysString(_QuindosInstDir);
	}
	
	public string QuindosDocuDir() {
		// The active language id becomes a subfolder: a language id of en gives the documentation
		// folder plus en\.
		return _QuindosDocuDir + GLanString.ActiveLanIdS + @"\";
	}

	public GSysString AplUserDir() {
		return new GSysString(AplUserDirString());
	}

	public GSysString AplUserXmlDir() {
		return new GSysString(AplUserXmlDirString());
	}

	public GSysString AplAllUserDir() {
		return new GSysString(AplAllUserDirString());
	}

	public GSysString AplAllUserXmlDir() {
		return new GSysString(AplAllUserXmlDirString());
	}

	public GSysString AplDir() {
		return new GSysString(AplDirString());
	}

	public GSysString AplXmlDir() {
		return new GSysString(AplXmlDirString());
	}

	public GSysString AplXmlFile(string prefix){
		string s = AplDirString();
		return MakeXmlFileName(s, prefix);
	}

	public GSysString AplUserXmlFile(string prefix){
		string s = AplUserDirString();
		return MakeXmlFileName(s, prefix);
	}

	public GSysString AplAllUserXmlFile(string prefix){
		string s = AplAllUserDirString();
		return MakeXmlFileName(s, prefix);
	}

	/// <summary>
	/// Joins apldir, xml/, the optional prefix, the application name and .Xml with no separators
	/// added: apldir C:\A\, prefix P and name App give C:\A\xml/PApp.Xml. The xml folder is not
	/// created here.
	/// </summary>
	public GSysString MakeXmlFileName(string apldir, string prefix) {
		GSysString s = new GSysString(apldir);
		s.Concat("xml/");
		if (prefix != null) s.Concat(prefix);
		s.Concat(_ApplicationName);
		s.Concat(".Xml");
		return s;
	}

	public string AplDirString() {
		string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\DrareNo\" + _ApplicationName + @"\";
		if (!System.IO.Directory.Exists(s)) System.IO.Directory.CreateDirectory(s);
		return s;
	}

	public string AplUserDirString() {
		string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\DrareNo\" + _ApplicationName + @"\";
		if (!System.IO.Directory.Exists(s)) System.IO.Directory.CreateDirectory(s);
		return s;
	}

	public string AplAllUserDirString() {
		string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\DrareNo\" + _ApplicationName + @"\";
		if (!System.IO.Directory.Exists(s)) System.IO.Directory.CreateDirectory(s);
		return s;
	}

	public string AplXmlDirString() {
		string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\DrareNo\" + _ApplicationName + @"\Xml\";
		if (!System.IO.Directory.Exists(s)) System.IO.Directory.CreateDirectory(s);
		return s;
	}

	public string AplUserXmlDirString() {
		string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\DrareNo\" + _ApplicationName + @"\Xml\";
		if (!System.IO.Directory.Exists(s)) System.IO.Directory.CreateDirectory(s);
		return s;
	}

	public string AplAllUserXmlDirString() {
		string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\DrareNo\" + _ApplicationName + @"\Xml\";
		if (!System.IO.Directory.Exists(s)) System.IO.Directory.CreateDirectory(s);
		return s;
	}

	public GSysString QdsCommonXmlDir() {
		GSysString s = new GSysString(_QuindosInstDir);
		s.Concat("Quindos7\\Xml\\");
		string s1 = s.Value;
		if (!System.IO.Directory.Exists(s1)) System.IO.Directory.CreateDirectory(s1);
		return s;
	}
	
	/// <summary>
	/// Unlike the other folder paths, this one has no trailing backslash.
	/// </summary>
	public string AplCadDirString() {
		string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\DrareNo\" + _ApplicationName + @"\CadDocuments";
		if (!System.IO.Directory.Exists(s)) System.IO.Directory.CreateDirectory(s);
		return s;
	}

	/// <summary>
	/// Kills every process with that name and returns how many were found.
	/// </summary>
	public int KillProcessesByName(string pnam) {
		Process[] aps = Process.GetProcessesByName(pnam);
		int n = aps.Length;
		for (int i = 0; i < n; ++i)	aps[i].Kill();
		return n;
	}

	private void InitInst(string aplnam) {
		RegistryKey hklmSoft   = Registry.LocalMachine;
		string s = "Software\\DrareNo\\Quindos7\\";
		// OpenSubKey returns null for a missing key, so a missing key or InstDir value makes this
		// line throw and construction fail. The value is later joined to other parts without a
		// separator, so the paths come out right only when it ends in a backslash.
		string s1 = hklmSoft.OpenSubKey(s).GetValue("InstDir").ToString();
		_QuindosInstDir = s1;
		_QuindosDocuDir = s1 + @"Quindos7\Documentation\";
		_ApplicationName = aplnam;
		_ApplicationDocuDir = _QuindosInstDir + aplnam + @"\Documentation\";
	}

	private string CreateDir(string dir) {
		if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);
		return dir;
	}
}
}
