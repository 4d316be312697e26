using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CyveRio.Common
{
	/// <summary>
	/// Icons and cursors embedded in this assembly, found by file name.
	/// </summary>
	public class ResourceHelper
	{
		private static Stream Find(string name)
		{
			Assembly asm = typeof(ResourceHelper).Assembly;
			foreach (string res in asm.GetManifestResourceNames())
			{
				if (res.EndsWith("." + name, StringComparison.OrdinalIgnoreCase) || res.Equals(name, StringComparison.OrdinalIgnoreCase))
					return asm.GetManifestResourceStream(res);
			}
			return null;
		}

		/// <summary>
		/// Never null: an icon that is not embedded gives the application icon.
		/// </summary>
		public static Icon LoadIcon(string name)
		{
			Stream s = Find(name);
			if (s != null)
			{
				using (s)
					return new Icon(s);
			}
			return (Icon)SystemIcons.Application.Clone();
		}

		/// <summary>
		/// A cursor that is not embedded gives the default cursor.
		/// </summary>
		public static Cursor LoadCursor(string name)
		{
			Stream s = Find(name);
			if (s != null)
			{
				using (s)
					return new Cursor(s);
			}
			return Cursors.Default;
		}
	}

	public class StringHelper
	{
		/// <summary>
		/// The object name of a database name: the part after the type prefix ("XML:Tools" gives
		/// "Tools").
		/// </summary>
		public static string QdsObjName(string qdsName)
		{
			int i = qdsName.IndexOf(':');
			return (i >= 0) ? qdsName.Substring(i + 1) : qdsName;
		}

		/// <summary>
		/// Type prefix and object name of a database name, without any path or extension before
		/// them: "db/DLP:Main" gives "DLP:Main".
		/// </summary>
		public static string QdsObjTypAndObjName(string qdsName)
		{
			int i = qdsName.IndexOf(':');
			if (i < 3) return qdsName;
			return qdsName.Substring(i - 3);
		}
	}
}
