using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Hword.Actor;
using Hword.Actor.Chart;
using Hword.Actor.Shape;
using Hword.Updater.Format;
using Hword.Updater.Shape;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// The ribbon's and the object pane's lists and combos whose actors run the item picked by its place: each holds its
    /// items, as ComboLoader (Data children or a data source) and ListLoader (a data source) take them, in the number and
    /// order the actor and updater count them. The widgets are WPF; the descriptions are read, and the actors' and
    /// updaters' own code is run where it does not reach the WPF frame.
    /// </summary>
    public class ShapeAndPaneListTests
    {
        private sealed class Legend : LegendPositionActor
        {
            public int Sent(int item)
            {
                int group = 0;
                OnModifyIndex(null, null, ref group, ref item);
                return item;
            }
        }

        public static IEnumerable<object[]> PickedByPlace()
        {
            // UnderlineListActor (item 0 none, item n style n + 1), UnderlineUpdater (style - 1) and the Font dialog (FontDlg) count them alike.
            Func<int, bool> underline = i => Call<TalretecParameterSet>(new Hword.Actor.Format.UnderlineListActor(), "OnGetParameterSet", 0, i).GetInt(520) == i + 1;
            yield return new object[] { "IDD_Underline", new[] { "UnderlineList", "IDC_COMBO_UnderlineList" }, null, 0, underline };
            // DashStyleListActor sends item 0 to the empty outline action on a shape: "none", then the text outline's dashes.
            yield return new object[] { "IDD_ShapeDashStyle", new[] { "DashStyleList" }, new[] { "None" }.Concat(Items(Widgets(Pane, "TextDashStyleList").Single())).ToList(), 0, null };
            // One row of BaseGradientDirectionActor's map (the text's and the outline's actors read it too) per item.
            int[,] rows = new BaseGradientDirectionActor().shapeUImap;
            yield return new object[] { "IDD_GradientDirection", new[] { "BaseGradientDirection", "OutlineGradientDirection", "TextGradientDirection" }, null, rows.GetLength(0), (Func<int, bool>)(i => rows[i, 0] >= 0) };
            // Groups 0, 1 and 2 of the picture preset control (PictureActor), and the engine's presets the code names no count of.
            yield return new object[] { "IDD_PictureSaturation", new[] { "PictureSaturationList" }, null, 0, null };
            yield return new object[] { "IDD_PictureTemperature", new[] { "PictureTemperatureList" }, null, 0, null };
            yield return new object[] { "IDD_PictureRecolor", new[] { "PictureRecolorList", "PictureRecolor" }, null, 0, null };
            yield return new object[] { "IDD_Pattern", new[] { "BackgroundFillPatternPreset", "FillHatchList" }, null, 0, null };
            yield return new object[] { "IDD_TextDirection", new[] { "TextDirectionCombo" }, null, 0, null };
            yield return new object[] { "IDD_ObjectPosition", new[] { "ObjectPositionList" }, null, 0, null };
        }

        /// <summary>
        /// A list or combo (of the ribbon, the object pane or the Font dialog, by command or id) whose actor picks by place
        /// and whose own updater counts nothing holds its data source's items (shared by the lists of the same items), as
        /// many as the code counts where it counts them; the actor takes the last item where its pick loads here
        /// (UnderlineListActor's style, a row of the gradient map).
        /// </summary>
        [Theory]
        [MemberData(nameof(PickedByPlace))]
        public void A_list_picked_by_place_holds_the_items_its_code_counts(string source, string[] commands, List<string> captions, int count, Func<int, bool> picks)
        {
            XElement[] roots = { Frame, Pane, Beside("Dlg", "hword_font_dlg.xml") };
            List<XElement>[] found = commands.Select(c => roots.SelectMany(r => r.Descendants().Where(e => (string)e.Attribute("command") == c || (string)e.Attribute("id") == c)).ToList()).ToArray();
            Assert.All(found, Assert.NotEmpty);
            List<XElement> widgets = found.SelectMany(w => w).ToList();
            Assert.All(widgets, w => Assert.Equal(source, (string)w.Attribute("dataSource")));
            List<string> items = Items(widgets[0]);
            Assert.True(items.Count > 1);
            Assert.Equal(captions ?? items, items);
            Assert.Equal(count > 0 ? count : items.Count, items.Count);
            Assert.True(picks?.Invoke(items.Count - 1) ?? true);
        }

        [Fact]
        public void The_change_shape_lists_hold_the_insert_shape_lists_shapes()
        {
            XElement frame = Frame;
            List<XElement> change = Widgets(frame, "ChangeShapeList").ToList();
            Dictionary<string, int> groups = ShapeMap(new ChangeShapeListActor());
            Assert.Equal(groups.Keys.OrderBy(k => k), change.Select(e => (string)e.Attribute("id")).OrderBy(k => k));
            foreach (XElement list in change)
            {
                string id = (string)list.Attribute("id");
                Assert.Equal((string)Widgets(frame, "InsertShapeList", id).Single().Attribute("dataSource"), (string)list.Attribute("dataSource"));
                // The actor's groups are the insert groups after the lines, which shapes can't be changed to.
                Assert.Equal(InsertShapeMap.GetMap()[id] - 1, groups[id]);
            }
        }

        [Fact]
        public void The_line_ends_and_widths_hold_what_their_actors_send_and_updaters_select()
        {
            XElement pane = Pane;
            // The last arrowhead picked runs each line end's action with its place (item 513), kept by the document.
            int last = Items(Widgets(pane, "ArrowStyleStart").Single()).Count - 1;
            HwordFrameProxy document = Document();
            foreach (object actor in new object[] { new ArrowStyleStartActor(), new ArrowStyleEndActor() })
            {
                TalretecParameterSet set = Call<TalretecParameterSet>(actor, "OnGetParameterSet", 0, last);
                Assert.Equal(last, Kept(document, Call<int>(actor, "OnGetActionId", 0, last), set).GetInt(513));
            }

            // ArrowSizeUpdater: width x 3 + length, each of three, gives every item of the size combos once.
            MethodInfo index = typeof(ArrowSizeUpdater).GetMethod("GetArrowSizeIndex", Any);
            IEnumerable<int> reached = from w in Enumerable.Range(0, 3) from l in Enumerable.Range(0, 3) select (int)index.Invoke(new ArrowSizeStartUpdater(), new object[] { w, l });
            Assert.Equal(Enumerable.Range(0, Items(Widgets(pane, "ArrowSizeStart").Single()).Count), reached.OrderBy(i => i));

            // The pen widths: one item per width the arrow list's actor converts.
            Assert.Equal(((float[])typeof(ArrowStyleListActor).GetField("penWidthValueArray", Any).GetValue(new ArrowStyleListActor())).Length, Items(Widgets(Frame, "PenWidthStyleList").Single()).Count);
        }

        [Fact]
        public void A_dash_style_picked_is_the_one_the_dash_list_shows()
        {
            // DashStyleListActor (its run reaches the WPF frame) on a shape: item 0 runs the empty outline action, another
            // the shape's dash action with the UI helper's set for the place and the actor's kind; elsewhere the outline's
            // dash action with the outline's set. DashStyleListUpdater selects GetDashStyleIndex.
            int last = Items(Widgets(Frame, "DashStyleList").Single()).Count - 1;
            object shape = typeof(HwordSelectEditableActor).GetProperty("ParameterType", Any).GetValue(new DashStyleListActor());
            HwordFrameProxy document = Document();
            HwordUIHelper helper = document.GetUIHelper();
            Assert.Equal(0, helper.GetDashStyleIndex());
            foreach ((int action, object kind, int item) in new[] { (HwordActionId.SetShapeOutlineLineDashLineStyle, shape, last),
                (HwordActionId.SetActionShapeOutlineLineNull, null, 0), (HwordActionId.SetOutlineLineDashLineStyle, ParameterType.Outline, 2) })
            {
                Assert.True(document.ExecuteAction(action, kind == null ? null : helper.GetParameterSet((ParameterType)kind, 0, item)));
                Assert.Equal(item, helper.GetDashStyleIndex());
            }
            Assert.Equal(0, Document().GetUIHelper().GetDashStyleIndex());
        }

        [Fact]
        public void The_highlight_colours_hold_one_item_per_colour_the_updater_numbers()
        {
            MethodInfo colour = typeof(TextMarkerColorUpdater).GetMethod("IndexToColorInt", Any);
            List<uint> colours = Enumerable.Range(0, 64).Select(i => (uint)colour.Invoke(null, new object[] { i })).ToList();
            int numbered = colours.FindIndex(1, c => c == colours[0]);
            Assert.Equal(colours.Take(numbered).Distinct().Count(), numbered);
            Assert.Equal(numbered, Items(Widgets(Frame, "TextMarkerColorList").Single()).Count);
        }

        [Fact]
        public void The_position_and_size_combos_hold_one_item_per_anchor_their_actors_send()
        {
            XElement pane = Pane;
            var anchors = new[]
            {
                ("HorizontalAbsolutePositionCombo", HwordVariantDef.P_HO_SHPDLG_RELATIVEFROM), ("HorizontalFitnessRelativeTo", HwordVariantDef.P_HO_SHPDLG_RELATIVEFROM),
                ("HorizontalRelativePositionCombo", HwordVariantDef.P_HO_SHPDLG_RELATIVEFROM), ("HorizontalBookLayoutRelativeTo", HwordVariantDef.P_HO_SHPDLG_RELATIVEFROM),
                ("VerticalAbsolutePositionCombo", 519), ("VerticalFitnessRelativeTo", 519), ("VerticalRelativePositionCombo", 519),
                ("ShapeRelativeHeightCombo", 533), ("ShapeRelativeWidthCombo", 528),
            };
            foreach ((string command, int item) in anchors)
            {
                object actor = Activator.CreateInstance(typeof(ArrowStyleListActor).Assembly.GetType("Hword.Actor.Shape." + command + "Actor", true), true);
                int count = Items(Widgets(pane, command).Single()).Count;
                List<int> sent = Enumerable.Range(0, count + 1).Select(i => Call<TalretecParameterSet>(actor, "OnGetParameterSet", 0, i).GetInt(item)).ToList();
                // Each item its own anchor; past the last, the actor's fallback, one of them.
                Assert.Equal(count, sent.Take(count).Distinct().Count());
                Assert.Contains(sent[count], sent.Take(count));
            }
        }

        [Fact]
        public void A_cleared_relative_position_spin_sends_0_as_the_absolute_spins_do()
        {
            // An emptied spin reports NaN as its value.
            Assert.Equal(0f, Call<TalretecParameterSet>(new VerticalRelativePositionSpinActor(), "OnGetParameterSet", double.NaN).GetFloat(518));
            Assert.Equal(0f, Call<TalretecParameterSet>(new HorizontalRelativePositionSpinActor(), "OnGetParameterSet", double.NaN).GetFloat(HwordVariantDef.P_HO_SHPDLG_HORIZONTALPOINT));
        }

        [Fact]
        public void The_legend_combo_names_the_location_its_actor_sends_for_each_item()
        {
            List<string> legend = Items(Widgets(Pane, "LegendPosition").Single());
            for (int item = 0; item < legend.Count; item++)
            {
                string name = Enum.GetName(typeof(eLegendPositionType), new Legend().Sent(item));
                Assert.Equal(name == null ? "None" : name.Substring("eLegendPosition".Length), legend[item]);
            }
        }
    }
}
