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
    /// the extension as the type) and File > New (HwordFrame.OpenNewDocument). The windows are
    /// WPF: the engine steps the program's code takes are run here, with its converters.
    /// </summary>
    public class RecipientListTextSaveAndWildcardTests : InTempFolder
    {
        /// <summary>
        /// A document with a list of three columns and two records picked in Use an Existing List:
        /// the actor connects it (41263: the file, no conversion).
        /// </summary>
        private HwordFrameProxy Attached()
        {
            string list = Path.Combine(folder, "recipients.csv");
            File.WriteAllText(list, "First Name,Last Name,City\nAnn,Lee,Paris\n\"Smith, John\",Doe,Rome\n");
            HwordFrameProxy frame = Document("letter.docx");
            TalretecParameterSet connect = new TalretecParameterSet(163);
            connect.SetString(512, list);
            connect.SetInt(513, 5, -1);
            Assert.True(frame.ExecuteAction(41263, connect));
            return frame;
        }

        [Fact]
        public void An_existing_csv_list_is_attached_and_edit_recipient_list_opens_on_its_header_and_records()
        {
            // The Mailings tab's Use an Existing List runs the actor, which runs no action of its own.
            HwordCommand command = Configured("OpenAnExistingListDlg");
            Assert.Equal(-1, command.ActionId);
            Assert.NotNull(typeof(HwordApp).Assembly.GetType("Hword.Actor.MailMerge.OpenAnExistingListDlgActor", true));
            Assert.Contains(Frame.Descendants().Where(e => (string)e.Attribute("id") == "IDC_MailingsToolBox").Elements(),
                e => (string)e.Attribute("command") == command.Name);

            // Edit Recipient List opens on the list's header and records, through its actor's converter.
            HwordFrameProxy frame = Attached();
            IParameterSetConverter converter = Converter("Hword.Actor.MailMerge.EditRecipientListDlgActor", "EditRecipientListDlg");
            TalretecParameterSet dialog = converter.ToDlgSet(Defaults(frame, "EditRecipientListDlg"));
            Assert.Equal("City", dialog.GetItemArray(0).GetString(2));
            Assert.Equal(2, dialog.GetItemArray(1).GetCount());
            Assert.Equal("Smith, John", dialog.GetItemArray(1).GetItemArray(1).GetString(0));
            Assert.Equal("SELECT * FROM `recipients.csv`", dialog.GetString(3));
        }

        /// <summary>
        /// Insert Merge Field (InsertMergeFieldButtonUpdater: enabled with records, an item a column,
        /// tagged with its place) and Move Record (MoveRecordActor: the number typed, 1 to the count,
        /// runs 41253 with its index; MoveRecordUpdater shows the index + 1). The button, the box and
        /// the frame are WPF: their reads and the action are run on the engine frame.
        /// </summary>
        [Fact]
        public void Insert_merge_field_lists_the_attached_columns_and_move_record_shows_the_record_typed()
        {
            // Both stand on the Mailings tab, and Move Record runs its actor's own action (none in the table).
            Assert.Equal(-1, Configured("MoveRecord").ActionId);
            Assert.Equal(new[] { "Button", "Edit" }, new[] { "InsertMergeFieldButton", "MoveRecord" }.Select(name => Frame.Descendants()
                .Where(e => (string)e.Attribute("id") == "IDC_MailingsToolBox").Elements().Single(e => (string)e.Attribute("command") == name).Name.LocalName));
            HwordFrameProxy frame = Attached();
            HwordMarkerProxy marker = frame.GetDocument().GetMarker();
            Assert.Equal(2u, marker.GetMailMergeRecordCount());
            Assert.Equal(new[] { "First Name", "Last Name", "City" }, marker.GetAllMailMergeColumnNames());
            Assert.Equal(1, marker.GetMailMergeActiveRecordIndex() + 1);
            TalretecParameterSet move = new TalretecParameterSet(168);
            move.SetInt(512, 4, 2 - 1);
            Assert.True(frame.ExecuteAction(41253, move));
            Assert.Equal(2, marker.GetMailMergeActiveRecordIndex() + 1);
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
    }
}
