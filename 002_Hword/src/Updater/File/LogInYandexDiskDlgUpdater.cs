/*
 * Sets the Yandex Disk button's caption from whether the cloud proxy finds a session. With a
 * session it gets log-out text and no ellipsis; without one it gets log-in text with an ellipsis.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class LogInYandexDiskDlgUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            Button button = widget as Button;
            TalretecCloudServiceUtilProxy cloudProxy = new TalretecCloudServiceUtilProxy(CloudServiceType.YandexDisk);

            if (cloudProxy.FindSession())
            {
                button.Caption = HwordApp.ControlEngine.StringManager.GetString("IDS_LogOutYandexDisk");
                button.IsElipsis = false;
            }
            else
            {
                button.Caption = HwordApp.ControlEngine.StringManager.GetString("IDS_LogInYandexDisk");
                button.IsElipsis = true;
            }

            // A new proxy is made on each update and disposed here, so nothing about the session
            // is kept between updates.
            cloudProxy.Dispose();
        }
    }
}
