using Drareno.Services;

namespace Apl
{
    public class GDMEService:IDMEService
    {
        public GDMEService()
        {
        }

        /// <summary>
        /// Acts only when the engine's _Redo flag is set.
        /// </summary>
        public virtual unsafe void ClearAllErrors()
        {
            KQDMEXeEng* cm = Apl.Module1.DME();
            if (cm->_Redo)
                Apl.Module1.bhhd(cm);
        }
    }


}
