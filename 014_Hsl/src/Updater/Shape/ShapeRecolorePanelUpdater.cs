/*
 * Sets the checked state of the recolor panel's buttons from the current frame's image effect set.
 * OnUpdate reads the Effect item as a mode number and checks at most one of none (1), grayscale
 * (2), sepia or duotone (3) and black-or-white (4). Mode 3 is split into sepia and other duotone
 * by passing the DuotoneColor set to the UI helper's IsSepia.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Office.Util;

namespace Hsl.Updater.Shape
{
    internal class PictureRecolorPanelUpdater : HslUpdater
    {
        /// <summary>
        /// Returns null when there is no current frame; otherwise returns the frame's cached image
        /// effect set.
        /// </summary>
        protected TalretecParameterSet GetParameterSet()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            return frame.PropertyCache.GetImageEffectSet();
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Panel panel = widget as Panel;
            if (panel == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // Mode stays 0 when the set or its Effect item is missing, and no button matches 0, so
            // every button ends up unchecked.
            int mode = 0;
            TalretecParameterSet parameterSet = GetParameterSet();
            if (parameterSet != null && parameterSet.ItemExist((int)Talretec.Office.Util.ParameterNameId.Effect))
                mode = (int)parameterSet.GetUInt((int)Talretec.Office.Util.ParameterNameId.Effect);

            Button noneButton = panel.Find("IDC_None", true) as Button;
            noneButton.IsChecked = (mode == 1 ? true : false);

            Button grayscaleButton = panel.Find("IDC_Grayscale", true) as Button;
            grayscaleButton.IsChecked = (mode == 2 ? true : false);

            Button sepiaButton = panel.Find("IDC_Sepia", true) as Button;
            Button BWButton = panel.Find("IDC_BlackOrWhite", true) as Button;

            BWButton.IsChecked = (mode == 4 ? true : false);

            bool isSepiaDuotone = false;
            // Without a DuotoneColor item, isSepiaDuotone stays false, so mode 3 checks the
            // duotone button instead of sepia. For example, mode 3 with colors that IsSepia
            // accepts checks sepia and unchecks duotone.
            if (mode == 3 && parameterSet != null && parameterSet.ItemExist((int)ParameterNameId.DuotoneColor))
            {
                TalretecParameterSet colors = parameterSet.GetItemSet((int)ParameterNameId.DuotoneColor);
                isSepiaDuotone = uiHelper.IsSepia(colors);
                // The color set fetched for the sepia test is disposed as soon as IsSepia has used
                // it.
                colors.Dispose();
                colors = null;
            }

            sepiaButton.IsChecked = (mode == 3 && isSepiaDuotone == true ? true : false);

            // The duotone button may be absent from the panel, so it is looked up first and only
            // set when found.
            if (panel.Find("IDC_RecolorDuotone", true) != null)
            {
                Button duotoneButton = panel.Find("IDC_RecolorDuotone", true) as Button;
                duotoneButton.IsChecked = (mode == 3 && isSepiaDuotone == false ? true : false);
            }

            parameterSet = null;
        }
    }

    /// <summary>
    /// 重新颜色 - 结果列表的更新应用类
    /// </summary>
    internal class PictureRecolorGridUpdater : HslUpdater
    {
    }
}
