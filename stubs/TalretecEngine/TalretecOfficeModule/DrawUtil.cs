// Stand-in for the engine's drawing helper (TalretecOfficeModule): the security check on image import filters.
namespace TalretecOfficeModule
{
    public static class DrawUtil
    {
        /// <summary>
        /// Whether the image import filter for <paramref name="filePath"/> may run. No security
        /// policy blocks an import filter on this machine, so every file may be imported.
        /// </summary>
        public static bool IsImageFilterEnabled(string filePath)
        {
            return true;
        }
    }
}
