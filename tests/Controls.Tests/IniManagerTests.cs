/*
 * Exercises the XML settings manager against real files, with values addressed by app, group,
 * element and attribute. Values are written, read back by a second manager on the same path,
 * listed, found, removed and kept in order. A cached manager holds changes until Save. A broken
 * file is replaced by an empty one and reported through the static HasBeenReset, and a manager
 * built from a resource refuses to save. Every test gets its own file name under a temporary
 * folder that is deleted on dispose.
 */
using System;
using System.IO;
using Talretec.Controls.Manager;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// The XML settings file (app / group / element / attribute).
    /// </summary>
    public class IniManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a folder of its own.
        /// </summary>
        private readonly string dir;

        public IniManagerTests()
        {
            this.dir = Path.Combine(Path.GetTempPath(), "controls-tests-" + Path.GetRandomFileName());
            Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            // The recursive delete removes every settings file the test wrote.
            Directory.Delete(this.dir, true);
        }

        private string NewPath()
        {
            // A random name on each call keeps two managers in one test from sharing a file unless
            // they are given the same path.
            return Path.Combine(this.dir, Path.GetRandomFileName() + ".xml");
        }

        [Fact]
        public void A_set_value_is_written_and_read_back_by_another_manager()
        {
            string path = NewPath();
            // Without caching, the value is on disk by the time this manager is disposed, because
            // a second manager on the same path reads "120".
            using (IniManager ini = new IniManager(path))
                ini.SetValue("Hword", "View", "Zoom", "value", "120");

            using (IniManager other = new IniManager(path))
                Assert.Equal("120", other.GetValue("Hword", "View", "Zoom", "value"));
        }

        [Fact]
        public void A_missing_value_is_null()
        {
            using (IniManager ini = new IniManager(NewPath()))
            {
                Assert.Null(ini.GetValue("Hword", "View", "Zoom", "value"));
                // A missing element counts as zero rather than failing.
                Assert.Equal(0, ini.GetElementCount("Hword", "View", "Zoom"));
            }
        }

        [Fact]
        public void A_cached_manager_writes_only_on_save()
        {
            string path = NewPath();
            // The true argument turns caching on.
            using (IniManager ini = new IniManager(path, true))
            {
                ini.SetValue("Hword", "View", "Zoom", "value", "80");
                // The file does not exist yet, so the cached change is still only in memory.
                Assert.False(File.Exists(path));

                Assert.True(ini.Save("Hword"));
            }

            using (IniManager other = new IniManager(path))
                Assert.Equal("80", other.GetValue("Hword", "View", "Zoom", "value"));
        }

        [Fact]
        public void List_elements_are_added_found_and_removed_by_attribute()
        {
            using (IniManager ini = new IniManager(NewPath()))
            {
                // Each call appends a new element; names and values pair by position, giving Id=1
                // with path=a.hwp, then Id=2 with path=b.hwp.
                ini.AddData("Hword", "Recent", "File", new[] { "Id", "path" }, new[] { "1", "a.hwp" });
                ini.AddData("Hword", "Recent", "File", new[] { "Id", "path" }, new[] { "2", "b.hwp" });

                Assert.Equal(2, ini.GetElementCount("Hword", "Recent", "File"));
                // The index is zero-based: index 1 is the second element, whose path is "b.hwp".
                Assert.Equal("b.hwp", ini.GetValue("Hword", "Recent", "File", 1, "path"));
                // The lookup by "1" finds the first element; after the removal below, the same
                // lookup gives null.
                Assert.Contains("a.hwp", ini.GetElement("Hword", "Recent", "File", "1"));

                // The element is chosen by an attribute name and value, here Id equal to "1".
                ini.RemoveElement("Hword", "Recent", "File", "Id", "1");

                Assert.Equal(1, ini.GetElementCount("Hword", "Recent", "File"));
                Assert.Null(ini.GetElement("Hword", "Recent", "File", "1"));
                // Index 5 is past the one remaining element, so the result is null.
                Assert.Null(ini.GetValue("Hword", "Recent", "File", 5, "path"));
            }
        }

        [Fact]
        public void Strings_keep_their_order()
        {
            using (IniManager ini = new IniManager(NewPath()))
            {
                ini.AddString("Hword", "Search", "first");
                ini.AddString("Hword", "Search", "second");

                Assert.Equal(new[] { "first", "second" }, ini.GetStrings("Hword", "Search"));
            }
        }

        [Fact]
        public void A_broken_file_starts_again_empty_and_says_so()
        {
            string path = NewPath();
            // The tags are never closed, so the file cannot be parsed.
            File.WriteAllText(path, "<TalretecIni><Hword>");
            // HasBeenReset is static, so it is cleared before the test and again in finally to
            // keep its value from leaking into other tests.
            IniManager.HasBeenReset = null;
            try
            {
                using (IniManager ini = new IniManager(path))
                {
                    Assert.Null(ini.GetValue("Hword", "View", "Zoom", "value"));
                    Assert.True(IniManager.HasBeenReset);

                    // After the reset the manager still writes, and a fresh manager reads "100",
                    // so the file was replaced with readable XML.
                    ini.SetValue("Hword", "View", "Zoom", "value", "100");
                }

                using (IniManager other = new IniManager(path))
                    Assert.Equal("100", other.GetValue("Hword", "View", "Zoom", "value"));
            }
            finally
            {
                IniManager.HasBeenReset = null;
            }
        }

        [Fact]
        public void Settings_read_from_a_resource_are_never_saved()
        {
            // Built from the resource name "Common.ini.xml"; the value can be set in memory, but
            // Save returns false.
            using (IniManager ini = new IniManager(null, NewPath(), "Common.ini.xml", false))
            {
                ini.SetValue("Hword", "View", "Zoom", "value", "100");
                Assert.False(ini.Save("Hword"));
            }
        }
    }
}
