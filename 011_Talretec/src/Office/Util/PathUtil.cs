using System;
using System.IO;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The path helpers the office programs and the model call. A program file that also imports
    /// Talretec.Util or TalretecOfficeModule (each has a PathUtil of its own) names this one with
    /// <c>using PathUtil = Talretec.Office.Util.PathUtil;</c>; so that this alias serves every
    /// such file, the class also hands on the members the programs take from the other two: the
    /// path kinds and Remove (Talretec.Util.PathUtil) and the ${...} folder expansion
    /// (TalretecOfficeModule.PathUtil).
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

        /// <summary>
        /// An http(s) or ftp address rather than a file path.
        /// </summary>
        public static bool IsWebPath(string path)
        {
            return Talretec.Util.PathUtil.IsWebPath(path);
        }

        /// <summary>
        /// A file of the virtual file system (kept in its local temp folder).
        /// </summary>
        public static bool IsVfsPath(string path)
        {
            return Talretec.Util.PathUtil.IsVfsPath(path);
        }

        /// <summary>
        /// The path with its ${App}, ${UserData}, ${Temp}, ... folders expanded.
        /// </summary>
        public static string PathToAbsolute(string path)
        {
            return TalretecOfficeModule.PathUtil.PathToAbsolute(path);
        }

        /// <summary>
        /// Deletes a file, or a folder with everything in it; nothing happens when it is not there.
        /// </summary>
        public static void Remove(string path)
        {
            Talretec.Util.PathUtil.Remove(path);
        }
    }
}
