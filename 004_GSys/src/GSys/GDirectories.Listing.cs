using System.IO;

namespace GSys {
    public partial class GDirectories {
        /// <summary>
        /// Files of this folder (full paths, sorted); null when it cannot be read.
        /// </summary>
        string[] GetAllFiles() {
            try {
                string[] fs = Directory.GetFiles(FullPath);
                System.Array.Sort(fs);
                return fs;
            } catch (IOException) {
                return null;
            } catch (System.UnauthorizedAccessException) {
                return null;
            }
        }
        /// <summary>
        /// Subfolders of this folder (full paths, sorted); null when it cannot be read.
        /// </summary>
        string[] GetAllDirs() {
            try {
                string[] ds = Directory.GetDirectories(FullPath);
                System.Array.Sort(ds);
                return ds;
            } catch (IOException) {
                return null;
            } catch (System.UnauthorizedAccessException) {
                return null;
            }
        }
    }
}
