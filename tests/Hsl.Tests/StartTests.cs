using Hsl;
using Talretec.Product;
using Xunit;
using Cmd = Hsl.HslCommandParser.HslShellCommandType;

namespace Hsl.Tests
{
    /// <summary>
    /// How the presentation program starts: the name a second start finds the running copy by,
    /// and the start commands HslApp.ProcessShellCommand handles.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void The_program_is_named_as_a_second_start_looks_for_it()
        {
            // HslAppMain hands a second start's files to the window of the process named "Brief".
            Assert.Equal(CommonDef.HSHOW_NAME_DEF, typeof(HslCommandParser).Assembly.GetName().Name);
        }

        [Fact]
        public void New_on_the_command_line_is_the_new_presentation_command()
        {
            // StartApp opens it without the launcher and ProcessShellCommand makes the presentation.
            HslCommandParser parser = new HslCommandParser();
            parser.ExecuteParsing(new[] { "/n" });
            Assert.Equal((int)Cmd.HSL_NEW, parser.HslShellCommand);
            Assert.Equal((int)Talretec.Builder.Task.CommandId.New, parser.HslShellCommand);
        }
    }
}
