/*
 * Handles the diagram text tree: selecting a node moves to its paragraph, and editing a node's
 * caption writes that text back. OnRun dispatches on the sender type, and both handlers read the
 * paragraph set stored in the tree item's Tag, which must contain key 40961. On selection, the
 * string under that key is sent under key 40962 of a 32969 set as action 47746. On text editing,
 * the Tag set itself is updated and sent in a one-element array as this actor's action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using Hsl.Define;

using TalretecParameterSetModule;

namespace Hsl.Actor.Diagram
{
    // 다이어그램 도형 내의 문단정보
    class DiagramTextActor : HslFrameActor
    {
        // TreeView 선택 변경 이벤트시 처리
        bool OnSelectionChanged(TreeView treeView)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            if (treeView == null)
                return false;

            TreeViewItem item = treeView.SelectedItem;
            if (item == null)
                return false;

            // Items whose Tag is not a parameter set, or whose set lacks key 40961, are ignored
            // and the handler returns false.
            var param = item.Tag as TalretecParameterSet;
            if (param == null)
                return false;

            if (!param.ItemExist(40961))
                return false;

            string paraIndex = param.GetString(40961);

            var paragraph = new TalretecParameterSet(32969);
            paragraph.SetString(40962, paraIndex);
            bool success = frame.ExecuteSetAction(47746, paragraph);
            paragraph.Dispose();
            paragraph = null;

            return success;
        }

        bool OnTextChanged(TreeViewItem item)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            if (item == null)
                return false;

            var param = item.Tag as TalretecParameterSet;
            if (param == null)
                return false;

            if (!param.ItemExist(40961))
                return false;


            // 속성 변경
            param.SetUInt(40964, 6, 0);
            // The Tag set is changed in place, so the item keeps the new caption under key 40963
            // after the call.
            param.SetString(40963, item.Caption);


            var paraArray = new TalretecParameterSetModule.TalretecParameterArray(1);
            // The action takes an array of paragraph sets under key 40961. Here the array holds
            // only the edited item.
            paraArray.SetItemSet(0, param);
            var parasetid = new TalretecParameterSet(32969);
            parasetid.SetItemArray(40961, paraArray);
            bool success = frame.ExecuteSetAction(this.ActionId, parasetid);
            // The array and the wrapper are disposed, while the Tag set is left on the item.
            paraArray.Dispose();
            paraArray = null;
            parasetid.Dispose();
            parasetid = null;

            return success;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            // 트리뷰 셀렉션 변경
            if (args.Sender is TreeView)
                return OnSelectionChanged(args.Sender as TreeView);

            // 트리뷰 컨테이너(skin) 내의 텍스트가 변경된 경우
            if (args.Sender is TreeViewItem)
                return OnTextChanged(args.Sender as TreeViewItem);

            return false;
        }
    }
}
