using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using HclAppModule;
using Xunit;

namespace Hcl.Tests
{
    /// <summary>
    /// The file manager's open path (HclFileManager.OpenDocument, which OpenDocumentByShell runs
    /// for each file of the command line, warning with IDS_FileReadError when it fails) into the
    /// engine stand-in. HclApp and HclFrame build WPF windows, which Mono cannot load, so both are
    /// made without them and given the engine and its frame as their constructors give them; a
    /// file that opens is checked as far as the frame's open, before the window would show.
    /// </summary>
    public class FileManagerTests
    {
        private sealed class Framework : TalretecOfficeModule.IOfficeFrameworkSiteCli
        {
        }

        private static HclFrame NewFrame()
        {
            HclApp app = (HclApp)FormatterServices.GetUninitializedObject(typeof(HclApp));
            typeof(HclApp).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, app);
            typeof(HclApp).GetField("hclFrames", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, new List<HclFrame>());
            var engine = new HclAppProxy();
            engine.CreateInstance(new Framework(), null, null, null, null, null, null);
            typeof(HclApp).GetProperty("AppProxy").GetSetMethod(true).Invoke(app, new object[] { engine });

            HclFrame frame = (HclFrame)FormatterServices.GetUninitializedObject(typeof(HclFrame));
            typeof(HclFrame).GetProperty("FrameProxy").GetSetMethod(true).Invoke(frame, new object[] { engine.CreateNewFrame() });
            return frame;
        }

        private static bool Open(string path) => HclFileManager.Instance.OpenDocument(NewFrame(), path, false);

        // What HclFileManager.OpenDocument asks of the frame before it shows the window (which
        // is not there to show).
        private static bool Opens(string path) => NewFrame().OpenDocument(path, false) == HclFrameProxy.Succeeded;

        [Fact]
        public void A_workbook_that_is_no_package_or_may_not_be_read_fails_to_open_so_the_program_warns()
        {
            string text = Path.Combine(Path.GetTempPath(), "hcl-" + Path.GetRandomFileName());
            string book = Path.Combine(Path.GetTempPath(), "hcl-" + Path.GetRandomFileName() + ".xlsx");
            try
            {
                File.WriteAllText(text + ".xlsx", "a text file renamed");
                File.WriteAllText(text + ".csv", "a text file renamed");
                using (var zip = new ZipArchive(File.Create(book), ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("xl/workbook.xml").Open()))
                    writer.Write("<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheets><sheet name=\"Sales\"/></sheets></workbook>");

                Assert.False(Open(text + ".xlsx"));
                Assert.True(Opens(text + ".csv"));
                // Held by another program that shares it with no one: the read is refused (as
                // root too, where file permissions refuse nothing).
                using (new FileStream(book, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    Assert.False(Open(book));
                Assert.True(Opens(book));
            }
            finally
            {
                File.Delete(text + ".xlsx");
                File.Delete(text + ".csv");
                File.Delete(book);
            }
        }
    }
}
