// Stand-in for the engine's clip-art keyword index (TalretecOfficeModule).
using System.IO;

namespace TalretecOfficeModule
{
    public static class ClipartUtilProxy
    {
        /// <summary>
        /// Prepares keyword search over the clip-art library of the given kind. The search needs
        /// the library's category file; it succeeds when that file is installed.
        /// </summary>
        public static bool InitKeySearch(int kind)
        {
            return File.Exists(PathUtil.PathToAbsolute(@"${SharedData}\Clipart\category.ini".Replace('\\', Path.DirectorySeparatorChar)));
        }
    }
}
