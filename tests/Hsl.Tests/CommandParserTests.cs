/*
 * Checks how the presentation program turns its argument array into a command, options and paths.
 * Arguments go through ExecuteParsing in order, so an option applies to whichever command was
 * picked before it, and an option such as '-docid' consumes the next argument as its value. Values
 * after '=' are converted to the property's type and dropped without error when they cannot be
 * read. The bare paths left over fill the source, destination or printer in an order that depends
 * on the command.
 */
using System.Linq;
using Hsl;
using Xunit;
using Cmd = Hsl.HslCommandParser.HslShellCommandType;

namespace Hsl.Tests
{
    /// <summary>
    /// The presentation program's command line (Hsl.HslCommandParser): '/' picks the command,
    /// '-' sets an option of the command picked so far, bare arguments are paths.
    /// </summary>
    public class CommandParserTests
    {
        /// <summary>
        /// Every call uses a new parser, so no command or option carries over from one case to
        /// another.
        /// </summary>
        private static HslCommandParser Parse(params string[] args)
        {
            HslCommandParser parser = new HslCommandParser();
            parser.ExecuteParsing(args);
            return parser;
        }

        [Fact]
        public void Bare_paths_are_documents_to_open()
        {
            // With no command the parser opens files: every bare path goes into HslSourcePaths in
            // order, and the single HslSourcePath stays null.
            HslCommandParser parser = Parse("talk.pptx", "notes.show");
            Assert.Equal((int)Cmd.HSL_OPENS, parser.HslShellCommand);
            Assert.Equal(new[] { "talk.pptx", "notes.show" }, parser.HslSourcePaths.ToArray());
            Assert.Null(parser.HslSourcePath);
        }

        [Fact]
        public void A_new_parser_has_the_print_defaults()
        {
            HslCommandParser parser = new HslCommandParser();
            // Before any parsing the command is 0, which is none of the named commands, while
            // print layout, page count and colour already hold their defaults.
            Assert.Equal(0, parser.HslShellCommand);
            Assert.Equal(HslCommandParser.PrintType.Slide, parser.PrintOption);
            Assert.Equal(1, parser.PrintPageCount);
            Assert.Equal(HslCommandParser.PrintColorType.Color, parser.ColorType);
        }

        [Fact]
        public void Slideshow_takes_the_first_path_as_its_source_and_keeps_autoplay()
        {
            // The option sits between the command and the path, and the path keeps its forward
            // slashes exactly as written.
            HslCommandParser parser = Parse("/SlideShow", "-autoplay", "C:/Talks/Deck.pptx");
            Assert.Equal((int)Cmd.HSL_SHOW, parser.HslShellCommand);
            Assert.True(parser.IsAutoPlay);
            Assert.Equal("C:/Talks/Deck.pptx", parser.HslSourcePath);
        }

        [Fact]
        public void Image_export_reads_its_options()
        {
            // Each '-x=value' pair feeds one property: the image type is lowered to 'png', width
            // and height become integers, and '-r' is read as a float, so 96.5 keeps its fraction.
            HslCommandParser parser = Parse("/doc2image", "-s=in.pptx", "-d=out", "-t=PNG", "-w=800", "-h=600", "-r=96.5", "-split");
            Assert.Equal((int)Cmd.HSL_EXPORT_IMAGE, parser.HslShellCommand);
            Assert.Equal("in.pptx", parser.HslSourcePath);
            Assert.Equal("out", parser.DestPath);
            Assert.Equal("png", parser.ImageType);
            Assert.Equal(800, parser.ImageWidth);
            Assert.Equal(600, parser.ImageHeight);
            Assert.Equal(96.5f, parser.Resolution);
            Assert.True(parser.IsSplit);
        }

        [Fact]
        public void Unreadable_or_bare_export_values_are_ignored()
        {
            // 'wide' is not a number and '-h=' has no value, so both sizes keep 0. '-s' without
            // '=' sets no source, and the unknown '-x' is dropped without an error.
            HslCommandParser parser = Parse("/doc2image", "-w=wide", "-h=", "-s", "-x");
            Assert.Equal(0, parser.ImageWidth);
            Assert.Equal(0, parser.ImageHeight);
            Assert.Null(parser.HslSourcePath);
        }

        [Fact]
        public void Json_export_takes_doc_id_flags_and_destination()
        {
            // '-docid' takes the following argument as its value, so 'Doc42' is not counted as a
            // path. The first remaining path becomes the source and the second the destination.
            HslCommandParser parser = Parse("/doc2json", "-docid", "Doc42", "-db", "-collection", "deck.pptx", "deck.json");
            Assert.Equal((int)Cmd.HSL_EXPORT_JSON, parser.HslShellCommand);
            Assert.Equal("Doc42", parser.DocID);
            Assert.True(parser.IsDB);
            Assert.True(parser.IsCollection);
            Assert.Equal("deck.pptx", parser.HslSourcePath);
            Assert.Equal("deck.json", parser.DestPath);
        }

        [Fact]
        public void Print_options_choose_the_layout_pages_and_colour()
        {
            // '-pn+6' selects handouts with notes, and the parser stores 5 as the page count, so
            // the number after '+' is not copied as given. '-c2' selects grey.
            HslCommandParser parser = Parse("/p", "-pn+6", "-c2", "deck.pptx");
            Assert.Equal((int)Cmd.HSL_PRINT, parser.HslShellCommand);
            Assert.Equal(HslCommandParser.PrintType.HandoutNote, parser.PrintOption);
            Assert.Equal(5, parser.PrintPageCount);
            Assert.Equal(HslCommandParser.PrintColorType.Gray, parser.ColorType);
            Assert.Equal("deck.pptx", parser.HslSourcePath);
        }

        [Fact]
        public void Unknown_handout_counts_and_colours_fall_back_to_the_defaults()
        {
            // An unsupported count such as '+7' keeps the handout layout but leaves the count at
            // 1, and an unknown colour number leaves the colour setting at Color.
            HslCommandParser parser = Parse("/p", "-p+7", "-c9");
            Assert.Equal(HslCommandParser.PrintType.Handout, parser.PrintOption);
            Assert.Equal(1, parser.PrintPageCount);
            Assert.Equal(HslCommandParser.PrintColorType.Color, parser.ColorType);
        }

        [Fact]
        public void Print_to_takes_the_printer_after_the_source()
        {
            // After the source, the next path is taken as the printer name; a third path is stored
            // in neither.
            HslCommandParser parser = Parse("/pt", "deck.pptx", "Office Printer", "ignored");
            Assert.Equal((int)Cmd.HSL_PRINTTO, parser.HslShellCommand);
            Assert.Equal("deck.pptx", parser.HslSourcePath);
            Assert.Equal("Office Printer", parser.HslPrinterName);
        }

        [Fact]
        public void Options_before_any_command_belong_to_file_open()
        {
            // An option seen before any '/' command still takes effect, and the command then
            // defaults to opening the bare path.
            HslCommandParser parser = Parse("-test", "a.pptx");
            Assert.True(parser.IsTestApp);
            Assert.Equal((int)Cmd.HSL_OPENS, parser.HslShellCommand);
            Assert.Single(parser.HslSourcePaths);
        }
    }
}
