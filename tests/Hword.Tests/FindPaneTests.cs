using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using HwordAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// The Find pane's search (FindWS.FindKeyword, a WPF pane): it runs the engine's find action
    /// 53800 with the text and the option bits, then lists the found ranges the frame's find
    /// enumerates, or reports that nothing was found when the count is 0; a result picked moves
    /// the selection there.
    /// </summary>
    public class FindPaneTests : InTempFolder
    {
        internal static FindReplace Find(HwordFrameProxy frame, string text, uint option)
        {
            TalretecParameterSet findSet = new TalretecParameterSet(9);
            findSet.SetString(512, text);
            findSet.SetUInt(513, 8, (int)option);
            findSet.SetUInt(514, 8, 2);
            TalretecAction action = frame.CreateAction(53800);
            action.Execute(findSet);
            action.Dispose();
            FindReplace find = frame.GetFindReplace(frame.GetDocument().GetMarker());
            find.EnumFoundRange();
            find.UpdateFoundRangeIndex();
            return find;
        }

        /// <summary>
        /// An Open XML document whose paragraphs are the given texts, each split over two runs.
        /// </summary>
        private string Document(params string[] paragraphs)
        {
            string path = Path.Combine(folder, "report.docx");
            using (Package package = Package.Open(path, FileMode.Create))
            using (StreamWriter writer = new StreamWriter(package.CreatePart(new Uri("/word/document.xml", UriKind.Relative), "application/xml").GetStream()))
            {
                writer.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>"
                    + string.Concat(paragraphs.Select(p => "<w:p><w:r><w:t>" + p.Substring(0, 3) + "</w:t></w:r><w:r><w:t xml:space=\"preserve\">" + p.Substring(3) + "</w:t></w:r></w:p>"))
                    + "</w:body></w:document>");
            }
            return path;
        }

        [Fact]
        public void Find_lists_each_match_in_the_documents_text_and_reports_none_found()
        {
            HwordFrameProxy frame = Open(Document("The budget for 2024.", "Nothing here.", "Budget review: budget totals."));
            FindReplace find = Find(frame, "budget", 0);
            Assert.Equal(3, find.GetFoundRangeCount());
            Assert.Equal(new[] { "The budget for 2024.", "Budget review: budget totals.", "Budget review: budget totals." }, Enumerable.Range(0, 3).Select(find.GetFoundRangeString));

            // A result picked: the selection is that range (ActivatedActor reads it as the search text).
            find.GotoFoundRange(1);
            Assert.Equal("Budget", frame.GetDocument().GetMarker().GetSelectedText());

            Assert.Equal(0, Find(frame, "forecast", 0).GetFoundRangeCount());
        }

        [Fact]
        public void The_find_options_narrow_the_matches()
        {
            string text = Path.Combine(folder, "notes.txt");
            File.WriteAllLines(text, new[] { "Budgets and budget lines", "the BUDGET" });
            HwordFrameProxy frame = Open(text);
            // WSFindOptionDlg's bits: case 0x1, whole word 0x2, prefix 0x8, suffix 0x10.
            Assert.Equal(3, Find(frame, "budget", 0).GetFoundRangeCount());
            Assert.Equal(1, Find(frame, "budget", 0x1).GetFoundRangeCount());
            Assert.Equal(2, Find(frame, "budget", 0x2).GetFoundRangeCount());
            Assert.Equal(1, Find(frame, "lines", 0x10).GetFoundRangeCount());
            Assert.Equal(0, Find(frame, "ines", 0x8).GetFoundRangeCount());
            // Wildcards 0x4: ? one character, * any run.
            Assert.Equal(new[] { 0, 3, 1 }, new[] { Tuple.Create("b?dget", 0u), Tuple.Create("b?dget", 4u), Tuple.Create("l*s", 4u) }.Select(f => Find(frame, f.Item1, f.Item2).GetFoundRangeCount()));

            // A new document from the blank template has no text to find.
            HwordFrameProxy blank = Open(Path.Combine(Root(), "002_Hword", "Hword", "Docx", "en-US", "Normal.hwdt"), 1);
            Assert.Equal(0, Find(blank, "budget", 0).GetFoundRangeCount());
        }

        [Fact]
        public void Replace_and_replace_all_change_the_text_the_pane_finds_and_save_writes()
        {
            string text = Path.Combine(folder, "fox.txt");
            File.WriteAllLines(text, new[] { "A fox", "The fox and the Fox", "fox" });
            HwordFrameProxy frame = Open(text);
            // The Find and Replace dialog's text (0), replacement (1) and options (4, case 0x1), as
            // FindDlgActor converts them for Replace (53801) and Replace All (53802).
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetString(0, "fox");
            dlg.SetString(1, "cat");
            dlg.SetUInt(4, 8, 1);
            TalretecParameterSet engine = Converter("Hword.Actor.Edit.FindDlgActor", "FindReplaceDlg").ToEngineSet(dlg);
            Find(frame, "fox", 1).GotoFoundRange(2);
            Assert.True(frame.CreateAction(53801).Execute(engine));
            // After the last match, Replace wraps.
            Assert.True(frame.CreateAction(53801).Execute(engine));
            Assert.Equal(new[] { "A cat", "cat" }, Enumerable.Range(0, 2).Select(Find(frame, "cat", 0).GetFoundRangeString));
            Assert.True(frame.CreateAction(53802).Execute(engine));
            Assert.False(frame.CreateAction(53802).Execute(engine));
            Assert.Equal(1, Find(frame, "fox", 0).GetFoundRangeCount());
            Assert.Equal(3, Find(frame, "cat", 0).GetFoundRangeCount());

            // Save (SaveActor: the document's own file, its extension the type) writes the text.
            Assert.True(frame.GetDocument().Save(text, "TXT", 0));
            Assert.Equal(new[] { "A cat", "The cat and the Fox", "cat" }, File.ReadAllLines(text));
        }

        [Fact]
        public void Find_next_selects_the_match_after_the_current_one_and_replace_changes_that_one()
        {
            string text = Path.Combine(folder, "fox.txt");
            File.WriteAllLines(text, new[] { "A Fox", "the fox and the FOX" });
            HwordFrameProxy frame = Open(text);
            // The dialog's Find Next (53800) and Replace (53801) run with its set as FindDlgActor converts it.
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetString(0, "fox");
            dlg.SetString(1, "cat");
            IParameterSetConverter converter = Converter("Hword.Actor.Edit.FindDlgActor", "FindReplaceDlg");
            Func<string> next = () => frame.CreateAction(53800).Execute(converter.ToEngineSet(dlg)) ? frame.GetDocument().GetMarker().GetSelectedText() : null;
            // Past the last match, the first again.
            Assert.Equal(new[] { "Fox", "fox", "FOX", "Fox", "fox" }, Enumerable.Range(0, 5).Select(i => next()).ToArray());
            // A text the document doesn't hold: nothing found, the current match stays.
            dlg.SetString(0, "wolf");
            Assert.Null(next());
            dlg.SetString(0, "fox");
            Assert.True(frame.CreateAction(53801).Execute(converter.ToEngineSet(dlg)));
            Assert.Equal(new[] { "A Fox", "the cat and the FOX" }, Enumerable.Range(0, 2).Select(Find(frame, "a", 0).GetFoundRangeString));
        }
    }
}
