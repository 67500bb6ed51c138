/*
 * Status bar actors for view modes, zoom and the status bar context menu. Most classes are empty
 * and rely entirely on their base actor. The slide-show actor adds a view refresh, and the zoom
 * slider and fit-page actors build zoom-move parameter sets. Each context-menu actor flips one
 * visibility flag in the frame's StatusBarState and then refreshes only the status bar, and all of
 * them share the Loaded update priority through HslStatusBarContextMenuActor.
 */
using System.Windows;
using System.Windows.Controls;

using TalretecParameterSetModule;
using HslAppModule;

using Talretec.Controls.Widgets;

using Hsl.Define;
using Hsl.Define.HslID;

using Talretec.Controls;

namespace Hsl
{
    namespace Actor
    {
        namespace StatusBar
        {
            /// <summary>
            /// This and the other empty actors in this file add no code; their behavior comes
            /// entirely from the base class.
            /// </summary>
            class StatusBarViewNormalActor : HslActor
            {
            }

            class StatusBarViewSorterActor : HslActor
            {
            }

            class StatusBarViewSlideShowActor : HslActor
            {
                /// <summary>
                /// The base execution runs first and its result is returned unchanged; the
                /// slide-mode refresh is an extra step that happens only when a frame exists and
                /// reports a web show type.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    bool ret = base.OnExecute(set);

                    HslFrame frame = HslApp.Instance.Current;

                    if (frame != null && frame.GetWebShowType() != null)
                        frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_SLIDE_MODE);

                    return ret;
                }
            }
            class StatusBarViewSlideNoteActor : HslActor
            {
            }
            class StatusBarPageInfoActor : HslActor
            {
            }

            class StatusBarZoomSliderActor : HslNumberEditableActor
            {
                /// <summary>
                /// Uses position type 0 with the slider value as the zoom; the value is truncated
                /// by the int cast, so 125.7 becomes 125.
                /// </summary>
                protected override TalretecParameterSet OnGetParameterSet(double value)
                {
                    TalretecParameterSet Set = new TalretecParameterSet((int)AppID.ID_P_STATUSBAR_ZOOM_MOVE);

                    Set.SetUInt((int)HwpCtrlParameterType.HWPCTL_PARAMETER_POSTYPE, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, 0);
                    Set.SetUInt((int)CommonSetId.ID_P_ZOOM_VALUE, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, (int)value);

                    return Set;
                }
            }

            /// <summary>
            /// Inherits the zoom dialog behavior from View.ZoomDlgActor without changes.
            /// </summary>
            class StatusBarZoomDlgActor : View.ZoomDlgActor
            {
            }

            class StatusBarMasterNameActor : HslActor
            {
            }

            class PaneZoomIncActor : HslActor
            {
            }

            class PaneZoomDecActor : HslActor
            {
            }

            /// <summary>
            /// Fits the page in the editor view: it focuses the editor view, fills a zoom-move set
            /// with the action's defaults, overrides the position type to 1 and the zoom kind entry
            /// to 0, then executes and disposes both the action and the set.
            /// </summary>
            class PaneZoomFitPageActor : HslFrameActor
            {
                private const int ZoomKindParameterId = 28672;

                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    HslFrame frame = HslApp.Instance.Current;

                    if (frame == null)
                    {
                        return false;
                    }

                    // Returns false when no action can be created for the zoom-move id.
                    TalretecAction action = frame.CreateAction((int)HwpCtrlActionID.HWPCTL_ACTION_ZOOM_MOVE);

                    if (action == null)
                    {
                        return false;
                    }
                    TalretecParameterSet set = new TalretecParameterSet((int)AppID.ID_P_STATUSBAR_ZOOM_MOVE);

                    if (set == null)
                    {
                        return false;
                    }

                    // Focus moves to the editor view before the zoom runs.
                    frame.SetFocusEditorView();

                    // Defaults are loaded first, so the two SetUInt calls below override only
                    // those two entries.
                    action.GetDefault(set);
                    set.SetUInt((int)HwpCtrlParameterType.HWPCTL_PARAMETER_POSTYPE, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, 1);
                    set.SetUInt(ZoomKindParameterId, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_INT, 0);
                    action.Execute(set);

                    action.Dispose();
                    set.Dispose();

                    // The result of Execute is not used; true is returned whenever a frame and an
                    // action were available.
                    return true;
                }
            }

            /// <summary>
            /// Shares the fit-page behavior unchanged, so fit-window and fit-page run with the same
            /// zoom-move parameters.
            /// </summary>
            class ZoomFitWindowActor : PaneZoomFitPageActor
            {
            }

            /// <summary>
            /// Base for the status bar menu toggles; it only changes the update priority to Loaded.
            /// </summary>
            class HslStatusBarContextMenuActor : HslActor
            {
                protected override Talretec.Controls.Views.FrameWindow.UpdatePriority OnGetUpdatePriority()
                {
                    return Talretec.Controls.Views.FrameWindow.UpdatePriority.Loaded;
                }
            }

            class StatusBarPageInfoMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Flips one StatusBarState flag, so running it twice restores the original state,
                /// then asks the frame window to redraw the status bar. A missing frame returns
                /// false and leaves the flag untouched.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarPageInfoMenu = !frame.StatusBarState.IsStatusBarPageInfoMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }

            class StatusBarMasterNameMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Same toggle pattern as the page-info menu, applied to the master name flag.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarMasterNameMenu = !frame.StatusBarState.IsStatusBarMasterNameMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }

            class StatusBarSlideNoteModeMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Same toggle pattern, applied to the slide note flag.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarSlideNoteMenu = !frame.StatusBarState.IsStatusBarSlideNoteMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }

            class StatusBarViewModeMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Same toggle pattern, applied to the view mode flag.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarViewModeMenu = !frame.StatusBarState.IsStatusBarViewModeMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }

            class StatusBarZoomFitMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Same toggle pattern, applied to the zoom-fit flag.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarZoomFitMenu = !frame.StatusBarState.IsStatusBarZoomFitMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }

            class StatusBarZoomInOutSliderMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Same toggle pattern, applied to the zoom slider flag.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarZoomInOutSliderMenu = !frame.StatusBarState.IsStatusBarZoomInOutSliderMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }

            class StatusBarZoomInOutMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Same toggle pattern, applied to the zoom in/out button flag.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarZoomInOutMenu = !frame.StatusBarState.IsStatusBarZoomInOutMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }

            class StatusBarAddOnCountMenuActor : HslStatusBarContextMenuActor
            {
                /// <summary>
                /// Same toggle pattern, applied to the add-on count flag.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    frame.StatusBarState.IsStatusBarAddonCountMenu = !frame.StatusBarState.IsStatusBarAddonCountMenu;
                    frame.FrameWindow.Update((int)UpdateViewFlag.VIEW_STATUSBAR);

                    return true;
                }
            }
        }
    }
}
