using System.IO;
using System.Runtime.Serialization;
using Talretec.Frame;

namespace Framework.Tests
{
    /// <summary>
    /// FrameEngine's constructor builds the WPF frame manager, which Mono cannot load, so the rules
    /// that never reach it get a FrameEngine whose managers are all unset.
    /// </summary>
    internal static class TestEngine
    {
        public static FrameEngine WithoutWpf()
        {
            return (FrameEngine)FormatterServices.GetUninitializedObject(typeof(FrameEngine));
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "framework-tests-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
