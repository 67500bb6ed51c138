using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml;
using Talretec.Controls.Manager;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// The edit boxes' menu: EditExt.CreateMenu loads "IDC_EditExt" from the program's context-menu
    /// description (UxXmlLoader.LoadContextMenus: the file beside the exe, else the program's UI
    /// library, read with the loader's reader settings), finds its items by id and casts them;
    /// ChangeMenuMode hides the items from IDC_EditExtSection on. The loader builds WPF menus, so
    /// its elements are checked by the names it builds them from. The menus the framework itself loads
    /// by id (the pane's and the tool area's) stand in the common file that every program reads.
    /// </summary>
    public class EditExtMenuTests
    {
        private static string Root([CallerFilePath] string path = null) => Path.Combine(Path.GetDirectoryName(path), "..", "..");

        [Theory]
        [InlineData("Hword")]
        [InlineData("HShow")]
        public void The_edit_menu_holds_every_item_EditExt_looks_up_as_the_kind_it_casts(string appName)
        {
            var paths = ResourceLibraryTests.Paths(appName);
            XmlNode menus = File.Exists(paths.DefaultAppContextMenuFilePath)
                ? XmlUtil.CreateXmlNodeByFilePath(paths.DefaultAppContextMenuFilePath)
                : XmlUtil.CreateXmlNodeByStream(Assembly.LoadFile(paths.AppUxXmlAssemblyPath).GetManifestResourceStream(paths.DefaultAppContextMenuResourceName));

            XmlNode menu = menus.ChildNodes.Cast<XmlNode>().Single(n => n.Attributes?[AttributeName.Id]?.Value == "IDC_EditExt");
            Assert.Equal(ElementName.ContextMenu, menu.Name);
            var items = menu.ChildNodes.Cast<XmlNode>().ToList();
            int Index(string id) => items.FindIndex(n => n.Attributes?[AttributeName.Id]?.Value == id);

            string code = File.ReadAllText(Path.Combine(Root(), "011_Talretec", "src", "Controls", "Manager", "EditExt.cs"));
            var lookups = Regex.Matches(code, @"Find\(""(IDC_EditExt\w+)"", false\)(?: as (\w+))?").Cast<Match>().ToList();
            Assert.Contains(lookups, m => m.Groups[2].Value == "Button");
            int section = Index("IDC_EditExtSection");
            Assert.True(section >= 0, "no IDC_EditExtSection");
            foreach (Match lookup in lookups)
            {
                int index = Index(lookup.Groups[1].Value);
                Assert.True(index >= 0, lookup.Groups[1].Value);
                if (lookup.Groups[2].Success)
                {
                    Assert.Equal(lookup.Groups[2].Value, items[index].Name);
                }
                // Only the symbol and Hanja items sit in the part hidden for a box that is not editable.
                Assert.Equal(lookup.Groups[1].Value.EndsWith("Dlg"), index > section);
            }
        }

        [Fact]
        public void The_common_menus_hold_every_menu_the_framework_loads_by_id()
        {
            var paths = ResourceLibraryTests.Paths("Hword");
            XmlNode menus = XmlUtil.CreateXmlNodeByFilePath(paths.DefaultCommonContextMenuFilePath);
            var ids = menus.ChildNodes.Cast<XmlNode>().Where(n => n.Name == ElementName.ContextMenu).Select(n => n.Attributes[AttributeName.Id].Value).ToList();

            var loaded = Directory.GetFiles(Path.Combine(Root(), "011_Talretec", "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"ContextMenuManager\.(?:Lazy)?Load\(""(\w+)""").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.Contains("IDC_Workspaces", loaded);
            Assert.All(loaded, id => Assert.Contains(id, ids));
        }
    }
}
