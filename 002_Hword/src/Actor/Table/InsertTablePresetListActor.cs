/*
 * Applies a preset chosen from a list. OnRun needs an active frame and a List sender that has a
 * selection. It then forwards the selected index, as an item of group 0, to the frame's group-item
 * handler with command 54354.
 */
using System.Collections.Generic;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hword.Dlg;
using HwordAppModule;

namespace Hword.Actor.Table
{
    [HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.ACTION_TABLE_PRESET_LIST)]
    internal class InsertTablePresetListActor : HwordSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // 获取当前分区
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            List box = args.Sender as List;
            if (box == null)
            {
                return false;
            }

            int index = box.SelectedIndex;
            // A negative index means no usable selection, so it is never forwarded.
            if (index < 0)
            {
                return false;
            }
            
            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 
                54354, 0, index, false);
        }
    }
}
