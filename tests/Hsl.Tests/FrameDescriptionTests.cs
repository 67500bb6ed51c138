using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// The presentation program's window as the framework finds its descriptions (PathManager,
    /// DlgFileMap, XmlUtil; the loaders themselves build WPF widgets, which do not run here): the
    /// tabs HslFrameUI shows for each layout, each command with its actor and with the kind of
    /// widget its updater works on, and the context menus, data sources and shortcut maps the code
    /// reads by name.
    /// </summary>
    public class FrameDescriptionTests
    {
        internal static readonly string Source = Path.Combine(Path.GetDirectoryName(ThisFile()), "..", "..", "014_Hsl", "src");

        private static string ThisFile([CallerFilePath] string path = null) => path;

        internal static readonly Lazy<Type[]> FrameworkTypes = new Lazy<Type[]>(() =>
        {
            try { return typeof(IActor).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        });

        // The widget each updater base works on: its OnUpdate returns at once for any other widget.
        // (The widget classes are named, not typeof'd: their WPF parts cannot be set up here, but
        // their declarations can be read.)
        private static readonly Dictionary<string, string> UpdatedWidget = new Dictionary<string, string>
        {
            ["HslCheckableUpdater"] = nameof(ITalretecCheckable), ["HslSelectEditableUpdater"] = nameof(ITalretecSelectEditable),
            ["HslNumberEditableUpdater"] = nameof(ITalretecNumberEditable), ["HslMultiSelectEditableUpdater"] = nameof(ITalretecMultiSelectEditable),
            ["HslColorPickerUpdater"] = "ColorPicker", ["HslColorButtonUpdater"] = "ColorButton", ["HslListOwnerDrawUpdater"] = "List",
        };

        // The widget class an element's loader makes, where it is not the element's own name.
        private static readonly Dictionary<string, string> Made = new Dictionary<string, string>
        {
            ["VertList"] = "List", ["HorizList"] = "List", ["Gallery"] = "ToolBoxGallery", ["CommandItem"] = "Button", ["AddinMenus"] = "Button",
        };

        private static IEnumerable<string> Kinds(Type widget)
        {
            for (Type t = widget; t != null; t = t.BaseType)
            {
                yield return t.Name;
            }
            foreach (Type i in widget.GetInterfaces())
            {
                yield return i.Name;
            }
        }

        private static IEnumerable<XmlNode> Elements(XmlNode root) => root.SelectNodes("descendant-or-self::*").Cast<XmlNode>();

        private static string Attr(XmlNode node, string name) => node.Attributes?[name]?.Value;

        /// <summary>The frame, its side panes, the context menus and the shortcut maps, as shipped.</summary>
        private static List<XmlNode> Descriptions(PathManager paths)
        {
            XmlNode frame = XmlUtil.CreateXmlNodeByFilePath(paths.FrameUxXmlFilePath);
            var all = new List<XmlNode> { frame, XmlUtil.CreateXmlNodeByFilePath(paths.DefaultAppContextMenuFilePath), XmlUtil.CreateXmlNodeByFilePath(paths.ShortcutUxXmlFilePath) };
            using (var map = new DlgFileMap(paths))
            {
                all.AddRange(Elements(frame).Where(n => n.Name == ElementName.WorkspaceItem && Attr(n, AttributeName.Source) != null)
                    .Select(n => XmlUtil.CreateXmlNodeByFilePath(map.GetItem(Attr(n, AttributeName.Source)).GetFullPath())));
            }
            Assert.DoesNotContain(null, all);
            return all;
        }

        internal static Dictionary<string, XmlNode> Commands(PathManager paths) =>
            XmlUtil.CreateXmlNodeByFilePath(paths.DefaultAppCommandFilePath).ChildNodes.Cast<XmlNode>()
                .Where(n => n.Name == ElementName.Command).ToDictionary(n => Attr(n, AttributeName.Name));

        private static Type ProgramType(string name, Type kind) => Types.Value.FirstOrDefault(t => t.Name == name && kind.IsAssignableFrom(t));

        private static string Sources() => string.Concat(Directory.GetFiles(Source, "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));

        [Fact]
        public void Each_layout_finds_its_tabs_and_their_tool_boxes_in_the_frame()
        {
            XmlNode frame = XmlUtil.CreateXmlNodeByFilePath(Paths().FrameUxXmlFilePath);
            var tabs = Elements(frame).Where(n => n.ParentNode?.Name == ElementName.MenuBar).ToDictionary(n => Attr(n, AttributeName.Id));
            var toolBoxes = new HashSet<string>(Elements(frame).Where(n => n.Name == ElementName.ToolBox).Select(n => Attr(n, AttributeName.Id)));

            object ui = FormatterServices.GetUninitializedObject(typeof(HslFrameUI));
            MethodInfo layoutTabs = typeof(HslFrameUI).GetMethod("GetLayoutTab", BindingFlags.NonPublic | BindingFlags.Instance);
            typeof(HslFrameUI).GetMethod("InitObjectTabs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui, null);
            var objectTabs = ((Dictionary<string, List<string>>)typeof(HslFrameUI).GetField("m_ObjectTabs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui)).Values.SelectMany(t => t).ToList();

            foreach (string tab in Enumerable.Range(1, 8).SelectMany(layout => (List<string>)layoutTabs.Invoke(ui, new object[] { layout })).Concat(objectTabs))
            {
                Assert.True(tabs.ContainsKey(tab), "the menu bar lacks " + tab);
                Assert.Contains(Attr(tabs[tab], AttributeName.ToolBoxId), toolBoxes);
                Assert.Equal(objectTabs.Contains(tab) ? "object" : null, Attr(tabs[tab], AttributeName.ItemStyle));
            }
        }

        [Fact]
        public void Every_listed_command_finds_the_actor_it_names()
        {
            foreach (XmlNode command in Commands(Paths()).Values)
            {
                string name = Attr(command, AttributeName.Name);
                string actor = Attr(command, AttributeName.Actor) ?? name + "Actor";
                // An empty actor is a command that is only updated: its widget keeps the updater. An
                // actor is looked for in the program, then in the framework (ActorFactory.Create).
                Type type = actor == "" ? ProgramType(name + "Updater", typeof(IUpdater))
                    : ProgramType(actor, typeof(IActor)) ?? FrameworkTypes.Value.FirstOrDefault(t => t.Name == actor && typeof(IActor).IsAssignableFrom(t));
                Assert.True(type != null, name + " finds no " + (actor == "" ? "updater" : actor));
            }
        }

        [Fact]
        public void Every_command_is_named_by_a_description_on_the_widget_its_updater_works_on()
        {
            PathManager paths = Paths();
            var commands = Commands(paths);
            var named = new HashSet<string>();
            foreach (XmlNode node in Descriptions(paths).SelectMany(Elements).Where(n => Attr(n, AttributeName.Command) != null))
            {
                string name = Attr(node, AttributeName.Command);
                named.Add(name);
                if (!commands.TryGetValue(name, out XmlNode command) || node.Name == ElementName.Shortcut)
                {
                    continue;
                }
                Type updater = ProgramType(Attr(node, AttributeName.Updater) ?? Attr(command, AttributeName.Updater) ?? name + "Updater", typeof(IUpdater));
                for (Type t = updater; t != null; t = t.BaseType)
                {
                    // A list updater on a Linear builds the Linear's lists with its own command (UserCatalogList).
                    if (UpdatedWidget.TryGetValue(t.Name, out string expected) && !(node.Name == "Linear" && expected == "List"))
                    {
                        Type widget = typeof(IActor).Assembly.GetType("Talretec.Controls.Widgets." + (Made.TryGetValue(node.Name, out string made) ? made : node.Name));
                        Assert.True(widget != null && Kinds(widget).Contains(expected), name + " is a " + node.Name + ", its updater works on a " + expected);
                        break;
                    }
                }
            }

            // A few menu items are added by the code when the menu opens (contextMenu.Add(caption, "RemoveTheme")), and a few
            // lists are built by their gallery's updater with the command it gets by name (GetCommand("ThemeColorList"), CommandName = "LayoutList").
            named.UnionWith(Regex.Matches(Sources(), @"\.Add\(\s*\w+\s*,\s*""(\w+)""|(?:GetCommand\(|CommandName = )""(\w+)""").Cast<Match>().Select(m => m.Groups[1].Value + m.Groups[2].Value));
            Assert.Empty(commands.Keys.Where(c => !named.Contains(c)));
        }

        [Fact]
        public void The_context_menus_data_sources_and_shortcut_maps_the_code_reads_are_shipped()
        {
            PathManager paths = Paths();
            string code = Sources();
            XmlNode frame = XmlUtil.CreateXmlNodeByFilePath(paths.FrameUxXmlFilePath);

            var menus = new HashSet<string>(XmlUtil.CreateXmlNodeByFilePath(paths.DefaultAppContextMenuFilePath).ChildNodes.Cast<XmlNode>().Select(n => Attr(n, AttributeName.Id)));
            var opened = Regex.Matches(code, @"ContextMenuManager\.(?:Open|Load|LazyLoad)\(\s*""(\w+)""|menuMap\.Add\([^,]+,\s*""(\w+)""|(?:menuName|iConresID)\s*=\s*[^;]*?""(IDC_\w+)""")
                .Cast<Match>().Select(m => m.Groups.Cast<Group>().Skip(1).First(g => g.Success).Value);
            Assert.Empty(opened.Where(id => !menus.Contains(id)));

            var sources = new HashSet<string>(XmlUtil.CreateXmlNodeByFilePath(paths.DefaultAppDataSourceFilePath).ChildNodes.Cast<XmlNode>().Select(n => Attr(n, AttributeName.Name)));
            var read = Regex.Matches(code, @"DataSourceManager\.GetAt\(\s*""(\w+)""").Cast<Match>().Select(m => m.Groups[1].Value)
                .Concat(Elements(frame).Select(n => Attr(n, AttributeName.DataSource)).Where(s => s != null))
                .Concat(new[] { 123, 18 }.Select(Hsl.Util.HslAnimationUtil.GetPathTypeImageString));
            Assert.Empty(read.Where(name => !sources.Contains(name)));

            // Each map is kept under its mode (ShortCutManager adds them to a dictionary), and a
            // map the loader reads as the default one is dropped (ShortCutMapLoader.Load).
            var maps = XmlUtil.CreateXmlNodeByFilePath(paths.ShortcutUxXmlFilePath).ChildNodes.Cast<XmlNode>().ToList();
            var modes = maps.Select(Mode).ToList();
            Assert.DoesNotContain(ShortCutMode.Default, modes);
            Assert.Equal(modes.Count, modes.Distinct().Count());
            Assert.All(maps.SelectMany(m => m.ChildNodes.Cast<XmlNode>()), s =>
            {
                Assert.True(Enum.IsDefined(typeof(System.Windows.Input.Key), Attr(s, AttributeName.PrevKey)), Attr(s, AttributeName.PrevKey));
                Assert.All((Attr(s, AttributeName.Modifiers) ?? "Ctrl").Split('+'), k => Assert.Contains(k, new[] { "Ctrl", "Alt", "Shift" }));
            });
        }

        [Fact]
        public void Each_transition_gallery_item_sets_the_transition_its_updater_selects_it_for()
        {
            Type actor = ProgramType("TransitionListActor", typeof(IActor));
            var tables = (Dictionary<string, int[]>)actor.GetField("transitionTables", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Type updaterType = ProgramType("TransitionListUpdater", typeof(IUpdater));
            object updater = Activator.CreateInstance(updaterType);
            var groups = (Dictionary<string, int>)updaterType.GetField("transitionListMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(updater);
            MethodInfo itemIndex = updaterType.GetMethod("GetTransitionItemIndex", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Equal(groups.Keys.OrderBy(k => k), tables.Keys.OrderBy(k => k));
            foreach (var table in tables)
            {
                for (int item = 0; item < table.Value.Length; item++)
                {
                    Assert.Equal(item, itemIndex.Invoke(updater, new object[] { groups[table.Key], table.Value[item] }));
                }
            }
        }

        /// <summary>The plug-in pane's command stands on the Tool tab, and its actor opens the pane the frame loads.</summary>
        [Fact]
        public void The_plug_in_pane_opens_from_the_tool_tab()
        {
            Assert.Equal("IDC_ToolToolBox", ((XmlElement)Widgets("PlugInWorkspaceCall").Single().ParentNode).GetAttribute("id"));
            object actor = NewActor(Attr(Commands(Paths())["PlugInWorkspaceCall"], AttributeName.Actor));
            Assert.Equal(Pane("hshow_plugin_ws.xml").GetAttribute("id"), actor.GetType().GetProperty("WorkspaceId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(actor));
        }
    }
}
