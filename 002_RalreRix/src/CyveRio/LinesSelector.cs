/*
 * Provides an abstract user control for choosing lines from a source text kept in the database and
 * collecting them into a destination list that is written back. SetObjectNames loads the source
 * text into unfilteredItems, and RefreshSrcListView then shows the lines that match the wildcard
 * filter typed in tbxFilter. A click or Space in the source list copies the selected line to the
 * destination, at most once per source item and up to an optional maximum. A click or Space in the
 * destination list removes the selected line. Exit saves the destination, either replacing the
 * stored text or appending to it, and then disposes every child control.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using Drareno.Services;

namespace CyveRio
{       
    public abstract partial class LinesSelector : UserControl
    {
        #region members
        /// <summary>
        /// Used to re-invoke SetObjectNames on the control's UI thread.
        /// </summary>
        private delegate void SetObjectNamesCallback(string srcnam, string dstnam, bool deldst);

        /// <summary>
        /// This field is static, so every LinesSelector shares it, and each Init replaces it with
        /// the manager passed to the most recently constructed instance.
        /// </summary>
        private static IDBsMgr _dbsMgr = null;              // DatabaseManager        

        #region text data
        private int nbrColumns;
        private int nbrRows;
        private string toolColName;
        private int mode;
        private string _srcNam;                             // name des ObjektStrings mit den Quellzeilen
        private string _dstNam;                             // name des ObjektStrings mit den Zielzeile
        private string _hlpNam;                             // name des ObjektStrings mit den hlp
        /// <summary>
        /// When true, InitializeText does not load the old destination text, and SaveDstText writes
        /// only the newly selected lines.
        /// </summary>
        private bool _delDst;                               // soll der Zielstring gelöscht werden oder um neue Zeilen erweitert

        #endregion
        #region member for filtering
        private delegate void SetFilterCallback(string filter);
        /// <summary>
        /// Built by tbxFilter_TextChanged; RefreshSrcListView reads it only while _filter is true.
        /// </summary>
        private Regex _regex;
        /// <summary>
        /// True only after a non-empty filter text has compiled into _regex.
        /// </summary>
        private bool _filter;
        #endregion

        /// <summary>
        /// Reset to an empty string on every load; it stays empty when _delDst is set, because in
        /// that case nothing is appended to it.
        /// </summary>
        private string _oldText;                            // Zielzeilen vor der Veraenderung
        /// <summary>
        /// Holds every non-empty source line; listViewSrc shows the same item objects, reduced to
        /// those that pass the filter.
        /// </summary>
        private ArrayList unfilteredItems;                   // alle ursprünglichen Zeilen

        #region member for destination line restriction
        /// <summary>
        /// A value of zero means no limit; a positive value caps how many lines listViewSrc_MouseUp
        /// lets into the destination.
        /// </summary>
        private int maxDstLines;
        private delegate void SetMaxDstLinesCallback(int max);
        private System.Windows.Forms.TextBox tbxMax;
        private System.Windows.Forms.Label lblMax;
        #endregion

        /// <summary>
        /// Holds the source items already copied, by reference, so that the same source item is not
        /// copied twice until its copy is removed again.
        /// </summary>
        private ArrayList clonedItems;                       // als Quelle verwendete Clones
        #endregion

        #region public methods
        public static IDBsMgr DatabaseManager
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _dbsMgr; }
        }
        #endregion
        #region properties
        private WristInfo wristInfo = new WristInfo();
        #endregion

        #region constructors
        public LinesSelector(IDBsMgr mgr, int m)
        {
            Init(mgr, m);
        }

        public LinesSelector(IDBsMgr mgr)
        {
            Init(mgr, 0);
        }
        #endregion
        #region public methods
        /// <summary>
        /// Invoke is synchronous, so a call from a worker thread returns only after the names are
        /// stored and both lists have been reloaded on the UI thread. Any lines already chosen are
        /// discarded.
        /// </summary>
        public void SetObjectNames(string srcnam, string dstnam, bool deldst)
        {
            if (this.InvokeRequired)
            {
                SetObjectNamesCallback d = new SetObjectNamesCallback(SetObjectNames);
                this.Invoke(d, new object[] { srcnam, dstnam, deldst });
                return;
            }
            _srcNam = srcnam;
            _dstNam = dstnam;
            _delDst = deldst;
            this.lblSrcTxtName.Text = srcnam;
            this.lblDstTxtName.Text = dstnam;
            InitializeText();
        }
        /// <summary>
        /// Only sets the text box; the filter itself is rebuilt by tbxFilter_TextChanged, which
        /// runs only when the text actually changes.
        /// </summary>
        public void SetFilter(string filter)
        {
            if (this.InvokeRequired)
            {
                SetFilterCallback d = new SetFilterCallback(SetFilter);
                this.Invoke(d, new object[] { filter });
                return;
            }
            this.tbxFilter.Text = filter;
        }
        /// <summary>
        /// Any value of zero or below hides the max label and box and removes the limit.
        /// </summary>
        public void SetMaxDstLines(int max)
        {
            if (this.InvokeRequired)
            {
                SetMaxDstLinesCallback d = new SetMaxDstLinesCallback(SetMaxDstLines);
                this.Invoke(d, new object[] { max });
                return;
            }
            this.maxDstLines = max;
            this.tbxMax.Text = maxDstLines.ToString();
            this.lblMax.Visible = maxDstLines > 0;
            this.tbxMax.Visible = maxDstLines > 0;
        }
        /// <summary>
        /// SaveDstText must run before Quit, so that the destination list is read before the
        /// controls are removed and disposed.
        /// </summary>
        public bool Exit()
        {
            SaveDstText();
            return Quit();
        }
        public bool Quit()
        {
            // The children are copied to an array first because removing them from Controls while
            // enumerating that collection would change it mid-loop.
            Control[] ctrls = new Control[this.Controls.Count];
            this.Controls.CopyTo(ctrls, 0);
            foreach (Control ctrl in ctrls)
            {
                this.Controls.Remove(ctrl);
                ctrl.Dispose();
            }
            return true;
        }
        #endregion

        #region private methods
        /// <summary>
        /// InitializeComponent must run before the column headers and lists are touched, since it
        /// creates them.
        /// </summary>
        private void Init(IDBsMgr mgr, int m)
        {
            _dbsMgr = mgr;

            InitializeComponent();

            columnHeader1.Text = "Quelltext";
            columnHeader2.Text = "Zieltext";
            clonedItems = new ArrayList();
            unfilteredItems = new ArrayList();
            maxDstLines = 0;
        }

        /// <summary>
        /// ArrangeControls runs on Load and again on every SizeChanged, so the layout follows the
        /// control's size.
        /// </summary>
        private void LinesSelector_Load(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        /// <summary>
        /// Empty lines in the stored source text are skipped, so they are never
        /// shown.
        /// </summary>
        private void InitializeText()
        {
            // Every call starts from empty lists, an empty clone set and an empty old text.
            listViewSrc.Items.Clear();
            listViewDst.Items.Clear();
            clonedItems.Clear();
            unfilteredItems.Clear();
            _oldText = "";

            // erst die Quellzeilen
            if (!string.IsNullOrEmpty(_srcNam))
            {
                string str = _dbsMgr.LoadSysStringFromDBs(_srcNam);
                if (!string.IsNullOrEmpty(str))
                {
                    // ReadLine splits on \n, \r\n or \r and returns null at the end. Empty lines
                    // are skipped, so "a\n\nb" yields the two items "a" and "b".
                    TextReader reader = new StringReader(str);
                    bool readOK = true;
                    while (readOK)
                    {
                        string line = reader.ReadLine();
                        readOK = line != null;
                        if (readOK && line.Length > 0)
                        {
                            ListViewItem item = new ListViewItem(line);
                            unfilteredItems.Add(item);
                        }
                    }
                    // Applies any filter that was already typed before the names were set.
                    RefreshSrcListView();
                }
            }

            // The old destination text is loaded only when new lines are to be appended to it.
            if (!_delDst && !string.IsNullOrEmpty(_dstNam))
            {
                _oldText = _dbsMgr.LoadSysStringFromDBs(_dstNam);
            }
        }

        private void ArrangeControls()
        {
            // Insets the split container by 10 pixels on each side below the header. For a 778x559
            // control with an 85-pixel header, this gives location (10,95) and size 758x454.
            splitContainer1.Location = new Point(10, pnlHeader.Height + 10);
            splitContainer1.Size = new Size(this.Width - 20, this.Height - pnlHeader.Height - 20);

            // Each column is kept 30 pixels narrower than its list view.
            columnHeader1.Width = (listViewSrc.Width - 30);
            columnHeader2.Width = (listViewDst.Width - 30);
        }

        /// <summary>
        /// Nothing is written when the destination list is empty, so the stored text stays
        /// unchanged even when _delDst is set. Each line is followed by "\n", and _oldText is
        /// prefixed as it is, with no separator. For example, old text "a\n" plus items x and y
        /// gives "a\nx\ny\n".
        /// </summary>
        private void SaveDstText()
        {
            if (listViewDst.Items.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (ListViewItem item in listViewDst.Items)
                {
                    sb.Append(item.Text); sb.Append("\n");
                }
                if (_delDst)
                {
                    _dbsMgr.SaveSysStringToDBs(_dstNam, sb.ToString());
                }
                else
                {
                    _dbsMgr.SaveSysStringToDBs(_dstNam, _oldText + sb.ToString());
                }
            }
        }

        /// <summary>
        /// A line is shown only when the regex's first match equals the whole line. For example,
        /// the pattern "ab.*" shows "abc", but for "xabc" the first match is "abc", so the line is
        /// hidden.
        /// </summary>
        private void RefreshSrcListView()
        {
            listViewSrc.Items.Clear();
            string str; string mtc;
            foreach (ListViewItem item in unfilteredItems)
            {
                if (_filter)
                {
                    str = item.Text;
                    mtc = _regex.Match(str).ToString();
                    if (mtc == str)
                    {
                        listViewSrc.Items.Add(item);
                    }
                }
                else
                {
                    listViewSrc.Items.Add(item);
                }
            }
        }

        private void LinesSelector_SizeChanged(object sender, EventArgs e)
        {
            ArrangeControls();
        }

        private void listViewSrc_MouseUp(object sender, MouseEventArgs e)
        {
            bool add = true;
            // With a limit of 3, the third added line sets the count to 3, and any further clicks
            // add nothing.
            if (maxDstLines > 0) add = listViewDst.Items.Count < maxDstLines;

            if (listViewSrc.SelectedItems.Count > 0)
            {
                if (add)
                {
                    // Only the first selected item is taken. The destination receives a clone,
                    // while the original is recorded in clonedItems.
                    ListViewItem item = listViewSrc.SelectedItems[0];
                    ListViewItem clone = (ListViewItem)item.Clone();
                    // Contains compares references, so two source lines with the same text are
                    // separate items and both can be copied.
                    if (!clonedItems.Contains(item))
                    {
                        clonedItems.Add(item);
                        listViewDst.Items.Add(clone);
                    }
                }
            }
            // The box turns red once the count reaches maxDstLines. When the limit is 0 it is
            // always red, but it is then hidden.
            tbxMax.BackColor = listViewDst.Items.Count < maxDstLines ? SystemColors.Window : Color.Red;
        }

        private void listViewDst_MouseUp(object sender, MouseEventArgs e)
        {
            if (listViewDst.SelectedItems.Count > 0)
            {
                // bisher kann nur eine Zeile auf einmal entfernt werden
                string txt = listViewDst.SelectedItems[0].Text;
                // Removing a line frees one source item for copying again. The item is found by
                // text, so when several lines share a text, the first such entry in clonedItems is
                // the one released.
                listViewDst.Items.Remove(listViewDst.SelectedItems[0]);
                ListViewItem itm;
                foreach (object obj in clonedItems)
                {
                    itm = obj as ListViewItem;
                    if (itm != null && itm.Text == txt)
                    {
                        clonedItems.Remove(obj);
                        // The break ends the loop immediately after Remove; continuing to
                        // enumerate the ArrayList after changing it would throw.
                        break;
                    }
                }
            }
            tbxMax.BackColor = listViewDst.Items.Count < maxDstLines ? SystemColors.Window : Color.Red;
        }

        private void listViewSrc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                // Space gives the same result as a click; the handler does not read its null
                // arguments.
                this.listViewSrc_MouseUp(null, null);
            }
        }

        private void listViewDst_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                // Space removes the selected destination line, just as a click does.
                this.listViewDst_MouseUp(null, null);
            }
        }

        private void tbxFilter_TextChanged(object sender, EventArgs e)
        {
            // An empty filter turns filtering off and shows every source line again.
            if (string.IsNullOrEmpty(tbxFilter.Text))
            {
                _filter = false; RefreshSrcListView(); return;
            }
            // * -> .*    ? -> .
            string str = Regex.Escape(tbxFilter.Text);
            // Regex.Escape turns * and ? into \* and \?, which are then rewritten as wildcards.
            // For example, "a?c*" becomes "a.c.*", and every other character matches literally.
            str = str.Replace("\\*", ".*").Replace("\\?", ".");
            try
            {
                // RegexOptions.Compiled means a new compiled regex is built on every change of the
                // text.
                _regex = new Regex(str, RegexOptions.Compiled);
                _filter = true;
                RefreshSrcListView();
            }
            catch
            {    // System.ArgumentException         

                // If the pattern fails, filtering is switched off but the list is not refreshed,
                // so it keeps showing the previous result.
                _filter = false;
            }
        }
        #endregion

        /// <summary>
        /// Methode um die klasse in der erbenden klasse und damit in der
        /// szene unter den richtigen aufrufkontext zu bringen. die besonderheit besteht darin
        /// dass es mehere formen des LinesSelectors gibt, und sich der richtige aufrufkontext
        /// erst ergibt, wenn der selector in einer szene eingebaut ist, die aufrufkontext vorher aber
        /// schon bekannt sein muss, da er für die richtige funktionalität benut wird.
        /// </summary>
        public abstract bool FocusInOnPage();
    }//class LinesSelector
}
