using System.Xml;
using Hsl;
using Hsl.Util;
using Talretec.Controls.Manager;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// File kinds by name (Hsl.Util.HslPathUtil).
    /// </summary>
    public class PathUtilTests
    {
        [Fact]
        public void Presentation_formats_are_told_apart_from_old_ones()
        {
            Assert.True(HslPathUtil.IsSupportPresentationFileType(@"C:\a\deck.PPTX"));
            Assert.True(HslPathUtil.IsDocumentFileFormat("deck.show"));
            Assert.False(HslPathUtil.IsOldFileType("deck.pptx"));
            Assert.True(HslPathUtil.IsOldFileType("deck.ppt"));
            Assert.True(HslPathUtil.IsPowerPoint2003File("deck.pps"));
            Assert.True(HslPathUtil.IsPowerPointShowFile("deck.ppsx"));
            Assert.True(HslPathUtil.IsOdpFile("deck.odp"));
        }

        [Fact]
        public void Media_and_theme_files_are_recognised()
        {
            Assert.True(HslPathUtil.IsImageFileType("photo.JPG"));
            Assert.True(HslPathUtil.IsMovieFileType("clip.mp4"));
            Assert.True(HslPathUtil.IsSoundFileType("voice.wav"));
            Assert.True(HslPathUtil.IsThemeFile("office.thmx"));
            Assert.False(HslPathUtil.IsSoundFileType("clip.mp4"));
        }

        [Fact]
        public void Copies_the_program_makes_are_recognised()
        {
            Assert.True(HslPathUtil.IsSlideFilePrev(@"C:\tmp\~X1234.pptx"));
            Assert.True(HslPathUtil.IsAutoSaveFile("deck.asv"));
            Assert.True(HslPathUtil.IsBackupFile("deck.bak"));
            Assert.True(HslPathUtil.IsBackupFile7x("deck.bk$"));
            Assert.False(HslPathUtil.IsSlideFilePrev("deck.pptx"));
        }

        [Fact]
        public void Missing_names_are_no_file_kind()
        {
            Assert.False(HslPathUtil.IsSupportPresentationFileType(null));
            Assert.False(HslPathUtil.IsImageFileType(string.Empty));
            Assert.False(HslPathUtil.IsSlideFilePrev(null));
            Assert.False(HslPathUtil.IsThemeFile("noextension"));
        }
    }

    /// <summary>
    /// The recent-file entries the program keeps (HslRecentManager's LastFileListInfo XML).
    /// </summary>
    public class RecentFileTests
    {
        [Fact]
        public void An_entry_is_read_from_its_xml()
        {
            RecentFileData data = HslRecentManager.XmlToHShowLastFileListInfo(
                "<LastFileListInfo PathName=\"C:\\Talks\\deck.pptx\" LastPageIndex=\"12\" LastWorkingTime=\"2024-01-02\" LastModifiedTime=\"2024-01-03\" />");
            Assert.Equal(@"C:\Talks\deck.pptx", data.PathName);
            Assert.Equal(12, data.LastPageIndex);
            Assert.Equal("2024-01-02", data.LastWorkingTime);
            Assert.Equal("2024-01-03", data.LastModifiedTime);
        }

        [Fact]
        public void Missing_attributes_keep_their_defaults()
        {
            RecentFileData empty = new RecentFileData();
            RecentFileData data = HslRecentManager.XmlToHShowLastFileListInfo("<LastFileListInfo PathName=\"a.pptx\" />");
            Assert.Equal("a.pptx", data.PathName);
            Assert.Equal(empty.LastPageIndex, data.LastPageIndex);
        }

        [Fact]
        public void Broken_entries_are_refused()
        {
            Assert.Throws<XmlException>(() => HslRecentManager.XmlToHShowLastFileListInfo("<LastFileListInfo PathName="));
            Assert.Throws<System.FormatException>(() => HslRecentManager.XmlToHShowLastFileListInfo("<LastFileListInfo LastPageIndex=\"x\" />"));
        }
    }
}
