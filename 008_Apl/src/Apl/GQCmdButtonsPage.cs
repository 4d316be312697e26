/*
 * Buttons on this abstract page run commands through a linked GQBaseLSEPage. A click on a button
 * whose node has no children tries that node's action and shows the node's buttons only when the
 * action is not run. A node with children just shows its buttons. A double-click always tries the
 * action. Key downs go to the linked page, and the bell character hands focus to it. EnablePage
 * and UpdateAll move their work onto the control's UI thread through Invoke.
 */
using System;
using System.Windows.Forms;
using DBs;
using GSys;
using GCad;

namespace Apl
{
    public abstract class GQCmdButtonsPage : GQButtonSelectPage
    {
        /// <summary>
        /// If InitInst throws, the partly built control is disposed before the exception is
        /// rethrown.
        /// </summary>
        public GQCmdButtonsPage(GXmlElement xml)
            : base(xml)
        {
            try
            {
                InitInst(xml);
            }
            catch
            {
                Dispose();
                throw;
            }
        }
        #region Overrides
        /// <summary>
        /// ButtonAction returns false when no page is linked or the page does not handle the
        /// action, so a leaf node falls back to DisplayButtons. A sender that is not an IQButton
        /// gives a null node, and then only the focus changes.
        /// </summary>
        public override void ChildButtonClicked(IActionId but)
        {
            MakeFocusPage();
            GQButtonSelectNode node = ButtonNode(but);
            if (node != null)
            {
                if (node.CountChildren == 0)
                {
                    if (!ButtonAction(node))
                        DisplayButtons(node);
                }
                else
                    DisplayButtons(node);
            }
        }
        /// <summary>
        /// Unlike a single click, this runs the action even for a node with children. A null node
        /// makes ButtonAction return false, and nothing else happens.
        /// </summary>
        public override void ChildButtonDoubleClicked(IActionId but)
        {
            MakeFocusPage();
            ButtonAction(ButtonNode(but));
        }
        #endregion
        #region Public properties
        public virtual GQBaseLSEPage BaseLSEPage
        {
            get
            {
                return _BaseLSEPage;
            }
            set
            {
                _BaseLSEPage = value;
            }
        }
        /// <summary>
        /// Every use of BaseLSEPage in these pages is guarded by this check.
        /// </summary>
        public virtual bool BaseLSEPageOk
        {
            get
            {
                return (BaseLSEPage != null ? true : false);
            }
        }
        #endregion
        #region Public methods
        public void UpdateButtonList()
        {
        }
        public void EnablePage()
        {
            // Invoke blocks until ExecEnablePage has run on the thread that owns the control.
            if (InvokeRequired)
                Invoke(new MethodInvoker(ExecEnablePage));
            else
                ExecEnablePage();
        }
        public void UpdateAll(GXmlElement xml)
        {
            // xml is passed as the single argument of the SimpleGXmlEDlg delegate.
            if (InvokeRequired)
                Invoke(new SimpleGXmlEDlg(ExecUpdateAll), new object[] { xml });
            else
                ExecUpdateAll(xml);
        }
        #endregion
        #region Protected methods
        protected void ExecUpdateAll(GXmlElement xml)
        {
            // The buttons are rebuilt from xml first, so DisplayButtons shows the new set.
            UpdateButtons(xml);
            DisplayButtons();
        }
        protected void ExecEnablePage()
        {
            Enable = true;
        }
        #endregion
        #region Protected overridables
        protected override void OnClick(EventArgs ea)
        {
            // A click on the page itself, not on a button, moves up to the parent buttons.
            // base.OnClick is not called, so Click handlers on this page are not raised.
            MakeFocusPage();
            DisplayParentButtons();
        }
        /// <summary>
        /// Key presses are passed to BaseLSEPage once one has been
        /// assigned.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs ea)
        {
            // base.OnKeyDown is not called, and with no linked page the key goes nowhere.
            if (BaseLSEPageOk) BaseLSEPage.HandleOnKeyDown(ea);
        }
        protected override void OnKeyPress(KeyPressEventArgs ea)
        {
            // A key that was already handled is neither checked here nor passed to the base class.
            if (!ea.Handled)
            {
                // The key is marked as handled first, and the default case clears the mark so
                // other characters reach base.OnKeyPress.
                ea.Handled = true;
                switch (ea.KeyChar)
                {
                    // '\a' is the bell character, code 7, typed as Ctrl+G. It is swallowed even
                    // when no page is linked.
                    case '\a':
                        if (BaseLSEPageOk) BaseLSEPage.MakeFocusPage();
                        break;
                    default:
                        ea.Handled = false;
                        break;
                }
                if (!ea.Handled) base.OnKeyPress(ea);
            }
        }
        /// <summary>
        /// Runs the node's action on the linked command buffer; false when there is no node, no
        /// command buffer, or the buffer does not handle the action.
        /// </summary>
        protected virtual bool ButtonAction(GQButtonSelectNode node)
        {
            if (node == null || !BaseLSEPageOk)
                return false;
            GMenuItemActionInfo ai = new GMenuItemActionInfo(MenuItemActionBy.ByOnButtonClick);
            ai.ActionId = node.ActionId;
            return BaseLSEPage.HandleMenuItemAction(null, ai);
        }
        /// <summary>
        /// The command pages name their button trees after their class.
        /// </summary>
        protected override unsafe void GetTypeS(KString* s)
        {
            // GetType() gives the runtime type, so a GQCmdTreePage yields "GQCmdTreePage".
            Module1.GToKString(GetType().Name, s);
        }
        #endregion
        #region Private methods
        void InitInst(GXmlElement xml)
        {
            AllowDrop = true;
            // The page starts unlinked, so BaseLSEPageOk stays false until the setter is used.
            _BaseLSEPage = null;
        }
        GQButtonSelectNode ButtonNode(IActionId but)
        {
            GQButtonSelectNode node = null;
            // The as-cast gives null for senders that are not IQButton, and ButtonNode then
            // returns null.
            IQButton button = but as IQButton;
            if (button != null)
                node = button.Node;
            return node;
        }
        #endregion
        #region Private variables
        GQBaseLSEPage _BaseLSEPage;
        #endregion
    }
}
