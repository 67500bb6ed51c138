/*
 * Ties one top-level editing window to its native document frame. CreateNewFrame builds the frame
 * proxy and the layout, timer, show and property-cache helpers, creates the window and hooks its
 * events. The Loaded handler then wires up workspaces, the status bar and plugins. Many public
 * members forward to FrameProxy, LayoutManager or ShowManager and return a neutral value (false,
 * null, 0, -1 or IntPtr.Zero) when that helper is missing. Window events drive layout, focus,
 * shortcuts, drops and closing, and the Closing, DocumentClosing and Closed handlers tear state
 * down in a fixed order. New documents are built on a short-lived thread signalled through an
 * AutoResetEvent, and a popup offers a jump to the last slide worked on when the recent-file list
 * matches the open file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Interop;
using System.Threading;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;

using Hsl.Layout;
using Hsl.Define;
using Hsl.Controls;
using Hsl.Controls.Widget;
using Hsl.ShowType;
using Hsl.Presenter;
using Hsl.Show.Recorder;
using Hsl.Dlg;

using Talretec.Office.Util;

using HslAppModule;

using HShow.Controls;

using TalretecParameterSetModule;
using Hsl.Util;
using Hsl.View;
using HslThumbnailViewCtrl = Lannelia.Controls.Widget.LanneliaThumbnailViewCtrl;
using HslThumbnailTreeViewCtrl = Lannelia.Controls.Widget.LanneliaThumbnailTreeViewCtrl;
using ObjectPropertyWS = Lannelia.Dlg.ObjectPropertyWS;

using static Hsl.Define.HslDef;

namespace Hsl
{
    /// <summary>
    /// FrameWindow와 Layout, WorkspaceManager, Document와 연동되는 비대해진 HslApp Cli Class
    /// </summary>
    public sealed partial class HslFrame : IDisposable, IHslFrameSiteCli
    {
        #region Member Property
        /// <summary>
        /// Popup that offers a jump back to the slide stored in the recent-file list. It is created
        /// with the frame and filled by PopupLastPageInfo. It is disposed and set to null both in
        /// Dispose and when the window closes, so later code checks it for null before use.
        /// </summary>
        private Hsl.Controls.Widget.HslLastWorkingInfoPopup LastWorkingInfoPopup = new Hsl.Controls.Widget.HslLastWorkingInfoPopup();
        /// <summary>
        /// Document path recorded in frameWindow_Closing just before the document closes, or set
        /// earlier by CreateFrame. frameWindow_Closed hands it to the VFS manager, so that file is
        /// released even after the document itself is gone.
        /// </summary>
        private string FilePath { get; set; }
        public FrameWindow FrameWindow { get; private set; }
        public HslFrameProxy FrameProxy { get; private set; }
        /// <summary>
        /// Created in CreateNewFrame only when an app proxy exists, and set to null after
        /// CloseLayout when the window closes, so nearly every caller checks it for null first.
        /// </summary>
        public HslLayoutManager LayoutManager { get; private set; }
        public HslWorkspace WorkspaceSite { get; private set; }
        /// <summary>
        /// When true, Loaded leaves document setup to the launcher. ShowFrame shows the launcher,
        /// and Launcher_Closed (or ShowFrame, when the window has no launcher) clears this flag and
        /// runs the deferred setup.
        /// </summary>
        public bool IsShowLauncher { get; set; }
        /// <summary>
        /// Set to true in the Loaded handler. InitLayout returns false and MenuTabClosed does
        /// nothing until then.
        /// </summary>
        public bool IsLoaded { get; set; }
        public HslFrameShowManager ShowManager { get; private set; }
        public HslStatusBarState StatusBarState { get; set; }
        /// <summary>
        /// True only while the app proxy's CloseDocument runs inside the Closing and
        /// DocumentClosing handlers, so OnIdle skips layout idle work during that call.
        /// </summary>
        private bool PauseIdle { get; set; }
        /// <summary>
        /// Set by Destroy just before it closes the window. The Closing handler that follows resets
        /// it and lets that one close through without asking the app proxy to close the document.
        /// </summary>
        private bool IsClosingEvent { get; set; }

        private HslTimerManager TimerManager { get; set; }

        private HslTranslateWorker translateWorker;
        /// <summary>
        /// Creates the worker on first read. IsBusyTranslateWorker reads the backing field instead,
        /// so asking for status never creates a worker.
        /// </summary>
        public HslTranslateWorker TranslateWorker
        {
            get
            {
                if (translateWorker == null)
                {
                    translateWorker = new HslTranslateWorker();
                }

                return translateWorker;
            }
        }

        private HslFrameUI FrameUI { get; set; }
        private Talretec.Controls.Views.ContextMenu StatusBarContextMenu { get; set; }
        /// <summary>
        /// Zero-based index of the slide offered by the last-working popup. The popup shows it plus
        /// one, and ChangePage only jumps when it is above zero.
        /// </summary>
        private int LastWorkingPageIndex { get; set; }
        private Talretec.Controls.Views.ContextMenu PreviewStatusBarContextMenu { get; set; }

        public HslPropertyCache PropertyCache { get; set; }

        public HslAutoSave AutoSave { get; private set; }

        /// <summary>
        /// Mirrors the last ActiveOleInPlaceChanged value. While it is true, AttachLayout does not
        /// put the root layout back as the window view, because the in-place host holds it.
        /// </summary>
        private bool isOleInPlaceActive = false;

        /// <summary>
        /// Set only between ResizingStartedWindow and ResizingCompletedWindow. SizeChanged sends
        /// incremental layout deltas only while it is true.
        /// </summary>
        private bool isResizingStarted = false;
        public bool IsResizingStarted
        {
            get { return isResizingStarted; }
        }

        public bool IsStartContinuousAction { get; private set; }
        /// <summary>
        /// When true, InitLayout does not open the last-working popup. DocumentClosing sets it back
        /// to false so the next document can show the popup again.
        /// </summary>
        public bool isForceCloseLastWorkingPopup = false;
        /// <summary>
        /// Records that the popup should be showing. Deactivated hides the popup but leaves this
        /// flag set, so Activated reopens it. Only ClosePopupLastWorkingInfo clears it.
        /// </summary>
        private bool IsLastWorkingInfoPopupOpen { get; set; }

        /// <summary>
        /// While this or IsSpellingAction is true, Activated does not refocus the main view during
        /// text editing. IsSpellingAction also keeps Activated from calling ResetSpellingDlg.
        /// </summary>
        public bool IsFindAction { get; set; }
        public bool IsSpellingAction { get; set; }
        #endregion

        /// <summary>
        /// Tool-area state saved when entering the Preview layout. On leaving Preview it decides
        /// whether the area is toggled back to collapsed.
        /// </summary>
        public bool isToolAreaExpanded = true;

        /// <summary>
        /// Only resets flags and creates the status bar state. The proxy, managers and window come
        /// from CreateNewFrame or CreateFrame, which must run before most members are usable.
        /// </summary>
        public HslFrame()
        {
            IsClosingEvent = false;
            IsShowLauncher = false;
            IsLoaded = false;
            StatusBarState = new HslStatusBarState();
            StatusBarContextMenu = null;

            PreviewStatusBarContextMenu = null;

            IsStartContinuousAction = false;
            IsLastWorkingInfoPopupOpen = false;

            IsFindAction = false;

            AutoSave = null;

            IsSpellingAction = false;
        }

        #region Member Variable
        /// <summary>
        /// Signalled by NewDocumentAsync once the new document is built. NewDocument and
        /// InitFrameLayout wait on it, then dispose it and set it to null, so a null value means no
        /// build is pending.
        /// </summary>
        private AutoResetEvent newDocumentEvent;
        /// <summary>
        /// Set by NewDocument and read on the worker thread to choose between the proxy's
        /// NewDocument and NewDocumentDramezaTheme.
        /// </summary>
        private bool isDefaultNewDoc = true;
        /// <summary>
        /// Created in CreateNewFrame and passed to the proxy with SetFrameSite.
        /// RegisterPluginModule reads its IsExecutedModifyMethod to decide whether to register
        /// again.
        /// </summary>
        private FrameAutomationSite frameAutomationSite;
        /// <summary>
        /// True from the start of a user-initiated close until the document refuses to close.
        /// CloseFrame returns early while it is set, so a close requested during the document close
        /// does not call Window.Close again.
        /// </summary>
        private bool isClosing = false;
        #endregion

        #region IDispose 관련 코드
        private bool disposed = false;
        /// <summary>
        /// Releases only the automation site, popup, translate worker and pending new-document
        /// event; the wider teardown is in frameWindow_Closed. Each release sets its field to null,
        /// so whichever path runs second skips objects that are already gone.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // A second call does nothing, because the flag is set at the end of the first.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if(frameAutomationSite != null)
                {
                    frameAutomationSite.Dispose();
                    frameAutomationSite = null;
                }

                if (LastWorkingInfoPopup != null)
                {
                    LastWorkingInfoPopup.Dispose();
                    LastWorkingInfoPopup = null;
                }

                if (translateWorker != null)
                {
                    translateWorker.Dispose();
                    translateWorker = null;
                }

                if (newDocumentEvent != null)
                {
                    newDocumentEvent.Dispose();
                    newDocumentEvent = null;
                }
            }
            disposed = true;
        }
        #endregion

        #region IHslFrameSiteCli 인터페이스 구현

        public void ShowWindow(bool isShow)
        {
            ShowFrame(isShow);
        }

        /// <summary>
        /// Activates only a visible window, so activating a hidden frame does not show it.
        /// </summary>
        public void Activate()
        {
            if(FrameWindow.IsVisible())
            {
                FrameWindow.Activate();
            }
        }

        public bool IsActivate()
        {
            return FrameWindow.IsVisible() && FrameWindow.IsActive;
        }

        /// <summary>
        /// Closes the window at once when the frame manager is closing all frames asynchronously.
        /// Otherwise the close is queued at Send priority on the window's dispatcher. Either way
        /// IsClosingEvent is set just before CloseFrame, so the Closing handler lets this close
        /// through.
        /// </summary>
        public void Destroy()
        {
            if (HslApp.FrameManager.isAsyncAllClose)
            {
                IsClosingEvent = true;
                CloseFrame();
            }
            else
            {
                FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    IsClosingEvent = true;
                    CloseFrame();
                }), DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Returns false before Loaded or without a layout manager. The layout's init result
        /// decides whether the root layout is refreshed after attaching and whether the layout
        /// state is serialized. The result of LayoutManager.InitLayout is what the caller receives.
        /// </summary>
        public bool InitLayout(int layoutType, bool isAttach)
        {
            if (IsLoaded == false)
            {
                return false;
            }

            if (LayoutManager != null)
            {
                bool isInit = LayoutManager.InitLayout(layoutType, WorkspaceSite.Manager);
                if (isAttach == true)
                {
                    AttachLayout(layoutType);

                    if (isInit == true &&
                        LayoutManager.RootLayout != null)
                    {
                        LayoutManager.RootLayout.UpdateLayout();
                    }
                }

                if (isInit == true)
                {
                    LayoutManager.Serialize(layoutType, false);
                }

                // The popup check is posted at Background priority so it runs after the layout
                // work above has been processed. The window is activated again if the popup ended
                // up open.
                FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (isForceCloseLastWorkingPopup == false)
                    {
                        PopupLastPageInfo();
                    }

                    if (FrameWindow != null && LastWorkingInfoPopup != null && LastWorkingInfoPopup.IsOpen == true)
                    {
                        FrameWindow.Activate();
                    }
                }), DispatcherPriority.Background);

                return isInit;
            }

            return false;
        }
        /// <summary>
        /// Without a layout manager the old type defaults to the new one, so neither Preview branch
        /// below runs and only the toolbox tab is updated. Entering Preview stores the open
        /// workspace ids and closes those workspaces, switches the status bar menu, hides three
        /// menu bar buttons and forces the tool area open. Leaving Preview reverses each step.
        /// </summary>
        public void SetActiveLayout(int layoutType, bool isRTLView)
        {
            int oldLayoutType = layoutType;
            if (LayoutManager != null)
            {
                oldLayoutType = LayoutManager.GetActiveLayoutType();

                AttachLayout(layoutType);
                LayoutManager.SetActiveLayout(layoutType, isRTLView);
            }

            if (oldLayoutType != (int)LayoutType.Preview && layoutType == (int)LayoutType.Preview)
            {
                // The ids are saved before closing, because OpenSavedWorkspace uses them to reopen
                // the same workspaces on leaving Preview.
                FrameWindow.WorkspaceManager.SaveOpeningWorkspacesId();
                FrameWindow.WorkspaceManager.CloseAllWorkspaces();

                // PreviewStatusBarContextMenu 설정
                if (PreviewStatusBarContextMenu == null)
                {
                    // Each context menu is loaded once and then reused on later switches. Both are
                    // disposed when the window closes.
                    PreviewStatusBarContextMenu = HslApp.ControlEngine.ContextMenuManager.Load("IDC_PreviewStatusBar", false);
                }
                if (FrameWindow.StatusBarPanel != null)
                {
                    FrameWindow.StatusBarPanel.SetContextMenu(PreviewStatusBarContextMenu);
                }

                if (FrameWindow.MenuBar != null)
                {
                    FrameWindow.MenuBar.SearchVisibility = false;
                    FrameWindow.MenuBar.FoldVisibility = false;
                    FrameWindow.MenuBar.CloseDocVisibility = false;
                }

                // The state before entering is kept so that leaving Preview can collapse the area
                // again. For example, collapsed before entering means it is toggled open here and
                // toggled closed again on leaving.
                isToolAreaExpanded = FrameWindow.ToolAreaExpanded;
                if (isToolAreaExpanded == false)
                {
                    FrameWindow.ToggleToolArea();
                }
            }
            else if (oldLayoutType == (int)LayoutType.Preview && layoutType != (int)LayoutType.Preview)
            {
                // Reopens the workspaces whose ids were saved when Preview was entered.
                FrameWindow.WorkspaceManager.OpenSavedWorkspace();

                // StatusBarContextMenu 설정
                if (StatusBarContextMenu == null)
                {
                    StatusBarContextMenu = HslApp.ControlEngine.ContextMenuManager.Load("IDC_StatusBar", false);
                }
                if (FrameWindow.StatusBarPanel != null)
                {
                    FrameWindow.StatusBarPanel.SetContextMenu(StatusBarContextMenu);
                }

                if (FrameWindow.MenuBar != null)
                {
                    FrameWindow.MenuBar.SearchVisibility = true;
                    FrameWindow.MenuBar.FoldVisibility = true;
                    FrameWindow.MenuBar.CloseDocVisibility = true;
                }

                // Toggles only if the area was collapsed before Preview, which undoes the forced
                // expansion; an area that was already open is left alone.
                if (isToolAreaExpanded == false)
                {
                    FrameWindow.ToggleToolArea();
                }
            }

            if (FrameUI != null)
            {
                FrameUI.UpdateToolboxTab(layoutType, oldLayoutType, false);
            }
        }
        /// <summary>
        /// Stops only when a layout manager exists and refuses the update; with no manager the
        /// steps below still run. The proxy is then told the size changed, and an open popup is
        /// rebuilt after the layout settles by posting PopupLastPageInfo at Background priority.
        /// </summary>
        public void UpdateLayout(int layoutType, bool isRTLView)
        {
            if (LayoutManager != null &&
                LayoutManager.UpdateLayout(layoutType, isRTLView) == false)
            {
                return;
            }

            FrameProxy.UpdateChangedSize();
            if (FrameWindow != null && LastWorkingInfoPopup.IsOpen == true)
            {
                FrameWindow.Dispatcher.BeginInvoke(new Action(() => { PopupLastPageInfo(); }), DispatcherPriority.Background);
            }
        }

        public void SetCurrentFrameNoActivate()
        {
            HslApp.Instance.SetCurrentFrameNoActivate(this);
        }

        public void SetThumbnailViewWidth(int layoutType, int width)
        {
            if (LayoutManager != null)
            {
                LayoutManager.SetThumbnailViewWidth(layoutType, width);
            }
        }

        public void SerializeLayout(bool isSave)
        {
            if (LayoutManager != null)
            {
                LayoutManager.Serialize(isSave);
            }
        }
        public bool IsRestoreLayout(int layoutType)
        {
            if (LayoutManager != null)
            {
                return LayoutManager.IsRestoreLayout(layoutType);
            }

            return false;
        }

        public string GetCurrentToolBoxID()
        {
            return FrameWindow.CurrentToolBox.Id;
        }
        public void RestoreLayout(int layoutType)
        {
            if (LayoutManager != null)
            {
                LayoutManager.RestoreLayout(layoutType);
            }
        }
        public void ResetLayout(bool isInit)
        {
            if (LayoutManager != null)
            {
                LayoutManager.ResetLayout(isInit);
            }
        }

        public void OnChangedSplitter(bool vert, float ratio)
        {
            if (LayoutManager != null)
            {
                LayoutManager.OnChangedSplitter(vert, ratio);
            }
        }
        public float GetSplitterRatio(bool vert)
        {
            if (LayoutManager != null)
            {
                return LayoutManager.GetSplitterRatio(vert);
            }

            return 0.0f;
        }

        public void ToggleShowHideNoteTextView()
        {
            if (LayoutManager != null)
            {
                LayoutManager.ToggleShowHideNoteTextView();
            }
        }

        /// <summary>
        /// Finds the floating toolbar by id. Showing it subscribes rehearsalToolbar_Closed, so
        /// closing the toolbar stops the rehearsal. Hiding it unsubscribes before IsOpen is
        /// cleared, so a Closed event raised here does not reach that handler. Returns false when
        /// no toolbar with that id exists.
        /// </summary>
        bool ShowHideRehearsalToolbar(string toolbarId, bool isShow)
        {
            FloatingToolBar foundFloatingToolBar = FrameWindow.Find(toolbarId, false) as FloatingToolBar;
            if (foundFloatingToolBar != null)
            {
                if (isShow == true)
                {
                    foundFloatingToolBar.Closed += new EventHandler(rehearsalToolbar_Closed);
                }
                else
                {
                    foundFloatingToolBar.Closed -= new EventHandler(rehearsalToolbar_Closed);
                }
                foundFloatingToolBar.IsOpen = isShow;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Showing opens only the toolbar for the requested mode, rehearsal or recording. Hiding
        /// closes both, since the caller does not say which one is open.
        /// </summary>
        public bool ShowRehearsalToolbar(bool isShow, bool isRehearsal)
        {
            if (isShow == true)
            {
                string id = null;
                if (isRehearsal == true)
                {
                    id = "IDC_RehearsalToolbar";
                }
                else
                {
                    id = "IDC_RecordSlideShowToolbar";
                }

                ShowHideRehearsalToolbar(id, isShow);

            }
            else
            {
                ShowHideRehearsalToolbar("IDC_RehearsalToolbar", isShow);
                ShowHideRehearsalToolbar("IDC_RecordSlideShowToolbar", isShow);
            }

            return false;
        }
        /// <summary>
        /// Converts the pixel position to device-independent units before moving the toolbar: left
        /// is converted with true and top with false, the same pairing DipToPixel uses in
        /// PostProcessInput. Returns false when the toolbar is not found.
        /// </summary>
        public bool MoveRehearsalToolbar(int left, int top, bool isRehearsal)
        {
            string foundToolbarId = null;
            if (isRehearsal == true)
            {
                foundToolbarId = "IDC_RehearsalToolbar";
            }
            else
            {
                foundToolbarId = "IDC_RecordSlideShowToolbar";
            }


            var foundFloatingToolBar = FrameWindow.Find(foundToolbarId, false) as FloatingToolBar;
            if (foundFloatingToolBar == null)
            {
                return false;
            }

            foundFloatingToolBar.Move(CoordinateUtil.PixelToDip(left, true), CoordinateUtil.PixelToDip(top, false));

            return true;
        }

        /// <summary>
        /// Refreshes each of the four modeless animation option dialogs that is currently open,
        /// passing -1 to Update. Dialogs that are closed come back as null and are skipped.
        /// </summary>
        public void UpdateAnimationDlg()
        {
            Dialog dlg = HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationAppearEtcDlg);
            if (dlg != null)
            {
                dlg.Update(-1);
            }

            Dialog dlg1 = HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationEmphasisEtcDlg);
            if (dlg1 != null)
            {
                dlg1.Update(-1);
            }

            Dialog dlg2 = HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationFinishEtcDlg);
            if (dlg2 != null)
            {
                dlg2.Update(-1);
            }

            Dialog dlg3 = HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationMovepathEtcDlg);
            if (dlg3 != null)
            {
                dlg3.Update(-1);
            }
        }

        public void NotifyAttachDocTemplate()
        {
            if (FrameProxy != null)
            {
                FrameProxy.InitDocTemplate();
            }
        }

        /// <summary>
        /// Rebuilds a WPF key event from a native virtual key so FrameWindow can match it against
        /// the shortcut table in the given mode. The loop leaves the last source it enumerated;
        /// with no source there is nothing to build the event on, so the method returns false. True
        /// means a shortcut matched.
        /// </summary>
        public bool ProcessShortCut(int mode, int nChar, int scanCode)
        {
            PresentationSource foundPresentationSource = null;
            foreach (var item in PresentationSource.CurrentSources)
            {
                foundPresentationSource = item as PresentationSource;
            }

            if (foundPresentationSource == null)
            {
                return false;
            }
            
            KeyEventArgs keyEventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, foundPresentationSource, 0, KeyInterop.KeyFromVirtualKey(nChar));
            // A key the IME consumed carries no useful key, so it is replaced by the key mapped
            // from the hardware scan code.
            if (keyEventArgs.GetRealKey() == Key.ImeProcessed)
            {
                Key virtualKey = KeyInterop.KeyFromVirtualKey((int)NativeMethods.MapVirtualKey((uint)scanCode, 1)); //1(MAPVK_VSC_TO_VK)
                keyEventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, foundPresentationSource, 0, virtualKey);
            }
            return FrameWindow.ProcessShortCut(keyEventArgs, (Talretec.Controls.ShortCutMode)mode, false) != null;
        }
        /// <summary>
        /// Gets a timer from AddTimer and returns false if none came back. Only key 5678 gets the
        /// rehearsal handler, which refreshes the rehearsal time display on each tick; StopTimer
        /// removes that same handler for that key.
        /// </summary>
        public bool StartTimer(int timerKey, int period)
        {
            HslTimer foundTimer = AddTimer(timerKey, period);
            if (foundTimer == null)
            {
                return false;
            }

            if (timerKey == 5678)
            {
                foundTimer.ExecuteTimer += new HslTimer.ExecuteTimerHandler(ExecuteRehearsalTimer);
            }

            return true;
        }
        /// <summary>
        /// Does nothing for an unknown key. The rehearsal handler is removed before stopping so a
        /// stopped timer keeps no reference to this frame's handler.
        /// </summary>
        public void StopTimer(int timerKey)
        {
            HslTimer foundTimer = TimerManager.GetTimer(timerKey);
            if (foundTimer != null)
            {
                if (timerKey == 5678)
                {
                    foundTimer.ExecuteTimer -= new HslTimer.ExecuteTimerHandler(ExecuteRehearsalTimer);
                }

                foundTimer.Stop();
            }
        }

        /// <summary>
        /// The show members from here on forward to ShowManager, which exists only after
        /// CreateNewFrame found an app proxy and is disposed on close. Without it they do nothing
        /// or return IntPtr.Zero or null.
        /// </summary>
        public void CreateShowPreview(bool bRTL, bool bFixed)
        {
            if (ShowManager != null)
            {
                ShowManager.CreateShowPreview(bRTL, bFixed);
            }
        }
        public void DestroyShowPreview()
        {
            if (ShowManager != null)
            {
                ShowManager.DestroyShowPreview();
            }
        }
        public void CreatePresentator(bool isRTLView)
        {
            if (ShowManager != null)
            {
                ShowManager.CreatePresentator(isRTLView);
            }
        }
        public void DestroyPresentator()
        {
            if (ShowManager != null)
            {
                ShowManager.DestroyPresentator();
            }
        }
        public IntPtr ShowPresenterFrame(int left, int top, int right, int bottom)
        {
            if (ShowManager == null)
            {
                return IntPtr.Zero;
            }

            return ShowManager.ShowPresenterFrame(left, top, right, bottom);
        }

        public Presenter.Presenter GetPresenter()
        {
            if (ShowManager == null)
            {
                return null;
            }

            return ShowManager.Presenter;
        }

        public WebShowType GetWebShowType()
        {
            if (ShowManager == null)
            {
                return null;
            }

            return ShowManager.WebShowType;
        }

        public HslRecordShowFrame GetRecordShow()
        {
            if (ShowManager == null)
            {
                return null;
            }

            return ShowManager.RecordShowFrame;
        }

        public void CreateWebShowFrame(int showMode, int left, int top, int right, int bottom)
        {
            if (ShowManager != null)
            {
                ShowManager.CreateWebShowType(showMode, left, top, right, bottom);
            }
        }
        public void DestroyWebShowFrame()
        {
            if (ShowManager != null)
            {
                ShowManager.DestroyWebShowType();
            }
        }
        public void SetWebShowFrameCaption(string caption)
        {
            if (ShowManager != null)
            {
                ShowManager.SetWebShowTypeCaption(caption);
            }
        }
        /// <summary>
        /// Unlike the members around it, this forwards to FrameProxy rather than ShowManager, and
        /// returns IntPtr.Zero without a proxy.
        /// </summary>
        public IntPtr ExecuteRunShow(int showMode, IntPtr hParent, int nTitleBarSize)
        {
            if (FrameProxy == null)
            {
                return IntPtr.Zero;
            }

            return FrameProxy.ExecuteRunShow(showMode, hParent, nTitleBarSize);
        }

        public void CreateRecordShowFrame(int showMode, int left, int top, int right, int bottom, bool isRTLView)
        {
            if (ShowManager != null)
            {
                ShowManager.CreateRecordShowFrame(showMode, left, top, right, bottom, isRTLView);
            }
        }
        public void DestroyRecordShowFrame()
        {
            if (ShowManager != null)
            {
                ShowManager.DestroyRecordShowFrame();
            }
        }

        public void UpdatePresenterLayout()
        {
            if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.UpdatePresenterLayout();
        }

        /// <summary>
        /// Posts the stop-rehearsal action at Background priority instead of running it inline, so
        /// it runs only after the caller has returned to the dispatcher.
        /// </summary>
        public void ExecuteShowFinishByDispatcher()
        {
            if (FrameWindow != null)
            {
                FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ExecuteAction((int)CR_ACTION.CRMAIN_STOPREHEARSAL);
                }), DispatcherPriority.Background);
            }
        }

        public bool IsShowContextMenu()
        {
            return HslApp.ContextMenuManager.IsOpenedContextMenu(false);
        }

        /// <summary>
        /// Checks the same four modeless dialogs as UpdateAnimationDlg and returns true at the
        /// first one that is open.
        /// </summary>
        public bool IsOpenAnimationDialog()
        {
            if (HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationAppearEtcDlg) != null)
            {
                return true;
            }

            if (HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationEmphasisEtcDlg) != null)
            {
                return true;
            }

            if (HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationFinishEtcDlg) != null)
            {
                return true;
            }

            if (HslApp.ControlEngine.DlgManager.GetModeless(ConstString.AnimationMovepathEtcDlg) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// After the toolbox tab update, refreshes the object property workspace with the current
        /// selection count. This happens only when that workspace item exists, has built its
        /// Workspace and is an ObjectPropertyWS.
        /// </summary>
        public void UpdateToolboxObjectTab(int type, int showTabs, bool isSelect)
        {
            if (FrameUI != null)
            {
                FrameUI.UpdateToolboxObjectTab(type, showTabs, isSelect);
            }

            WorkspaceItem foundItem = FrameWindow.WorkspaceManager.Find("IDC_ObjectProperty", false) as WorkspaceItem;
            if (foundItem != null && foundItem.Workspace != null)
            {
                ObjectPropertyWS objectPropWS = foundItem as ObjectPropertyWS;
                if (objectPropWS != null)
                {
                    objectPropWS.UpdateItem(GetSelectShapeCount(), false);
                }
            }
        }

        public string GetCaptionText()
        {
            if (FrameWindow != null)
            {
                return FrameWindow.Title;
            }

            return string.Empty;
        }
        public void SetCaption(string caption)
        {
            if (FrameWindow != null)
            {
                FrameWindow.Title = caption;
            }
        }

        public void SetAppCaption(string caption)
        {
            if (FrameWindow != null)
            {
                FrameWindow.AppTitle = caption;
            }
        }

        public void SetFocusNextView()
        {
            if (LayoutManager != null)
            {
                LayoutManager.SetFocusNextView();
            }
        }
        public void SetFocusPrevView()
        {
            if (LayoutManager != null)
            {
                LayoutManager.SetFocusPrevView();
            }
        }

        /// <summary>
        /// Public entry used through the frame-site interface; it runs the same close as the
        /// popup's own handlers.
        /// </summary>
        public void CloseLastWorkingPopup()
        {
            ClosePopupLastWorkingInfo();
        }

        public string GetFrameId()
        {
            if (FrameWindow == null)
            {
                return string.Empty;
            }

            return FrameWindow.Id;
        }

        public void ProgressStatus(int value, string text)
        {
            ProgressBarHwndHostWidget.ProgressStatus(FrameWindow, value, text);
        }

        /// <summary>
        /// Reads the field rather than the TranslateWorker property, so a frame that never used
        /// translation reports false without creating a worker.
        /// </summary>
        public bool IsBusyTranslateWorker()
        {
            if (translateWorker == null)
            {
                return false;
            }

            return translateWorker.IsBusy;
        }

        public void ResetPropertyCache()
        {
            PropertyCache.ResetPropertyCache();
        }

        public void ResetBackgroundPropertyCache()
        {
            PropertyCache.ResetBackgroundPropertyCache();
        }

        /// <summary>
        /// Posts the update at Send priority and checks FrameProxy again inside the callback,
        /// because the frame can close between posting and running. A missing translate manager
        /// also ends the callback quietly.
        /// </summary>
        public void UpdateTranslateData(int shapeID)
        {
            if (FrameWindow == null)
            {
                return;
            }

            FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (FrameProxy == null)
                {
                    return;
                }

                HslTranslateManager translateManager = FrameProxy.GetTranslateManager();
                if (translateManager == null)
                {
                    return;
                }

                translateManager.UpdateData(shapeID);

            }), DispatcherPriority.Send);
        }

        public bool IsValidActivePrinter()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsValidActivePrinter();
        }
        /// <summary>
        /// These show-state getters cast the proxy's integer result to the matching enum, and
        /// return that enum's empty member when there is no proxy.
        /// </summary>
        public HslShowStateEditorMode GetShowStateEditorMode()
        {
            if (FrameProxy == null)
            {
                return HslShowStateEditorMode.eShowStateEditorModeNull;
            }

            return (HslShowStateEditorMode)FrameProxy.GetShowStateEditorMode();
        }
        public HslShowCursorType GetShowCursorType()
        {
            if (FrameProxy == null)
            {
                return HslShowCursorType.None;
            }

            return (HslShowCursorType)FrameProxy.GetShowCursorType();
        }
        public HslSlideShowPenType GetShowPenType()
        {
            if (FrameProxy == null)
            {
                return HslSlideShowPenType.eShowPenNone;
            }

            return (HslSlideShowPenType)FrameProxy.GetShowPenType();
        }
        /// <summary>
        /// Converts the proxy's parameter set into a ColorInfo and disposes the set straight away.
        /// Only the returned ColorInfo is left for the caller; null means no proxy or no colour.
        /// </summary>
        public ColorInfo GetShowPenColor()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            TalretecParameterSet gdiColorSet = FrameProxy.GetShowPenColor();
            if (gdiColorSet == null)
            {
                return null;
            }

            ColorInfo colorInfo = gdiColorSet.ToColorInfo();
            gdiColorSet.Dispose();
            gdiColorSet = null;

            return colorInfo;
        }
        public HslSlideShowStampType GetShowStampType()
        {
            if (FrameProxy == null)
            {
                return HslSlideShowStampType.eShowStampNone;
            }

            return (HslSlideShowStampType)FrameProxy.GetShowStampType();
        }

        /// <summary>
        /// Goes through GetWebShowType, so a missing ShowManager and a missing web show both give
        /// IntPtr.Zero.
        /// </summary>
        public IntPtr GetWebShowHandle()
        {
            WebShowType foundWebShowType = GetWebShowType();
            if (foundWebShowType == null)
            {
                return IntPtr.Zero;
            }

            return foundWebShowType.GetWebShowTypeWindowHandle();
        }
        #endregion

        #region Event Handler 관련 코드

        /// <summary>
        /// Finishes setup once the window exists, in an order later steps depend on. The window
        /// handle goes to the proxy, then FrameUI and the workspace site are created and attached
        /// to the proxy's workspace manager before IsLoaded is set. After that the status bar menu
        /// and progress bar are set up. Without a launcher the document layout is initialised here,
        /// otherwise Launcher_Closed does it. The startup mutex, saved workspaces and plugins come
        /// last.
        /// </summary>
        private void frameWindow_Loaded(object sender, EventArgs e)
        {
            FrameWindow frameWindow = sender as FrameWindow;
            if (frameWindow == null)
            {
                return;
            }

            // 윈도우 로드 후 실행된 실행런처가 문장 열기를 했을 때 SetMenubarActivateClickState()에서 크래시가 발생한다.
            // 실행런처가 Close 될 때가 윈도우로드 최초 실행 시점보다 빨라 FrameWindow가 Null이 발생했다.
            // 실행런처가 Close 될 때 HslFrame.InitFrameLayout에 도달하고 FrameWindow와 문장이 정상적으로 열려있을 때 WindowLoaded 이벤트가 발생한다.
            if (FrameWindow.Launcher != null)
            {
                FrameWindow.Launcher.Closed += new EventHandler(Launcher_Closed);
            }

            if (FrameProxy != null)
            {
                FrameProxy.SetWindowHandle(frameWindow.GetWindowHandle(true));
            }

            // SetActiveLayout and UpdateToolboxObjectTab skip toolbox updates while FrameUI is
            // null, so those updates only take effect from here on.
            FrameUI = new HslFrameUI(frameWindow);

            HslWorkspaceManager workspaceManager = FrameProxy.GetWorkspaceManager();
            WorkspaceSite = new HslWorkspace(this);
            // The workspace site must be attached before IsLoaded is set, because InitLayout
            // passes WorkspaceSite.Manager to the layout manager once IsLoaded is true.
            workspaceManager.SetSite(WorkspaceSite);

            IsLoaded = true;
            // Uses LazyLoad here, while SetActiveLayout uses Load when returning from Preview and
            // finding this field empty.
            StatusBarContextMenu = HslApp.ControlEngine.ContextMenuManager.LazyLoad("IDC_StatusBar", false);

            if (FrameWindow.StatusBarPanel != null)
            {
                FrameWindow.StatusBarPanel.SetContextMenu(StatusBarContextMenu);
            }

            ProgressBarHwndHostWidget.CreateStatusProgressBar(FrameWindow);

            if (IsShowLauncher == false) // 실행런처를 보여주지 않으면서 새문서 문서를 초기화한다.
            {
                FrameProxy.SetLoaded(true);
                InitFrameLayout(false);
            }

            // Whichever frame loads while the shared mutex is set releases and disposes it and
            // clears the static field, so frames loaded later skip this block.
            if (HslAppMain.FrameMutex != null)
            {
                HslAppMain.FrameMutex.ReleaseMutex();
                HslAppMain.FrameMutex.Dispose();
                HslAppMain.FrameMutex = null;
            }

            if (FrameWindow != null && FrameWindow.WorkspaceManager != null)
            {
                FrameWindow.WorkspaceManager.LoadSerializedWorkspace();
            }

            frameWindow.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot");

            // Runs last so that the window, proxy and automation site checked by
            // RegisterPluginModule are all in place.
            RegisterPluginModule();
        }

        /// <summary>
        /// Any mouse movement restarts the auto-save idle wait. AutoSave exists only after
        /// InitFrameLayout allowed it, so before that this does nothing.
        /// </summary>
        private void FrameWindow_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (AutoSave != null)
            {
                AutoSave.ResetIdle();
            }
        }

        private void FrameWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // 사용자 입력이 있을 때 오토세이브 리셋한다.
            if (AutoSave != null)
            {
                AutoSave.ResetIdle();
            }

            // A key press also ends a running preview show before the key reaches its normal
            // handling.
            StopPreviewShow();
        }

        private void FrameWindow_PostProcessInput(object sender, InputEventArgs e)
        {
            // WaveManagerEngine::processMessage에서는 비활성화인 FrameWindow를 MSG를 처리하여 마우스가 이동할 때는 MouseMove, 마우스 우클릭은 MouseWheel, 우클릭 UP은 VK_ESCAPE 메시지가 입력됎지만
            // WaveManagerEngine은 사용되지 않으며 리턴받으려는 IsKeyboardMessageWM_KEYDOWN, WM_MOUSEMOVE, WM_MOUSEWHEEL, WM_RBUTTONDOWN, WM_RBUTTONUP 메시지가 Dispatcher에서 입력되지 않아
            // UI를 갱신하지 않는 코드를 대체하도록 PostProcessInput로 유사하게 추가한다.

            if (FrameWindow.IsActive == true)
            {
                // Only an inactive window that is still the application's current frame forwards
                // input here.
                return;
            }

            if (HslApp.Instance.Current != this)
            {
                return;
            }

            // A zero handle means no show view is active, so nothing is forwarded and the event is
            // left alone.
            IntPtr handle = FrameProxy.GetActiveShowView();
            if (handle != IntPtr.Zero)
            {
                int message = 0;
                if (e.RoutedEvent == Mouse.MouseDownEvent)
                {
                    if (((MouseButtonEventArgs)e).ChangedButton == MouseButton.Right)
                    {
                        message = 0x0204; // WM_RBUTTONDOWN
                    }
                }
                else if (e.RoutedEvent == Mouse.MouseUpEvent)
                {
                    if (((MouseButtonEventArgs)e).ChangedButton == MouseButton.Right)
                    {
                        message = 0x0205; // WM_RBUTTONUP
                    }
                }

                if (message != 0)
                {
                    // The position is taken relative to the window and converted to device pixels,
                    // because the native message carries pixel coordinates.
                    Point position = Mouse.GetPosition(null);
                    position.X = CoordinateUtil.DipToPixel(position.X, true);
                    position.Y = CoordinateUtil.DipToPixel(position.Y, false);

                    // The low word holds X and the high word holds Y: X=300 and Y=200 give
                    // (200<<16)|300 = 0x00C8012C. Marking the event handled stops WPF from
                    // processing the same right click as well.
                    NativeMethods.SendMessage(handle, message, IntPtr.Zero, new IntPtr(((int)position.Y << 16) | ((int)position.X & 0xffff)));
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Reports whether the native window receiving the input is the comment window, by reading
        /// its class name into a 1024-character buffer and comparing it. Any other class gives
        /// false.
        /// </summary>
        private void FrameWindow_PostProcessInputWnd(object sender, PostProcessInpuArgs e)
        {
            var sBuild = new StringBuilder(1024);
            NativeMethods.GetClassName(e.HWnd, sBuild, 1024);
            if (sBuild.ToString() == "CHslCommentWnd")
            {
                e.Result = true;
            }
            else
            {
                e.Result = false;
            }
        }
        
        /// <summary>
        /// Routes a key press to the shortcut table in a mode chosen by where the key came from. A
        /// view control asks the proxy for its mode, any other source uses mode 18, and -1 from the
        /// proxy falls back to Default mode. Field, NoneEdit and InTable modes let plain characters
        /// through (isDisableChar false); every other mode blocks them.
        /// </summary>
        private void frameWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (FrameProxy == null)
            {
                return;
            }

            int shortCutMode = -1;
            if (IsFocusView(e.OriginalSource))
            {
                shortCutMode = FrameProxy.GetShortCutMode();
            }
            else
            {
                //다른 View가 Focus인 경우는 ModeActiveEditor(Slide 화면)에서 실행된다.
                shortCutMode = 18;
            }

            // A mode of -1 skips all IME handling below and matches the key once in Default mode
            // with characters blocked.
            if (shortCutMode == -1)
            {
                e.Handled = FrameWindow.ProcessShortCut(e, Talretec.Controls.ShortCutMode.Default, true) != null;
                return;
            }

            bool isDisableChar = true;
            Talretec.Controls.ShortCutMode mode = (Talretec.Controls.ShortCutMode)shortCutMode;
            switch (mode)
            {
                case Talretec.Controls.ShortCutMode.Field:
                case Talretec.Controls.ShortCutMode.NoneEdit:
                case Talretec.Controls.ShortCutMode.InTable:
                    isDisableChar = false;
                    break;
                default:
                    break;
            }

            // When the IME swallowed the key, the real key is read back from the IME context of
            // this window and matched separately.
            if (e.Key == Key.ImeProcessed)
            {
                // Each KeyStates value keeps Down in its lowest bit, so the sum counts pressed
                // modifier keys. LeftCtrl and RightAlt held gives 2; no modifiers gives 0.
                int isPressedControlAlt = ((byte)Keyboard.GetKeyStates(Key.LeftCtrl) & 1) +
                                           ((byte)Keyboard.GetKeyStates(Key.RightCtrl) & 1) +
                                           ((byte)Keyboard.GetKeyStates(Key.LeftAlt) & 1) +
                                           ((byte)Keyboard.GetKeyStates(Key.RightAlt) & 1) +
                                           ((byte)Keyboard.GetKeyStates(Key.LeftShift) & 1) +
                                           ((byte)Keyboard.GetKeyStates(Key.RightShift) & 1);
                // With no modifiers, navigation and editing keys return unhandled so the IME
                // composition keeps them. Any other key is matched as a shortcut using the IME's
                // virtual key.
                if (isPressedControlAlt == 0)
                {
                    Key imeKeyHandler = KeyInterop.KeyFromVirtualKey((int)NativeMethods.ImmGetVirtualKey(FrameWindow.GetWindowHandle(true)));
                    if (imeKeyHandler == Key.Return || imeKeyHandler == Key.Return || imeKeyHandler == Key.Escape || imeKeyHandler == Key.Back
                        || imeKeyHandler == Key.Insert || imeKeyHandler == Key.Delete || imeKeyHandler == Key.Home || imeKeyHandler == Key.End
                         || imeKeyHandler == Key.PageUp || imeKeyHandler == Key.PageDown || imeKeyHandler == Key.Left || imeKeyHandler == Key.Right
                          || imeKeyHandler == Key.Down || imeKeyHandler == Key.Up)
                    {
                        return;
                    }

                    // As in ProcessShortCut, the last presentation source enumerated is used, and
                    // with none there is nothing to match against.
                    PresentationSource foundPresentationSource = null;
                    foreach (var item in PresentationSource.CurrentSources)
                    {
                        foundPresentationSource = item as PresentationSource;
                    }

                    if (foundPresentationSource == null)
                    {
                        return;
                    }

                    KeyEventArgs keyEventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, foundPresentationSource, 0, imeKeyHandler);
                    e.Handled = FrameWindow.ProcessShortCut(keyEventArgs, mode, true) != null;
                    if (!e.Handled && shortCutMode == 13)
                    {
                        //단축키 보조영역에서 체크하지 않도록 수정함(고급도구상자는 칩을 가지고있어서 단추영역에서 체크할수 없음)                    
                        e.Handled = FrameWindow.ProcessShortCut(e, Talretec.Controls.ShortCutMode.Edit, true) != null;
                    }
                    return;
                }
                else
                {
                    //Ctrl+alt조합으로 가상키를 수집하는경우 scanCode로 변환되지 않음으로 ImeProcessed를 Convert함. shortCutMode == 13: 고급도구상자에서만 발생
                    if (mode == Talretec.Controls.ShortCutMode.Custom)
                    {
                        Key imeKeyHandler = KeyInterop.KeyFromVirtualKey((int)NativeMethods.ImmGetVirtualKey(FrameWindow.GetWindowHandle(true)));
                        PresentationSource foundPresentationSource = null;
                        foreach (var item in PresentationSource.CurrentSources)
                        {
                            foundPresentationSource = item as PresentationSource;
                        }

                        if (foundPresentationSource == null)
                        {
                            return;
                        }

                        KeyEventArgs keyEventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, foundPresentationSource, 0, imeKeyHandler);
                        e.Handled = FrameWindow.ProcessShortCut(keyEventArgs, mode, true) != null;
                    }

                }
            }

            // The original event is matched in the chosen mode, and Custom mode falls back to Edit
            // mode when nothing matched.
            e.Handled = FrameWindow.ProcessShortCut(e, mode, isDisableChar) != null;
            if (!e.Handled && mode == Talretec.Controls.ShortCutMode.Custom) //단축키 보조영역에서 체크하지 않도록 수정함(고급도구상자는 칩을 가지고있어서 단추영역에서 체크할수 없음)
            {
                e.Handled = FrameWindow.ProcessShortCut(e, Talretec.Controls.ShortCutMode.Edit, isDisableChar) != null;
            }
        }
        
        /// <summary>
        /// Final teardown after the window has closed. Events are unhooked before any helper is
        /// released and while FrameWindow is still set, because UnregisterEvent reads it. The app
        /// proxy destroys the frame before FrameProxy is disposed, and the VFS file recorded during
        /// Closing is released. The frame is removed from the application before FrameWindow is
        /// cleared. Every release sets its field to null, so a later Dispose skips what is already
        /// gone.
        /// </summary>
        private void frameWindow_Closed(object sender, EventArgs e)
        {
            if(frameAutomationSite != null)
            {
                frameAutomationSite.Dispose();
                frameAutomationSite = null;
            }

            UnregisterEvent();

            if (AutoSave != null)
            {
                AutoSave.Dispose();
                AutoSave = null;
            }

            if (FrameUI != null)
            {
                FrameUI.Dispose();
                FrameUI = null;
            }

            if (HslApp.Instance.GetFrameCount() == 1) //마지막 FrameWindow 창일 경우에만...
            {
                StatusBarState.SaveStatusBarState();
            }
            // The state object is dropped for every frame, whether or not it was saved above.
            StatusBarState = null;

            // The popup is closed first so that its page and cursor handlers are unhooked before
            // it is disposed.
            if (LastWorkingInfoPopup != null)
            {
                ClosePopupLastWorkingInfo();
                LastWorkingInfoPopup.Dispose();
                LastWorkingInfoPopup = null;
            }

            if (StatusBarContextMenu != null)
            {
                StatusBarContextMenu.Dispose();
                StatusBarContextMenu = null;
            }

            if (PreviewStatusBarContextMenu != null)
            {
                PreviewStatusBarContextMenu.Dispose();
                PreviewStatusBarContextMenu = null;
            }

            if (TimerManager != null)
            {
                TimerManager.Dispose();
                TimerManager = null;
            }

            if (ShowManager != null)
            {
                ShowManager.Dispose();
                ShowManager = null;
            }

            if (LayoutManager != null)
            {
                LayoutManager.CloseLayout();
                LayoutManager = null;
            }

            if (translateWorker != null)
            {
                translateWorker.Dispose();
                translateWorker = null;
            }

            if (PropertyCache != null)
            {
                PropertyCache.Dispose();
                PropertyCache = null;
            }

            HslAppProxy appProxy = HslApp.Instance.AppProxy;
            if (appProxy != null)
            {
                // The app proxy gets the frame proxy while it is still alive; the frame proxy is
                // disposed only afterwards.
                appProxy.DestroyFrame(FrameProxy);
            }

            HslApp.ControlEngine.VfsManager.CloseFile(FilePath);

            if (FrameProxy != null)
            {
                FrameProxy.Dispose();
                FrameProxy = null;
            }

            if (WorkspaceSite != null)
            {
                WorkspaceSite.Dispose();
                WorkspaceSite = null;
            }

            // Removed from the application only after every helper is released, so the application
            // never holds a half-closed frame.
            HslApp.Instance.RemoveFrame(this);

            FrameWindow = null;
        }
        /// <summary>
        /// Makes this frame the active one in the app proxy. If the window is an OLE in-place
        /// server, the method returns at once and nothing below runs. It also reopens a popup that
        /// deactivation hid, and refreshes the status bar widgets.
        /// </summary>
        private void frameWindow_Activated(object sender, EventArgs e)
        {
            if (FrameWindow.IsOleInPlaceServer == true)
            {
                return;
            }

            HslAppProxy appProxy = HslApp.Instance.AppProxy;
            if (appProxy != null)
            {
                appProxy.SetActiveFrame(FrameProxy, true);
            }

            // 찾기, 맞춤법 검사에서 문장 갱신 시 텍스트 편집이 불가능하여 함수 실행을 하지 않는다.
            if (IsFindAction == false && IsSpellingAction == false)
            {
                HslMarker marker = GetMarker();
                if (marker != null && marker.IsTextEditing() == true)
                {
                    // The refocus is posted at Send priority, and the callback checks that this
                    // window is still the current frame and still has a proxy when it runs.
                    FrameWindow.Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            // 활성화 창이 여러개가 될 경우, 리스트뷰 외 다른 창에서 Show 동작 시 파라미터가 잘못되어 포커스를 잡지 못하는 현상 방어
                            if (HslApp.ControlEngine.FrameSite.CurrentFrame == FrameWindow &&
                              FrameProxy != null)
                            {
                                FrameProxy.SetFocusMainView();
                            }
                        }),
                        DispatcherPriority.Send);
                }
            }

            // Restores the popup hidden by Deactivated, but only if it has not been closed for
            // good since.
            if (LastWorkingInfoPopup != null &&
                IsLastWorkingInfoPopupOpen == true)
            {
                LastWorkingInfoPopup.IsOpen = true;
            }

            if (IsSpellingAction == false)
            {
                ResetSpellingDlg();
            }

            Talretec.Controls.Framework framework = HslApp.Framework;
            framework.Update((int)MainFrameworkUpdateFlagValues.MFUF_STATUSBAR_WIDGET);
        }

        /// <summary>
        /// Only hides the popup. IsLastWorkingInfoPopupOpen stays set, so Activated can show it
        /// again.
        /// </summary>
        private void FrameWindow_Deactivated(object sender, EventArgs e)
        {
            if (LastWorkingInfoPopup != null)
            {
                LastWorkingInfoPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Accepts only file-drop data that arrives as a non-empty string array; anything else
        /// returns after the window has been activated. The files are then handed to
        /// HslDropFile.DropFiles with this frame.
        /// </summary>
        private void frameWindow_Drop(object sender, System.Windows.DragEventArgs e)
        {
            if (FrameWindow != null)
            {
                FrameWindow.Activate();
            }

            object foundObject = null;
            string[] dropFilePaths = null;

            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
            {
                foundObject = e.Data.GetData(System.Windows.DataFormats.FileDrop, true);
            }

            dropFilePaths = foundObject as string[];

            if (dropFilePaths == null || dropFilePaths.Length == 0)
            {
                return;
            }

            // The launcher belongs to the application's current frame, which may be a different
            // window from this one.
            if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
            {
                HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
            }

            HslDropFile.DropFiles(this, dropFilePaths);
        }

        /// <summary>
        /// Handles a close started by the user or the system. A close started by Destroy passes
        /// straight through once. Otherwise isClosing is set so CloseFrame cannot re-enter, and
        /// before the frame engine is initialised the close goes ahead without asking the document.
        /// When the app proxy refuses to close the document, the close is cancelled and isClosing
        /// is cleared so a later close can run.
        /// </summary>
        private void frameWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsClosingEvent == true)
            {
                IsClosingEvent = false;
                return;
            }

            isClosing = true;

            //Init 전에 CloseEvent에 진입하면...
            //Init에서 입력된 메시지가 WndProc에서 처리되지 못하고 Destroy된다.
            //thumbnailData도 초기화되어 있지않은 상태이다.
            if (HslApp.Instance.FrameEngine.IsInitialized == false)
            {
                return;
            }

            PauseIdle = true; // MFC의 OnCloseDocument가 호출된 상태이면, Idle 처리도 막아주어야 한다.
            FilePath = GetDocumentPath(); // 파일 경로를 CloseDocument 직전에 받아두어야, 새 문서에서 다른 FrameWindow으로 Close해도 claer 파일들을 제거할수 있다.
            if (HslApp.Instance.AppProxy.CloseDocument(FrameProxy, 0, 0) == false)
            {
                e.Cancel = true;
                isClosing = false;
            }
            PauseIdle = false;
        }

        /// <summary>
        /// Closes only the document, not the window. The popup is closed, then the app proxy closes
        /// the document with idle work paused. On success the user catalog workspace is cleared and
        /// the closed document's VFS file is released, using the path read before the close.
        /// </summary>
        private void frameWindow_DocumentClosing(object sender, RoutedEventArgs e)
        {
            ClosePopupLastWorkingInfo();
            isForceCloseLastWorkingPopup = false;
            PauseIdle = true; // MFC의 OnCloseDocument가 호출된 상태이면, Idle 처리도 막아주어야 한다.
            string closingFilePath = GetDocumentPath(); // 파일 경로를 CloseDocument 직전에 받아두어야, 새 문서에서 다른 FrameWindow으로 Close해도 claer 파일들을 제거할수 있다.

            if (HslApp.Instance.AppProxy.CloseDocument(FrameProxy, 2, 0))
            {
                UserCatalogWS_Init();
                HslApp.ControlEngine.VfsManager.CloseFile(closingFilePath);
            }
            PauseIdle = false;
        }

        /// <summary>
        /// Looks only at the first closing tab id. The Preview tab maps to the preview-close
        /// command and the three master tabs to the close-master command; any other tab runs
        /// nothing.
        /// </summary>
        private void frameWindow_MenuTabClosed(object sender, MenuTabClosingEventArgs args)
        {
            if (!IsLoaded)
                return;

            string strCmdID = null;

            switch (args.ClosingMenuTabIds[0])
            {
                case ConstString.IDC_Preview:
                    strCmdID = ConstString.PreviewClose;
                    break;
                case ConstString.IDC_SlideMaster:
                    strCmdID = ConstString.CloseMaster;
                    break;
                case ConstString.IDC_NoteMaster:
                    strCmdID = ConstString.CloseMaster;
                    break;
                case ConstString.IDC_HandoutMaster:
                    strCmdID = ConstString.CloseMaster;
                    break;
            }

            if (!string.IsNullOrEmpty(strCmdID))
            {
                Command cmd = HslApp.CommandManager.GetCommand(strCmdID);
                HslApp.ActorManager.Run(cmd, null);
            }
        }

        /// <summary>
        /// Clears the user catalog for the linear workspace found in the application's current
        /// frame, identified by that object's hash code. If the catalog workspace is visible, its
        /// actor is run again so the cleared list is redrawn. A missing linear or UI helper leaves
        /// everything unchanged.
        /// </summary>
        private void UserCatalogWS_Init()
        {
            Linear foundWorkspaceLinear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
            if(foundWorkspaceLinear != null)
            {
                if(GetUIHelper() == null)
                {
                    return;
                }

                GetUIHelper().UserCatalogClear(foundWorkspaceLinear.GetHashCode());
                //WS visible상태에서 닫히면 자동으로 리프레쉬 코드 수행
                if (WorkspaceSite.IsVisible((int)CR_WORKSPACE.CR_UCATALOG_WORKSPACE))
                {
                    HslApp.ActorManager.Run("UserCatalogWorkspace", null);
                }
            }
        }

        /// <summary>
        /// Every resize stops a preview show, tells the proxy the new size and moves the popup with
        /// its slide. The incremental layout step runs only between ResizingStartedWindow and
        /// ResizingCompletedWindow.
        /// </summary>
        private void FrameWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            StopPreviewShow();

            if (FrameProxy != null)
            {
                FrameProxy.UpdateChangedSize();
            }

            UpdateLastWorkingInfoPopupPosition();
            if (isResizingStarted == true &&
                LayoutManager != null)
            {
                LayoutManager.ResizingDelta();
            }
        }

        void frameWindow_MenuTabChanged(object sender, EventArgs e)
        {
            FrameProxy.OnMenuTabChanged();
        }

        /// <summary>
        /// A null event argument while the comment view holds focus is ignored, so focus is not
        /// pulled away from the comment. Otherwise focus moves to the active view and the popup
        /// closes.
        /// </summary>
        void FrameWindow_FocusedOnEditingView(object sender, RoutedEventArgs e)
        {
            if (e == null &&
              FrameProxy != null &&
              FrameProxy.IsFocusCommentView() == true)
            {
                return;
            }

            SetFocusActiveView(); //Slide리스트에 Focus이동
            ClosePopupLastWorkingInfo();
        }

        /// <summary>
        /// Acts only when the click stopped a running preview show and the animation workspace is
        /// visible. A press inside the timeline's play button is recorded on the timeline and left
        /// unhandled. A press elsewhere inside the timeline is marked handled. Bounds are
        /// half-open: a button 40 units wide accepts X from 0 up to but not including 40.
        /// </summary>
        private void FrameWindow_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            if (StopPreviewShow() == true)
            {
                WorkspaceItem animationWorkspace = FrameWindow.WorkspaceManager.Find("IDC_Animation", false) as WorkspaceItem;
                if(animationWorkspace != null && animationWorkspace.Workspace != null && animationWorkspace.VisibilityStatus == AttrType.Visibility.Visible)
                {
                    //애니메이션 탭이 보이면...
                    HslAnimationTimelineList foundTimeline_ME = animationWorkspace.Find("TimeLine_ME", true) as HslAnimationTimelineList;
                    Talretec.Controls.Widgets.Button playButton = foundTimeline_ME.GetPlayButton();
                    if (playButton != null) // 재생 단추를 클릭하면 ...
                    {
                        Talretec.Controls.Widgets.Button btn = playButton;
                        Point mousePressedPosition = e.GetPosition((System.Windows.UIElement)btn.GetNativeImpl());
                        if (mousePressedPosition.X >= 0 && mousePressedPosition.X < btn.ActualWidth &&
                            mousePressedPosition.Y >= 0 && mousePressedPosition.Y < btn.ActualHeight)
                        {
                            foundTimeline_ME.IsPlayButtonPressed = true; //재생 단추 클릭했다고 설정함.
                            return;
                        }
                    }

                    //재생 단추 BCS 영역을 클릭하면 LND 단추가 후속 단계를 무시하므로 Handle에 설정
                    Point mousePoint = e.GetPosition((System.Windows.UIElement)foundTimeline_ME.GetNativeImpl());
                    if (mousePoint.X >= 0 && mousePoint.X < foundTimeline_ME.ActualWidth &&
                        mousePoint.Y >= 0 && mousePoint.Y < foundTimeline_ME.ActualHeight)
                    {
                        e.Handled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Moving the window updates the proxy's stored position and keeps the popup anchored to
        /// its slide.
        /// </summary>
        private void FrameWindow_LocationChanged(object sender, EventArgs e)
        {
            if (FrameProxy != null)
            {
                FrameProxy.UpdateChangedPosition();
            }

            UpdateLastWorkingInfoPopupPosition();
        }

        /// <summary>
        /// Runs the document find action with the typed text through a temporary parameter set,
        /// which is disposed once the action returns.
        /// </summary>
        private void FrameWindow_SearchTextChanged(object sender, ItemEventArgs<string> e)
        {
            TalretecParameterSet setSearchText = new TalretecParameterSet((int)ActionParamIDSearchMenuBar.PIDSearchMenuBar_Normal_Find); //547
            setSearchText.SetString(HshowParamSet.PID_FindSearchText, e.EventData);
            setSearchText.SetUInt(HshowParamSet.PID_CommonFlag, (uint)HslDefine.eRAFindExcuteShowFlag, 0); //6, 즉시 검색 단추 클릭으로 바로 검색을 실행하도록 설정함, 0값은 찾기에 별 차이 없음
            ExecuteSetAction((int)CR_ACTION.eWSearchEditActionFindDoc, setSearchText); //32931

            setSearchText.Dispose();
            setSearchText = null;

            // 빠름찾기로 검색 결과가 나오면 강제로 포커스 이동시킴.
            if (FrameWindow.MenuBar != null)
            {
                FrameWindow.MenuBar.MoveFocusQuickSearchEdit();
            }
        }

        /// <summary>
        /// When in-place activation starts, the layout is detached without clearing and its root is
        /// handed to the in-place host. When it ends, the host is cleared and the root layout
        /// becomes the window view again. The flag stored at the end keeps AttachLayout from
        /// replacing the view while in-place activation is on.
        /// </summary>
        private void FrameWindow_ActiveOleInPlaceChanged(object sender, ItemEventArgs<bool> e)
        {
            if (e.EventData == true)
            {
                DetachLayout(false);
                FrameWindow.SetOleInPlaceUIElement(e.EventData, LayoutManager.RootLayout);
            }
            else
            {
                FrameWindow.SetOleInPlaceUIElement(e.EventData, null);
                FrameWindow.View = LayoutManager.RootLayout;
            }
            isOleInPlaceActive = e.EventData;
        }

        /// <summary>
        /// Subscribed on the application-wide context menu manager, so each frame's handler runs
        /// when any context menu closes.
        /// </summary>
        private void ContextMenuManager_Closed(object sender, RoutedEventArgs e)
        {
            if (FrameProxy != null)
            {
                FrameProxy.OnClosedContextMenu();
            }
        }

        /// <summary>
        /// Runs the document setup that Loaded skipped while the launcher was shown. It marks the
        /// proxy loaded and creates a new document if the launcher opened none. InitFrameLayout is
        /// deferred to Background priority so it runs after the work already queued on the
        /// dispatcher.
        /// </summary>
        private void Launcher_Closed(object sender, EventArgs e)
        {
            FrameProxy.SetLoaded(true);
            IsShowLauncher = false;
            if (IsAttachDocument() == false)
            {
                HslFileManager.Instance.NewDocument(true);
            }

            FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
            {
                InitFrameLayout(false);
            }), DispatcherPriority.Background);
        }
        #endregion

        #region HslFrame 함수

        /// <summary>
        /// Skipped while PauseIdle is set during a document close, so layout idle work does not run
        /// against a closing document.
        /// </summary>
        public void OnIdle()
        {
            if (PauseIdle == true)
            {
                return;
            }

            if (LayoutManager != null)
            {
                LayoutManager.OnIdle();
            }
        }

        public void Init()
        {
            if (LayoutManager != null)
            {
                LayoutManager.Init(FrameProxy);
            }
        }

        /// <summary>
        /// Builds the frame in a fixed order, with splash progress at 75, 80 and 85. The automation
        /// site comes first, then, only when an app proxy exists, the frame proxy and the layout,
        /// timer, show and property-cache helpers. The window is created after that with the Closed
        /// handler attached, its handle is passed to the proxy, and events are hooked last. Without
        /// an app proxy the window is still created but the proxy and helpers stay null.
        /// </summary>
        public void CreateNewFrame()
        {
            HslAppProxy appProxy = HslApp.Instance.AppProxy;
            HslAppMain.UpdateSplashProgress(75);

            frameAutomationSite = new FrameAutomationSite();
            if (appProxy != null)
            {
                FrameProxy = appProxy.CreateNewFrame();
                FrameProxy.SetFrameSite(this, frameAutomationSite);

                LayoutManager = new HslLayoutManager(FrameProxy);
                TimerManager = new HslTimerManager();

                ShowManager = new HslFrameShowManager(this);
                PropertyCache = new HslPropertyCache();
            }

            HslAppMain.UpdateSplashProgress(80);
            FrameWindow = HslApp.FrameManager.CreateFrame(
                new FrameEventHandler(frameWindow_Closed),
                false,
                true,
                true,
                true,
                null);

            HslAppMain.UpdateSplashProgress(85);
            FrameWindow.AppTitle = HslApp.ControlEngine.StringManager.GetString("IDS_TASKTITLE", false);

            // The automation site is created before the window, so it gets the window only now
            // that the window exists.
            frameAutomationSite.FrameWindow = FrameWindow;
            if (FrameProxy != null)
            {
                FrameProxy.SetWindowHandle(FrameWindow.GetWindowHandle(true));
            }
            // ole 클라이언트 아이콘 설정을 위해 추가.(63396,54115)
            FrameWindow.OleClientAppIconPath = "hshow.ico";

            RegisterEvent();
        }
        /// <summary>
        /// Records the path before building, so the Closed handler has a path to release even if
        /// Closing never records one.
        /// </summary>
        public void CreateFrame(string filePath)
        {
            FilePath = filePath;

            CreateNewFrame();
        }

        /// <summary>
        /// With a launcher pending, the launcher is shown once and the splash is finished. When the
        /// window has no launcher, a document is set up directly instead. A visible minimised
        /// window is restored before Show, and the status progress bar is enabled afterwards at
        /// Normal priority.
        /// </summary>
        public void ShowFrame(bool isShow)
        {
            if (FrameWindow == null)
            {
                return;
            }

            if (isShow == true)
            {
                if (IsShowLauncher == true)
                {
                    if (FrameWindow.Launcher != null)
                    {
                        if (FrameWindow.Launcher.IsShow() == false)
                        {
                            HslAppMain.UpdateSplashProgress(100); // Splash의 얘니메이션을 끝내어준다.
                            FrameWindow.Launcher.Show(null, true);
                        }
                    }
                    else
                    {
                        FrameProxy.SetLoaded(true);
                        IsShowLauncher = false;
                        if (IsAttachDocument() == false)
                        {
                            HslFileManager.Instance.NewDocument(true);
                        }
                    }

                }

                HslAppMain.UpdateSplashProgress(90);
                if (FrameWindow.IsVisible() && FrameWindow.WindowState == WindowState.Minimized)
                {
                    FrameWindow.WindowState = WindowState.Normal;
                }

                HslAppMain.UpdateSplashProgress(100);
                FrameWindow.Show();

                FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ProgressBarHwndHostWidget.EnableStatusProgressBar(FrameWindow, true);
                }), DispatcherPriority.Normal);
            }
            else
            {
                FrameWindow.Hide();
            }
        }

        /// <summary>
        /// Unlike Destroy, this does not set IsClosingEvent, so the Closing handler still asks the
        /// document whether it may close.
        /// </summary>
        public void CloseForceFrame()
        {
            CloseFrame();
        }

        public void ChangedSkin()
        {
            if (LayoutManager == null)
            {
                return;
            }

            LayoutManager.ChangedSkin();
        }
        public void ChangedCulture()
        {
            if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.ChangedCulture();
        }
        public void ChangedTheme()
        {
            if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.ChangedTheme();
        }

        public bool IsAttachDocument()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsAttachDocument();
        }
        public string GetDocumentPath()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetDocumentPath();
        }
        public string GetDocumentTitle()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetDocumentTitle();
        }

        public string GetHptPathName()
        {
            // pptx 포멧에서 일부 문제가 발생하여 우회 함수 
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetHptPathName();
        }

        public bool IsFileTypeModified()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsFileTypeModified();
        }
        public bool IsModifiedDocument()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsModifiedDocument();
        }

        /// <summary>
        /// Runs on the worker thread started by NewDocument and signals newDocumentEvent once the
        /// proxy has built the document.
        /// </summary>
        private void NewDocumentAsync()
        {
            if (isDefaultNewDoc == true)
            {
                FrameProxy.NewDocument();
            }
            else
            {
                FrameProxy.NewDocumentDramezaTheme();
            }
            newDocumentEvent.Set();
        }

        /// <summary>
        /// First waits for any pending build to finish. It then builds the document on a background
        /// thread named NewDocThread and joins it, so the call blocks until the build is done. The
        /// final wait returns at once because the thread already set the event, and the event is
        /// reset and disposed there. Returns Success with a proxy and Error without one.
        /// </summary>
        public int NewDocument(bool isShow = true, bool isDefault = true)
        {
            if (FrameProxy != null)
            {
                if (newDocumentEvent != null)
                {
                    // Waiting and disposing here ensures an event from an earlier call is not
                    // replaced while another waiter could still use it.
                    newDocumentEvent.WaitOne();
                    newDocumentEvent.Dispose();
                    newDocumentEvent = null;
                }

                newDocumentEvent = new AutoResetEvent(false);
                isDefaultNewDoc = isDefault;

                Thread newDocThread = new Thread(new ThreadStart(NewDocumentAsync));
                newDocThread.IsBackground = true;
                newDocThread.Name = "NewDocThread";
                newDocThread.Start();
                newDocThread.Join();

                if (isShow == true)
                {
                    ShowFrame(isShow);
                }

                if (newDocumentEvent != null)
                {
                    newDocumentEvent.WaitOne();
                    newDocumentEvent.Dispose();
                    newDocumentEvent = null;
                }

                return (int)ReturnTypeValue.Success;
            }

            return (int)ReturnTypeValue.Error;
        }
        public int OpenDocument(string filePath, string password, bool isRecover, bool isReadOnly, bool isShowOnly)
        {
            if (FrameProxy != null)
            {
                return FrameProxy.OpenDocument(filePath, password, isRecover, isReadOnly, isShowOnly);
            }

            return (int)ReturnTypeValue.Error;
        }
        public int SaveDocument(string filePath, bool isSaveAs, bool isResetPassword)
        {
            if (FrameProxy != null)
            {
                return FrameProxy.SaveDocument(filePath, isSaveAs, isResetPassword);
            }

            return (int)ReturnTypeValue.Error;
        }

        /// <summary>
        /// FrameWindow 초기화 Layout
        /// </summary>
        /// <param name="isRegisterFilePath">MRU(Most Recently Used) -> 최근 문서 목록 추가 (Insert Doc은 실행하지 않는다.)</param>
        public void InitFrameLayout(bool isRegisterFilePath)
        {
            if (newDocumentEvent != null)
            {
                newDocumentEvent.WaitOne();
                newDocumentEvent.Dispose();
                newDocumentEvent = null;
            }

            if (FrameProxy != null)
            {
                FrameProxy.InitFrameLayout(isRegisterFilePath);
                if (IsAvailableAutoSave() && AutoSave == null)
                {
                    AutoSave = new HslAutoSave(this);
                    FrameProxy.SetAutoSave(AutoSave);
                }
            }

            HslApp.Instance.ClearNativeMemory(true);
        }

        public bool PreSaveDocument(string filePath)
        {
            if (FrameProxy != null)
            {
                return FrameProxy.PreSaveDocument(filePath);
            }

            return false;
        }
        public void PostSaveDocument(string filePath)
        {
            if (FrameProxy != null)
            {
                FrameProxy.PostSaveDocument(filePath);
            }
        }

        public void CreateBackupFile()
        {
            if (FrameProxy != null)
            {
                FrameProxy.CreateBackupFile();
            }
        }

        public bool InitializeVFSPath()
        {
            if (FrameProxy != null)
            {
                return FrameProxy.InitializeVFSPath();
            }

            return false;
        }

        public bool IsSaveTempFolder()
        {
            if (FrameProxy != null)
            {
                return FrameProxy.IsSaveTempFolder();
            }

            return false;
        }

        public bool IsEncrypt()
        {
            if (FrameProxy != null)
            {
                return FrameProxy.IsEncrypt();
            }

            return false;
        }


        public bool IsReadOnlyFile()
        {
            if (FrameProxy != null)
            {
                return FrameProxy.IsReadOnlyFile();
            }

            return false;
        }

        public bool IsValidSaveFile()
        {
            if (FrameProxy != null)
            {
                return FrameProxy.IsValidSaveFile();
            }

            return false;
        }

        public string GetSlidePageTitle(int pageIndex, bool isForceUseTitle)
        {
            if (FrameProxy != null)
            {
                return FrameProxy.GetSlidePageTitle(pageIndex, isForceUseTitle);
            }

            return null;
        }

        public bool IsSavePassword()
        {
            if (FrameProxy != null)
            {
                return FrameProxy.IsSavePassword();
            }

            return false;
        }

        public void HimResult()
        {
            if (FrameProxy != null)
            {
                FrameProxy.ResultHImm();
            }
        }

        /// <summary>
        /// Runs the action against the current marker, which is null when there is no proxy.
        /// </summary>
        public bool ExecuteAction(int actionID)
        {
            return HslActionManager.GetInstance().ExecuteAction(GetMarker(), actionID);
        }

        // The recorded show (Show/Recorder) names its actions as unsigned engine numbers; these
        // run the same actions.
        public bool ExecuteAction(uint actionID)
        {
            return ExecuteAction((int)actionID);
        }

        public bool ExecuteSetAction(uint actionID, TalretecParameterSet set)
        {
            return ExecuteSetAction((int)actionID, set);
        }

        public bool IsEnabledAction(uint actionId, bool isCheckLayout = true)
        {
            return IsEnabledAction((int)actionId, isCheckLayout);
        }

        /// <summary>
        /// Creates a one-shot action, runs it with the caller's parameter set and disposes the
        /// action; the set stays owned by the caller. Returns false when no action could be
        /// created.
        /// </summary>
        public bool ExecuteSetAction(int actionID, TalretecParameterSet set)
        {
            TalretecAction action = CreateAction(actionID);
            if (action == null)
            {
                return false;
            }

            bool isExecuted = action.Execute(set);
            action.Dispose();

            return isExecuted;
        }

        /// <summary>
        /// Passes a null marker for actions that IsNullMarker lists, so those are created without
        /// looking up the document's marker.
        /// </summary>
        public TalretecAction CreateAction(int actionID)
        {
            HslMarker marker = null;

            if (IsNullMarker(actionID) == false)
            {
                marker = (HslMarker)GetMarker();
            }

            return HslActionManager.GetInstance().CreateAction(marker, actionID);
        }

        public bool IsPreEnabledAction(int actionID)
        {
            return HslActionManager.GetInstance().IsPreEnabledAction(GetMarker(), actionID);
        }
        public bool IsEnabledAction(int actionId, bool isCheckLayout = true)
        {
            // Without a layout manager every action reports disabled.
            if (LayoutManager == null)
            {
                return false;
            }

            //const URL : url 삽입
            if (isCheckLayout == true &&
                actionId != (int)ActionIdentifierValues.CR_ACTION.eWCmdActionInsertLink &&
                LayoutManager.GetActiveLayoutType() == (int)LayoutType.Normal)
            {
                //일반 편집 화면에서만 열고 액션을 실행할 수 있게 설정
                //예시) 테마의 경우 해당 레이아웃이 아니면 실행하지 않는다.
                //- Preview, Slide Master ,Handout Master, Note Master
                return false;
            }

            return HslActionManager.GetInstance().IsEnabledAction(GetMarker(), actionId);
        }
        public bool IsCheckedAction(int actionId)
        {
            if (GetUIHelper() == null)
            {
                return false;
            }

            return GetUIHelper().IsCheckedAction(actionId);
        }

        /// <summary>
        /// Begins one marker recording and ignores nested starts. EndContinuousAction ends it only
        /// while one is running, so each BeginRecord is paired with exactly one EndRecord.
        /// </summary>
        public void StartContinuousAction()
        {
            if (IsStartContinuousAction == true)
            {
                return;
            }

            GetMarker().BeginRecord();
            IsStartContinuousAction = true;
        }
        public void EndContinuousAction()
        {
            if (IsStartContinuousAction == false)
            {
                return;
            }

            GetMarker().EndRecord();
            IsStartContinuousAction = false;
        }

        public HslMarker GetMarker()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetMarker();
        }
        public HslShowMarker GetShowMarker()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetShowMarker();
        }

        public HslUIImageManager GetUIImageManager()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetUIImageManager();
        }
        public HslRehearsalManagerProxy GetRehearsalManager()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetRehearsalManager();
        }

        /// <summary>
        /// Asks the image manager for an item image at scale 1.0, and returns IntPtr.Zero when
        /// there is no manager.
        /// </summary>
        public IntPtr GetOwnerDrawItem(int ctrlID, int groupIndex, int itemIndex, int imageWidth, int imageHeight, bool isEnabled, int etcInfo = 0)
        {
            HslUIImageManager imageManager = GetUIImageManager();
            if (imageManager != null)
            {
                return (IntPtr)imageManager.GetDrawItem(ctrlID, groupIndex, itemIndex, imageWidth, imageHeight, 1.0f, etcInfo);
            }

            return IntPtr.Zero;
        }
        public bool IsResetOwnerDraw(int ctrlID, int groupIndex, int itemIndex, int imageWidth, int imageHeight)
        {
            HslUIImageManager imageManager = GetUIImageManager();
            // The null-conditional call gives null without a manager, and comparing that with true
            // turns it into false.
            return imageManager?.IsResetOwnerDraw(ctrlID, groupIndex, itemIndex, imageWidth, imageHeight) == true ? true : false;
        }

        public string GetOwnerDrawItemCaption(int ctrlID, int groupIndex, int itemIndex)
        {
            HslUIImageManager imageManager = GetUIImageManager();
            if (imageManager != null)
            {
                return imageManager.GetOwnerDrawItemCaption(ctrlID, groupIndex, itemIndex);
            }

            return ConstCore.EmptyString;
        }

        public void SetFocusEditorView()
        {
            if (LayoutManager != null)
            {
                LayoutManager.SetFocusEditorView((int)LayoutManager.GetActiveLayoutType());
            }
        }
        public void SetFocusActiveView()
        {
            if (LayoutManager != null)
            {
                LayoutManager.SetFocusActiveView((int)LayoutManager.GetActiveLayoutType());
            }
        }

        public bool GetNormalViewProperty(TalretecParameterSet set)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.GetNormalViewProperty(set);
        }
        public bool SetNormalViewProperty(TalretecParameterSet set)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.SetNormalViewProperty(set);
        }
        public bool IsRTLView()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsRTLView();
        }
        public bool IsAvailableInsertObject()
        {
            if (FrameProxy == null)
            {
                return false;
            }
            return FrameProxy.IsAvailableInsertObject();
        }

        /// <summary>
        /// Reads width and height through ref parameters; without a proxy the result is a 0 by 0
        /// size.
        /// </summary>
        public System.Drawing.SizeF GetSlideSize()
        {
            if (FrameProxy == null)
            {
                return new System.Drawing.SizeF();
            }

            float width = 0.0f;
            float height = 0.0f;
            FrameProxy.GetSlideSize(ref width, ref height);

            return new System.Drawing.SizeF(width, height);
        }

        public bool IsSlideHide(int pageIndex)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsSlideHide(pageIndex);
        }

        public string GetSlideNoteText(int pageIndex)
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetSlideNoteText(pageIndex);
        }

        public System.Drawing.SizeF GetSlideNoteSize()
        {
            if (FrameProxy == null)
            {
                return new System.Drawing.SizeF();
            }

            float width = 0.0f;
            float height = 0.0f;
            FrameProxy.GetSlideNoteSize(ref width, ref height);

            return new System.Drawing.SizeF(width, height);
        }

        public List<string> GetSlideMasterNames()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetSlideMasterNames();
        }

        public string GetSlideMasterName()
        {
            if (FrameProxy == null)
            {
                return ConstString.EmptyString;
            }

            return FrameProxy.GetSlideMasterName();
        }

        public int GetSlideMasterCount()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSlideMasterCount();
        }

        public List<string> GetSlideLayoutNames(int index)
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetSlideLayoutNames(index);
        }

        public int GetSlideLayoutCount(int index)
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSlideLayoutCount(index);
        }

        public int GetSlidePageCount()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSlidePageCount();
        }

        public int GetSlidePageIndex()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSlidePageIndex();
        }

        public int GetSlidePageIndex(string pageGUID)
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetSlidePageIndex(pageGUID);
        }

        public string GetSlidePageGUID(int pageIndex)
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetSlidePageGUID(pageIndex);
        }

        public int GetLayoutIndexAtWorkingPage(int masterIndex)
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetLayoutIndexAtWorkingPage(masterIndex);
        }

        public string GetLayoutNameAtWorkingPage()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetLayoutNameAtWorkingPage();
        }


        public HslSlideType GetWorkPageSlideType()
        {
            if (FrameProxy == null)
            {
                return HslSlideType.HslSlideType_UnKnown;
            }

            return (HslSlideType)FrameProxy.GetWorkPageSlideType();
        }
        public void CreateFontList()
        {
            if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.CreateFontList();
        }

        public int GetSelectPageCount()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSelectPageCount();
        }

        public bool IsChangedColorScheme(TalretecParameterSet colorSchemeSet)
        {
            return true;
        }

        public int GetCustomShowsFirstIndex(int customShowindex)
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetCustomShowsFirstIndex(customShowindex);
        }

        public int GetCustomShowsCount()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetCustomShowsCount();
        }

        public string GetCustomShowsName(int index)
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetCustomShowsName(index);
        }

        public bool CheckWebURL(string url)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.CheckWebURL(url);
        }

        public bool IsMail(string url)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsMail(url);
        }

        public HslTextFontHelper GetTextFontHelper()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetTextFontHelper();
        }

        public HslUIHelper GetUIHelper()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetUIHelper();
        }

        public TalretecParameterArray GetSelectShapeIDs()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetSelectShapeIDs();
        }

        public HslSoundList GetSoundList()
        {
            if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetSoundList();
        }

        public int GetSelectShapeCount()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSelectShapeCount();
        }
        
        public int GetSelectAnimationAddOnCount()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSelectAnimationAddOnCount();
        }

        public bool IsInk()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsInk();
        }

        public HslObjectType GetObjectTypeAtFirst()
        {
            if (FrameProxy == null)
            {
                return HslObjectType.HslObjectTypeNone;
            }

            return (HslObjectType)FrameProxy.GetObjectTypeAtFirst();
        }

        public bool IsReheasalPause()
        {
            HslRehearsalManagerProxy foundRehearsalManager = GetRehearsalManager();
            if (foundRehearsalManager == null)
            {
                return false;
            }

            return foundRehearsalManager.IsReheasalPause();
        }
        public uint GetRehearsalTime()
        {
            HslRehearsalManagerProxy foundRehearsalManager = GetRehearsalManager();
            if (foundRehearsalManager == null)
            {
                return 0;
            }

            return foundRehearsalManager.GetRehearsalTime();
        }
        public uint GetRehearsalTotalTime()
        {
            HslRehearsalManagerProxy foundRehearsalManager = GetRehearsalManager();
            if (foundRehearsalManager == null)
            {
                return 0;
            }

            return foundRehearsalManager.GetRehearsalTotalTime();
        }

        public int GetSelectShapeAnimationProperty(TalretecParameterSet set)
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetSelectShapeAnimationProperty(set);
        }

        public int GetSelectShapeAnimationStartBy()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetSelectShapeAnimationStartBy();
        }

        public int GetSelectShapeAnimationDuration()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetSelectShapeAnimationDuration();
        }

        public bool IsAnimationSpeedSupport()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsAnimationSpeedSupport();
        }

        public int GetSelectShapeAnimationDelay()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetSelectShapeAnimationDelay();
        }

        public bool IsClosePathAnimationAddOn()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsClosePathAnimationAddOn();
        }

        public int GetTransitionID()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetTransitionID();
        }
        public int GetTransitionDirection()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetTransitionDirection();
        }

        public int GetTransitionDuration()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetTransitionDuration();
        }

        public int GetTransitionSoundIndex()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetTransitionSoundIndex();
        }

        public bool GetTransitionIsSoundRepeat()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.GetTransitionIsSoundRepeat();
        }

        public bool GetTransitionIsMouseClick()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.GetTransitionIsMouseClick();
        }

        public bool GetTransitionIsDelayed()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.GetTransitionIsDelayed();
        }

        public int GetTransitionDelayedTime()
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetTransitionDelayedTime();
        }


        public int GetAttributeType(int transitionID)
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetAttributeType(transitionID);
        }

        public int GetAttributeCount(int transitionID)
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetAttributeCount(transitionID);
        }

        public int GetAttributeID(int transitionID, int index)
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.GetAttributeID(transitionID, index);
        }

        public int ConvertDirToAtt(int transitionID, int dir)
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.ConvertDirToAtt(transitionID, dir);
        }

        public int ConvertAttToDir(int transitionID, int attributeID)
        {
            if (FrameProxy == null)
            {
                return -1;
            }

            return FrameProxy.ConvertAttToDir(transitionID, attributeID);
        }

        public bool IsCommunicating()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsCommunicating();
        }

        public string GetOLEClientAppName()
        {
            if (FrameProxy == null)
            {
                return "";
            }

            return FrameProxy.GetOLEClientAppName();
        }

        /// <summary>
        /// Recreates the timer manager if it is missing, for example after close nulled it. Every
        /// timer runs on this window's dispatcher, so FrameWindow must be set.
        /// </summary>
        public HslTimer AddTimer(int key, int period)
        {
            if (TimerManager == null)
            {
                TimerManager = new HslTimerManager();
            }

            return TimerManager.AddTimer(key, FrameWindow.Dispatcher, period);
        }

        public bool IsTrialDaysOver()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsTrialDaysOver();
        }

        public bool IsNetfficeExpired()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsNetfficeExpired();
        }

        public int GetPageShapeCount()
        {
            if (FrameProxy == null)
            {
                return 0;
            }

            return FrameProxy.GetPageShapeCount();
        }

        public bool GetPageShapeNameAt(int index, ref string shapeName)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.GetPageShapeNameAt(index, ref shapeName);
        }

        public bool GetPageShapeIndexById(int shapeID, ref int comboIndex)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.GetPageShapeIndexById(shapeID, ref comboIndex);
        }

        public bool GetPageShapeIdAt(int index, ref int shapeID)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.GetPageShapeIdAt(index, ref shapeID);
        }

        /// <summary>
        /// True when the proxy stopped a preview show. PreviewMouseDown uses this to decide whether
        /// the click is examined for the animation timeline.
        /// </summary>
        public bool StopPreviewShow()
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.StopPreviewShow();
        }

        public void OnAnimationWorkspaceVisibleChanged()
        {
            if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.OnAnimationWorkspaceVisibleChanged();
        }

        public void ClearFindAllData()
        {
            if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.ClearFindAllData();
        }

        /// <summary>
        /// Sends the text and index to the preview action through a temporary parameter set,
        /// disposed after the action runs.
        /// </summary>
        public void PreviewTts(string strTts, int index)
        {
            TalretecParameterSet setTtsData = new TalretecParameterSet((int)ActionParamIDPreviewTts.PID_PreviewTts); //603
            setTtsData.SetString(HshowParamSet.PID_PreViewTTSData, strTts);
            setTtsData.SetInt(HshowParamSet.PID_PreviewTTSIndex, 4, index);
            ExecuteSetAction((int)CR_ACTION.eWAnimationEtcActionPreviewTts, setTtsData); //34827
            setTtsData.Dispose();
            setTtsData = null;
        }

        public bool ProcessOleCmdMsg(int actionID)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.ProcessOleCmdMsg(actionID);
        }
        #endregion

        #region Helper Method
        /// <summary>
        /// Hooks every window event this class handles, plus the shared context-menu Closed event,
        /// and UnregisterEvent removes the same set. Removing a newly created delegate works
        /// because delegate equality compares target and method. Launcher.Closed is subscribed in
        /// Loaded but removed in UnregisterEvent.
        /// </summary>
        private void RegisterEvent()
        {
            FrameWindow.Loaded += new FrameEventHandler(frameWindow_Loaded);
            FrameWindow.Activated += new FrameEventHandler(frameWindow_Activated);
            FrameWindow.Deactivated += new FrameEventHandler(FrameWindow_Deactivated);
            FrameWindow.KeyDown += new KeyEventHandler(frameWindow_KeyDown);
            FrameWindow.Drop += new System.Windows.DragEventHandler(frameWindow_Drop);
            FrameWindow.DocumentClosing += new RoutedEventHandler(frameWindow_DocumentClosing);
            FrameWindow.Closing += new System.ComponentModel.CancelEventHandler(frameWindow_Closing);
            FrameWindow.MenuTabClosed += new EventHandler<MenuTabClosingEventArgs>(frameWindow_MenuTabClosed);
            FrameWindow.WindowMessageProc += new WindowMessageProcHandler(FrameWindow_WindowMessageProc);
            FrameWindow.SizeChanged += new SizeChangedEventHandler(FrameWindow_SizeChanged);

            FrameWindow.MenuTabChanged += new EventHandler(frameWindow_MenuTabChanged);
            FrameWindow.FocusedOnEditingView += new RoutedEventHandler(FrameWindow_FocusedOnEditingView);
            FrameWindow.PreviewMouseDown += new MouseEventHandler(FrameWindow_PreviewMouseDown);
            FrameWindow.LocationChanged += new EventHandler(FrameWindow_LocationChanged);
            FrameWindow.SearchTextChanged += new ItemEventHandler<string>(FrameWindow_SearchTextChanged);
            FrameWindow.ActiveOleInPlaceChanged += new ActiveOleInPlaceEventHandler(FrameWindow_ActiveOleInPlaceChanged);

            FrameWindow.PreviewMouseMove += new MouseEventHandler(FrameWindow_PreviewMouseMove);

            FrameWindow.PreviewKeyDown += new KeyEventHandler(FrameWindow_PreviewKeyDown);

            FrameWindow.FramePostProcessInput += new InputEventHandler(FrameWindow_PostProcessInput);
            FrameWindow.PostProcessInputWnd += new PostProcessInputWndHandler(FrameWindow_PostProcessInputWnd);

            //2020.05.31 : 컨텍스트 메뉴 Close 이벤트 등록
            HslApp.ControlEngine.ContextMenuManager.Closed += new RoutedEventHandler(ContextMenuManager_Closed);
        }

        private void UnregisterEvent()
        {
            FrameWindow.Loaded -= new FrameEventHandler(frameWindow_Loaded);
            FrameWindow.Activated -= new FrameEventHandler(frameWindow_Activated);
            FrameWindow.Deactivated -= new FrameEventHandler(FrameWindow_Deactivated);
            FrameWindow.KeyDown -= new KeyEventHandler(frameWindow_KeyDown);
            FrameWindow.Drop -= new System.Windows.DragEventHandler(frameWindow_Drop);
            FrameWindow.DocumentClosing -= new RoutedEventHandler(frameWindow_DocumentClosing);
            FrameWindow.Closing -= new System.ComponentModel.CancelEventHandler(frameWindow_Closing);
            FrameWindow.MenuTabClosed -= new EventHandler<MenuTabClosingEventArgs>(frameWindow_MenuTabClosed);
            FrameWindow.WindowMessageProc -= new WindowMessageProcHandler(FrameWindow_WindowMessageProc);
            FrameWindow.SizeChanged -= new SizeChangedEventHandler(FrameWindow_SizeChanged);

            FrameWindow.MenuTabChanged -= new EventHandler(frameWindow_MenuTabChanged);
            FrameWindow.FocusedOnEditingView -= new RoutedEventHandler(FrameWindow_FocusedOnEditingView);
            FrameWindow.PreviewMouseDown -= new MouseEventHandler(FrameWindow_PreviewMouseDown);
            FrameWindow.LocationChanged -= new EventHandler(FrameWindow_LocationChanged);
            FrameWindow.SearchTextChanged -= new ItemEventHandler<string>(FrameWindow_SearchTextChanged);
            FrameWindow.ActiveOleInPlaceChanged -= new ActiveOleInPlaceEventHandler(FrameWindow_ActiveOleInPlaceChanged);

            FrameWindow.PreviewMouseMove -= new MouseEventHandler(FrameWindow_PreviewMouseMove);

            FrameWindow.PreviewKeyDown -= new KeyEventHandler(FrameWindow_PreviewKeyDown);

            FrameWindow.FramePostProcessInput -= new InputEventHandler(FrameWindow_PostProcessInput);
            FrameWindow.PostProcessInputWnd -= new PostProcessInputWndHandler(FrameWindow_PostProcessInputWnd);
            if (FrameWindow.Launcher != null)
            {
                FrameWindow.Launcher.Closed -= new EventHandler(Launcher_Closed);
            }
            
            HslApp.ControlEngine.ContextMenuManager.Closed -= new RoutedEventHandler(ContextMenuManager_Closed);
        }

        //문서가 로드 된 후 라이프사이클의 흐름에서, 이전 등록에서 끊김이 있거나 데이터가 클리어 되었을 때,
        //프레임(FrameWindow)가 생성되고 문서를 로드하기 전에 등록하므로 모듈이 없는 상태로 사적을 강제 등록한다.
        //프레임 윈도우가 활성화 상태일 경우, 다른 창으로 활성화를 넘긴 후 모듈을 등록하도록 하여 본래 사용하던 창으로 타이틀 바 활성화를 되돌려 준다.
        bool hasRegisteredPlugin = false;
        /// <summary>
        /// Needs the window, proxy and automation site, otherwise it returns. Registration runs
        /// once and is repeated only when the automation site reports that a modify method has
        /// executed.
        /// </summary>
        public void RegisterPluginModule()
        {
            if (FrameWindow == null || FrameProxy == null || frameAutomationSite == null)
            {
                return;
            }

            if(hasRegisteredPlugin == true && frameAutomationSite.IsExecutedModifyMethod == false)
            {
                return;
            }

            HslFrame currentActiveFrame = HslApp.Instance.Current;
            if (currentActiveFrame != this)
            {
                // 프레임 윈도우 메시지를 후킹하는 MFC 함수가 메시지를 처리하기 위해서 프레임 윈도우의 활성화가 필요하다.
                FrameWindow.Activate();
            }

            // Plugin 실행 가능
            FrameProxy.RegisterStartPluginActionModule();
            FrameProxy.RegisterStartPluginWorkspaceModule();

            // Activation goes back to the frame that was current on entry, which may be this frame
            // itself.
            currentActiveFrame.FrameWindow.Activate();

            hasRegisteredPlugin = true;
        }
        /// <summary>
        /// Attaches the layout, and makes its root the window view only when no view is set and no
        /// OLE in-place session holds the root layout.
        /// </summary>
        private void AttachLayout(int layoutType)
        {
            LayoutManager.AttachLayout(layoutType);
            if (isOleInPlaceActive == false && FrameWindow.View == null)
            {
                FrameWindow.View = LayoutManager.RootLayout;
            }
        }
        /// <summary>
        /// Clears the window view even when there is no layout manager, so the window never keeps
        /// showing a detached layout.
        /// </summary>
        private void DetachLayout(bool isClear)
        {
            if (LayoutManager != null)
            {
                LayoutManager.DetachLayout(isClear);
            }
            if (FrameWindow.View != null)
            {
                FrameWindow.View = null;
            }
        }

        /// <summary>
        /// The layout is detached and cleared before the proxy closes the document, so no view
        /// stays bound to the document being closed.
        /// </summary>
        private void CloseDocument()
        {
            if (FrameProxy == null)
            {
                return;
            }

            DetachLayout(true);
            FrameProxy.CloseDocument();
        }

        /// <summary>
        /// An untouched new presentation (never saved, not changed) gives its window to a file
        /// opened over it: its document is closed, so the frame takes the file as an empty one does.
        /// True when it gave way.
        /// </summary>
        public bool GiveWayToOpenedFile()
        {
            if (IsAttachDocument() && !IsModifiedDocument() && string.IsNullOrEmpty(GetDocumentPath()))
            {
                CloseDocument();
                return true;
            }
            return false;
        }

        /// <summary>
        /// FrameWindow를 직접 Close할 경우, FrameWindow_Closed를 처리 못해 메모리 Leak이 발생하여 Dispatcher로 ...
        /// </summary>
        private void CloseFrame()
        {
            if (FrameWindow == null)
            {
                return;
            }

            // FrameProxy.CloseDocument 중 FrameWindow.Close 발생 -> isClosing 스위칭 처리
            if (isClosing == true)
            {
                return;
            }

            // An InvalidOperationException from Close is written to the trace and swallowed, so
            // callers such as Destroy never see it.
            try
            {
                FrameWindow.Close();
            }
            catch (InvalidOperationException ie)
            {
                System.Diagnostics.Trace.WriteLine(ie.Message);
            }
        }

        /// <summary>
        /// Tick handler that StartTimer adds for timer key 5678; it refreshes the rehearsal time
        /// shown through the framework.
        /// </summary>
        private void ExecuteRehearsalTimer()
        {
            Talretec.Controls.Framework framework = HslApp.Framework;
            framework.Update((int)MainFrameworkUpdateFlagValues.MFUF_REHEARSAL_TIMEVALUE);
        }

        /// <summary>
        /// Closing either rehearsal or recording toolbar stops the rehearsal, unless
        /// ShowHideRehearsalToolbar unhooked this handler first.
        /// </summary>
        private void rehearsalToolbar_Closed(object sender, EventArgs e)
        {
            ExecuteAction((int)CR_ACTION.CRMAIN_STOPREHEARSAL);
        }

        /// <summary>
        /// Only the frame-update action is created without a marker; every other action id gets the
        /// current marker.
        /// </summary>
        private bool IsNullMarker(int actionID)
        {
            // 할 일이 없기 때문에 null을 제외한다.
            if (actionID == (int)CR_ACTION.eWCmdViewFrameUpdate)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for the editing view host and both thumbnail controls. Null or any other source
        /// gives false, which makes KeyDown use mode 18.
        /// </summary>
        private bool IsFocusView(object source)
        {
            if (source == null)
            {
                return false;
            }
            else if (source is HslViewHost)
            {
                return true;
            }
            else if (source is HslThumbnailViewCtrl)
            {
                return true;
            }
            else if (source is HslThumbnailTreeViewCtrl)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Offers a jump to the last slide worked on. It needs a layout manager and a marker that
        /// reports both path and modified time, otherwise the popup is closed. The recent-file list
        /// is read from the INI manager, which is locked only while its cache is incomplete. The
        /// first entry with LastPageIndex above zero and the same path and modified time opens the
        /// popup; with no match the popup state is left as it was.
        /// </summary>
        private void PopupLastPageInfo()
        {
            if (LayoutManager == null)
            {
                ClosePopupLastWorkingInfo();
                return;
            }

            string currentFilePath = null;
            string currentLastModifiedTime = null;

            HslMarker foundMarker = GetMarker();
            if (foundMarker != null)
            {
                currentFilePath = foundMarker.GetDocumentFilePath();
                currentLastModifiedTime = foundMarker.GetModifiedTime();
            }

            if (String.IsNullOrEmpty(currentFilePath) || String.IsNullOrEmpty(currentLastModifiedTime))
            {
                ClosePopupLastWorkingInfo();
                return;
            }

            List<RecentFileData> recentFileList = new List<RecentFileData>();

            IniManager iniManager = HslApp.ControlEngine.RecentManager.IniManager;
            var iniCached = iniManager.IsCachedCompleted;
            if (iniCached == false)
                iniManager.Lock();

            recentFileList = HslRecentManager.GetHShowLastFileListInfos(iniManager);

            if (iniCached == false)
                iniManager.Unlock();

            // A null list leaves the popup state as it was, without closing it.
            if (recentFileList == null)
                return;
            
            foreach (RecentFileData item in recentFileList)
            {
                if (item.LastPageIndex > 0 &&
                    currentLastModifiedTime == item.LastModifiedTime &&
                    currentFilePath == item.PathName)
                {
                    LastWorkingPageIndex = item.LastPageIndex;
                    // Shows a one-based number: a stored index of 4 becomes the slide string
                    // followed by 5.
                    LastWorkingInfoPopup.InfoCtrl.ViewModel.SlideName = string.Format("{0}{1}",
                                                               HslApp.StringManager.GetString("IDS_Slide"), LastWorkingPageIndex + 1);

                    // Only values of at least 12 characters are formatted, split as four, two,
                    // two, two and two characters: 111122334455 becomes 1111-22-33 - 44:55.
                    if (string.IsNullOrEmpty(item.LastWorkingTime) == false && item.LastWorkingTime.Length >= 12)
                    {
                        StringBuilder dateBuilder = new StringBuilder();
                        dateBuilder.AppendFormat("{0}-{1}-{2} - {3}:{4}", item.LastWorkingTime.Substring(0, 4), item.LastWorkingTime.Substring(4, 2), item.LastWorkingTime.Substring(6, 2), item.LastWorkingTime.Substring(8, 2), item.LastWorkingTime.Substring(10, 2));
                        LastWorkingInfoPopup.InfoCtrl.ViewModel.LastWorkingDate = dateBuilder.ToString();
                    }

                    LastWorkingInfoPopup.AllowsTransparency = true;
                    // Handlers are hooked each time the popup opens, and ClosePopupLastWorkingInfo
                    // unhooks them only while the popup is open.
                    LastWorkingInfoPopup.ChangePage += new EventHandler(LastWorkingInfoPopup_ChangePage);
                    LastWorkingInfoPopup.ChangeCursor += new HslLastWorkingInfoPopup.ChangeCursorHandler(LastWorkingInfoPopup_ChangeCursor);

                    // The popup is placed to the left of a 1 by 1 rectangle at the slide's scroll
                    // position, 36 units higher. A (0,0) position is treated as no position, and
                    // the popup is not opened.
                    Point scrollViewPos = LayoutManager.GetScrollDevicePos(LastWorkingPageIndex);
                    if (scrollViewPos.X == 0 && scrollViewPos.Y == 0)
                    {
                        return;
                    }
                    LastWorkingInfoPopup.PlacementRectangle = new Rect(scrollViewPos.X, scrollViewPos.Y, 1, 1);
                    LastWorkingInfoPopup.VerticalOffset = -36;
                    LastWorkingInfoPopup.Placement = PlacementMode.Left;
                    LastWorkingInfoPopup.StaysOpen = true;

                    if (IsRTLView() == true)
                    {
                        LastWorkingInfoPopup.FlowDirection = FlowDirection.RightToLeft;
                    }
                    else
                    {
                        LastWorkingInfoPopup.FlowDirection = FlowDirection.LeftToRight;
                    }
                    // Both the popup and the flag are set, so Deactivated and Activated can hide
                    // and restore it later.
                    LastWorkingInfoPopup.IsOpen = true;
                    IsLastWorkingInfoPopupOpen = true;

                    break;
                }
            }
        }

        /// <summary>
        /// Unhooks the page and cursor handlers only when the popup is open, to match
        /// PopupLastPageInfo, which hooks them as it opens. The show-again flag is cleared in every
        /// case.
        /// </summary>
        public void ClosePopupLastWorkingInfo()
        {
            if (LastWorkingInfoPopup != null && LastWorkingInfoPopup.IsOpen == true)
            {
                LastWorkingInfoPopup.ChangePage -= new EventHandler(LastWorkingInfoPopup_ChangePage);
                LastWorkingInfoPopup.ChangeCursor -= new HslLastWorkingInfoPopup.ChangeCursorHandler(LastWorkingInfoPopup_ChangeCursor);
                LastWorkingInfoPopup.IsOpen = false;
            }
            IsLastWorkingInfoPopupOpen = false;
        }

        /// <summary>
        /// Moves an open popup to follow its slide after a size or location change. A (0,0) scroll
        /// position leaves the popup where it is.
        /// </summary>
        private void UpdateLastWorkingInfoPopupPosition()
        {
            if (LayoutManager != null &&
                LastWorkingInfoPopup != null &&
                LastWorkingInfoPopup.IsOpen == true)
            {
                Point scrollViewPos = LayoutManager.GetScrollDevicePos(LastWorkingPageIndex);
                if (scrollViewPos.X == 0 && scrollViewPos.Y == 0)
                {
                    return;
                }
                LastWorkingInfoPopup.PlacementRectangle = new Rect(scrollViewPos.X, scrollViewPos.Y, 1, 1);
                LastWorkingInfoPopup.UpdateLayout();
            }
        }
        #endregion

        #region HwndHostUIHelper 리프레쉬 영역 코드
        #region Window Move, Resizing 관련 코드

        /// <summary>
        /// Returns false without a layout manager, otherwise whatever the layout manager reports.
        /// </summary>
        private bool OnEnterSizeMove(object sender)
        {
            if (LayoutManager == null)
            {
                return false;
            }

            return LayoutManager.OnEnterSizeMove();
        }

        /// <summary>
        /// Sets isResizingStarted only when a layout manager received the start, so SizeChanged
        /// sends deltas and ResizingCompletedWindow finishes only a resize that really started.
        /// </summary>
        private void ResizingStartedWindow(object sender)
        {
            if (LayoutManager != null)
            {
                LayoutManager.ResizingStarted();
                isResizingStarted = true;
            }
        }

        private void ResizingCompletedWindow(object sender)
        {
            if (LayoutManager != null)
            {
                if (isResizingStarted == true)
                {
                    LayoutManager.ResizingCompleted();
                    isResizingStarted = false;
                }
            }
        }

        #endregion

        private bool IsAvailableAutoSave()
        {
            // 원격데스크탑의 세션이 끊겨 자원 릭이 발생하는동안(60초) 충돌이 발생할 경우 자동저장 문서에서 충돌한다
            // 서버버전에서는 끄는 형태로 우선 처리한다.
            // 하지만 보안에 취약하며 서버역할에 따라 문제가 발생할 수 있으니 개선 대상으로 봐야한다
            if (FrameProxy.IsOLEServerMode())
            {
                return false;
            }

            return true;
        }

        public void ResetSpellingDlg()
        {
            // 맞춤법 에디터가 팔레트(Palette)로 설정되면 필요없음.
        }

        public void CheckTranslatorValidSession()
        {
        }

        /// <summary>
        /// Logging out only asks the translate manager to cancel its session check; nothing else
        /// changes here.
        /// </summary>
        public void LogoutTranslate()
        {
            HslTranslateManager foundTranslatorManager = FrameProxy.GetTranslateManager();
            if (foundTranslatorManager == null)
            {
                return;
            }

            foundTranslatorManager.SetCancelSessionCheck(true);
        }

        /// <summary>
        /// Passes the login state to the translate manager, then refreshes the translator UI
        /// through the framework. A missing manager stops the method before the refresh.
        /// </summary>
        public void SetTranslateState(bool isLogin)
        {
            HslTranslateManager foundTranslatorManager = FrameProxy.GetTranslateManager();
            if (foundTranslatorManager == null)
            {
                return;
            }

            if (isLogin == true)
            {
                foundTranslatorManager.SetLogin(true);
            }
            else
            {
                foundTranslatorManager.SetLogin(false);
            }

            Talretec.Controls.Framework foundFramework = HslApp.Framework;
            foundFramework.Update((int)MainFrameworkUpdateFlagValues.MFUF_TRANSLATOR);
        }

        /// <summary>
        /// Jumps only for indexes above zero, matching PopupLastPageInfo, which opens the popup
        /// only for such entries. The popup is closed in every case.
        /// </summary>
        private void LastWorkingInfoPopup_ChangePage(object sender, EventArgs e)
        {
            if (LastWorkingPageIndex != -1 && LastWorkingPageIndex > 0)
            {
                HslMarker foundMarker = GetMarker();
                if (foundMarker != null)
                {
                    foundMarker.ChangeSelectPage(LastWorkingPageIndex);
                }
            }

            ClosePopupLastWorkingInfo();
        }

        /// <summary>
        /// Applies only the HandFinger cursor name, and only when the sender is a FrameworkElement;
        /// any other name leaves the cursor unchanged.
        /// </summary>
        private void LastWorkingInfoPopup_ChangeCursor(object sender, HslChangeCursorEventArgs e)
        {
            if (e.Name == HslThumbnailViewCursor.CursorType.HandFinger.ToString())
            {
                FrameworkElement currentElement = sender as FrameworkElement;
                if (currentElement != null)
                {
                    currentElement.Cursor = HslThumbnailViewCursor.GetCursor(HslThumbnailViewCursor.CursorType.HandFinger);
                }
            }
        }
        #endregion
    }

}
