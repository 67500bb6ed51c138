using System.Diagnostics;

namespace Hsl
{
    /// <summary>
    /// Trace lines of the translation panel, written to the debug output in debug builds only.
    /// </summary>
    internal static class Tracer
    {
        [Conditional("DEBUG")]
        public static void WriteLine(string message)
        {
            Debug.WriteLine(message, "Hsl");
        }
    }
}
