/*
 * Drives the hatch pattern list as one owner-drawn group of 48 fixed items drawn at 42 pixels,
 * with the selection taken from the frame's UI helper. The hatch foreground and background color
 * pickers are bound to their own parameter types.
 */
using System.Collections.Generic;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 图案列表
    class FillHatchListUpdater : HslListOwnerDrawUpdater
    {
        public FillHatchListUpdater()
        {
            ImageWidth = 42;
            ImageHeight = 42;
        }

        /// <summary>
        /// Init only clears the selection; OnGetSelectedIndex supplies the helper's hatch index.
        /// </summary>
        protected override void OnInitList(List list)
        {
            if (null == list)
                return;

            list.SelectedIndex = -1;        // 清空选择项
        }

        protected override int OnGetItemCount(string id)
        {
            // The count is fixed at 48, so a helper index of 48 or more has no item to select.
            return 48;
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            return uiHelper.GetHatchBrushIndex();
        }
    }

    // 图案前景颜色列表
    class HatchForegroundColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// The foreground and background pickers differ only in the parameter type passed to the
        /// base.
        /// </summary>
        public HatchForegroundColorListUpdater()
            : base(ParameterType.SHAPE_HATCH_FORE_COLOR)
        {
        }
    }

    // 图案背景颜色列表
    class HatchBackgroundColorListUpdater : HslColorPickerUpdater
    {
        public HatchBackgroundColorListUpdater()
            : base(ParameterType.SHAPE_HATCH_BACK_COLOR)
        {
        }
    }

    // 图案选项按钮
    class FillHatchOptionDlgUpdater : HslUpdater
    {
    }
}
