/*
 * Keeps a drop-down button's icon in step with the line-end style list found beneath it. The
 * selected position comes from ArrowStyleEndUpdater.OnGetSelectedIndex, and the button copies that
 * item's image. When nothing matches or the command is disabled, the button shows the first item's
 * image instead.
 */
using System.Collections.Generic;

using Talretec.Controls.Widgets;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class ArrowStyleEndButtonUpdater : ArrowStyleEndUpdater
    {
        /// <summary>
        /// A forced refresh only resets the icon to the list's first item, without reading the
        /// selection.
        /// </summary>
        protected override void ForcedUpdate(Widget widget)
        {
            Button pEndButton = widget as Button;
            if (pEndButton == null)
                return;


            List pEndList = pEndButton.Find("IDC_LineEndStyleList", true) as List;
            if (pEndList == null)
                return;

            pEndButton.Image = pEndList.GetItemAt(0).GetImage() as Talretec.Controls.Image;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;


            Button pEndButton = widget as Button;
            if (pEndButton == null)
                return;

            List pEndList = pEndButton.Find("IDC_LineEndStyleList", true) as List;
            if (pEndList == null)
                return;


            pEndButton.IsEnabled = OnIsEnabled();

            pEndList.SelectedIndex = OnGetSelectedIndex("");

            // A selection that maps to no list item disables the button, which then falls back to
            // the item-0 image below.
            if (pEndList.SelectedIndex == -1)
                pEndButton.IsEnabled = false;

            if (!pEndButton.IsEnabled)
            {
                pEndButton.Image = pEndList.GetItemAt(0).GetImage() as Talretec.Controls.Image;
            }
            else
            {
                pEndButton.Image = pEndList.GetItemAt(pEndList.SelectedIndex).GetImage() as Talretec.Controls.Image;
            }
        }
    }
}
