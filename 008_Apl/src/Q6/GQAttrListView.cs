/*
 * List view showing the attributes of one active GQDscData. The constructor restores view state
 * from an optional XML element. ShowJustLoaded pushes the active object's dirty and read-only
 * flags to the display, and ExecUpdateView only refreshes the control. Every menu action is
 * reported with code 0 and as not handled.
 */
using GSys;
using System.Windows.Forms;

namespace Q6
{
    public class GQAttrListView : GDef.GBaseListView
    {
        /// <summary>
        /// Null until ActiveObj is set; ActiveObjOk tests exactly this field.
        /// </summary>
        protected GQDscData _QDscData;
        protected System.Type _TypeOfItem;

        public GQAttrListView(GSys.GXmlElement xml)
        {
             // A null element leaves the view in its default state.
             if ( xml != null)
            {
                this.ExecStateFromXmlDoc( xml);
            }
        }

        public GQDscData ActiveObj
        {
            get
            {
                 return  _QDscData as GQDscData;
            }
            set
            {
                _QDscData = value;
            }
        }

        public bool ActiveObjOk
        {
            get
            {
                return ( _QDscData != null );
            }
        }

        public override GSys.ActionCode this[ GSys.MenuActionId i]
        {
            get
            {
                // Returns 0 for every menu action id.
                return 0;
            }
        }

        public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {
            {
                 // Always reports the action as not handled.
                 bool ok = false;

                return ok;
            }
        }

        protected void ShowJustLoaded()
        {
            // Without an active object nothing is shown. Otherwise one of ShowDirty or ShowClean
            // and one of ShowReadOnly or ShowReadWrite runs before the header update.
            if( ActiveObjOk)
            {
                if( ActiveObj.IsDirty)
                {
                    ShowDirty();
                }
                else
                {
                    ShowClean();
                }
                if( ActiveObj.IsReadOnly)
                {
                    ShowReadOnly();
                }
                else
                {
                    ShowReadWrite();
                }
                UpdContainerHeader();
            }
        }

        // Only at the end InitInst and public methods
        protected override void ExecUpdateView()
        {
            Refresh();
        }

        private void InitInst()
        {
        }
    }
}
