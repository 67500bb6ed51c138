using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using HslAppModule;
using Talretec.Util;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// The object property pane's effect, 3-D, picture colour and crop panels and the slide
    /// background's colour button, as the framework finds them (hshow_object_property_ws.xml): each
    /// panel carries the table command of its first-commit updater around the widgets that updater
    /// looks up, of the kinds it casts them to, and each widget inside carries the command whose
    /// actor sends the change to the panel's engine action.
    /// </summary>
    public class ObjectPaneEffectPanelTests : NewPresentation
    {
        private static readonly string Updaters = string.Concat(Directory.GetFiles(Path.Combine(FrameDescriptionTests.Source, "Updater"), "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));

        private static XmlElement Command(XmlElement root, string command) => Under(root).Single(n => n.GetAttribute("command") == command);

        /// <summary>The shape property tab's page of the index ShapePropertyTabUpdater shows it by (effects 1, text effects 3, picture 4).</summary>
        private static XmlElement Page(XmlElement pane, int index) => Find(pane, "IDC_ShapeProperty").ChildNodes.OfType<XmlElement>().ElementAt(index);

        private static string ActorOf(string command) =>
            XmlUtil.CreateXmlNodeByFilePath(Paths().DefaultAppCommandFilePath).ChildNodes.OfType<XmlElement>().Single(c => c.GetAttribute("name") == command).GetAttribute("actor");

        /// <summary>
        /// The ids an updater looks up with Find(id, true) and the kinds it casts them to: its own
        /// update's, or those of the base whose update it takes over.
        /// </summary>
        private static List<(string Id, string Kind)> Lookups(string updater)
        {
            for (Type t = Types.Value.Single(u => u.Name == updater && u.Namespace.StartsWith("Hsl.Updater")); t.Name != "HslUpdater"; t = t.BaseType)
            {
                string body = Regex.Match(Updaters, @"class\s+" + t.Name + @"\b[\s\S]*?(?=\n\s*(?:internal |public )?(?:abstract )?class\s|\z)").Value;
                if (Regex.IsMatch(body, @"override void OnUpdate\b"))
                {
                    return Regex.Matches(body, @"\.Find\(""(IDC_\w+)"", true\)\s*as\s+(\w+)").Cast<Match>().Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Distinct().ToList();
                }
            }
            return new List<(string, string)>();
        }

        /// <summary>Every widget the updater looks up stands in the panel, of the kind it casts it to.</summary>
        private static void AssertHoldsLookups(XmlElement panel, string updater)
        {
            List<(string Id, string Kind)> lookups = Lookups(updater);
            Assert.NotEmpty(lookups);
            foreach (var (id, kind) in lookups)
            {
                XmlElement widget = Find(panel, id);
                Assert.True(widget != null && (kind == "Widget" || widget.Name == kind), updater + " finds " + id + " as " + kind);
            }
        }

        /// <summary>
        /// A colour button whose main part is the plain HslActor: its picker runs the action with the
        /// colour picked (HslColorButtonActor.OnRun), and the button runs the same action with the set
        /// the action keeps (HelpDlgActor.cs: HasParam, GetSetId, GetDefault, Execute), so that colour
        /// again.
        /// </summary>
        private void AssertReappliesPickedColour(XmlElement pane, string button, string picker)
        {
            XmlElement colourButton = Command(pane, button);
            Assert.Equal("ColorButton", colourButton.Name);
            Assert.Equal(picker, ((XmlElement)colourButton.FirstChild).GetAttribute("command"));
            Assert.Equal("ColorPicker", ((XmlElement)colourButton.FirstChild).Name);
            Assert.Equal("HslActor", ActorOf(button));
            int actionId = Table[button];
            Assert.Equal(actionId, Table[picker]);
            Assert.True(HslActionManager.GetInstance().HasParam(actionId));

            var picked = new TalretecParameterSet(0);
            picked.SetUInt(1, 9, 0x3366CC);
            RunAndKeep(actionId, picked);
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                var set = new TalretecParameterSet(action.GetSetId());
                Assert.True(action.GetDefault(set));
                Assert.True(action.Execute(set));
                Assert.Equal(0x3366CC, set.GetUInt(1));
            }
        }

        /// <summary>
        /// The shadow, reflection and glow zones of the effects page and of the text effects page hold
        /// the panels ShadowEffectUpdater, ReflectionEffectUpdater and GlowEffectUpdater (and their
        /// text subclasses) fill: the sub-panel they grey, the colour button (with the effect's colour
        /// picker), and the slider and spin of each value; each value's actor sends the change to the
        /// effect's action (the text ones to the text effect action 45768, wrapped as
        /// ShapeShadow.cs's actors wrap it).
        /// </summary>
        [Fact]
        public void The_shadow_reflection_and_glow_panels_hold_what_their_updaters_fill_and_a_change_reaches_the_effect_action()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            var panels = new[]
            {
                ("ShadowEffect", 1, "IDC_Shadow", "ShapeShadowColorList"), ("ReflectionEffect", 1, "IDC_Reflection", null), ("GlowEffect", 1, "IDC_Glow", "ShapeGlowColorList"),
                ("TextShadowEffect", 3, "IDC_Shadow", "TextShadowColorList"), ("TextReflectionEffect", 3, "IDC_Reflection", null), ("TextGlowEffect", 3, "IDC_Glow", "TextGlowColorList"),
            };
            foreach (var (name, page, zone, colours) in panels)
            {
                XmlElement panel = Command(pane, name);
                Assert.Equal("Linear", panel.Name);
                Assert.Same(Find(Page(pane, page), zone), panel.ParentNode.ParentNode);
                Assert.Equal("", ActorOf(name));
                AssertHoldsLookups(panel, name + "Updater");

                int valueAction = name.StartsWith("Text") ? Table["TextShadowTransparency"] : Table[name];
                List<XmlElement> values = Under(panel).Where(n => (n.Name == "Slider" || n.Name == "Spin") && n.GetAttribute("command") != "").ToList();
                Assert.True(values.Count >= 4, name);
                Assert.All(values, value => Assert.True(Table[value.GetAttribute("command")] == valueAction && Types.Value.Any(t => t.Name == value.GetAttribute("command") + "Actor"), value.GetAttribute("command")));
                if (colours != null)
                {
                    XmlElement picker = Under(panel).Single(n => n.Name == "ColorPicker");
                    Assert.Equal(colours, picker.GetAttribute("command"));
                    Assert.Equal("ColorButton", ((XmlElement)picker.ParentNode).Name);
                }
            }

            // A reflection's transparency of 60 % reaches the shape's reflection action as the actor sends it.
            var reflection = Call<TalretecParameterSet>(NewActor("ShapeReflectionTransparencyActor"), "OnGetParameterSet", 60.0);
            Assert.Equal(0.6f, RunAndKeep(Table["ReflectionEffect"], reflection).GetFloat(40970), 3);

            // A text glow's size goes to the text effect action inside the effect set, as the actor wraps it for that action.
            object textGlow = NewActor("TextGlowSizeActor");
            textGlow.GetType().GetProperty("ActionId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(textGlow, Table["TextGlowSize"]);
            var glow = Call<TalretecParameterSet>(textGlow, "OnGetParameterSet", 5.0);
            Assert.Equal(5f, RunAndKeep(Table["TextGlowSize"], glow).GetItemSet(40972).GetFloat(40963), 3);
        }

        /// <summary>
        /// The 3-D format zone holds the depth colour button ShapeExtrusionColorUpdater fills (a
        /// ColorButton around the depth colour picker), the material and lighting drop-downs
        /// Shape3DMaterialUpdater and Shape3DLightUpdater enable (Buttons holding the lists their
        /// actors number by id, each with its items), and the 3-D rotation panel the distance spin
        /// inside the panel Shape3DDepthUpdater enables only for shapes; the depth colour button
        /// applies the colour last picked.
        /// </summary>
        [Fact]
        public void The_3D_format_zone_holds_the_depth_colour_material_and_lighting_drop_downs_and_the_depth_panel()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            XmlElement zone = Find(Page(pane, 1), "IDC_Bevel");
            Assert.Same(zone, Command(pane, "ShapeExtrusionColor").ParentNode.ParentNode.ParentNode);

            Dictionary<string, XmlElement> sources = DataSources();
            foreach (var (button, list, groups) in new[] { ("Shape3DMaterial", "ShapeEffect3DMaterialList", 3), ("Shape3DLight", "ShapeEffect3DLightList", 4) })
            {
                XmlElement dropDown = Command(zone, button);
                Assert.Equal("Button", dropDown.Name);
                Assert.Equal("", ActorOf(button));
                List<XmlElement> lists = dropDown.ChildNodes.OfType<XmlElement>().ToList();
                Assert.All(lists, l => Assert.Equal(list, l.GetAttribute("command")));
                object actor = NewActor(list + "Actor");
                Assert.Equal(Enumerable.Range(0, groups), lists.Select(l => Call<int>(actor, "OnGetGroupIndex", l.GetAttribute("id"))));
                Assert.All(lists, l => Assert.NotEmpty(sources[l.GetAttribute("dataSource")].ChildNodes.OfType<XmlElement>()));
                Assert.Equal(Table[button], Table[list]);
            }

            XmlElement depth = Command(pane, "Shape3DDepth");
            Assert.Equal("Effect3DRotation", ((XmlElement)depth.ParentNode).GetAttribute("command"));
            Assert.Equal("LightDepthSize", Find(depth, "IDC_Effect3DRotationShapeDepthSpin").GetAttribute("command"));
            Assert.Equal(Table["LightDepthSize"], Table["Shape3DDepth"]);

            AssertReappliesPickedColour(zone, "ShapeExtrusionColor", "ShapeExtrusionColorList");
        }

        /// <summary>
        /// The picture colour zone holds the panel PictureRecolorPanelUpdater checks (the no-recolour,
        /// grayscale, black and white, sepia and duotone Buttons it casts unchecked), the recolour
        /// Buttons PictureRecolorActor takes by id (the default recolour actions 45553, 45555, 45554)
        /// and, in the duotone drop-down's recolour grid, the duotone list whose pick goes to 45556;
        /// the crop zone holds the grid of the spins PictureCropGridUpdater fills.
        /// </summary>
        [Fact]
        public void The_picture_colour_panel_holds_the_recolour_buttons_its_updater_checks_and_the_crop_grid_its_spins()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            XmlElement panel = Command(Find(Page(pane, 4), "IDC_PictureColor"), "PictureRecolorPanel");
            AssertHoldsLookups(panel, "PictureRecolorPanelUpdater");
            Assert.Equal("PictureRemoveColorEffect", Find(panel, "IDC_None").GetAttribute("command"));

            object recolour = NewActor("PictureRecolorActor");
            Assert.Equal("PictureRecolorListActor", recolour.GetType().BaseType.Name);
            string[] buttons = { "IDC_Grayscale", "IDC_BlackOrWhite", "IDC_Sepia" };
            Assert.All(buttons, id => Assert.Equal("PictureRecolor", Find(panel, id).GetAttribute("command")));
            Assert.Equal(new[] { 45553, 45555, 45554 }, Enumerable.Range(0, buttons.Length).Select(mode => Call<int>(recolour, "OnGetActionId", 0, mode)));
            Assert.Equal(Table["PictureRecolorPanel"], Call<int>(recolour, "OnGetActionId", 0, 0));

            XmlElement grid = Command(Find(panel, "IDC_RecolorDuotone"), "PictureRecolorGrid");
            XmlElement duotone = Find(grid, "IDC_Duotone");
            Assert.Equal("PictureRecolorList", duotone.GetAttribute("command"));
            object list = NewActor("PictureRecolorListActor");
            int group = Call<int>(list, "OnGetGroupIndex", "IDC_Duotone");
            Assert.Equal(45556, Call<int>(list, "OnGetActionId", group, 13));

            XmlElement crop = Command(Find(Page(pane, 4), "IDC_Crop"), "PictureCropGrid");
            Assert.Equal("Grid", crop.Name);
            AssertHoldsLookups(crop, "PictureCropGridUpdater");
            Assert.All(new[] { "Left", "Top", "Right", "Bottom" }, side =>
            {
                Assert.Equal("PictureCrop" + side, Find(crop, "IDC_" + side).GetAttribute("command"));
                Assert.Equal(Table["PictureCropGrid"], Table["PictureCrop" + side]);
            });
        }

        /// <summary>
        /// The slide background's solid fill page holds the colour button BackgroundFillColorUpdater
        /// fills around the background colour picker, which applies the colour last picked; the text
        /// page's fill zone body carries TextFillZoneLinear, enabled with the text colour action.
        /// </summary>
        [Fact]
        public void The_background_colour_button_applies_its_pickers_colour_and_the_text_fill_zone_follows_the_text_colour()
        {
            XmlElement pane = Pane("hshow_object_property_ws.xml");
            XmlElement background = Find(pane, "IDC_BackgroundSolidTabItem");
            Assert.Same(background, Command(pane, "BackgroundFillColor").ParentNode.ParentNode);
            AssertReappliesPickedColour(background, "BackgroundFillColor", "BackgroundFillColorList");

            XmlElement body = Command(pane, "TextFillZoneLinear");
            Assert.Same(Find(Page(pane, 2), "IDC_Fill"), body.ParentNode.ParentNode);
            Assert.Equal(Table["TextFillZoneHeaderColor"], Table["TextFillZoneLinear"]);
        }
    }
}
