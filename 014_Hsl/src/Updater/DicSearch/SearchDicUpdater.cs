/*
 * Sets the dictionary lookup button to enabled on every update, without consulting any other
 * state. Widgets that are not a Button are ignored.
 */
using Talretec.Controls.Widgets;
using Hsl.Updater.DicSearch;

namespace Hsl.Updater.DicSearch
{
    //====================================================================
    // IDC_SearchDic
    // 국어사전 찾아보기
    internal class SearchDicUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Button))
            {
                return;
            }

            Button searchDicButton = widget as Button;
            if (searchDicButton == null)
            {
                return;
            }

            searchDicButton.IsEnabled = true;
        }

    }//class
}
