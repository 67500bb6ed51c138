using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using HslAppModule;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// Format > Theme colors and Theme fonts: the drop-downs as their updaters find them
    /// (ThemeButtonUpdater.cs:408 sizes the colour Linear by its parent Scroll IDC_ThemeColorList)
    /// and the galleries they build from the engine's schemes: the colour groups in the order
    /// ThemeColorLinearUpdater adds them (:500-507: the document's 2, the user's 1, the built-in 0;
    /// a list's id is its group's place, :541), each item a scheme set ParameterSetUtil.ToColorScheme
    /// reads (:554-556), the document's scheme selected (:444-455); the font groups as
    /// ThemeFontLinearUpdater adds them (FormatCommandUpdater.cs:140-205: the user's, the built-in).
    /// A pick runs the item's group and index (ThemeColorListActor, ThemeFontListActor) through the
    /// action of a slide with one master (ThemeListActor.cs:141, :208).
    /// </summary>
    public class ThemeGalleryTests : NewPresentation
    {
        /// <summary>The gallery's groups: the scheme kinds that have schemes, in the order its updater adds them.</summary>
        private static List<int> Groups(Func<int, int> count, params int[] order) => order.Where(type => count(type) > 0).ToList();

        /// <summary>An item's set as the list's actor makes it (its parameter type, the list id as group) run through the action.</summary>
        private bool Pick(string actor, int group, int item, int actionId)
        {
            Type type = Program.GetType("Hsl.Actor.Format." + actor, true);
            object instance = Activator.CreateInstance(type, true);
            var parameterType = (ParameterType)type.GetProperty("ParameterType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instance);
            int groupIndex = (int)type.GetMethod("OnGetGroupIndex", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(instance, new object[] { group.ToString() });
            using (TalretecParameterSet set = proxy.GetUIHelper().GetParameterSet(parameterType, groupIndex, item))
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                return set != null && action.Execute(set);
            }
        }

        [Fact]
        public void The_theme_colour_and_font_galleries_list_their_schemes_select_the_documents_and_a_pick_becomes_the_documents()
        {
            XmlElement[] frame = Frame.ToArray();
            XmlElement colors = frame.Single(n => n.GetAttribute("command") == "ThemeColorLinear"), fonts = frame.Single(n => n.GetAttribute("command") == "ThemeFontLinear");
            Assert.Equal((ElementName.Linear, ElementName.VertScroll, "IDC_ThemeColorList", "ThemeColorButton"),
                (colors.Name, colors.ParentNode.Name, ((XmlElement)colors.ParentNode).GetAttribute("id"), ((XmlElement)colors.ParentNode.ParentNode).GetAttribute("command")));
            Assert.Equal((ElementName.Linear, "ThemeFontButton"), (fonts.Name, ((XmlElement)fonts.ParentNode).GetAttribute("command")));
            Assert.NotNull(Program.GetType("Hsl.Updater.Format.ThemeColorLinearUpdater", true));
            Assert.NotNull(Program.GetType("Hsl.Updater.Format.ThemeFontLinearUpdater", true));

            HslUIHelper helper = proxy.GetUIHelper();
            Assert.True(helper.ReloadColorScheme());
            List<int> colorGroups = Groups(helper.GetColorSchemeCount, 2, 1, 0);
            Assert.Equal(new[] { 2, 0 }, colorGroups);
            Func<int, int, string> scheme = (type, index) =>
            {
                using (TalretecParameterSet set = helper.GetColorScheme(type, index))
                {
                    Assert.All(Enumerable.Range((int)ColorSchemeStyle.Dark1, ColorSchemeStyle.FollowedHyperlink - ColorSchemeStyle.Dark1 + 1), style => Assert.True(set.ItemExist(style)));
                    return set.GetString(1000);
                }
            };
            Assert.Equal("Office", scheme(2, 0));
            string[] builtIn = Enumerable.Range(0, helper.GetColorSchemeCount(0)).Select(i => scheme(0, i)).ToArray();
            Assert.True(builtIn.Length > 1);
            int group = -1, item = -1;
            Assert.True(helper.GetThemeColorIndex(ref group, ref item));
            Assert.Equal((0, 0), (group, item));

            Assert.True(Pick("ThemeColorListActor", colorGroups.IndexOf(0), 2, 33988));
            Assert.True(helper.ReloadColorScheme());
            Assert.Equal(builtIn[2], scheme(2, 0));

            List<int> fontGroups = Groups(helper.GetFontSchemeCount, 1, 0);
            Assert.Equal(new[] { 0 }, fontGroups);
            Assert.True(helper.GetThemeFontIndex(ref group, ref item));
            Assert.Equal((0, 0), (group, item));
            Assert.False(string.IsNullOrEmpty(proxy.GetUIImageManager().GetOwnerDrawItemCaption(33955, 0, 1)));

            helper.LoadFontSchemes();
            Assert.True(Pick("ThemeFontListActor", 0, 1, 33964));
            Assert.True(helper.LoadFontSchemes());
            Assert.True(helper.GetThemeFontIndex(ref group, ref item));
            Assert.Equal((0, 1), (group, item));
        }
    }
}
