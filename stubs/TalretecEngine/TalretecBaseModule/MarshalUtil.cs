// Stand-in for the engine's string marshalling (TalretecBaseModule): engine strings travel as handles into a table of .NET strings.
using System.Collections.Generic;

namespace TalretecBaseModule
{
    /// <summary>
    /// The engine stand-ins hand strings out as int handles; 0 stands for no string.
    /// </summary>
    public static class MarshalUtil
    {
        private static readonly List<string> Strings = new List<string>();
        private static readonly Dictionary<string, int> Handles = new Dictionary<string, int>();

        /// <summary>
        /// The handle of <paramref name="value"/>: 0 for null, the same handle for equal strings.
        /// </summary>
        public static int ToNativeString(string value)
        {
            if (value == null)
            {
                return 0;
            }
            lock (Strings)
            {
                int handle;
                if (!Handles.TryGetValue(value, out handle))
                {
                    Strings.Add(value);
                    handle = Strings.Count;
                    Handles.Add(value, handle);
                }
                return handle;
            }
        }

        /// <summary>
        /// The string behind <paramref name="nativeString"/>; null for 0 or a handle never given out.
        /// </summary>
        public static string ToNetString(int nativeString)
        {
            lock (Strings)
            {
                return nativeString > 0 && nativeString <= Strings.Count ? Strings[nativeString - 1] : null;
            }
        }
    }
}
