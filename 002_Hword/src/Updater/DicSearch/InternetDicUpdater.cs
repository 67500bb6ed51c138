/*
 * Hides the internet dictionary button when the DisableOnlineService option is set. Otherwise it
 * enables the button and leaves its visibility as it already is.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;

namespace Hword.Updater.DicSearch
{
    /// <summary>
    /// 인터넷 사전
    /// </summary>
    class InternetDicUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button pButton = widget as Button;
            if (pButton == null)
                return;
            // The hidden branch does not touch IsEnabled, and the enabled branch does not touch
            // Visibility.
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                pButton.Visibility = AttrType.Visibility.Hidden;
            }
            else
            {
                pButton.IsEnabled = true;
            }
        }
    }
}
