/*
 * Declares width and height updaters that add nothing to the number-edit base, and a
 * lock-aspect-ratio updater that reads a boolean from the current frame's UI helper parameter set,
 * pushes it to a checkable widget, then disposes the set.
 */
using System;
using System.Windows.Controls;

using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using Hsl.Updater;
using Hsl.Control;

namespace Hsl.Updater.Shape
{
    //宽度
    class ShapeWidthUpdater : HslNumberEditableUpdater
    {
    }

    //高度
    class ShapeHeightUpdater : HslNumberEditableUpdater
    {
    }

    //锁定纵横比updater	  09.780	选中
    class LockAspectRatioUpdater : HslCheckableUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (Frame == null)
                return;

            HslAppModule.HslUIHelper helper = Frame.GetUIHelper();
            if (helper == null)
                return;
            // Starts as null, so the widget receives null rather than false when there is no frame
            // parameter set or the lock item yields no value.
            System.Nullable<bool> bcheck = null;
            TalretecParameterSetModule.TalretecParameterSet parameterSet = helper.GetNvPrSet();
            if (parameterSet != null)
                bcheck = Talretec.Office.Util.NvPrUtil.GetCheck(parameterSet, Talretec.PublicFoundation.TalretecParameterItemDef.ParameterItemType.PTNP_BOOLLOCKASPECTRATIO);

            (widget as ITalretecCheckable).IsChecked = bcheck;
            // The set is disposed after its value is read; the widget keeps only the copied
            // nullable bool.
            if (parameterSet != null)
            {
                parameterSet.Dispose();
                parameterSet = null;
            }
        }
    }
}
