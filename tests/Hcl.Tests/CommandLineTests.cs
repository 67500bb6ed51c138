/*
 * Checks the spreadsheet's start-up parser. A workbook path opens in the running copy with the
 * splash. The automation switch with -xl runs in its own process, without a splash, in xl mode. An
 * empty or unknown start is still a file open, with an empty path list.
 */
using Talretec.Static;
using Xunit;

namespace Hcl.Tests
{
    /// <summary>
    /// The spreadsheet's command line as HclAppMain.Main and OnApplicationStartup read it.
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void WorkbookOnTheCommandLineOpensInTheRunningCopy()
        {
            var parser = new HclCommandParser();
            parser.ExecuteParsing(new[] { @"C:\books\sales.xlsx" });

            Assert.Equal(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
            Assert.Equal(new[] { @"C:\books\sales.xlsx" }, parser.SourcePaths);
            Assert.True(parser.IsSingleProcessType());
            Assert.True(parser.ShowLogo);
            // A plain open is neither xl mode nor an open passed on from another instance.
            Assert.False(parser.IsXlMode);
            Assert.False(parser.IsOpenFromOtherInstance);
        }

        [Fact]
        public void ExcelAutomationRunsInItsOwnProcessWithoutSplash()
        {
            var parser = new HclCommandParser();
            // Both switches together give the automated command and xl mode.
            parser.ExecuteParsing(new[] { "/Automation", "-xl" });

            Assert.Equal(CommandParser.ShellCommandType.appAutomated, parser.ShellCommand);
            Assert.True(parser.IsXlMode);
            Assert.False(parser.IsSingleProcessType());
            Assert.False(parser.ShowLogo);
        }

        [Fact]
        public void StartWithoutFilesOrWithUnknownSwitchesOpensANewWorkbook()
        {
            var parser = new HclCommandParser();
            parser.ExecuteParsing(new[] { "", "/nosuchswitch" });

            // A file open with no files: ProcessShellCommand then makes a frame with a new workbook.
            Assert.Equal(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
            // SourcePaths is empty rather than null, since Assert.Empty would throw on null.
            Assert.Empty(parser.SourcePaths);
            Assert.True(parser.IsSingleProcessType());
            Assert.True(parser.ShowLogo);
        }
    }
}
