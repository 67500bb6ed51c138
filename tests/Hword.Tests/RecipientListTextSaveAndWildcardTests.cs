using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using HwordAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.FindPaneTests;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// Mailings > Use an Existing List (OpenAnExistingListDlgActor, a WPF file dialog first) and
    /// the Mailings commands that read the list it attaches; Save As text (SaveAsDlgActor saves with
    /// the extension as the type) and File > New (HwordFrame.OpenNewDocument); the Find pane's
    /// wildcards (FindWS.FindKeyword). The windows are WPF: the engine steps the program's code
    /// takes are run here, with its converters.
    /// </summary>
    public class RecipientListTextSaveAndWildcardTests : InTempFolder
    {
        [Fact]
        public void An_existing_csv_list_gives_insert_merge_field_its_columns_and_the_mailings_its_records()
        {
            // The Mailings tab's Use an Existing List runs the actor, which runs no action of its own.
            HwordCommand command = Configured("OpenAnExistingListDlg");
            Assert.Equal(-1, command.ActionId);
            Assert.NotNull(typeof(HwordApp).Assembly.GetType("Hword.Actor.MailMerge.OpenAnExistingListDlgActor", true));
            Assert.Contains(FrameLayoutTests.Load(FrameLayoutTests.Paths.Value.FrameUxXmlFilePath).Descendants().Where(e => (string)e.Attribute("id") == "IDC_MailingsToolBox").Elements(),
                e => (string)e.Attribute("command") == command.Name);

            string list = Path.Combine(folder, "recipients.csv");
            File.WriteAllText(list, "First Name,Last Name,City\nAnn,Lee,Paris\n\"Smith, John\",Doe,Rome\n");
            HwordFrameProxy frame = Document("letter.docx");
            HwordMarkerProxy marker = frame.GetDocument().GetMarker();

            // The Data Link Attribute dialog's test finds the list's one table.
            string tables = "";
            frame.GetUIHelper().DBConnectorOpen(list, ref tables);
            Assert.Equal("recipients.csv;", tables);

            // The actor's steps once a file is picked: close, connect (41263), read the status.
            TalretecParameterSet connect = new TalretecParameterSet(163);
            connect.SetString(512, list);
            connect.SetInt(513, 5, -1);
            marker.CloseMailMergeRecordDatabase();
            Assert.True(frame.ExecuteAction(41263, connect));
            Assert.Equal(1, marker.GetMailMergeConnectionInfo().GetInt(521));

            // Insert Merge Field is enabled with records and lists a tagged item per column; Match
            // Field offers the same; Move Record moves within the count.
            Assert.Equal(2u, marker.GetMailMergeRecordCount());
            Assert.Equal(new[] { "First Name", "Last Name", "City" }, marker.GetAllMailMergeColumnNames());
            Assert.Equal(new[] { "First Name", "Last Name", "City" }, marker.GetAllMailMergeRealColumnNames());
            TalretecParameterSet move = new TalretecParameterSet(168);
            move.SetInt(512, 4, 1);
            Assert.True(frame.ExecuteAction(41253, move));
            Assert.Equal(1, marker.GetMailMergeActiveRecordIndex());

            // Edit Recipient List opens on the header and the records, through its actor's converter.
            IParameterSetConverter converter = Converter("Hword.Actor.MailMerge.EditRecipientListDlgActor", "EditRecipientListDlg");
            TalretecParameterSet dialog = converter.ToDlgSet(Defaults(frame, "EditRecipientListDlg"));
            Assert.Equal("City", dialog.GetItemArray(0).GetString(2));
            Assert.Equal(2, dialog.GetItemArray(1).GetCount());
            Assert.Equal("Smith, John", dialog.GetItemArray(1).GetItemArray(1).GetString(0));
            Assert.Equal("SELECT * FROM `recipients.csv`", dialog.GetString(3));
        }

        /// <summary>
        /// SaveAsDlgActor once its file dialog (Windows Forms) gives a file: the type is the file's
        /// extension, a document or text saves with no attributes (0), and the file is opened again.
        /// </summary>
        private static HwordFrameProxy SaveAs(HwordDocProxy doc, string path)
        {
            Assert.True(doc.Save(path, Path.GetExtension(path).Substring(1).ToUpper(), 0));
            return Open(path);
        }

        [Fact]
        public void Save_as_writes_the_paragraphs_in_the_files_type_and_the_file_reopens_holding_them()
        {
            string docx = Path.Combine(folder, "fruit.docx");
            using (Package package = Package.Open(docx, FileMode.Create))
            using (StreamWriter writer = new StreamWriter(package.CreatePart(new Uri("/word/document.xml", UriKind.Relative), "application/xml").GetStream()))
            {
                XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                writer.Write(new XElement(w + "document", new XElement(w + "body", new[] { "Apple", "Cherry pie", "Plum" }.Select(p => new XElement(w + "p", new XElement(w + "r", new XElement(w + "t", p)))))));
            }
            // A document saved as text, that text saved as a document.
            string text = Path.Combine(folder, "fruit.txt");
            SaveAs(Open(docx).GetDocument(), text);
            Assert.Equal(new[] { "Apple", "Cherry pie", "Plum" }, File.ReadAllLines(text));
            FindReplace find = Find(SaveAs(Open(text).GetDocument(), Path.Combine(folder, "pie.docx")), "pie", 0);
            Assert.Equal(1, find.GetFoundRangeCount());
            Assert.Equal("Cherry pie", find.GetFoundRangeString(0));
        }

        [Fact]
        public void A_new_document_is_made_from_the_start_pages_template_and_saves_a_document_that_reopens()
        {
            Func<string> culture = TalretecOfficeModule.PathUtil.ProgramCulture;
            try
            {
                TalretecOfficeModule.PathUtil.ProgramCulture = () => "en-US";
                // actorLauncher's New: the default template, named by the string pack, under the culture.
                string template = TalretecOfficeModule.PathUtil.PathToAbsolute("${App}\\Hword\\Docx\\${Culture}\\")
                    + Talretec.Tests.StringPack.Read("Hword")["IDS_DEFAULT_TEMPLATE_NAME"] + ".hwdt";
                string saved = Path.Combine(folder, "Document1.docx");
                Assert.NotNull(SaveAs(new HwordAppProxy(null, null, null, null, null, null).NewDocument(), saved).GetDocument());
                // The template's package, its main part written from the document's paragraphs.
                using (Package made = Package.Open(template, FileMode.Open, FileAccess.Read))
                using (Package package = Package.Open(saved, FileMode.Open, FileAccess.Read))
                {
                    Assert.Equal(made.GetRelationships().Select(r => r.Id + r.TargetUri), package.GetRelationships().Select(r => r.Id + r.TargetUri));
                    Assert.True(package.PartExists(new Uri("/word/document.xml", UriKind.Relative)));
                }
            }
            finally
            {
                TalretecOfficeModule.PathUtil.ProgramCulture = culture;
            }
        }

        [Fact]
        public void With_wildcards_a_question_mark_matches_one_character_and_a_star_any_run()
        {
            string text = Path.Combine(folder, "fruit.txt");
            File.WriteAllLines(text, new[] { "Apple", "Cherry pie", "Blueberry jam" });
            HwordFrameProxy frame = Open(text);
            // WSFindOptionDlg's wildcards bit, 0x4.
            Assert.Equal(0, Find(frame, "ch?rry", 0).GetFoundRangeCount());
            FindReplace find = Find(frame, "ch?rry", 0x4);
            Assert.Equal(1, find.GetFoundRangeCount());
            Assert.Equal("Cherry pie", find.GetFoundRangeString(0));
            Assert.Equal("Blueberry jam", Find(frame, "b*y j", 0x4).GetFoundRangeString(0));
        }
    }
}
