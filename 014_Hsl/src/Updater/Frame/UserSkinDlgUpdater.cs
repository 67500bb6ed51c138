/*
 * Controls the user skin settings command. It is collapsed when the DisableUserSet option is on
 * and visible otherwise. Once the current frame reports that the trial days are over, it is
 * disabled; otherwise the base rule decides.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

//====================================================================
// IDC_O_UserSkinDlg
// 고대비 설정
namespace Hsl.Updater.Frame
{
    internal class UserSkinDlgUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (widget.Engine.Framework.IsOption("DisableUserSet"))
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
        }

        //----------------------------------------------------------
        protected override bool OnIsEnabled()
        {
            if (HslApp.Instance.Current.IsTrialDaysOver() == true)
                return false;
            return base.OnIsEnabled();
        }
    }
}
