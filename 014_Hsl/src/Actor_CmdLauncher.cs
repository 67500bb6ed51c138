/*
 * Launcher actors that each tell the launcher which body to show, and all of them agree to show
 * it. The new-document actor also handles the Done click by closing the launcher and creating a
 * blank document. The other launcher bodies keep the base actor's run behavior.
 */
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;

namespace Hsl
{
    namespace Actor
    {
        namespace Launcher
        {
            class LauncherNewDocumentActor : HslLauncherActor
            {
                public override LauncherBodyType GetBodyType()
                {
                    return LauncherBodyType.NewDocument;
                }

                protected override bool OnIsShowLauncher()
                {
                    return true;
                }

                /// <summary>
                /// On Done_Click the launcher is closed either before or after the new document is
                /// created, depending on whether the app is still loading, and true is returned;
                /// every other command type goes to the base actor.
                /// </summary>
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args.CommandType == CommandType.Done_Click)
                    {
                        var curFrameWindow = HslApp.ControlEngine.FrameSite.CurrentFrame;

                        // When the app has finished loading, the launcher is closed first, before
                        // the document is created.
                        if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading == false && curFrameWindow.Launcher != null)


                            curFrameWindow.Launcher.Close();

                        // The flag is cleared only for the NewDocument(true) call below and is set
                        // back to true once that call returns.
                        HslApp.Instance.IsDefaultNewDocument = false;

                        HslFileManager.Instance.NewDocument(true);

                        HslApp.Instance.IsDefaultNewDocument = true;

                        // While the app is still loading, the close waits until the new document
                        // exists.
                        if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading && curFrameWindow.Launcher != null)

                            curFrameWindow.Launcher.Close();

                        return true;
                    }

                    return base.OnRun(args);
                }
            }

            class LauncherContentsDownloadActor : HslLauncherActor
            {
                public override LauncherBodyType GetBodyType()
                {
                    return LauncherBodyType.ContentDownload;
                }

                protected override bool OnIsShowLauncher()
                {
                    return true;
                }
            }

            class LauncherPublicFreeFontBannerActor : HslLauncherActor
            {
                public override LauncherBodyType GetBodyType()
                {
                    return LauncherBodyType.PublicFreeFontDownloadBanner;
                }

                protected override bool OnIsShowLauncher()
                {
                    return true;
                }
            }

            class LauncherViewAllAppsActor : HslLauncherActor
            {
                public override LauncherBodyType GetBodyType()
                {
                    return LauncherBodyType.ViewAllApps;
                }

                protected override bool OnIsShowLauncher()
                {
                    return true;
                }
            }
        }
    }
}
