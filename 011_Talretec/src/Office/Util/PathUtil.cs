using System;
using System.IO;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Path helpers of the office programs and the model (beside Talretec.Util.PathUtil, the
    /// frame's file system helpers).
    /// </summary>
    public static partial class PathUtil
    {
        /// <summary>
        /// The extension with its dot (".png"); empty when the path has none.
        /// </summary>
        public static string GetExt(string path)
        {
            return Path.GetExtension(path);
        }

        /// <summary>
        /// A path in the user's temp folder whose name is a new GUID with the given extension
        /// ("png" or ".png"); the file is not created.
        /// </summary>
        public static string GetTempGuidFileName(string ext)
        {
            string name = Guid.NewGuid().ToString("N");
            if (!string.IsNullOrEmpty(ext))
            {
                name += ext.StartsWith(".") ? ext : "." + ext;
            }

            return Path.Combine(Path.GetTempPath(), name);
        }
    }
}
