using System;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Tests;
using Xunit;

namespace Hcl.Tests
{
    /// <summary>
    /// The spreadsheet's string pack as its StringManager finds it: loaded only when the pack
    /// PathManager names is beside Table.exe (StringManager.InitInternal), without which AppName,
    /// a message box's title, stays null.
    /// </summary>
    public class StringPackTests
    {
        /// <summary>
        /// A workbook it can't read on the command line is reported
        /// (HclFileManager.OpenDocuments: WarningMessageUsingKey("IDS_FileReadError")) in a box
        /// titled with the program's name (%$AppName;) and an OK button (MessageBox.GetButtonCaptions).
        /// </summary>
        [Fact]
        public void A_workbook_it_cannot_read_is_reported_under_the_programs_name()
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            string culture = PathManager.GetRealCultureName(null, ThemeInfo.CreateThemeInfo(HclAppMain.AppName, HclAppMain.VersionName), HclAppMain.AppName, HclAppMain.VersionName);
            var paths = new PathManager();
            paths.Init(null, HclAppMain.ProductName, HclAppMain.VersionName, HclAppMain.AppName, null, null, culture);

            Assert.True(File.Exists(paths.StringResourcePath));
            Assert.Equal("HCell.String.en-US;component/en-US/HCell_strings.xaml", paths.StringResourceUri);

            var strings = StringPack.Read(HclAppMain.AppName);
            Assert.NotEmpty(strings["IDS_FileReadError"]);
            Assert.Equal(HclAppMain.AppName, strings["IDS_AppName"]);
            Assert.NotEmpty(strings["IDS_Ok"]);
        }
    }
}
