/*
 * Holds the active language code and a language-strings XML document, and uses them to set the
 * Text and tooltip of a control tree and to look up named strings, raising events before and after
 * each language change. The document and language come from a database manager when one is
 * assigned; otherwise the static constructor loads a file and falls back to "de".
 * LanguageContainer keeps one text per language code plus a text for all languages;
 * LngTextConverter and the descriptor classes show these as editable rows in a property grid, and
 * Parse and Format move them to and from XML elements. The rest are small helpers for keys,
 * booleans, colours, names, cursors and dpi, Windows interop declarations, an escape-sequence
 * reader that turns parameters into entry modes, a mask entry record and a designer that hides one
 * property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace CyveRio.DsgControls
{
  //**************************************************************************
  public class Util
  {

  private static Drareno.Services.IDBsMgr _dbsMgr;
  public static Drareno.Services.IDBsMgr DatabaseManager
  {
    get {return _dbsMgr;}
    // Assigning a non-null manager reloads the language document and the active language from it
    // at once. Assigning null keeps both as they are.
    set
    {
      _dbsMgr = value;
      if (_dbsMgr != null)
        LoadFromDatabaseManager();
    }
  }

  /// <summary>
  /// Replaces the language document only when the stored string is non-empty, so an empty entry
  /// keeps the current document. It then sets ActiveLng, which raises both language events; an
  /// empty language id from the manager is ignored by that setter and keeps the previous language.
  /// </summary>
  private static void LoadFromDatabaseManager()
  {
    string s = _dbsMgr.LoadSysStringFromDBs("XML:SvgControls$Lng");
    if (s != null && s.Length > 0)
    {
      XmlDocument doc;
      using (System.IO.StringReader sReader =
          new System.IO.StringReader(s))
      {
        doc = new XmlDocument();
        // A null resolver stops the parser from fetching external DTDs or entities while loading.
        doc.XmlResolver = null;
        doc.Load(sReader);
      }
      LngXml = doc;
    }
    ActiveLng = _dbsMgr.ActiveLanIdS;
  }

  /// <summary>
  /// Read only by the static constructor, and only when no database manager is set.
  /// </summary>
  static string lngFile = @"C:\Q7Databases\SDB\all\ContextMenues\SvgControlsLng.xml";
  /// <summary>
  /// Handlers receive a language code such as "en".
  /// </summary>
  public delegate void ActiveLngHandler(string lng);
  /// <summary>
  /// BeforeActiveLngChanged handlers get the old code; ActiveLngChanged handlers get the new one.
  /// </summary>
  private static event ActiveLngHandler _activeLngChanged;
  public static event ActiveLngHandler ActiveLngChanged
  {
    add { _activeLngChanged += value; }
    remove { _activeLngChanged -= value; }
  }    
  private static event ActiveLngHandler _beforeActiveLngChanged;
  public static event ActiveLngHandler BeforeActiveLngChanged
  {
    add { _beforeActiveLngChanged += value; }
    remove { _beforeActiveLngChanged -= value; }
  }    
  private static void OnActiveLngChanged(string lng)
  {
    if (_activeLngChanged != null)
       _activeLngChanged(lng);
  }
  private static void OnBeforeActiveLngChanged(string lng)
  {
    if (_beforeActiveLngChanged != null)
       _beforeActiveLngChanged(lng);
  }

  /// <summary>
  /// Each member has an explicit number from 1 to 24, so a cast to int gives the same value
  /// whatever order the members are listed in.
  /// </summary>
  public enum Units
  {
     va =  1, ln =  2,  an =  3,  tm =  4,  ts =  5, dt =  6,
     ti =  7, ye =  8,  mo =  9,  dy = 10,  hr = 11, mn = 12,
     sc = 13, ms = 14,  r8 = 15,  i4 = 16,  mm = 17, µm = 18,
     inch = 19, tt = 20, da = 21, dg = 22, dm = 23, ds = 24,
  }  
  /// <summary>
  /// Static field initializers run before this body, so activeLng is first "en" and then becomes
  /// "de" here. If the file is missing, lngXml stays null, and GetLng and SetLanguageDependStrings
  /// then leave strings unchanged.
  /// </summary>
  static Util()
  {
    if (DatabaseManager != null)
      LoadFromDatabaseManager();
    else
    {
      if (System.IO.File.Exists(lngFile))
      {
         XmlDocument doc = new XmlDocument();
         doc.XmlResolver = null;
         doc.Load(lngFile);
         LngXml = doc;
      }
      ActiveLng = "de";
    }
  }

  /// <summary>
  /// The lParam of a key message in the Windows layout that the Enter* controls compare (repeat
  /// count, scan code, extended flag, state bits). Under Mono on X11 the message carries the X key
  /// code in bits 16-23 and sets bits 24 and 30 for every key; there the keys the controls tell
  /// apart (Return, keypad Enter, Up, Down, Tab) get their Windows scan codes, from the virtual key
  /// in WParam and, for keypad Enter, the X key code 104. Other keys and Windows pass unchanged.
  /// </summary>
  public static int KeyLParam(Message m)
  {
      // The unchecked cast keeps only the low 32 bits of a 64-bit LParam.
      int lp = unchecked((int)m.LParam.ToInt64());
      // Everywhere except Mono on Unix, the value is returned as it is.
      if (Type.GetType("Mono.Runtime") == null || Environment.OSVersion.Platform != PlatformID.Unix)
          return lp;
      int scan;
      switch (unchecked((int)m.WParam.ToInt64()))
      {
          // For keypad Enter, 0x11C shifted left by 16 gives 0x011C0000, so bit 24 (0x1000000) is
          // set, and ProcessNumericKeypadKeys reads it as the extended flag. The main Return key
          // gets 0x1C, so that bit stays clear.
          case (int)Keys.Return: scan = (((lp >> 16) & 0xFF) == 104) ? 0x11C : 0x1C; break;
          case (int)Keys.Up: scan = 0x148; break;
          case (int)Keys.Down: scan = 0x150; break;
          case (int)Keys.Tab: scan = 0x0F; break;
          default: return lp;
      }
      // A released key keeps the previous-state and transition bits (0xC0000000).
      return (lp & 0xFFFF) | (scan << 16) | ((lp < 0) ? unchecked((int)0xC0000000) : 0);
  }

  /// <summary>
  /// Only the Return virtual key is touched. On WM_KEYDOWN, keypad Enter (extended bit set) has its
  /// WParam rewritten to Keys.Execute, which is why m is passed by ref. On WM_CHAR the method
  /// returns true for keypad Enter. It returns false for main Return, for every other key and for
  /// other messages.
  /// </summary>
  public static bool ProcessNumericKeypadKeys(ref Message m)
  {
      bool b = false;
      int nVkey = m.WParam.ToInt32();
      // nVkey=0x0D (virtual Keycode=Enter) is handled separately
      if (nVkey == (int)Keys.Return)
      {
          int n = KeyLParam(m);
          bool bExtended = ((n & 0x1000000) != 0);
          if (m.Msg == 256/*WM_KEYDOWN*/)
          {
              if (bExtended) 
                  m.WParam = new IntPtr((int)Keys.Execute);
          }
          else if (m.Msg == 258/*WM_CHAR*/)
          {
              b = bExtended;
          }
      }
      return b;
  }

  /// <summary>
  /// The default b decides which first letters can change the result, ignoring case. With b false,
  /// only 'y', 't' or '1' give true, so "Yes" gives true and "maybe" stays false. With b true, only
  /// 'n', 'f' or '0' give false, so "maybe" stays true. A null or empty string returns b.
  /// </summary>
  public static bool GetBoolQ(string s, bool b)
  {
      if (s == null) return b;
      string ls = s.ToLower();
      if (ls.Length > 0)
      {
          if (b)
          {
              b = (ls[0] != 'n' && ls[0] != 'f' && ls[0] != '0');
          }
          else
          {
              b = (ls[0] == 'y' || ls[0] == 't' || ls[0] == '1');
          }
      }
      return b;
  }

  /// <summary>
  /// Writes the letters GetBoolQ reads back: "Y" is true in either default mode, and "N" is false
  /// in either.
  /// </summary>
  public static string GetBoolYN(bool b)
  {
      return (b) ? "Y" : "N";
  }

  /// <summary>
  /// "none" (any case) or an empty text is no colour (Color.Empty); otherwise as ColorHelper.
  /// </summary>
  public static Color GetColor(string s)
  {
      if (s == null || s.Trim().Length == 0 || String.Compare(s.Trim(), "none", true) == 0)
          return Color.Empty;
      return ColorHelper.GetColor(s);
  }

  /// <summary>
  /// The reverse of GetColor: an empty colour becomes "none", which GetColor maps back to
  /// Color.Empty.
  /// </summary>
  public static string ColorToString(Color c)
  {
      if (c.IsEmpty)
          return "none";
      return ColorHelper.FormatColor(c);
  }

  /// <summary>
  /// An export name must start with a letter or '_' and hold only letters, digits and '_'; an
  /// empty name is valid. For an invalid name, corrected gets the name with each other character
  /// replaced by '_' (and '_' put before a leading digit).
  /// </summary>
  public static bool XpoNameValid(string name, ref string corrected)
  {
      // In this case corrected is left as the caller passed it.
      if (name == null || name.Length == 0)
          return true;
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      // For example "3a-b" becomes "3a_b", then "_3a_b", and the method returns false.
      // Char.IsLetterOrDigit accepts any Unicode letter, so "ä" is kept.
      foreach (char ch in name)
          sb.Append(Char.IsLetterOrDigit(ch) || ch == '_' ? ch : '_');
      if (Char.IsDigit(sb[0]))
          sb.Insert(0, '_');
      corrected = sb.ToString();
      return corrected == name;
  }

  /// <summary>The name followed by ":n" with the lowest n (from 1) that is not yet a key.</summary>
  public static string GetNewName(System.Collections.SortedList names, string name)
  {
      int n = 1;
      while (names.ContainsKey(name + ":" + n))
          n++;
      return name + ":" + n;
  }

  /// <summary>
  /// Holds the cursors replaced by BackupCursor; each BackupCursor is meant to be matched by one
  /// RestoreCursor.
  /// </summary>
  private static System.Collections.Stack _cursors = new System.Collections.Stack();

  public static void BackupCursor(Cursor newCursor)
  {
      _cursors.Push(Cursor.Current);
      Cursor.Current = newCursor;
  }

  /// <summary>
  /// On an empty stack the default cursor is set, so an extra RestoreCursor does not throw.
  /// </summary>
  public static Cursor RestoreCursor()
  {
      Cursor c = _cursors.Count > 0 ? (Cursor)_cursors.Pop() : Cursors.Default;
      Cursor.Current = c;
      return c;
  }

  /// <summary>A vertical layout value in 96-dpi pixels scaled to the screen's dpi.</summary>
  public static int ScaledY(int y)
  {
      // For example, y = 20 gives 25 at 120 dpi and 30 at 144 dpi. If the screen Graphics cannot
      // be created, y is returned unscaled.
      try
      {
          using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
              return (int)Math.Round(y * g.DpiY / 96f);
      }
      catch (Exception)
      {
          return y;
      }
  }

  /// <summary>
  /// Tooltips are set only on controls that expose their ToolTip component through this interface.
  /// </summary>
  public interface IToolTip
  {
     ToolTip toolTip {get;}
  }

  /// <summary>
  /// Also receives the tooltip text, but only on a control that implements IToolTip as well.
  /// </summary>
  public interface ILabeled
  {
     string ToolTipText {get; set;}
  }

  public static void SetLanguageDependStrings(Control obj)
  {
    SetLanguageDependStrings(obj, null);
  }

  /// <summary>
  /// Does nothing while no language document is loaded. The search starts at the LanguageStrings
  /// element under the root. ext is appended as "_ext" to the top control's name only; child
  /// controls are matched by their plain names.
  /// </summary>
  public static void SetLanguageDependStrings(Control obj, string ext)
  {
    if (obj != null && lngXml != null)
    {
       XmlNode root = lngXml.DocumentElement;
       XmlNode xLS = root.SelectSingleNode("LanguageStrings");
       SetLanguageDependStrings(xLS, obj, true, ext);
    }
  }
  /// <summary>
  /// Looks for a Control element with the matching Name anywhere below xLS; child controls are
  /// searched below their parent's element, so the XML nests like the control tree. A missing
  /// element is appended, empty, to the in-memory document, and the result becomes false. The
  /// result is true only if every named control in the subtree already had an element. A control
  /// with an empty Name and no matching element is skipped together with its children.
  /// </summary>
  public static bool SetLanguageDependStrings 
     (XmlNode xLS, Control obj, bool found, string ext)
  {
     string xt = (ext == null) ? "" : ext.ToString();
     string sName = (xt.Length == 0)
          ? obj.Name : obj.Name + "_" + xt;
     XmlNode xObj = xLS.SelectSingleNode
                     ("descendant::Control[@Name='" + sName + "']");
     if (xObj == null && sName.Length > 0)
     {
        found = false;
        xObj = lngXml.CreateElement("Control");
        XmlElement xEl = (XmlElement) xObj;
        xEl.SetAttribute("Name", sName);
        xLS.AppendChild(xObj);
     }
     if (xObj != null)
     {
        SetText(obj, xObj);
        XmlNode xt0 = xObj.SelectSingleNode("ToolTip");
        if (xt0 != null)
        {
           // The text for each language is a child element named by the language code, for example
           // an "en" element inside ToolTip.
           XmlElement xTxt = xt0[activeLng];
           if (xTxt != null)
           {
             string sTxt = xTxt.InnerText.Trim();
             // Blank text is skipped, so the control keeps its current tooltip.
             if (sTxt.Length > 0)
             {
               IToolTip itt = obj as IToolTip;
               if (itt != null)
               { 
                 itt.toolTip.SetToolTip(obj, sTxt);
                 ILabeled il = obj as ILabeled;
                 if (il != null)
                    il.ToolTipText = sTxt; 
               }
             }
           } 
        }
        // The &= operator does not short-circuit, so after a miss the children are still visited
        // and still get their missing elements created.
        foreach (Control c in obj.Controls)
           found &= SetLanguageDependStrings(xObj, c, found, null);
     }
     return found;
  }
  /// <summary>
  /// A missing Text element, a missing language child or blank text leaves obj.Text unchanged.
  /// </summary>
  private static void SetText(Control obj, XmlNode xObj)
  {
     XmlNode xt = xObj.SelectSingleNode("Text");
     if (xt != null)
     {
        XmlElement xTxt = xt[activeLng];
        if (xTxt != null)
        {
           string sTxt = xTxt.InnerText.Trim();
           if (sTxt.Length > 0)
              obj.Text = sTxt;
        }
     }
  }
  private static string activeLng = "en";
  private static XmlDocument lngXml;
  /// <summary>
  /// Write-only. A new document takes effect only on later lookups; controls that were already set
  /// are not refreshed, and no event is raised.
  /// </summary>
  public static XmlDocument LngXml
  {
    set {lngXml = value;}
  }
  /// <summary>
  /// null or empty is ignored. Otherwise the before event gets the old code, then the field
  /// changes, then the after event gets the new code; both events fire even if the value is the
  /// same as before.
  /// </summary>
  public static string ActiveLng
  {
    get { return activeLng; }
    set 
    {
       if (value != null && value.Length > 0)
       {
         OnBeforeActiveLngChanged(activeLng);
         activeLng = value;
         OnActiveLngChanged(activeLng);
      }
    }
  }

  /// <summary>
  /// Scans the String elements directly under LanguageStrings in document order, and the first one
  /// whose Name equals str wins. It returns the InnerXml of that element's child for the active
  /// language, so entities stay escaped: "a &amp;amp; b" comes back as written. With no document,
  /// no match or no child for the language, str is returned.
  /// </summary>
  public static string GetLng(string str)
  {
    if (lngXml != null)
    {
      XmlNode xLS = lngXml.DocumentElement.SelectSingleNode("LanguageStrings");
      XmlNodeList xnc = xLS.SelectNodes("String");
      string key = null;
      foreach (XmlNode xn in xnc)
      {
       if (xn.NodeType != XmlNodeType.Comment)
       {
        // An element without a Name attribute throws here and the exception is swallowed; key then
        // keeps the previous element's name, which has already failed to match.
        try {key = xn.Attributes.GetNamedItem("Name").InnerXml;}
        catch {}
        if (key != null && key == str) 
        {
           XmlElement xEl = xn[activeLng];
           return (xEl != null) ? xEl.InnerXml : str;
        }
       }
      }
    }
    return str;
  }

  }// end of class Util

  //**************************************************************************
  internal class FromDescriptor : PropertyDescriptor
  {
    /// <summary>
    /// Puts the row under the "Languages Strings" category in the property grid.
    /// </summary>
    static Attribute[] _attr = new Attribute[] 
       {new CategoryAttribute("Languages Strings")}; 
    private string _from;
    /// <summary>
    /// Exposes LanguageContainer.From as the row "AttrFrom". Because ShouldSerializeValue returns
    /// false, the grid does not show the value as changed.
    /// </summary>
    internal FromDescriptor() : base("AttrFrom", _attr)
    {}
    public override bool IsReadOnly { get { return false; } }
    public override Type ComponentType { get { return typeof(string); } }
    public override Type PropertyType { get { return typeof(string); } }
    public override bool ShouldSerializeValue(object component) 
                                          { return false; }
    public override bool CanResetValue(object component) {return false; }
    public override void ResetValue(object component) {}
    public override object GetValue(object component)
    {
      LanguageContainer cont = component as LanguageContainer;
      return cont.From;
    }
    public override void SetValue(object component, object val)
    {
      LanguageContainer cont = component as LanguageContainer;
      cont.From = val as string;
    }
  } // end of class FromDescriptor

  //**************************************************************************
  internal class NodeDescriptor : PropertyDescriptor
  {
    static Attribute[] _attr = new Attribute[] 
       {new CategoryAttribute("Languages Strings")}; 
    private string _from;
    /// <summary>
    /// Exposes LanguageContainer.Node as the row "AttrNode".
    /// </summary>
    internal NodeDescriptor() : base("AttrNode", _attr)
    {}
    public override bool IsReadOnly { get { return false; } }
    public override Type ComponentType { get { return typeof(string); } }
    public override Type PropertyType { get { return typeof(string); } }
    public override bool ShouldSerializeValue(object component) 
                                          { return false; }
    public override bool CanResetValue(object component) {return false; }
    public override void ResetValue(object component) {}
    public override object GetValue(object component)
    {
      LanguageContainer cont = component as LanguageContainer;
      return cont.Node;
    }
    public override void SetValue(object component, object val)
    {
      LanguageContainer cont = component as LanguageContainer;
      cont.Node = val as string;
    }
  } // end of class NodeDescriptor

  //**************************************************************************
  internal class LngDescriptor : PropertyDescriptor
  {
    static Attribute[] _attr = new Attribute[] 
       {new CategoryAttribute("Languages Strings")}; 
    private string _lng;
    /// <summary>
    /// One descriptor for each language key, and the row is named by the code itself.
    /// </summary>
    internal LngDescriptor(string lng) : base(lng, _attr)
    {
       _lng = lng;
    }
    public override bool IsReadOnly { get { return false; } }
    public override Type ComponentType { get { return typeof(string); } }
    public override Type PropertyType { get { return typeof(string); } }
    public override bool ShouldSerializeValue(object component) 
                                          { return false; }
    public override bool CanResetValue(object component) {return false; }
    public override void ResetValue(object component) {}
    public override object GetValue(object component)
    {
      LanguageContainer cont = component as LanguageContainer;
      return cont[_lng];
    }
    public override void SetValue(object component, object val)
    {
      LanguageContainer cont = component as LanguageContainer;
      // SetByIndex bypasses the container's indexer, so an empty value here does clear a language.
      // The indexer would ignore it. AllText is cleared so the per-language texts take over.
      cont.SetByIndex(cont.IndexOfKey(_lng), val);
      cont.AllText = "";
    }
  } // end of class LngDescriptor

  //**************************************************************************
  public class LngTextConverter : TypeConverter
  {
    /// <summary>
    /// The container passed to the last ConvertTo call.
    /// </summary>
    LanguageContainer _lc;

    /// <summary>
    /// Remembers the container it was shown. ConvertFrom writes typed text into the container of
    /// the edited property when the context supplies it, else into this remembered instance, and
    /// returns null if neither is available.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context,
             System.Globalization.CultureInfo culture, 
                                   object value, Type destinationType)
    {
       // The collapsed grid row shows the text for all languages.
       _lc = value as LanguageContainer;
       if (_lc == null)
          return "";
       return _lc.AllText;
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context, 
                                              Type sourceType)
    {
       if (sourceType == typeof(string))
          return true;
       return false;
    }
    public override object ConvertFrom(ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture, object value)
    {
       LanguageContainer lc = _lc;
       // TypeDescriptor caches converter instances per type, so _lc may belong to another property
       // that was shown last. The container of the property being edited is therefore preferred.
       if (context != null && context.Instance != null && context.PropertyDescriptor != null)
       {
          LanguageContainer cur =
             context.PropertyDescriptor.GetValue(context.Instance) as LanguageContainer;
          if (cur != null)
             lc = cur;
       }
       if (lc != null)
       {
          // The container is changed in place and returned. Setting AllText leaves any language
          // entries as they are, so Text still prefers a non-blank language entry.
          lc.AllText = value as string;
          return lc;
       }
       return null;
    }
    public override bool GetPropertiesSupported
                            (ITypeDescriptorContext context)
    {       
      return true;
    }
    /// <summary>
    /// Language rows come first in key order, then Node and From. For the 14 default keys that
    /// makes 16 descriptors: Node at index 14 and From at index 15.
    /// </summary>
    public override PropertyDescriptorCollection GetProperties
                           (ITypeDescriptorContext context, 
                             object value, Attribute[] attributes)
    {       
      LanguageContainer lc = value as LanguageContainer;
      PropertyDescriptor[] cont = new PropertyDescriptor[lc.Count+2];
      for (int i = 0; i < lc.Count; i++)
      {
         cont[i] = new LngDescriptor(lc.GetKey(i).ToString());
      }
      cont[cont.Length - 1] = new FromDescriptor();
      cont[cont.Length - 2] = new NodeDescriptor();
      return new PropertyDescriptorCollection(cont);
    }
  } // end of class LngTextConverter

  //**************************************************************************
  public class NullEditor : UITypeEditor
  {
    public NullEditor() : base()
    {
    }

    [System.Security.Permissions.PermissionSetAttribute
      (System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
    public override UITypeEditorEditStyle GetEditStyle
                                     (ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.None;
    }
  }

  //**************************************************************************
  [TypeConverterAttribute(typeof(LngTextConverter))]
  public class LanguageContainer : System.Collections.SortedList
  {
    private string _allText;
    private string _from = "";
    private string _node = "";

    public LanguageContainer()
    {
       // A fixed set of 14 codes. The indexer's setter needs one of these keys, because an unknown
       // key gives index -1 to SetByIndex.
       _allText = "";
       base.Add("de", "");
       base.Add("en", "");
       base.Add("fr", "");
       base.Add("it", "");
       base.Add("es", "");
       base.Add("po", "");
       base.Add("hu", "");
       base.Add("sv", "");
       base.Add("pl", "");
       base.Add("zh", "");
       base.Add("ko", "");
       base.Add("ja", "");
       base.Add("bg", "");
       base.Add("ru", "");
    }
    /// <summary>
    /// Used for every language while no language entry has text; null is stored as "".
    /// </summary>
    public string AllText
    {
      get { return _allText;}
      set { _allText = (value != null) ? value : ""; }
    }
    public string From
    {
      get { return _from;}
      set { _from = value; }
    }
    public string Node
    {
      get { return _node;}
      set { _node = value; }
    }
    /// <summary>
    /// The entries are joined before trimming, so entries that are all empty or only spaces give
    /// false.
    /// </summary>
    public bool LanSpec
    {
      get 
      { 
        string s = "";
        for (int i = 0; i < Count; i++)
           s += GetByIndex(i).ToString();
        return s.Trim().Length > 0;
      }
    }
    /// <summary>
    /// Hides SortedList's object indexer. The getter returns "" for a missing or empty entry. The
    /// setter ignores null and empty, so it cannot clear a language, and setting a non-empty text
    /// clears AllText.
    /// </summary>
    public string this[string lng]
    {
      get 
      {
         string s = base[lng] as string; 
         if (s == null || s.Length == 0)
            s = "";
         return s;
      }
      set 
      {
         if (value != null && value.Length > 0)
         {
            _allText = "";
            SetByIndex(IndexOfKey(lng), value); 
         }
      }
    }
    /// <summary>
    /// For example, with en="Save" and AllText="All", Text("en") gives "Save" and Text("de") gives
    /// "All". With no language text at all, every code gives "All".
    /// </summary>
    public string Text(string lng)
    {
      if (!LanSpec) return _allText;
      string s = base[lng] as string; 
      if (s == null || s.Length == 0)
         s = _allText;
      return s;
    }
    /// <summary>
    /// From and Node are read from attributes. If the first child is a text node, the whole inner
    /// text becomes AllText. Otherwise each known code is looked up as a child element, so a "de"
    /// element containing "Sichern" sets the "de" entry. Languages that are absent or empty keep
    /// their previous values, because the indexer ignores empty text.
    /// </summary>
    public void Parse(XmlNode xn)
    {
       if (xn != null)
       {
          if (xn.Attributes.Count > 0)
          {
              if (xn.Attributes.GetNamedItem("From") != null)
                _from = xn.Attributes.GetNamedItem("From").InnerText;

              if (xn.Attributes.GetNamedItem("Node") != null)
                _node = xn.Attributes.GetNamedItem("Node").InnerText;
          }
          if (xn.FirstChild != null)
          { 
            if (xn.FirstChild.GetType() != typeof(XmlText))
            {
               for (int i = 0; i < Count; i++)
               {
                   string key = GetKey(i) as string;
                   try  
                   {
                     XmlNode m = xn.SelectSingleNode(key);
                     if (m != null)
                     {
                        string val = m.InnerText;
                        this[key] = val;
                     }
                   }
                   catch
                   {}
               }
            }
            else
            {
                AllText = xn.InnerText;
            }
          }
       }
    }

    /// <summary>
    /// The reverse of Parse, and xn must be an XmlElement. From and Node are written only when they
    /// are non-empty, and existing attributes are not removed.
    /// </summary>
    public void Format(XmlNode xn)
    {
      XmlNode xm;
      XmlElement xel = xn as XmlElement;  
      if (!String.IsNullOrEmpty(_from))
      {
          xel.SetAttribute("From", _from);
      } 
      if (!String.IsNullOrEmpty(_node))
      {
          xel.SetAttribute("Node", _node);
      } 
      // Setting InnerText replaces every child, including old language elements. When AllText is
      // empty, the element's content is left unchanged.
      if (!LanSpec)
      {
          if (AllText.Length > 0)
          {
            xel.InnerText = AllText;
          }
      }
      else
      {
          for (int i = 0; i < Count; i++)
          {
              string key = GetKey(i).ToString();
              string val = GetByIndex(i).ToString();
              xm = xel.SelectSingleNode(key);
              // New language elements are created only for non-empty values, but existing ones are
              // overwritten even when the value is empty.
              if (xm == null && val.Length > 0)
              {
                xm = xel.OwnerDocument.CreateElement(key);
                xel.AppendChild(xm);
              }
              if (xm != null)
              {
                  xm.InnerText = val;
              }
          }
      }
    }
  } // end of class LanguageContainer

  //**************************************************************************
  internal class Win32
  {
      /// <summary>
      /// The field order follows the native PAINTSTRUCT that BeginPaint fills: the device context,
      /// the erase flag, the paint rectangle, then two flags and eight reserved ints.
      /// </summary>
      public struct PAINTSTRUCT
      {
          public IntPtr hdc;
          public int fErase;
          public RECT rcPaint;
          public int fRestore;
          public int fIncUpdate;
          public int Reserved1;
          public int Reserved2;
          public int Reserved3;
          public int Reserved4;
          public int Reserved5;
          public int Reserved6;
          public int Reserved7;
          public int Reserved8;
      }

      /// <summary>
      /// Relationship commands for GetWindow.
      /// </summary>
      public const Int32 GW_HWNDFIRST = 0;
      public const Int32 GW_HWNDLAST = 1;
      public const Int32 GW_HWNDNEXT = 2;
      public const Int32 GW_HWNDPREV = 3;
      public const Int32 GW_OWNER = 4;
      public const Int32 GW_CHILD = 5;

      /// <summary>
      /// Window message identifiers.
      /// </summary>
      public const Int32 WM_NCCALCSIZE = 0x83;
      public const Int32 WM_WINDOWPOSCHANGING = 0x46;
      public const Int32 WM_PAINT = 0xF;
      public const Int32 WM_CREATE = 0x1;
      public const Int32 WM_NCCREATE = 0x81;
      public const Int32 WM_NCPAINT = 0x85;
      public const Int32 WM_PRINT = 0x0000031F;
      public const Int32 WM_DESTROY = 0x2;
      public const Int32 WM_SHOWWINDOW = 0x18;
      public const Int32 WM_SHARED_MENU = 0x1E2;

      /// <summary>
      /// Hook and window-long indices.
      /// </summary>
      public const Int32 HC_ACTION = 0;
      public const Int32 WH_CALLWNDPROC = 4;
      public const Int32 GWL_WNDPROC = -4;

      /// <summary>
      /// The overloads differ only in how lParam is passed: as a plain int or as a RECT by
      /// reference.
      /// </summary>
      [System.Runtime.InteropServices.DllImport("User32.dll")]
      public static extern Int32 SendMessage (IntPtr hWnd, Int32 wMsg, IntPtr wParam, Int32 lParam);

      [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern void SendMessage(IntPtr hWnd, Int32 msg, 
           Int32 wParam, ref RECT lParam);

      /// <summary>
      /// A DC from GetWindowDC covers the whole window, including the non-client area, and must be
      /// released with ReleaseDC.
      /// </summary>
      [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern IntPtr GetWindowDC(IntPtr handle);

      [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern IntPtr ReleaseDC(IntPtr handle, IntPtr hDC);
      [System.Runtime.InteropServices.DllImport("Gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

      /// <summary>
      /// Fills className with up to maxCount characters and returns the number copied.
      /// </summary>
      [System.Runtime.InteropServices.DllImportAttribute("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern int GetClassName(IntPtr hwnd, 
                     char[] className, int maxCount);

      [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern IntPtr GetWindow(IntPtr hwnd,  Int32 uCmd);

      [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern Boolean IsWindowVisible(IntPtr hwnd);

      [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern int GetClientRect(IntPtr hwnd, ref RECT lpRect);

      [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern int GetClientRect(IntPtr hwnd, 
               [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref Rectangle rect);

      [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern  bool MoveWindow(IntPtr hwnd, 
                  int X, int Y, int nWidth, int nHeight, bool bRepaint);
      [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern bool UpdateWindow(IntPtr hwnd);

      [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern bool InvalidateRect(IntPtr hwnd, ref Rectangle rect, bool bErase);

      [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      public static extern bool ValidateRect(IntPtr hwnd, ref Rectangle rect);

      [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
      internal static extern bool GetWindowRect(IntPtr hWnd,
        [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]ref Rectangle rect);

      [System.Runtime.InteropServices.DllImport("User32.dll")]
      public static extern Int32 GetUpdateRect(IntPtr hwnd, ref RECT rect, bool erase);

      [System.Runtime.InteropServices.DllImport("User32.dll", SetLastError = true)]
      public static extern Boolean GetWindowRect(IntPtr handle, ref RECT rect);

      /// <summary>
      /// Each BeginPaint must be followed by EndPaint with the same PAINTSTRUCT.
      /// </summary>
      [System.Runtime.InteropServices.DllImport("User32.dll")]
      public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);

      [System.Runtime.InteropServices.DllImport("User32.dll")]
      public static extern Boolean EndPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);
  } // end of class Win32
}

namespace CyveRio.DsgControls
{
  /// <summary>
  /// Adds an ascii flag and the current entry mode to the base scanner state; _col and ReadChar
  /// come from the base class.
  /// </summary>
  internal class MenueMaskScanner : MenueScannerBase
  {
    private EntryMode _mode;
    private bool      _ascii;
    public MenueMaskScanner(string text) : base(text)
    {
       _ascii = false;
       _mode = EntryMode.Normal;
    }
    /// <summary>
    /// Used by Copy to clone the full scanner state.
    /// </summary>
    public MenueMaskScanner(MenueMaskScanner orig) : base(orig)
    {
       _ascii = orig._ascii;
       _mode  = orig._mode;
    }
    public EntryMode Mode { get {return _mode;} }
    public bool Ascii 
    { get {return _ascii;} 
      set {_ascii = value;}
    }
    protected override MenueScannerBase Copy()
    {
      return new MenueMaskScanner(this);
    }
    /// <summary>
    /// If orig is another scanner type, only the base state is copied, and ascii and mode go back
    /// to their defaults.
    /// </summary>
    protected override void Set(MenueScannerBase orig)
    {
      base.Set(orig);
      MenueMaskScanner ms = orig as MenueMaskScanner;
      if (ms == null)
      {
        _ascii = false;
        _mode = EntryMode.Normal;
      }
      else
      {
        _ascii = ms._ascii;
        _mode = ms._mode;
      }
    }
    /// <summary>
    /// Called after the escape character has been read. After a '[' it reads single-digit
    /// parameters separated by ';': 0 resets the mode to Normal, 1, 4 and 7 add Bold, Underscore
    /// and Blinking, and other digits change nothing. For example, "[1;4m" adds Bold and
    /// Underscore. "[10m" reads '1' (Bold), and then '0' is not ';', so reading stops. If the next
    /// character is not '[', the mode is left as it is.
    /// </summary>
    public void HandleEscape()
    {
      int nohc = _col - 1;
      // start with '\x1B' given     
      if (ReadChar() == '[')
      {
        for (bool done = true; done; done = (ReadChar() == ';'))
        {
          char c = ReadChar();
          switch (c)
          {
            case '0' : _mode = EntryMode.Normal; break;
            case '1' : _mode |= EntryMode.Bold; break;
            case '2' : break;
            case '3' : break;
            case '4' : _mode |= EntryMode.Underscore; break;
            case '7' : _mode |= EntryMode.Blinking; break;
          }
        }
      }
      // Whatever ReadChar advanced, _col ends at one less than its value on entry.
      _col = nohc;
   }
 }
}

namespace CyveRio.DsgControls
{
  /// <summary>
  /// An immutable record of one mask entry: its column, text, type and mode.
  /// </summary>
  internal class MaskEntry
  {
    private int _col;
    private string _text;
    private EntryType _type;
    private EntryMode _mode;
    public MaskEntry(int col, string text, 
          EntryType type, EntryMode mode)
    {
       _col = col;
       _text = text;
       _type = type;
       _mode = mode;
    }
    public int Col { get {return _col;} }
    public string Text { get {return _text;} }
    public EntryType Type { get {return _type;} }
    public EntryMode Mode { get {return _mode;} }

    /// <summary>
    /// The column is padded to two digits, so 5 gives "[c=05, …" and 123 stays "123", followed by
    /// the type, the mode and the quoted text.
    /// </summary>
    public override string ToString()
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      sb.Append("[c=");
      sb.Append(_col.ToString("00"));
      sb.Append(", ");
      sb.Append(_type);
      sb.Append(", ");
      sb.Append(_mode);
      sb.Append(", \"");
      sb.Append(_text);
      sb.Append("\"]");
      return sb.ToString();
    }
  } // end of class MaskEntry
}

namespace CyveRio.DsgControls
{
  /// <summary>
  /// Removes BorderStyle from the properties offered for this control at design time.
  /// </summary>
  public class ExtTextBoxDesigner : System.Windows.Forms.Design.ControlDesigner
  {
    public ExtTextBoxDesigner() : base()
    {
    }

      protected override void PostFilterProperties(
        System.Collections.IDictionary Properties)
      {
        Properties.Remove("BorderStyle");
      } 
  }
}
