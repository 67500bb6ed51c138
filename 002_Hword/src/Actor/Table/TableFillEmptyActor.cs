/*
 * Handles the no-fill command by storing white (RGB 255, 255, 255) as the app's table fill-color
 * property. The base OnExecute runs after that, so the stored fill color is updated even if the
 * base execution then fails.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword.Dlg;
using HwordAppModule;
using Talretec.Office.Util;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格填充颜色-无填充颜色"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_FILL_EMPTY)]
    internal class TableFillEmptyActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            var color = new Talretec.Controls.Widgets.ColorInfo(System.Windows.Media.Color.FromRgb(255, 255, 255));
            var colorSet = ParameterSetUtil.ToColorParameterSet(color);
            // This write comes before base.OnExecute so that the stored property already holds
            // white when the base runs.
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_FILL_COLOR, colorSet);
            return base.OnExecute(set);
        }
    }
}
