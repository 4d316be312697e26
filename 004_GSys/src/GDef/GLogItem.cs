/*
 * Base for read-only log entries shown through the descriptor interface. Each item records a time
 * stamp, taken either from the current clock or from the list-view element it is rebuilt from, and
 * exposes it through TimeMark. Every field is reported as a string field, and numeric reads and
 * every setter shown here report failure. Text output is routed through GetGSVal, so subclasses
 * supply the string values, the icon name and the one-line text through the abstract members.
 * Marking is disabled and saving is always enabled.
 */
using System;
using GSys;
using System.Xml.XPath;
using System.Runtime.InteropServices;

namespace GDef
{
   /// <summary>
   /// for the logtype files data items
   /// </summary>
   public abstract class GLogItem : GSysDscData
   {
      private const int DscTimeStamp = 21540;
      private const uint DbaLog = 1;
      private const int FldTypeString = 4;

      /// <summary>
      /// Descriptor codes of the log item fields: '$' and a letter, low byte first (Time is "$T").
      /// </summary>
      protected enum Ident
      {
         Time = DscTimeStamp,
         GInfoName = 0x4E24,
         GInfoText = 0x4924,
         Trace = 0x5224
      }

      private string _now;
      protected string _IconName;

      /// <summary>
      /// Builds an item from a stored list-view element: the clock time written first is replaced
      /// by the time-stamp descriptor read from that element.
      /// </summary>
      public GLogItem(GXmlLVItemElement lv)
      {
         DateTime tm = DateTime.Now;
         _now = tm.ToString("HH:mm:ss.fff");
         _IconName = "";
         _now = lv.GetDscString(DscTimeStamp);
      }

      public GLogItem()
      {
         DateTime tm = DateTime.Now;
         // The format gives hours, minutes, seconds and milliseconds with no date part, e.g.
         // 14:03:07.250.
         _now = tm.ToString("HH:mm:ss.fff");
         _IconName = "";
      }
      
      /// <summary>
      /// Log items can never be marked: the getter always reports false and the setter discards the
      /// value.
      /// </summary>
      public override bool Marked
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get { return false; }
         [param: MarshalAs(UnmanagedType.U1)]
         set { return; }
      }
      
      public override uint DBA
      {
         // Every log item reports the same DBA value, 1, whatever the subclass.
         get { return DbaLog; }
      }

      public override bool SaveDataEnabled
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get { return true; }

      }

      public string TimeMark
      {
         get { return _now; }
      }
      public string IconName
      {
         get { return _IconName; }
      }

      public abstract void SetIconName();

      public abstract string FormatToString();

      /// <summary>
      /// Any string is accepted for any descriptor, and every descriptor may be shown in a cell.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public override bool StringOk(int dsc,string s)
      {
         return true;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool ShowInCell(int dsc)
      {
         return true;
      }

      /// <summary>
      /// No integer, real or name descriptors are listed, which matches NumOfInt and NumOfReal
      /// returning zero.
      /// </summary>
      public override int GetNthIDsc(uint n)
      {
         return 0;
      }

      public override int GetNthRDsc(uint n)
      {
         return 0;
      }

      public override int GetNthNDsc(uint n)
      {
         return 0;
      }

      /// <summary>
      /// Numeric reads fail for every descriptor, but the output is still set to zero so that a
      /// caller ignoring the result sees a defined value.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool GetIVal(int dsc, int *v)
      {
         * v = 0;
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool GetRVal(int dsc, double *v)
      {
         * v = 0.0;
         return false;
      }

      /// <summary>
      /// Log items cannot be changed through the descriptor interface: each typed setter refuses
      /// the write.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetIVal(int dsc,int v)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetRVal(int dsc,double v)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetGSVal(int dsc,GSysString s)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool SetNVal(int dsc, GSysName n)
      {
         return false;
      }

      public override uint NumOfInt()
      {
         return 0;
      }

      public override uint NumOfReal()
      {
         return 0;
      }

      /// <summary>
      /// Both formatted variants ignore the number format and return the plain string value, since
      /// every field is a string.
      /// </summary>
      public override GSysString ToString(int dsc)
      {
         return GetGSVal(dsc);
      }

      public override GSysString ToString(int dsc, NumberFormat fmt)
      {
         return GetGSVal(dsc);
      }

      public override GSysString ToNameId(int dsc,NumberFormat fmt)
      {
         return GetGSVal(dsc);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool StringToAnyFld(int dsc,NumberFormat fmt,string s)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool ValueToAnyFld(int dsc,NumberFormat fmt,double v)
      {
         return false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool  AnyFldToValue(int dsc,double *val)
      {
         return false;
      }

      public override GSysString TypeIconName()
      {
         return null;
      }

      /// <summary>
      /// All descriptors report the string field type and System.String, so grids treat every
      /// column as text.
      /// </summary>
      public override int i4FldType(int dsc)
      {
         return FldTypeString;
      }

      public override int i4XtdFldType(int dsc)
      {
         return FldTypeString;
      }

      public override Type SysType(int dsc)
      {
         return typeof(string);
      }

      public override GSysName GetNVal(int dsc)
      {
         return null;
      }

      // privates ... 

      private void InitInst()
      {
         DateTime tm = DateTime.Now;
         _now = tm.ToString("HH:mm:ss.fff");
         _IconName = "";
      }
   }
}
