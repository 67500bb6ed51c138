using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Hword.Actor.Chart;
using Hword.Actor.Shape;
using Hword.Updater.Format;
using Hword.Updater.Shape;
using HwordAppModule;
using HwordDefine.Default;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// The ribbon's and the object pane's lists and combos whose updaters only select an item and whose actors run
    /// the item picked by its place: each holds its items, as ComboLoader (Data children or a data source) and
    /// ListLoader (a data source) take them, in the number and order the updater and actor count them. The
    /// widgets are WPF; the descriptions are read, and the actors' and updaters' own code is run where it does not
    /// reach the WPF frame.
    /// </summary>
    public class ShapeAndPaneListTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly Lazy<Dictionary<string, XElement>> Sources = new Lazy<Dictionary<string, XElement>>(() =>
            FrameLayoutTests.Load(FrameLayoutTests.Paths.Value.DefaultAppDataSourceFilePath).Elements().ToDictionary(e => (string)e.Attribute("name")));

        internal static XElement Frame => FrameLayoutTests.Load(FrameLayoutTests.Paths.Value.FrameUxXmlFilePath);

        internal static XElement Pane => FrameLayoutTests.Load(Path.Combine(Path.GetDirectoryName(FrameLayoutTests.Paths.Value.FrameUxXmlFilePath.Replace('\\', Path.DirectorySeparatorChar)), "View", "hword_ws_object_property.xml"));

        internal static IEnumerable<XElement> Widgets(XElement root, string command, string id = null)
        {
            return root.Descendants().Where(e => (string)e.Attribute("command") == command && (id == null || (string)e.Attribute("id") == id));
        }

        /// <summary>
        /// A widget's item captions: its data source's, else (a combo) its own Data children.
        /// </summary>
        internal static List<string> Items(XElement widget)
        {
            string source = (string)widget.Attribute("dataSource");
            IEnumerable<XElement> data = source == null ? widget.Elements() : Sources.Value[source].Elements();
            return data.Where(e => e.Name.LocalName == "Data").Select(e => (string)e.Attribute("caption")).ToList();
        }

        internal static string Class(string file, string name)
        {
            string code = FrameLayoutTests.Source(file);
            int start = code.IndexOf("class " + name);
            Match next = new Regex(@"\n\s*(?:(?:internal|public|private)\s+)?class\s").Match(code, start + 6);
            return next.Success ? code.Substring(start, next.Index - start) : code.Substring(start);
        }

        internal static List<int> Numbers(string code, string pattern)
        {
            return Regex.Matches(code, pattern).Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToList();
        }

        private sealed class ArrowStart : ArrowStyleStartActor
        {
            public TalretecParameterSet Set(int item) => OnGetParameterSet(0, item);
            public int Action(int item) => OnGetActionId(0, item);
        }

        private sealed class ArrowEnd : ArrowStyleEndActor
        {
            public TalretecParameterSet Set(int item) => OnGetParameterSet(0, item);
            public int Action(int item) => OnGetActionId(0, item);
        }

        private sealed class TextShadow : TextShadowListActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
        }

        private sealed class Legend : LegendPositionActor
        {
            public int Engine(int item)
            {
                int group = 0;
                OnModifyIndex(null, null, ref group, ref item);
                return item;
            }
        }

        [Fact]
        public void The_change_shape_lists_hold_the_insert_shape_lists_shapes()
        {
            XElement frame = Frame;
            List<XElement> change = Widgets(frame, "ChangeShapeList").ToList();
            Assert.NotEmpty(change);
            var actor = new ChangeShapeListActor();
            typeof(ChangeShapeListActor).GetMethod("CreateShapeMap", Any).Invoke(actor, null);
            var groups = (Dictionary<string, int>)typeof(ChangeShapeListActor).GetField("shapeMap", Any).GetValue(actor);
            Assert.Equal(groups.Keys.OrderBy(k => k), change.Select(e => (string)e.Attribute("id")).OrderBy(k => k));
            foreach (XElement list in change)
            {
                string id = (string)list.Attribute("id");
                XElement insert = Widgets(frame, "InsertShapeList", id).Single();
                Assert.Equal((string)insert.Attribute("dataSource"), (string)list.Attribute("dataSource"));
                // The actor's groups are the insert groups after the lines, which shapes can't be changed to.
                Assert.Equal(Hword.Actor.Shape.InsertShapeMap.GetMap()[id] - 1, groups[id]);
                Assert.NotEmpty(Items(list));
            }
        }

        [Fact]
        public void The_line_ends_hold_the_arrowheads_and_sizes_their_updaters_select_and_a_pick_reaches_the_engine()
        {
            XElement pane = Pane;
            // ArrowStyleStartUpdater maps each stored arrowhead to one item of the combo.
            List<int> selected = Numbers(Class(Path.Combine("Updater", "Shape", "ArrowStyleStartUpdater.cs"), "ArrowStyleStartUpdater"), @"ret = (\d+);");
            foreach (string command in new[] { "ArrowStyleStart", "ArrowStyleEnd" })
            {
                List<string> items = Items(Widgets(pane, command).Single());
                Assert.Equal(6, items.Count);
                Assert.Equal(Enumerable.Range(0, items.Count), selected.OrderBy(i => i));
            }

            // The fourth arrowhead picked runs the line-end action with its place (item 513), kept by the document.
            HwordFrameProxy document = Document();
            foreach ((TalretecParameterSet set, int action) in new[] { (new ArrowStart().Set(3), new ArrowStart().Action(3)), (new ArrowEnd().Set(3), new ArrowEnd().Action(3)) })
            {
                Assert.True(document.ExecuteAction(action, set));
                TalretecParameterSet kept = new TalretecParameterSet(set.GetSetID());
                Assert.True(document.CreateAction(action).GetDefault(kept));
                Assert.Equal(3, kept.GetInt(513));
            }
            Assert.NotEqual(new ArrowStart().Action(3), new ArrowEnd().Action(3));

            // The ribbon's arrow list offers the same arrowheads; ArrowStyleListActor hands the engine's list change the
            // control's action and then the place picked, which the document keeps.
            Assert.Equal((string)Widgets(pane, "ArrowStyleStart").Single().Attribute("dataSource"), (string)Widgets(Frame, "ArrowStyleList").Single().Attribute("dataSource"));
            Assert.Contains("OnListChange(frame.FrameProxy, (int)ActionType.SetShapeOutlineLineArrowStyle, itemIndex)", Class(Path.Combine("Actor", "Shape", "ShapeAdjustListActor.cs"), "ArrowStyleListActor"));
            int arrows = (int)ActionType.SetShapeOutlineLineArrowStyle;
            Assert.True(HwordFrameWidgetEventHandleHelper.OnListChange(document, arrows, 3));
            TalretecParameterSet listed = new TalretecParameterSet(document.CreateAction(arrows).GetSetId());
            Assert.True(document.CreateAction(arrows).GetDefault(listed));
            Assert.Equal(3, listed.GetInt(0));

            // ArrowSizeUpdater: width x 3 + length, each of three, gives every item of the size combos once.
            var sizes = new ArrowSizeStartUpdater();
            MethodInfo index = typeof(ArrowSizeUpdater).GetMethod("GetArrowSizeIndex", Any);
            List<int> reached = (from w in Enumerable.Range(0, 3) from l in Enumerable.Range(0, 3) select (int)index.Invoke(sizes, new object[] { w, l })).ToList();
            foreach (string command in new[] { "ArrowSizeStart", "ArrowSizeEnd" })
            {
                Assert.Equal(Enumerable.Range(0, Items(Widgets(pane, command).Single()).Count), reached.OrderBy(i => i));
            }
        }

        [Fact]
        public void The_shape_and_text_outlines_share_their_caps_joins_compounds_dashes_and_widths()
        {
            XElement frame = Frame, pane = Pane;
            // The drawing model's line kinds (006 PenProperty.cs).
            string model = File.ReadAllText(Path.Combine(Root(), "006_Talretec", "src", "Talretec", "Model", "Drawing", "PenProperty.cs"));
            Func<string, int> members = name => Regex.Match(model, @"enum " + name + @"\s*\{([^}]*)\}").Groups[1].Value.Split(',').Count(m => m.Trim().Length > 0);
            var pairs = new[]
            {
                // caps and joins: three each (PenJoinActor's table); the shape's as its updaters rotate the stored value
                (Widgets(pane, "PenCap").Single(), Widgets(pane, "TextPenCap").Single(), 3),
                (Widgets(pane, "PenJoin").Single(), Widgets(pane, "TextPenJoin").Single(), Regex.Match(Class(Path.Combine("Actor", "Shape", "PenJoinActor.cs"), "PenJoinActor"), @"new int\[\] \{([^}]*)\}").Groups[1].Value.Split(',').Length),
                (Widgets(pane, "LineCompoundList").Single(), Widgets(pane, "TextCompoundDashSytleList").Single(), members("eCompoundStyle")),
                (Widgets(frame, "DashStyleList").Single(), Widgets(pane, "TextDashStyleList").Single(), members("eDashStyle")),
                (Widgets(frame, "PenWidthStyleList").Single(), Widgets(pane, "TextPenWidthStyleList").Single(),
                    ((float[])typeof(ArrowStyleListActor).GetField("penWidthValueArray", Any).GetValue(new ArrowStyleListActor())).Length),
            };
            foreach ((XElement shape, XElement text, int count) in pairs)
            {
                Assert.NotNull((string)shape.Attribute("dataSource"));
                Assert.Equal((string)shape.Attribute("dataSource"), (string)text.Attribute("dataSource"));
                Assert.Equal(count, Items(shape).Count);
            }
            foreach (string updater in new[] { "PenCapUpdater", "PenJoinUpdater" })
            {
                Assert.Equal(new[] { 0, 1, 2 }, Numbers(Class(Path.Combine("Updater", "Shape", updater + ".cs"), updater), @"ret = (\d+);").OrderBy(i => i));
            }
        }

        [Fact]
        public void The_effect_galleries_hold_the_presets_the_panes_effect_headers_pick()
        {
            XElement frame = Frame;
            // IDC_Effect1-5 of a zone's header pick presets of its gallery; the last one picked bounds the gallery.
            Func<string, string, int> reach = (file, name) => Numbers(Class(Path.Combine("Actor", "Shape", file), name), @"itemIndex = (\d+);").Max() + 1;
            string headers = "ShapeShadowZoneHeaderActor.cs";
            int outer = Math.Max(reach(headers, "ShapeShadowZoneHeaderActor"), reach(headers, "TextShadowZoneHeaderActor"));
            int reflection = Math.Max(reach(headers, "ShapeReflectionZoneHeaderActor"), reach("TextReflectionZoneHeaderActor.cs", "TextReflectionZoneHeaderActor"));
            var galleries = new[]
            {
                (Widgets(frame, "ShapeShadowList", "IDC_OuterShadow").Single(), outer), (Widgets(frame, "TextShadowList", "IDC_OuterShadow").Single(), outer),
                (Widgets(frame, "ShapeReflectionList").Single(), reflection), (Widgets(frame, "TextReflectionList").Single(), reflection),
                (Widgets(frame, "ShapeSoftEdgeList").Single(), reach(headers, "ShapeSoftEdgeZoneHeaderActor")),
                (Widgets(frame, "ShapeBevelList").Single(), reach(headers, "ShapeBevelZoneHeaderActor")),
            };
            Assert.Equal(9, outer);
            Assert.All(galleries, g => Assert.Equal(g.Item2, Items(g.Item1).Count));

            // The text shadow list reselects a preset in the group its actor picks it from.
            var shadow = new TextShadow();
            Assert.Equal(ShadowEffect.OUTER_SHADOW, shadow.Group("IDC_OuterShadow"));
            Assert.Equal(ShadowEffect.INNER_SHADOW, shadow.Group("IDC_InnerShadow"));
            Assert.Equal(ShadowEffect.PERSPECTIVE_SHADOW, shadow.Group("IDC_PerspectiveShadow"));

            // The inner and perspective presets, which no header picks: the shape's and the text's lists share theirs.
            foreach (string id in new[] { "IDC_InnerShadow", "IDC_PerspectiveShadow" })
            {
                XElement shape = Widgets(frame, "ShapeShadowList", id).Single();
                Assert.Equal((string)shape.Attribute("dataSource"), (string)Widgets(frame, "TextShadowList", id).Single().Attribute("dataSource"));
                Assert.NotEmpty(Items(shape));
            }
            // A pick in the perspective group reaches the text's and the shape's shadow presets (on a shape, or on another
            // selection) with its group.
            var shapeShadow = new ShapeShadowListActor();
            typeof(ShapeShadowListActor).GetMethod("CreateShapeMap", Any).Invoke(shapeShadow, null);
            int perspective = ((Dictionary<string, int>)typeof(ShapeShadowListActor).GetField("shapeMap", Any).GetValue(shapeShadow))["IDC_PerspectiveShadow"];
            Assert.Equal(shadow.Group("IDC_PerspectiveShadow"), perspective);
            HwordFrameProxy document = Document();
            foreach (int control in new[] { TalretecActionSet.kShadowPresetStyle, (int)ActionType.SetShapeShadow, (int)ActionType.SetActionShadow })
            {
                Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(document, control, perspective, 3));
                TalretecParameterSet kept = new TalretecParameterSet(document.CreateAction(control).GetSetId());
                Assert.True(document.CreateAction(control).GetDefault(kept));
                Assert.Equal((ShadowEffect.PERSPECTIVE_SHADOW, 3), (kept.GetInt(0), kept.GetInt(1)));
            }
        }

        [Fact]
        public void The_highlight_colours_and_the_table_border_styles_hold_one_item_per_colour_and_style_the_code_numbers()
        {
            XElement frame = Frame;
            MethodInfo colour = typeof(TextMarkerColorUpdater).GetMethod("IndexToColorInt", Any);
            List<uint> colours = Enumerable.Range(0, 64).Select(i => (uint)colour.Invoke(null, new object[] { i })).ToList();
            int numbered = colours.FindIndex(1, c => c == colours[0]);
            Assert.Equal(colours.Take(numbered).Distinct().Count(), numbered);
            Assert.Equal(numbered, Items(Widgets(frame, "TextMarkerColorList").Single()).Count);

            // TableDashStyleListActor pairs each style it numbers with a pen width.
            List<int> styles = Numbers(Class(Path.Combine("Actor", "Table", "TableDashStyleListActor.cs"), "TableDashStyleListActor"), @"case (\d+):");
            Assert.Equal(styles.Max() + 1, Items(Widgets(frame, "TableDashStyleList").Single()).Count);
        }

        [Fact]
        public void The_position_and_size_combos_hold_what_their_actors_send_and_their_updaters_select_it_again()
        {
            XElement pane = Pane;
            var anchors = new[]
            {
                ("HorizontalAbsolutePositionCombo", "HorizontalAbsolutePositionComboUpdater.cs"), ("HorizontalFitnessRelativeTo", "HorizontalFitnessRelativeToUpdater.cs"),
                ("HorizontalRelativePositionCombo", "HorizontalRelativePositionComboUpdater.cs"), ("HorizontalBookLayoutRelativeTo", "HorizontalBookLayoutRelativeToUpdater.cs"),
                ("VerticalAbsolutePositionCombo", "ShapeObjectLayoutUpdater.cs"), ("VerticalFitnessRelativeTo", "ShapeObjectLayoutUpdater.cs"),
                ("VerticalRelativePositionCombo", "ShapeObjectLayoutUpdater.cs"), ("ShapeRelativeHeightCombo", "ShapeRelativeHeightComboUpdater.cs"),
                ("ShapeRelativeWidthCombo", "ShapeRelativeWidthComboUpdater.cs"),
            };
            foreach ((string command, string file) in anchors)
            {
                // The actor's anchor for each item; the updater's item for each anchor.
                Dictionary<int, string> sent = Regex.Matches(Class(Path.Combine("Actor", "Shape", command + "Actor.cs"), command + "Actor"), @"case (\d+):\s*(?:\w+\s*=\s*)?[\w.]*AnchorValue\.(\w+)")
                    .Cast<Match>().ToDictionary(m => int.Parse(m.Groups[1].Value), m => m.Groups[2].Value);
                Dictionary<string, int> selected = Regex.Matches(Class(Path.Combine("Updater", "Shape", file), command + "Updater"), @"AnchorValue\.(\w+):\s*(?:\{\s*)?\w+\s*=\s*(\d+);")
                    .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value));
                Assert.Equal(sent.Count, Items(Widgets(pane, command).Single()).Count);
                Assert.All(sent, s => Assert.Equal(s.Key, selected[s.Value]));
            }

            // Vertical alignment: the actor stores item + 1, the updater maps the stored alignment back.
            string fitness = Class(Path.Combine("Updater", "Shape", "VerticalFitnessComboUpdater.cs"), "VerticalFitnessComboUpdater");
            Dictionary<string, int> align = Regex.Matches(fitness, @"AlignmentValue_Y_TYPE\.(\w+):\s*(?:\{\s*)?nIndex = (\d+);").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value));
            Assert.Equal(align.Count, Items(Widgets(pane, "VerticalFitnessCombo").Single()).Count);
            Assert.All(align, a => Assert.Equal(a.Value + 1, (int)Enum.Parse(typeof(AlignmentValue_Y_TYPE), a.Key)));

            // Ratio: the updater selects, for the ratio the actor gives an item, that item.
            List<string> ratios = Items(Widgets(pane, "ObjectSetRatioSize").Single());
            Dictionary<int, int> percent = Regex.Matches(Class(Path.Combine("Actor", "Shape", "ObjectSetRatioSizeActor.cs"), "ObjectSetRatioSizeActor"), @"case (\d+):\s*// \d+%\s*value = (\d+);")
                .Cast<Match>().ToDictionary(m => int.Parse(m.Groups[1].Value), m => int.Parse(m.Groups[2].Value));
            Assert.Equal(percent.Count, ratios.Count);
            Assert.All(percent, p => Assert.Equal(p.Key, (int)Enum.Parse(typeof(SelectRatioType), "SELECT_RATIO_" + p.Value)));
            Assert.All(percent, p => Assert.Equal(p.Value + "%", ratios[p.Key]));
        }

        [Fact]
        public void The_chart_pane_combos_hold_the_choices_their_actors_send()
        {
            XElement pane = Pane;
            // Legend: the actor sends each item's location; the updater selects that item for it.
            List<string> legend = Items(Widgets(pane, "LegendPosition").Single());
            Dictionary<string, int> selected = Regex.Matches(FrameLayoutTests.Source(Path.Combine("Updater", "Chart", "LegendPositionUpdater.cs")), @"eLegendPositionType\.(\w+): index = (\d+);")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value));
            var legendActor = new Legend();
            for (int item = 0; item < legend.Count; item++)
            {
                int location = legendActor.Engine(item);
                string name = Enum.GetName(typeof(HwordDefine.eLegendPositionType), location);
                Assert.Equal(name == null ? "None" : name.Substring("eLegendPosition".Length), legend[item]);
                Assert.Equal(item, name == null ? 0 : selected[name]);
            }

            // The other combos: up to the last item their updaters select (those without one: the last their actors name).
            string settings = Path.Combine("Updater", "Chart", "Chart.ChartPanel.Setting.cs"), trendlines = Path.Combine("Actor", "Chart", "ChartAnalyzeLineWorkspaceActorEx.cs");
            var combos = new[]
            {
                ("PlotSeriesOn", settings, "PlotSeriesOnUpdater", @"pos = (\d+);"), ("MarkerTypes", settings, "MarkerTypesUpdater", @"pos = (\d+);"),
                ("AxisCrossesCategory", settings, "AxisCrossesCategoryUpdater", @"pos = (\d+);"), ("AxisCrossesDate", settings, "AxisCrossesDateUpdater", @"pos = (\d+);"),
                ("AxisTypes", settings, "AxisTypesUpdater", @"pos = (\d+);"), ("AxisPosition", settings, "AxisPositionUpdater", @"pos = (\d+);"),
                ("IntervalBetweenLables", settings, "IntervalBetweenLablesUpdater", @"pos = (\d+);"),
                ("TrendlineType", trendlines, "TrendlineTypeActor", @"itemIndex == (\d+)"), ("TrendlineName", trendlines, "TrendlineNameActor", @"itemIndex == (\d+)"),
            };
            foreach ((string command, string file, string code, string pattern) in combos)
            {
                int count = Numbers(Class(file, code), pattern).Max() + 1;
                Assert.All(Widgets(pane, command), w => Assert.Equal(count, Items(w).Count));
            }
            // The value axis crosses where the category and date axes do (AxisCrossesValueActor: 0, 3, 1 as they).
            Assert.Equal((string)Widgets(pane, "AxisCrossesCategory").Single().Attribute("dataSource"), (string)Widgets(pane, "AxisCrossesValue").Single().Attribute("dataSource"));

            // Marker format: the updater selects the marker type itself, 0-9 (10 and 11 select the first).
            Assert.Equal(10, Items(Widgets(pane, "MarkerFormat").Single()).Count);
            Assert.Contains("markertype == 10", Class(settings, "MarkerFormatUpdater"));
        }

        [Fact]
        public void The_background_gradient_and_the_text_direction_lists_hold_what_their_actors_send()
        {
            XElement frame = Frame, pane = Pane;
            List<int> gradients = Numbers(Class(Path.Combine("Actor", "Page", "actorPage.cs"), "BackgroundFillGradientDirectionActor"), @"case (\d+):");
            Assert.Equal(gradients.Max() + 1, Items(Widgets(frame, "BackgroundFillGradientDirection").Single()).Count);

            // The text box's direction: item 0 and the four the actor renumbers, which the updater maps back.
            Dictionary<int, int> sent = Regex.Matches(Class(Path.Combine("Actor", "Shape", "ShapeTextDirectionActor.cs"), "ShapeTextDirectionActor"), @"case (\d+):\s*selectedIndex = (\d+);")
                .Cast<Match>().ToDictionary(m => int.Parse(m.Groups[1].Value), m => int.Parse(m.Groups[2].Value));
            Dictionary<int, int> selected = Regex.Matches(Class(Path.Combine("Updater", "Shape", "ShapeTextDirectionUpdater.cs"), "ShapeTextDirectionUpdater"), @"case (\d+):\s*(?:\{\s*)?flowType = (\d+);")
                .Cast<Match>().ToDictionary(m => int.Parse(m.Groups[1].Value), m => int.Parse(m.Groups[2].Value));
            Assert.All(sent, s => Assert.Equal(s.Key, selected[s.Value]));
            List<XElement> combos = Widgets(frame, "ShapeTextDirection").Concat(Widgets(pane, "ShapeTextDirection")).ToList();
            Assert.Equal(2, combos.Count);
            Assert.All(combos, c => Assert.Equal("IDD_ShapeTextDirection", (string)c.Attribute("dataSource")));
            Assert.Equal(sent.Count + 1, Items(combos[0]).Count);
        }
    }
}
