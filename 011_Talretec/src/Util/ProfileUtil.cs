/*
 * Static front for Profiler: only AddTicksToMainWatch reaches Profiler.Instance, and the other
 * methods have empty bodies that return at once.
 */
namespace Talretec.Util
{
    public sealed class ProfileUtil
    {
        public static void Start(string appName)
        {
        }

        public static void Exit()
        {
        }

        public static void AddTicksToMainWatch(int ticks)
        {
            Profiler.Instance.AddTicksToMainWatch(ticks);
        }

        public static void Current(string msg)
        {
        }

        public static void Begin(string msg)
        {
        }

        public static void End(string msg)
        {
        }
    }
}
