/*
 * Checks one item of a grid according to the current selection for effect id 45746, after first
 * clearing every checkable child. It repeats the base zone logic but remaps two child indexes
 * before the range test.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Shape
{
    class TextShadowZoneHeaderUpdater : TextEffectZoneUpdater
    {
        public TextShadowZoneHeaderUpdater()
        {
            texEffectId = 45746;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            Grid grid = widget as Grid;
            if (grid == null)
                return;

            int nCount = grid.Children.Count;
            for (int i = 0; i < nCount; ++i)
            {
                ITalretecCheckable pChildItem = grid.GetAt(i) as ITalretecCheckable;
                if (pChildItem != null)
                    pChildItem.IsChecked = false;
            }

            int nChildIndex = GetChildIndex();

            // Child index 7 is moved to grid position 4, and 9 to position 5. Other indexes are
            // used as they are; any index outside the grid's children leaves nothing checked.
            if (nChildIndex == 7)
                nChildIndex = 4;
            else if (nChildIndex == 9)
                nChildIndex = 5;

            if (0 > nChildIndex || nCount <= nChildIndex)
                return;

            ITalretecCheckable pChild = grid.GetAt(nChildIndex) as ITalretecCheckable;
            if (pChild != null)
                pChild.IsChecked = true;
        }
    }
}
