/*
 * Keeps a login/logout button's caption in step with whether FindSessionByNetfficeDriveUrl finds a
 * session, and disables the button in OLE server mode. Visibility comes from
 * NetfficeUtil.IsVisibleDramezaSpace.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using HwordAppModule;

namespace Hword.Updater.Tool
{
	internal class LogInNetfficeUpdater : HwordIsVisibleUpdater, IOptionalVisibility
	{
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            string strID = string.Empty;   
            NetfficeUtilProxy proxy = new NetfficeUtilProxy();
            bool isOpenFindSession = proxy.FindSessionByNetfficeDriveUrl();
            // There are four outcomes. A custom setup uses IDS_LOGOUT_NETFFICE_EDU when a session
            // exists and IDS_LOGIN_NETFFICE_EDU when it does not. Otherwise the IDs are
            // IDS_LogOutNetffice and IDS_LogInNetffice. Every branch assigns a non-empty ID, so
            // the caption is always replaced.
            if (proxy.IsCustomNetffice())
            {
                if (isOpenFindSession)
                {
                    strID = "IDS_LOGOUT_NETFFICE_EDU";
                }
                else
                {
                    strID = "IDS_LOGIN_NETFFICE_EDU";
                }
            }
            else
            {
                if (isOpenFindSession)
                {
                    strID = "IDS_LogOutNetffice";
                }
                else
                {
                    strID = "IDS_LogInNetffice";
                }
            }

            if (!string.IsNullOrEmpty(strID))
            {
                button.Caption = HwordApp.ControlEngine.StringManager.GetString(strID, false);
            }

            // IsEnabled is only ever set to false here; outside OLE server mode it is not touched.
            if (HwordFrameManager.Instance.ActiveFrame.IsOleServerMode())
            {
                button.IsEnabled = false;
            }
        }

        public override bool IsVisible(Widget widget)
        {
            return NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework);
        }

        /// <summary>
        /// Passes flag 0, which OnUpdate does not read.
        /// </summary>
        protected override void ForcedUpdate(Talretec.Controls.Widgets.Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }
}
