/*
 * Toggles underlining from the button. It asks the UI helper for the current underline type and
 * builds a one-item set whose item 520 holds the type to apply. It returns null when no helper
 * exists.
 */
using System.Windows.Forms;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;



using Hword.Util;
using HwordAppModule;

using TalretecParameterSetModule;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中下划线ToggleButton对应Actor
    /// </summary>
    internal class UnderlineActor : HwordToggleButtonActor
    {

        #region 功能处理

        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet()
        {

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return null;
            }

            UnderLineType index = helper.GetCurrentUnderlineIndex();
            // 无下划线或个别选定文本并存两种下划线时设为直线，否则取消下划线
            UnderLineType resultIndex = (index == UnderLineType.None || index == UnderLineType.DontCare) ? UnderLineType.Solid : UnderLineType.None;
            //生成ParameterSet对象
            TalretecParameterSetModule.TalretecParameterSet theSet = new TalretecParameterSetModule.TalretecParameterSet(1);
            // Item 520 with type code 4 is the same pairing used by the underline list actor and
            // by the font dialog converter for dialog item 24.
            theSet.SetInt(520, 4, (int)resultIndex);

            return theSet;
        }




        #endregion

    }
}
