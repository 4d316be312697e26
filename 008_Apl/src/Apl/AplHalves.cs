using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DBs;
using GSys;

[assembly: InternalsVisibleTo("Apl.Tests")]
[assembly: InternalsVisibleTo("GCad.Tests")]
[assembly: InternalsVisibleTo("Start.Tests")]
[assembly: InternalsVisibleTo("TalteTia.Tests")]

namespace Apl
{
    public partial class GMW
    {
        protected override int RestoreLayout(int which)
        {
            return _MainFormLyo.RestoreLayout(which);
        }
    }

    public unsafe partial class GQDBsView
    {
        /// <summary>
        /// A drop of objects into a DB tree would copy them between data bases, which only the kernel
        /// does; the view refuses it.
        /// </summary>
        public virtual bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
        {
            return false;
        }
    }

    public partial class GQDialogPage
    {
        /// <summary>Dialog pages with buttons react to a double click; the plain page does not.</summary>
        public virtual void ChildButtonDoubleClicked(IActionId but)
        {
        }
    }

    public partial class GQEditButtonPage
    {
        /// <summary>The button editor names its button trees after its class.</summary>
        protected override unsafe void GetTypeS(KString* s)
        {
            Module1.GToKString(GetType().Name, s);
        }
    }

    public partial class GQInfoBox
    {
        /// <summary>
        /// The one action of the info box: write its text to a file the user chooses.
        /// </summary>
        public virtual bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {
            if (ai == null || ai.ActionId != ActionId.AcIdSaveToFile)
                return false;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Text|*.txt";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllText(dlg.FileName, Text);
            }
            return true;
        }
    }

    public abstract partial class GQTblObj
    {
        // Row mark and the 256 cell-mark bits of the row (taken over from Q6's GQTblObj).
        private bool _Marked;
        private System.Collections.BitArray _MarkBits;

        /// <summary>Writes the object into data base dbs; returns its DB address, 0 when not saved.</summary>
        public virtual unsafe uint SaveObjInDB(KQDataBase* dbs)
        {
            return 0;
        }

        public virtual void ReloadFromDB()
        {
        }
    }
}

namespace Apl
{
    public partial class GMainUI
    {
        /// <summary>
        /// At shutdown the error log is written to ErrorLog.txt in the program folder, replacing the
        /// file of the last session.
        /// </summary>
        public unsafe void SaveErrorLogAsText()
        {
            string fn = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt");
            KString k = default(KString);
            Module1.GToKString(fn, &k);
            SaveErrorLogAsText(&k, true);
        }
    }

    public partial class GKQRAB
    {
        /// <summary>Starts an empty result-address buffer owned by this object.</summary>
        public unsafe void NewRAB()
        {
            uint size = (uint)System.Math.Max(sizeof(DBs.KQRAB), 32);
            NewRAB((DBs.KQRAB*)Module1.@new(size));
            this.biof = true;
        }
    }

    public partial class GKQStatement
    {
        /// <summary>The marked columns' text.</summary>
        public unsafe string GetMarkedText()
        {
            int b, e;
            return GetMarkedText(&b, &e);
        }
    }

    public abstract unsafe partial class GQDscData
    {
        public int GetIVal(int dsc)
        {
            int v = 0;
            GetIVal(dsc, &v);
            return v;
        }

        public double GetRVal(int dsc)
        {
            double v = 0.0;
            GetRVal(dsc, &v);
            return v;
        }
    }
}

namespace Apl
{
    public unsafe partial class GKQDBStr
    {
        /// <summary>
        /// The DB address the buffer's result-address block (at offset 92) marks as the current one,
        /// next to the first (104) and last (108).
        /// </summary>
        public uint ThisDBA
        {
            get { return (uint)(*(int*)((byte*)this._DBStr + 112)); }
            set { *(int*)((byte*)this._DBStr + 112) = (int)value; }
        }

        /// <summary>Steps to the buffer's next line (the first after AccFirst) and reads it into s; false past the last.</summary>
        public bool NextString(KString* s)
        {
            return Module1.DBStrNextString(this._DBStr, s);
        }
    }
}

namespace Apl
{
    public abstract partial class GQActNomPoint
    {
        /// <summary>Position of the point: the vector at the start of the kernel's point with direction.</summary>
        public unsafe void GetV3Pt(KV3* xyz)
        {
            *xyz = *(KV3*)GetPoint();
        }

        /// <summary>Direction of the point, stored after its position.</summary>
        public unsafe void GetUVW(KD3* uvw)
        {
            *uvw = *(KD3*)((byte*)GetPoint() + sizeof(KV3));
        }
    }
}

namespace Apl
{
    public unsafe partial class GQDMEIdle
    {
        /// <summary>
        /// The device thread idles until it is stopped; unsolicited device messages are raised to the
        /// subscribers as they come (none arrive without a device).
        /// </summary>
        private void PhaseThread()
        {
            System.Threading.Thread.CurrentThread.IsBackground = true;
            while (!_Stopped)
                System.Threading.Thread.Sleep(100);
        }

        public void OnUnsolMsgFromDME(UnsolMsgFromDMEEventArgs ea)
        {
            UnsolMsgFromDMEEventHandler h = UnsolMsgFromDME;
            if (h != null)
                h(this, ea);
        }
    }

    public abstract partial class GQBaseAuxIpXE
    {
        private unsafe void InitInst()
        {
            _ExecEv = new System.Threading.ManualResetEvent(false);
            _ReadyEv = new System.Threading.ManualResetEvent(false);
            _Stopped = false;
            _FinalExecState = 0;
            _ErrorText = (KString*)Module1.@new((uint)sizeof(KString));
        }

        public void Stop()
        {
            _Stopped = true;
            _ExecEv.Set();
        }
    }

    public partial class GQAuxIpXE
    {
        /// <summary>
        /// Until stopped: wait for the start signal, run the queued commands, report the final state.
        /// </summary>
        private unsafe void PhaseThread()
        {
            System.Threading.Thread.CurrentThread.IsBackground = true;
            while (true)
            {
                _ExecEv.WaitOne();
                _ExecEv.Reset();
                if (_Stopped)
                    break;
                _ReadyEv.Reset();
                _FinalExecState = Module1.IpRunAux(BaseIpState);
                _ReadyEv.Set();
            }
        }
    }
}

namespace Apl
{
	public partial class GQErrorLogItm
	{
		// The entries of the kernel's error reports, by facility: the message name is the report's
		// name, the text tells the facility and the error value of the report.

		static unsafe string KText(KString* s)
		{
			int p = s == null ? 0 : *(int*)((byte*)s + 16);
			return p == 0 ? "" : new string((sbyte*)p);
		}

		/// <summary>An item for an error the interpreter's embedded code reported; the block starts as an error record.</summary>
		unsafe public GQErrorLogItm(Cq_emb* emb)
		{
			InitInst();
			MakeEMBLogItm(null, (KErro*)emb);
		}

		unsafe void MakeItm(string facility, KString* emsnam, KErro* erro)
		{
			_ErrMsgName = KText(emsnam);
			MakeMesgString(_ErrMsgName, facility + " error " + (erro != null ? erro->evr : 0));
		}

		unsafe void MakeWdsLogItm(KString* emsnam, KErro* erro) { MakeItm("User", emsnam, erro); }
		unsafe void MakeAplLogItm(KErro* erro) { MakeItm("Application", null, erro); }
		unsafe void MakeStateLogItm(KString* emsnam, KErro* erro) { MakeItm("State", emsnam, erro); }
		unsafe void MakeDMELogItm(KErro* erro) { MakeItm("Device", null, erro); }
		unsafe void MakeEMBLogItm(KString* emsnam, KErro* erro) { MakeItm("Embedded", emsnam, erro); }
	}
}

namespace Apl
{
    public partial class GQMasterSlaveMonitor
    {
        /// <summary>Name of the lock that master and slave take around the common data base.</summary>
        public const string CDBLockName = "CDBLock";

        /// <summary>A slave shares the master's data-base lock, which it opens (or creates) by name.</summary>
        private void BootSlaveCDB()
        {
            _CDBLockMutex = new System.Threading.Mutex(false, CDBLockName);
        }

        /// <summary>The operation's system-wide name: the text of the kernel name.</summary>
        private static unsafe string NameToOperName(KName* n)
        {
            int p = n == null ? 0 : *(int*)((byte*)n + 16);
            return p == 0 ? "" : new string((sbyte*)p);
        }

        /// <summary>
        /// Waits up to timout ms (negative: no limit) until the operation named go is marked done;
        /// false when it is not known or the time ran out.
        /// </summary>
        public bool WaitForOperDone(string go, int timout)
        {
            int idx = OpenOperation(go);
            return idx >= 0 && WaitHandleAt(idx).WaitOne(timout < 0 ? System.Threading.Timeout.Infinite : timout);
        }
    }
}

namespace Apl
{
	// The prescript definitions are XML the DB manager keeps under their names.

	public partial class GQEsyDef
	{
		private void InitInst()
		{
			_qEsy = GSysDllStatic.Static.DBsMgr.GetXml("EsyDef", null);
		}
	}

	public partial class GQCatalogue
	{
		private void InitInst()
		{
			_qCat = GSysDllStatic.Static.DBsMgr.GetXml("Catalogue", null);
		}
	}

	public partial class GQKeyDef
	{
		private void InitInst()
		{
			_qKey = GSysDllStatic.Static.DBsMgr.GetXml("KeyDef", null);
			_qCat = new GQCatalogue();
		}
	}

	public partial class GQPropertyPage
	{
		private unsafe void DisposeUnManagedObjects()
		{
			if (_LastGoToPos != null)
			{
				Module1.delete(_LastGoToPos);
				_LastGoToPos = null;
			}
		}

		/// <summary>Escape on a property page puts the info box away.</summary>
		private void HideInfoBox()
		{
			GQInfoBox ib = Module1.GetMainWnd().MainInfoBox;
			if (ib != null)
				ib.HidePage();
		}
	}
}

namespace Apl
{
    public partial class GQTableHeader
    {
        static unsafe string NameText(KQName* name)
        {
            int p = name == null ? 0 : *(int*)((byte*)name + 12 + 16);
            return p == 0 ? "" : new string((sbyte*)p);
        }

        private unsafe void ReleaseUnmanaged()
        {
            if (_CurrentConfigName != null)
            {
                Module1.QNameDestroy(_CurrentConfigName);
                Module1.delete(_CurrentConfigName);
                _CurrentConfigName = null;
            }
        }

        /// <summary>Recomputes the columns' bounds from their widths and visibility.</summary>
        private void UpdColumnBounds()
        {
            CheckVisibility();
        }

        /// <summary>Stores the header's column state as XML under the configuration name.</summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SaveConfigInDB(KQName* name)
        {
            string key = NameText(name);
            if (string.IsNullOrEmpty(key))
                return false;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlElement top = doc.CreateElement("TableHeader");
            doc.AppendChild(top);
            System.Xml.XmlElement hdr = doc.CreateElement("Header");
            top.AppendChild(hdr);
            StateToXmlDoc(new GXmlElement(hdr), null);
            GSysDllStatic.Static.DBsMgr.SaveSysStringToDBs(key, doc.OuterXml);
            return true;
        }

        /// <summary>The name of the standard header of the table's item type.</summary>
        public unsafe void GetQueueName(KString* qna)
        {
            System.Type t = TypeOfItems;
            Module1.GToKString("TableHeader." + (t != null ? t.Name : ""), qna);
        }
    }

    public partial class GKQDBObj
    {
        private unsafe void bine()
        {
            if (bind && _obj != null)
                Module1.delete(_obj);
            _obj = null;
        }
    }
}

namespace Apl
{
	public partial class GQObjBrowserPage
	{
		/// <summary>
		/// Loads the named object and shows it as the page's one dialog object, laid out by the dialog
		/// page of the object (its dialog XML as the DB manager keeps it under the dialog page's name).
		/// </summary>
		protected unsafe bool LoadNewObject(GKQName newnam)
		{
			GKQDBDscObj o = GKQDBDscObj.InitQDBObj(newnam.Name());
			bool b = o != null && o.Load();
			if (b)
			{
				ClearDialogObjects();
				string xmls = o.GetDialogPageName(_CurrentDialogName)
					? GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs(new GKQName(_CurrentDialogName).ToString()) : null;
				ExecUpdatePage(string.IsNullOrEmpty(xmls) ? null : xmls);
				AddDialogObject(o);
				UseDialogInfo("<DialogInfo/>");
				LoadBoundData();
				P1Text = newnam.DBsAndType;
				ReloadDataAndUpdate();
				ShowJustLoaded();
			}
			return b;
		}
	}
}

namespace Apl
{
	public partial class GKQEva
	{
		public unsafe double TolUtilColorCode()
		{
			return _eva == null ? 0.0 : Module1.EvaTolUtil(_eva);
		}

		public unsafe string GetXText()
		{
			KString s = default(KString);
			if (_eva == null || !Module1.EvaXText(_eva, &s))
				return null;
			int p = *(int*)((byte*)&s + 16);
			return p == 0 ? "" : new string((sbyte*)p);
		}
	}
}

namespace Apl
{
	public unsafe partial class GQTimer
	{
		/// <summary>The time is up: the interpreter's event flag is set.</summary>
		private void TimerElapsed(object state)
		{
			if (_ips != null)
				Module1.IpSetEventFlag(_ips, _EvfNbr);
		}
	}
}

namespace Apl
{
	public partial class GQTableObjDialogPage
	{
		private GQTblObj _ActiveTblObj;

		private GQTblObj _NewTblObj;

		/// <summary>
		/// Makes obj (or none) the object the dialog shows and edits; edits may be saved again.
		/// </summary>
		private void HandleDscObjChanged(GQTblObj obj)
		{
			_ActiveTblObj = obj;
			ClearDialogObjects();
			_DialogActive = obj != null;
			if (obj != null)
			{
				AddDialogObject(obj);
				_DataSaved = false;
				_DataSaveEnabled = !obj.IsReadOnly;
			}
			ReloadDataAndUpdate();
		}
	}
}

namespace Apl
{
	public partial class GQVisuDataListView
	{
		static readonly string[] ColumnNames = { "Name", "Nominal", "Actual", "Deviation", "Tolerance" };

		/// <summary>A details list: the line's name, then the value columns 2 to 5.</summary>
		private void InitInst()
		{
			View = System.Windows.Forms.View.Details;
			FullRowSelect = true;
			foreach (string c in ColumnNames)
				Columns.Add(c, c);
			_Dscs = new int[1];
			_Lines = 0;
			_Digits = 4;
		}

		/// <summary>
		/// Lines and headers from the element's data XML: each "Line" child gives a line's name (Name)
		/// and descriptor (Dsc); a child named after a column gives that column's header text.
		/// </summary>
		public void UseEleDataText(string xmlstr)
		{
			GXmlElement top = string.IsNullOrEmpty(xmlstr) ? null : GXmlElement.TopFromString(xmlstr);
			Items.Clear();
			System.Collections.Generic.List<int> dscs = new System.Collections.Generic.List<int>();
			if (top != null)
			{
				foreach (string c in ColumnNames)
					if (top.FindNamedXmlEle(c) != null)
						UpdateHeader(top, c);
				for (uint i = 1; i <= (uint)top.Childs; i++)
				{
					GXmlElement l = top.get_XmlEleAt(i);
					if (l == null || l.Name == null || l.Name.Value != "Line")
						continue;
					int dsc;
					GSysString d = l.GetSAttr("Dsc");
					GSysString n = l.GetSAttr("Name");
					dscs.Add(d != null && int.TryParse(d.Value, out dsc) ? dsc : 0);
					System.Windows.Forms.ListViewItem it = new System.Windows.Forms.ListViewItem(n != null ? n.Value : "");
					for (int c = 2; c <= ColumnNames.Length; c++)
						it.SubItems.Add("");
					Items.Add(it);
				}
			}
			dscs.Add(0);
			_Dscs = dscs.ToArray();
			_Lines = dscs.Count - 1;
			UpdateSize();
		}

		/// <summary>Shows the values written into the lines since the last update.</summary>
		public void UpdateData()
		{
			UpdateSize();
			Invalidate();
		}
	}
}

namespace Apl
{
    public unsafe partial class GKQDBEle
    {
        /// <summary>The element record; its descriptor part (_obj) sits 712 bytes into it.</summary>
        public KQDBEle* Ele()
        {
            return _obj == null ? null : (KQDBEle*)((byte*)_obj - 712);
        }

        /// <summary>The element record for read-only kernel calls.</summary>
        public KQDBEle* cEle()
        {
            return Ele();
        }
    }

    public unsafe partial class GKQDBQue
    {
        /// <summary>Ordering of the queue's entries: by tag, set up once for all instances.</summary>
        private static KTag* _OrderByTag;

        /// <summary>The queue record; its descriptor part (_obj) sits 12 bytes into it.</summary>
        public KQDBQue* Que()
        {
            return _obj == null ? null : (KQDBQue*)((byte*)_obj - 12);
        }
    }
}

namespace Apl
{
	public partial class GQSaveStat
	{
		/// <summary>
		/// The statistics file (the kernel file name starts with its path string) and the output type
		/// named by qsttyp; the key and prescript definitions come from the DB manager.
		/// </summary>
		private unsafe void InitInst(KFileName* filnam, KString* qsttyp)
		{
			_file = new GString((KString*)filnam, false);
			_qst = ActiveQstType(new GString(qsttyp, false));
			_fildfq = null;
			_feacnt = 0;
			_evaOrdcnt = 0;
			_EvaOrder = null;
			_Parts = null;
			_qkey = new GQKeyDef();
			_qEsy = new GQEsyDef();
			_v255 = false;
		}
	}

	public abstract partial class GQRelDBs
	{
		/// <summary>Reports in the interpreter state that no relational data base is connected.</summary>
		internal static unsafe void RaiseRelDBsNotConnected(KState* state)
		{
			Module1.StateAddError(state, (uint)Errors.RelDBsNotConnected, 0u, ErrSevCode.Error, DrareNoClassId.IoError, Facility.DATABASE);
		}

		/// <summary>Reports the last data-base error in the interpreter state; true when there was none.</summary>
		protected unsafe bool CheckRelDBsError(KState* state)
		{
			if (_ErrorCode == 0)
				return true;
			Module1.StateAddError(state, (uint)_ErrorCode, 0u, ErrSevCode.Error, DrareNoClassId.IoError, Facility.DATABASE);
			return false;
		}

		/// <summary>
		/// Puts the table name into the SQL text where it holds the placeholder {0}; without a table
		/// name the text stays as it is. The column values go into strary later, it is not used here.
		/// </summary>
		protected unsafe string SubstituteTableName(string tblnam, string sql, KStringAry* strary)
		{
			if (sql == null || tblnam == null || tblnam.Length == 0)
				return sql;
			return sql.Replace("{0}", tblnam);
		}
	}
}

namespace Apl
{
    public partial class GKName
    {
        /// <summary>The name's text (a KName starts with its KString).</summary>
        public override unsafe string ToString()
        {
            int p = _Name == null ? 0 : *(int*)((byte*)_Name + 16);
            return p == 0 ? "" : new string((sbyte*)p);
        }
    }
}

namespace Apl
{
    public partial class GKQName
    {
        /// <summary>The name's text (the KName 12 bytes into the qualified name).</summary>
        public override unsafe string ToString()
        {
            int p = _Name == null ? 0 : *(int*)((byte*)_Name + 12 + 16);
            return p == 0 ? "" : new string((sbyte*)p);
        }
    }
}

namespace Apl
{
    public partial class GMainUI
    {
        /// <summary>
        /// Keeps the main window's state (layout, bounds) as the DB manager's "MainUIState": the window
        /// writes its current state into the elements of the stored one.
        /// </summary>
        public void SaveMainUIState()
        {
            string old = GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs("MainUIState");
            GSysString s = ((GSysMainWindow)MainWnd).StateToXmlString(new GSysString(string.IsNullOrEmpty(old) ? "<Form></Form>" : old));
            if (s != null && s.Value != null)
                GSysDllStatic.Static.DBsMgr.SaveSysStringToDBs("MainUIState", s.Value);
        }

        /// <summary>
        /// Adds a DB tree of unit u to the DB explorer (tree XML: the DB manager's "DBsView"); returns
        /// the new page's id.
        /// </summary>
        public int AddDBsXplorerPage(DBsU u)
        {
            string xmls = GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs("DBsView");
            GQDBsView v = MainWnd.AddQDBsView(u.ToString(), string.IsNullOrEmpty(xmls) ? null : xmls, ContainerIndex.DBXplorerWIdx, (int)u);
            if (v != null)
            {
                GQDBsRootDataNode root = new GQDBsRootDataNode(u.ToString());
                root.Unit = u;
                v.InitRoot(root, true);
            }
            return v != null ? v.PId : 0;
        }
    }
}
