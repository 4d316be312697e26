/*
 * Provides a line page whose lines are the entries of _MaskLines and whose line and column change
 * hooks do nothing. Only the exit action reports as enabled. Both the quit and exit menu actions
 * call Resume and count as handled, and every other action is returned unhandled.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace GSys
{
    public abstract class GSysMaskPage : GSysEditLinePage
    {
        protected ArrayList _MaskLines;
        protected int _HdrLines;

        public abstract void DscObjectChanged();
        /// <summary>
        /// If InitInst throws, base.Dispose(true) runs and the exception still propagates.
        /// </summary>
        public GSysMaskPage()
        {
            bool initialized = false;

            try
            {
                InitInst();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        } //Public Sub New()

        public override uint Lines
        {
            get
            {
                return (uint)_MaskLines.Count;
            }


        } //Property Lines
        public override int EditAreaLeft
        {
            get
            {
                return 0;
            }


        } //Property EditAreaLeft
        public override int EditAreaTop
        {
            get
            {
                return 0;
            }


        } //Property EditAreaTop
        /// <summary>
        /// Reports AcCodeDsb for every action id except AcIdExit, which gets AcCodeEnb.
        /// </summary>
        public override ActionCode this[ActionId macid]
        {
            get
            {
                int code = (int)ActionCode.AcCodeDsb;
                if (macid == ActionId.AcIdExit)
                {
                    code = (int)ActionCode.AcCodeEnb;
                }
                return (ActionCode)code;
            }


        } //Property ActionEnabled
        /// <summary>
        /// Quit and exit take the same path through Resume; any other action yields false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {

            bool handled = true;
            ActionId actionId = ai.ActionId;
            if (actionId == ActionId.AcIdQuit)
            {
                Resume();
            }
            else
            {
                if (actionId == ActionId.AcIdExit)
                {
                    Resume();
                }
                else
                {
                    handled = false;
                }
            }
            return handled;

        } //Public Overrides Function HandleMenuItemAction() As Boolean
        /// <summary>
        /// Line moves and column changes are ignored on this page.
        /// </summary>
        public override void ChangeActiveLine(int dlta)
        {

        } //Public Overrides Sub ChangeActiveLine(ByVal dlta As Integer)
        public override void CharPosChanged(int col)
        {

        } //Public Overrides Sub CharPosChanged()

        protected void ClearLines()
        {

            _MaskLines.Clear();

        } //Protected Sub ClearLines()

        private void InitInst()
        {

            _MaskLines = new ArrayList();

        } //Private Sub InitInst()

    } //Public MustInherit Class GSysMaskPage

} //Namespace GSys
