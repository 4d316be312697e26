/*
 * Tree node that can always be dragged and carries a native group pointer given at construction;
 * GroupColor reads and writes the colour through GGroupXmlFormat on that pointer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using OCAS;
using GCad;
using GSys;

namespace UICtrl.Controls
{
    public unsafe abstract class GGroupDataBase: GDragDropTreeNode, IDisposable
    {
        /// <summary>
        /// Disposal only sets this to null, so afterwards Group returns null and GroupColor passes
        /// null to GGroupXmlFormat.
        /// </summary>
        protected KOCGroup* _group;

        public GGroupDataBase(KOCGroup* group)
        {
            _group = group;
        }

        #region spcfun
        public virtual KOCGroup* Group
        {
            get
            {
                return _group;
            }
        }

        public override bool  IsDragDropSource
        {
	        [return :MarshalAs(UnmanagedType.U1)]
get
            {
                return true;
            }
        }

        public virtual Color GroupColor
        {
            get
            {
                return GGroupXmlFormat.GetGroupColor(_group);
            }
            set
            {
                GGroupXmlFormat.SetGroupColor(_group, value);
            }
        }
        #endregion

        /// <summary>
        /// Both paths end in ClearGroup; the managed path just goes through ReleaseGroup first.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseGroup();
            }
            else
            {
                ClearGroup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ReleaseGroup()
        {
            ClearGroup();
        }

        private void ClearGroup()
        {
            _group = null;
        }

    }


}
