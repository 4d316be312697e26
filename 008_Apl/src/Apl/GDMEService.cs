/*
 * Serves the device-service interface with no device attached. Position, orientation and name
 * queries return null, and every motion, alignment and coordinate-system command throws the
 * InvalidOperationException built by NoDevice. ClearAllErrors is the only member that reaches the
 * execution engine.
 */
using Drareno.Services;

namespace Apl
{
    public class GDMEService:IDMEService
    {
        public GDMEService()
        {
        }

        /// <summary>
        /// Gets the engine pointer from Module1.DME and calls DmeClearErrors only when its _Redo
        /// flag is set; otherwise nothing happens.
        /// </summary>
        public virtual unsafe void ClearAllErrors()
        {
            KQDMEXeEng* cm = Module1.DME();
            if (cm->_Redo)
                Module1.DmeClearErrors(cm);
        }

        // There is no measuring device here: positions and names are unknown (null), and every
        // motion or tool-head request fails.

        public virtual CKPos GetXYZR() { return null; }

        public virtual CKPos GetXYZRAB() { return null; }

        public virtual CKAB GetAB() { return null; }

        public virtual string GetActiveToolName() { return null; }

        public virtual CKQName GetActiveCsyName() { return null; }

        public virtual void ChangeActiveCsy(CKQName name) { throw NoDevice(); }

        public virtual void ExecAlignTool(CKD3 cpdi, CKD3 csdi) { throw NoDevice(); }

        public virtual void ExecGoToAlign(CKP3 pos, double r, CKD3 cpdi, CKD3 csdi) { throw NoDevice(); }

        public virtual void ExecGoToAlign(CKP3 pos, double r) { throw NoDevice(); }

        public virtual void ExecGoToAlign(CKValidR8 x, CKValidR8 y, CKValidR8 z, CKValidR8 r) { throw NoDevice(); }

        public virtual CKD3[] ConvertToolABToToolAln(double a, double b) { throw NoDevice(); }

        public virtual CKAB ConvertToolAlnToToolAB(CKD3 cpdi, CKD3 csdi) { throw NoDevice(); }

        /// <summary>
        /// Builds a new exception on each call, so the throwing members share one message but never
        /// one exception object.
        /// </summary>
        private static System.InvalidOperationException NoDevice()
        {
            return new System.InvalidOperationException("No measuring device is connected.");
        }
    }


}
