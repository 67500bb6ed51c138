using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// Mailings > Insert Merge Field and Review > Reviewers: drop-down commands with no actor whose updaters
    /// (found by name in Doc.exe, as HwordUpdaterFactory finds them) fill the button with the items whose command's
    /// actor reads them: one InsertMergeField item per data-source column, tagged with its place, and one Reviewers
    /// item per author after All Reviewers and the separator. The widgets are WPF; the descriptions and the code that
    /// joins them are read here.
    /// </summary>
    public class MergeFieldAndReviewersTests
    {
        private static Type ProgramType(string name, Type kind)
        {
            Type[] types;
            try
            {
                types = typeof(HwordApp).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.FirstOrDefault(t => t.Name == name && kind.IsAssignableFrom(t));
        }

        [Theory]
        [InlineData("InsertMergeFieldButton", "IDC_MailingsToolBox", "MailMerge")]
        [InlineData("ReviewersButton", "IDC_ReviewToolBox", "Review")]
        public void The_drop_down_holds_what_its_updater_fills_for_the_actor_of_its_items(string button, string toolBox, string folder)
        {
            PathManager paths = FrameLayoutTests.Paths.Value;
            string dir = Path.GetDirectoryName(paths.FrameUxXmlFilePath.Replace('\\', Path.DirectorySeparatorChar));
            XElement command = FrameLayoutTests.Load(Path.Combine(dir, "Hword_commands.xml")).Elements().Single(e => (string)e.Attribute("name") == button);
            // No actor: a button that gains items becomes a drop-down (MenuItemBase.Insert) and runs nothing itself.
            Assert.Equal("", (string)command.Attribute("actor"));
            HwordCommand configured = HwordCommand.Create(button);
            HwordCommandManager.Configure(configured);
            Assert.Equal(-1, configured.ActionId);

            Assert.NotNull(ProgramType(button + "Updater", typeof(IUpdater)));
            string updater = FrameLayoutTests.Source(Path.Combine("Updater", folder, button + "Updater.cs"));
            string item = Regex.Matches(updater, @"\.Add\(\w+, ""(\w+)""\)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().Single();
            Assert.NotNull(ProgramType(item + "Actor", typeof(IActor)));

            XElement frame = FrameLayoutTests.Load(paths.FrameUxXmlFilePath);
            List<XElement> buttons = frame.Descendants().Where(e => (string)e.Attribute("command") == button).ToList();
            Assert.Contains(buttons, b => b.Name.LocalName == "Button" && b.Ancestors().Any(a => (string)a.Attribute("id") == toolBox));
            // What the updater looks up in its button (the reviewers' separator) stands in each of them.
            foreach (string id in Regex.Matches(updater, @"Find\(""(\w+)""").Cast<Match>().Select(m => m.Groups[1].Value))
            {
                Assert.All(buttons, b => Assert.Contains(b.Elements(), e => (string)e.Attribute("id") == id));
            }

            // The items are the updater's alone: a fixed one would hand its actor no column tag or author.
            IEnumerable<XElement> descriptions = new[] { paths.FrameUxXmlFilePath, paths.AppContextMenuFilePath, paths.ShortcutUxXmlFilePath }
                .Select(FrameLayoutTests.Load).Concat(Directory.GetFiles(Path.Combine(dir, "View"), "*.xml").Select(FrameLayoutTests.Load));
            Assert.DoesNotContain(descriptions.SelectMany(d => d.Descendants()), e => (string)e.Attribute("command") == item);
        }
    }
}
