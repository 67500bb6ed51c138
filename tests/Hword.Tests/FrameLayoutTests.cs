/*
 * Checks that the XML window descriptions found beside the test binary agree with what the
 * program's code expects of them. A lazily built PathManager, rooted at the test's base directory,
 * supplies the paths of the frame, context-menu and shortcut descriptions. Load reads any of them
 * to its root element, and ById finds an element by its id attribute anywhere under a root. Source
 * reads a program source file so a test can pull the ids that code uses out of it with a regular
 * expression. Each test then asserts that every looked-up id, command or data source exists with
 * the expected element kind or position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using HwordAppModule;
using HwordDefine.Default;
using Talretec.Controls.Manager;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The window's descriptions as the framework finds them beside the exe (PathManager): the frame, its
    /// panes, the context menus and the shortcuts hold what the program's code looks up in them.
    /// </summary>
    public class FrameLayoutTests
    {
        /// <summary>
        /// Built on first use and then shared by every test in the class. ExeDir is set before Init
        /// is called. Trailing separators are trimmed and exactly one platform separator is
        /// appended, so a base directory of "bin/" and one of "bin" give the same ExeDir.
        /// </summary>
        internal static readonly Lazy<PathManager> Paths = new Lazy<PathManager>(() =>
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            PathManager pathManager = new PathManager();
            pathManager.Init(null, "hoffice", "120", "Hword");
            return pathManager;
        });

        internal static XElement Load(string path)
        {
            // Paths in the descriptions may use backslashes; swapping them for the platform
            // separator lets the same path load on Unix-like systems. Only the root element is
            // returned.
            return XDocument.Load(path.Replace('\\', Path.DirectorySeparatorChar)).Root;
        }

        /// <summary>
        /// CallerFilePath fills path with this test file's own path. The program sources are
        /// therefore found two directories above this test's folder, under 002_Hword/src, wherever
        /// the tree is checked out. A missing file throws from File.ReadAllText.
        /// </summary>
        internal static string Source(string file, [CallerFilePath] string path = null)
        {
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(path), "..", "..", "002_Hword", "src", file));
        }

        /// <summary>
        /// Searches the root itself and then all descendants in document order, and returns the
        /// first element whose id attribute equals id, or null when none does. Callers apply ?. to
        /// the result, so a missing id fails an equality assertion with a null kind instead of
        /// throwing.
        /// </summary>
        private static XElement ById(XElement root, string id)
        {
            return root.DescendantsAndSelf().FirstOrDefault(e => (string)e.Attribute("id") == id);
        }

        [Fact]
        public void Every_command_a_description_names_is_a_listed_command()
        {
            // The command lists sit beside the frame description: Hword_commands.xml in the same
            // directory, and common_commands.xml in a sibling Common directory.
            string dir = Path.GetDirectoryName(Paths.Value.FrameUxXmlFilePath.Replace('\\', Path.DirectorySeparatorChar));
            // Every child element of either list contributes its name attribute to one set of
            // allowed commands.
            var listed = new HashSet<string>(new[] { Path.Combine(dir, "Hword_commands.xml"), Path.Combine(dir, "..", "Common", "common_commands.xml") }
                .SelectMany(f => Load(f).Elements().Select(e => (string)e.Attribute("name"))));
            // The descriptions checked are the frame, the context menus, the shortcuts and every
            // XML file in the View subdirectory.
            var descriptions = new[] { Paths.Value.FrameUxXmlFilePath, Paths.Value.AppContextMenuFilePath, Paths.Value.ShortcutUxXmlFilePath }
                .Select(Load).Concat(Directory.GetFiles(Path.Combine(dir, "View"), "*.xml").Select(Load));
            // Every command attribute on any element, roots included, must be a listed name;
            // elements without a command are skipped.
            Assert.All(descriptions.SelectMany(d => d.DescendantsAndSelf()).Select(e => (string)e.Attribute("command")).Where(c => c != null),
                c => Assert.Contains(c, listed));
        }

        [Fact]
        public void The_widgets_the_code_looks_up_are_in_the_window_as_the_kind_it_takes()
        {
            XElement frame = Shared.Frame;
            // Maps each id the code looks up to the element name it must have in the frame.
            var kinds = new Dictionary<string, string>
            {
                // HwordApp.RegisterEvent
                ["IDC_InsertShapeToolBoxGallery"] = "Gallery", ["IDC_FormatStyleToolBoxGallery"] = "Gallery", ["IDC_FormatStyleList"] = "List",
                ["IDC_FontNameCombo"] = "FontNameCombo", ["IDC_Underline"] = "List",
                // the status bar updaters
                ["IDC_StatusBarPageInfo"] = "Button", ["IDC_StatusBarWordInfo"] = "Button", ["IDC_StatusBarOver"] = "Button",
                ["IDC_StatusBarTrackChange"] = "Button", ["IDC_StatusBarSlider"] = "Slider", ["IDC_StatusBarZoomDlg"] = "Button",
                ["IDC_PreviewStatusBarInfo"] = "Label", ["IDC_StatusBarSeparator5"] = "Separator",
            };
            // A missing id gives a null kind, so the assertion reports the id as absent rather
            // than throwing.
            Assert.All(kinds, k => Assert.Equal(k.Value, ById(frame, k.Key)?.Name.LocalName));
            // The underline list must sit directly under an element that carries the Underline
            // command.
            Assert.Equal("Underline", (string)ById(frame, "IDC_Underline").Parent.Attribute("command"));
            // AddinManager.AddAddinMenus fills the tool box button its updater is given.
            Assert.Equal("ToolBox", frame.Descendants().Single(e => e.Name.LocalName == "AddinMenus" && (string)e.Attribute("command") == "AddinMenus").Parent.Name.LocalName);
            // The style list of the View style pane is looked up in its own file,
            // hword_ws_style.xml, not in the frame.
            Assert.Equal("List", ById(Shared.Beside("View", "hword_ws_style.xml"), "IDC_WS_StyleList").Name.LocalName);
        }

        [Fact]
        public void The_gallery_lists_data_sources_ship_with_a_shape_per_insert_action()
        {
            XElement frame = Shared.Frame;
            Dictionary<string, XElement> sources = Shared.Sources.Value;
            // Every dataSource named anywhere in the frame must be a key of the shipped sources;
            // the name itself serves as the failure message.
            Assert.All(frame.Descendants().Select(e => (string)e.Attribute("dataSource")).Where(n => n != null), n => Assert.True(sources.ContainsKey(n), n));

            // The recent list reads each shape group back by name (InsertShapeListUpdater); the
            // insert action of a shape is numbered by its place in the groups (InsertShapeMap).
            List<XElement> lists = frame.Descendants().Where(e => (string)e.Attribute("command") == "InsertShapeList" && e.Attribute("dataSource") != null).ToList();
            // Takes each quoted IDD_ identifier in InsertShapeListUpdater.cs in source order. That
            // order is taken as the group order, so the first match is group 0.
            List<string> read = Regex.Matches(Source(Path.Combine("Updater", "Shape", "InsertShapeListUpdater.cs")), @"""(IDD_\w+)""").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // Without this, an empty match list would let the loop below pass with nothing
            // checked.
            Assert.NotEmpty(read);
            // Suppose groups 0 and 1 start at 0 and 12. Then the list mapped to group 0 must name
            // the first IDD_ id read, and that source must hold 12 shapes.
            for (int group = 0; group < read.Count; group++)
            {
                // Single throws if no insert-shape list, or more than one, maps to this group
                // number.
                string listed = (string)lists.Single(e => Hword.Actor.Shape.InsertShapeMap.GetMap()[(string)e.Attribute("id")] == group).Attribute("dataSource");
                Assert.Equal(read[group], listed);
                // A group's shape count is the gap between its start and the next group's start.
                // The last group therefore also needs GetGroupStartPos(read.Count).
                Assert.Equal(Hword.Actor.Shape.InsertShapeMap.GetGroupStartPos(group + 1) - Hword.Actor.Shape.InsertShapeMap.GetGroupStartPos(group), sources[listed].Elements().Count());
            }
        }

        [Fact]
        public void The_format_actors_find_their_tab_and_zone_in_the_object_pane()
        {
            // The tabs of this element are its direct children, addressed by position below.
            XElement tab = ById(Shared.Pane, "IDC_ShapeProperty");
            List<XElement> items = tab.Elements().ToList();
            // Pairs of tab index and zone id. Several indices come from constants of
            // ObjectPropertySheet and FrameWorkSpaceTabs, so these checks follow those constants'
            // values.
            var zones = new[]
            {
                Tuple.Create(0, "IDC_Fill"), Tuple.Create(0, "IDC_Line"), Tuple.Create(1, "IDC_Shadow"), Tuple.Create(1, "IDC_ChartRotation3D"),
                Tuple.Create(3, "IDC_Trnasform"), Tuple.Create(ObjectPropertySheet.kSHEET_TEXT_FORMAT, "IDC_Text_OutLine"),
                Tuple.Create(ObjectPropertySheet.kSHEET_TEXT_EFFECT, "IDC_TextEffect_Glow"), Tuple.Create(FrameWorkSpaceTabs.Picture, "IDC_Correction"),
            };
            // items[z.Item1] throws if the pane has fewer tabs than the index. A missing zone
            // gives null and fails the equality.
            Assert.All(zones, z => Assert.Equal("Zone", ById(items[z.Item1], z.Item2)?.Name.LocalName));
            // The layout-size tab must hold the absolute-width spin.
            Assert.Equal("Spin", ById(items[ObjectPropertySheet.kSHEET_LAYOUT_SIZE], "IDC_ShapeAbsoluteWidthSpin")?.Name.LocalName);
            // ChartAnalyzeLineActor looks for its tabs after the first six.
            Assert.True(items.FindIndex(e => (string)e.Attribute("id") == "IDC_Trendline") >= 6);
            // FindIndex returns -1 for a missing tab, which also fails these checks.
            Assert.True(items.FindIndex(e => (string)e.Attribute("id") == "IDC_ErrorBar") >= 6);
        }

        [Fact]
        public void The_context_menus_the_code_opens_ship_with_the_entries_it_moves()
        {
            XElement menus = Load(Paths.Value.AppContextMenuFilePath);
            // Collects ids from two places: the ids added to menuMap in
            // HwordContextMenuManager.cs, and the literal ids passed to ContextMenuManager.Open in
            // HwordApp.cs. Each must name a ContextMenu element.
            var ids = Regex.Matches(Source("HwordContextMenuManager.cs"), @"menuMap\.Add\(\d+, ""(\w+)""\)").Cast<Match>()
                .Concat(Regex.Matches(Source("HwordApp.cs"), @"ContextMenuManager\.Open\(""(\w+)""").Cast<Match>()).Select(m => m.Groups[1].Value).ToList();
            Assert.All(ids, id => Assert.Equal("ContextMenu", ById(menus, id)?.Name.LocalName));

            // HwordContextMenuManager hides the entry before UpdateField and before DicDlg.
            foreach (string id in new[] { "IDC_Caret", "IDC_BlockText", "IDC_InCells" })
            {
                // Commands of the menu's direct entries, in order; an entry without a command
                // contributes null.
                List<string> commands = ById(menus, id).Elements().Select(e => (string)e.Attribute("command")).ToList();
                // IndexOf > 0 means the entry exists and is not first, so there is an entry before
                // it to hide.
                Assert.True(commands.IndexOf("UpdateField") > 0, id);
                // IDC_InCells is exempt from the DicDlg check.
                Assert.True(id == "IDC_InCells" || commands.IndexOf("DicDlg") > 0, id);
            }
        }
    }
}
