/*
 * Drives the program's documents manager against a live engine. StartEngine builds the program
 * object without running its constructor, registers it as the singleton and attaches a new engine
 * proxy. WriteWorkbook writes a minimal spreadsheet package to disk. Each case opens frames on
 * that engine and then asks a new HclDocumentsManager for its book and sheet lists. The manager is
 * built with no arguments after the frames exist, so it can only learn the books through the
 * engine proxy; StartEngine must therefore run first in every case.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using HclAppModule;
using Xunit;

namespace Hcl.Tests
{
    /// <summary>
    /// The documents manager the program hands the engine wrapper (HclDlgApp.DocumentsManager):
    /// the workbooks open in the program's engine and their sheets. HclApp's constructor builds the
    /// WPF frame engine, which Mono cannot load, so the program object is made without it and
    /// given the engine as CreateAppEngine gives it; the workbooks are opened as HclFrame opens them.
    /// </summary>
    public class DocumentsManagerTests
    {
        /// <summary>
        /// Site handed to CreateInstance; the empty body is enough to satisfy the interface, and
        /// the other six arguments are passed as null.
        /// </summary>
        private sealed class Framework : TalretecOfficeModule.IOfficeFrameworkSiteCli
        {
        }

        private static HclAppProxy StartEngine()
        {
            HclApp app = (HclApp)FormatterServices.GetUninitializedObject(typeof(HclApp));
            // Storing the bare object in the private static s_Instance makes the program's
            // singleton lookups return it.
            typeof(HclApp).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, app);

            var proxy = new HclAppProxy();
            proxy.CreateInstance(new Framework(), null, null, null, null, null, null);
            // The AppProxy setter is non-public, so GetSetMethod(true) is needed to reach it;
            // without this step the program object holds no engine to hand on.
            typeof(HclApp).GetProperty("AppProxy").GetSetMethod(true).Invoke(app, new object[] { proxy });
            return proxy;
        }

        private static string WriteWorkbook(params string[] sheetNames)
        {
            string path = Path.Combine(Path.GetTempPath(), "hcl-" + Path.GetRandomFileName() + ".xlsx");
            var xml = new StringBuilder("<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheets>");
            foreach (string name in sheetNames)
                xml.Append("<sheet name=\"" + name + "\"/>");
            xml.Append("</sheets></workbook>");

            // The writer is disposed before the archive, so the entry's text is flushed before the
            // zip writes its directory; the file is complete by the time the path is returned.
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("xl/workbook.xml").Open()))
                writer.Write(xml.ToString());
            return path;
        }

        [Fact]
        public void ListsTheOpenWorkbooksAndTheirSheets()
        {
            HclAppProxy engine = StartEngine();
            string path = WriteWorkbook("Sales", "Costs");
            try
            {
                // A return of 0 means success. The new document is listed first as Book1, and the
                // opened file is listed second under its file name.
                Assert.Equal(0, engine.CreateNewFrame().NewDocument());
                Assert.Equal(0, engine.CreateNewFrame().OpenDocument(path, false));

                var manager = new HclDocumentsManager();
                var books = new List<KeyValuePair<string, uint>>();
                var sheets = new List<string>();

                // Books are indexed from 0 in opening order, so index 1 is the written workbook.
                // The sheet lookup matches 'costs' to 'Costs' and returns 1, its place in the
                // list.
                Assert.Equal(2, manager.GetBookList(books));
                Assert.Equal(new[] { "Book1", Path.GetFileName(path) }, books.ConvertAll(b => b.Key));
                Assert.Equal(2, manager.GetSheetList(1, sheets));
                Assert.Equal(new[] { "Sales", "Costs" }, sheets);
                Assert.Equal(1, manager.GetSheetIndex(1, "costs"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void UnknownBooksSheetsAndClosedOrMissingFilesAreNotFound()
        {
            HclAppProxy engine = StartEngine();
            HclFrameProxy closed = engine.CreateNewFrame();
            closed.NewDocument();
            closed.Destroy();
            HclFrameProxy missing = engine.CreateNewFrame();
            // Opening a path that does not exist returns nonzero and adds no book. The destroyed
            // frame's document is gone as well, so only the new document made afterwards is
            // counted.
            Assert.NotEqual(0, missing.OpenDocument(Path.Combine(Path.GetTempPath(), "hcl-no-such-book.xlsx"), false));
            missing.NewDocument();

            var manager = new HclDocumentsManager();
            var books = new List<KeyValuePair<string, uint>>();
            var sheets = new List<string>();

            // With a single book, indexes 1 and -1 are both out of range; they give -1 and leave
            // the list untouched. Book 0 has no sheet named Sales, and a null name also gives -1
            // rather than throwing.
            Assert.Equal(1, manager.GetBookList(books));
            Assert.Equal(-1, manager.GetSheetList(1, sheets));
            Assert.Equal(-1, manager.GetSheetList(-1, sheets));
            Assert.Empty(sheets);
            Assert.Equal(-1, manager.GetSheetIndex(0, "Sales"));
            Assert.Equal(-1, manager.GetSheetIndex(0, null));
        }
    }
}
