// Stand-in for the engine's 3D renderer (TalretecOfficeModule): the renderer is not rebuilt, so it is never started.
namespace TalretecOfficeModule
{
    public static class Render3DUtil
    {
        public static bool IsStarted()
        {
            return false;
        }

        public static bool IsUnsupported()
        {
            return true;
        }
    }
}
