using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Util;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// Widgets of the presentation program's frame and the lists its code picks from, as the
    /// framework finds the shipped descriptions (PathManager, DlgFileMap, XmlUtil): Home > Change
    /// text with Convert case, the Insert tab's chart lists, the emphasis gallery's tags and the
    /// panels of the effect options.
    /// </summary>
    public class ChangeTextChartAndEffectListsTests
    {
        /// <summary>
        /// ConvertCaseDlgUpdater shows Convert case only under a Button whose caption is the
        /// string pack's IDS_ChangeText: the drop-down ChangeTextButtonUpdater works on, whose braced
        /// caption the loader looks up in the pack (Loader.GetCaption).
        /// </summary>
        [Fact]
        public void Convert_case_stands_in_the_change_text_drop_down()
        {
            XmlElement convertCase = Frame.Single(n => n.GetAttribute("command") == "ConvertCaseDlg");
            var parent = (XmlElement)convertCase.ParentNode;
            Assert.Equal(ElementName.Button, parent.Name);
            Assert.Equal("{IDS_ChangeText}", parent.GetAttribute("caption"));
            Assert.False(string.IsNullOrEmpty(Talretec.Tests.StringPack.Read("HShow")["IDS_ChangeText"]));
            Assert.NotNull(Program.GetType("Hsl.Updater.Format." + parent.GetAttribute("updater"), true));
        }

        /// <summary>
        /// Each chart list of the Insert tab and of the chart placeholder dialog picks from the data
        /// source it names: InsertChartListActor gives the list its group by id, in the frame's order,
        /// and hands the engine the group and the picked item.
        /// </summary>
        [Fact]
        public void Each_chart_list_offers_its_groups_chart_types_and_a_pick_reaches_the_insert_set()
        {
            Dictionary<string, XmlElement> sources = DataSources();
            Type actorType = Program.GetType("Hsl.Actor.Insert.InsertChartListActor", true);
            object actor = FormatterServices.GetUninitializedObject(actorType);
            MethodInfo group = actorType.GetMethod("OnGetGroupIndex", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo pick = actorType.GetMethod("OnGetParameterSet", BindingFlags.Instance | BindingFlags.NonPublic);

            XmlNode dialog;
            using (var map = new DlgFileMap(Paths()))
            {
                dialog = XmlUtil.CreateXmlNodeByFilePath(map.GetItem("hshow_insert_chart_placeholder_dlg.xml").GetFullPath());
            }
            XmlElement button = Frame.Single(n => n.GetAttribute("id") == "IDC_InsertChartButton");
            foreach (XmlNode place in new[] { button, dialog })
            {
                List<XmlElement> lists = Under(place).Where(n => n.Name == ElementName.List).ToList();
                Assert.Equal(6, lists.Count);
                for (int i = 0; i < lists.Count; i++)
                {
                    Assert.Equal(i, group.Invoke(actor, new object[] { lists[i].GetAttribute("id") }));
                    int count = sources[lists[i].GetAttribute("dataSource")].ChildNodes.OfType<XmlElement>().Count();
                    Assert.True(count > 0, lists[i].GetAttribute("id"));
                    var set = (TalretecParameterSet)pick.Invoke(actor, new object[] { i, count - 1 });
                    Assert.Equal((12289, i, count - 1), (set.GetSetID(), set.GetUInt(28672), set.GetUInt(28673)));
                }
            }
        }

        /// <summary>
        /// AnimationListUpdater greys out the emphasis items tagged "all" or "group" when a group or
        /// table is selected, and those tagged "all" or "text" when nothing selected holds text; the
        /// effect of each item is the one AnimationListActor runs for its index.
        /// </summary>
        [Fact]
        public void The_emphasis_gallery_offers_text_effects_only_on_text_and_colour_effects_on_no_group()
        {
            List<string> tags = DataSources()["IDD_AnimationEmphasis"].ChildNodes.OfType<XmlElement>().Select(n => n.GetAttribute("tag")).ToList();
            Assert.Equal(HslAnimationDef.s_EmphasisAnimationDefaultListCount, tags.Count);
            Func<Func<string, bool>, int[]> offered = greyed => Enumerable.Range(0, tags.Count).Where(i => !greyed(tags[i]))
                .Select(i => HslAnimationDef.s_EmphasisAnimationDefaultList[i]).OrderBy(id => id).ToArray();

            var all = HslAnimationDef.s_EmphasisAnimationDefaultList.OrderBy(id => id).ToArray();
            var picture = offered(tag => tag == "all" || tag == "text");
            var group = offered(tag => tag == "all" || tag == "group");
            Assert.Equal(all.Except(new[] { (int)HslAnimationDef.HslAnimationEmphasisEffect.eEmphasis_FontColor }), picture);
            Assert.Equal(all.Except(new[] { HslAnimationDef.HslAnimationEmphasisEffect.eEmphasis_FillColor, HslAnimationDef.HslAnimationEmphasisEffect.eEmphasis_FontColor,
                HslAnimationDef.HslAnimationEmphasisEffect.eEmphasis_LineColor }.Select(e => (int)e)), group);
        }

        /// <summary>
        /// The transition and animation effect options and the custom theme shows: each panel whose
        /// updater shows it only for the effect or theme show its lists fit holds those lists.
        /// </summary>
        [Fact]
        public void The_option_panels_hold_the_lists_their_updaters_show()
        {
            var panels = new Dictionary<string, string[]>
            {
                ["TransitionOptionListLinear"] = new[] { "TransitionOptionList" },
                ["TransitionOptionClockLinear"] = new[] { "TransitionOptionVTypeList", "TransitionOptionClockwiseList", "TransitionOptionCounterClockwiseList" },
                ["TransitionOptionColorButtonLinear"] = new[] { "TransitionFillColorList" },
                ["AnimationOptionFontStyleLinear"] = new[] { "AnimationOptionFontStyleList" },
                ["ThemeShowCustomLinear"] = new[] { "ThemeShowList" },
                ["InsertEquationLinear"] = new string[0],
            };
            List<XmlElement> linears = Frame.Where(n => n.Name == ElementName.Linear && panels.ContainsKey(n.GetAttribute("command"))).ToList();
            Assert.Equal(panels.Keys.OrderBy(k => k), linears.Select(l => l.GetAttribute("command")).OrderBy(k => k));
            Assert.All(linears, l => Assert.Equal(panels[l.GetAttribute("command")], l.ChildNodes.OfType<XmlElement>().Select(c => c.GetAttribute("command"))));
        }
    }
}
