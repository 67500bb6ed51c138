/*
 * Handlers for the status bar context menu. StatusBarContextMenuActor sets the visibility of the
 * pane named by GetID from the menu item's checked state and refreshes the status bar; each
 * subclass only supplies the pane name. Another actor toggles the preview info pane directly and
 * flips its menu check. A third changes a drop-down list item on the active frame's marker to the
 * clicked button's caption. The caps lock actor accepts the click without doing anything.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Windows;

namespace Hword.Actor
{
    class StatusBarContextMenuActor : HwordFrameActor
    {
        /// <summary>
        /// Pane name handed to the status bar manager; the base returns an empty string, so each
        /// subclass overrides it.
        /// </summary>
        protected virtual string GetID()
        {
            return "";
        }

        protected override bool OnRun(RunEventArgs args)
        {
            // 处理checkbox状态
            ITalretecCheckable checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                // A checked value of false or null makes the pane visible; true hides it.
                HwordFrameManager.Instance.ActiveFrame.StatusbarManager.SetVisible(GetID(), !checkable.IsChecked.HasValue || !checkable.IsChecked.Value);
                // Refreshed straight after SetVisible so the new visibility shows at once.
                HwordFrameManager.Instance.ActiveFrame.UpdateStatusbar(-1);
            }
            return true;
        }

        /// <summary>
        /// Every subclass inherits View as its update priority.
        /// </summary>
        protected override Talretec.Controls.Views.FrameWindow.UpdatePriority OnGetUpdatePriority()
        {
            return Talretec.Controls.Views.FrameWindow.UpdatePriority.View;
        }
    }

    class StatusBarPageInfoCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "PageInfo";
        }
    }

    class StatusBarWordInfoCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "WordInfo";
        }
    }

    class StatusBarOverCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "Over";
        }
    }

    class StatusBarTrackChangeCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "TrackChange";
        }
    }

    class StatusBarCapslockCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "Capslock";
        }
    }

    class StatusBarViewModeCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "ViewMode";
        }
    }

    class StatusBarZoomSliderCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "ZoomSlider";
        }
    }

    class StatusBarZoomInfoCtxActor : StatusBarContextMenuActor
    {
        protected override string GetID()
        {
            return "ZoomInfo";
        }
    }

    class PreviewStatusBarInfoCtxActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Looks up the preview info pane by id within the current frame's status bar panel.
            ITalretecView talretecView = ((Talretec.Controls.Views.View)HwordApp.FrameManager.CurrentFrame.StatusBarPanel).Find(
                "IDC_PreviewStatusBarInfo", true);
            if (talretecView != null)
            {
                // Collapsed becomes Visible; any other state becomes Collapsed.
                bool show = talretecView.Visibility == AttrType.Visibility.Collapsed ? true : false;
                talretecView.Visibility = show ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
            }

            ITalretecCheckable cmdChk = args.Sender as ITalretecCheckable;
            if (cmdChk != null)
            {
                // A true or false state is inverted; a null state stays null.
                cmdChk.IsChecked = cmdChk.IsChecked == null ? (bool?)null : !cmdChk.IsChecked.Value;
            }
            return true;
        }
    }

    class ChangeSelectedDDListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }
            // The sender is cast directly to Button; its caption is passed to ChangeFFDDListItem.
            Button button = (Button)args.Sender;
            string caption = button.Caption;
            // A null or empty caption returns false before the marker is touched.
            if (caption == null || caption.Length == 0)
            {
                return false;
            }
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy marker = frame.Marker;
            marker.ChangeFFDDListItem(caption);
            return true;
        }
    }

    /// <summary>
    /// Reports success without changing anything.
    /// </summary>
    class StatusBarCapslockActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return true;
        }
    }
}
