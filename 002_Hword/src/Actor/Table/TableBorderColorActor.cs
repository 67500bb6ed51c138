/*
 * Color-button actor for the table border color. The constructor binds the base class to the table
 * outline-color property with the "FillEmpty" string. OnRun simply defers to the base behavior.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword.Dlg;
using HwordAppModule;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格边框颜色"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_OUTLINE_COLOR)]
    internal class TableBorderColorActor : HwordColorButtonActor
    {
        public TableBorderColorActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_OUTLINE_COLOR, "FillEmpty")
        {
        }

        protected override bool OnRun(RunEventArgs args)
        {
             return base.OnRun(args);
        }
    }
}
