/*
 * A dialog page that keeps a one-based list of GQDscData objects and connects them to the bindable
 * controls in its design tree. ExecUseDialogInfo parses a DialogInfo XML string, builds bind info
 * on the design data, then walks the tree so that each IBindable control receives the object its
 * bind info points to. LoadBoundData and SaveBoundData walk the same tree afterwards.
 * UseDialogInfo and SaveBoundData move onto the UI thread with Invoke when they are called from
 * another thread. Objects must be added before binding, because a control whose index is above the
 * count is left unbound.
 */
using System;
using GDef;
using GSys;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Q6
{
    public class GQDialogPage : GDialogPage, IDragDropDestination
    {
        /// <summary>
        /// Holds the dialog objects in the order they were added. The indexer and the bind info
        /// count from 1, so the first object added is number 1.
        /// </summary>
        private ArrayList _DialogObjects;

        public GQDialogPage(string xmls) : base(xmls)
        {
            _DialogObjects = new ArrayList();
        }

        public GQDialogPage()
        {
            _DialogObjects = new ArrayList();
        }

        public int DialogObjCount
        {
            get { return _DialogObjects.Count; }
        }

        [IndexerName("DialogObjAtn")]
        public GQDscData this[uint n]
        {
            // n is one-based, so n = 1 reads element 0. An n of 0 or above the count makes
            // ArrayList throw, and an entry that is not a GQDscData yields null.
            get { return _DialogObjects[(int)n - 1] as GQDscData; }
        }

        public void ClearDialogObjects()
        {
            _DialogObjects.Clear();
        }

        public void AddDialogObject(GQDscData obj)
        {
            _DialogObjects.Add(obj);
        }

        public void UseDialogInfo(string xmls)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleStringDlg(ExecUseDialogInfo), new object[] { xmls });
            }
            else
            {
                ExecUseDialogInfo(xmls);
            }
        }

        public void UpdBindData(GXmlDsgData data)
        {
            IBindable bindable = data.BaseCtrl as IBindable;
            if (bindable != null)
            {
                GXmlBindInfo info = bindable.BindInfo;
                if (info != null)
                {
                    // An ObjIndex of 0 or less is treated as 1. With 3 objects, an index of 0
                    // binds the first object and an index of 4 binds nothing.
                    int index = Math.Max(info.ObjIndex, 1);
                    if (index <= DialogObjCount)
                    {
                        bindable.UseBindInfo(info, this[(uint)index]);
                    }
                }
            }
            // Recurses into each child design data, numbered from 1 to DataCount, so the whole
            // subtree below the given node is processed and not just the node itself.
            uint count = data.DataCount;
            for (uint n = 1; n <= count; n++)
            {
                UpdBindData(data.get_DsgDataAtn(n));
            }
        }

        public void UpdBindData()
        {
            UpdBindData(DsgData);
        }

        public void LoadBoundData(GXmlDsgData data)
        {
            IBindable bindable = data.BaseCtrl as IBindable;
            if (bindable != null)
            {
                bindable.LoadBoundData();
            }
            uint count = data.DataCount;
            for (uint n = 1; n <= count; n++)
            {
                LoadBoundData(data.get_DsgDataAtn(n));
            }
        }

        public void LoadBoundData()
        {
            LoadBoundData(DsgData);
        }

        public void SaveBoundData(GXmlDsgData data)
        {
            IBindable bindable = data.BaseCtrl as IBindable;
            if (bindable != null)
            {
                GXmlBindInfo info = bindable.BindInfo;
                if (info != null)
                {
                    // Saving applies the same index check as binding, so a control is saved only
                    // when its bind index names an existing dialog object.
                    int index = Math.Max(info.ObjIndex, 1);
                    if (index <= DialogObjCount)
                    {
                        bindable.SaveBoundData();
                    }
                }
            }
            uint count = data.DataCount;
            for (uint n = 1; n <= count; n++)
            {
                SaveBoundData(data.get_DsgDataAtn(n));
            }
        }

        public void SaveBoundData()
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDlg(ExecSaveBoundData));
            }
            else
            {
                ExecSaveBoundData();
            }
        }

        public void ExecSaveBoundData()
        {
            SaveBoundData(DsgData);
        }

        /// <summary>
        /// The page refuses drops: it never reports itself as a destination, and it rejects every
        /// source and every drop.
        /// </summary>
        public override bool IsDragDropDestination
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return false; }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DoOnDragDrop(DragEventArgs ea)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ValidDragDropSource(DragEventArgs ea, IDragDropSource dds)
        {
            return false;
        }

        protected void ExecUseDialogInfo(string xmlstr)
        {
            GXmlElement info = GXmlElement.TopKwdFromString(xmlstr, "DialogInfo");
            if (info != null)
            {
                DsgData.MakeBindInfo(info);
                UpdBindData();
            }
        }

        protected override void OnMouseDown(MouseEventArgs ea)
        {
            FocusInOnPage();
            base.OnMouseDown(ea);
        }
    }
}
