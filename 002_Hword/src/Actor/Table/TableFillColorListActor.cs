/*
 * Color-picker actor for the table fill color. The constructor ties the base class to the table
 * fill-color property, and OnRun defers entirely to the base picker handling.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword.Dlg;
using HwordAppModule;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格填充颜色列表"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_FILL_COLOR_LIST)]
    internal class TableFillColorListActor : HwordColorPickerActor
    {
        public TableFillColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_FILL_COLOR)
        {
        }

        protected override bool OnRun(RunEventArgs args)
        {
            return base.OnRun(args);
        }
    }
}
