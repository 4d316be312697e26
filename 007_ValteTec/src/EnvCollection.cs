using System.Collections;
using Microsoft.Win32;

namespace ValteTec
{
	/// <summary>
	/// The environments found under RegPathEnv in HKCU and HKLM, sorted by name, read once at
	/// creation. Names compare without case, as registry keys do.
	/// </summary>
	public class EnvCollection
	{
		private const string RegRoot = @"Software\ValteTec";
		private SortedList envs = new SortedList(CaseInsensitiveComparer.DefaultInvariant);

		public EnvCollection()
		{
			foreach (RegistryKey hive in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
			{
				using (RegistryKey key = hive.OpenSubKey(RegPathEnv))
				{
					if (key == null)
						continue;
					foreach (string name in key.GetSubKeyNames())
					{
						QDSEnvironment env = new QDSEnvironment(RegPathEnv, name);
						if (!envs.ContainsKey(env.EnvName))
							envs.Add(env.EnvName, env);
					}
				}
			}
		}

		public string RegPathEnv { get { return RegRoot + @"\Environments"; } }

		/// <summary>
		/// The language code stored under the root key, "en" when none is set.
		/// </summary>
		public string StartupLanguage
		{
			get
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegRoot))
					return (key != null) ? (string)key.GetValue("StartupLanguage", "en") : "en";
			}
		}

		public ICollection Values { get { return envs.Values; } }

		public bool Contains(string name)
		{
			return envs.ContainsKey(name);
		}

		public QDSEnvironment GetEnvByName(string name)
		{
			return (QDSEnvironment)envs[name];
		}
	}
}
