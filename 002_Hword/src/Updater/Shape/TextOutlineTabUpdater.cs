/*
 * Selects the text outline tab page from the pen type in the water text pen parameter set, then
 * disposes that set. When the type key is absent, the tab is given index -1.
 */
using System;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;


namespace Hword.Updater.Shape
{
    /// <summary>
    /// 更新文档 文本轮廓 线条/虚实线型 选项卡
    /// </summary>
    class TextOutlineTabUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
                return;

            Tab tab = widget as Tab;
            if (tab == null)
                return;

            HwordAppModule.HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return;

            int index = -1;
            TalretecParameterSet parameterSet =
                hwordHelper.GetParameterSet(HwordAppModule.ParameterType.WaterTextPen, -1, -1);
            if (parameterSet.ItemExist((UInt32)Pen.Type))
            {
                // The pen type value is used directly as the page index, so pen type 1 selects
                // page 1.
                index = parameterSet.GetUInt((UInt32)Pen.Type);
            }
            tab.SelectedIndex = index;
            parameterSet.Dispose();
            parameterSet = null;
        }
    }
}
