/*
 * Handles the table-preset button. Run is overridden to return true at once, so the press itself
 * starts no work.
 */
using System.Windows;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "版式模式"的处理Actor
    /// 按钮
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_PRESET)]
    internal class InsertTablePresetButtonActor : HwordActor
    {
        public override bool Run(Talretec.Controls.RunEventArgs args)
        {
            return true;
        }
    }
}
