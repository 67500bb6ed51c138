/*
 * Keeps a grid's checkable children in single-selection state: all of them are unchecked, then the
 * child at the index from GetChildIndex is checked. Subclasses supply that index; the base version
 * returns -1, so nothing is checked.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;

namespace Hword.Updater.Shape
{
    class WSZoneUpdater : HwordUpdater
    {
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
            // An index below 0, or at or past the child count, ends the update with every child
            // unchecked.
            if (0 > nChildIndex || nCount <= nChildIndex)
                return;

            ITalretecCheckable pChild = grid.GetAt(nChildIndex) as ITalretecCheckable;
            if (pChild != null)
                pChild.IsChecked = true;
        }

        protected virtual int GetChildIndex()
        {
            return -1;
        }
    }
}
