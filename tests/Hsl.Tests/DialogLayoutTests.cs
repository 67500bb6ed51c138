using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Office.Dlg;
using Talretec.Util;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// Each dialog of the presentation program, and each side pane its commands open, finds in the
    /// layout the framework loads for it every widget its code looks up, as a widget of the type the
    /// code casts it to. The layout is found and read as UxXmlLoader.LoadDialog does (DlgFileMap,
    /// then XmlUtil); the loaders build WPF widgets, which do not run here, so each element is
    /// checked by the loader's element names and the widget class its loader creates. The lookups
    /// are read from 014's sources (and the 011 dialogs they derive from).
    /// </summary>
    public class DialogLayoutTests
    {
        private static readonly string Root = Path.Combine(Path.GetDirectoryName(ThisFile()), "..", "..");
        private static readonly string Source = Path.Combine(Root, "014_Hsl", "src");

        private static string ThisFile([CallerFilePath] string path = null) => path;

        private static readonly Regex Comment = new Regex(@"(@""(?:""""|[^""])*""|""(?:\\.|[^""\\\n])*"")|//[^\n]*|/\*.*?\*/", RegexOptions.Singleline);
        private static readonly Regex ClassDecl = new Regex(@"\bclass\s+(\w+)\s*(?::\s*([\w.]+))?[^{;]*\{");
        private static readonly Regex Layout = new Regex(@":\s*base\s*\(\s*\w+\s*,\s*@?""(\w+\.xml)""");
        private static readonly Regex Lookup = new Regex(@"(?:\(\s*([\w.]+)\s*\)\s*)?(?:[\w.]+\.)?\bFind\(\s*(?:@?""(\w+)""|(?:\w+\.)*(\w+)\.ToString\(\)|nameof\((?:\w+\.)*(\w+)\)|(?:\w+\.)*ControlId\.(\w+))\s*(?:,\s*\w+\s*)?\)\s*(?:(?:as|is(?:\s+not)?)\s+([\w.]+))?");

        // The widget class each framework element's loader creates (the element's own name where absent).
        private static readonly Dictionary<string, string> Widgets = new Dictionary<string, string>
        {
            ["AttrGrid"] = "AttributeGrid", ["HwndWidget"] = "HwndHostWidget", ["WebBrowser"] = "WebBrowserCtrl",
        };

        private static readonly Regex TypeDecl = new Regex(@"\b(?:class|interface)\s+(\w+)\s*(?::\s*([^{]+))?\{");

        // Each framework type with its base class and interfaces, read from 004's and 011's sources
        // (the widget classes wrap WPF controls, which Mono cannot load, so they are not reflected on).
        private static readonly Lazy<Dictionary<string, string[]>> Bases = new Lazy<Dictionary<string, string[]>>(() =>
            new[] { Path.Combine(Root, "004_TalretecFoundationInterface"), Path.Combine(Root, "011_Talretec", "src") }
                .SelectMany(d => Directory.GetFiles(d, "*.cs", SearchOption.AllDirectories))
                .SelectMany(f => TypeDecl.Matches(Comment.Replace(File.ReadAllText(f), m => m.Groups[1].Success ? m.Value : " ")).Cast<Match>())
                .GroupBy(m => m.Groups[1].Value)
                .ToDictionary(g => g.Key, g => g.SelectMany(m => m.Groups[2].Value.Split(',')).Select(b => Regex.Replace(b, @"<.*|\bwhere\b.*", "").Trim().Split('.').Last()).Where(b => b != "").ToArray()));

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
            var files = Directory.GetFiles(Source, "*.cs", SearchOption.AllDirectories)
                .Concat(Directory.GetFiles(Path.Combine(Root, "011_Talretec", "src", "Office", "Dlg"), "*.cs"));
            foreach (string file in files)
            {
                string text = Comment.Replace(File.ReadAllText(file), m => m.Groups[1].Success ? m.Value : " ");
                foreach (Match decl in ClassDecl.Matches(text))
                {
                    // The class's whole block: the lookups of a nested helper class count for the class holding it.
                    int end = BlockEnd(text, decl.Index + decl.Length - 1);
                    string body = text.Substring(decl.Index, end - decl.Index);
                    if (!classes.TryGetValue(decl.Groups[1].Value, out Class c))
                    {
                        classes[decl.Groups[1].Value] = c = new Class();
                    }
                    c.Base = c.Base ?? (decl.Groups[2].Success ? decl.Groups[2].Value.Split('.').Last() : null);
                    Match layout = Layout.Match(body);
                    c.Layout = c.Layout ?? (layout.Success ? layout.Groups[1].Value : null);
                    c.Lookups.AddRange(Lookup.Matches(body).Cast<Match>());
                }
            }
            return classes;
        }

        private static int BlockEnd(string text, int open)
        {
            for (int i = open, depth = 0; i < text.Length; i++)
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
        /// 014's dialogs by the layout they load, and the side panes by id: those the workspace
        /// factory makes (with their class) and those the workspace commands open.
        /// </summary>
        public static IEnumerable<object[]> Dialogs()
        {
            var classes = Classes.Value;
            var own = new HashSet<string>(Directory.GetFiles(Source, "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => ClassDecl.Matches(File.ReadAllText(f)).Cast<Match>().Select(m => m.Groups[1].Value)));
            var dialogs = classes.Where(c => own.Contains(c.Key) && Chain(classes, c.Key).Any(x => x.Layout != null))
                .GroupBy(c => Chain(classes, c.Key).First(x => x.Layout != null).Layout)
                .Select(g => new object[] { g.Key, string.Join(",", g.Select(c => c.Key)) });
            string factory = Comment.Replace(File.ReadAllText(Path.Combine(Source, "Controls", "HslWorkspaceItemFactory.cs")), m => m.Groups[1].Success ? m.Value : " ");
            var panes = Regex.Matches(factory, @"case ""(\w+)"":\s*workspaceItem = new (\w+)\(").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            foreach (string file in Directory.GetFiles(Path.Combine(Source, "Actor"), "*.cs", SearchOption.AllDirectories))
            {
                foreach (Match opened in Regex.Matches(File.ReadAllText(file), @"WorkspaceId\s*=\s*""(\w+)"""))
                {
                    panes[opened.Groups[1].Value] = panes.TryGetValue(opened.Groups[1].Value, out string name) ? name : "";
                }
            }
            return dialogs.Concat(panes.Select(p => new object[] { p.Key, p.Value }));
        }

        private static string Plain(string name)
        {
            return Regex.Replace(name.Split('.').Last(), "^(Lannelia|Hsl)", "");
        }

        private static IEnumerable<string> Registered(string file)
        {
            return Regex.Matches(File.ReadAllText(file), @"NodeType\.Widget,\s*""(\w+)""").Cast<Match>().Select(m => m.Groups[1].Value);
        }

        private static HashSet<string> Names(string type)
        {
            var names = new HashSet<string>();
            var open = new Stack<string>(new[] { type });
            while (open.Count > 0)
            {
                string name = open.Pop();
                if (names.Add(name) && Bases.Value.TryGetValue(name, out string[] bases))
                {
                    foreach (string b in bases) open.Push(b);
                }
            }
            return names;
        }

        /// <summary>
        /// The captions of a dialog combo's items, read as ComboLoader takes them: every element child but the
        /// compatibility options, in document order.
        /// </summary>
        private static List<string> Items(string layout, string id)
        {
            using (var map = new DlgFileMap(Paths()))
            {
                XmlNode combo = XmlUtil.CreateXmlNodeByFilePath(map.GetItem(layout).GetFullPath()).SelectNodes("descendant::*").Cast<XmlNode>()
                    .First(e => e.Attributes[AttributeName.Id]?.Value == id);
                return combo.ChildNodes.Cast<XmlNode>().Where(n => n.NodeType == XmlNodeType.Element && n.Name != ElementName.CompatOptions)
                    .Select(n => n.Attributes[AttributeName.Caption]?.Value).ToList();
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
                    DlgFileMap.Item item = map.GetItem(layout);
                    Assert.True(item != null, layout + " is not shipped");
                    root = XmlUtil.CreateXmlNodeByFilePath(item.GetFullPath());
                }
                else
                {
                    // A pane is the frame's workspace item of that id, inline or in its source file.
                    XmlNode frame = XmlUtil.CreateXmlNodeByFilePath(pathManager.FrameUxXmlFilePath);
                    root = frame.ChildNodes.Cast<XmlNode>().Where(n => n.Name == ElementName.Workspace).SelectMany(w => w.ChildNodes.Cast<XmlNode>())
                        .Select(n => n.Attributes[AttributeName.Source] == null ? n : XmlUtil.CreateXmlNodeByFilePath(map.GetItem(n.Attributes[AttributeName.Source].Value)?.GetFullPath()))
                        .FirstOrDefault(n => n?.Attributes[AttributeName.Id]?.Value == layout);
                }
                Assert.True(root != null, "no layout " + layout);
            }

            // The loader's element names, the office widgets 011 registers, and the presentation widgets 014 registers.
            var framework = new HashSet<string>(typeof(ElementName).GetFields().Select(f => (string)f.GetValue(null)));
            framework.UnionWith(Registered(Path.Combine(Root, "011_Talretec", "src", "Office", "Controls", "LoaderRegister.cs")));
            var known = new HashSet<string>(framework.Concat(Registered(Path.Combine(Source, "HslFrameEngine.cs"))));
            var elements = root.SelectNodes("descendant-or-self::*").Cast<XmlNode>().ToList();
            Assert.All(elements, e => Assert.Contains(e.Name, known));

            var castable = new HashSet<string>(framework.Select(e => Widgets.TryGetValue(e, out string t) ? t : e).SelectMany(Names).Where(Bases.Value.ContainsKey));
            var classes = Classes.Value;
            foreach (Match lookup in classNames.Split(',').SelectMany(n => Chain(classes, n)).SelectMany(c => c.Lookups))
            {
                string id = new[] { 2, 3, 4, 5 }.Select(g => lookup.Groups[g]).First(g => g.Success).Value;
                XmlNode widget = elements.FirstOrDefault(e => e.Attributes[AttributeName.Id]?.Value == id);
                Assert.True(widget != null, layout + " lacks " + id);

                // The cast must hold for the widget class the element's loader creates (a widget of 003/014: by its name).
                string cast = Plain((lookup.Groups[1].Success ? lookup.Groups[1] : lookup.Groups[6]).Value);
                bool fits = framework.Contains(widget.Name)
                    ? !castable.Contains(cast) || Names(Widgets.TryGetValue(widget.Name, out string type) ? type : widget.Name).Contains(cast)
                    : cast == "" || cast == Plain(widget.Name) || Names("Widget").Contains(cast);
                Assert.True(fits, layout + ": " + id + " is a " + widget.Name + ", the code takes a " + cast);
            }
        }

        /// <summary>
        /// The combos the dialogs select by index and never fill hold the items their code counts: page setup's
        /// document types (the actor turns each engine size type, and widescreen, into one of them, and an item
        /// reaches the engine as its size type), Save PDF settings' qualities (each reaches the engine's PDF set
        /// through the dialog's converter; the print dialog's quality entries), Options' display units (the
        /// engine's unit is the index plus one, UnitType's length units), the save formats (SaveConfigDlg.OnOK:
        /// pptx, ppt, show), 3D rendering (on, DisableUse3DRender) and print effects (skip or not), the show's
        /// stamps (ten built in, then the user's picture) and slide preview mode (off, on), and the pictures-per-slide
        /// layouts of a multi-picture insert.
        /// </summary>
        [Fact]
        public void Combos_hold_the_items_their_code_counts()
        {
            // Page setup, through its actor (PageSetupDlgActor, made without its constructor, which reaches WPF): the
            // engine's size type to the combo's index and back.
            Type actorType = typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.Format.PageSetupDlgActor", true);
            object actor = FormatterServices.GetUninitializedObject(actorType);
            Func<string, TalretecParameterSet, TalretecParameterSet> run = (name, set) =>
            {
                actorType.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(actor, new object[] { set });
                return set;
            };
            Func<int, int, int> toDlg = (type, width) =>
            {
                var set = new TalretecParameterSet(0);
                set.SetUInt(0, 6, type);
                set.SetUInt(1, 8, width);
                set.SetUInt(2, 8, 6858000);
                return run("OnUpdateDlgSet", set).GetUInt(0);
            };
            List<string> docTypes = Items("hshow_page_setup_dlg.xml", "IDC_DocType");
            var indexes = Enum.GetValues(typeof(HslDef.ST_SlideSizeType)).Cast<int>().Select(t => toDlg(t, 9144000))
                .Append(toDlg((int)HslDef.ST_SlideSizeType.ST_SlideSizeType_custom, 12192000));
            Assert.Equal(Enumerable.Range(0, docTypes.Count), indexes.Distinct().OrderBy(i => i));
            var a4 = new TalretecParameterSet(0);
            a4.SetUInt(28672, 6, docTypes.FindIndex(c => c.StartsWith("A4 ")));
            Assert.Equal((int)HslDef.ST_SlideSizeType.ST_SlideSizeType_A4, run("OnUpdateEngineSet", a4).GetUInt(28672));

            // Save PDF settings, through the dialog's converter: the last quality reaches the engine's PDF set.
            List<string> qualities = Items("hshow_save_pdf_setting_dlg.xml", "IDC_SaveQuality");
            Assert.Equal(Enum.GetNames(typeof(PrintSetOption)).Length, qualities.Count);
            var converter = (IParameterSetConverter)Activator.CreateInstance(
                typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.File.SavePDFSettingDlgActor+SavePDFSettingDlgParameterSetConvert", true), 0, 9);
            var dlg = new TalretecParameterSet(0);
            dlg.SetUInt((int)HDEngineSet.eHDSetId.eHWPParam_nDocumentImageQuality, 8, qualities.Count - 1);
            Assert.Equal(qualities.Count - 1, converter.ToEngineSet(dlg).GetItemSet((int)HDEngineSet.eHDEngineSetId.HWPParam_PdfSaveSetting)
                .GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_nDocumentImageQuality));

            var counted = new[]
            {
                ("hshow_config_dlg.xml", "IDC_DisplayUnit", UnitType.Geup - UnitType.Milimeter + 1),
                ("hshow_config_dlg.xml", "IDC_SaveFileFormatCombo", 3),
                ("hshow_save_config_dlg.xml", "IDC_SaveFileFormatCombo", 3),
                ("hshow_config_dlg.xml", "IDC_3DShapeRendering", 2),
                ("hshow_config_dlg.xml", "IDC_PrintSkipEffect", 2),
                ("hshow_setup_show_dlg.xml", "IDC_Stamp1List", 11),
                ("hshow_setup_show_dlg.xml", "IDC_Stamp2List", 11),
                ("hshow_setup_show_dlg.xml", "IDC_ShowPreviewSliderMode", 2),
                ("hshow_insert_multi_image_option_dlg.xml", "IDC_InsertLayout", 3),
            };
            Assert.All(counted, c => Assert.True(Items(c.Item1, c.Item2).Count == c.Item3, c.Item1 + ": " + c.Item2));
        }

        /// <summary>
        /// The captions of the data source a layout's list (by id or command) is bound to, as ListLoader and
        /// DataSourceLoader take them: the element children of the data source its dataSource attribute names.
        /// </summary>
        private static List<string> ListItems(string layout, string id)
        {
            PathManager paths = Paths();
            using (var map = new DlgFileMap(paths))
            {
                string file = layout == null ? paths.FrameUxXmlFilePath : map.GetItem(layout).GetFullPath();
                XmlNode list = XmlUtil.CreateXmlNodeByFilePath(file).SelectNodes("descendant::*").Cast<XmlNode>()
                    .First(e => (e.Attributes[AttributeName.Id] ?? e.Attributes[AttributeName.Command])?.Value == id);
                string name = list.Attributes[AttributeName.DataSource]?.Value;
                XmlNode source = XmlUtil.CreateXmlNodeByFilePath(paths.DefaultAppDataSourceFilePath).ChildNodes.Cast<XmlNode>()
                    .FirstOrDefault(n => name != null && n.Attributes?[AttributeName.Name]?.Value == name);
                return source == null ? new List<string>() : source.ChildNodes.Cast<XmlNode>().Where(n => n.NodeType == XmlNodeType.Element)
                    .Select(n => n.Attributes[AttributeName.Caption]?.Value).ToList();
            }
        }

        /// <summary>
        /// The lists the dialogs select by index hold the items their code counts: each "more effects" dialog's
        /// four lists as many effects as the engine counts in that group (AnimationEtcBaseDlgActor adds the
        /// groups before a list to the index it hands on), past every item the dialog greys out; the theme show
        /// lists the numbers SetupThemeShowDlg gives them (media 1-3, seasons 4-7, others 8-13, custom 0); the
        /// Animation tab's repeat list the actor's three repeats; the effect dialog's audio groups a radio for the
        /// index that enables each one's spin.
        /// </summary>
        [Fact]
        public void Lists_hold_the_items_their_code_counts()
        {
            // Per kind, each list's count past the highest item AnimationEtcBaseDlg.InitDisableMap greys out (the
            // basic list at least the one OnInitDialog selects).
            string[] lists = { "IDC_BaseEffectList", "IDC_SoftEffectList", "IDC_MildEffectList", "IDC_SpectacularEffectList" };
            foreach (var (layout, kind, least) in new[]
            {
                ("appear", HslAnimationDef.AnimationType.AnimationTypeAppear, new[] { 1, 2, 10, 17 }),
                ("emphasis", HslAnimationDef.AnimationType.AnimationTypeImpose, new[] { 8, 14, 6, 5 }),
                ("finish", HslAnimationDef.AnimationType.AnimationTypeDisappear, new[] { 1, 2, 10, 17 }),
                ("movepath", HslAnimationDef.AnimationType.AnimationTypeMotion, new[] { 1, 1, 1, 1 }),
            })
            {
                for (int group = 0; group < lists.Length; group++)
                {
                    int count = ListItems("hshow_animation_" + layout + "_etc_dlg.xml", lists[group]).Count;
                    Assert.True(count >= least[group] && count == HslAppModule.HslActionUtil.GetGroupAnimationCount((int)kind, group), layout + ": " + lists[group]);
                }
            }

            var counted = new[]
            {
                ("hshow_setup_theme_show_dlg.xml", "IDC_ThemeShowMedia", 3),
                ("hshow_setup_theme_show_dlg.xml", "IDC_ThemeShowSeason", 4),
                ("hshow_setup_theme_show_dlg.xml", "IDC_ThemeShowOthers", 6),
                ("hshow_setup_theme_show_dlg.xml", "IDC_ThemeShowCustom", 1),
                (null, "AnimationOptionRepeatList", 3),
            };
            Assert.All(counted, c => Assert.True(ListItems(c.Item1, c.Item2).Count == c.Item3, c.Item2));

            Func<string, int> radios = id =>
            {
                using (var map = new DlgFileMap(Paths()))
                {
                    XmlNode first = XmlUtil.CreateXmlNodeByFilePath(map.GetItem("hshow_animation_effect_config_dlg.xml").GetFullPath()).SelectNodes("descendant::*").Cast<XmlNode>()
                        .First(e => e.Attributes[AttributeName.Id]?.Value == id);
                    return first.ParentNode.ChildNodes.Cast<XmlNode>().Count(n => n.Name == "Radio");
                }
            };
            Assert.True((int)HslDef.AnimationEffectAudioPlay.DistinctClicked > 0 && (int)HslDef.AnimationEffectAudioPlay.DistinctClicked < radios("IDC_AudioStart"));
            Assert.True((int)HslDef.AnimationEffectAudioStop.SlideShowEnd > 0 && (int)HslDef.AnimationEffectAudioStop.SlideShowEnd < radios("IDC_AudioEndClick"));
        }
    }
}
