using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    class FileFinderDlgUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            // Hidden in TalroTo builds and visible otherwise. Either way, this overrides whatever
            // the base class set.
            if (widget.Engine.Framework.IsOption("TalroTo"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }

            widget.Visibility = AttrType.Visibility.Visible;
        }
    }

    class ConfigInternetFolderDlgUpdater : HslUpdater
    {
        
    }
}
