/*
 * Checks four small pieces in isolation: a command reading its sub caption and description from
 * its widget XML, a command group storing names, the helpers that class command kinds, and the
 * mapping from keys to mnemonic text. Each test builds its own objects or calls static helpers, so
 * no state is shared between them.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using System.Windows.Input;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// Command attributes, command groups, command kinds and mnemonic keys.
    /// </summary>
    public class CommandTests
    {
        [Fact]
        public void Sub_caption_and_description_come_from_the_widget_xml()
        {
            Command command = Command.Create("FontSize");
            // The sub caption comes from the caption attribute and the sub description from desc.
            command.XmlText = "<Spin id=\"IDC_FontSize\" caption=\"Size\" desc=\"Font size\"/>";

            Assert.Equal("Size", command.GetSubCaption());
            Assert.Equal("Font size", command.GetSubDesc());
        }

        [Fact]
        public void Sub_caption_of_missing_or_broken_xml_is_empty()
        {
            Command command = Command.Create("FontSize");
            Assert.Equal(string.Empty, command.GetSubCaption());

            // The attribute is never closed, so the XML cannot be parsed; the result must still be
            // an empty string and not an exception.
            command.XmlText = "<Spin caption=";
            Assert.Equal(string.Empty, command.GetSubCaption());
        }

        [Fact]
        public void Group_keeps_each_command_name_once()
        {
            CommandGroup group = new CommandGroup { Name = "File" };
            // Four adds leave one entry, so a repeated name, an empty name and null are all
            // dropped.
            group.Add("FileSave");
            group.Add("FileSave");
            group.Add("");
            group.Add(null);

            Assert.Equal(new[] { "FileSave" }, group.CommandNames);
        }

        [Fact]
        public void Previous_kinds_are_the_drag_and_repeat_ones()
        {
            Assert.True(CommandTypeUtil.IsPrevious(CommandType.Previous_ShiftRepeatUp));
            Assert.False(CommandTypeUtil.IsPrevious(CommandType.Done_Click));
            Assert.True(CommandTypeUtil.IsChatbot(CommandType.Done_Chatbot));
            Assert.False(CommandTypeUtil.IsChatbot(CommandType.Select));
        }

        [Fact]
        public void Mnemonic_text_of_letters_and_digits()
        {
            Assert.Equal("A", MnemonicManager.ToMnemonicChar(Key.A));
            Assert.Equal("5", MnemonicManager.ToMnemonicChar(Key.D5));
            // The main-row digit key D5 and the keypad key NumPad7 both give a bare digit.
            Assert.Equal("7", MnemonicManager.ToMnemonicChar(Key.NumPad7));
        }

        [Fact]
        public void Other_keys_have_no_mnemonic_text()
        {
            // Keys that are neither letters nor digits give null, not an empty string.
            Assert.Null(MnemonicManager.ToMnemonicChar(Key.Escape));
            Assert.Null(MnemonicManager.ToMnemonicChar(Key.F1));
        }
    }
}
