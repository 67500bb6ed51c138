/*
 * Reflects the current selection mode in the UI. IsContainsSelection reads the UI helper's mode
 * and is shared by three updaters. ToggleSelectionUpdater swaps a button or menu image, and
 * ContainsSelectionUpdater and IntersectSelectionUpdater check the matching item.
 * SelectionDlgUpdater adds nothing to HslUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 切换选择模式
    /// </summary>
    class ToggleSelectionUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            // Toolbar buttons get the large lg_ images. Any other widget gets the sm_ images,
            // which are applied only when it is a MenuItemBase, so other widgets and null are left
            // unchanged.
            if (button != null && button.ContainerType == ContainerType.ToolBar)
            {
                Image image;
                if (IsContainsSelection())
                {
                    image = HslApp.ImageManager.GetImage("lg_containsselection.png");
                }
                else
                {
                    image = HslApp.ImageManager.GetImage("lg_intersectselection.png");
                }
                button.Image = image;
            }
            else
            {
                Image image;
                if (IsContainsSelection())
                {
                    image = HslApp.ImageManager.GetImage("sm_containsselection.png");
                }
                else
                {
                    image = HslApp.ImageManager.GetImage("sm_intersectselection.png");
                }

                MenuItemBase menu = widget as MenuItemBase;
                if (menu != null)
                {
                    menu.Image = image;
                }
            }            
        }

        /// <summary>
        /// 判断是否包含选择模式
        /// </summary>
        /// <returns></returns>
        public static bool IsContainsSelection()
        {
            // Only mode 0 counts as the contains mode; a missing frame or helper, or any other
            // mode, returns false.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            if (uiHelper.GetSelectionMode() != 0)
            {
                return false;
            }
            return true;
        }
    }

    class ContainsSelectionUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return ToggleSelectionUpdater.IsContainsSelection();
        }
    }

    class IntersectSelectionUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            // The exact complement, so with no frame or helper this item reads as checked while
            // the contains item does not. Example: mode 2 gives contains false and intersect true.
            return !ToggleSelectionUpdater.IsContainsSelection();
        }
    }

    class SelectionDlgUpdater : HslUpdater
    {
    }
}
