/*
 * Creates and holds the application's shared singletons: the system static object, the UI
 * collection, the database manager and the main GQIp.
 */
using GSys;
using DrareNoPlotControls;
using GDef;
using GMath;
using System.Windows.Forms;

namespace Q6
{
    class GQ6Static
    {
        private static GQSysStatic _QSysStatic = null;
        public static GQIp _MainIp = null;
        public static GQDMEIdle _DMEIdle = null;
        public static GUIs _UIs;

        public static GQSysStatic Static { get { return _QSysStatic; } }
        public static GQIp MainIp { get { return _MainIp; } }
        public static GQDMEIdle DMEIdle { get { return _DMEIdle; } }
        public static GUIs UIs { get { return _UIs; } }

        public static void InitInst()
        {
            _QSysStatic = new GQSysStatic();

            // Published to GSysDllStatic before Static.InitInst runs, and UIs and DBsMgr are
            // assigned only after it, so InitInst sees the shared object but not those two
            // members.
            GSysDllStatic.Static = Static;

            Static.InitInst();

            _UIs = new GUIs();
            Static.UIs = _UIs;

            Static.DBsMgr = new GDBsMgr();

            _MainIp = new GQIp();
        }
    }
}
