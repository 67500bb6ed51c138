// Stand-in for the engine's path helper (TalretecOfficeModule): expands the ${...} folder tokens of the office paths.
using System;
using System.Globalization;
using System.IO;

namespace TalretecOfficeModule
{
    /// <summary>
    /// Turns a path written with the office folder tokens into an absolute path of this machine:
    /// ${App} and ${Common} the program folder, ${HShow} its presentation folder, ${Temp} the
    /// temporary folder, ${UserData} the user's local data, ${UserSharedData} the user's roaming
    /// data, ${SharedData} the machine-wide data, and ${Culture} the user interface culture name.
    /// </summary>
    public static class PathUtil
    {
        private const string ProductFolder = "Talretec";

        public static string PathToAbsolute(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            string appDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string result = path
                .Replace("${App}", appDir)
                .Replace("${Common}", appDir)
                .Replace("${HShow}", Path.Combine(appDir, "HShow"))
                .Replace("${Temp}", Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
                .Replace("${UserData}", Folder(Environment.SpecialFolder.LocalApplicationData))
                .Replace("${UserSharedData}", Folder(Environment.SpecialFolder.ApplicationData))
                .Replace("${SharedData}", Folder(Environment.SpecialFolder.CommonApplicationData))
                .Replace("${Culture}", CultureInfo.CurrentUICulture.Name);
            return result;
        }

        private static string Folder(Environment.SpecialFolder folder)
        {
            return Path.Combine(Environment.GetFolderPath(folder), ProductFolder);
        }
    }
}
