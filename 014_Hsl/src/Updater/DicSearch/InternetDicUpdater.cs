/*
 * Shows or hides the online dictionary button according to the DisableOnlineService framework
 * option. With the option on, the button is collapsed; otherwise it is enabled. Widgets that are
 * not a Button are left untouched.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hsl.Updater.DicSearch;

namespace Hsl.Updater.DicSearch
{
    //====================================================================
    // IDC_InternetDic
    // 다음 영어사전
    internal class InternetDicUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Button))
            {
                return;
            }

            Button internetDicButton = widget as Button;
            if (internetDicButton == null)
            {
                return;
            }

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                internetDicButton.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                internetDicButton.IsEnabled = true;
            }
        }

    }//class
}
