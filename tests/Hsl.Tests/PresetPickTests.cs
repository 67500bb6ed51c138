using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using HslAppModule;
using Talretec.Frame.UxXml;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// A pick in the ribbon's and the object pane's preset lists, as HslSelectEditableActor.Execute runs it
    /// (HslSelectEditableActor.cs:137-172): the list's id gives the actor its group, the item's set is the
    /// actor's own or the engine's set of the actor's parameter type (HslSelectEditableActor.cs:70-80, the UI
    /// helper), the action is the actor's own or its command's (the command table), run as
    /// HslFrame.ExecuteSetAction runs it, or with no set when the action takes none; then the value the
    /// list's updater selects, read from the UI helper as the updater reads it. The selection is a shape
    /// inserted on a new presentation, which keeps the picks.
    /// </summary>
    public class PresetPickTests : NewPresentation
    {
        private readonly HslUIHelper helper;

        public PresetPickTests()
        {
            helper = proxy.GetUIHelper();
            InsertShape();
        }

        /// <summary>Adds a shape to the working slide, selected (the insert shape gallery's action).</summary>
        private void InsertShape()
        {
            using (var shape = new TalretecParameterSet(0))
            {
                shape.SetItemSet(HslActionManager.InsertShapeItem, new TalretecParameterSet(0));
                Run(HslActionManager.ActionInsertShape, shape);
            }
        }

        private static readonly Lazy<List<XmlElement>> PropertyPane = new Lazy<List<XmlElement>>(() => Under(Pane("hshow_object_property_ws.xml")).ToList());

        /// <summary>Runs the action as the frame does: with the set, or, with none, only an action that takes none.</summary>
        private void Run(int action, TalretecParameterSet set)
        {
            if (set == null)
            {
                Assert.False(HslActionManager.GetInstance().HasParam(action), action + " takes no set");
                Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), action), action.ToString());
                return;
            }
            using (TalretecAction run = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), action))
            {
                Assert.True(run.Execute(set), action.ToString());
            }
        }

        /// <summary>
        /// Picks item of the list (the frame's or pane's widget of the command and id) whose actor asks the engine for its
        /// item's set; returns the group the list's id gave.
        /// </summary>
        private int Pick(string command, string id, int item, string actorName = null)
        {
            object actor = NewActor(actorName ?? command + "Actor");
            int group = Call<int>(actor, "OnGetGroupIndex", id);
            Assert.NotEqual(-1, group);
            Run(Table[command], helper.GetParameterSet(ParameterTypeOf(actor), group, item));
            return group;
        }

        /// <summary>The last item of the frame's list of the command and id; of an owner-drawn list, which holds none, the last its updater counts.</summary>
        private static int Last(string command, string id = "")
        {
            int count = Items(Widgets(Frame, command).First(n => n.GetAttribute("id") == id)).Count;
            return (count > 0 ? count : Call<int>(NewActor(command + "Updater"), "OnGetItemCount", id)) - 1;
        }

        /// <summary>
        /// The dash, arrow, pattern fill, memo, art effect, diagram layout and effect lists: the last item picked (the engine's set of the
        /// actor's parameter type, or the actor's own set) reaches the list's action, the list's updater selects it (an effect
        /// list's by its action) and a none command takes it away; the memo picks are the document's. A dash list's "none"
        /// (item 0) runs the empty outline's action with no set. The effect zone headers' buttons pick the list's first five.
        /// </summary>
        [Fact]
        public void A_list_pick_reaches_its_action_and_the_list_selects_it()
        {
            var dashes = new (string, Func<int>, string)[] { ("DashStyleList", helper.GetDashStyleIndex, null), ("TextDashStyleList", helper.GetTextDashStyleIndex, null), ("TableDashStyleList", helper.GetTableDashStyleIndex, null) };
            Func<int> Effect(string list) => () => list.StartsWith("Text") ? helper.GetTextEffectUIIndex(Table[list]) : helper.GetShapeEffectUIIndex(Table[list]);
            foreach (var (command, selected, none) in dashes.Concat(new (string, Func<int>, string)[] { ("ArrowStyleList", helper.GetArrowInfoIndex, null), ("FillHatchList", helper.GetHatchBrushIndex, null), ("MemoBackgroundList", helper.GetCommentBGColorIndex, null),
                ("MemoOpacityList", helper.GetCommentBGAlphaIndex, null), ("PictureArtEffectList", helper.GetPictrueArtEffectIndex, "ArtEffectNone"), ("DiagramLayoutList", helper.GetDiagramLayoutIndex, null),
                ("ShapeReflectionList", Effect("ShapeReflectionList"), "ShapeReflectionNone"), ("ShapeSoftEdgeList", Effect("ShapeSoftEdgeList"), "ShapeSoftEdgeNone"),
                ("ShapeBevelTopList", Effect("ShapeBevelTopList"), "ShapeBevelTopNone"), ("ShapeBevelBottomList", Effect("ShapeBevelBottomList"), "ShapeBevelBottomNone"),
                ("TextReflectionList", Effect("TextReflectionList"), "TextReflectionNone") }))
            {
                int last = Last(command);
                if (command == "PictureArtEffectList" || command == "DiagramLayoutList")
                {
                    Run(Table[command], Call<TalretecParameterSet>(NewActor(command + "Actor"), "OnGetParameterSet", 0, last));
                }
                else
                {
                    Pick(command, null, last);
                }
                Assert.Equal(last, selected());
                if (none != null)
                {
                    Run(Table[none], null);
                    Assert.Equal(-1, selected());
                }
            }
            InsertShape();
            Assert.Equal((Last("MemoBackgroundList"), Last("MemoOpacityList")), (helper.GetCommentBGColorIndex(), helper.GetCommentBGAlphaIndex()));
            Assert.Equal(new[] { 0, 0, Last("ShapeReflectionList"), Last("ShapeSoftEdgeList") }, new[] { Hsl.Actor.Shape.ShapeReflectionType.Basic,
                Hsl.Actor.Shape.ShapeSoftEdgeType.Basic, Hsl.Actor.Shape.ShapeReflectionBasic.HalfType, Hsl.Actor.Shape.ShapeSoftEdgeBasic.Type5 });

            foreach (var (command, selected, _) in dashes)
            {
                object actor = NewActor(command + "Actor");
                Assert.Null(Call<TalretecParameterSet>(actor, "OnGetParameterSet", 0, 0));
                Run(Call<int>(actor, "OnGetActionId", 0, 0), null);
                Assert.Equal(0, selected());
            }
        }

        /// <summary>
        /// The outline, text outline and table border width lists: the width PenWidthStyleListActor converts an item to (in
        /// 12700ths of a point at LineParam.Id.Width; the actor takes a WPF widget, so its set is made here as it makes it)
        /// reaches the list's action, and the width updaters select its place; a width no item holds selects none.
        /// </summary>
        [Fact]
        public void A_width_pick_reaches_its_action_and_the_width_lists_select_it()
        {
            foreach (var (command, selected) in new (string, Func<int>)[] { ("PenWidthStyleList", helper.GetThicknessIndex), ("TextPenWidthStyleList", helper.GetTextThicknessIndex), ("TablePenWidthStyleList", helper.GetTablePenWidthStyleIndex) })
            {
                List<string> widths = Items(Widgets(Frame, command).Single());
                foreach (var (points, place) in new[] { (widths.Last(), widths.Count - 1), ("5 pt", -1) })
                {
                    using (var set = new TalretecParameterSet(0))
                    {
                        set.SetFloat((int)Talretec.Office.Presentation.LineParam.Id.Width, (int)Talretec.Office.Presentation.LineParam.Level.Line,
                            float.Parse(points.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture) / 72F * 12700 * 72);
                        Run(Table[command], set);
                    }
                    Assert.Equal(place, selected());
                }
            }
        }

        /// <summary>
        /// The shadow lists of the Shape and Text tabs and the 3-D material, light and rotation lists: each list's id gives
        /// its group, and their updaters (ShapeShadowListUpdater: item, group) select the pick in that list only; a none
        /// command takes it away; a shadow spin's own set leaves no preset. The zone header's five buttons pick the outer
        /// list's first five (ShapeShadowZoneHeaderActor), which its updater checks as IDC_Effect1 to 5 by the item.
        /// </summary>
        [Fact]
        public void A_shadow_or_3d_pick_reaches_its_action_and_only_its_groups_list_selects_it()
        {
            string[] shadows = { "IDC_OuterShadow", "IDC_InnerShadow", "IDC_PerspectiveShadow" };
            Func<KeyValuePair<int, int>> Swap(Func<KeyValuePair<int, int>> read) => () => new KeyValuePair<int, int>(read().Value, read().Key);
            foreach (var (command, ids, selected, none) in new (string, string[], Func<KeyValuePair<int, int>>, string)[] {
                ("ShapeShadowList", shadows, Swap(helper.GetShapeShadowIndex), "ShapeShadowNone"), ("TextShadowList", shadows, Swap(helper.GetTextShadowIndex), "TextShadowNone"),
                ("ShapeEffect3DMaterialList", new[] { "IDC_Standard", "IDC_SpecialEffect", "IDC_Translucent" }, helper.GetShape3DMaterialIndex, null),
                ("ShapeEffect3DLightList", new[] { "IDC_Neutral", "IDC_Warm", "IDC_Cool", "IDC_SpecialEffect" }, helper.GetShape3DLightIndex, null),
                ("ShapeRotation3DList", new[] { "IDC_Parallel", "IDC_Perspective", "IDC_Oblique" }, helper.GetShape3DRoationIndex, "ShapeRotation3DNone") })
            {
                foreach (string id in ids)
                {
                    int item = Last(command, id);
                    Assert.Equal(new KeyValuePair<int, int>(Pick(command, id, item), item), selected());
                }
                if (none != null)
                {
                    Run(Table[none], null);
                    Assert.Equal(new KeyValuePair<int, int>(-1, -1), selected());
                }
            }
            // A spin's set holds the shadow's values (ShapeShadow.cs:44, the shadow defaults' items) and no preset's place.
            Pick("ShapeShadowList", "IDC_OuterShadow", 1);
            using (var shadow = new TalretecParameterSet(0))
            {
                shadow.SetUInt((uint)Hsl.Define.HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_STYLE, (uint)TalretecTypeEnum.UInt, 1);
                Run(Table["ShapeShadowTransparency"], shadow);
            }
            Assert.Equal(new KeyValuePair<int, int>(-1, -1), helper.GetShapeShadowIndex());

            Assert.Equal(Call<int>(NewActor("ShapeShadowListActor"), "OnGetGroupIndex", "IDC_OuterShadow"), Hsl.Actor.Shape.ShadowType.Outer);
            Assert.Equal(new[] { 0, 1, 2, 3, Last("ShapeShadowList", "IDC_OuterShadow") }, new[] { Hsl.Actor.Shape.ShadowOuter.Type1, Hsl.Actor.Shape.ShadowOuter.Type2,
                Hsl.Actor.Shape.ShadowOuter.Type3, Hsl.Actor.Shape.ShadowOuter.Type4, Hsl.Actor.Shape.ShadowOuter.Type5 });
        }

        /// <summary>
        /// The Picture tab's brightness and contrast lists: a step's pick reaches 45558 as the value the spins send
        /// (PictureBrightnessActor, PictureContrastActor), and the lists' updaters select (item, group) of the picture's
        /// value, also when the spin set it; the 0 % buttons take the step away.
        /// </summary>
        [Fact]
        public void A_brightness_or_contrast_pick_reaches_the_picture_and_its_step_is_selected()
        {
            int group = Pick("PictureBrightnessList", "IDC_Dark", Last("PictureBrightnessList", "IDC_Dark"));
            Assert.Equal(new KeyValuePair<int, int>(Last("PictureBrightnessList", "IDC_Dark"), group), helper.GetPictrueBrightnessIndex());
            Assert.Equal(new KeyValuePair<int, int>(-1, -1), helper.GetPictrueContrastIndex());
            group = Pick("PictureContrastList", "IDC_High", 0);
            Assert.Equal(new KeyValuePair<int, int>(0, group), helper.GetPictrueContrastIndex());
            Assert.Equal(new KeyValuePair<int, int>(1, 1), helper.GetPictrueBrightnessIndex());

            Run(Table["PictureBrightness"], Call<TalretecParameterSet>(NewActor("PictureBrightnessActor"), "OnGetParameterSet", 20.0));
            Assert.Equal(new KeyValuePair<int, int>(0, 0), helper.GetPictrueBrightnessIndex());
            Run(Table["BrightnessNone"], null);
            Run(Table["ContrastNone"], null);
            Assert.Equal(new KeyValuePair<int, int>(-1, -1), helper.GetPictrueBrightnessIndex());
            Assert.Equal(new KeyValuePair<int, int>(-1, -1), helper.GetPictrueContrastIndex());
        }

        /// <summary>
        /// Table > Cell margins: CellMarginsListActor runs each item's own action with no set, the selected table keeps
        /// it and CellMarginsListUpdater selects it (Normal, item 0, before any pick).
        /// </summary>
        [Fact]
        public void A_cell_margins_pick_runs_its_action_and_the_cell_margins_list_selects_it()
        {
            using (var table = new TalretecParameterSet(0))
            {
                table.SetUInt(28672, 9, 2);
                table.SetUInt(28673, 9, 2);
                Run(HslActionManager.ActionInsertTable, table);
            }
            Assert.Equal(0, helper.GetCellMarginIndex());
            object actor = NewActor("CellMarginsListActor");
            int last = Items(Widgets(Frame, "CellMarginsList").Single()).Count - 1;
            Assert.Null(Call<TalretecParameterSet>(actor, "OnGetParameterSet", 0, last));
            Run(Call<int>(actor, "OnGetActionId", 0, last), null);
            Assert.Equal(last, helper.GetCellMarginIndex());
        }

        /// <summary>
        /// The numbering gallery: BulletListBaseActor asks the engine for the numbering's set with no group and runs the
        /// bullet action 33797 with it; ParaNumberListUpdater selects it by its own action, the bullet list shows none, and
        /// a bullet's pick replaces it.
        /// </summary>
        [Fact]
        public void A_numbering_pick_reaches_the_bullet_action_and_the_numbering_list_selects_it()
        {
            ParameterType Kind(string actor) => (ParameterType)Types.Value.Single(t => t.Name == "BulletListBaseActor").GetField("m_Type", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NewActor(actor));
            int last = Last("ParaNumberList");
            Run(33797, helper.GetParameterSet(Kind("ParaNumberListActor"), -1, last));
            Assert.Equal(last, helper.GetBulletListIndex(Table["ParaNumberList"]));
            Assert.Equal(-1, helper.GetBulletListIndex(Table["BulletList"]));
            Run(33797, helper.GetParameterSet(Kind("BulletListActor"), -1, 2));
            Assert.Equal(-1, helper.GetBulletListIndex(Table["ParaNumberList"]));
            Assert.Equal(2, helper.GetBulletListIndex(Table["BulletList"]));
        }

        /// <summary>
        /// The owner-drawn gradient lists and the pane's text transform lists: a dark gradient (of the 18 FillGradationListUpdater
        /// counts a group) and a warp reach their actions, and their updaters select them in their group's list
        /// (FillGradationListUpdater, TextTransformListUpdater: follow path 1, warp 2).
        /// </summary>
        [Fact]
        public void A_gradient_or_transform_pick_reaches_its_action_and_its_list_selects_it()
        {
            int group = Pick("FillGradationList", "IDC_Dark", 17);
            Assert.Equal(new KeyValuePair<int, bool>(17, group == 0), helper.GetGradientBrushIndex(ParameterType.HSL_PARAMETER_TYPE_GRADIENTFILL));
            Assert.False(helper.GetGradientBrushIndex(ParameterType.HSL_PARAMETER_TYPE_GRADIENTFILL).Value);

            Assert.Equal(0, Call<int>(NewActor("TextTransformListActor"), "OnGetGroupIndex", "IDC_TextTransformFollowPathList"));
            XmlElement warp = Widgets(PropertyPane.Value, "TextTransformList").Single(n => n.GetAttribute("id") == "IDC_TextTransformWarpList");
            group = Pick("TextTransformList", warp.GetAttribute("id"), Items(warp).Count - 1);
            Assert.Equal(new KeyValuePair<int, int>(2, Items(warp).Count - 1), helper.GetTextWarpIndex());
            Run(Table["TextTransformNone"], null);
            Assert.Equal(-1, helper.GetTextWarpIndex().Value);
        }

        /// <summary>
        /// The slide master tab's insert layout lists: one per group InsertMasterLayoutListActor gives an id, holding the
        /// master's layouts of that group; a pick (the engine's set of the item, nested at HSL_PARAMETER_SLIDEMASTERLAYOUT
        /// as the actor nests it) reaches Insert layout, and the master, as its view and layout galleries read it, holds one
        /// layout more, the one picked; the Insert layout button adds a custom one.
        /// </summary>
        [Fact]
        public void The_insert_layout_lists_hold_the_masters_layouts_and_a_pick_adds_it_to_the_master()
        {
            List<XmlElement> lists = Widgets(Frame, "InsertMasterLayoutList");
            object actor = NewActor("InsertMasterLayoutListActor");
            Assert.Equal(new[] { 0, 1, 2, 3 }, lists.Select(l => Call<int>(actor, "OnGetGroupIndex", l.GetAttribute("id"))));
            List<string> layouts = proxy.GetSlideLayoutNames(0);
            Assert.Equal(layouts.OrderBy(n => n), lists.SelectMany(Items).OrderBy(n => n));

            XmlElement contents = lists[2];
            int item = Items(contents).Count - 1;
            using (var set = new TalretecParameterSet(0))
            {
                set.SetItemSet((int)Hsl.Define.HslDef.HslParameter.HSL_PARAMETER_SLIDEMASTERLAYOUT, helper.GetParameterSet(ParameterTypeOf(actor), 2, item));
                Run(Table["InsertMasterLayoutList"], set);
            }
            Assert.Equal(layouts.Count + 1, proxy.GetSlideLayoutCount(0));
            Assert.Equal(Items(contents)[item], proxy.GetSlideLayoutNames(0).Last());

            Assert.True(HslActionManager.GetInstance().HasParam(Table["InsertMasterLayout"]));
            Run(Table["InsertMasterLayout"], new TalretecParameterSet(0));
            Assert.Equal(layouts.Count + 2, proxy.GetSlideLayoutCount(0));
        }

        /// <summary>
        /// The object pane's Line zone: each arrowhead list stands in the drop-down button LineStyleUpdater finds it in
        /// (LineStyleUpdater.cs:157-255), the styles the Shape tab's arrowheads, the sizes the model's widths by lengths,
        /// and a pick reaches the line action's item; the marker's dash combo is the one MarkerLineStyleUpdater selects
        /// (IDC_DashStyleCombo), on the Shape tab's dash styles, and its pick of a dash sends the style one before it.
        /// </summary>
        [Fact]
        public void The_line_zones_arrowheads_and_marker_dashes_hold_the_shape_tabs_items_and_a_pick_reaches_the_line_action()
        {
            string shapeArrows = Widgets(Frame, "ArrowStyleList").Single().GetAttribute(AttributeName.DataSource);
            int sizes = Enum.GetNames(typeof(Talretec.Model.Drawing.eArrowWidthStyle)).Length;
            foreach (var (command, button, list, item) in new[] { ("ArrowBeginStyle", "IDC_LineBeginStyleButton", "IDC_LineBeginStyleList", 40967), ("ArrowBeginSize", "IDC_LineBeginSizeButton", "IDC_LineBeginSizeList", 40968),
                ("ArrowEndStyle", "IDC_LineEndStyleButton", "IDC_LineEndStyleList", 40969), ("ArrowEndSize", "IDC_LineEndSizeButton", "IDC_LineEndSizeList", 40970) })
            {
                XmlElement widget = Widgets(PropertyPane.Value, command).Single();
                Assert.Equal(("List", list, button), (widget.Name, widget.GetAttribute("id"), ((XmlElement)widget.ParentNode).GetAttribute("id")));
                Assert.Equal("LineStyle", ((XmlElement)widget.ParentNode.ParentNode).GetAttribute("command"));
                int count = Items(widget).Count;
                if (command.EndsWith("Style"))
                {
                    Assert.Equal(shapeArrows, widget.GetAttribute(AttributeName.DataSource));
                }
                else
                {
                    Assert.Equal(sizes * sizes, count);
                }
                var pick = Call<TalretecParameterSet>(NewActor(command + "Actor"), "OnGetParameterSet", 0, count - 1);
                Assert.Equal(count - 1, pick.GetUInt(item));
                Run(Table[command], pick);
            }

            XmlElement dashes = Widgets(PropertyPane.Value, "MarkerDashStyleList").Single();
            Assert.Equal(("Combo", "IDC_DashStyleCombo", "MarkerLineStyle"), (dashes.Name, dashes.GetAttribute("id"), ((XmlElement)dashes.ParentNode).GetAttribute("command")));
            Assert.Equal(Widgets(Frame, "DashStyleList").Single().GetAttribute(AttributeName.DataSource), dashes.GetAttribute(AttributeName.DataSource));
            int last = Items(dashes).Count - 1;
            Assert.Equal(last - 1, Call<TalretecParameterSet>(NewActor("MarkerDashStyleListActor"), "OnGetParameterSet", 0, last).GetUInt(40963));
            Assert.Equal(Enum.GetNames(typeof(Talretec.Model.Drawing.eDashStyle)).Length - 1, last - 1);
        }
    }
}
