/*
 * Supplies the highlight index for the inherited highlight logic from the sender's selected list
 * item, or -1 when the sender is not a selectable list.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;


using Talretec.Foundation.Interface;


using Hword.Util;
using HwordAppModule;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中突出显示文字颜色ListButton对应Actor
    /// </summary>
    internal class TextMarkerColorListActor : TextHighLightActor
    {
        protected override int GetSelectedIndex(Widget widget)
        {
            ITalretecSelectEditable comboList = widget as ITalretecSelectEditable;
            if (comboList == null)
            {
                return -1;
            }
            return comboList.SelectedIndex;
        }
    }
}
