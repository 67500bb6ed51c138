using Talretec.Static;

namespace Hcl
{
    /// <summary>
    /// The spreadsheet's command line: the programs' common switches and file paths (CommandParser,
    /// /xl for the Excel-compatible automation mode), and whether the command line was handed over
    /// by a second start of the program.
    /// </summary>
    public sealed class HclCommandParser : CommandParser
    {
        /// <summary>
        /// A start without a command opens the files given, or a new workbook when there are none
        /// (HclApp.ProcessShellCommand knows no plain start).
        /// </summary>
        public HclCommandParser()
        {
            ShellCommand = ShellCommandType.FileOpen;
        }

        /// <summary>
        /// Set for a command line that a second start left for this process (HclAppMain.OpenFromOtherInstance).
        /// </summary>
        public bool IsOpenFromOtherInstance { get; set; }
    }
}
