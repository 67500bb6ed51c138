/*
 * Forwards a pick from a grouped list to the frame's group-item handler as an insert-wordshop-list
 * action, once a group and an item are both known.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;

namespace Hword.Actor.Shape
{
    internal class InsertWordshopListActor : HwordSelectEditableActor
    {
        #region 重载方法
        /// <summary>
        /// 主方法
        /// </summary>
        /// <param name="args"></param>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (sender == null)
            {
                return false;
            }

            // The group comes from the sender's Id through OnGetGroupIndex, and a result of -1
            // stops the run.
            int groupIndex = OnGetGroupIndex(sender.Id);
            if (groupIndex == -1)
            {
                return false;
            }

            // An item index of -1 means nothing is selected.
            int itemIndex = sender.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }

            bool ret = false;
            // The final false argument is passed as is. The run reports true once this call is
            // reached, whatever ret holds.
            ret = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy,
                    talretecWordshopActionType.ACTION_TYPE_INSERT_WORDSHOPLIST, groupIndex, itemIndex, false);

            return true;
        }
        #endregion

        #region 构造函数
        public InsertWordshopListActor() { }
        #endregion
    }
}
