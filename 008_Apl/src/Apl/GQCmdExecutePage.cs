/*
 * A command-buttons page that passes menu actions and action-state queries on to its base LSE page
 * when that page is usable, and otherwise declines them.
 */
using System.Windows.Forms;
using GSys;
using GDef;

namespace Apl
{
    /// <summary>
    /// GQCmdExecutePage - Derived from GQCmdButtonsPage
    /// </summary>
    public partial class GQCmdExecutePage : GQCmdButtonsPage, IMenuItemActionTarget
    {
        #region PRIVATE METHODS
        private void InitInst(GXmlElement xml)
        {
        }
        #endregion PRIVATE METHODS

        #region CONSTRUCTORS/DESTRUCTOR
        public GQCmdExecutePage(GXmlElement xml)
            : base(xml)
        {
        }
        #endregion CONSTRUCTORS/DESTRUCTOR

        #region METHOD OVERRIDES (used)
        public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
        {
            // Without a usable base page, or when that page declines the action, the action is
            // reported as unhandled.
            if (BaseLSEPageOk)
            {
                if (BaseLSEPage.HandleMenuItemAction(mi, ai))
                    return true;
            }
            return false;
        }

        public override ActionCode this[ActionId macid]
        {
            get
            {
                // Disabled is the default: a disabled page, or one without a usable base page,
                // reports AcCodeDsb whatever action id is asked.
                ActionCode acCd = ActionCode.AcCodeDsb;
                if (Enabled)
                {
                    if (BaseLSEPageOk)
                        acCd = BaseLSEPage[macid];
                }
                return acCd;
            }
        }
        #endregion METHOD OVERRIDES (used)
    }
}
