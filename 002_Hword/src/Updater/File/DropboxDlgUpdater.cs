using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Windows.Forms;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class DropboxDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Needs TalroTo, LightSize and EnableDropbox; DisableOnlineService hides it regardless.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            if (!widget.Engine.Framework.IsOption("TalroTo") ||
                !widget.Engine.Framework.IsOption("LightSize"))
                return false;

            if (!widget.Engine.Framework.IsOption("EnableDropbox"))
                return false;

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }

        /// <summary>
        /// The cloud-service group stays visible only under TalroTo plus LightSize with at least
        /// one of Dropbox, Google Drive or Yandex Disk enabled.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (widget.Engine.Framework.IsOption("TalroTo") &&
                widget.Engine.Framework.IsOption("LightSize") &&
                (widget.Engine.Framework.IsOption("EnableDropbox") ||
                widget.Engine.Framework.IsOption("EnableGoogleDrive") ||
                widget.Engine.Framework.IsOption("EnableYandexDisk")))
                return;

            // Only the direct parent is searched (second argument false) for the cloud-service
            // group.
            ITalretecView cloudView = widget.Parent.Find("IDC_CloudService", false);
            if(cloudView != null)
                cloudView.Visibility = Visibility.Collapsed;
        }
    }
}
