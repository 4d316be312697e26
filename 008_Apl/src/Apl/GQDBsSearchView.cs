/*
 * Provides the database search UI. A combo box opens a popup list of wildcard data type names on
 * right click, fetching the names as XML from the DBs manager. A tool-window form holds that combo
 * box, a match-case box, an OK button, a group of per-unit check boxes and the default data type
 * radio buttons, and loads its localized captions on first activation. A search view page shares
 * one static search box, raises the SearchOnTop flag on selection and mouse clicks, and opens the
 * search dialog on Ctrl+F or Backspace. It also walks its tree data nodes to find a unit's root
 * node and a type name node under it.
 */
using System;

using DBs;
using GSys;

using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Apl
{
    // <summary>
    // GQWldComboBox - Implements our command combobox with
    // a popup list of wildcard data type names on right click.
    // </summary>
    public class GQWldComboBox : GSimpleComboBox
    {
        public GQWldComboBox()
        {
        }
        /// <summary>
        /// A right click tries to replace the combo text with a chosen wildcard name. If any step
        /// fails (no XML string, no ItemList element, an empty list, the popup not confirmed with
        /// Yes, or not exactly one selection), control falls through to the base handler.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            // NMW83 - Popup menue with wilcard names
            // 
            if (ea.Button == MouseButtons.Right)
            {
                // MousePosition is in screen coordinates and is read before the XML load, so the
                // popup opens where the click happened.
                Point loc = MousePosition;
                // get the Menu description
                GSysString wilXmlStr = new GSysString("XML:QdsDataTypes");
                GSysString wilStr = Module1.GetDBsMgr().LoadGSysStr(wilXmlStr);

                if ((wilStr != null) && (wilStr.Value.Length > 0))
                {
                    GXmlElement wilEls = GXmlElement.TopKwdFromString(wilStr, "ItemList");
                    if (wilEls != null)
                    {
                        // prepare the popup list
                        GSysTextListBox sysList;
                        // The popup form belongs to the main window and its list box is recycled
                        // between uses; FillPopupList repopulates it and returns the item count.
                        sysList = ((GSysMainWindow)Module1.GetMainWnd()).PopupForm.RecycleTextListBox();

                        // Single selection keeps the later check for exactly one selected item
                        // meaningful.
                        sysList.SelectionMode = SelectionMode.One;

                        // With zero items there is nothing to offer, so no popup is shown.
                        if (wilEls.FillPopupList(sysList) > 0)
                        {
                            // show it 
                            if (((GSysMainWindow)Module1.GetMainWnd()).PopupForm.ShowBoxAt(loc) == DialogResult.Yes)
                            {
                                // check if the there is exactly one selected index
                                bool found = sysList.SelectedItems.Count == 1;
                                if (found)
                                {
                                    // Example: picking "Temp" sets the combo text to "Temp:*()".
                                    string userWild = sysList.GetFirstSelStrVal();
                                    // as there already is the add query character to append these data name
                                    // I construct a text just enclosing a valid part of the classical sequel statement
                                    Text = userWild + ":*()";
                                    // Returning here skips base.OnMouseDown once a name has been
                                    // applied.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            // Reached for non-right clicks and for every right click whose popup path ended early.
            base.OnMouseDown(ea);
        }
    }

    public partial class GQDBsSearchBox : GSysBaseForm
    {
        private Point _Loc;
        private Size _Size;
        private GQWldComboBox _SearchBox;
        private CheckBox _MatchCase;
        /// <summary>
        /// Guards DoTextInit, so localized captions are fetched only on the first activation.
        /// </summary>
        private bool _TextInitDone;
        private Button _Search;
        private GroupBox _DataBases;
        private GroupBox _DefaultTypes;

        /// <summary>
        /// If InitInst throws, b stays false and the finally block disposes the partly built form
        /// before the exception leaves the constructor.
        /// </summary>
        public GQDBsSearchBox()
        {
            bool b = false;
            try
            {
                this.InitInst();
                b = true;
            }

            finally
            {
                if (!b)
                {
                    // act accordingly
                    //
                    base.Dispose(true);
                }
            }
        }


        // Property accessors

        public string SearchString
        {
            get
            {
                return _SearchBox.Text;
            }
            set
            {
                // Besides showing the value, the setter passes it to the combo's ApnUniqueItem, so
                // assigned search strings go through its item list handling.
                _SearchBox.Text = value;
                _SearchBox.ApnUniqueItem(value);
            }
        }
        public virtual bool MatchCase
        {
            // U1 marshals the bool as a single byte for unmanaged callers.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _MatchCase.Checked;
            }
        }


        /// <summary>
        /// Linear scan of the DataBases group's controls that returns the first GQDBsCheckBox whose
        /// Unit equals u. Controls of other types give null from the as cast and are skipped; an
        /// empty group returns null.
        /// </summary>
        public GQDBsCheckBox FindCheckBox(DBsU u)
        {
            GQDBsCheckBox retVal = null;
            bool found;
            uint i;

            found = false;
            for (i = 0; ((i < _DataBases.Controls.Count) && (!found)); i++)
            {
                retVal = _DataBases.Controls[(int)i] as GQDBsCheckBox;
                if ((retVal != null) && (retVal.Unit == u))
                    found = true;
                else
                    found = false;
            }
            // After the loop, retVal holds the last inspected control, which may be a non-matching
            // check box, so it must be cleared when nothing matched.
            if (found == false)
                retVal = null;

            return retVal;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AddUniqueItem()
        {
            return _SearchBox.AddUniqueItem(_SearchBox.Text, true);
        }

        /// <summary>
        /// Captions are replaced before base.OnActivated raises the Activated event.
        /// </summary>
        protected override void OnActivated(EventArgs ea)
        {
            // no OnInit-Event for subforms exists,
            // so we use this one to insert our initial-
            // language - text
            DoTextInit();

            base.OnActivated(ea);
        }

        // Helpers

        private void InitInst()
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            _TextInitDone = false;

            _Loc.X = 10;
            _Loc.Y = 10;
            // The 560 x 190 size is applied right away; all child controls below use absolute
            // coordinates inside it.
            _Size.Width = 560;
            _Size.Height = 190;
            Width = _Size.Width;
            Height = _Size.Height;
            /////////////////////////////////////
            //
            // Control Elements are simply created and added here

            _SearchBox = new GQWldComboBox();
            //
            _SearchBox.Location = new Point(160, 10);
            _SearchBox.Size = new Size(270, 15);
            _SearchBox.TabIndex = 1;
            _SearchBox.Text = "";
            // Anchoring left and right stretches the combo box with the form, while the
            // right-anchored Search button keeps its distance from the right edge.
            _SearchBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            this.Controls.Add(_SearchBox);


            //
            _MatchCase = new CheckBox();
            _MatchCase.Location = new Point(10, 10);
            _MatchCase.Size = new Size(140, 15);
            _MatchCase.TabIndex = 4;
            _MatchCase.Text = "Match Case";
            // Starts checked, so MatchCase reports true until the user clears it.
            _MatchCase.Checked = true;
            this.Controls.Add(_MatchCase);

            _Search = new GStdButton();
            // DialogResult.OK together with AcceptButton lets either Enter or a click close a
            // modal showing of the form with OK.
            _Search.DialogResult = DialogResult.OK;
            this.AcceptButton = _Search;
            _Search.Location = new Point(460, 10);
            _Search.TabIndex = 7;
            _Search.Text = "Search";
            _Search.Anchor = AnchorStyles.Right;
            this.Controls.Add(_Search);

            //
            // GroupBox: _DataBases
            // 
            _DataBases = new GroupBox();
            _DataBases.Location = new Point(10, 40);
            _DataBases.Size = new Size(320, 110);
            _DataBases.Text = "DataBases";
            // InitInst adds no children to this group, so FindCheckBox returns null until check
            // boxes are added to it.
            this.Controls.Add(_DataBases);

            //
            // a radio checked variable for each data type
            _DefaultTypes = new GroupBox();
            _DefaultTypes.Location = new Point(340, 40);
            _DefaultTypes.Size = new Size(200, 110);
            _DefaultTypes.Text = "Default DataTypes";

            this.Controls.Add(_DefaultTypes);



            // NMW43
            // radio buttons
            RadioButton rB;

            // Seven radio buttons are placed in two columns (x 10 and 100) with a 17-pixel row
            // step. All share the _DefaultTypes container, which makes them one exclusive group,
            // and INT is checked as the default.
            rB = AddRadioButton(TypeId.QDaTy.INT, 10, 20);
            rB.Checked = true;

            _DefaultTypes.Controls.Add(rB);

            rB = AddRadioButton(TypeId.QDaTy.DOUBLE, 10, 37);
            _DefaultTypes.Controls.Add(rB);

            rB = AddRadioButton(TypeId.QDaTy.TIME, 10, 54);

            _DefaultTypes.Controls.Add(rB);

            rB = AddRadioButton(TypeId.QDaTy.STRING, 10, 71);

            _DefaultTypes.Controls.Add(rB);

            rB = AddRadioButton(TypeId.QDaTy.GUID, 10, 88);
            _DefaultTypes.Controls.Add(rB);

            rB = AddRadioButton(TypeId.QDaTy.VECTOR, 100, 20);

            _DefaultTypes.Controls.Add(rB);

            rB = AddRadioButton(TypeId.QDaTy.MATRIX, 100, 37);
            _DefaultTypes.Controls.Add(rB);

            // Here, we are, done.

            this.Text = "DataBase Search Box";
        }

        /// <summary>
        /// Each key replaces a caption only when GLanString.Make returns non-empty text, so the
        /// English defaults set in InitInst stay for any missing entries.
        /// </summary>
        private void DoTextInit()
        {
            if (!_TextInitDone)
            {
                // The flag is set before the lookup, so a missing message element is not requested
                // again on later activations.
                _TextInitDone = true;

                GXmlElement DBsSearchEle = Module1.GetDBsMgr().GetMessageBoxText("Msg:DBsSearch$Text");

                if (DBsSearchEle != null)
                {
                    GLanString ls = new GLanString();
                    string lmstr;

                    lmstr = ls.Make(DBsSearchEle, "Search");
                    // An empty result, for example from a key absent in the element, leaves
                    // "Search" unchanged.
                    if (lmstr.Length > 0)
                        _Search.Text = lmstr;
                    lmstr = ls.Make(DBsSearchEle, "MatchCase");
                    if (lmstr.Length > 0)
                        _MatchCase.Text = lmstr;

                    lmstr = ls.Make(DBsSearchEle, "DataBases");
                    if (lmstr.Length > 0)
                        _DataBases.Text = lmstr;

                    lmstr = ls.Make(DBsSearchEle, "DefaultDataTypes");
                    if (lmstr.Length > 0)
                        _DefaultTypes.Text = lmstr;

                    lmstr = ls.Make(DBsSearchEle, "DataBaseSearchBox");
                    if (lmstr.Length > 0)
                        Text = lmstr;
                }
            }
        }

    }

    public class GQDBsCheckBox : CheckBox
    {
        // here we hold information to which database unit 
        // this window component refers
        private DBsU _DBsUnit;

        /// <summary>
        /// Uses the same guarded pattern as the search box constructor: if setting Unit throws, the
        /// control is disposed before the exception propagates.
        /// </summary>
        public GQDBsCheckBox()
        {
            bool b = false;
            try
            {
                // DBsU.None marks a check box that is not yet tied to a database unit;
                // FindCheckBox compares against this value.
                Unit = DBsU.None;
                b = true;
            }

            finally
            {
                if (!b)
                {
                    // act accordingly
                    //
                    base.Dispose(true);
                }
            }
        }

        // Property accessors


        public virtual DBsU Unit
        {
            get { return _DBsUnit; }
            set { _DBsUnit = value; }
        }


    }

    // GQDBsSearchView
    // This is derived from GQDBsBaseView
    // 

    public partial class GQDBsSearchView : GQDBsBaseView
    {
        /// <summary>
        /// The box is static, so one instance is created at type initialization and shared by every
        /// search view.
        /// </summary>
        static private GQDBsSearchBox _SearchBox = new GQDBsSearchBox();
        public GQDBsSearchView(GXmlElement xml): base(xml)
        {
        }
        /// <summary>
        /// Brings the page into focus and shows
        /// the Search Box on top
        /// </summary>
        public void ShowSearchPage()
        {
            // Focus moves to the page first, so the search box dialog then appears on top of it.
            MakeFocusPage();
            ShowSearchBoxDialog();
        }
        public override void OnPageSelected()
        {
            // Selecting the page records this view as TopBaseView; deselecting clears only
            // SearchOnTop and leaves TopBaseView pointing here.
            GQDBsBaseView.SearchOnTop = true;
            GQDBsBaseView.TopBaseView = this;
        }

        public override void OnPageDeselected()
        {
            GQDBsBaseView.SearchOnTop = false;
        }
        protected override DBsU GetUnit()
        {
            // The search view has no database unit of its own.
            return DBsU.None;
        }
        protected override void OnKeyPress(KeyPressEventArgs ea)
        {
            // NMW74
            // here we process CTRL-F or key field for User Interface request
            //
            if (!ea.Handled)
            {
                // KeyChar 6 is Ctrl+F and 8 is Backspace. Both mark the key handled and open the
                // search box, any other key is marked unhandled, and base.OnKeyPress still runs in
                // every case.
                int code = (Int32)(ea.KeyChar);
                switch (code)
                {
                    case 6:  // CTRL-F  Search ...
                        ea.Handled = true;
                        ShowSearchBoxDialog();
                        break;
                    case 8: // VK_Back
                        ea.Handled = true;
                        ShowSearchBoxDialog();
                        break;
                    default:
                        ea.Handled = false;
                        break;

                }
            }
            base.OnKeyPress(ea);
        }
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            // This portion of the code tells the
            // search box which kind of view 
            // was editing data just before
            // so that the command list can be set 
            // up accordingly
            GQDBsBaseView.SearchOnTop = true;
            // SearchOnTop is raised before the base handler runs, on any mouse button.
            base.OnMouseDown(ea);
        }
        /// <summary>
        /// Finds the root node for unit u, then returns its first child whose QDaTyId equals dty,
        /// or null when the unit has no root or no child matches.
        /// </summary>
        private GQDBsTypeNameDataNode FindDBsTypeNameDataNode(DBsU u, TypeId.QDaTy dty)
        {
            // here we retrieve the requested quazi or wild-type
            // so that in case we find one, we can implement
            // a quick and secure SeqlCommand-Scroll-Down list
            GQDBsTypeNameDataNode retVal = null;

            uint i;

            GQDBsRootDataNode rootNode = this.FindDBsRootDataNode(u);

            if (rootNode != null)
            {
                bool found;
                uint n = rootNode.DataCount;

                found = false;

                for (i=0; (i<n) && (found==false);)
                {
                    // i is incremented before indexing, so children are read at indices 1 through
                    // n. Example: with DataCount 3, the loop reads [1], [2] and [3].
                    i++;

                    retVal = rootNode[i] as GQDBsTypeNameDataNode;

                    found = (retVal.QDaTyId == dty);
                }

                if (found == false)
                    retVal = null;
            }
            return retVal;
        }
        /// <summary>
        /// Walks the view's top-level tree data nodes with the same one-based indexing and returns
        /// the first one whose Unit equals u.
        /// </summary>
        private GQDBsRootDataNode FindDBsRootDataNode(DBsU u)
        {
            // as explained above this question occurs
            // at Unit-Selection check marks too

            GQDBsRootDataNode retVal = null;
            uint i;

            GSysTreeDataNode tndRoot = this.TreeNodeData;

            uint n = tndRoot.DataCount;
            bool found = false;

            for (i = 0; (i < n) && (found == false); )
            {
                i++;

                retVal = tndRoot[i] as GQDBsRootDataNode;

                found = (retVal.Unit == u);
            }

            // Without a match, retVal would still reference the last inspected node, so it is
            // cleared here.
            if (found == false)
                retVal = null;

            return retVal;
        }
    }
}
