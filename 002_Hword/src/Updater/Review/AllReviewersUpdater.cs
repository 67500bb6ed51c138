/*
 * Sets the show-all-reviewers item to checked only when every author in the marker's
 * semicolon-separated track-change list is checked. A null list leaves the item unchanged. An
 * empty list, or one without ';', sets the check directly. Otherwise the first unchecked author
 * found clears the check and ends the update.
 */
using System;

using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Review
{
    /// <summary>
    /// 모두 보기
    /// </summary>
    class AllReviewersUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame oFrame = HwordFrameManager.Instance.ActiveFrame;
            if (oFrame == null)
                return;

            if (HwordApp.Marker == null)
                return;

            MenuItemBase oMenuItem = widget as MenuItemBase;
            if (oMenuItem == null)
                return;

            String sAllChecked;
            sAllChecked = HwordApp.Marker.GetTrackChangeAuthorList();
            if (sAllChecked != null)
            {
                int length = sAllChecked.Length;
                if (length > 0)
                {
                    if (sAllChecked.Contains(";"))
                    {
                        String[] authors = sAllChecked.Split(';');
                        // The loop skips the last split element. For a list ending in ';', such as
                        // "A;B;", that element is the empty string after it, so only A and B are
                        // tested.
                        for (int i = 0; i < authors.Length - 1; i++)
                        {
                            if (HwordApp.Marker.IsCheckedAuthor(authors[i]) == false)
                            {
                                oMenuItem.IsChecked = false;
                                return;
                            }
                        }
                    }
                }
                // This is reached when no author was found unchecked, including for an empty list
                // or a single name without ';'.
                oMenuItem.IsChecked = (true);
            }
        }
    }
}
