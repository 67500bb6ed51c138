using Talretec.Controls;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;

using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;


using Hword.Dlg;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 字符排版中常用字库ComBoList对应Actor
    /// </summary>
    internal class FontNameComboActor : HwordFrameActor
    {

        #region 最常用项数目
        // 最常用项数
        private const int maxCount = 5;
        #endregion

    }
}
