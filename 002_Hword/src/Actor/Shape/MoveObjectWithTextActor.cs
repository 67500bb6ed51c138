/*
 * Chooses between the place-with-text inline action and this actor's own ActionId from the
 * sender's checked state, then runs that action on the active frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class MoveObjectWithTextActor : HwordFrameActor
    {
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
                // For a menu item, checked runs kPlaceWithText and unchecked runs ActionId.
                if (menuItem.IsChecked.Value)
                {
                    return frame.ExecuteAction((int)TalretecInlineActionSet.kPlaceWithText);
                }
                else
                {
                    return frame.ExecuteAction(ActionId);
                }
            }
            else
            {
                // A sender that is neither a menu item nor checkable makes the run fail.
                ITalretecCheckable checkable = args.Sender as ITalretecCheckable;
                if (checkable == null)
                {
                    return false;
                }
                bool? isChecked = checkable.IsChecked;
                // Any other checkable sender uses the opposite mapping to the menu item: checked
                // runs ActionId and unchecked runs kPlaceWithText.
                if (isChecked.Value)
                {
                    return frame.ExecuteAction(ActionId);
                }
                else
                {
                    return frame.ExecuteAction((int)TalretecInlineActionSet.kPlaceWithText);
                }
            }
        }
    }

}
