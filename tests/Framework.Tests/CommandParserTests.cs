/*
 * Checks how start-up arguments set the shell command, source paths, printer settings, splash and
 * the single-process answer. A plain list of paths means a file open in the running copy, with the
 * splash. The print-to switch reads the file, printer, driver and port in that order, and the
 * print runs in its own process without a splash. Empty, unknown or null arguments leave a normal
 * start.
 */
using Talretec.Static;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// The command line a program starts with (HwordAppMain.Main and its siblings): what it opens or
    /// prints, whether the splash is shown and whether a running copy takes the start over.
    /// </summary>
    public class CommandParserTests
    {
        [Fact]
        public void PathsAreOpenedInTheRunningCopyWithTheSplash()
        {
            var parser = new CommandParser();
            parser.ExecuteParsing(new[] { @"C:\docs\a.hwp", @"C:\docs\b.hwp" });

            Assert.Equal(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
            // SourcePath is the first path, while SourcePaths keeps both.
            Assert.Equal(@"C:\docs\a.hwp", parser.SourcePath);
            Assert.Equal(2, parser.SourcePaths.Length);
            Assert.True(parser.ShowLogo);
            Assert.True(parser.IsSingleProcessType());
        }

        [Fact]
        public void PrintToTakesPrinterDriverAndPortAfterTheFile()
        {
            var parser = new CommandParser();
            // After /PT, the arguments are read in order as file, printer name, driver and port.
            parser.ExecuteParsing(new[] { "/PT", @"C:\docs\a.hwp", "Office Printer", "winspool", "LPT1:" });

            Assert.Equal(CommandParser.ShellCommandType.FilePrintTo, parser.ShellCommand);
            Assert.Equal(new[] { @"C:\docs\a.hwp" }, parser.SourcePaths);
            Assert.Equal("Office Printer", parser.PrinterName);
            Assert.Equal("winspool", parser.PrinterDriver);
            Assert.Equal("LPT1:", parser.PrinterPort);
            // Printing to a named printer also sets PrintDefaultSetting.
            Assert.True(parser.PrintDefaultSetting);
            Assert.False(parser.ShowLogo);
            Assert.False(parser.IsSingleProcessType());
        }

        [Fact]
        public void UnknownSwitchesAndEmptyArgumentsLeaveAPlainStart()
        {
            var parser = new CommandParser();
            parser.ExecuteParsing(new[] { "", "-nosuchswitch" });
            // A second call with null does not throw; after both calls the state is a normal start
            // with no path and no printer.
            parser.ExecuteParsing(null);

            Assert.Equal(CommandParser.ShellCommandType.Normal, parser.ShellCommand);
            Assert.Null(parser.SourcePath);
            Assert.Null(parser.PrinterName);
            Assert.True(parser.ShowLogo);
        }
    }
}
