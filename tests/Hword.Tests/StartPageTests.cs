using System;
using System.IO;
using System.Linq;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The start's window: FrameLoader gives each frame its launcher from the StartPage of the
    /// frame description the framework finds. A start with files closes that launcher
    /// (HwordApp.ProcessShellCommand, FileOpen); a plain or /n start gets its blank document when
    /// it closes (HwordFrame.CurrentFrameLauncher_Closed). The window itself is WPF, so the
    /// description is read as FrameLoader reads it.
    /// </summary>
    public class StartPageTests
    {
        [Fact]
        public void Every_window_gets_a_start_page()
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            var pathManager = new PathManager();
            pathManager.Init(null, "hoffice", "120", "Hword");

            XmlNode frame = XmlUtil.CreateXmlNodeByFilePath(pathManager.FrameUxXmlFilePath);
            Assert.Single(frame.ChildNodes.Cast<XmlNode>(), n => n.Name == ElementName.StartPage);
        }

        /// <summary>
        /// The start page lists its new document only in a culture, and its New document button
        /// opens the default template shipped under that culture.
        /// </summary>
        [Fact]
        public void The_string_pack_gives_the_culture_the_default_template_ships_under()
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            string culture = PathManager.GetRealCultureName(null, ThemeInfo.CreateThemeInfo("Hword", "120"), "Hword", "120");

            Assert.Equal("en-US", culture);
            Assert.Single(Directory.GetFiles(Path.Combine(PathManager.ExeDir, "Hword", "Docx", culture), "*.hwdt"));
        }
    }
}
