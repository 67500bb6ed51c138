using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    /// <summary>
    /// Base of the actors that do their work themselves in OnRun (no dialog step). The launcher of
    /// the current frame is closed before the run unless the actor keeps it.
    /// </summary>
    public class HwordFrameActor : HwordActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (args == null || !(args.Command is HwordCommand))
            {
                return false;
            }
            if (!OnIsShowLauncher())
            {
                FrameWindow current = HwordApp.ControlEngine.FrameSite.CurrentFrame;
                if (current != null && current.Launcher != null)
                {
                    current.Launcher.Close();
                }
            }
            return base.Run(args);
        }

        protected override bool OnRun(RunEventArgs args)
        {
            return false;
        }

        protected virtual bool OnIsShowLauncher()
        {
            return false;
        }
    }

    /// <summary>
    /// Runs the command's action and, when the engine refuses it, shows the message under
    /// ErrorMessageKey.
    /// </summary>
    public class HwordErrorMessageHandleActor : HwordFrameActor
    {
        protected string ErrorMessageKey { get; set; }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            bool result = frame.ExecuteAction(ActionId);
            if (!result && !string.IsNullOrEmpty(ErrorMessageKey))
            {
                HwordApp.Framework.ErrorMessageUsingKey(ErrorMessageKey);
            }
            return result;
        }
    }

    /// <summary>
    /// A toggle button: runs the action with the set OnGetParameterSet builds, or without one.
    /// </summary>
    public class HwordToggleButtonActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            TalretecParameterSet set = OnGetParameterSet();
            if (set == null)
            {
                return frame.ExecuteAction(ActionId);
            }
            bool result = frame.ExecuteSetAction(ActionId, set);
            set.Dispose();
            return result;
        }

        protected virtual TalretecParameterSet OnGetParameterSet()
        {
            return null;
        }
    }

    /// <summary>
    /// A launcher menu entry: shows the body panel of GetBodyType in the current frame's launcher,
    /// creating the word processor's panel for it the first time.
    /// </summary>
    public abstract class HwordLauncherActor : HwordFrameActor
    {
        public abstract LauncherBodyType GetBodyType();

        protected override bool OnIsShowLauncher()
        {
            return true;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            FrameWindow current = HwordApp.ControlEngine.FrameSite.CurrentFrame;
            if (current == null || current.Launcher == null)
            {
                return false;
            }
            LauncherBodyType type = GetBodyType();
            if (args.Sender != null && args.Sender.CommandRef != null)
            {
                current.Launcher.CategoryFocus(args.Sender.CommandRef.Name);
            }
            if (current.Launcher.ContainBodyPanel(type))
            {
                current.Launcher.SetBodyPanel(type);
                return true;
            }
            switch (type)
            {
                case LauncherBodyType.NewDocument:
                    current.Launcher.SetBodyPanel(type, new Hword.Dlg.LauncherNewDocument(HwordApp.ControlEngine));
                    break;
                case LauncherBodyType.ContentDownload:
                    // The store page needs the web browser; without it no panel is created.
                    if (!Talretec.Util.TalretecWebBrowserUtil.IsUsable("IDS_DownloadOnlineTemplates"))
                    {
                        return false;
                    }
                    current.Launcher.SetBodyPanel(type, new Hword.Dlg.HwordContentsDownloadPanel(HwordApp.ControlEngine));
                    break;
                case LauncherBodyType.ViewAllApps:
                    current.Launcher.SetBodyPanel(type, new Talretec.Office.Dlg.ViewAllAppsPanel(HwordApp.ControlEngine));
                    break;
                default:
                    current.Launcher.SetBodyPanel(type);
                    break;
            }
            return true;
        }
    }

    /// <summary>
    /// Shows the workspace (side pane) WorkspaceId of the active frame.
    /// </summary>
    public abstract class HwordWorkspaceViewActor : HwordFrameActor
    {
        protected string WorkspaceId { get; set; }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null || frame.FrameWindow == null || frame.FrameWindow.WorkspaceManager == null)
            {
                return false;
            }
            WorkspaceItem workspace = frame.FrameWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
            if (workspace == null)
            {
                return false;
            }
            OnVisibleWorkSpaceItem(workspace);
            OnSelectTab(workspace);
            workspace.Update(-1);
            return true;
        }

        protected virtual void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            workspaceitem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
        }

        protected virtual void OnSelectTab(WorkspaceItem workspaceitem)
        {
        }
    }

    /// <summary>
    /// Shows the workspace when it is hidden and hides it when it is shown.
    /// </summary>
    public abstract class HwordWorkspaceToggleActor : HwordWorkspaceViewActor
    {
        protected override void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            workspaceitem.VisibilityStatus = (workspaceitem.VisibilityStatus == Talretec.Foundation.Interface.AttrType.Visibility.Hidden)
                ? Talretec.Foundation.Interface.AttrType.Visibility.Visible
                : Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
        }
    }
}
