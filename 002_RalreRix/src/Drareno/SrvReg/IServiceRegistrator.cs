using System.Collections;

namespace Drareno.SrvReg
{
    /// <summary>
    /// Interface for registrators which register to scene manager
    /// their service builders
    /// </summary>
    public interface IServiceRegistrator
    {
        /// <summary>
        /// Adds this registrator's service builders to the given list.
        /// </summary>
        void RegisterServiceBuilders(IList list);
    }//IServiceRegistrator
}
