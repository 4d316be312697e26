/*
 * Implements nested designer transactions on a DefaultDesignerHost. Each transaction pushes its
 * description on the host's stack and raises a shared counter. Only the outermost open raises the
 * host's opening and opened events, and only the final commit or cancel raises closing and closed.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace RalreRix 
{
    internal class DefaultDesignerTransaction : DesignerTransaction {
        private DefaultDesignerHost    host;

        public DefaultDesignerTransaction(DefaultDesignerHost host, string description) : base(description) {
            this.host = host;
            host.TransactionDescriptions.Push(description);
            // The counter is post-incremented, so the events fire only when it was 0 beforehand. A
            // first transaction goes 0 to 1 and fires them, while a nested one goes 1 to 2 and
            // does not.
            if (host.TransactionCount++ == 0) {
                host.OnTransactionOpening(EventArgs.Empty);
                host.OnTransactionOpened(EventArgs.Empty);
            }
        }

        protected override void OnCancel() {
            if (host != null) {
                host.TransactionDescriptions.Pop();
                if (--host.TransactionCount == 0) {
                    DesignerTransactionCloseEventArgs e = new DesignerTransactionCloseEventArgs(false, true); // committed?, lastTransaction?
                    host.OnTransactionClosing(e);
                    host.OnTransactionClosed(e);
                }
                // Clearing host turns a second cancel or commit into a no-op, so each transaction
                // pops and decrements once.
                host = null;
            }
        }

       
        protected override void OnCommit() {
            if (host != null) {
                host.TransactionDescriptions.Pop();
                // Only the close that brings the counter back to 0 raises the events, with
                // committed set to true.
                if (--host.TransactionCount == 0) {
                    DesignerTransactionCloseEventArgs e = new DesignerTransactionCloseEventArgs(true, true); // committed?, lastTransaction?
                    host.OnTransactionClosing(e);   
                    host.OnTransactionClosed(e);
                }
                host = null;
            }
        }

        private void OnMenuCut(object sender, EventArgs e) {
        }

        private void OnMenuCopy(object sender, EventArgs e) {
        }

    }
}
