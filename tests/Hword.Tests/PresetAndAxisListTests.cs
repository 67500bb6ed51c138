using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Hword.Actor;
using Hword.Actor.Chart;
using Hword.Actor.Review;
using Hword.Actor.Shape;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;
using static Hword.Tests.ShapeAndPaneListTests;

namespace Hword.Tests
{
    /// <summary>
    /// The ribbon's and the object pane's lists whose actors hand the picked place on to the engine and whose code counts
    /// no item: each holds its items (shared between the lists of the same items), and a pick reaches the engine as its
    /// actor builds it and is kept on the document. The actors' runs reach the WPF frame, so their own hooks build what
    /// they send, joined to their command as HwordActor.OnInit joins them.
    /// </summary>
    public class PresetAndAxisListTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private sealed class OtherStyle : ShapeAnotherStyleListActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
        }

        private sealed class Transform : TextTransformListActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
        }

        private sealed class Wrapping : WrappingTextActor
        {
            public TalretecParameterSet Set(int item) => OnGetParameterSet(0, item);
        }

        private sealed class Brightness : PictureBrightnessListActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
        }

        private sealed class Contrast : PictureContrastListActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
        }

        private sealed class Border : PictureBorderStyleListActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
            public ParameterType Kind => ParameterType;
        }

        private sealed class Units : DisplayUnitsActor
        {
            public TalretecParameterSet Set(int item) => OnGetParameterSet(0, item);
        }

        private sealed class MajorTick : AxisMajorTickActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
            public TalretecParameterSet Set(int group, int item) => OnGetParameterSet(group, item);
        }

        private sealed class MinorTick : AxisMinorTickActor
        {
            public int Group(string id) => OnGetGroupIndex(id);
            public TalretecParameterSet Set(int group, int item) => OnGetParameterSet(group, item);
        }

        /// <summary>
        /// The actor joined to its command: the table's action and set (the action's set where the table names none).
        /// </summary>
        private static T Joined<T>(T actor, string command, HwordFrameProxy document) where T : HwordActor
        {
            HwordCommand configured = Configured(command);
            typeof(HwordActor).GetProperty("ActionId", Any).SetValue(actor, configured.ActionId);
            int set = configured.ParameterSetId > 0 ? configured.ParameterSetId : document.CreateAction(configured.ActionId).GetSetId();
            typeof(HwordActor).GetProperty("SetId", Any).SetValue(actor, set);
            return actor;
        }

        private static int ActionOf(HwordActor actor)
        {
            return (int)typeof(HwordActor).GetProperty("ActionId", Any).GetValue(actor);
        }

        /// <summary>
        /// Runs the action with the set on the document and gives back what the document keeps for it.
        /// </summary>
        private static TalretecParameterSet Kept(HwordFrameProxy document, int action, TalretecParameterSet set)
        {
            Assert.True(document.ExecuteAction(action, set));
            TalretecParameterSet kept = new TalretecParameterSet(document.CreateAction(action).GetSetId());
            Assert.True(document.CreateAction(action).GetDefault(kept));
            return kept;
        }

        /// <summary>
        /// A gallery pick as OnGroupItemSelected hands it to the engine, and what the document keeps of it.
        /// </summary>
        private static (int Group, int Item) Picked(HwordFrameProxy document, int control, int group, int item)
        {
            Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(document, control, group, item));
            TalretecParameterSet kept = new TalretecParameterSet(document.CreateAction(control).GetSetId());
            Assert.True(document.CreateAction(control).GetDefault(kept));
            return (kept.GetInt(0), kept.GetInt(1));
        }

        [Fact]
        public void The_other_shape_styles_list_holds_styles_and_a_pick_reaches_the_engine_as_an_action_style()
        {
            Assert.NotEmpty(Items(Widgets(Frame, "ShapeAnotherStyleList").Single()));
            // ShapeAnotherStyleListActor: the pick in group 0 goes to the action style control.
            string actor = Class(Path.Combine("Actor", "Shape", "ShapeAdjustListActor.cs"), "ShapeAnotherStyleListActor");
            Assert.Contains("(int)ActionType.SetActionStyle, groupIndex, itemIndex", actor);
            int group = new OtherStyle().Group(null);
            Assert.Equal((group, 3), Picked(Document(), (int)ActionType.SetActionStyle, group, 3));
        }

        [Fact]
        public void The_text_transform_lists_of_the_ribbon_and_the_pane_share_the_warps_and_paths_their_actor_groups()
        {
            XElement frame = Frame, pane = Pane;
            var transform = new Transform();
            HwordFrameProxy document = Document();
            // TextTransformListUpdater selects in a list the kind of warp that is its actor's group.
            var kinds = new Dictionary<string, HwordPresetTextWarpType>
            {
                ["IDC_TextTransformWarpList"] = HwordPresetTextWarpType.PRESET_TEXT_WARPTYPE_TEXURE,
                ["IDC_TextTransformFollowPathList"] = HwordPresetTextWarpType.PRESET_TEXT_WARPTYPE_PATH,
            };
            foreach (KeyValuePair<string, HwordPresetTextWarpType> kind in kinds)
            {
                XElement ribbon = Widgets(frame, "TextTransformList", kind.Key).Single();
                Assert.Equal((string)ribbon.Attribute("dataSource"), (string)Widgets(pane, "TextTransformList", kind.Key).Single().Attribute("dataSource"));
                Assert.NotEmpty(Items(ribbon));
                Assert.Contains("HwordPresetTextWarpType." + kind.Value + " && id == \"" + kind.Key + "\"", FrameLayoutTests.Source(Path.Combine("Updater", "Shape", "TextTransformListUpdater.cs")));
                int group = transform.Group(kind.Key);
                Assert.Equal((int)kind.Value, group);
                Assert.Equal((group, 3), Picked(document, TalretecTextActionSet.kTextWarpingApply, group, 3));
            }
            Assert.NotEqual((string)Widgets(frame, "TextTransformList", "IDC_TextTransformWarpList").Single().Attribute("dataSource"),
                (string)Widgets(frame, "TextTransformList", "IDC_TextTransformFollowPathList").Single().Attribute("dataSource"));
        }

        [Fact]
        public void The_wrapping_text_combos_share_their_items_and_a_pick_is_kept_as_the_wrap_type()
        {
            XElement ribbon = Widgets(Frame, "WrappingText").Single();
            Assert.Equal((string)ribbon.Attribute("dataSource"), (string)Widgets(Pane, "WrappingText").Single().Attribute("dataSource"));
            int count = Items(ribbon).Count;
            Assert.True(count > 3);

            HwordFrameProxy document = Document();
            Wrapping wrapping = Joined(new Wrapping(), "WrappingText", document);
            TalretecParameterSet kept = Kept(document, ActionOf(wrapping), wrapping.Set(count - 1));
            Assert.Equal(count - 1, kept.GetUInt(HwordVariantDef.P_HO_WRA_WRAPTYPE));
            // The updater reads the selected object's wrapping from a set the engine always gives.
            Assert.NotNull(document.GetUIHelper().GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1));
        }

        [Fact]
        public void The_picture_brightness_contrast_and_border_lists_hold_the_groups_their_updaters_select()
        {
            XElement frame = Frame;
            HwordFrameProxy document = Document();
            var lists = new[]
            {
                ("PictureBrightnessList", "PictureBrightnessListUpdater.cs", (System.Func<string, int>)new Brightness().Group, "PictureBrightnessListActor"),
                ("PictureContrastList", "PictureContrastListUpdater.cs", new Contrast().Group, "PictureContrastListActor"),
            };
            string actors = Path.Combine("Actor", "Review", "PictureActor.cs");
            foreach ((string command, string updater, System.Func<string, int> group, string actor) in lists)
            {
                // The updater's group for each list id is the actor's; the two groups hold their own steps.
                Dictionary<string, int> selected = Regex.Matches(FrameLayoutTests.Source(Path.Combine("Updater", "Picture", updater)), @"id\.Equals\(""(\w+)""\)\)\s*\{\s*idGroup = (\d+);")
                    .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value));
                Assert.Equal(2, selected.Count);
                List<XElement> widgets = Widgets(frame, command).ToList();
                Assert.Equal(selected.Keys.OrderBy(k => k), widgets.Select(w => (string)w.Attribute("id")).OrderBy(k => k));
                Assert.All(widgets, w => Assert.NotEmpty(Items(w)));
                Assert.Equal(2, widgets.Select(w => (string)w.Attribute("dataSource")).Distinct().Count());
                int control = int.Parse(Regex.Match(Class(actors, actor), @"OnRunGroupItem\(args, (\d+)\)").Groups[1].Value);
                foreach (KeyValuePair<string, int> list in selected)
                {
                    Assert.Equal(list.Value, group(list.Key));
                    Assert.Equal((list.Value, 1), Picked(document, control, list.Value, 1));
                }
            }

            // Picture borders: the base actor runs the command with the engine's preset set for the place picked.
            XElement borders = Widgets(frame, "PictureBorderStyleList").Single();
            Assert.NotEmpty(Items(borders));
            Border border = Joined(new Border(), "PictureBorderStyleList", document);
            TalretecParameterSet preset = document.GetUIHelper().GetParameterSet(border.Kind, border.Group(null), 3);
            Assert.Equal(3, Kept(document, ActionOf(border), preset).GetInt(1));
        }

        [Fact]
        public void The_gradient_preset_lists_share_the_presets_and_a_shape_pick_carries_the_engines_preset()
        {
            XElement pane = Pane;
            List<XElement> lists = new[] { "GradientPresetList", "OutlineGradientPresetList", "TextGradientPresetList" }.Select(c => Widgets(pane, c).Single())
                .Concat(Widgets(Frame, "BackgroundFillGradientPreset")).ToList();
            Assert.Equal(4, lists.Count);
            Assert.Single(lists.Select(l => (string)l.Attribute("dataSource")).Distinct());
            Assert.NotEmpty(Items(lists[0]));

            // GradientPresetListActor on a shape: the engine's original preset at the place picked, in a recent-fill set.
            Assert.Contains("GetParameterSet(ParameterType.TYPE_FILL_GRADIENT_ORIGINAL, -1, index)", FrameLayoutTests.Source(Path.Combine("Actor", "Shape", "GradientPresetListActor.cs")));
            HwordFrameProxy document = Document();
            TalretecParameterSet preset = document.GetUIHelper().GetParameterSet(ParameterType.TYPE_FILL_GRADIENT_ORIGINAL, -1, 3);
            Assert.NotNull(preset);
            TalretecParameterSet fill = new TalretecParameterSet(talretecShapeCoreParameterSet.BGFILLRECENT);
            fill.SetItemSet(talretecColor.PARA_GRADIANT, preset);
            TalretecParameterSet kept = Kept(document, talretecShapeApp.ACTION_ID_SET_FILLING_PARAMETERSET, fill);
            Assert.Equal(3, kept.GetItemSet(talretecColor.PARA_GRADIANT).GetInt(1));
        }

        [Fact]
        public void The_axis_unit_and_tick_combos_hold_the_choices_their_actors_write()
        {
            XElement pane = Pane;
            HwordFrameProxy document = Document();

            // Display units: item 0 turns the units label off.
            List<string> units = Items(Widgets(pane, "DisplayUnits").Single());
            Units unitsActor = Joined(new Units(), "DisplayUnits", document);
            Assert.Equal("None", units[0]);
            Assert.Equal(0, unitsActor.Set(0).GetItemSet(40966).GetUInt(40963));
            TalretecParameterSet kept = Kept(document, ActionOf(unitsActor), unitsActor.Set(units.Count - 1)).GetItemSet(40966);
            Assert.Equal((units.Count - 1, 1), (kept.GetUInt(40962), kept.GetUInt(40963)));

            // Tick marks: every axis's major and minor combo offers the same marks; the actor writes the place picked
            // into its axis (value 0xA006, category 0xA007, date 0xA008) as the major (0xA006) or minor (0xA007) mark.
            MajorTick major = Joined(new MajorTick(), "AxisMajorTick", document);
            MinorTick minor = Joined(new MinorTick(), "AxisMinorTick", document);
            var ticks = Widgets(pane, "AxisMajorTick").Select(w => (w, major.Group((string)w.Attribute("id")), (System.Func<int, int, TalretecParameterSet>)major.Set, 0xA006, ActionOf(major)))
                .Concat(Widgets(pane, "AxisMinorTick").Select(w => (w, minor.Group((string)w.Attribute("id")), (System.Func<int, int, TalretecParameterSet>)minor.Set, 0xA007, ActionOf(minor)))).ToList();
            Assert.Equal(6, ticks.Count);
            Assert.Single(ticks.Select(t => (string)t.w.Attribute("dataSource")).Distinct());
            foreach ((XElement widget, int group, System.Func<int, int, TalretecParameterSet> set, int mark, int action) in ticks)
            {
                int last = Items(widget).Count - 1;
                Assert.InRange(group, 0, 2);
                Assert.Equal(last, Kept(document, action, set(group, last)).GetItemSet(0xA006 + group).GetItemSet(0xA001).GetUInt(mark));
            }

            // Date base units: one list of units for the major, minor and base unit, each actor writing its own item of
            // the date axis set (40968).
            List<XElement> dates = new[] { "MajorDateBaseUnit", "MinorDateBaseUnit", "BaseDateUnit" }.Select(c => Widgets(pane, c).Single()).ToList();
            Assert.Single(dates.Select(d => (string)d.Attribute("dataSource")).Distinct());
            Assert.NotEmpty(Items(dates[0]));
            var actors = new[] { ("MajorDateUnitActor.cs", "MajorDateBaseUnitActor", "MajorDateBaseUnit"), ("MinorDateUnitActor.cs", "MinorDateBaseUnitActor", "MinorDateBaseUnit"), ("BaseDateUnitActor.cs", "BaseDateUnitActor", "BaseDateUnit") };
            int lastUnit = Items(dates[0]).Count - 1;
            var written = new HashSet<int>();
            foreach ((string file, string actor, string command) in actors)
            {
                int item = int.Parse(Regex.Match(Class(Path.Combine("Actor", "Chart", file), actor), @"new TalretecParameterSet\(40968\)[\s\S]*?SetUInt\(\s*/\*[^*]*\*/(\d+),\s*9,\s*selectable\.SelectedIndex\)").Groups[1].Value);
                Assert.True(written.Add(item));
                TalretecParameterSet axis = new TalretecParameterSet(40968), set = new TalretecParameterSet(0);
                axis.SetUInt(item, 9, lastUnit);
                set.SetItemSet(40968, axis);
                Assert.Equal(lastUnit, Kept(document, Configured(command).ActionId, set).GetItemSet(40968).GetUInt(item));
            }
        }
    }
}
