/*
 * Checks each command of Hword's command table after HwordCommandManager.Configure: its dialog
 * name, action id and parameter set id. It also checks that the frame's action for that id works
 * on the same set. A dialog command round-trips a value through the frame: ExecuteAction takes the
 * confirmed set, and the next action's GetDefault returns the value. The command list is read from
 * the commands XML under the repository root. Each dialog it names is looked up as a class
 * declaration in the source trees.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using HwordAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// The command table as the framework applies it to each loaded command (HwordCommandManager.Configure
    /// from InitCommands), joined with the engine frame that HwordFrame.CreateAction and ExecuteSetAction
    /// hand the command's action to (HwordActor.OnInit/OnRun/OnExecute, HwordDlgActor.OnPopup).
    /// </summary>
    public class CommandTableTests
    {
        [Theory]
        [InlineData("FontDlg", "FontDlg")]
        [InlineData("ParaDlg", "ParaDlg")]
        [InlineData("PageMarginDlg", "SetupPaperDlg")]
        [InlineData("OtherPaperSizeDlg", "SetupPaperDlg")]
        [InlineData("FindReplaceDlg", "FindDlg_Hword")]
        [InlineData("MergeNewDocumentDlg", "MailMergeDocumentDlg")]
        [InlineData("MergeSendEmailDlg", "MailMergeSendMessageDlg")]
        [InlineData("OpenDataLinkAttributeDlg", "DataLinkAttributeDlg")]
        [InlineData("InsertTableDlg", "InsertTableDlg")]
        public void A_dialog_opens_on_the_set_the_engine_keeps_for_its_action_and_OK_hands_it_back(string name, string dialog)
        {
            HwordCommand command = Configured(name);
            Assert.Equal(dialog, command.DlgName);

            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordDocProxy("letter.hwdt"));
            Assert.True(command.ParameterSetId > 0);
            // The action the frame creates for the command reports the same set id the command was
            // configured with.
            Assert.Equal(command.ParameterSetId, frame.CreateAction(command.ActionId).GetSetId());

            TalretecParameterSet confirmed = new TalretecParameterSet(command.ParameterSetId);
            // The value in item 513 when OK is executed is what GetDefault fills into a fresh set
            // next time.
            confirmed.SetInt(513, 11);
            Assert.True(frame.ExecuteAction(command.ActionId, confirmed));
            TalretecParameterSet next = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(next));
            Assert.Equal(11, next.GetInt(513));
        }

        [Fact]
        public void Every_listed_command_has_its_line_and_each_dialog_it_names_is_in_the_build()
        {
            // Names are taken from <Command name="..."> elements with a regex rather than an XML
            // parser, so only word-character names are found.
            string[] names = Regex.Matches(File.ReadAllText(Path.Combine(Root(), "002_Hword", "UxXml", "Drameza2016", "Hword", "Hword_commands.xml")),
                "<Command name=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            string sources = string.Concat(new[] { "002_Hword", "011_Talretec" }.SelectMany(p => Directory.GetFiles(Path.Combine(Root(), p, "src"), "*.cs", SearchOption.AllDirectories))
                .Select(File.ReadAllText));
            HwordFrameProxy frame = new HwordFrameProxy();
            foreach (HwordCommand command in names.Select(Configured))
            {
                Assert.True(command.ActionId != 0, command.Name + " has no line");
                // A dialog counts as present when a source file declares "class <name>" followed
                // by a colon, that is, a class with a base type.
                Assert.True(command.DlgName == null || Regex.IsMatch(sources, @"\bclass\s+" + command.DlgName + @"\s*:"), command.DlgName);
                // Zero ids already fail above, so only negative action ids skip the frame check.
                Assert.True(command.ActionId <= 0 || frame.CreateAction(command.ActionId).GetSetId() == command.ParameterSetId, command.Name);
            }

            // New, open and the recent list are the commands a window with no document offers.
            Assert.All(new[] { "New", "OpenDlg", "RecentFileList" }, n => Assert.NotEqual(0u, Configured(n).ActorFlagsEx & 0x40u));
            // The same bit stays clear for saving, fonts and change tracking.
            Assert.All(new[] { "Save", "FontDlg", "TrackChanges" }, n => Assert.Equal(0u, Configured(n).ActorFlagsEx & 0x40u));
        }

        [Fact]
        public void The_chart_gallery_runs_the_insert_chart_action_and_a_comment_gets_its_set()
        {
            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordDocProxy("letter.hwdt"));
            // The gallery command's action runs on a set whose id is 2.
            Assert.True(frame.ExecuteAction(Configured("InsertChartList").ActionId, new TalretecParameterSet(2)));

            HwordCommand memo = Configured("InsertMemo");
            // The memo action's set id 20 matches the id the table gives the command.
            Assert.Equal(20, frame.CreateAction(memo.ActionId).GetSetId());
            Assert.Equal(20, memo.ParameterSetId);
        }

        [Fact]
        public void The_page_dialogs_open_on_the_engine_values_they_send_back()
        {
            // BaseSetupPaperDlg and the other page actors map their items this way.
            ParameterSetConverter converter = new ParameterSetConverter(0, 7);
            // The direction given is ToEngineSet, yet the value is expected in both directions:
            // 1440 goes in as engine item 514 and comes out as dialog item 0, and 720 returns the
            // other way.
            converter.Add(0, 3, 514, 3, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            TalretecParameterSet engine = new TalretecParameterSet(7);
            engine.SetInt(514, 1440);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal(1440, dlg.GetInt(0));
            dlg.SetInt(0, 720);
            Assert.Equal(720, converter.ToEngineSet(dlg).GetInt(514));
        }
    }
}
