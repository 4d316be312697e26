using System;
using System.Runtime.InteropServices;
using GSys;

namespace Apl
{
    /// <summary>
    /// The main command buffer. The interpreter thread hands over to the user through it: it enables
    /// input, waits until a key ends the input (TermKey, set by the page's key handling before it resumes
    /// the waiting thread) and takes the key and the active line's text as the next command.
    /// </summary>
    public class GQMainLSEPage : GQBaseLSEPage
    {
        private UnsolMsgFromDMEEventHandler _UnsolMsgDlg;

        /// <summary>Starts with one empty line, the line the user types the next command into.</summary>
        public GQMainLSEPage(GXmlElement xml) : base(xml)
        {
            NewCmdBuf(false);
        }

        /// <summary>
        /// Creates the statement dialog page shared by the command buffers and puts it into the dialog
        /// container.
        /// </summary>
        public GQCmdDialogPage CreateCmdDialogPage()
        {
            if (_CmdDialogPage == null)
            {
                _CmdDialogPage = new GQCmdDialogPage();
                Module1.GetMainWnd().AddToContainer("CmdDialog", _CmdDialogPage, ContainerIndex.DialogWIdx);
                _CmdDialogPage.WaitForCreated();
            }
            return _CmdDialogPage;
        }

        public GKQStatement ActiveStatement { get { return ActiveObj; } }

        public void AddDMEIdleDelegate()
        {
            if (_UnsolMsgDlg == null && GQ6Static.DMEIdle != null)
            {
                _UnsolMsgDlg = new UnsolMsgFromDMEEventHandler(OnUnsolMsgFromDME);
                GQ6Static.DMEIdle.UnsolMsgFromDME += _UnsolMsgDlg;
            }
        }

        private void RemoveDMEIdleDelegate()
        {
            if (_UnsolMsgDlg != null)
            {
                GQ6Static.DMEIdle.UnsolMsgFromDME -= _UnsolMsgDlg;
                _UnsolMsgDlg = null;
            }
        }

        /// <summary>
        /// Device messages nobody else handled are errors for the main window.
        /// </summary>
        public void OnUnsolMsgFromDME(object s, UnsolMsgFromDMEEventArgs ea)
        {
            if (!ea._handled)
                Module1.GetMainUI().HandleUnsolErrorFromDME(ea);
        }

        /// <summary>
        /// Asks the interpreter to quit: the waiting interpreter thread gets the quit key.
        /// </summary>
        public void QuitIp()
        {
            TermKey = IpKeyCode.IpQuit;
            if (WaitingForUser)
                Resume();
        }

        /// <summary>The key that ended the last user input.</summary>
        public int KeyCmd()
        {
            return (int)TermKey;
        }

        /// <summary>
        /// Copies the active line, the command the user entered, into s; false when there is none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetImdCommand(KString* s)
        {
            GKQStatement stm = ActiveObj;
            if (stm == null)
                return false;
            stm.ToKString(s);
            return true;
        }

        /// <summary>True when no line follows the active one.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool NoMoreToExecute()
        {
            return ActiveLine == 0 || ActiveLine >= Lines;
        }

        /// <summary>
        /// Called on the interpreter thread: input on, wait until the user ends it, hand back the key.
        /// </summary>
        public int EnterMainUIThread()
        {
            EnableUserInput();
            WaitForResume();
            return KeyCmd();
        }

        public void UpdateMainLSEState(GQIpXE state)
        {
            if (InvokeRequired)
                BeginInvoke(new Action(PaintAll));
            else
                PaintAll();
        }

        public void UpdateMainIpState(GQIpXE state)
        {
            UpdateMainLSEState(state);
        }

        public override void BeforeDeletePage()
        {
            RemoveDMEIdleDelegate();
            base.BeforeDeletePage();
        }
    }
}
