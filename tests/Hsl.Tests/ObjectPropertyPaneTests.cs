using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// The object property pane (IDC_ObjectProperty, ObjectPropertyWS) and the chart pane
    /// (IDC_AttributeProperty) as the framework finds their descriptions: the pages in the order the
    /// actors pick them, the zones they expand, the panels their updaters fill, and the combos and
    /// lists the code picks from by index, whose picks reach the engine as the actors make them. The
    /// widgets' lookups are followed as the framework's Find walks them: each child's id, then its
    /// children (Linear, Tab, TabItem and Zone), so the first match in document order.
    /// </summary>
    public class ObjectPropertyPaneTests : NewPresentation
    {
        /// <summary>The captions of the items a combo or list of the command takes from its data source; every such widget of the panes shares it.</summary>
        private static string[] Items(string command, params XmlElement[] panes)
        {
            string[] names = panes.SelectMany(Under).Where(n => n.GetAttribute("command") == command).Select(n => n.GetAttribute("dataSource")).Distinct().ToArray();
            Assert.True(names.Length == 1 && Sources.Value.ContainsKey(names[0]), command + " takes its items from one data source");
            return Sources.Value[names[0]].ToArray();
        }

        /// <summary>
        /// ObjectPropertyWorkspaceBaseActor.OnSelectTab (FillingActor.cs:71-101) selects the page
        /// by its ObjectPropertyTab, expands the zone of that page by id and picks the detail tab
        /// inside it; the Text property command (TextPropertyDlgActor, ActorFontEditorDlg.cs:48)
        /// selects page 2; ShapePropertyTabUpdater shows pages 0 to 14 by index, the diagram text
        /// at 14 (ShapePropertyTabUpdater.cs:225, DiagramTextEditActor.cs:58); ObjectPropertyWS
        /// wires the pages by their ids (ObjectPropertyWS.cs:632-735).
        /// </summary>
        [Fact]
        public void The_pages_stand_in_the_order_the_actors_pick_them_and_hold_the_zones_they_expand()
        {
            XmlElement tab = Find(Pane("hshow_object_property_ws.xml"), "IDC_ShapeProperty");
            Assert.Equal("ShapePropertyTab", tab.GetAttribute("command"));
            Assert.NotNull(Program.GetType("Hsl.Updater.Shape.ShapePropertyTabUpdater", true));
            List<XmlElement> pages = tab.ChildNodes.OfType<XmlElement>().ToList();
            Assert.Equal(15, pages.Count);

            Type actorBase = Program.GetType("Hsl.Actor.Shape.ObjectPropertyWorkspaceBaseActor", true);
            Type pageEnum = actorBase.GetNestedType("ObjectPropertyTab", BindingFlags.NonPublic);
            var ids = new Dictionary<string, string> { ["Shape"] = "IDC_DrawingProperty", ["Text"] = "IDC_TextProperty", ["Picture"] = "IDC_Picture", ["ChartSeriesOption"] = "IDC_SeriesOption" };
            foreach (var page in ids)
            {
                Assert.Equal(page.Value, pages[(int)Enum.Parse(pageEnum, page.Key)].GetAttribute("id"));
            }
            Assert.Equal(2, (int)Enum.Parse(pageEnum, "Text"));
            Assert.Contains((2, "set_SelectedIndex"), Calls(Program.GetType("Hsl.Actor.Shape.TextPropertyDlgActor", true)));
            Assert.Equal("IDC_DiagramText", pages[14].GetAttribute("id"));

            // Only the actors are asked for their base classes: setting up the base of a class that derives from a WPF type fails
            // here, and Mono then refuses the classes that refer to it.
            List<Type> actors = Types.Value.Where(t => t.Namespace != null && t.Namespace.StartsWith("Hsl.Actor") && t.IsSubclassOf(actorBase)).ToList();
            Assert.True(actors.Count > 20);
            foreach (Type type in actors)
            {
                object actor = Activator.CreateInstance(type, true);
                Func<string, object> get = name => actorBase.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(actor);
                XmlElement page = pages[(int)get("TabIndex")];
                string zoneId = (string)get("ZoneId"), detailId = (string)get("DetailTabId");
                if (string.IsNullOrEmpty(zoneId))
                {
                    continue;
                }
                XmlElement zone = Find(page, zoneId);
                Assert.True(zone != null && zone.Name == "Zone", type.Name + " expands " + zoneId + " on " + page.GetAttribute("id"));
                if (!string.IsNullOrEmpty(detailId))
                {
                    XmlElement detail = Find(zone, detailId);
                    Assert.True(detail != null && detail.Name == "Tab" && detail.ChildNodes.OfType<XmlElement>().Count() > (int)get("DetailTabIndex"), type.Name + " picks page " + get("DetailTabIndex") + " of " + detailId);
                }
            }
        }

        /// <summary>
        /// Each panel carries the command of its first-commit updater and holds every widget that
        /// updater looks up by id (Effect3DRotationUpdater reads its field-of-view label unchecked,
        /// ShapeUpdater.cs:1447-1454); each gradient page holds the stop editors ObjectPropertyWS
        /// wires (ObjectPropertyWS.cs:565-589) inside the gradient panel, whose updater fills the stops
        /// combo the stop edits read (ShapeUpdater.cs:821-842); a zone or group box names its updater.
        /// </summary>
        /// <summary>
        /// The line style widgets LineStyleUpdater passes when absent and the pane leaves to the
        /// Shape tab's dash, width and arrowhead lists (LineStyleUpdater.cs:76, :87, :157-255).
        /// </summary>
        private static readonly string[] FramesLists = { "IDC_DashStyleCombo", "IDC_ShapeLinePenWidth", "IDC_LineBeginStyleButton", "IDC_LineBeginStyleList",
            "IDC_LineBeginSizeButton", "IDC_LineBeginSizeList", "IDC_LineEndStyleButton", "IDC_LineEndStyleList", "IDC_LineEndSizeButton", "IDC_LineEndSizeList" };

        [Fact]
        public void Each_panel_carries_its_updater_around_the_widgets_it_fills()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            // With the Shape and Text tool boxes' gradient and overlay lists, whose Linears show one group or both.
            string[] framePanels = { "FillGradationLinear", "TextFillGradationLinear", "ShapeFillOverlayLinear" };
            Assert.Equal(framePanels.Length, Frame.Count(n => n.Name == "Linear" && framePanels.Contains(n.GetAttribute("command"))));
            var panels = Under(pane).Concat(Frame.Where(n => framePanels.Contains(n.GetAttribute("command")))).Where(n => n.GetAttribute("updater") != "" || (n.Name == "Linear" || n.Name == "Grid" || n.Name == "Tab") && n.GetAttribute("command") != "").ToList();
            Assert.True(panels.Count > 30);
            foreach (XmlElement panel in panels)
            {
                // A panel names its updater, or carries a command that has one, or one its own actor runs (a picture fill's stretch and tile sets).
                string updater = panel.GetAttribute("updater") != "" ? panel.GetAttribute("updater") : panel.GetAttribute("command") + "Updater";
                Type type = Types.Value.SingleOrDefault(t => t.Name == updater && t.Namespace.StartsWith("Hsl.Updater"));
                if (type == null && panel.GetAttribute("updater") == "" && Types.Value.Any(t => t.Name == panel.GetAttribute("command") + "Actor"))
                {
                    continue;
                }
                Assert.True(type != null, updater);
                // The class's own lookups, or those of the base whose update it takes over unchanged.
                bool isOwnUpdate = false;
                for (Type t = type; t.Name != "HslUpdater" && !isOwnUpdate; t = t.BaseType)
                {
                    isOwnUpdate = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == "OnUpdate" || m.Name == "OnVisible");
                    foreach (string id in Calls(t).Where(c => c.method == "Find").Select(c => c.value as string)
                        .Where(id => id != null && id.StartsWith("IDC_") && id != panel.GetAttribute("id") && id != "IDC_BackgroundProperty" && !FramesLists.Contains(id)))
                    {
                        Assert.True(Find(panel, id) != null, updater + " finds " + id + " in its panel");
                    }
                }
            }
            Assert.Equal("Label", Find(Under(pane).Single(n => n.GetAttribute("command") == "Effect3DRotation"), "IDC_Effect3DRotationFOVLabel").Name);

            string[] editors = { "IDC_GradationSlider", "IDC_GradationStopsCombo", "IDC_GradationPosition", "IDC_GradationStopColor", "IDC_GradationStopColorPicker",
                "IDC_GradientStopTransparencySlider", "IDC_GradientStopTransparencySpin", "IDC_GradationAddStop", "IDC_GradationDeleteStop" };
            foreach (string page in new[] { "IDC_FillGradationTabItem", "IDC_OutlineGradationTabItem", "IDC_TextGradationTabItem", "IDC_TextOutlineGradationTabItem",
                "IDC_MarkerFillGradationTabItem", "IDC_MarkerOutlineGradationTabItem", "IDC_BackgroundGradationTabItem" })
            {
                XmlElement panel = (XmlElement)Find(pane, page).FirstChild;
                Type updater = Types.Value.Single(t => t.Name == panel.GetAttribute("command") + "Updater");
                Assert.True(updater.Name == "BackgroundGradientBrushUpdater" || Program.GetType("Hsl.Updater.Shape.GradientBrushUpdater", true).IsAssignableFrom(updater), page);
                Assert.All(editors, id => Assert.NotNull(Find(panel, id)));
            }
        }

        /// <summary>
        /// The line style panels' cap, join and compound combos (LineStyleUpdater.cs:111-151 selects
        /// them by the engine's values) hold the drawing model's caps, PenJoinActor's joins
        /// (items 0-2 send joins 1, 2, 0) and compound lines; a cap picked goes to the line action
        /// as PenCapActor sends it (item 40964).
        /// </summary>
        [Fact]
        public void The_line_style_combos_hold_the_caps_joins_and_compound_lines_and_a_cap_pick_reaches_the_line_action()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            foreach (string panel in new[] { "LineStyle", "TextOutlineStyle", "MarkerLineStyle" })
            {
                XmlElement linear = Under(pane).Single(n => n.GetAttribute("command") == panel);
                Assert.All(new[] { "IDC_PenCapCombo", "IDC_LineJoinStyleCombo", "IDC_LineCompoundListCombo" }, id => Assert.Equal("Combo", Find(linear, id).Name));
            }
            Assert.Equal(Enum.GetNames(typeof(Talretec.Model.Drawing.eLineCapStyle)).Length, Items("PenCap", pane).Length);
            Assert.Equal(Items("PenCap", pane), Items("MarkerPenCap", pane));
            string[] joins = Items("PenJoin", pane);
            int[] joinSent = { 1, 2, 0 };
            Assert.Equal(Enumerable.Range(0, joins.Length).Select(i => ((Talretec.Model.Drawing.eLineJoinStyle)joinSent[i]).ToString()), joins.Select(c => c.ToLowerInvariant()));
            Assert.Equal(Enum.GetNames(typeof(Talretec.Model.Drawing.eCompoundStyle)).Length, Items("TextLineCompoundList", pane).Length);

            string[] caps = Items("TextPenCap", pane);
            var pick = Call<TalretecParameterSet>(NewActor("PenCapActor"), "OnGetParameterSet", 0, caps.Length - 1);
            Assert.Equal(caps.Length - 1, RunAndKeep(Table["PenCap"], pick).GetUInt(40964));
        }

        /// <summary>
        /// The position combos of shapes and ink hold the two points a position is measured from
        /// (the position and measure-from actors add half the slide for item 1, and look up the
        /// combo beside the spin and the spin two levels up, ObjectPropertySizeActor.cs:136).
        /// </summary>
        [Fact]
        public void The_measure_from_combos_hold_their_two_points_beside_the_position_spins()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            Assert.Equal(2, Items("HorizMeasureFrom", pane).Length);
            Assert.Equal(Items("HorizMeasureFrom", pane), Items("InkVertMeasureFrom", pane));
            foreach (XmlElement combo in Under(pane).Where(n => n.GetAttribute("command").EndsWith("MeasureFrom")))
            {
                string spin = combo.GetAttribute("id") == "IDC_HorizMeasureFrom" ? "IDC_ObjectPositionX" : "IDC_ObjectPositionY";
                Assert.Equal(spin, ((XmlElement)combo.PreviousSibling).GetAttribute("id"));
                Assert.NotNull(Find((XmlElement)combo.ParentNode.ParentNode, spin));
            }
        }

        /// <summary>
        /// The gradient preset lists share one list of presets; a pick goes to the list's action as
        /// HslSelectEditableActor makes it: the engine's set of the item's group and index
        /// (HslSelectEditableActor.cs:70-80, the actor's parameter type).
        /// </summary>
        [Fact]
        public void The_gradient_preset_lists_share_their_presets_and_a_pick_reaches_the_preset_action()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            string[] presets = Items("GradientPresetList", pane);
            Assert.NotEmpty(presets);
            foreach (string list in new[] { "OutlineGradientPresetList", "TextGradientPresetList", "TextOutlineGradientPresetList", "MarkerGradientPresetList", "MarkerOutlineGradientPresetList", "BackgroundFillGradientPresetList" })
            {
                Assert.Equal(presets, Items(list, pane));
            }
            var pick = proxy.GetUIHelper().GetParameterSet(ParameterTypeOf(NewActor("GradientPresetListActor")), 0, presets.Length - 1);
            Assert.Equal(presets.Length - 1, RunAndKeep(Table["GradientPresetList"], pick).GetUInt(28673));
        }

        /// <summary>The picture fill panels' mirror combos share the four mirror types the tile actors number (FillImageTile.cs:255-269).</summary>
        [Fact]
        public void The_tile_mirror_combos_share_the_four_mirror_types()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            List<XmlElement> combos = Under(pane).Where(n => n.GetAttribute("id") == "IDC_TileSymmetry").ToList();
            Assert.Equal(4, combos.Count);
            Assert.All(combos, combo => Assert.Equal(4, DataSources()[combo.GetAttribute("dataSource")].ChildNodes.OfType<XmlElement>().Count()));
            Assert.Single(combos.Select(c => c.GetAttribute("dataSource")).Distinct());
        }

        /// <summary>
        /// The chart pane's legend position and date base unit combos (and the object pane's chart
        /// pages) hold the legend positions LegendPositionActor maps (items 0-4 send 3, 0, 1, 2, 4)
        /// and the base units MajorDateBaseUnitUpdater selects by value; a legend pick reaches the
        /// legend action as the actor sends it (40970's 40961).
        /// </summary>
        [Fact]
        public void The_chart_combos_hold_the_legend_positions_and_date_units_and_a_legend_pick_reaches_the_legend_action()
        {
            XmlElement chart = Pane("hshow_attribute_property_ws.xml"), pane = Pane("hshow_object_property_ws.xml");
            string[] positions = Items("LegendPosition", chart, pane);
            Assert.Equal(5, positions.Length);
            Assert.Equal(Items("MajorDateBaseUnit", chart, pane), Items("MinorDateBaseUnit", chart, pane));
            Assert.NotEmpty(Items("MajorDateBaseUnit", chart));

            // The first item, which OnModifyIndex (it takes the widget, a WPF type) maps to 3.
            var pick = Call<TalretecParameterSet>(NewActor("LegendPositionActor"), "OnGetParameterSet", 0, 3);
            Assert.Equal(3, RunAndKeep(Table["LegendPosition"], pick).GetItemSet(40970).GetUInt(40961));
        }
    }
}
