/*
 * Updaters for dictionary and tool commands. Most inherit HslUpdater unchanged, while two set
 * widget visibility from framework options after the base OnVisible has run.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    class DictionaryUpdater : HslUpdater
    {
        
    }

    class KeyBoardConfigUpdater : HslUpdater
    {
    }

    class ToggleKoreanChineseUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // Hidden in TalroTo builds and visible otherwise.
            if (widget.Engine.Framework.IsOption("TalroTo"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }

            widget.Visibility = AttrType.Visibility.Visible;
        }
    }

    class AddonManagerDlgUpdater : HslUpdater
    {
        
    }
    class UserConfigDlgUpdater : HslUpdater
    {
        /// <summary>
        /// Hidden when the DisableUserSet option is set and visible otherwise; the return after
        /// hiding keeps the Visible assignment from undoing it.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            if (widget.Engine.Framework.IsOption("DisableUserSet"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }

            widget.Visibility = AttrType.Visibility.Visible;
        }
    }
}
