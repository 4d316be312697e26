using GSys;
using System;

namespace Apl
{
    public class GQFeatureTreePage : GSysTabPage
    {
        protected Type _TypeOfItems;
        protected GXmlDocument _ToolCollectionDoc;
        /// <summary>
        /// With a null top, no state is loaded and the page stays uninitialised.
        /// </summary>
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


        public override AcCd this[MAId macid]
        {
            get
            {
                AcCd acd;

                switch (macid)
                {
                    // Both dimension-tolerance actions are always enabled here. Every other action
                    // falls back to the base page's answer.
                    case MAId.DEALLDIMTOL:
                    case MAId.DEALLDIMTOLMENU:
                        acd = AcCd.ok;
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
