/*
 * Keeps the title bar account button in step with the signed-in session. When a session is found,
 * it shows the account name and type with the signed-in image. Otherwise it shows a bold sign-in
 * caption with the signed-out image. The button is collapsed when the framework says the space is
 * not to be shown. The current frame's title bar is re-laid out whenever the caption text changes.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;

namespace Hword.Updater.Frame
{
    internal class TalretecSpaceTitlebarButtonUpdater : HwordUpdater
    {
#pragma warning disable 1591
        private TalretecOfficeModule.NetfficeUtilProxy netfficeUtilProxy;
        /// <summary>
        /// Creates the proxy on first use and reuses it for every later update.
        /// </summary>
        private TalretecOfficeModule.NetfficeUtilProxy NetfficeUtilProxy
        {
            get
            {
                if (netfficeUtilProxy == null)
                    netfficeUtilProxy = new TalretecOfficeModule.NetfficeUtilProxy();
                return netfficeUtilProxy;
            }
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button captionButton = widget as Button;
            if (captionButton == null)
                return;

            string previousCaption = captionButton.Caption;
            Image newImage = null;

            if (NetfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                // The caption is the account name followed by the account type in parentheses,
                // drawn in a dark grey regular font.
                captionButton.Caption = String.Format("{0} ({1})", NetfficeUtilProxy.GetAccountName(), NetfficeUtil.GetAccountTypeString(widget.Engine));
                captionButton.FontColor = System.Windows.Media.Color.FromRgb(51, 51, 51);
                captionButton.FontWeight = System.Windows.FontWeights.Regular;

                newImage = HwordApp.ControlEngine.ImageManager.GetImage("sm_login");
            }
            else
            {
                captionButton.Caption = HwordApp.ControlEngine.StringManager.GetString("IDS_SignIn");
                captionButton.FontWeight = System.Windows.FontWeights.Bold;

                newImage = HwordApp.ControlEngine.ImageManager.GetImage("sm_logout");
            }

            captionButton.Image = newImage;

            // A null previous caption, as on the first update, skips the relayout; after that,
            // only a changed caption triggers it.
            if (previousCaption != null && !previousCaption.Equals(captionButton.Caption))
                UpdateTitleBar(HwordApp.FrameManager.CurrentFrame);
        }

        protected override void OnVisible(Widget widget)
        {
            if (NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework) == false)
                widget.Visibility = AttrType.Visibility.Collapsed;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }

        protected override void ForcedUpdate(Widget widget)
        {
            // Passes 0 as the flag, which OnUpdate does not read.
            OnUpdate(widget, 0);
        }

        private void UpdateTitleBar(FrameWindow frameWindow)
        {
            if (frameWindow == null || frameWindow.TitleBar == null)
                return;

            frameWindow.TitleBar.UpdateLayout();
        }
#pragma warning restore 1591
    }
}
