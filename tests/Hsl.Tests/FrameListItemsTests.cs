using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Hsl.Define;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Util;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// The ribbon's lists and combos that their updaters select and their actors run by index, as the
    /// framework finds the frame and its data sources (PathManager, XmlUtil; ListLoader binds a list to
    /// the data source it names, ComboLoader takes a combo's Data children): each holds the items its
    /// actor counts, and the pick of an item reaches the actor's value for it.
    /// </summary>
    public class FrameListItemsTests
    {
        /// <summary>
        /// Shape > Change shape: the drop-down (ChangeShapeButtonUpdater) holds a list per group of
        /// ChangeShapeMap, each picking from the insert-shape gallery's list of the same id, and each list's
        /// id gives ChangeShapeListActor its group.
        /// </summary>
        [Fact]
        public void The_change_shape_lists_hold_the_insert_shape_lists_shapes_in_the_actors_groups()
        {
            List<XmlElement> lists = Widgets("ChangeShapeList");
            Assert.Equal("ChangeShapeButtonUpdater", ((XmlElement)lists[0].ParentNode).GetAttribute(AttributeName.Updater));
            Assert.Single(Types.Value, t => t.Name == "ChangeShapeButtonUpdater");
            object actor = NewActor("ChangeShapeListActor");
            for (int group = 0; group < lists.Count; group++)
            {
                string id = lists[group].GetAttribute("id");
                Assert.Equal(group, Call<int>(actor, "OnGetGroupIndex", id));
                XmlElement insert = Widgets("InsertShapeList").First(n => n.GetAttribute("id") == id);
                Assert.Equal(insert.GetAttribute(AttributeName.DataSource), lists[group].GetAttribute(AttributeName.DataSource));
                Assert.NotEmpty(Items(lists[group]));
            }
            Assert.Equal(8, lists.Count);
        }

        /// <summary>
        /// The outline, text outline and table border lists: the dash lists share "none" (item 0 runs the
        /// empty outline, text outline or border action: OutlineEmpty,
        /// TextOutlineEmpty, 33240) and the drawing model's dash styles; the width lists the nine
        /// widths PenWidthStyleListActor converts; the arrow list the model's arrowheads.
        /// </summary>
        [Fact]
        public void The_line_lists_hold_none_and_the_dash_styles_the_widths_and_the_arrowheads()
        {
            List<string> dashes = Items("DashStyleList");
            Assert.Equal(dashes, Items("TextDashStyleList"));
            Assert.Equal(dashes, Items("TableDashStyleList"));
            Assert.Equal(1 + Enum.GetNames(typeof(Talretec.Model.Drawing.eDashStyle)).Length, dashes.Count);
            Assert.Equal(45450, Call<int>(NewActor("DashStyleListActor"), "OnGetActionId", 0, 0));
            Assert.Equal(45732, Call<int>(NewActor("TextDashStyleListActor"), "OnGetActionId", 0, 0));
            Assert.Equal(33240, Call<int>(NewActor("TableDashStyleListActor"), "OnGetActionId", 0, 0));

            List<string> widths = Items("PenWidthStyleList");
            Assert.Equal(widths, Items("TextPenWidthStyleList"));
            // PenWidthStyleListActor's widths (its converter takes a WPF widget, so it is not run here).
            Assert.Equal(new[] { 0.25, 0.5, 0.75, 1, 1.5, 2.25, 3, 4.5, 6 }, widths.Select(w => double.Parse(w.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture)));

            Assert.Equal(Enum.GetNames(typeof(Talretec.Model.Drawing.eArrowStyle)).Length, Items("ArrowStyleList").Count);
        }

        /// <summary>
        /// The shape and text effect galleries: each list's id gives its actor the group it picks from, the
        /// text lists pick from the shape lists' presets, and every group holds its presets.
        /// </summary>
        [Fact]
        public void Each_effect_gallery_picks_its_group_from_the_presets_the_text_galleries_share()
        {
            foreach (var (command, text) in new[] { ("ShapeShadowList", "TextShadowList"), ("ShapeReflectionList", "TextReflectionList"),
                ("ShapeSoftEdgeList", null), ("ShapeEffect3DMaterialList", null), ("ShapeEffect3DLightList", null), ("ShapeRotation3DList", null) })
            {
                List<XmlElement> lists = Widgets(command);
                object actor = NewActor(command + "Actor");
                for (int group = 0; group < lists.Count; group++)
                {
                    Assert.Equal(lists.Count == 1 ? 0 : group, Call<int>(actor, "OnGetGroupIndex", lists[group].GetAttribute("id")));
                    Assert.Equal(5, Items(lists[group]).Count);
                }
                if (text != null)
                {
                    Assert.Equal(lists.Select(l => l.GetAttribute(AttributeName.DataSource)), Widgets(text).Select(l => l.GetAttribute(AttributeName.DataSource)));
                }
            }
        }

        /// <summary>
        /// The Picture tab: the art effect list holds the sixteen effects PictureArtEffectListActor numbers
        /// (the last one's pick reaches item 16392), brightness and contrast a group each side of 0 %, by id.
        /// </summary>
        [Fact]
        public void The_picture_lists_hold_the_art_effects_and_the_brightness_and_contrast_steps()
        {
            object art = NewActor("PictureArtEffectListActor");
            int count = (int)art.GetType().GetField("MAX_ART_EFFECT_NUM", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(art);
            Assert.Equal(count, Items("PictureArtEffectList").Count);
            Assert.Equal(count - 1, Call<TalretecParameterSet>(art, "OnGetParameterSet", 0, count - 1).GetUInt(16392));
            Assert.Equal(5, Items("PictureBorderStyleList").Count);

            foreach (var (command, groups) in new[] { ("PictureBrightnessList", new[] { "IDC_Light", "IDC_Dark" }), ("PictureContrastList", new[] { "IDC_High", "IDC_Low" }) })
            {
                List<XmlElement> lists = Widgets(command);
                Assert.Equal(groups, lists.Select(l => l.GetAttribute("id")));
                Assert.Equal(new[] { 0, 1 }, lists.Select(l => Call<int>(NewActor(command + "Actor"), "OnGetGroupIndex", l.GetAttribute("id"))));
                Assert.All(lists, l => Assert.Equal(2, Items(l).Count));
            }
        }

        /// <summary>
        /// The Table tabs: the border list holds the borders TableBorderUpdater takes the border button's
        /// picture from (IDD_TableBorder, by name), one per border of the borders drop-down; the cell margin
        /// list the four margins whose actions CellMarginsListActor runs.
        /// </summary>
        [Fact]
        public void The_table_lists_hold_the_borders_and_the_cell_margins_their_actors_run()
        {
            XmlElement borders = Widgets("TableBorderList").Single();
            Assert.Equal("IDD_TableBorder", borders.GetAttribute(AttributeName.DataSource));
            Assert.Contains("GetAt(\"IDD_TableBorder\")", File.ReadAllText(Path.Combine(FrameDescriptionTests.Source, "Updater", "Table", "TablePreview.cs")));
            Assert.Equal(Widgets("TableBorderBtn").Count, Items(borders).Count);

            List<string> margins = Items("CellMarginsList");
            object actor = NewActor("CellMarginsListActor");
            Assert.Equal(new[] { 33193, 33194, 33195, 33196 }, Enumerable.Range(0, margins.Count).Select(i => Call<int>(actor, "OnGetActionId", 0, i)));
            Assert.Equal(-1, Call<int>(actor, "OnGetActionId", 0, margins.Count));
        }

        /// <summary>
        /// The Slide show tab: the theme show lists pick from the setup theme show dialog's lists, holding
        /// every index ThemeShowListUpdater selects for a show type; the stamp lists hold the setup show
        /// dialog's stamps, the user's picture last, whose pick reaches the stamp index item.
        /// </summary>
        [Fact]
        public void The_slide_show_lists_hold_the_theme_shows_and_stamps_their_updaters_select()
        {
            Type updaterType = Types.Value.Single(t => t.Name == "ThemeShowListUpdater");
            object updater = Activator.CreateInstance(updaterType, true);
            MethodInfo group = updaterType.GetMethod("GetGroupIndex", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo index = updaterType.GetMethod("GetIndex", BindingFlags.Instance | BindingFlags.NonPublic);
            List<XmlElement> shows = Widgets("ThemeShowList");
            Assert.Equal(4, shows.Count);
            for (int type = 0; type <= 13; type++)
            {
                XmlElement list = shows.Single(l => (int)index.Invoke(updater, new object[] { type, group.Invoke(updater, new object[] { l.GetAttribute("id") }) }) != -1);
                int selected = (int)index.Invoke(updater, new object[] { type, group.Invoke(updater, new object[] { list.GetAttribute("id") }) });
                Assert.InRange(selected, 0, Items(list).Count - 1);
            }

            XmlNode dialog;
            using (var map = new DlgFileMap(Paths()))
            {
                dialog = XmlUtil.CreateXmlNodeByFilePath(map.GetItem("hshow_setup_show_dlg.xml").GetFullPath());
            }
            var stamps = dialog.SelectNodes("descendant::*").Cast<XmlElement>().Single(n => n.GetAttribute("id") == "IDC_Stamp1List")
                .ChildNodes.OfType<XmlElement>().Select(d => d.GetAttribute("caption")).ToList();
            Assert.Equal(stamps, Items("Stamp1List"));
            Assert.Equal(stamps, Items("Stamp2List"));
            var pick = Call<TalretecParameterSet>(NewActor("Stamp1ListActor"), "OnGetParameterSet", 0, stamps.Count - 1);
            Assert.Equal(stamps.Count - 1, pick.GetUInt((int)HslDef.ParameterId.HSL_PARAM_SHOW_NOTE_START_SHOW_INDEX));
        }

        /// <summary>
        /// The combos of the Home, Animation and Media tabs hold as many items as their actors map: the
        /// fit-text modes (the pick is the mode), the two vertical line options, the three animation starts,
        /// the two play types; the rotation option list the four turns.
        /// </summary>
        [Fact]
        public void The_combos_hold_the_choices_their_actors_map()
        {
            List<string> fits = Items("FitTextTypeAutoFit");
            Assert.Equal(Hsl.Actor.HslActorUtil.FitTextType.FitTextTypeAutoFit + 1, fits.Count);
            object fit = NewActor("FitTextTypeAutoFitActor");
            Assert.Equal(Hsl.Actor.HslActorUtil.FitTextType.FitTextTypeOverflow,
                (int)Call<TalretecParameterSet>(fit, "OnGetParameterSet", 0, fits.Count - 2).GetUInt(EN_ITEM_SET_ID.Shape_Format_FitText_AutoFit));

            Assert.Equal(2, Items("TextLineOption").Count);
            Assert.Equal(Enum.GetNames(typeof(iStartType)).Length, Items("AnimationStartByStrCombo").Count);
            Assert.Equal(2, Items("MultimediaPlaytypeByCombo").Count);
            Assert.Equal(4, Items("AnimationOptionRotationList").Count);
        }
    }
}
