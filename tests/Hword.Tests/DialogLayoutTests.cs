using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Hword.Dlg;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// Each dialog (and side pane) of the word processor finds, in the layout the framework loads
    /// for it, every widget its code looks up, as a widget of the kind the code casts it to. The
    /// layout is found and read as UxXmlLoader.LoadDialog does (DlgFileMap, then XmlUtil); the
    /// loader itself builds WPF widgets, so the elements are checked by the loader's element names
    /// instead. The lookups are read from 002's sources: Find("id"), Find(ItemId.id.ToString()),
    /// Find(nameof(ItemId.id)). The framework's User Config dialogs, which the word processor opens,
    /// are checked the same way.
    /// </summary>
    public class DialogLayoutTests
    {
        private static readonly string Source = Path.Combine(Path.GetDirectoryName(ThisFile()), "..", "..", "002_Hword", "src");

        // The framework's User Config dialog and its rename dialog, which the Tools tab opens.
        private static readonly string[] FrameworkDialogs = Directory.GetFiles(Path.Combine(Source, "..", "..", "011_Talretec", "src", "Frame", "Dlg"), "UserConfig*.cs");

        private static string ThisFile([CallerFilePath] string path = null)
        {
            return path;
        }

        private static readonly Regex Comment = new Regex(@"(""(?:\\.|[^""\\\n])*"")|//[^\n]*|/\*.*?\*/", RegexOptions.Singleline);
        private static readonly Regex ClassDecl = new Regex(@"\bclass\s+(\w+)\s*(?::\s*([\w.]+))?[^{;]*\{");
        private static readonly Regex Layout = new Regex(@":\s*base\s*\(\s*\w+\s*,\s*@?""(\w+\.xml)""");
        private static readonly Regex Lookup = new Regex(@"(?:\(\s*([\w.]+)\s*\)\s*)?(?:this\.)?\bFind\(\s*(?:""(\w+)""|(?:\w+\.)*ItemId\.(\w+)\.ToString\(\)|nameof\((?:\w+\.)*(\w+)\))\s*(?:,\s*\w+\s*)?\)(?:\s*(?:as|is)\s+([\w.]+))?");

        // The element a cast needs, where it is not the cast's own name (an absent entry: any element).
        private static readonly Dictionary<string, string[]> Elements = new Dictionary<string, string[]>
        {
            ["ITalretecCheckable"] = new[] { "Check" },
            ["ITalretecNumberEditable"] = new[] { "Spin", "SpinCombo", "Slider" },
            ["ITalretecTextEditable"] = new[] { "Edit", "Combo", "IncSearchCombo" },
            ["ITalretecTextable"] = new[] { "Edit", "Label", "Combo", "IncSearchCombo" },
            ["ITalretecSelectEditable"] = new[] { "Radio", "Combo", "List", "Button", "Tab" },
            ["Combo"] = new[] { "Combo", "IncSearchCombo" },
            ["Button"] = new[] { "Button", "DialogButton", "ColorButton" },
            ["MenuItemBase"] = new[] { "Button", "DialogButton", "ColorButton" },
            ["Password"] = new[] { "Edit" },
            ["Scroll"] = new[] { "VertScroll" },
        };

        private static readonly string[] Casts = { "Check", "Spin", "SpinCombo", "Edit", "List", "Radio", "Label", "Tab", "TabItem", "GroupBox", "Linear", "Grid",
            "TreeView", "TreeViewItem", "Bookmark", "ColorButton", "ColorPicker", "DialogButton", "IncSearchCombo", "DataGrid", "ListView", "Progress", "RichEdit", "Slider", "GradationSlider" };

        private sealed class Class
        {
            public string Base;
            public string Layout;
            public readonly List<Match> Lookups = new List<Match>();
        }

        private static readonly Lazy<Dictionary<string, Class>> Classes = new Lazy<Dictionary<string, Class>>(ReadClasses);

        private static Dictionary<string, Class> ReadClasses()
        {
            var classes = new Dictionary<string, Class>();
            foreach (string file in Directory.GetFiles(Source, "*.cs", SearchOption.AllDirectories).Concat(FrameworkDialogs))
            {
                // Comments out (strings kept), so that no word "class" in a comment opens a block.
                string text = Comment.Replace(File.ReadAllText(file), m => m.Groups[1].Success ? m.Value : " ");
                var spans = ClassDecl.Matches(text).Cast<Match>().Select(m => new { m, end = BlockEnd(text, m.Index + m.Length - 1) }).ToList();
                foreach (var span in spans)
                {
                    // A nested class's text belongs to the nested class only.
                    var body = new StringBuilder();
                    int pos = span.m.Index;
                    foreach (var inner in spans.Where(s => s.m.Index > span.m.Index && s.end <= span.end))
                    {
                        body.Append(text, pos, Math.Max(0, inner.m.Index - pos));
                        pos = Math.Max(pos, inner.end);
                    }
                    body.Append(text, pos, span.end - pos);
                    string name = span.m.Groups[1].Value;
                    if (!classes.TryGetValue(name, out Class c))
                    {
                        classes[name] = c = new Class();
                    }
                    c.Base = c.Base ?? (span.m.Groups[2].Success ? span.m.Groups[2].Value.Split('.').Last() : null);
                    Match layout = Layout.Match(body.ToString());
                    c.Layout = c.Layout ?? (layout.Success ? layout.Groups[1].Value : null);
                    c.Lookups.AddRange(Lookup.Matches(body.ToString()).Cast<Match>());
                }
            }
            return classes;
        }

        private static int BlockEnd(string text, int open)
        {
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                depth += text[i] == '{' ? 1 : text[i] == '}' ? -1 : 0;
                if (depth == 0)
                {
                    return i + 1;
                }
            }
            return text.Length;
        }

        private static IEnumerable<Class> Chain(Dictionary<string, Class> classes, string name)
        {
            for (Class c; name != null && classes.TryGetValue(name, out c); name = c.Base)
            {
                yield return c;
            }
        }

        /// <summary>
        /// The dialogs by the layout they load (a derived dialog without its own layout uses its
        /// base's), and the side panes by the id the workspace factory makes them for.
        /// </summary>
        public static IEnumerable<object[]> Dialogs()
        {
            var classes = Classes.Value;
            var dialogs = classes.Where(c => Chain(classes, c.Key).Any(x => x.Layout != null) && !c.Key.EndsWith("Preview"))
                .GroupBy(c => Chain(classes, c.Key).First(x => x.Layout != null).Layout)
                .Select(g => new object[] { g.Key, string.Join(",", g.Select(c => c.Key)) });
            string factory = File.ReadAllText(Path.Combine(Source, "HwordWorkspaceItemFactory.cs"));
            var panes = Regex.Matches(factory, @"case ""(\w+)"":\s*return new (\w+)\(").Cast<Match>()
                .Select(m => new object[] { m.Groups[1].Value, m.Groups[2].Value });
            return dialogs.Concat(panes);
        }

        /// <summary>
        /// The word processor's paths, as the framework sets them for Doc.exe in the test's folder.
        /// </summary>
        private static PathManager Paths()
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            var pathManager = new PathManager();
            pathManager.Init(null, "hoffice", "120", "Hword");
            return pathManager;
        }

        /// <summary>
        /// The dialog layout as UxXmlLoader.LoadDialog reads it (DlgFileMap, then XmlUtil).
        /// </summary>
        private static XmlNode LayoutRoot(DlgFileMap map, string layout)
        {
            DlgFileMap.Item item = map.GetItem(layout);
            Assert.True(item != null, layout + " is not shipped");
            XmlNode root = XmlUtil.CreateXmlNodeByFilePath(item.GetFullPath());
            Assert.True(root != null, layout + " is no XML");
            return root;
        }

        private static XmlNode Widget(XmlNode root, string id)
        {
            XmlNode widget = root.SelectNodes("descendant-or-self::*").Cast<XmlNode>().FirstOrDefault(e => e.Attributes[AttributeName.Id]?.Value == id);
            Assert.True(widget != null, "no " + id);
            return widget;
        }

        /// <summary>
        /// The captions of a combo's items, in the order ComboLoader adds them.
        /// </summary>
        private static List<string> Items(XmlNode root, string id)
        {
            return Widget(root, id).ChildNodes.Cast<XmlNode>().Where(n => n.Name == ElementName.Data).Select(n => n.Attributes[AttributeName.Caption].Value).ToList();
        }

        /// <summary>
        /// The ids of the radios of a radio's group (its siblings, as Radio.GetSiblings counts them).
        /// </summary>
        private static List<string> Group(XmlNode root, string id)
        {
            XmlNode radio = Widget(root, id);
            return radio.ParentNode.ChildNodes.Cast<XmlNode>().Where(n => n.Name == radio.Name).Select(n => n.Attributes[AttributeName.Id]?.Value).ToList();
        }

        /// <summary>
        /// The combos and option groups that dialogs select by index hold the items their code counts:
        /// Page Borders one kind and art border per SetItemData tag, Paragraph its line spacings, the
        /// text form field its six types, Tab Config its leaders in the leadID order and Watermark its
        /// three modes.
        /// </summary>
        [Fact]
        public void Combos_and_option_groups_hold_the_items_their_code_counts()
        {
            using (var map = new DlgFileMap(Paths()))
            {
                string borders = File.ReadAllText(Path.Combine(Source, "Dlg", "PageBordersDlg.cs"));
                Func<string, int> tags = combo => Regex.Matches(borders, @"(?<![\w.])" + Regex.Escape(combo) + @"\.SetItemData\(").Count;
                XmlNode page = LayoutRoot(map, "hword_table_outline_shadow_dlg.xml");
                Assert.Equal(24, tags("this.mBorderTypeCombo"));
                Assert.Equal(tags("this.mBorderTypeCombo"), Items(page, "IDC_COMBO_PageBordersKind").Count);
                Assert.Equal(tags("combo"), Items(page, "IDC_COMBO_LayoutWsKind").Count);
                Assert.Equal(tags("artBorderCombo"), Items(page, "IDC_COMBO_FillOverlay").Count);

                XmlNode para = LayoutRoot(map, "hword_paragraph_general_dlg.xml");
                List<string> spacing = Items(para, "IDC_COMBO_LineSpacing");
                Assert.Equal((int)ParaDlg.alineType.LINESPACING_2 + 1, spacing.Count);
                Assert.Equal("Exactly", spacing[(int)ParaDlg.alineType.LINESPACING_EXACT]);
                Assert.Equal(HwordDefine.HwordCoreDef.OUTLINELVLMAXCOUNT + 1, Items(para, "IDC_COMBO_OutlineLevel").Count);

                List<string> types = Items(LayoutRoot(map, "hword_ffdata_textinput_dlg.xml"), "IDC_Type");
                Assert.Equal(6, types.Count);
                Assert.Equal("Number", types[1]);

                // The leaders' ids in TabConfigDlg.ItemId order (None, Leader1, Leader3, Leader4, Leader2).
                List<string> leaders = Group(LayoutRoot(map, "hword_paragraph_tabconfig_dlg.xml"), "IDC_RADIO_None");
                Assert.Equal(new[] { nameof(TabConfigDlg.ItemId.IDC_None), nameof(TabConfigDlg.ItemId.IDC_Leader1), nameof(TabConfigDlg.ItemId.IDC_Leader3),
                    nameof(TabConfigDlg.ItemId.IDC_Leader4), nameof(TabConfigDlg.ItemId.IDC_Leader2) }.Select(n => "IDC_RADIO_" + n.Substring(4)), leaders);
                Assert.Equal((int)TabConfigDlg.leadID.LEAD_UPDOTS, leaders.IndexOf("IDC_RADIO_Leader2"));

                List<string> modes = Group(LayoutRoot(map, "hword_watermark_dlg.xml"), nameof(WaterMarkDlg.ItemId.IDC_RADIO_NoWaterMark));
                Assert.Equal((int)WaterMarkDlg.WatermarkType.TEXT_WATERMARK + 1, modes.Count);
            }
        }

        [Theory]
        [MemberData(nameof(Dialogs))]
        public void Layout_holds_every_widget_its_code_looks_up(string layout, string classNames)
        {
            PathManager pathManager = Paths();
            XmlNode root;
            using (var map = new DlgFileMap(pathManager))
            {
                if (layout.EndsWith(".xml"))
                {
                    root = LayoutRoot(map, layout);
                }
                else
                {
                    // A pane is the frame's workspace item of that id, described inline or in its source file.
                    XmlNode frame = XmlUtil.CreateXmlNodeByFilePath(pathManager.FrameUxXmlFilePath);
                    root = frame.ChildNodes.Cast<XmlNode>().Where(n => n.Name == ElementName.Workspace).SelectMany(w => w.ChildNodes.Cast<XmlNode>())
                        .Select(n => n.Attributes[AttributeName.Source] == null ? n : XmlUtil.CreateXmlNodeByFilePath(map.GetItem(n.Attributes[AttributeName.Source].Value).GetFullPath()))
                        .FirstOrDefault(n => n.Attributes[AttributeName.Id]?.Value == layout);
                    Assert.True(root != null, "no workspace item " + layout);
                }
            }

            var known = new HashSet<string>(typeof(ElementName).GetFields().Select(f => (string)f.GetValue(null)));
            known.UnionWith(Regex.Matches(File.ReadAllText(Path.Combine(Source, "HwordFrameEngine.cs")), @"NodeType\.Widget,\s*""(\w+)""").Cast<Match>().Select(m => m.Groups[1].Value));
            known.UnionWith(new[] { "IncSearchCombo", "FontNameCombo" });
            var elements = root.SelectNodes("descendant-or-self::*").Cast<XmlNode>().ToList();
            Assert.All(elements, e => Assert.Contains(e.Name, known));

            var classes = Classes.Value;
            foreach (Match lookup in classNames.Split(',').SelectMany(n => Chain(classes, n)).SelectMany(c => c.Lookups))
            {
                string id = new[] { 2, 3, 4 }.Select(g => lookup.Groups[g]).First(g => g.Success).Value;
                string cast = (lookup.Groups[1].Success ? lookup.Groups[1] : lookup.Groups[5]).Value.Split('.').Last();
                XmlNode widget = elements.FirstOrDefault(e => e.Attributes[AttributeName.Id]?.Value == id);
                Assert.True(widget != null, layout + " lacks " + id);
                string[] allowed = Elements.TryGetValue(cast, out string[] names) ? names : Casts.Contains(cast) || cast.EndsWith("Preview") ? new[] { cast } : null;
                Assert.True(allowed == null || allowed.Contains(widget.Name), layout + ": " + id + " is a " + widget.Name + ", the code takes a " + cast);
                Assert.True(cast != "Password" || widget.Attributes[AttributeName.IsPassword]?.Value == "true", layout + ": " + id + " is no password box");
            }
        }
    }
}
