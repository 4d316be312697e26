/*
 * Builds a dialog page from an XML string held in a design document, then restores its tab label
 * and base state from that document's page root. The constructors and ExecUpdatePage both load the
 * XML and then call ExecStateFromXmlDoc, while ClearAllDsgData discards existing design controls
 * before a reload. The page rejects all drag-and-drop.
 */
using System.Windows.Forms;
using GSys;

namespace GDef
{
    public class GDialogPage : GSysDialogPage
    {
        public GDialogPage(string xmls)
            : base()
        {
            InitInst(xmls);
        }
        public GDialogPage()
            : base()
        {
            InitInst(null);
        }

        public virtual bool IsDragDropDestination { get { return false; } }
        public virtual bool DoOnDragDrop(DragEventArgs ea) { return false; }
        /// <summary>
        /// Returning false rejects any dragged data, whatever its source.
        /// </summary>
        public override bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds)
            { return false; }

        public override void StateFromXmlDoc(GXmlElement inxml) { ExecStateFromXmlDoc(inxml); }
        public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { ExecStateToXmlDoc(inxml,fmt); }

        public override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            if (inxml != null)
            {
                // TabLabel is optional: without it the label keeps its current value and only the
                // base state is read.
                GXmlElement tele = inxml.FindGNamedXmlEle(new GSysString("TabLabel"));

                if (tele != null)
                {
                    GLanString lans = new GLanString(tele);

                    if (lans != null)
                    {
                        TabLabel = lans.Value;
                    }
                }

                base.ExecStateFromXmlDoc(inxml);
            }
        }
        public override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            DsgData.StateToXmlDoc(inxml, fmt);
        }

        public void ClearAllDsgData()
        {
            _DsgDoc.DeleteDsgControls();
            // A fresh document bound to this page, so a later load starts with no controls.
            _DsgDoc = new GXmlDsgDocument(this);
        }

        protected object ExecUpdatePage(string xmls)
        {
            // Clearing first removes the old controls even when the new string is null or fails to
            // load.
            ClearAllDsgData();

            // A null string gives false without loading anything. A string that fails to load also
            // gives false, and no state is read.
            bool retb = (xmls != null);

            if (xmls != null)
            {
                retb = _DsgDoc.LoadDialogPage(xmls);
                if (retb)
                {
                    ExecStateFromXmlDoc(_DsgDoc.PageRoot);
                }
            }

            // The bool result is returned boxed as object.
            return retb;
        }

        private void InitInst(string xmls)
        {
            _DsgDoc = new GXmlDsgDocument(this);

            if (xmls != null)
            {
                // When loading fails, a root with an empty Dialog child is built, and state is
                // then read from this fresh document instead.
                if (!_DsgDoc.LoadDialogPage(xmls))
                {
                    _DsgDoc.InitRoot();
                    GXmlElement mrootele = _DsgDoc.TrueRoot;
                    GXmlElement newele = new GXmlElement(_DsgDoc.Doc, "Dialog");
                    mrootele.AppendChild(newele);
                }
                ExecStateFromXmlDoc(_DsgDoc.PageRoot);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else base.Dispose(false);
        }
    }
}
