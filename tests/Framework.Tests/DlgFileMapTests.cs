/*
 * Builds a temporary program folder holding dialog XML under several themes, apps and cultures,
 * points the path manager at it, and checks which file the dialog map picks for each name. Put
 * creates the folders and writes a small file at each relative path.
 */
using System.IO;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// Where a dialog's or view's UxXml is read from (UxXmlLoader.LoadDialog and Loader.LoadView
    /// go through DlgFileMap): the program's files win over the common ones, the chosen theme over
    /// the default theme, a culture folder over the neutral one.
    /// </summary>
    public class DlgFileMapTests
    {
        private static string Put(string exeDir, string relativePath)
        {
            // Backslashes become the platform separator, so the Windows-style paths below work
            // anywhere.
            string path = Path.Combine(exeDir, relativePath.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<Dialog />");
            return path;
        }

        [Fact]
        public void LaterThemesAppsAndCulturesOverrideEarlierFiles()
        {
            string exeDir = TestEngine.NewTempDir() + Path.DirectorySeparatorChar;
            Put(exeDir, @"UxXml\Drameza2016\Common\Dlg\FindDlg.xml");
            Put(exeDir, @"UxXml\Drameza2016\Common\Dlg\FontDlg.xml");
            Put(exeDir, @"UxXml\Drameza2016\Hword\Dlg\FontDlg.xml");
            Put(exeDir, @"UxXml\Drameza2016\Hword\Dlg\ParaDlg.xml");
            Put(exeDir, @"UxXml\Drameza2016\Hword\Dlg\ko-KR\ParaDlg.xml");
            Put(exeDir, @"UxXml\Blue\Hword\View\FindDlg.xml");

            // ExeDir is static and is set before Init, so the path manager searches this folder.
            PathManager.ExeDir = exeDir;
            var pathManager = new PathManager();
            // App "Hword", theme "Blue" and culture "ko-KR" decide which files win below.
            pathManager.Init(null, "hoffice", "100", "Hword", "Blue", null, "ko-KR");

            using (var map = new DlgFileMap(pathManager))
            {
                // FindDlg exists under Drameza2016 Common and Blue Hword View; the chosen theme
                // wins, and the View folder counts as a source.
                Assert.EndsWith("Blue/Hword/View/FindDlg.xml", Normalize(map.GetItem("FindDlg.xml").GetFullPath()));
                // FontDlg exists in both Common and Hword under one theme; the program's copy
                // wins.
                Assert.EndsWith("Drameza2016/Hword/Dlg/FontDlg.xml", Normalize(map.GetItem("FontDlg.xml").GetFullPath()));
                // The ko-KR folder wins over the neutral Dlg folder for the same name.
                Assert.EndsWith("Hword/Dlg/ko-KR/ParaDlg.xml", Normalize(map.GetItem("ParaDlg.xml").GetFullPath()));
                Assert.False(map.GetItem("FontDlg.xml").IsDll);
                Assert.Null(map.GetItem("NoSuchDlg.xml"));
            }
        }

        private static string Normalize(string path)
        {
            // Separators are unified so EndsWith compares the same way on any platform.
            return path.Replace('\\', '/');
        }
    }
}
