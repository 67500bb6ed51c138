/*
 * Keeps a drop-down button's icon in step with the line-begin style list found beneath it. The
 * selected position comes from ArrowStyleStartUpdater.OnGetSelectedIndex, and the button takes
 * that item's image. A disabled command or an unmatched selection leaves the button disabled and
 * showing the first item's image.
 */
using System.Collections.Generic;

using Talretec.Controls.Widgets;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class ArrowStyleStartButtonUpdater : ArrowStyleStartUpdater
    {
        /// <summary>
        /// A forced refresh skips the selection lookup and just shows the list's first item on the
        /// button.
        /// </summary>
        protected override void ForcedUpdate(Widget widget)
        {
            Button pStartButton = widget as Button;
            if (pStartButton == null)
                return;


            List pStartList = pStartButton.Find("IDC_LineBeginStyleList", true) as List;
            if (pStartList == null)
                return;

            pStartButton.Image = pStartList.GetItemAt(0).GetImage() as Talretec.Controls.Image;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;


            Button pStartButton = widget as Button;
            if (pStartButton == null)
                return;

            List pStartList = pStartButton.Find("IDC_LineBeginStyleList", true) as List;
            if (pStartList == null)
                return;

            pStartButton.IsEnabled = OnIsEnabled();

            pStartList.SelectedIndex = OnGetSelectedIndex("");

            // -1 means the style has no list entry, so the button is disabled and gets the item-0
            // image.
            if (pStartList.SelectedIndex == -1)
                pStartButton.IsEnabled = false;

            if (!pStartButton.IsEnabled)
            {
                pStartButton.Image = pStartList.GetItemAt(0).GetImage() as Talretec.Controls.Image;
            }
            else
            {
                pStartButton.Image = pStartList.GetItemAt(pStartList.SelectedIndex).GetImage() as Talretec.Controls.Image;
            }
        }
    }
}
