/*
 * Color-button actor for the table fill color. It binds the base class to the table fill-color
 * property with the "FillEmpty" string and leaves OnRun to the base.
 */
using Hword.Dlg;
using Talretec.Controls;
using System.Windows;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格填充颜色"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_FILL_COLOR)]
    internal class TableFillColorActor : HwordColorButtonActor
    {
        public TableFillColorActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_FILL_COLOR, "FillEmpty")
        {
        }  

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return base.OnRun(args);
        }
    }
}
