/*
 * Holds two updaters for the text outline pen. One picks the custom line style list entry by its
 * ActionID through the base lookup. The other reads the pen width from the water text outline
 * parameter set and shows it in a spin combo after converting it with
 * HwordUnitConverter.ConvertPointToEMU.
 */
using System;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 文本轮廓自定义线型 listbox
    /// </summary>
    class TextPenWidthStyleListUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// The id argument is ignored, and the lookup always uses ActionID.
        /// </summary>
        protected override Int32 OnGetSelectedIndex(String id)
        {
            return GetSelectedIndex(ActionID);
        }
    }

    /// <summary>
    /// 更新文档 文本轮廓笔画 大小
    /// </summary>
    class TextPenWidthUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
                return;

            SpinCombo spin = widget as SpinCombo;
            if (spin == null)
                return;

            HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return;

            // A missing PenWidth key marks the combo as don't-care and disposes the set before
            // returning. Otherwise the float width is converted and assigned to Cur, and the set
            // is disposed afterwards.
            TalretecParameterSet parameterSet =
                hwordHelper.GetParameterSet(ParameterType.WaterTextOutline, -1, -1);

            //该参数存在时显示
            if (false == parameterSet.ItemExist((UInt32)WaterText.PenWidth))
            {
                spin.IsDontCare = (true);
                parameterSet.Dispose();
                parameterSet = null;
                return;
            }

            //取出参数值
            float floatValue = parameterSet.GetFloat((UInt32)WaterText.PenWidth);
            //赋值到控件中
            spin.Cur = (System.Double)(HwordUnitConverter.ConvertPointToEMU(floatValue));

            parameterSet.Dispose();
            parameterSet = null;
        }
    }
}
