/*
 * Switches a shape's wrap-on-page setting from a checkable control. The sender's kind and check
 * state choose between the fixed wrap action and the actor's configured ActionId.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;

namespace Hword.Actor.Shape
{
    internal class FixShapeWrapOnPageActor : HwordFrameActor
    {
        #region 构造函数
        public FixShapeWrapOnPageActor() { }
        #endregion

        #region 重载方法
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            MenuItemBase menuItem = args.Sender as MenuItemBase;
            if (menuItem != null)
            {
                // For a menu item, the checked state runs the fixed wrap action and the unchecked
                // state runs ActionId.
                if (menuItem.IsChecked == true)
                {
                    return frame.ExecuteAction(talretecShapeApp.ACTION_ID_FIX_SHAPE_WRAPONPAGE);
                }

                return frame.ExecuteAction(ActionId);
            }

            ITalretecCheckable checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
            {
                return false;
            }

            // Other checkable senders use the reverse mapping: checked runs ActionId and unchecked
            // runs the fixed wrap action. A sender of neither kind reports false.
            if (checkable.IsChecked == true)
            {
                return frame.ExecuteAction(ActionId);
            }

            return frame.ExecuteAction(talretecShapeApp.ACTION_ID_FIX_SHAPE_WRAPONPAGE);
        }
        #endregion
    }

}
