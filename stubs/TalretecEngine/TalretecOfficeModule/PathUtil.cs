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
    /// data, ${SharedData} the suite's shared data, the Shared folder beside the program folder (where
    /// the framework's PathManager.SharedDataDir has it), and ${Culture} the culture the program runs
    /// in (the user interface culture until a program's engine is made).
    /// </summary>
    public static class PathUtil
    {
        private const string ProductFolder = "Talretec";

        /// <summary>
        /// The culture the program runs in, as the engine asks the program's framework for it.
        /// </summary>
        public static Func<string> ProgramCulture { get; set; }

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
                .Replace("${SharedData}", Path.GetFullPath(Path.Combine(appDir, "..", "Shared")))
                .Replace("${Culture}", ProgramCulture != null ? ProgramCulture() : CultureInfo.CurrentUICulture.Name);
            return result;
        }

        private static string Folder(Environment.SpecialFolder folder)
        {
            return Path.Combine(Environment.GetFolderPath(folder), ProductFolder);
        }
    }
}
