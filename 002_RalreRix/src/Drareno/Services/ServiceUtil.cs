/*
 * Gives static, lazily cached access to four services looked up in ServiceRegistry by interface
 * type. Each getter asks the registry only while its field is still null, then returns the stored
 * instance on later calls.
 */
using Drareno.SrvReg;
using Drareno.Services;

namespace Drareno.Services {
    /// <summary>
    /// Utilities for service access and startup
    /// </summary>
    public class ServiceUtil {

        #region Attrbutes
        #region Attributes
        static IMiniIOService _miniIO = null;
        static IMP3PlayerService _mp3Player = null;
        static IAlignableService _alignable = null;
        static IOfficeService _office = null;
        #endregion
        #endregion

        #region Static-Services-Access
        public static IMiniIOService GetIOService() {
            // If the registry has no matching service, or returns an object not implementing the
            // interface, the as cast leaves null, so the lookup repeats on the next call.
            if (_miniIO == null) {
                _miniIO = ServiceRegistry.GetService(typeof(IMiniIOService)) as IMiniIOService;
            }
            return _miniIO;
        }

        public static IMP3PlayerService GetMP3Service() {
            if (_mp3Player == null) {
                _mp3Player = ServiceRegistry.GetService(typeof(IMP3PlayerService)) as IMP3PlayerService;
            }
            return _mp3Player;
        }

        public static IAlignableService GetAlignableService() {
            if (_alignable == null) {
                _alignable = ServiceRegistry.GetService(typeof(IAlignableService)) as IAlignableService;
            }
            return _alignable;
        }

        public static IOfficeService GetOfficeService() {
            if (_office == null) {
                _office = ServiceRegistry.GetService(typeof(IOfficeService)) as IOfficeService;
            }
            return _office;
        }

        #endregion
    }
}
