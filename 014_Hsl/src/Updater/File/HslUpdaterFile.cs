/*
 * Supplies the UI state updaters for file commands, each overriding a base hook to decide
 * enablement, visibility or caption. The decisions draw on the current frame, on framework option
 * flags such as TalroTo, LightSize and DisableOnlineService, on the recent-file list and on cloud
 * sessions. Most updaters that implement IOptionalVisibility keep their rule in IsVisible and have
 * OnVisible call the base first, then overwrite Visibility with that result. The Dropbox, Google
 * Drive and Yandex Disk commands each come as a set of three: a visibility rule, a save command
 * disabled after the trial period, and a log-in button whose caption tracks the session.
 */
using System;
using System.Text;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.File
{
    internal class NewUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class TemplateDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class HWordTypeDocumentUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class HCellTypeDocumentUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class OpenDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            HslFrame current = HslApp.Instance.Current;
            if (current == null)
                return false;
            // The launcher screen allows opening a file before any document is loaded; otherwise a
            // loaded document is required, and without a frame the command is disabled.
            if (current.IsShowLauncher == true)
                return true;
            if (current.IsLoaded == false)
                return false;
            return true;
        }

        protected override bool OnIsCheckLayout()
        {
            // Always reports false to the base's layout check hook.
            return false;
        }
    }

    internal class SaveUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class SaveAsDlgUpdater : Hsl.Updater.HslUpdater
    {
    }
    internal class SaveAsPDFDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
        }
    }

    internal class SaveAsWebDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class SaveAsMobileDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class DocInfoDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class DocPasswordDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class PdfSecurityConfigDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class InsertCCLDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class InsertKOGLDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // Hidden under the TalroTo option and shown otherwise; visibility is set again on
            // every OnVisible call, after the base logic.
            if (widget.Engine.Framework.IsOption("TalroTo"))
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }
    }

    internal class PreviewUpdater : Hsl.Updater.HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            HslFrame current = HslApp.Instance.Current;
            if (current == null)
                return false;
            // Preview needs a frame with a valid active printer; without a frame it is disabled.
            return current.IsValidActivePrinter();
        }
    }

    internal class PrintDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class PrintSelectSlidesDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class ConvertBrailleBaseUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // Every braille command inherits this, so all of them are hidden together under the
            // TalroTo option.
            if (widget.Engine.Framework.IsOption("TalroTo"))
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }
    }

    internal class ConvertBrailleButtonUpdater : ConvertBrailleBaseUpdater
    {
        protected override bool OnIsEnabled()
        {
            // The base enablement is checked first and wins; only after it passes is the frame
            // asked whether this action id is enabled.
            bool baseEnableCtrl = base.OnIsEnabled();
            if (baseEnableCtrl == false)
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            bool enabledAction = frame.IsEnabledAction(53829, true);
            return enabledAction;
        }

        protected override string GetDRMCommandName()
        {
            // Name returned to the base class through its GetDRMCommandName hook for this button.
            return "ConvertBrailleButton";
        }
    }

    internal class ConvertBrailleCodeUpdater : ConvertBrailleBaseUpdater
    {
    }

    internal class ConvertBrailleSelectedUpdater : ConvertBrailleBaseUpdater
    {
    }

    internal class ConvertBrailleSettingDlgUpdater : ConvertBrailleBaseUpdater
    {
    }

    internal class SendButtonUpdater : Hsl.Updater.HslUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // Only the DisableOnlineService option hides the send button.
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            // The base runs first, so the option rule overwrites whatever Visibility the base set.
            base.OnVisible(widget);
            if (IsVisible(widget))
                widget.Visibility = AttrType.Visibility.Visible;
            else
                widget.Visibility = AttrType.Visibility.Collapsed;
        }

        protected override string GetDRMCommandName()
        {
            return "SendButton";
        }
    }

    internal class SendMailFileDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class ExitUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            // Only a document with an OLE client has a client app name; for any other document the
            // caption is left as it is.
            string strClientAppName = curFrame.GetOLEClientAppName();
            if (String.IsNullOrEmpty(strClientAppName))
                return;

            StringBuilder operateStr = new StringBuilder();
            // The localized format takes the client name as argument 0. If the format is empty the
            // builder stays empty, and a Button caption becomes an empty string.
            string strTmp = HslApp.StringManager.GetFormatString("IDS_OleServerExitFormat");
            if (!String.IsNullOrEmpty(strTmp))
                operateStr.AppendFormat(strTmp, strClientAppName);

            // Widgets that are not buttons get no caption change.
            if (widget is Button)
                (widget as Button).Caption = operateStr.ToString();
        }
    }

    internal class RecentFileUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class DocSecurityDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class HelpUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class BugBoardUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Unlike the other option rules, this one runs in OnUpdate and does not call the base,
            // so it is reapplied on every update.
            if (widget.Engine.Framework.IsOption("EnableBugBoard"))
                widget.Visibility = AttrType.Visibility.Visible;
            else
                widget.Visibility = AttrType.Visibility.Collapsed;
        }
    }

    internal class DeleteNonFileUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null && widget is MenuItemBase)
                return;

            // When the frame site uses other apps' recent lists, the list is queried with no app
            // name; otherwise it is filtered by this app's name. The delete command is enabled
            // only when the resulting count is above zero.
            int n = widget.Engine.FrameSite.UseOtherAppRecentFileList == true ? widget.Engine.RecentManager.GetRecentFileListInfos(null, null).Count :
                widget.Engine.RecentManager.GetRecentFileListInfos(widget.Engine.PathManager.AppName, null).Count;

            widget.IsEnabled = (n > 0) ? true : false;
        }
    }

    internal class LanguageDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // This is the reverse of the other TalroTo rules: the language dialog exists only
            // under TalroTo, and it is disabled as well as hidden elsewhere.
            if (widget.Engine.Framework.IsOption("TalroTo"))
            {
                widget.Visibility = AttrType.Visibility.Visible;
                widget.IsEnabled = true;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
                widget.IsEnabled = false;
            }
        }
    }

    internal class SendToTalkafeUpdater : Hsl.Updater.HslUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // Hidden when TalroTo and LightSize are both set, or whenever online services are
            // disabled.
            if ((widget.Engine.Framework.IsOption("TalroTo") && widget.Engine.Framework.IsOption("LightSize")) || widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            if (IsVisible(widget) == false)
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }
    }

    internal class MellevanConnectDlgUpdater : Hsl.Updater.HslUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // All three options TalroTo, LightSize and TFCloud are required, and
            // DisableOnlineService overrides them.
            if (!widget.Engine.Framework.IsOption("TalroTo") || !widget.Engine.Framework.IsOption("LightSize") || !widget.Engine.Framework.IsOption("TFCloud") || widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;
            return true;

        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            if (IsVisible(widget) == false)
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible; 
        }


    }

    internal class DropboxDlgUpdater : Hsl.Updater.HslUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // TalroTo, LightSize and EnableDropbox must all be set, and DisableOnlineService must
            // not be.
            if (!widget.Engine.Framework.IsOption("TalroTo") || !widget.Engine.Framework.IsOption("LightSize") || !widget.Engine.Framework.IsOption("EnableDropbox") || widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;
            return true;

        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (IsVisible(widget) == false)
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible;

            // The shared cloud-service group is collapsed only when none of the three cloud
            // providers is enabled or the build is not TalroTo LightSize; it is never shown again
            // from here.
            if (!widget.Engine.Framework.IsOption("TalroTo") || !widget.Engine.Framework.IsOption("LightSize") || (!widget.Engine.Framework.IsOption("EnableDropbox") && !widget.Engine.Framework.IsOption("EnableGoogleDrive") && !widget.Engine.Framework.IsOption("EnableYandexDisk")))
            {
                // The group is looked up by id from the widget's parent; if it is not found,
                // nothing changes.
                ITalretecView cloudService = widget.Parent.Find("IDC_CloudService", false);
                if (cloudService != null)
                    cloudService.Visibility = AttrType.Visibility.Collapsed;
            }
        }
    }

    internal class SaveDropboxDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            HslFrame frame = HslApp.Instance.Current;
            // Saving is disabled once the frame reports the trial period over; no other condition
            // applies.
            if (frame.IsTrialDaysOver())
                return false;
            return true;
        }
    }

    internal class LogInDropboxDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            // A new proxy is created on each update and disposed at the end, so the session is
            // queried fresh every time.
            TalretecOfficeModule.TalretecCloudServiceUtilProxy cloudService = new TalretecOfficeModule.TalretecCloudServiceUtilProxy(TalretecOfficeModule.CloudServiceType.dropbox);
            // An existing session turns the button into log out without the ellipsis flag; no
            // session shows log in with the ellipsis flag set.
            if (cloudService.FindSession())
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString("IDS_LogOutDropbox", false);
                button.IsElipsis = false;
            }
            else
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString("IDS_LogInDropbox", false);
                button.IsElipsis = true;
            }
            cloudService.Dispose();
        }
    }

    internal class GoogleDriveDlgUpdater : Hsl.Updater.HslUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // TalroTo, LightSize and EnableGoogleDrive must all be set, and DisableOnlineService
            // overrides them.
            if (!widget.Engine.Framework.IsOption("TalroTo") || !widget.Engine.Framework.IsOption("LightSize") || !widget.Engine.Framework.IsOption("EnableGoogleDrive") || widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            if (IsVisible(widget) == false)
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible; 
        }
    }

    internal class SaveGoogleDriveDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            // Disabled once the frame reports the trial period over.
            HslFrame frame = HslApp.Instance.Current;
            if (frame.IsTrialDaysOver())
                return false;
            return true;
        }
    }

    internal class LogInGoogleDriveDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            // Same per-update session check as the Dropbox button, against the Google Drive
            // service and its own string ids.
            TalretecOfficeModule.TalretecCloudServiceUtilProxy cloudService = new TalretecOfficeModule.TalretecCloudServiceUtilProxy(TalretecOfficeModule.CloudServiceType.googledrive);
            if (cloudService.FindSession())
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString("IDS_LogOutGoogleDrive", false);
                button.IsElipsis = false;
            }
            else
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString("IDS_LogInGoogleDrive", false);
                button.IsElipsis = true;
            }
            cloudService.Dispose();
        }
    }

    internal class YandexDiskDlgUpdater : Hsl.Updater.HslUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // TalroTo, LightSize and EnableYandexDisk must all be set, and DisableOnlineService
            // overrides them.
            if (!widget.Engine.Framework.IsOption("TalroTo") || !widget.Engine.Framework.IsOption("LightSize") || !widget.Engine.Framework.IsOption("EnableYandexDisk") || widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            if (IsVisible(widget) == false)
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }
    }

    internal class SaveYandexDiskDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            // Disabled once the frame reports the trial period over.
            HslFrame frame = HslApp.Instance.Current;
            if (frame.IsTrialDaysOver())
                return false;
            return true;
        }
    }

    internal class LogInYandexDiskDlgUpdater : Hsl.Updater.HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            // Same per-update session check as the Dropbox button, against the Yandex Disk service
            // and its own string ids.
            TalretecOfficeModule.TalretecCloudServiceUtilProxy cloudService = new TalretecOfficeModule.TalretecCloudServiceUtilProxy(TalretecOfficeModule.CloudServiceType.yandexdisk);
            if (cloudService.FindSession())
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString("IDS_LogOutYandexDisk", false);
                button.IsElipsis = false;
            }
            else
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString("IDS_LogInYandexDisk", false);
                button.IsElipsis = true;
            }
            cloudService.Dispose();
        }
    }

    internal class ConvertPictureToOfficeDlgUpdater : Hsl.Updater.HslUpdater,  IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // Always false, so this command is always collapsed.
            return false;
        }

        protected override void OnVisible(Widget widget)
        {
            // Does not call the base OnVisible, so only this rule sets the command's visibility.
            if (IsVisible(widget) == false)
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }
    }
}
