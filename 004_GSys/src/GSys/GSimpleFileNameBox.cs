/*
 * File-name box that keeps file-dialog settings, recent-list options and selection bookkeeping,
 * all set to defaults when it is constructed. Clicking the dialog button opens the file dialog
 * through ShowFFDialog(true). GSysCtrl exposes the GSysControl created at the same time, and a
 * failure during setup disposes the partly built control.
 */
using System;
using System.Windows.Forms;

using CyveRio;

namespace GSys
   {
  public class GSimpleFileNameBox : GBaseFileNameBox
  {

      /// <summary>
      /// Three flags share one declaration; InitInst sets _AllowRecentList and _CheckFileExists
      /// true and _changing false.
      /// </summary>
      private bool _AllowRecentList
          ,_changing
          ,_CheckFileExists;
      private GSysControl _SysCtrl;
      private bool _Dirty;
      private string _Filter;
      private int _FilterIndex;
      private int _FoundIndex;
      private string _InitialDir;
      private string _InitialFileName;
      private int _InitialSelectedIndex;
      private int _PreviousSelectedIndex;
      /// <summary>
      /// Starts as null rather than an empty string, so code that reads it must allow for null.
      /// </summary>
      private GSysString _RecentDirListName;
      /// <summary>
      /// _oldStart, _oldLength and _oldText start at 0, 0 and "".
      /// </summary>
      private int _oldStart;
      private int _oldLength;
      private string _oldText;
      private string _SelectedPath;


  public GSimpleFileNameBox() 
      {
      bool success=false;
      try
        {
        InitInst();
        success=true;
        }
      finally { if(!success) base.Dispose(true); }
      }

      public override GSysControl GSysCtrl
          {get {return _SysCtrl;}
           set {_SysCtrl=value;}
          }

      /// <summary>
      /// The base click handling is replaced rather than extended.
      /// </summary>
      protected override void OnDialogButtonClick(EventArgs ea)
      {
      ShowFFDialog(true);
      }

      /// <summary>
      /// The constructor calls this to apply these defaults; -1 means no index
      /// is set.
      /// </summary>
      private void InitInst()
      {
      _SysCtrl=new GSysControl(this);
      _AllowRecentList=true;
      _changing=false;
      _CheckFileExists=true;
      _Dirty=false;
      _Filter="";
      _FilterIndex=-1;
      _FoundIndex=-1;
      _InitialDir="";
      _InitialFileName="";
      _InitialSelectedIndex=-1;
      _PreviousSelectedIndex=-1;
      _RecentDirListName=null;
      _SelectedPath="";
      _oldText="";
      _oldStart=0;
      _oldLength=0;

      }
// GSimpleFileNameBox
      }
   }
