/*
 * Keeps the title bar account button in step with the sign-in state. Each Update sets visibility
 * from IsVisibleDramezaSpace. It then asks a lazily created NetfficeUtilProxy whether a session
 * exists and shows either the account name with its type or the sign-in caption, each with its own
 * image. When the caption text changes, the current frame's title bar is asked to update its
 * layout. The proxy is owned by this updater and released through Dispose.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.Util;
using HslAppModule;
using TalretecOfficeModule;

namespace Hsl.Updater.Frame
{
    //====================================================================
    // IDC_TalretecSpaceTitlebarButton
    internal class TalretecSpaceTitlebarButtonUpdater : HslUpdater, IDisposable
    {
        bool disposed = false;
        private TalretecOfficeModule.NetfficeUtilProxy netfficeUtilProxy;
        /// <summary>
        /// The proxy is created on first access and kept until Dispose. Because Dispose sets the
        /// field to null, a later access creates a new proxy.
        /// </summary>
        private NetfficeUtilProxy NetfficeUtilProxy
        {
            get
            {
                if (netfficeUtilProxy == null)
                {
                    netfficeUtilProxy = new NetfficeUtilProxy();
                }

                return netfficeUtilProxy;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the proxy only when disposing is true. The disposed flag makes every call after
        /// the first a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                if (netfficeUtilProxy != null)
                {
                    netfficeUtilProxy.Dispose();
                    netfficeUtilProxy = null;
                }
            }

            this.disposed = true;
        }
        /// <summary>
        /// Overrides Update itself rather than OnUpdate. It calls base first and then sets
        /// visibility, caption, font and image directly.
        /// </summary>
        public override void Update(Widget widget, int flag)
        {
            base.Update(widget, flag);

            if (widget == null)
            {
                return;
            }

            var button = widget as Button;
            if (button == null)
            {
                return;
            }

            if (!widget.Engine.Framework.IsVisibleDramezaSpace())
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }

            // The old caption is kept to detect a change of text. A null old caption never
            // triggers a title bar refresh.
            var oldCaption = button.Caption;
            Image image = null;
            if (NetfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                // The caption takes the form "name (type)", with the type text coming from
                // NetfficeUtil.GetAccountTypeString for this engine.
                button.Caption = string.Format("{0} ({1})", NetfficeUtilProxy.GetAccountName(), NetfficeUtil.GetAccountTypeString(widget.Engine));
                button.FontColor = Color.FromRgb(51, 51, 51);
                button.FontWeight = FontWeights.Regular;
                image = HslApp.ControlEngine.ImageManager.GetImage("sm_login");
            }
            else
            {
                button.Caption = HslApp.ControlEngine.StringManager.GetString("IDS_SignIn", false); //"로그인";
                button.FontWeight = FontWeights.Bold;
                image = HslApp.ControlEngine.ImageManager.GetImage("sm_logout");
            }

            button.Image = image;

            // The title bar is refreshed only when the caption text actually differs, not on every
            // update.
            if(oldCaption != null && !oldCaption.Equals(button.Caption))
            {
                UpdateTitleBar(HslApp.FrameManager.CurrentFrame);
            }
        }

        /// <summary>
        /// Repeats the visibility rule from Update during the visibility pass.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!widget.Engine.Framework.IsVisibleDramezaSpace())
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
        }

        //----------------------------------------------------------
        private void UpdateTitleBar(FrameWindow frameWindow)
        {
            if (frameWindow == null)
            {
                return;
            }
            if (frameWindow.TitleBar == null)
            {
                return;
            }

            frameWindow.TitleBar.UpdateLayout();
        }

        //Disable caching
        protected override bool OnIsCheckLayout()
        {
            return false;
        }

    }//class
}
