/*
 * Ties the native interpreter side to the Windows Forms main window. GQIp keeps trace-log state
 * and its own copy of the current command block. GMainUI builds the info and error log views at
 * construction and forwards status, edit, info-box and page requests to the pages held by GMW.
 * GQInfoBox shows object info and moves calls onto its UI thread. The GQDBs node classes form a
 * root, type and name tree whose nodes refuse drag, drop and delete and report selected names into
 * a KQDBQue, while GKName, GName and GQDscData adapt native names and descriptor data to the
 * managed base classes.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GSys;
using GCad;
using GDef;
using DBs;

namespace Q6
    {
    public partial class GQIp
    {
    private int _IpTraceLogId;  // to be initialized in the constructor!!! 
    /// <summary>
    /// Marshalled as a single byte, as every bool marked U1 here is.
    /// </summary>
    [MarshalAs (UnmanagedType.U1)] private bool _TraceIsOn;
    /// <summary>
    /// Replaced by UpdateCmdBuf, which passes the old block to Module.delete first.
    /// </summary>
    private unsafe KQRAB* _CmdRAB;

    public GQIp()
        {InitInst();}

    /// <summary>
    /// Acts only when SaveIpTraceLog reports success. It then removes the trace log's tab if its
    /// PId is still a control, and zeroes the id so that ApnToLog stops adding items. On failure
    /// the log and its tab stay.
    /// </summary>
    public void StopTrace()
        {if (SaveIpTraceLog())
            {int plog = Module.wrk().GetLogView(_IpTraceLogId).PId;

            if (Module.wre().ControlFound(plog))
                Module.wre().DeleteTabPage(plog);

            _IpTraceLogId = 0;
            }
        }

	[return: MarshalAs (UnmanagedType.U1)]
    public bool ApnToLog(GTraceLogItem itm)
        {bool b = (_TraceIsOn == true && _IpTraceLogId != 0);
        if (b) Module.wrj(_IpTraceLogId).AddItem(itm, true);
        return b;
        }

    [return: MarshalAs (UnmanagedType.U1)]
    public bool TraceIsOn() {return _TraceIsOn;}

    /// <summary>
    /// The previous block is deleted before a new 44-byte one is allocated and filled by Module.rrn
    /// from rab. If the allocation returns null, _CmdRAB is set to null rather than left pointing
    /// at the deleted block.
    /// </summary>
    public unsafe void UpdateCmdBuf(KQRAB* rab)
        {if (_CmdRAB != null) Module.delete(_CmdRAB);
        KQRAB* buf = (KQRAB*)Module.@new(44);
        _CmdRAB = (buf != null) ? Module.rrn(buf, rab, 1) : null;
        }

    /// <summary>
    /// Resets every field to its empty state, which the null test in UpdateCmdBuf depends on.
    /// </summary>
    private unsafe void InitInst()
        {_IpTraceLogId = 0;
        _TraceIsOn = false;
        _CmdRAB = null;
        }
    }

    /// <summary>
    /// Most members forward to the GMW held in SMW, so they need SMW to be a GMW. Otherwise MainWnd
    /// is null and the forwarding calls throw.
    /// </summary>
    public class GMainUI: GDef.GUI
        {GSysMainWindow _smw;

        /// <summary>
        /// Creates the log views at once, so MainWnd must already return the window at this point.
        /// </summary>
        public GMainUI(int lev)
            {CreateErrorLogs(lev);
            }

        public override GSysMainWindow SMW	{get {return _smw;} set {_smw = value;}}
		
        public virtual GMW   MainWnd			{get {return _smw as GMW;}}

        public GStatusBar    MainUIStatusBar	{get {return MainWnd.StatusBar;}}
        public GQInfoBox     MainQInfoBox	    {get {return MainWnd.MainQInfoBox;}}
        public GQPicTextBox  MainQPicTextBox	{get {return MainWnd.MainQPicTextBox;}}
        public GQEditObjPage MainQEditBox	    {get {return MainWnd.MainQEditBox;}}
        /// <summary>
        /// The private setters write through to the window, so the pages are stored on GMW and not
        /// here.
        /// </summary>
        public GQMainLSEPage MainLSE			{get {return MainWnd.MainLSE;} private set {MainWnd.MainLSE = value;}}
        public GQNPtMeasPage MainNPtMeas		{get {return MainWnd.MainNPtMeas;} private set {MainWnd.MainNPtMeas = value;}}
        public GQEvaEvalPage MainEvaEval		{get {return MainWnd.MainEvaEval;} private set {MainWnd.MainEvaEval = value;}}
        public GQViewerPage MainViewer		{get {return MainWnd.MainViewer;} private set {MainWnd.MainViewer = value;}}

        public void UpdateMainLSEState(GQIpState state) {MainLSE.UpdateMainLSEState(state);}
        public void UpdateMainIpState(GQIpState state)	{MainLSE.UpdateMainIpState(state);}

        public void ShowMainLSE() {MakeTopPage(MainLSE.PId);}

        public void Disable()	{SMW.Enabled = false;}

        public void RestoreNormalLayout() {MainWnd.RestoreNormalLayout();}

        public int KeyCmd()			{return MainLSE.KeyCmd();}

        public int WaitForToExecute(){return MainLSE.WaitForToExecute();}

        /// <summary>
        /// The pages are notified in the order EvaEval, NPtMeas, LSE, and the error log is saved
        /// only after all three.
        /// </summary>
        public void CloseMainUI()
            {MainEvaEval.BeforeDeletePage();
            MainNPtMeas.BeforeDeletePage();
            MainLSE.BeforeDeletePage();
            SaveErrorLogAsText();
            }

        public unsafe bool GetImdCommand(KString * s)	    {return MainLSE.GetImdCommand(s);}

        /// <summary>
        /// Reads the KString's characters as a zero-terminated byte string and shows them through
        /// Module.wre().
        /// </summary>
        public unsafe void ShowInStatusBar(KString * s)
            {GString gs = new GString((byte *)KString.Str(s));
            Module.wre().ShowInStatusBar(gs);
            }


        public unsafe void UseEditBoxObject(KQName * name, KQName * msknam)	{MainQEditBox.UseObject(name, msknam);}


        public unsafe void UseInfoBoxObject(KQName * name)					{MainQInfoBox.UseObject(name);}

        public void VerifyDBsViews(){MainWnd.VerifyDBsViews();}

        public void VerifyFocusPage(){MainWnd.VerifyFocusPage();}

        // save content of error log in drawing text format
        public unsafe void SaveErrorLogAsText(KString* filnam, bool newfile)
            {SaveLogAsText(filnam, GQErrorLogItm.LogId, (newfile));}
			
        // save content of info log in drawing text format
        public unsafe void SaveInfoLogAsText(KString* filnam, bool newfile)
            {SaveLogAsText(filnam, GQInfoLogItm.LogId, (newfile));}

        /// <summary>
        /// Returns a GMW, the type that MainWnd and every forwarding member expect SMW to be.
        /// </summary>
        protected override GSysMainWindow CreateMainWindow() {return new GMW();}

        // create global logs for startup and runtime infos, and for error log
        private void CreateErrorLogs(int lev)
            {GLogView logView;

            // The info log is opened first, in container Ctr2. Its id from ErrorLogs.OpenLogView
            // goes into GQInfoLogItm.LogId, together with the level passed to the constructor.
            GLogView infoview = MainWnd.AddLogView(@"InfoLog", null, CntnrIdx.Ctr2);
            GQInfoLogItm.LogId = ErrorLogs.OpenLogView(infoview);
            GQInfoLogItm.LogLev = lev;
            infoview.LayoutId = "InfoLog";
            infoview.TypeOfItems = typeof(GInfoLogItem);
            infoview.P10Text = @"Quindos Startup And Runtime Information";

            // The error log gets the same setup, with its id in GQErrorLogItm.LogId, which
            // SaveErrorLogAsText passes on. It stores no level.
            logView = MainWnd.AddLogView(@"ErrorLog", null, CntnrIdx.Ctr2);
            GQErrorLogItm.LogId = ErrorLogs.OpenLogView(logView);
            logView.LayoutId = "ErrorLog";
            logView.TypeOfItems = typeof(GErrorLogItem);
            logView.P10Text = @"Quindos Error Log Entries";
            }
        }

    public partial class GQInfoBox: GSysShowBox
        {private unsafe KString * _KInfoText;
    
        /// <summary>
        /// Each constructor calls InitInst before SetText.
        /// </summary>
        public unsafe GQInfoBox(GSysString str) : base()
            {InitInst();
            SetText(str.S);
            }

        public GQInfoBox(string str) : base()
            {InitInst();
            SetText(str);
            }

        public GQInfoBox() : base()	{InitInst();}

        public GSysMainWindow MainWnd {get {return Module.wrb().MainUIForm;}}

        /// <summary>
        /// Uses the tag of item 1 in the selection path. Selections whose tag there is not a name
        /// node are ignored.
        /// </summary>
        public void OnAttnObjChanged(object sender, TreeViewSelectChangeEventArgs ea)
            {
            GQDBsNameDataNode nn = ea._PathBuffer.get_ItemTag(1) as GQDBsNameDataNode;
            if (nn != null)
                {GKQName kqn = nn.ToGKQName();
                ExecUseObject((GKQName) kqn);
                }
            }

        /// <summary>
        /// When called off the box's UI thread, the name is wrapped in a GKQName and Invoke runs
        /// ExecUseObject on that thread, blocking until it returns. Otherwise it runs directly.
        /// </summary>
        public unsafe void UseObject(KQName * name)
            {if (InvokeRequired)
                {object[] ob = new object[1];
                ob[0] = new GKQName(name);
                Invoke(new SimpleNameDlg(ExecUseObject), ob);
                }
            else
                {GKQName gkn = new GKQName(name);
                ExecUseObject(gkn);
                }
            }

        public void DisplayInfoText(string s)
            {MakeTopPage();
            Text = s;
            }

        /// <summary>
        /// Brings the box to the top even when GetText returns null. In that case the previous text
        /// stays shown.
        /// </summary>
        public unsafe void DisplayInfoText(int u, int typ, KString* n, int i)
            {MakeTopPage();
            string s = GetText(u, typ, n, i);
            if (s != null)
                Text = s;
            }

        /// <summary>
        /// Both methods append with Module.ric, and ApnToKInfoText then also calls Module.sax on
        /// the same buffer.
        /// </summary>
        public unsafe void AddToKInfoText(KString * s) {Module.ric(_KInfoText, s);}

        public unsafe void ApnToKInfoText(KString * s) {Module.ric(_KInfoText, s); Module.sax(_KInfoText);}
        }

    /// <summary>
    /// Top node of the database tree. Its data children are type nodes addressed from 1, and it
    /// never accepts drops or deletion.
    /// </summary>
    public class GQDBsRootDataNode: GSysTreeDataNode
        {private string _QdsDBsRoot;
        private bool   _ShowEmpty;

        public GQDBsRootDataNode(string text) {InitInst(text);}

        public override bool HasDataChildren	{get{return true;}}
        public override bool ShowInTree		    {get{return true;} }
        public override string  Text			{get{return _QdsDBsRoot;}}

        [return: MarshalAs (UnmanagedType.U1)]
		
        public override bool DropData(IDragDropSource dds, uint eff) {return false;}

        [return: MarshalAs (UnmanagedType.U1)]
        public override bool CanBeDropped(IDragDropSource dds, uint eff) {return false;}
		
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteData() {return false;}

        /// <summary>
        /// Sums what each type node adds, with n running from 1 to DataCount, so a root without
        /// children returns 0.
        /// </summary>
        public unsafe uint AddSelectedNames(KQDBQue * que)
            {uint n;
            uint c = 0;
            uint l = DataCount;

            for (n = 1; n <= l; n++)
                c += TypeNodeAtn(n).AddSelectedNames(que);

            return c;
            }

        public override int CompareTo(object obj)
            {GQDBsRootDataNode dn = obj as GQDBsRootDataNode;
            return string.Compare(Text, dn.Text);
            }

        /// <summary>
        /// Returns null for a child that is not a type node.
        /// </summary>
        private GQDBsTypeNameDataNode TypeNodeAtn(uint n)	{return get_DataAtn(n) as GQDBsTypeNameDataNode;}

        /// <summary>
        /// Finds the first child type node whose Text equals dts and whose flag at index n-1 is
        /// still clear. On a match it sets that flag, leaves the 1-based index in *n and returns
        /// true, so repeated calls match each child at most once. Example: with dll 3, flags
        /// false,true,false and children A, B, A, searching A matches child 1 and sets flags[0].
        /// The next call skips children 1 and 2 and matches child 3. With dll 0, *n is not written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe
        bool InData (string dts, BitArray flags, uint dll, uint * n)
            {bool b = false;
            if (dll > 0)
                {*n = 0;
                do 
                    {
                    (*n)++;
                    if (!flags[(int)*n-1])
                        {GQDBsTypeNameDataNode tn;
                        tn = TypeNodeAtn(*n);

                        b = dts.CompareTo(tn.Text) == 0;
                        if (!b) continue;

                        flags.Set((int)*n-1, true);
                        }

                    if (b) break;
                    } while (*n < dll); 
                }

            return b;
            }

        private void InitInst(string text)	{_QdsDBsRoot = text; _ShowEmpty = false;}
        }

    /// <summary>
    /// Groups the name nodes of one database type, whose children read Unit and QDaTyId from it.
    /// </summary>
    public class GQDBsTypeNameDataNode : GSysTreeDataNode, IComparable
        {private int	_u;
        private int	_datyid;
        private string _QdsType;

        public override bool ShowInTree	{get {return true;}}
        public int	Unit	{get {return _u;}}
        public int	QDaTyId	{get {return _datyid;}}

        public override string Text	{get{return _QdsType;} }

        /// <summary>
        /// Exposed to other .NET languages as NameNodeAtn. Returns null for a child that is not a
        /// name node.
        /// </summary>
        [IndexerName("NameNodeAtn")]
	    public GQDBsNameDataNode this[uint n]	{get {return get_DataAtn(n) as GQDBsNameDataNode;}}

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DropData(IDragDropSource dds, uint eff) {return false;}

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanBeDropped(IDragDropSource dds, uint eff) {return false;}
		
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DeleteData() {return false;}

        /// <summary>
        /// Works like the root's InData but matches with SameName and does not report the index. It
        /// returns true for the first unflagged child named gname and flags it; ll 0 returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool InData (GKName gname, BitArray flags, uint ll)
            {uint n;
            bool b = false;

            if (ll > 0)
                {n = 0;
                do 
                    {n = n+1;
                    if (!flags[(int)n-1])
                        {b = this[n].SameName(gname);
                        if (!b) continue;
                        flags.Set((int)n-1, true);
                        }

                    if (b) break;
                    } while (n < ll); 
                }

            return b;
            }

   		/// <summary>
   		/// Counts only the children whose AddSelectedName returns true, addressing them from 1 to
   		/// DataCount.
   		/// </summary>
   		public unsafe uint AddSelectedNames(KQDBQue* que)
			{uint n;
			uint c = 0;
            uint l = DataCount;

            for (n = 1; n <= l; n++)
                if (this[n].AddSelectedName(que))
                    c++;

			return c;
			}

        /// <summary>
        /// Calls Module.wra when obj is not a type node, before comparing by Text.
        /// </summary>
        public override int CompareTo(object obj)
            {
            GQDBsTypeNameDataNode sn = obj as GQDBsTypeNameDataNode;
            if (sn == null)
                Module.wra(57345, -9997, 0);
            return Text.CompareTo(sn.Text);
            }
        }

    /// <summary>
    /// Holds a KName in a 64-byte block from Module.@new. Each constructor fills that block through
    /// Module.rjn, from a KName, another GKName's block, a byte string or nothing.
    /// </summary>
    public class GKName : IComparable
        {private unsafe KName * _Name; 

        public unsafe GKName(KName * b) {_Name = Module.rjn((KName *)Module.@new(64), b, 1);}

        public unsafe GKName(GKName b) {_Name = Module.rjn((KName *)Module.@new(64), b._Name, 1);}

        public unsafe GKName(byte * b) {_Name = Module.rjn((KName *)Module.@new(64), b, 1);}

        public unsafe GKName() {_Name = Module.rjn((KName *)Module.@new(64), 1);}

        public unsafe KName * Name	{get {return _Name;}}

        /// <summary>
        /// Reads the KName as a KString whose characters form the name text.
        /// </summary>
        public override unsafe string ToString() {return new string((sbyte *)KString.Str((KString *)_Name));}

        public virtual unsafe int CompareTo(object obj)
            {GKName gn = obj as GKName;
            if (gn == null)
                Module.wra(57345, -9997, 0);
            // The order comes from Module.aahu on the two blocks, and SameName treats a result of
            // 0 as equal.
            return Module.aahu(_Name, gn._Name);
            }

        private void InitInst() {}

        public void __dtor() {System.GC.SuppressFinalize(this);}
        }

    public partial class GQDBsNameDataNode : GSysTreeDataNode
        {private GKName _Name;

        /// <summary>
        /// Keeps its own GKName built from name and sets Parent, from which Unit and QDaTyId are
        /// read.
        /// </summary>
        public GQDBsNameDataNode(GKName name, GQDBsTypeNameDataNode p) {_Name = new GKName(name); Parent = p;}

        public override bool HasDataChildren	{get{return false;}}
        public override bool ShowInTree		    {get{return true;}}
		
        /// <summary>
        /// Unit and QDaTyId need Parent to be a GQDBsTypeNameDataNode, since otherwise TypeNameNode
        /// is null.
        /// </summary>
        public int	 QDaTyId	{get {return TypeNameNode.QDaTyId;}}
        public int	 Unit		{get {return TypeNameNode.Unit;}}
        public GQDBsTypeNameDataNode	TypeNameNode {get {return Parent as GQDBsTypeNameDataNode;}}

        public override string Text					{get{return _Name.ToString();}}
        /// <summary>
        /// Prefixes the name with DBsAndType and a colon.
        /// </summary>
        public string DBsTypeAndName				{get{return DBsAndType + ":" + Text;}}

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DropData(IDragDropSource dds, uint eff) {return false;}

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanBeDropped(IDragDropSource dds, uint eff) {return false;}
		
        /// <summary>
        /// Carries the parent's unit and type id onto the new GKQName, which OnAttnObjChanged hands
        /// to ExecUseObject.
        /// </summary>
        public unsafe GKQName ToGKQName()
            {GKQName kn = new GKQName(_Name.Name);
            kn.Unit = Unit;
			kn.QDaTyId = QDaTyId;
            return kn;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SameName(GKName nam) {return _Name.CompareTo(nam) == 0;}

        /// <summary>
        /// A name node has no children, so expanding only marks it expanded and updating does
        /// nothing.
        /// </summary>
        public override void ExpandData()	{DataExpanded = true;}
        public override void UpdateData()	{}

        public override int CompareTo(object obj)
            {GQDBsNameDataNode dn = obj as GQDBsNameDataNode;
            return string.Compare(Text, dn.Text);
            }
        }

    public class GName: GSysName
        {public GName() : base() {}

        /// <summary>
        /// Copies both indexes, then writes the text through the same pointer cast to KString*, the
        /// way GKName.ToString reads it. The instance overload does the same with its own fields.
        /// </summary>
        public static unsafe void ToKName(GSysName gn, KName* n)
            {n->Idx1 = gn.Idx1;
            n->Idx2 = gn.Idx2;
            GString.ToKString(gn.S, (KString*)n);
            }

        public unsafe void ToKName(KName* n)
            {n->Idx1 = Idx1;
            n->Idx2 = Idx2;
            GString.ToKString(S, (KString*)n);
            }

        private void InitInst() {}
        }


    public abstract partial class GQDscData: GSysDscData
        {private bool _IsReadOnly;
        public abstract unsafe KADscData* DscData {get;}

        // get XML src of dsc item list for Attributes-XML-Panel
        public abstract string GetAttrListXml();

        /// <summary>
        /// Starts writable, and only the IsReadOnly setter changes that.
        /// </summary>
        public GQDscData() {_IsReadOnly = false;}

        /// <summary>
        /// Never reports marked, and ignores any value set.
        /// </summary>
        public override bool Marked		{[return: MarshalAs(UnmanagedType.U1)] get{return false;} [param: MarshalAs(UnmanagedType.U1)] set{}}
        /// <summary>
        /// Computed on each read by MustSaveIt.
        /// </summary>
        public bool MustBeSaved			{[return: MarshalAs(UnmanagedType.U1)] get {return MustSaveIt();}}
        public bool IsReadOnly			{[return: MarshalAs(UnmanagedType.U1)] get {return _IsReadOnly;} [param: MarshalAs(UnmanagedType.U1)]set {_IsReadOnly = value;}}

        /// <summary>
        /// By default there is no mask support, and both mask getters return false without writing
        /// to their outputs.
        /// </summary>
        public virtual bool SupportsMask{[return: MarshalAs(UnmanagedType.U1)] get{return false;}}

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool GetMaskName(KString* m, int* i)	{return false;}

		[return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool GetTTMaskName(KQDBName * m)	{return false;}

        /// <summary>
        /// Field types are delegated to GetFldType and XtdFldType. Every field reports string as
        /// its system type, and no icon name is given.
        /// </summary>
        public override GSysString TypeIconName() {return null;}
        public override int i4FldType(int dsc) {return GetFldType(dsc);}
        public override int i4XtdFldType(int dsc) {return XtdFldType(dsc);}
        public override Type SysType(int dsc) {return typeof(string);}
        }
    }
