using HslAppModule;
using Talretec.Controls.Widgets;
using Hsl.Controls.Widget;

namespace Hsl.Updater.Workspace
{
    //text속성 탭 > 선택한 효과의 시작 > 실행순서 > 현재 선택된 순서를 따라 실행(클릭시)버튼 updateui
    class AnimationWorkspaceMenuItemBase : HslUpdater
    {
        /// <summary>
        /// Reads the node type from the timeline list that owns the context menu, two levels up
        /// from the widget. Any other parent gives 0, which leaves all three start buttons
        /// unchecked.
        /// </summary>
        protected uint GetCurrentNodeType(Widget widget)
        {
            if (widget.Parent != null && widget.Parent.Parent is HslAnimationTimelineList)
                return (widget.Parent.Parent as HslAnimationTimelineList).GetCurrentContextMenuItemNodeType();
            return 0;
        }
    }

    class AnimationWorkspaceStartByClickUpdater : AnimationWorkspaceMenuItemBase
    {
        /// <summary>
        /// Checked only when the current node starts on click.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is Button)
            {
                (widget as Button).IsChecked = GetCurrentNodeType(widget) == (uint)AnimationEffectActionType.AEAT_ONCLICK;
            }
        }
    }

    //text속성 탭 > 선택한 효과의 시작 > 실행순서 > 지금 현재 선택한 순서를 멈추고 따르기(이전과 함께)버튼 updateui
    class AnimationWorkspaceStartByWithUpdater : AnimationWorkspaceMenuItemBase
    {
        /// <summary>
        /// Checked only when the current node starts together with the previous one.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is Button)
            {
                (widget as Button).IsChecked = GetCurrentNodeType(widget) == (uint)AnimationEffectActionType.AEAT_WITHPREVIOUS;
            }
        }
    }

    //text속성 탭 > 선택한 효과의 시작 > 실행순서 > 이전에 실행한 순서를 멈추고 따르기(이전)버튼 updateui
    class AnimationWorkspaceStartByAfterUpdater : AnimationWorkspaceMenuItemBase
    {
        /// <summary>
        /// Checked only when the current node starts after the previous one.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is Button)
            {
                (widget as Button).IsChecked = GetCurrentNodeType(widget) == (uint)AnimationEffectActionType.AEAT_AFTERPREVIOUS;
            }
        }
    }
}
