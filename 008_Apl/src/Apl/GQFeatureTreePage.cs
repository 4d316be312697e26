/*
 * A tab page whose constructor restores its state from an XML element and which always reports two
 * extra actions as enabled. A null element skips all initialisation; if restoring throws, the page
 * is disposed and the exception rethrown.
 */
using GSys;
using System;

namespace Apl
{
    public class GQFeatureTreePage : GSysTabPage
    {
        protected Type _TypeOfItems;
        protected GXmlDocument _ToolCollectionDoc;
        public GQFeatureTreePage(GXmlElement top)
        {
            if (top != null)
            {
                try
                {
                    this.ExecStateFromXmlDoc(top);
                    this.InitInst(top);
                }

                catch
                {
                    base.Dispose(true);
                    throw;
                }
            }
        }


        public Type TypeOfItems
        {
            get
            {
                return this._TypeOfItems;
            }
        }


        public override ActionCode this[ActionId macid]
        {
            get
            {
                ActionCode acd;

                // AcIdExtra3 and AcIdExtra4 are always enabled here; every other id gets the base
                // page's answer.
                switch (macid)
                {
                    case ActionId.AcIdExtra3:
                    case ActionId.AcIdExtra4:
                        acd = ActionCode.AcCodeEnb;
                        break;
                    default:
                        acd = base[macid];
                        break;
                }

                return acd;
            }
        }

        private void InitInst(GXmlElement top)
        {
        }
    }
}
