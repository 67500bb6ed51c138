/*
 * Updaters for the Netffice save, open and log-in buttons. The three button updaters share one
 * shape: visibility comes from NetfficeUtil.IsVisibleDramezaSpace on the framework. Each update
 * picks a caption string id, switches to an alternate id set when NetfficeUtilProxy reports a
 * custom configuration, and resolves the id through the string manager. The log-in button also
 * checks for an existing session to choose between log-in and log-out captions.
 */
using System.Text;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Foundation;
using Talretec.Office.Util;

using TalretecOfficeModule;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    class SaveNetfficeDlgUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility Members

        /// <summary>
        /// Visible exactly when the framework check returns true; OnVisible applies this after the
        /// base has run.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            if (NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework) == false)
                return false;

            return true;
        }
        #endregion

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }
            widget.Visibility = AttrType.Visibility.Visible;
        }

        /// <summary>
        /// Non-button widgets are ignored. The caption id defaults to the standard save id and is
        /// swapped for the alternate id when the proxy reports a custom setup; a new proxy is
        /// created on every update.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            string caption = "IDS_SaveNetfficeDlg";
            NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
            if (netfficeUtil.IsCustomNetffice())
            {
                caption = "IDS_SAVE_AS_NETFFICE_EDU";
            }

            if (!string.IsNullOrEmpty(caption))
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString(caption, false);
            }
        }
    }

    class LoadNetfficeDlgUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility Members

        public bool IsVisible(Widget widget)
        {
            if (NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework) == false)
                return false;

            return true;
        }
        #endregion

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }
            widget.Visibility = AttrType.Visibility.Visible;
        }

        /// <summary>
        /// Same caption choice as the save button, using the open-dialog ids.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            string caption = "IDS_LoadNetfficeDlg";
            NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
            if (netfficeUtil.IsCustomNetffice())
            {
                caption = "IDS_OPEN_NETFFICE_EDU";
            }

            if (!string.IsNullOrEmpty(caption))
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString(caption, false);
            }
        }

        /// <summary>
        /// Returns false to the base layout-check hook for this updater.
        /// </summary>
        protected override bool OnIsCheckLayout()
        {
            return false;
        }
    }

    class LogInNetfficeUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility Members

        public bool IsVisible(Widget widget)
        {
            if (NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework) == false)
                return false;

            return true;
        }
        #endregion

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }
            widget.Visibility = AttrType.Visibility.Visible;
        }

        /// <summary>
        /// The caption depends on two tests. A session found by FindSessionByNetfficeDriveUrl
        /// chooses log-out over log-in, and the custom check chooses the alternate id set. For
        /// example, a custom setup with an active session gets IDS_LOGOUT_NETFFICE_EDU.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            // Every branch below assigns an id, so a caption is set for every button.
            string caption = string.Empty;
            NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
            bool isNetffice = netfficeUtil.FindSessionByNetfficeDriveUrl();
            if (netfficeUtil.IsCustomNetffice())
            {
                if (isNetffice)
                {
                    caption = "IDS_LOGOUT_NETFFICE_EDU";
                }
                else
                {
                    caption = "IDS_LOGIN_NETFFICE_EDU";
                }
            }
            else
            {
                if (isNetffice)
                {
                    caption = "IDS_LogOutNetffice";
                }
                else
                {
                    caption = "IDS_LogInNetffice";
                }
            }
            if (!string.IsNullOrEmpty(caption))
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString(caption, false);
            }
        }

        /// <summary>
        /// Gives the layout-check hook the same false answer as the open button.
        /// </summary>
        protected override bool OnIsCheckLayout()
        {
            return false;
        }
    }

    class NetfficeAccountDlgUpdater : HslUpdater
    {
    }

    class NetfficeSaveUpdater : HslUpdater
    {
        
    }

    class NetfficeSaveAsUpdater : HslUpdater
    {
        
    }

    class NetfficeOpenUpdater : HslUpdater
    {
        
    }
}
