/*
 * Holds test doubles shared by the test classes: a database manager kept in a dictionary and
 * reflection helpers for non-public fields and methods. The assembly attribute turns off parallel
 * runs of the test collections.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Drareno.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalreRix.Tests
{
    /// <summary>Database manager kept in memory, for the controls that load and save system strings.</summary>
    public class MemDBsMgr : IDBsMgr
    {
        /// <summary>
        /// Public so tests can seed strings and read back what controls saved. Loading a missing
        /// name gives null, and saving overwrites.
        /// </summary>
        public readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
        public string LoadSysStringFromDBs(string name) { string s; return Strings.TryGetValue(name, out s) ? s : null; }
        public void SaveSysStringToDBs(string name, string str) { Strings[name] = str; }
        /// <summary>
        /// Images are not kept: loading always gives null and saving discards the image.
        /// </summary>
        public Image LoadImgFromDBs(string name) { return null; }
        public void SaveImgToDBs(string name, Image img) { }
        public string ActiveLanIdS { get { return "en"; } }
    }

    static class Priv
    {
        /// <summary>
        /// Walks from the runtime type up through its base types, so a field declared on a base
        /// class is found. Returns null when no type declares it.
        /// </summary>
        public static object Get(object o, string field)
        {
            for (System.Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        /// <summary>Calls a protected or private method as the event loop would.</summary>
        public static object Call(object o, string method, params object[] args)
        {
            // DeclaredOnly searches each level once, nearest type first, and invokes the first
            // method that matches by name, parameter count and, for a non-null first argument, its
            // type.
            for (System.Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length == args.Length
                        && (args.Length == 0 || args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                        return m.Invoke(o, args);
            throw new MissingMethodException(method);
        }
    }

    /// <summary>
    /// This local type hides System.MissingMethodException inside the namespace.
    /// </summary>
    class MissingMethodException : System.Exception { public MissingMethodException(string m) : base(m) { } }
}
