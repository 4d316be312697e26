/*
 * Shows log entries in a list view whose layout is configured from XML. GBaseListView loads its
 * state either from an element or from a string, in which it looks for an element named ListView.
 * GLogView keeps every entry in an internal list but builds rows only once header columns exist.
 * Entries stored before that point are turned into rows in one pass when the first entry arrives
 * after the columns exist. Adding entries and saving may be called from any thread: the public
 * entry points forward to the control's thread with Invoke before the Exec methods run. The stored
 * list is trimmed before each addition, so it never exceeds 4096 entries through AddItem.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GSys;

namespace GDef
{
    public abstract class GBaseListView : GSysBaseListView
    {
        public GBaseListView(GSysString xmlstr)
            : base()
        {
            StateFromXmlString(xmlstr);
        }

        public GBaseListView()
            : base()
        {
        }

        /// <summary>
        /// A null element leaves the list view in its default state.
        /// </summary>
        public GBaseListView(GXmlElement xmle)
            : base()
        {
            if (xmle != null)
            {
                StateFromXmlDoc(xmle);
            }
        }

        /// <summary>
        /// Null or empty input, a null result from TopFromString, or a document with no ListView
        /// element all leave the state unchanged; otherwise only the element that FindNamedXmlEle
        /// returns is applied.
        /// </summary>
        public void StateFromXmlString(GSysString xmlstr)
        {
            GXmlElement tle;
            GXmlElement rle = null;
            if (xmlstr == null || xmlstr.Value.Length == 0)
            {
                tle = null;
            }
            else
            {
                tle = GXmlElement.TopFromString(xmlstr.Value);
            }
            string estr;
            if (tle != null)
            {
                estr = "ListView";
                rle = tle.FindNamedXmlEle(estr);
                if (rle != null)
                {
                    StateFromXmlDoc(rle);
                }
            }
        }

        /// <summary>
        /// Column headers described in XML are built as GColumnHeader instances.
        /// </summary>
        protected GSysColumnHeader CreateColumnHeader(GXmlElement xml)
        {
            return new GColumnHeader(xml);
        }
    }

    public class GLogView : GBaseListView
    {
        /// <summary>
        /// Every accepted entry, oldest first, read through LogItemAtn with indexes starting at 1.
        /// Entries are kept here even while no rows can be shown.
        /// </summary>
        private ArrayList _LogItems;
        /// <summary>
        /// Set by ShowInitialItems once stored entries have become rows; after that each new entry
        /// gets its row as it arrives.
        /// </summary>
        private bool _HdrCreated;
        private string _LayoutId;
        private Type _TypeOfItems;
        /// <summary>
        /// When set, each added entry is also written to it as one formatted line.
        /// </summary>
        private System.IO.StreamWriter _LogWriter;

        public GLogView(GXmlElement xmle)
            : base(xmle)
        {
            InitInst();
        }

        public string LayoutId
        {
            get
            {
                return _LayoutId;
            }
            set
            {
                _LayoutId = value;
            }
        }

        public override Type TypeOfItems
        {
            get
            {
                return _TypeOfItems;
            }
            set
            {
                _TypeOfItems = value;
            }
        }

        public void AddItem(GLogItem itm)
        {
            AddItem(itm, refresh: false);
        }

        /// <summary>
        /// A call from another thread is forwarded synchronously through Invoke, so the entry is
        /// stored before this returns; refresh travels boxed to match AddItemDlg.
        /// </summary>
        public void AddItem(GLogItem itm, bool refresh)
        {
            if (InvokeRequired)
            {
                Invoke(new AddItemDlg(ExecAddItem), itm, refresh);
            }
            else
            {
                ExecAddItem(itm, refresh);
            }
        }

        /// <summary>
        /// Save-as is always reported enabled, since the view can always write its entries as text;
        /// every other action keeps the base answer.
        /// </summary>
        public override ActionCode this[ActionId macid]
        {
            get
            {
                ActionCode rhs;
                if (macid != ActionId.AcIdSaveToFileAs)
                {
                    rhs = base[macid];
                }
                else
                {
                    rhs = ActionCode.AcCodeEnb;
                }
                return rhs;
            }
        }

        /// <summary>
        /// Writes the entries oldest first, one FormatToString line each, and leaves the writer
        /// open for the caller; an empty log writes nothing.
        /// </summary>
        public void SaveToStringWriter(System.IO.StreamWriter sw)
        {
            uint idx;
            uint lstm = (uint)_LogItems.Count;
            idx = 1u;
            if (idx <= lstm)
            {
                do
                {
                    string lin = LogItemAtn(idx).FormatToString();
                    sw.WriteLine(lin);
                    idx++;
                } while (idx <= lstm);
            }
        }

        /// <summary>
        /// Looks only at the newest entry: if that entry is not a GErrorLogItem the result is null,
        /// even when older error entries exist. An empty log also gives null.
        /// </summary>
        public GErrorLogItem GetLastErrorLogItem()
        {
            GErrorLogItem rhs = null;
            uint rhsQ0 = (uint)_LogItems.Count;
            if (rhsQ0 > 0u)
            {
                rhs = LogItemAtn(rhsQ0) as GErrorLogItem;
            }
            return rhs;
        }

        /// <summary>
        /// The page may always be closed, with no prompt.
        /// </summary>
        public override bool ClosePage()
        {
            return true;
        }

        /// <summary>
        /// Save-as is dealt with here and reported as handled even when the dialog is cancelled;
        /// every other action goes to the base handler.
        /// </summary>
        public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {
            GSysSaveFileDialog sfd;
            bool thndld = true;
            if (ai.ActionId != ActionId.AcIdSaveToFileAs)
            {
                thndld = base.HandleMenuItemAction(mi, ai);
            }
            else
            {
                sfd = new GSysSaveFileDialog();
                if (sfd.ShowIt(1, true))
                {
                    string fna = sfd.FileName;
                    ExecSaveAsText(fna);
                }
            }
            return thndld;
        }

        public void SaveAsText(string s)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleStringDlg(ExecSaveAsText), s);
            }
            else
            {
                ExecSaveAsText(s);
            }
        }

        /// <summary>
        /// The key is marked handled before the dialog opens, and the base handler still runs
        /// afterwards.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs ea)
        {
            if (ea.KeyChar == '\x13') // ^S
            {
                ea.Handled = true;
                GSysSaveFileDialog sfd = new GSysSaveFileDialog();
                if (sfd.ShowIt(1, true))
                {
                    string fna = sfd.FileName;
                    ExecSaveAsText(fna);
                }
            }
            base.OnKeyPress(ea);
        }

        /// <summary>
        /// Scrolls to the last row only when nothing is selected, so a row the user picked stays in
        /// view; then sizes the columns to their content and repaints.
        /// </summary>
        protected override void ExecUpdateView()
        {
            uint idct = (uint)Items.Count;
            if (idct > 0u && SelectedItems.Count == 0)
            {
                EnsureVisible((int)idct - 1);
            }
            AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            Invalidate();
        }

        /// <summary>
        /// Order matters here: the cap is applied before the new entry is stored, and stored
        /// entries become rows before the new row is added, so rows stay in list order. When
        /// HdrCols is zero the entry is only kept. Example: 10 entries arrive before any columns
        /// exist; the 11th entry first builds rows for entries 1 to 10 and then adds its own row.
        /// </summary>
        protected void ExecAddItem(GLogItem itm, ValueType refresh)
        {
            uint hccs;
            CheckTooMany();
            hccs = HdrCols;
            if (hccs == 0u)
            {
                _LogItems.Add(itm);
            }
            else
            {
                if (!_HdrCreated)
                {
                    ShowInitialItems(hccs);
                }
                _LogItems.Add(itm);
                GSysListViewItem lvi = CreateListViewItem(itm, hccs);
                AddItemToList(lvi);
            }
            if (_LogWriter != null)
            {
                string lin = itm.FormatToString();
                _LogWriter.WriteLine(lin);
            }
            if ((bool)refresh)
            {
                ExecUpdateView();
            }
        }

        /// <summary>
        /// Closes the log writer if one is set.
        /// </summary>
        protected void CloseLogWriter()
        {
            System.IO.StreamWriter sw = _LogWriter;
            if (sw != null)
            {
                sw.Close();
            }
        }

        /// <summary>
        /// An existing file is appended to rather than replaced; otherwise a new file is created.
        /// This runs on the calling thread, so callers on other threads should use SaveAsText.
        /// </summary>
        protected void ExecSaveAsText(string fna)
        {
            System.IO.StreamWriter sw;
            if (System.IO.File.Exists(fna))
            {
                sw = System.IO.File.AppendText(fna);
            }
            else
            {
                sw = System.IO.File.CreateText(fna);
            }
            SaveToStringWriter(sw);
            sw.Close();
        }

        /// <summary>
        /// Headers are made non-clickable, and the view starts with an empty list, no rows built
        /// and no log writer.
        /// </summary>
        private void InitInst()
        {
            HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _LogItems = new ArrayList();
            _HdrCreated = false;
            _LayoutId = null;
            _LogWriter = null;
        }

        /// <summary>
        /// n counts from 1 and must lie between 1 and Count; n = 1 reads index 0.
        /// </summary>
        private GLogItem LogItemAtn(uint n)
        {
            return (_LogItems[(int)n - 1] as GLogItem);
        }

        private string FormatLine(int l)
        {
            return LogItemAtn((uint)l).FormatToString();
        }

        /// <summary>
        /// Visible column 1 supplies the row's main text, and the row's icon is looked up in the
        /// shared icon list by the entry's IconName. Columns 2 through cols become sub-items in
        /// order, and a null text from the entry becomes an empty string. Example: cols = 3 gives
        /// the main text plus two sub-items. The entry is stored in Tag so a row can be traced back
        /// to it.
        /// </summary>
        private GSysListViewItem CreateListViewItem(GLogItem itm, uint cols)
        {
            uint idc;
            int ccol;
            GSysString itx;
            string itxt_;
            GSysListViewItem lvi;
            int irq;
            int iconidx;
            string itxt;
            irq = GetVisiColumnDsc(1u);
            GetVisiColumnFmt(1u);
            lvi = new GSysListViewItem();
            itx = itm.ToString(irq);
            iconidx = Module1.GetIconList().GetIconIdx(new GSysString(itm.IconName));
            lvi.ImageIndex = iconidx;
            if (itx == null)
            {
                itxt = "";
            }
            else
            {
                itxt = itx.Value;
            }
            lvi.Text = itxt;
            lvi.Tag = itm;
            idc = 2u;
            if (idc <= cols)
            {
                do
                {
                    ccol = GetVisiColumnDsc(idc);
                    GetVisiColumnFmt(idc);
                    itx = itm.ToString(ccol);
                    if (itx == null)
                    {
                        itxt_ = "";
                    }
                    else
                    {
                        itxt_ = itx.Value;
                    }
                    lvi.AddSubItem(itxt_);
                    idc++;
                } while (idc <= cols);
            }
            return lvi;
        }

        /// <summary>
        /// Marks the rows as built first, then adds one row for each stored entry, oldest first.
        /// </summary>
        private void ShowInitialItems(uint cols)
        {
            uint idx;
            uint lstc = (uint)_LogItems.Count;
            _HdrCreated = true;
            idx = 1u;
            if (idx <= lstc)
            {
                do
                {
                    GLogItem lit = LogItemAtn(idx);
                    GSysListViewItem lvi = CreateListViewItem(lit, cols);
                    AddItemToList(lvi);
                    idx++;
                } while (idx <= lstc);
            }
        }

        /// <summary>
        /// At 4096 entries the oldest 1536 are dropped from both the list and the rows, leaving
        /// 2560. Rows are removed only while any exist, since they may not yet be built.
        /// </summary>
        private uint CheckTooMany()
        {
            uint ccls;
            if ((uint)_LogItems.Count >= 4096u)
            {
                _LogItems.RemoveRange(0, 1536);
                ccls = 1536u;
                do
                {
                    if (Items.Count > 0) Items.RemoveAt(0);
                    ccls--;
                } while (ccls > 0u);
            }
            return (uint)_LogItems.Count;
        }

        protected delegate void AddItemDlg(GLogItem itm, ValueType refresh);
    }
}
