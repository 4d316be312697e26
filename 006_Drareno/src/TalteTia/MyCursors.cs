/*
 * Loads four cursors from resources embedded in the assembly, once, in the static field
 * initializers; a missing or unreadable resource leaves its field null.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TalteTia
{
  /// <summary>
  /// This class provides custom cursors.
  /// </summary>
  internal class MyCursors
  {
    private static Cursor LoadCursor(string name)
    {
      Cursor result = null;
      
      Type type = typeof(MyCursors);
      
      try {
        // The resource name is scoped by the namespace of MyCursors, so North.cur is looked up as
        // TalteTia.North.cur.
        Stream file = type.Module.Assembly.GetManifestResourceStream(type, name);
                                                
        if( null != file )
          result = new Cursor(file);
      } catch(Exception) {}
                                                
        return result;
    }
                                                
    public static readonly Cursor North = LoadCursor("North.cur");
    public static readonly Cursor South = LoadCursor("South.cur");
    public static readonly Cursor East = LoadCursor("East.cur");
    public static readonly Cursor West = LoadCursor("West.cur");
  }
}
