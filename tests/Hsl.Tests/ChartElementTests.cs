using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using HslAppModule;
using Talretec.Controls;
using Talretec.Util;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// Chart design's add-element commands: each stands in a drop-down of the chart design tool box,
    /// runs its table action (HslCommandManager.cs:1258-1302) through the plain HslActor
    /// (HelpDlgActor.cs:320-367: no set for an action that takes none, then Execute) and is checked
    /// by its updater (HslCheckableUpdater.cs:51, frame.IsCheckedAction) as the selected chart shows
    /// the element.
    /// </summary>
    public class ChartElementTests : NewPresentation
    {
        /// <summary>Runs the command's action as HslActor does, with no set when the action takes none.</summary>
        private bool Run(int actionId)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                Assert.False(HslActionManager.GetInstance().HasParam(actionId));
                return action.Execute(null);
            }
        }

        [Fact]
        public void Each_chart_element_command_stands_in_a_chart_design_drop_down_and_its_pick_reaches_the_selected_chart()
        {
            Dictionary<string, int> table = Table;
            XmlNode commands = XmlUtil.CreateXmlNodeByFilePath(Paths().DefaultAppCommandFilePath);
            List<XmlElement> items = Frame.Where(n => table.TryGetValue(n.GetAttribute("command"), out int action) && action >= 47618 && action <= 47686).ToList();
            Assert.Equal(45, items.Count);
            Type hslActor = Program.GetType("Hsl.Actor.HslActor", true);
            Type checkable = Program.GetType("Hsl.Updater.HslCheckableUpdater", true);
            foreach (XmlElement item in items)
            {
                string name = item.GetAttribute("command");
                Assert.Equal("IDC_ChartDesignToolBox", ((XmlElement)item.ParentNode.ParentNode).GetAttribute("id"));
                XmlElement command = commands.ChildNodes.OfType<XmlElement>().Single(c => c.GetAttribute("name") == name);
                Assert.True(command.GetAttribute("actor") == hslActor.Name && typeof(IActor).IsAssignableFrom(hslActor), name);
                Type updater = Program.GetType("Hsl.Updater.Chart." + name + "Updater", true);
                Assert.True(checkable.IsAssignableFrom(updater) || name == "ChartTrendlineOption", name);
            }

            HslUIHelper helper = proxy.GetUIHelper();
            Assert.False(Run(table["ChartLegendLeft"]));
            using (var shape = new TalretecParameterSet(0))
            using (TalretecAction insert = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), HslActionManager.ActionInsertShape))
            {
                shape.SetItemSet(HslActionManager.InsertShapeItem, new TalretecParameterSet(0));
                Assert.True(insert.Execute(shape));
            }
            Assert.True(helper.IsCheckedAction(table["ChartLegendRight"]) && helper.IsCheckedAction(table["PrimaryVerticalAxis"]));

            Assert.True(Run(table["ChartLegendLeft"]));
            Assert.True(Run(table["PrimaryVerticalAxis"]));
            Assert.True(Run(table["ChartTrendlineExp"]));
            Assert.Equal(new[] { true, false, false, true, false }, new[] { "ChartLegendLeft", "ChartLegendRight", "PrimaryVerticalAxis", "ChartTrendlineExp", "ChartTrendlineNone" }
                .Select(name => helper.IsCheckedAction(table[name])));
        }
    }
}
