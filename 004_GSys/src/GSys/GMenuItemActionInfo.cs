/*
 * Carries one menu action request: where it came from, which action and parameter it names, and
 * whether a handler has dealt with it.
 */
using System.Windows.Forms;

namespace GSys
{
    public class GMenuItemActionInfo
    {
        public MenuItemActionBy ActionSource;
        private ActionId _ActionId;
        private int _ActionParam;
        private bool _Handled;

        /// <summary>
        /// Both constructors start with AcIdBad, parameter 0 and not handled; this one records the
        /// given source, while the other uses ByUnknown.
        /// </summary>
        public GMenuItemActionInfo(MenuItemActionBy ma)
        {
            ActionSource = ma;
            _ActionId = ActionId.AcIdBad;
            _ActionParam = 0;
            _Handled = false;
        }

        public GMenuItemActionInfo()
        {
            ActionSource = MenuItemActionBy.ByUnknown;
            _ActionId = ActionId.AcIdBad;
            _ActionParam = 0;
            _Handled = false;
        }

        public ActionId ActionId
        {
            get
            {
                return _ActionId;
            }
            set
            {
                _ActionId = value;
            }
        }

        public int ActionParam
        {
            get
            {
                return _ActionParam;
            }
            set
            {
                _ActionParam = value;
            }
        }

        /// <summary>
        /// A handler sets this to mark the request as dealt with.
        /// </summary>
        public bool Handled
        {
            get
            {
                return _Handled;
            }
            set
            {
                _Handled = value;
            }
        }
    }
}
