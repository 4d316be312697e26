using System;
using Microsoft.Win32;

namespace ValteTec
{
	/// <summary>
	/// One measuring environment, kept in the registry under regPath\name. The user's values stand
	/// in HKCU; an administrator's (enforced) environment stands in HKLM, whose values apply where
	/// HKCU has none. Setters write to HKCU at once (null as empty), because the collection is
	/// read anew after each change. The machine values stand under Machines\(type+serial), with
	/// IppServer and Driver subkeys.
	/// </summary>
	public class QDSEnvironment
	{
		private string envKey;
		private string envName;

		public QDSEnvironment(string regPath, string name)
		{
			envKey = regPath + "\\" + name;
			envName = name;
		}

		/// <summary>
		/// The name as typed. Mono's registry emulation keeps key names in lower case, so each
		/// write also keeps the name as a value; the key name serves where that value is missing.
		/// </summary>
		public string EnvName
		{
			get
			{
				string name = GetString("", "EnvName");
				return (name.Length > 0) ? name : envName;
			}
		}
		public string LastUsed { get { return GetString("", "LastUsed"); } set { Set("", "LastUsed", value); } }
		public string MachineType { get { return GetString("", "MachineType"); } set { Set("", "MachineType", value); } }
		public string MachineSerial { get { return GetString("", "MachineSerial"); } set { Set("", "MachineSerial", value); } }
		public string SettingsMode { set { Set("", "SettingsMode", value); } }
		public string MachineAddress { get { return GetString(Mach(""), "Address"); } set { Set(Mach(""), "Address", value); } }
		public string MachineProtocol { get { return GetString(Mach(""), "Protocol"); } set { Set(Mach(""), "Protocol", value); } }
		public string UseDMEProtocolExt { get { return GetString(Mach(""), "UseDMEProtocolExt"); } set { Set(Mach(""), "UseDMEProtocolExt", value); } }
		public string IppSrvIppServerAddress { set { Set(Mach("IppServer"), "IppServerAddress", value); } }
		public string IppSrvExecutable { set { Set(Mach("IppServer"), "Executable", value); } }
		public string IppSrvExecutableArgs { set { Set(Mach("IppServer"), "ExecutableArgs", value); } }
		public bool IppSrvShowConsole { set { Set(Mach("IppServer"), "ShowConsole", value ? 1 : 0); } }
		public bool IppSrvRunExecutable { set { Set(Mach("IppServer"), "RunExecutable", value ? 1 : 0); } }
		public int IppSrvStartupSyncTimeOut { set { Set(Mach("IppServer"), "StartupSyncTimeOut", value); } }
		public string DriverExecutable { get { return GetString(Mach("Driver"), "Executable"); } set { Set(Mach("Driver"), "Executable", value); } }
		public bool DriverShowConsole { set { Set(Mach("Driver"), "ShowConsole", value ? 1 : 0); } }
		public bool DriverRunExecutable { get { return Convert.ToInt32(Get(Mach("Driver"), "RunExecutable") ?? 0) != 0; } set { Set(Mach("Driver"), "RunExecutable", value ? 1 : 0); } }
		public int DriverStartupSyncTimeOut { set { Set(Mach("Driver"), "StartupSyncTimeOut", value); } }

		/// <summary>
		/// Only an environment that HKLM marks so is enforced.
		/// </summary>
		public bool IsEnforced
		{
			get
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(envKey))
					return key != null && Convert.ToInt32(key.GetValue("IsEnforced", 0)) != 0;
			}
		}

		public void CreateMachineKey(string typeSerial)
		{
			Set("", "Machine", typeSerial);
			Registry.CurrentUser.CreateSubKey(envKey + "\\" + Mach("")).Close();
		}

		public void CreateMachIppServerKey(string typeSerial)
		{
			Registry.CurrentUser.CreateSubKey(envKey + "\\Machines\\" + typeSerial + "\\IppServer").Close();
		}

		public void CreateMachDriverKey(string typeSerial)
		{
			Registry.CurrentUser.CreateSubKey(envKey + "\\Machines\\" + typeSerial + "\\Driver").Close();
		}

		/// <summary>
		/// Drops the user's own values, so those of HKLM apply.
		/// </summary>
		public void ClearInHKCU()
		{
			DeleteInHKCU();
		}

		public void DeleteInHKCU()
		{
			Registry.CurrentUser.DeleteSubKeyTree(envKey, false);
		}

		public void DeleteInHKLM()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(envKey))
				if (key == null)
					return;
			Registry.LocalMachine.DeleteSubKeyTree(envKey, false);
		}

		private string Mach(string sub)
		{
			string m = "Machines\\" + GetString("", "Machine");
			return sub.Length > 0 ? m + "\\" + sub : m;
		}

		private object Get(string sub, string valName)
		{
			string path = sub.Length > 0 ? envKey + "\\" + sub : envKey;
			foreach (RegistryKey hive in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
			{
				using (RegistryKey key = hive.OpenSubKey(path))
				{
					object val = (key != null) ? key.GetValue(valName) : null;
					if (val != null)
						return val;
				}
			}
			return null;
		}

		private string GetString(string sub, string valName)
		{
			object val = Get(sub, valName);
			return (val != null) ? val.ToString() : "";
		}

		private void Set(string sub, string valName, object val)
		{
			string name = EnvName;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(envKey))
				key.SetValue("EnvName", name);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(sub.Length > 0 ? envKey + "\\" + sub : envKey))
				key.SetValue(valName, val ?? "");
		}
	}
}
