/*
 * Loads a fixed set of eleven cursors from resources once, in the static constructor, and hands
 * them out through read-only static properties. No cursor is created after type initialization, so
 * every caller shares the same instances.
 */
namespace RalreRix.Cursors
{
    public class SCursors
    {

        /// <summary>
        /// These fields are set only in the static constructor and never replaced afterwards.
        /// </summary>
        private static System.Windows.Forms.Cursor _Default;
        private static System.Windows.Forms.Cursor _New;
        private static System.Windows.Forms.Cursor _Move;
        private static System.Windows.Forms.Cursor _MovePoint;
        private static System.Windows.Forms.Cursor _DefaultSelectable;
        private static System.Windows.Forms.Cursor _DefaultSelected;
        private static System.Windows.Forms.Cursor _SizeNW;
        private static System.Windows.Forms.Cursor _SizeNE;
        private static System.Windows.Forms.Cursor _SizeSE;
        private static System.Windows.Forms.Cursor _SizeSW;
        private static System.Windows.Forms.Cursor _Text;

        /// <summary>
        /// The private constructor blocks instances, because only the static members are used.
        /// </summary>
        private SCursors()
        {
        }

        /// <summary>
        /// The runtime runs this once, before the first access to any property. If a load throws,
        /// the type fails to initialize, and every later access throws TypeInitializationException.
        /// </summary>
        static SCursors()
        {
            _Default = CyveRio.Common.ResourceHelper.LoadCursor("Default.cur");
            _New = CyveRio.Common.ResourceHelper.LoadCursor("New.cur");
            _Move = CyveRio.Common.ResourceHelper.LoadCursor("Move.cur");
            _MovePoint = CyveRio.Common.ResourceHelper.LoadCursor("MovePoint.cur");
            _DefaultSelectable = CyveRio.Common.ResourceHelper.LoadCursor("DefaultSelectable.cur");
            _DefaultSelected = CyveRio.Common.ResourceHelper.LoadCursor("DefaultSelected.cur");
            _SizeNW = CyveRio.Common.ResourceHelper.LoadCursor("SizeNW.cur");
            _SizeNE = CyveRio.Common.ResourceHelper.LoadCursor("SizeNE.cur");
            _SizeSE = CyveRio.Common.ResourceHelper.LoadCursor("SizeSE.cur");
            _SizeSW = CyveRio.Common.ResourceHelper.LoadCursor("SizeSW.cur");
            _Text = CyveRio.Common.ResourceHelper.LoadCursor("Text.cur");
        }

        /// <summary>
        /// Every getter returns the shared instance rather than a copy, so callers must not dispose
        /// it, or later users would get a disposed cursor.
        /// </summary>
        public static System.Windows.Forms.Cursor Default
        {
            get
            {
                return _Default;
            }
        }

        public static System.Windows.Forms.Cursor New
        {
            get
            {
                return _New;
            }
        }

        public static System.Windows.Forms.Cursor Move
        {
            get
            {
                return _Move;
            }
        }

        public static System.Windows.Forms.Cursor MovePoint
        {
            get
            {
                return _MovePoint;
            }
        }

        /// <summary>
        /// Like the other getters, this one does no loading of its own. It only returns the field
        /// set at type initialization.
        /// </summary>
        public static System.Windows.Forms.Cursor DefaultSelectable
        {
            get
            {
                return _DefaultSelectable;
            }
        }

        public static System.Windows.Forms.Cursor DefaultSelected
        {
            get
            {
                return _DefaultSelected;
            }
        }

        /// <summary>
        /// The four Size cursors are loaded from separate files and kept as separate instances.
        /// </summary>
        public static System.Windows.Forms.Cursor SizeNW
        {
            get
            {
                return _SizeNW;
            }
        }

        public static System.Windows.Forms.Cursor SizeNE
        {
            get
            {
                return _SizeNE;
            }
        }

        public static System.Windows.Forms.Cursor SizeSE
        {
            get
            {
                return _SizeSE;
            }
        }

        public static System.Windows.Forms.Cursor SizeSW
        {
            get
            {
                return _SizeSW;
            }
        }

        /// <summary>
        /// Inside this class, Text refers to this static property and not to any inherited member.
        /// </summary>
        public static System.Windows.Forms.Cursor Text
        {
            get
            {
                return _Text;
            }
        }
    }
}
