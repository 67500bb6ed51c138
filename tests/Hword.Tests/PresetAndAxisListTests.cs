using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Hword.Actor;
using Hword.Actor.Chart;
using Hword.Actor.Review;
using Hword.Actor.Shape;
using HwordAppModule;
using HwordDefine;
using Talretec.Controls;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// The ribbon's and the object pane's galleries and combos whose actors hand the picked place on to the engine: lists
    /// of the same items share their data source, and a pick reaches the engine as the actor builds it and is kept by the
    /// document. The actors' runs reach the WPF frame (HwordFrame does not load here), so their own hooks are run.
    /// </summary>
    public class PresetAndAxisListTests
    {
        /// <summary>The picture lists' own run, which hands the pick to its gallery control.</summary>
        private sealed class Brightness : PictureBrightnessListActor
        {
            private int control;
            protected override bool OnRunGroupItem(RunEventArgs args, int id) => (control = id) > 0;
            public int Control => OnRun(null) ? control : 0;
        }

        private sealed class Contrast : PictureContrastListActor
        {
            private int control;
            protected override bool OnRunGroupItem(RunEventArgs args, int id) => (control = id) > 0;
            public int Control => OnRun(null) ? control : 0;
        }

        public static IEnumerable<object[]> Galleries()
        {
            yield return new object[] { new ShapeAnotherStyleListActor(), "ShapeAnotherStyleList", null, (int)ActionType.SetActionStyle };
            yield return new object[] { new TextTransformListActor(), "TextTransformList", "IDC_TextTransformWarpList", TalretecTextActionSet.kTextWarpingApply };
            yield return new object[] { new TextTransformListActor(), "TextTransformList", "IDC_TextTransformFollowPathList", TalretecTextActionSet.kTextWarpingApply };
            yield return new object[] { new Brightness(), "PictureBrightnessList", "IDC_Light", new Brightness().Control };
            yield return new object[] { new Brightness(), "PictureBrightnessList", "IDC_Dark", new Brightness().Control };
            yield return new object[] { new Contrast(), "PictureContrastList", "IDC_High", new Contrast().Control };
            yield return new object[] { new Contrast(), "PictureContrastList", "IDC_Low", new Contrast().Control };
            yield return new object[] { new PictureRecolorActor(), "PictureRecolor", "IDC_PictureRecolor", 55323 };
            yield return new object[] { new TextShadowListActor(), "TextShadowList", "IDC_PerspectiveShadow", TalretecActionSet.kShadowPresetStyle };
            // ShapeShadowListActor: on a shape, else on another selection.
            yield return new object[] { new ShapeShadowListActor(), "ShapeShadowList", "IDC_PerspectiveShadow", (int)ActionType.SetShapeShadow };
            yield return new object[] { new ShapeShadowListActor(), "ShapeShadowList", "IDC_PerspectiveShadow", (int)ActionType.SetActionShadow };
        }

        /// <summary>
        /// The list's last item picked in the group its actor gives the list's id (OnGetGroupIndex, or the shape lists'
        /// map) reaches the control's action as OnGroupItemSelected hands it on, and the document keeps group and item.
        /// </summary>
        [Theory]
        [MemberData(nameof(Galleries))]
        public void A_gallery_pick_reaches_the_engine_in_the_group_its_actor_gives_the_list(object actor, string command, string id, int control)
        {
            List<string> items = Items(Widgets(Frame, command, id).Concat(Widgets(Pane, command, id)).First());
            int group = actor is ShapeShadowListActor ? ShapeMap(actor)[id] : Call<int>(actor, "OnGetGroupIndex", id);
            HwordFrameProxy document = Document();
            Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(document, control, group, items.Count - 1));
            TalretecParameterSet kept = Kept(document, control);
            Assert.Equal((group, items.Count - 1), (kept.GetInt(0), kept.GetInt(1)));
            // As PictureRecolorUpdater reads it back.
            if (actor is PictureRecolorActor)
            {
                Assert.Equal(items.Count - 1, document.GetUIHelper().GetSelctionIndex(Configured(command).ActionId).Item);
            }
        }

        /// <summary>
        /// The lists and combos of the same items, on the ribbon and in the panes, are bound to one data source that holds
        /// them; lists of other items (the text transform warps and paths) are not.
        /// </summary>
        [Fact]
        public void Lists_of_the_same_items_share_one_data_source()
        {
            XElement frame = Frame, pane = Pane;
            var shared = new[]
            {
                new[] { "WrappingText" }, new[] { "ShapeTextDirection" }, new[] { "TextTransformList:IDC_TextTransformWarpList" },
                new[] { "TextTransformList:IDC_TextTransformFollowPathList" },
                new[] { "GradientPresetList", "OutlineGradientPresetList", "TextGradientPresetList", "BackgroundFillGradientPreset" },
                new[] { "ArrowStyleStart", "ArrowStyleEnd", "ArrowStyleList" }, new[] { "ArrowSizeStart", "ArrowSizeEnd" },
                new[] { "PenCap", "TextPenCap" }, new[] { "PenJoin", "TextPenJoin" }, new[] { "LineCompoundList", "TextCompoundDashSytleList" },
                new[] { "PenWidthStyleList", "TextPenWidthStyleList" }, new[] { "AxisMajorTick", "AxisMinorTick" },
                new[] { "MajorDateBaseUnit", "MinorDateBaseUnit", "BaseDateUnit" }, new[] { "AxisCrossesCategory", "AxisCrossesValue" },
                new[] { "ShapeShadowList:IDC_InnerShadow", "TextShadowList:IDC_InnerShadow" },
                new[] { "ShapeShadowList:IDC_PerspectiveShadow", "TextShadowList:IDC_PerspectiveShadow" },
            };
            var sources = new List<string>();
            foreach (string[] lists in shared)
            {
                List<XElement> widgets = lists.Select(l => l.Split(':')).SelectMany(l => Widgets(frame, l[0], l.ElementAtOrDefault(1)).Concat(Widgets(pane, l[0], l.ElementAtOrDefault(1)))).ToList();
                Assert.True(widgets.Count > 1, lists[0]);
                string source = Assert.Single(widgets.Select(w => (string)w.Attribute("dataSource")).Distinct());
                Assert.NotEmpty(Sources.Value[source].Elements());
                sources.Add(source);
            }
            Assert.Equal(sources.Count, sources.Distinct().Count());
        }

        public static IEnumerable<object[]> Combos()
        {
            // Layout > Wrap Text: the place as the wrap type.
            yield return new object[] { new WrappingTextActor(), "WrappingText", 0, HwordVariantDef.P_HO_WRA_WRAPTYPE };
            // A chart axis's display units: the place as the unit (40962) of the axis's set (40966).
            yield return new object[] { new DisplayUnitsActor(), "DisplayUnits", 40966, 40962 };
        }

        /// <summary>The combo's last item picked reaches its action as its actor builds the set, and the document keeps it.</summary>
        [Theory]
        [MemberData(nameof(Combos))]
        public void A_combo_pick_is_kept_as_its_actor_writes_it(HwordActor actor, string command, int inner, int item)
        {
            int last = Items(Widgets(Frame, command).Concat(Widgets(Pane, command)).First()).Count - 1;
            HwordFrameProxy document = Document();
            TalretecParameterSet kept = Kept(document, Configured(command).ActionId, Call<TalretecParameterSet>(Joined(actor, command, document), "OnGetParameterSet", 0, last));
            Assert.Equal(last, (inner == 0 ? kept : kept.GetItemSet(inner)).GetUInt(item));
            // WrappingTextUpdater reads the selected object's wrapping from a set the engine always gives.
            Assert.NotNull(document.GetUIHelper().GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1));
        }

        [Fact]
        public void The_axis_unit_and_tick_combos_hold_the_choices_their_actors_write()
        {
            XElement pane = Pane;
            HwordFrameProxy document = Document();

            // Display units: None, the first item, turns the units label (40963) off, the others on.
            List<string> units = Items(Widgets(pane, "DisplayUnits").Single());
            DisplayUnitsActor unitsActor = Joined(new DisplayUnitsActor(), "DisplayUnits", document);
            Assert.Equal("None", units[0]);
            Assert.Equal(new[] { 0, 1 }, new[] { 0, units.Count - 1 }.Select(i => Call<TalretecParameterSet>(unitsActor, "OnGetParameterSet", 0, i).GetItemSet(40966).GetUInt(40963)));

            // Tick marks: each axis's combo (value 0xA006, category 0xA007, date 0xA008) as the actor's group; the place
            // picked written into that axis as the major (0xA006) or minor (0xA007) mark.
            foreach ((string command, HwordActor actor, int mark) in new (string, HwordActor, int)[] { ("AxisMajorTick", new AxisMajorTickActor(), 0xA006), ("AxisMinorTick", new AxisMinorTickActor(), 0xA007) })
            {
                Joined(actor, command, document);
                foreach (XElement widget in Widgets(pane, command))
                {
                    int group = Call<int>(actor, "OnGetGroupIndex", (string)widget.Attribute("id")), last = Items(widget).Count - 1;
                    Assert.InRange(group, 0, 2);
                    TalretecParameterSet set = Call<TalretecParameterSet>(actor, "OnGetParameterSet", group, last);
                    Assert.Equal(last, Kept(document, Configured(command).ActionId, set).GetItemSet(0xA006 + group).GetItemSet(0xA001).GetUInt(mark));
                }
            }
        }
    }
}
