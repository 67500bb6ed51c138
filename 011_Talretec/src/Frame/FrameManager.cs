/*
 * Keeps every top-level FrameWindow in a dictionary keyed by a string id, and keeps a second list
 * in activation order whose last entry is the current frame. CreateFrame builds a frame through
 * UxXmlLoader, registers it in both collections and subscribes to its lifecycle events. The
 * Activated, Closed, StateChanged and NotifyClose handlers then keep the current frame, the order
 * list, the taskbar timer and the close queue up to date. Skin, culture, UX XML, font and RTL
 * changes are pushed to every frame. Init must run before CreateFrame and before the font or RTL
 * setters, because it supplies the loader, ThemeInfo and the context menu and dialog managers.
 * Win32 calls disable and enable frames during thread-modal loops, find owned system dialogs by
 * walking the z-order, tile and cascade windows, and poll an auto-hide taskbar.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Interop;
using System.ComponentModel;
using System.Timers;
using System.Windows.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Frame.Loader;
using Talretec.Foundation.Interface;
using Talretec.Util;

namespace Talretec.Frame
{
    /// <summary>
    /// Frames is the live id-to-frame dictionary, and the explicit IFrameManagerSite.Frames returns
    /// that same instance. After Dispose most members that reach frames, sortedFrames or the
    /// managers will see null, apart from those that check for it.
    /// </summary>
    public sealed class FrameManager : IFrameManagerSite, IDisposable
    {
        /// <summary>
        /// Counter behind GetNewFrameId. Because it is only ever incremented, an id is never handed
        /// out twice during this instance's life.
        /// </summary>
        private int frameId = 0;
        private FrameWindow currentFrame;
        /// <summary>
        /// Id-to-frame map. CreateFrame fills it and frame_Closed removes entries. Dispose sets it
        /// to null; GetFrame, GetCount and the modal handlers guard against that, but other members
        /// assume it is set.
        /// </summary>
        private Dictionary<string, FrameWindow> frames;
        private ShortCutManager shortCutManager;
        /// <summary>
        /// Maps a (view id, event name) pair to a handler. RegisterEventHandler creates it on first
        /// use, so it stays null until something is registered.
        /// </summary>
        private Dictionary<Tuple<string, string>, ViewEventHandler> eventHandlerMap;
        private FontFamily currentFontFamily;
        private PathManager pathManager;
        private UxXmlLoader uxXmlLoader;
        private ContextMenuManager contextMenuManager;
        private DlgManager dlgManager;
        /// <summary>
        /// Frames in activation order. The CurrentFrame setter moves a frame to the end, so the
        /// last entry is the most recently current frame and index 0 is the oldest.
        /// </summary>
        private List<FrameWindow> sortedFrames;
        /// <summary>
        /// Set once by the first frame_Loaded, so the one-time setup there (modal hooks, jump list,
        /// FirstFrameLoaded, reset warning) runs only once per manager.
        /// </summary>
        private bool isFirstFrameLoaded;
        /// <summary>
        /// Backing field for the lazy AutoHideTaskBarChecker property. It stays null until a frame
        /// state change first touches that property.
        /// </summary>
        private System.Timers.Timer autoHideTaskBarChecker;
        /// <summary>
        /// Scratch values that the timer callback fills on each tick: the taskbar rectangle and the
        /// cursor position.
        /// </summary>
        private RECT taskBarRect;
        private POINT cursorPos;
        private bool disposed;

        /// <summary>
        /// Only the frame collections and the ShortCutManager are created here. ThemeInfo, the
        /// loader and the other managers stay null until Init.
        /// </summary>
        public FrameManager(FrameEngine frameEngine)
        {
            FrameEngine = frameEngine;
            frames = new Dictionary<string, FrameWindow>();
            sortedFrames = new List<FrameWindow>();
            shortCutManager = new ShortCutManager();
            IsEnabledAutoActivate = true;
            // A static event keeps this instance reachable until UnregisterEvent removes the
            // handler, which Dispose does once for each frame.
            SystemParameters.StaticPropertyChanged += SystemParameters_StaticPropertyChanged;
        }

        public Dictionary<string, FrameWindow> Frames => frames;
        private FrameEngine FrameEngine { get; set; }
        private ThemeInfo ThemeInfo { get; set; }

        public IDictionary<ShortCutMode,ShortCutMap> ShortCutMaps { get; private set; }

        /// <summary>
        /// Creates a 100 ms System.Timers.Timer the first time the property is read, and does not
        /// start it. Elapsed is raised on a thread-pool thread, not on the UI thread.
        /// </summary>
        private System.Timers.Timer AutoHideTaskBarChecker
        {
            get
            {
                if (autoHideTaskBarChecker == null)
                {
                    autoHideTaskBarChecker = new System.Timers.Timer(100);
                    autoHideTaskBarChecker.Elapsed += AutoHideTaskBarChecker_Elapsed;
                }
                return autoHideTaskBarChecker;
            }
        }

        public event EventHandler FirstFrameLoaded;
        public event FrameEventHandler FrameCreated;
        public event FrameEventHandler FrameClosed;
        /// <summary>
        /// Guarded by disposed, so a second call does nothing. Each frame is unhooked and disposed
        /// before the collections are dropped, so no frame event can reach this manager after that
        /// point.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                if (frames != null)
                {
                    foreach (var frame in frames.Values)
                    {
                        // UnregisterEvent also removes the static SystemParameters handler and
                        // clears the three manager events. Removing a handler that is already gone
                        // has no effect, so repeating this for each frame changes nothing after
                        // the first pass.
                        UnregisterEvent(frame);
                        frame.Dispose();
                    }
                    //Linux에서 imagearea가 dispose된 상태에서, 참조되는것을 방지
                    frames = null;
                }

                //xpf modal interop event
                ComponentDispatcher.EnterThreadModal -= ComponentDispatcher_EnterThreadModal;
                // These two handlers are attached in frame_Loaded for the first loaded frame. If
                // no frame ever loaded, removing them here has no effect.
                ComponentDispatcher.LeaveThreadModal -= ComponentDispatcher_LeaveThreadModal;

                // The timer is only disposed if the lazy property ever created it. Nulling the
                // field means a later read of the property would build a new one.
                if (autoHideTaskBarChecker != null)
                {
                    autoHideTaskBarChecker.Dispose();
                    autoHideTaskBarChecker = null;
                }
                //linux context menu에서 selection list 관리로 인한 메모리 릭으로 dispose되지 않기 때문에
                //보유한 reference 삭제.
                sortedFrames = null;
                // Dropping these references lets the registered handlers and their targets be
                // collected, even if something else still holds this manager.
                eventHandlerMap = null;

                if (shortCutManager != null)
                {
                    shortCutManager.Dispose();
                    shortCutManager = null;
                }

                uxXmlLoader = null;
                pathManager = null;
                contextMenuManager = null;
                dlgManager = null;
            }
            disposed = true;
        }
        /// <summary>
        /// No finalizer is declared, so cleanup happens only when this method is called.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Detaches this manager from one frame's five events. It also detaches the process-wide
        /// SystemParameters handler and the three manager-level events, whatever frame is passed.
        /// </summary>
        private void UnregisterEvent(FrameWindow frame)
        {
            SystemParameters.StaticPropertyChanged -= SystemParameters_StaticPropertyChanged;
            if (frame != null)
            {
                frame.Loaded -= frame_Loaded;
                frame.StateChanged -= frame_StateChanged;
                frame.Closed -= frame_Closed;
                frame.Activated -= frame_Activated;
                frame.NotifyClose -= frame_NotifyClose;
            }
            ExtensionMethods.Dispose(FirstFrameLoaded);
            ExtensionMethods.Dispose(FrameCreated);
            ExtensionMethods.Dispose(FrameClosed);
        }

        /// <summary>
        /// The setter ignores null, the frame that is already current, and any frame not in the
        /// frames dictionary. Otherwise it moves the frame to the end of sortedFrames. For example,
        /// [A, B, C] with A set becomes [B, C, A]. Sub-modal frames become current but are never
        /// made Application.Current.MainWindow.
        /// </summary>
        public FrameWindow CurrentFrame
        {
            get { return currentFrame; }
            set
            {
                if (value == null) return;
                if (value == currentFrame) return;
                // ContainsValue scans every entry, so the cost grows with the number of open
                // frames.
                if (!frames.ContainsValue(value)) return;
                sortedFrames.Remove(value);
                sortedFrames.Add(value);

                currentFrame = value;
                if (currentFrame != null && !currentFrame.IsSubModalFrame) // dialog를 main으로 활성화 하지 않는다.
                    Application.Current.MainWindow = currentFrame.GetNativeImpl() as Window;
            }
        }

        /// <summary>
        /// The value is always stored, even with no frames, and CreateFrame applies it to later
        /// frames. When frames exist, the setter also pushes it to each frame and to the context
        /// menu and dialog managers, which come from Init.
        /// </summary>
        public FontFamily CurrentFontFamily
        {
            get { return currentFontFamily; }
            set
            {
                currentFontFamily = value;
                if (frames == null || frames.Count == 0) return;

                foreach (var frame in frames.Values)
                    frame.SetFontFamily(currentFontFamily);
                contextMenuManager.SetFontFamily(currentFontFamily);
                dlgManager.SetFontFamily(currentFontFamily);
            }
        }

        /// <summary>
        /// Refreshes one workspace item of the current frame. Nothing happens if there is no
        /// current frame, no workspace manager, or no WorkspaceItem with that id.
        /// </summary>
        public void UpdateWorkspace(string id)
        {
            if (CurrentFrame != null && CurrentFrame.WorkspaceManager != null)
            {
                //workspace.find에서 id로 못찾으면 경로(path)로 찾도록 되어 있기 때문에,아래에서 workspace item으로 캐스팅 되도록 해야만 한다.
                var item = CurrentFrame.WorkspaceManager.Find(id, false) as WorkspaceItem;
                if (item != null)
                    item.Update(-1);
            }
        }

        /// <summary>
        /// Works only on the current frame. The default priority is Loaded, and nothing happens
        /// when no frame is current.
        /// </summary>
        public void Update(int flag, FrameWindow.UpdatePriority updatePriority= FrameWindow.UpdatePriority.Loaded)
        {
            if (CurrentFrame == null) return;
            CurrentFrame.UpdateUsingPriority(flag, updatePriority);
        }

        /// <summary>
        /// Looks only at the current frame's shortcut table. With no current frame it returns null
        /// rather than an empty list.
        /// </summary>
        public IList<string> GetShortcutStrings(string commandName)
        {
            if (CurrentFrame != null)
                return CurrentFrame.GetShortCutStrings(commandName);

            return null;
        }

        /// <summary>
        /// Same rule as GetShortcutStrings: the current frame's first shortcut string, or null when
        /// no frame is current.
        /// </summary>
        public string GetFirstShortCutString(string commandName)
        {
            if (CurrentFrame != null)
                return CurrentFrame.GetFirstShortCutString(commandName);
            else
                return null;
        }

        public event EventHandler AllFrameClosed;
        public event EventHandler SkinChanged;
        public event EventHandler CultureChanged;
        public event EventHandler UxXmlChanged;

        /// <summary>
        /// An empty or null name skips all reconfiguration, but SkinChanged is still raised. A
        /// preview only switches the skin. A real change also reruns ChangeUxXml with the UX XML
        /// name already in use, so that comparison inside finds no change.
        /// </summary>
        public void ChangeSkin(string skinName, bool isPreview = false)
        {
            if (!string.IsNullOrEmpty(skinName))
            {
                // The new name is written to PathManager and ThemeInfo before both SkinManager
                // init calls run.
                FrameEngine.ControlEngine.PathManager.SkinName = skinName;
                ThemeInfo.SkinName = skinName;
                FrameEngine.ControlEngine.SkinManager.Init();
                FrameEngine.ControlEngine.SkinManager.InitInternal(); // SkinManager::Init 에서 io 함부로 할 수 없어서 

                if (!isPreview)
                    ChangeUxXml(FrameEngine.ControlEngine.PathManager.UxXmlName, false);
            }

            // Raised with a null sender and empty args, whatever the skin name was.
            SkinChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Returns at once when the name equals PathManager.CultureName, so nothing is reloaded and
        /// CultureChanged is not raised.
        /// </summary>
        public void ChangeCulture(string cultureName)
        {
            if (FrameEngine.ControlEngine.PathManager.CultureName == cultureName) return;

            FrameEngine.ControlEngine.PathManager.CultureName = cultureName;
            // CultureInfo.GetCultureInfo throws CultureNotFoundException for a name it does not
            // know. Both the formatting culture and the UI culture of the calling thread are
            // switched.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(cultureName);
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(cultureName);
            // The string, image, menu, smart tag, command and data source managers are
            // reinitialised before any frame is reloaded, so the reload below uses the new
            // culture's resources.
            FrameEngine.ControlEngine.StringManager.Init();
            FrameEngine.ControlEngine.ImageManager.Init();
            FrameEngine.ControlEngine.ContextMenuManager.Init();
            FrameEngine.ControlEngine.SmartTagManager.Init();
            FrameEngine.CommandManager.Init();
            FrameEngine.DataSourceManager.Init();

            // Each frame is fully reloaded from the UX XML (the true argument) and its workspaces
            // are reinitialised. Its last menu tab is then reselected before the selected tab id
            // is cleared and the update events are raised.
            foreach (var frame in Frames.Values)
            {
                FrameEngine.UxXmlLoader.LoadFrame(frame, true);
                InitWorkspace(frame);
                frame.SelectMenuTab(frame.LastMenuTabId, true, true);
                frame.HideMenuTabsExcludeNormal();
                frame.OccurLoadedEvent();
                frame.SelectedMenuTabId = null;
                frame.OccurUpdateMenuTabEvent();
                frame.Update(-1);
            }
            // The skin is reinitialised after every frame has been rebuilt.
            FrameEngine.ControlEngine.SkinManager.Init();

            // Setting IsRtlLayout pushes the direction to every frame and to both managers and
            // stores it in ThemeInfo. From then on the getter returns that stored value instead of
            // working it out from the culture.
            if (PathManager.IsRtlCulture(cultureName) == true)
            {
                IsRtlLayout = true;
            }
            else
            {
                IsRtlLayout = false;
            }

            ThemeInfo.CultureName = cultureName;

            CultureChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Changes are made only when a frame is current. With no current frame, the method only
        /// reinitialises the skin, checks the EasterEgg theme, stores the name and raises
        /// UxXmlChanged. Workspaces are saved and reopened only when restoreWorkspace is true and
        /// the name actually differs from the one in PathManager.
        /// </summary>
        public void ChangeUxXml(string uxXmlName, bool restoreWorkspace = false)
        {
            bool isUxXmlChanged = false;
            if (CurrentFrame != null)
            {
                // This value is read but never used later in the method.
                var currentMenuTab = CurrentFrame.SelectedMenuTabId;

                if (FrameEngine.ControlEngine.PathManager.UxXmlName != uxXmlName)
                    isUxXmlChanged = true;

                FrameEngine.ControlEngine.PathManager.UxXmlName = uxXmlName;
                ChangeCulture(FrameEngine.ControlEngine.PathManager.CultureName);

                FrameEngine.DataSourceManager.Init();
                FrameEngine.CommandManager.Init();
                shortCutManager.Init(FrameEngine.ControlEngine);
                FrameEngine.ControlEngine.ImageManager.Init();
                FrameEngine.ControlEngine.ContextMenuManager.Init();
                FrameEngine.ControlEngine.SmartTagManager.Init();

                foreach (var frame in FrameEngine.FrameManager.Frames.Values)
                {
                    // The flag stays true for every frame until the second loop at the end, after
                    // UxXmlChanged has been raised.
                    frame.IsChangingUxXml = true;

                    // Open workspace ids are saved before LoadFrame replaces the layout. The final
                    // loop reopens them with OpenSavedWorkspace.
                    if (restoreWorkspace && isUxXmlChanged)
                        frame.WorkspaceManager.SaveOpeningWorkspacesId();

                    // isUxXmlChanged is passed as the reload flag, so an unchanged name (for
                    // example, when called from ChangeSkin) is passed as false.
                    FrameEngine.UxXmlLoader.LoadFrame(frame, isUxXmlChanged);
                    frame.ArrangeMainParts(frame.IsFullScreen, false);
                    frame.HideMenuTabsExcludeNormal();
                    frame.OccurLoadedEvent();
                    frame.HideMenuTabsExcludeNormal();
                    frame.SelectedMenuTabId = null;
                    // Both menu tab ids are cleared, so every frame starts from no selected tab
                    // after the switch.
                    frame.LastMenuTabId = null;

                    frame.SelectFirstToolBoxTab();

                    // Workspaces are reinitialised only when the UX XML name really changed.
                    if (isUxXmlChanged)
                        InitWorkspace(frame);
                }
            }
            FrameEngine.ControlEngine.SkinManager.Init();


            // If the new UX XML name matches the EasterEgg theme, that theme is applied as a skin
            // preview, which does not call back into this method. Otherwise, if that theme is
            // still the active skin, the default skin is applied for real. That reenters
            // ChangeUxXml once, and by then SkinName is the default name.
            if (FrameEngine.EasterEgg != null && FrameEngine.EasterEgg.GetThemeName().Equals(uxXmlName))
            {
                ChangeSkin(uxXmlName, true);
            }
            else if (FrameEngine.EasterEgg != null && FrameEngine.ControlEngine.PathManager.SkinName.Equals(FrameEngine.EasterEgg.GetThemeName()))
            {
                ChangeSkin(PathManager.DefaultSkinName, false);
            }



            // ThemeInfo is updated and UxXmlChanged is raised before saved workspaces are reopened
            // and IsChangingUxXml is cleared.
            ThemeInfo.UxXmlName = uxXmlName;
            if (UxXmlChanged != null)
                UxXmlChanged(null, EventArgs.Empty);

            foreach (var frame in FrameEngine.FrameManager.Frames.Values)
            {
                if (restoreWorkspace && isUxXmlChanged)
                    frame.WorkspaceManager.OpenSavedWorkspace();

                frame.IsChangingUxXml = false;
            }
        }

        /// <summary>
        /// An explicit value stored in ThemeInfo wins. Otherwise the direction follows the culture
        /// name held by the PathManager given to Init. For example, with no stored value,
        /// PathManager.IsRtlCulture decides from pathManager.CultureName.
        /// </summary>
        public bool IsRtlLayout
        {
            get
            {
                if (ThemeInfo != null)
                {
                    if (ThemeInfo.IsRtlLayout.HasValue)
                        return ThemeInfo.IsRtlLayout.Value;
                }
                return PathManager.IsRtlCulture(pathManager.CultureName);
            }
            // The setter applies to every open frame and to both managers, so Init must already
            // have run. It also stores the value, which overrides the culture-based default from
            // then on.
            set
            {
                if (frames != null)
                {
                    foreach (var frame in frames.Values)
                        frame.UseRtlLayout(value);
                }
                contextMenuManager.UseRtlLayout(value);
                dlgManager.UseRtlLayout(value);
                ThemeInfo.IsRtlLayout = value;
            }
        }

        /// <summary>
        /// This and the following option properties hold no state of their own. Each reads and
        /// writes the matching member of FrameEngine.ControlEngine.RecentManager.
        /// </summary>
        public bool IsBallonTip
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsBallonTip; }
            set { FrameEngine.ControlEngine.RecentManager.IsBallonTip = value; }
        }

        public bool IsShowToastTip
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsShowToastTip; }
            set { FrameEngine.ControlEngine.RecentManager.IsShowToastTip = value; }
        }

        public bool IsShowRecentFileList
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsShowRecentFileList; }
            set { FrameEngine.ControlEngine.RecentManager.IsShowRecentFileList = value; }
        }

        public bool UseOtherAppRecentFileList
        {
            get { return FrameEngine.ControlEngine.RecentManager.UseOtherAppRecentFileList; }
            set { FrameEngine.ControlEngine.RecentManager.UseOtherAppRecentFileList = value; }
        }

        public bool UseTempFileRecentFileList
        {
            get { return FrameEngine.ControlEngine.RecentManager.UseTempFileRecentFileList; }
            set { FrameEngine.ControlEngine.RecentManager.UseTempFileRecentFileList = value; }
        }

        public bool IsFontNamePreview
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsFontNamePreview; }
            set { FrameEngine.ControlEngine.RecentManager.IsFontNamePreview = value; }
        }

        public bool IsCategoryFontNameCombo
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsCategoryFontNameCombo; }
            set { FrameEngine.ControlEngine.RecentManager.IsCategoryFontNameCombo = value; }
        }

        public bool HasRecentFontName
        {
            get { return FrameEngine.ControlEngine.RecentManager.HasRecentFontName; }
            set { FrameEngine.ControlEngine.RecentManager.HasRecentFontName = value; }
        }

        public bool DramezaFontsOnTop
        {
            get { return FrameEngine.ControlEngine.RecentManager.DramezaFontsOnTop; }
            set { FrameEngine.ControlEngine.RecentManager.DramezaFontsOnTop = value; }
        }

        public int MaxRecentFileCount
        {
            get { return FrameEngine.ControlEngine.RecentManager.MaxRecentFileCount; }
            set { FrameEngine.ControlEngine.RecentManager.MaxRecentFileCount = value; }
        }

        public int MaxRecentFontCount
        {
            get { return FrameEngine.ControlEngine.RecentManager.MaxRecentFontCount; }
            set { FrameEngine.ControlEngine.RecentManager.MaxRecentFontCount = value; }
        }

        /// <summary>
        /// The name differs from its backing member, which is RecentManager.OptionEditSmartTag.
        /// </summary>
        public bool IsEnabledSmartTag
        {
            get { return FrameEngine.ControlEngine.RecentManager.OptionEditSmartTag; }
            set { FrameEngine.ControlEngine.RecentManager.OptionEditSmartTag = value; }
        }

        public bool IsNotifyUnLicenseFont
        {
            get { return FrameEngine.ControlEngine.RecentManager.IsNotifyUnLicenseFont; }
            set { FrameEngine.ControlEngine.RecentManager.IsNotifyUnLicenseFont = value; }
        }

        /// <summary>
        /// Type 0 places frames in vertical columns and type 1 in horizontal rows; any other type
        /// places nothing. The most recently active frame goes first, at the top or left. For 5
        /// frames with type 0: w = 2, rows = 2 (2*3 is not below 5), and rowsPlus = 2 - (5 - 4) =
        /// 1. So column 0 stacks 2 frames and column 1 stacks 3. With 0 frames Sqrt gives 0 and the
        /// loops do not run.
        /// </summary>
        public void WindowAlignTile(int type)
        {
            int first = 0;
            int second = 1;

            // The target area is the working rectangle of the oldest frame's window, or the
            // primary work area when there are no frames.
            Rect rect = sortedFrames.Count > 0 ? CoordinateUtil.GetWorkingRect(sortedFrames[0].GetNativeImpl() as Window) : SystemParameters.WorkArea;

            double top = 0;
            double bottom = 0;
            double left = 0;
            double right = 0;

            int rows = 0;
            int w = 0;
            int rowsPlus = 0;
            int colsPlus = 0;

            int colCount = sortedFrames.Count;
            // With exactly two frames the types are swapped. Type 0 then gives two frames side by
            // side (one row of two) instead of two stacked in one column.
            if (colCount == 2)
            {
                if (type == first) type = second;
                else if (type == second) type = first;
            }
            switch (type)
            {
            case 0:
                rows = w = (int)Math.Sqrt(colCount);
                if (w * (w + 1) < colCount) rows = w + 1;
                else rows = w;
                // rowsPlus is the number of leading columns that hold only w frames. The later
                // columns hold w + 1, so the slots add up to colCount.
                rowsPlus = rows - (colCount - w * rows);
                break;
            case 1:
                w = rows = (int)Math.Sqrt(colCount);
                if (rows * (rows + 1) < colCount) w = rows + 1;
                else w = rows;
                // colsPlus is the number of leading rows that hold only `rows` frames. The later
                // rows hold one more.
                colsPlus = w - (colCount - w * rows);
                break;
            }

            // Frames are taken from the end of sortedFrames, so the current frame gets the first
            // slot.
            int index = sortedFrames.Count - 1;
            double width = rect.Width;
            double height = rect.Height;
            if (type == 0)
            {
                for (int cols = 0; cols < rows; cols++)
                {
                    left = width * cols / rows;
                    right = width * (cols + 1) / rows;
                    int nextCol = 0;
                    if (cols >= rowsPlus) nextCol = 1;
                    for (int rowIdx = 0; rowIdx < w + nextCol; rowIdx++)
                    {
                        top = height * rowIdx / (w + nextCol);
                        bottom = height * (rowIdx + 1) / (w + nextCol);
                        if (index < 0)
                        {
                            return;
                        }
                        var frame = sortedFrames[index];
                        // A single frame is simply maximized. Otherwise a maximized frame is
                        // restored first so that its bounds can be set.
                        if (sortedFrames.Count == 1)
                        {
                           (frame.GetNativeImpl() as Window).WindowState = WindowState.Maximized;
                        }
                        else if (frame.GetWindowState() == WindowState.Maximized)
                        {
                           (frame.GetNativeImpl() as Window).WindowState = WindowState.Normal;
                        }
                        // Minimized frames still use up a slot (index is decremented) but keep
                        // their position, so their cell is left empty.
                        if (frame.GetWindowState() != WindowState.Minimized)
                        {
                            frame.Left = rect.Left + left;
                            frame.Width = right - left;
                            frame.Top = rect.Top + top;
                            frame.Height = bottom - top;
                        }
                        index--;
                    }
                }
            }
            else if (type == 1)
            {
                for (int rowIdx = 0; rowIdx < w; rowIdx++)
                {
                    top = height * rowIdx / w;
                    bottom = height * (rowIdx + 1) / w;
                    int nextCol = 0;
                    if (rowIdx >= colsPlus) nextCol = 1;
                    for (int cols = 0; cols < rows + nextCol; cols++)
                    {
                        left = width * cols / (rows + nextCol);
                        right = width * (cols + 1) / (rows + nextCol);
                        if (index < 0)
                        {
                            return;
                        }
                        var frame = sortedFrames[index];
                        if (sortedFrames.Count == 1)
                        {
                           (frame.GetNativeImpl() as Window).WindowState = WindowState.Maximized;
                        }
                        else if (frame.GetWindowState() == WindowState.Maximized)
                        {
                           (frame.GetNativeImpl() as Window).WindowState = WindowState.Normal;
                        }
                        if (frame.GetWindowState() != WindowState.Minimized)
                        {
                            frame.Left = rect.Left + left;
                            frame.Width = right - left;
                            frame.Top = rect.Top + top;
                            frame.Height = bottom - top;
                        }
                        index--;
                    }
                }
            }
        }

        /// <summary>
        /// Each non-minimized frame gets 3/4 of the working area and is shifted down and right by
        /// the title bar height plus 10. It returns to the top-left when the next window would
        /// overflow. For example, in a 1600x900 area with a 30 px title bar, the step is 40 and
        /// windows are 1200x675. After y = 200 the next y of 240 gives 915 &gt; 900, so the seventh
        /// window starts at the corner again.
        /// </summary>
        public void WindowAlignCascade()
        {
            Rect rect =  (sortedFrames.Count > 0 ? CoordinateUtil.GetWorkingRect((Window)sortedFrames[0].GetNativeImpl()) : SystemParameters.WorkArea);
            // The step comes from the current frame's title bar, so a current frame must exist.
            double hGap = FrameEngine.FrameManager.CurrentFrame.TitleBar.GetNativeImpl().ActualHeight + 10;

            double width = rect.Width * 3 / 4;
            double height = rect.Height * 3 / 4;

            double x = rect.X;
            double y = rect.Y;

            // frame.Activate() can reach frame_Activated, whose CurrentFrame setter removes and
            // re-adds entries in sortedFrames. Enumerating a copy keeps the loop independent of
            // that reordering.
            List<FrameWindow> clonedSortedFrames = new List<FrameWindow>();
            foreach (FrameWindow frame in sortedFrames)
            {
                clonedSortedFrames.Add(frame);
            }

            foreach (FrameWindow frame in clonedSortedFrames)
            {
                if (frame.GetWindowState() == WindowState.Maximized)
                {
                    (frame.GetNativeImpl() as Window).WindowState = WindowState.Normal;
                }

                // Minimized frames are skipped and do not advance the offset.
                if (frame.GetWindowState() != WindowState.Minimized)
                {
                    frame.Left = x;
                    frame.Width = width;
                    frame.Top = y;
                    frame.Height = height;
                    frame.Activate();

                    x = x + hGap;
                    y = y + hGap;

                    if ((x + width > rect.Right) || (y + height > rect.Bottom))
                    {
                        x = rect.Left; y = rect.Top;
                    }
                }
            }
        }

        /// <summary>
        /// Sets every registered frame's WPF window to Minimized, including sub-modal frames.
        /// </summary>
        public void WindowMinimizeAll()
        {
            foreach (FrameWindow frame in FrameEngine.FrameManager.Frames.Values)
            {
                (frame.GetNativeImpl() as Window).WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers affect this manager directly.
        /// </summary>
        public Dictionary<string, FrameWindow> GetFrames()
        {
            return frames;
        }
        
        /// <summary>
        /// Returns false for an unknown id; otherwise it returns whatever the frame's Activate
        /// returns. A null id makes TryGetValue throw.
        /// </summary>
        public bool Activate(string targetId)
        {
            FrameWindow frame = null;
            if (frames.TryGetValue(targetId, out frame))
                return frame.Activate();
            return false;
        }

        /// <summary>
        /// Activates the first WPF window in Application.Current.Windows that is a sub-modal
        /// FrameWindowImpl, and reports whether one was found.
        /// </summary>
        public bool ActivateSubModalFrame()
        {
            foreach (Window w in Application.Current.Windows)
            {
                if(w is FrameWindowImpl && (w as FrameWindowImpl).IsSubModalFrame)
                {                   
                    w.Activate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the live order list, not a copy; its last entry is the current frame.
        /// </summary>
        public List<FrameWindow> GetSortedFrames()
        {           
            return sortedFrames;
        }

        /// <summary>
        /// Callers can switch auto-activation off. ComponentDispatcher_LeaveThreadModal turns it
        /// back on when a modal loop ends.
        /// </summary>
        public bool IsEnabledAutoActivate { get; set; }

        /// <summary>
        /// Acts only inside a thread-modal loop while auto-activation is on. It tries, in order: a
        /// visible owned system dialog, then an enabled DialogImpl with no DialogResult yet, then
        /// the loaded current frame, then the first loaded frame. It returns false without
        /// activating anything when frameWindow is already the current frame.
        /// </summary>
        public bool ActivateEnabledWindow(FrameWindow frameWindow)
        {
            if (ComponentDispatcher.IsThreadModal == false || IsEnabledAutoActivate == false) return false;

            IntPtr hSystemDlg = FindSystemDialogHandle();
            if (hSystemDlg != IntPtr.Zero && NativeMethods.IsWindowVisible(hSystemDlg))
            {
                NativeMethods.SetForegroundWindow(hSystemDlg);
                return true;
            }

            foreach (Window window in Application.Current.Windows)
            {
                IntPtr hThisWnd = new WindowInteropHelper(window).Handle;

                var dlgImpl = window as DialogImpl;
                if (dlgImpl != null)
                {
                    // A DialogImpl that has no DialogResult yet and whose window is enabled is
                    // treated as the dialog that should hold focus.
                    if (!dlgImpl.DialogResult.HasValue && NativeMethods.IsWindowEnabled(hThisWnd))
                    {
                        dlgImpl.Activate();
                        return true;
                    }
                }
            }

            if (frameWindow == CurrentFrame) return false;

            if (CurrentFrame != null && CurrentFrame.IsLoaded == true)
            {
                CurrentFrame.Activate();
                return true;
            }
            else
            {
                if (Frames != null)
                {
                    foreach (FrameWindow frame in Frames.Values)
                    {
                        if (frame.IsLoaded == true)
                            return frame.Activate();
                    }
                }
            }
            return false;
        }
        
 
        /// <summary>
        /// For each WPF window, walks the windows just above it in z-order for as long as they are
        /// owned by that window. It returns the first one whose style has bit 0x80 or 0x200. If a
        /// window's immediate predecessor is not owned by it, that window is not searched further.
        /// IntPtr.Zero means nothing was found or Frames is null.
        /// </summary>
        public IntPtr FindSystemDialogHandle()
        {            
            if (Frames == null) return IntPtr.Zero;
            // System Dialog인지 찾기.
            foreach (Window w in Application.Current.Windows)
            {
                IntPtr hWnd = new WindowInteropHelper(w).Handle;
                //시스템 Dialog의 경우 z-order상 owner 앞쪽에 있는 owned 윈도우를 탐색한다.
                IntPtr hwndNext = NativeMethods.GetWindow(hWnd, 3);   // 3 == GW_HWNDPREV ( z-order상 상대적으로 앞에 있는 윈도우 핸들)
                IntPtr hwndNextNext = NativeMethods.GetWindow(hwndNext, 4);  // 4 == GW_OWNER ( owner 윈도우 핸들)
                
                // Windows with no handle yet, or with nothing above them, or whose predecessor has
                // no owner, are skipped.
                if(hWnd == IntPtr.Zero || hwndNext == IntPtr.Zero || hwndNextNext == IntPtr.Zero)
                {
                    continue;
                }
                
                int style = NativeMethods.GetWindowLong(hwndNext, -16); // GWL_STYLE
                
                // The walk ends as soon as a predecessor's owner is no longer this window.
                while (hwndNextNext == hWnd)
                {                   
                    // DS_MODALFRAME (0x80) or DS_SETFOREGROUND (0x200)
                    if ((style & 0x80) != 0 || (style & 0x200) != 0)            
                    {
                        return hwndNext;
                    }
                    
                    hwndNext = NativeMethods.GetWindow(hwndNext, 3);   // 3 == GW_HWNDPREV 
                    hwndNextNext = NativeMethods.GetWindow(hwndNext, 4); 
                    style = NativeMethods.GetWindowLong(hwndNext, -16); // GWL_STYLE
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Same z-order walk as FindSystemDialogHandle, but for one frame's window only. It returns
        /// IntPtr.Zero for a null frame or when no owned window directly above it has the dialog
        /// style bits.
        /// </summary>
        public IntPtr GetSystemDialogHandle(FrameWindow frameWindow)
        {
            if (frameWindow == null) return IntPtr.Zero;
            // System Dialog인지 찾기.
            IntPtr hWnd = new WindowInteropHelper(frameWindow.GetNativeImpl() as FrameWindowImpl).Handle;
            //시스템 Dialog의 경우 z-order상 owner 앞쪽에 있는 owned 윈도우를 탐색한다.
            IntPtr hwndNext = NativeMethods.GetWindow(hWnd, 3);   // 3 == GW_HWNDPREV ( z-order상 상대적으로 앞에 있는 윈도우 핸들)
            IntPtr hwndNextNext = NativeMethods.GetWindow(hwndNext, 4);  // 4 == GW_OWNER ( owner 윈도우 핸들)

            if (hWnd == IntPtr.Zero || hwndNext == IntPtr.Zero || hwndNextNext == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            int style = NativeMethods.GetWindowLong(hwndNext, -16); // GWL_STYLE

            while (hwndNextNext == hWnd)
            {
                // DS_MODALFRAME (0x80) or DS_SETFOREGROUND (0x200)
                if ((style & 0x80) != 0 || (style & 0x200) != 0)
                {
                    return hwndNext;
                }
                hwndNext = NativeMethods.GetWindow(hwndNext, 3);   // 3 == GW_HWNDPREV 
                hwndNextNext = NativeMethods.GetWindow(hwndNext, 4);
                style = NativeMethods.GetWindowLong(hwndNext, -16); // GWL_STYLE
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns the first window in Application.Current.Windows order whose native window is
        /// enabled, or null if none is. Windows earlier in that collection take priority.
        /// </summary>
        public Window FindEnableWindow()
        {
            foreach (Window window in Application.Current.Windows)
            {
                IntPtr hThisWnd = new WindowInteropHelper(window).Handle;
                if (NativeMethods.IsWindowEnabled(hThisWnd))
                {                    
                    return window;
                }
            }
            return null;
        }

        /// <summary>
        /// Disables the native window of every frame except the current one. When no frame is
        /// current, every frame is disabled.
        /// </summary>
        public void DisableAllFrames()
        {
            foreach (FrameWindow frame in Frames.Values)
            {
                if (FrameEngine.FrameManager.CurrentFrame == null || FrameEngine.FrameManager.CurrentFrame != frame)
                {
                    NativeMethods.EnableWindow(new WindowInteropHelper(frame.GetNativeImpl() as FrameWindowImpl).Handle, false);
                }
            }
        }

        /// <summary>
        /// Enables all frames and activates the current one only if the first enabled window is a
        /// frame. If it is a dialog, only the dialog is activated and the frames stay disabled.
        /// </summary>
        public void EnableAllFrames()
        {
            Window enableWindow = FindEnableWindow();
            if (enableWindow != null && enableWindow is FrameWindowImpl)
            {
                foreach (FrameWindow frame in Frames.Values)
                {
                    NativeMethods.EnableWindow(new WindowInteropHelper(frame.GetNativeImpl() as FrameWindowImpl).Handle, true);
                }
                if (FrameEngine.FrameManager.CurrentFrame != null)
                {
                    FrameEngine.FrameManager.CurrentFrame.Activate();
                }
            }
            else if (enableWindow != null && enableWindow is DialogImpl)
            {
                enableWindow.Activate();
            }         
        }

        #region IFrameManagerSite Members

        IDictionary<string, FrameWindow> IFrameManagerSite.Frames
        {
            get { return Frames; }
        }

        #endregion
        /// <summary>
        /// Only the HighContrast property triggers anything: it reinitialises the skin so that the
        /// new contrast setting takes effect.
        /// </summary>
        private void SystemParameters_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName != null && e.PropertyName.Equals("HighContrast"))
            {
                if (FrameEngine != null && FrameEngine.ControlEngine != null)
                {
                    FrameEngine.ControlEngine.SkinManager.Init();
                }
            }
        }

        /// <summary>
        /// ComponentDispatcher events are per thread, not per frame. The disposed check keeps a
        /// late call from enumerating the frames dictionary, which Dispose sets to null. Every
        /// frame except the current one is disabled while the modal loop runs.
        /// </summary>
        private void ComponentDispatcher_EnterThreadModal(object sender, EventArgs e)
        {
            if (disposed) return;

            foreach (FrameWindow frame in Frames.Values)
            {
                if (frame != CurrentFrame)
                    NativeMethods.EnableWindow(frame.GetWindowHandle(true), false);
            }
        }

        /// <summary>
        /// Re-enables every frame when the modal loop ends and turns auto-activation back on,
        /// undoing any earlier opt-out.
        /// </summary>
        private void ComponentDispatcher_LeaveThreadModal(object sender, EventArgs e)
        {
            if (disposed) return;

            foreach (FrameWindow frame in Frames.Values)
            {
                NativeMethods.EnableWindow(frame.GetWindowHandle(true), true);
            }
            IsEnabledAutoActivate = true;
        }        

        /// <summary>
        /// The first loaded frame triggers one-time setup. Every loaded frame then records its
        /// window state, saves its position, updates itself and, unless the TalroTo option is set,
        /// loads add-in overrides if an AddinManager exists.
        /// </summary>
        private void frame_Loaded(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;
            if (frame == null) return;

            if (isFirstFrameLoaded == false)
            {            
                isFirstFrameLoaded = true;
                //xpf modal interop event
                ComponentDispatcher.EnterThreadModal += ComponentDispatcher_EnterThreadModal;
                ComponentDispatcher.LeaveThreadModal += ComponentDispatcher_LeaveThreadModal;

                // IsJumpList is set before the deferred call, so registration is queued only once.
                // SystemIdle priority lets pending dispatcher work run first.
                if (FrameEngine.ControlEngine.RecentManager.IsJumpList == false)
                {
                    FrameEngine.ControlEngine.RecentManager.IsJumpList = true;
                    frame.GetNativeImpl().Dispatcher.BeginInvoke((Action)(() =>
                    {
                        RecentManager.RegisterJumpList();
                    }), System.Windows.Threading.DispatcherPriority.SystemIdle);

                }

                if (FirstFrameLoaded != null)
                FirstFrameLoaded(frame, null);

                // The reset warning is shown once, and then HasBeenReset is set to null so it is
                // not shown again.
                if (IniManager.HasBeenReset == true)
                {
                    Talretec.Controls.MessageBox.Show(FrameEngine.ControlEngine, FrameEngine.ControlEngine.StringManager.GetString("IDS_XmlParseException"), 
                        FrameEngine.ControlEngine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
                    IniManager.HasBeenReset = null;
                }
            }

            // Unlike frame_StateChanged, this records the state without checking IsSaveFrameState.
            FrameEngine.ControlEngine.RecentManager.SetFrameState("Frame", frame.WindowState);
            frame.SavePosition();
            frame.Update(-1);            

            if (!FrameEngine.ControlEngine.Framework.IsOption("TalroTo"))
            {
                if (FrameEngine.AddinManager != null)
                {
                    FrameEngine.AddinManager.LoadOverridesAsync(frame);
                }
            }
        }       

        /// <summary>
        /// Any activated frame becomes current, which moves it to the end of sortedFrames and,
        /// unless it is sub-modal, makes it the application's main window.
        /// </summary>
        private void frame_Activated(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;
            if (frame == null) return;
            
            CurrentFrame = frame;
        }

        /// <summary>
        /// The frame is removed from both collections before FrameClosed is raised. If frames
        /// remain, the most recently active survivor becomes current. For example, closing C in [A,
        /// B, C] leaves [A, B], and B becomes current. When the last frame closes, AllFrameClosed
        /// is raised instead.
        /// </summary>
        private void frame_Closed(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;
            if (frame == null) return;
        

            frames.Remove(frame.Id);
            sortedFrames.Remove(frame);

            // 이벤트 처리 후 dispose - PreparePrint에서 ClosedEvent dispatching 시 frame 참조하므로
            if (FrameClosed != null)
                FrameClosed(frame, e);

            frame.Dispose();       // Frame 관련 리소스 해제와 Frame 정보 저장이 필요없는 것들 해제
            
            if (frames.Count == 0)
            {
                if (AllFrameClosed != null)
                    AllFrameClosed(null, EventArgs.Empty);
            }
            else
            {
                CurrentFrame = sortedFrames[sortedFrames.Count - 1];
            }
        }

        /// <summary>
        /// Must run before CreateFrame, CurrentFontFamily, IsRtlLayout and ChangeUxXml, which use
        /// the loader, ThemeInfo and managers stored here. It also initialises shortcuts against
        /// the control engine.
        /// </summary>
        public void Init(ThemeInfo themeInfo, UxXmlLoader uxXmlLoader, PathManager pathManager, ContextMenuManager contextMenuManager, DlgManager dlgManager)
        {
            ThemeInfo = themeInfo;
            this.uxXmlLoader = uxXmlLoader;
            this.pathManager = pathManager;
            this.contextMenuManager = contextMenuManager;
            this.dlgManager = dlgManager;

            shortCutManager.Init(FrameEngine.ControlEngine);
        }               

        /// <summary>
        /// Post-increment: the first call returns "0", the next "1", and so on.
        /// </summary>
        public string GetNewFrameId()
        {
            return frameId++.ToString();
        }

        /// <summary>
        /// When true, frame_NotifyClose sends WM_CLOSE straight away and skips the queued,
        /// one-at-a-time path.
        /// </summary>
        public bool isAsyncAllClose = false;
        /// <summary>
        /// Builds the frame from UX XML and optionally collapses its bars. It then registers it and
        /// hooks its events before making it current and raising FrameCreated. preClosedHandler is
        /// subscribed to Closed before frame_Closed, so for an ordinary multicast event it runs
        /// while the frame is still registered.
        /// </summary>
        public FrameWindow CreateFrame(FrameEventHandler preClosedHandler, bool isEmptyStyle = false, bool isLoadPosition = true, bool isSavePosition = true, bool isSaveFrameState = true, FrameWindow ownerFrameRef = null)
        {
            FrameWindow frame = new FrameWindow(FrameEngine.ControlEngine, GetNewFrameId(), shortCutManager, ownerFrameRef);
            // The new frame shares the skin manager's current Dic.
            frame.Dic = FrameEngine.ControlEngine.SkinManager.Dic;

            ProfileUtil.Begin("FrameManager::CreateFrame - UxXmlLoader.LoadFrame");
            uxXmlLoader.LoadFrame(frame, true);
            ProfileUtil.End("FrameManager::CreateFrame - UxXmlLoader.LoadFrame");
            // An empty-style frame has its menu bar, tool box, toolbar and status bar panels
            // collapsed, where they exist.
            if (isEmptyStyle)
            {
                frame.IsEmptyStyle = true;
                if (frame.MenuBar != null)
                    frame.MenuBar.Visibility = AttrType.Visibility.Collapsed;

                if (frame.ToolBoxPanel != null)
                    frame.ToolBoxPanel.Visibility = AttrType.Visibility.Collapsed;

                if (frame.ToolBarPanel != null)
                    frame.ToolBarPanel.Visibility = AttrType.Visibility.Collapsed;

                if (frame.StatusBarPanel != null)
                    frame.StatusBarPanel.Visibility = AttrType.Visibility.Collapsed;
            }

            // Workspaces are set up before the frame is registered, so the option-based disabling
            // is done before anything can look the frame up.
            InitWorkspace(frame);
            // Dictionary.Add throws on a duplicate id. Ids from GetNewFrameId are not repeated, so
            // this only matters if ids come from elsewhere.
            frames.Add(frame.Id, frame);
            sortedFrames.Add(frame);
            frame.Loaded += frame_Loaded;

            if (preClosedHandler != null)
                frame.Closed += preClosedHandler;

            frame.StateChanged += frame_StateChanged;
            frame.Closed += frame_Closed;
            frame.Activated += frame_Activated;
            frame.NotifyClose += frame_NotifyClose;

            if (CurrentFontFamily != null)
                frame.FontFamily = CurrentFontFamily;

            if (isLoadPosition)
                frame.LoadPosition();

            frame.IsSavePosition = isSavePosition;

            // The outgoing current frame's workspace info is saved before the new frame replaces
            // it as current.
            if (CurrentFrame != null && CurrentFrame.WorkspaceManager != null)
            {
                CurrentFrame.WorkspaceManager.SaveSerializableWorkspaceInfo();
            }

            frame.IsSaveFrameState = isSaveFrameState;
            // The frame is already last in sortedFrames, so the setter leaves the order as it is,
            // makes the frame current and, unless it is sub-modal, makes it the main window.
            CurrentFrame = frame;
            if (FrameCreated != null)
                FrameCreated(frame, null);
            return frame;
        }
        
        /// <summary>
        /// Returns null for an unknown id or after Dispose. A null id makes TryGetValue throw.
        /// </summary>
        public FrameWindow GetFrame(string frameId)
        {
            FrameWindow result = null;
            if (frames != null)
                frames.TryGetValue(frameId, out result);

            return result;
        }

        /// <summary>
        /// These statics are shared by every FrameManager instance. They hold handles of close
        /// requests that arrived while another close was still running.
        /// </summary>
        static List<IntPtr> frameWindowHandles = new List<IntPtr>();
        static bool isQueryClose = false;
        /// <summary>
        /// Close requests are handled one at a time. If a second request arrives while the first
        /// WM_CLOSE is still being processed (for example, inside a nested message loop), its
        /// handle is queued. Once a close returns, the oldest queued handle is sent a posted
        /// WM_CLOSE, and only one is taken per completed close.
        /// </summary>
        private void frame_NotifyClose(object sender, EventArgs e)
        {
            FrameWindow frameWindow = sender as FrameWindow;
            IntPtr hCloseFrameWnd = frameWindow.GetWindowHandle(true);

            if(isAsyncAllClose)
            {
                frameWindow.SetReadyClose(true);
                NativeMethods.SendMessage(hCloseFrameWnd, 0x0010, IntPtr.Zero, IntPtr.Zero); // WM_CLOSE
                return;
            }
            
            // Send is the highest dispatcher priority, so the close runs ahead of other queued
            // work on the frame's thread.
            frameWindow.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (isQueryClose == false)
                {
                    isQueryClose = true;
                    frameWindow.SetReadyClose(true);
                    NativeMethods.SendMessage(hCloseFrameWnd, 0x0010, IntPtr.Zero, IntPtr.Zero); // WM_CLOSE
                    isQueryClose = false;
                    if(frameWindowHandles.Count > 0)
                    {
                        NativeMethods.PostMessage(frameWindowHandles[0], 0x0010, IntPtr.Zero, IntPtr.Zero); // WM_CLOSE
                        frameWindowHandles.RemoveAt(0);
                    }
                           
                }
                else
                {
                    frameWindowHandles.Add(hCloseFrameWnd);
                }
                
            }), System.Windows.Threading.DispatcherPriority.Send);
        }
        
        /// <summary>
        /// Runs on a timer thread every 100 ms. If the shell reports a non-zero appbar state and
        /// the cursor is inside the taskbar rectangle (edges included), it brings the taskbar to
        /// the foreground, but only while the current frame is active.
        /// </summary>
        private void AutoHideTaskBarChecker_Elapsed(object sender, ElapsedEventArgs e)
        {   
            IntPtr taskBarHandle = NativeMethods.FindWindow("Shell_TrayWnd", null);
            APPBARDATA appBarData = new APPBARDATA(taskBarHandle);

            // SHAppBarMessage expects cbSize to hold the size of the structure before the call.
            appBarData.cbSize = Marshal.SizeOf<APPBARDATA>(appBarData);

            if ((int)NativeMethods.SHAppBarMessage(4, ref appBarData) == 0) // ABM_GETSTATE
            {
                return;
            }

            NativeMethods.GetWindowRect(taskBarHandle, out taskBarRect);
            NativeMethods.GetCursorPos(out cursorPos);
            POINT ptCursor = cursorPos;
            if (taskBarRect.left <= ptCursor.x && ptCursor.x <= taskBarRect.right && taskBarRect.top <= ptCursor.y && ptCursor.y <= taskBarRect.bottom)
            {
                if (CurrentFrame != null)
                {
                    // IsActive belongs to a WPF object and has to be read on its dispatcher
                    // thread, so the check runs through a synchronous Invoke.
                    CurrentFrame.Dispatcher.Invoke(DispatcherPriority.Send, (Action)(() =>
                    {
                        if (CurrentFrame.IsActive == true)
                        {
                            NativeMethods.SetForegroundWindow(taskBarHandle);
                        }
                    }));
                }                
            }         
        }       

        /// <summary>
        /// Minimized changes are ignored. Maximizing starts the taskbar timer if it is not already
        /// running. Any other change stops it only when no frame is still maximized. For example,
        /// restoring one of two maximized frames keeps the timer running.
        /// </summary>
        private void frame_StateChanged(object sender, EventArgs e)
        {
            FrameWindow frame = sender as FrameWindow;
            if (frame == null || frame.WindowState == WindowState.Minimized)
                return;

            if (frame.IsSaveFrameState)
                FrameEngine.ControlEngine.RecentManager.SetFrameState("Frame", frame.WindowState);

            if (frame.WindowState == WindowState.Maximized && AutoHideTaskBarChecker.Enabled == false)
            {
                AutoHideTaskBarChecker.Start();
            }
            else
            {                
                bool hasMax = false;
                foreach (FrameWindow fw in Frames.Values)
                {
                    if (fw.WindowState == WindowState.Maximized)
                    {
                        hasMax = true;
                        break;
                    }
                }
                if (hasMax == false && AutoHideTaskBarChecker.Enabled == true)
                {
                    AutoHideTaskBarChecker.Stop();
                }

            }

        }
        /// <summary>
        /// Tries the process's main window first. Otherwise it enumerates the top-level windows and
        /// returns the first matching one whose owning thread belongs to the process, and when
        /// visibleOnly is set it must also be visible. Returning false from the callback stops
        /// EnumWindows. IntPtr.Zero means no match, or that the process has no threads.
        /// </summary>
        public static IntPtr FindFirstFrameWindowImplHandle(Process process, string appName, bool visibleOnly = true)
        {
            if (IsFrameWindowImplHandle(process.MainWindowHandle, appName))
                return process.MainWindowHandle;

            IntPtr hFrameWnd = IntPtr.Zero;
            if (process.Threads.Count > 0)
            {
                NativeMethods.EnumWindows(delegate (IntPtr windowHandle, IntPtr param)
                {
                    if (IsFrameWindowImplHandle(windowHandle, appName))
                    {
                        //linux에서 mainWindowhandle이(소유자,메인?) invisible 인 경우가 있었음 - 그래서 이 코드가 추가됨.
                        //native에서 임시로 만든 참조용 window인데, visible로 세팅되지 않은 상태일 수도 있음.
                        if (visibleOnly)
                        {
                            if (NativeMethods.IsWindowVisible(windowHandle))
                            {
                                // The returned value is the creating thread's id, which is
                                // compared with each thread of the target process.
                                uint i = NativeMethods.GetWindowThreadProcessId(windowHandle, IntPtr.Zero);
                                foreach (ProcessThread msoThread in process.Threads)
                                {
                                    if (i == msoThread.Id)
                                    {
                                        hFrameWnd = windowHandle;
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            uint i = NativeMethods.GetWindowThreadProcessId(windowHandle, IntPtr.Zero);
                            foreach (ProcessThread msoThread in process.Threads)
                            {
                                if (i == msoThread.Id)
                                {
                                    hFrameWnd = windowHandle;
                                    return false;
                                }
                            }
                        }                            
                    }
                    return true;
                }, IntPtr.Zero);
            }
            return hFrameWnd;
        }

        /// <summary>
        /// A handle matches only if bit 0x40000 of its GetWindowLong value at index -20 is set and
        /// its class name starts, ignoring case, with the built prefix. For example, appName "Foo"
        /// gives the prefix "HwndWrapper[Foo.exe;;", which the class "HwndWrapper[Foo.exe;;1]"
        /// matches.
        /// </summary>
        private static bool IsFrameWindowImplHandle(IntPtr handle, string appName)
        {
            if (handle == IntPtr.Zero)
                return false;

            if ((NativeMethods.GetWindowLong(handle, -20) & 0x40000) == 0)
                return false;

            StringBuilder name = new StringBuilder(256);
            string classNamePrefix = string.Format("HwndWrapper[{0}.exe;;", appName);
            // Class names are read into a 256-character buffer, so longer names are cut off before
            // the prefix test.
            NativeMethods.GetClassName(handle, name, 256);

            if (name.ToString().ToLower().StartsWith(classNamePrefix.ToLower()))
                return true;

            return false;
        }

        /// <summary>
        /// These three helpers act on the current frame only, and do nothing when there is none.
        /// </summary>
        public void MinimizeCurrentFrame()
        {
            if (CurrentFrame != null)
                CurrentFrame.Minimize();
        }

        public void ToggleCurrentFrameState()
        {
            if (CurrentFrame != null)
                CurrentFrame.ToggleWindowState();
        }

        public void CloseCurrentFrame()
        {
            if (CurrentFrame != null)
                CurrentFrame.Close();
        }

        /// <summary>
        /// Returns 0 after Dispose, when frames is null.
        /// </summary>
        public int GetCount()
        {
            if (frames == null) return 0;
            return frames.Count;
        }

        /// <summary>
        /// Only stores the handler. It is attached later, when CheckViewEventHandler runs for a
        /// view with this id. Registering the same id and event name twice makes Dictionary.Add
        /// throw.
        /// </summary>
        public void RegisterEventHandler(string id, string eventName, ViewEventHandler handler)
        {
            if(eventHandlerMap == null)
                eventHandlerMap = new Dictionary<Tuple<string, string>, ViewEventHandler>() ;

            eventHandlerMap.Add(Tuple.Create<string,string>(id, eventName),handler);
        }

        /// <summary>
        /// Attaches every registered handler whose id matches the view id to the event of the same
        /// name on the view. Event names the view type does not have are skipped. The handler's
        /// method and its target object are passed to CreateDelegate.
        /// </summary>
        public void CheckViewEventHandler(View view)
        {
            if (view == null) return;

            if (eventHandlerMap == null) return;

            foreach (Tuple<string, string> tuple in eventHandlerMap.Keys)
            {
                if (tuple.Item1 == view.Id)
                {
                    // The event is looked up by name on the view's runtime type, so events
                    // declared on subclasses are found too.
                    EventInfo info = view.GetType().GetEvent(tuple.Item2);
                    if(info != null)
                    {
                        // The delegate is rebuilt as the event's own handler type from the stored
                        // target and method. CreateDelegate throws if that method's signature does
                        // not fit the event.
                        Delegate handler = Delegate.CreateDelegate(info.EventHandlerType, eventHandlerMap[tuple].Target, eventHandlerMap[tuple].Method);
                        info.AddEventHandler(view, handler);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the flag to every open frame's EnableNativeViews.
        /// </summary>
        public void EnableNativeViews(bool enable)
        {
            foreach (FrameWindow frame in frames.Values)
            {
                frame.EnableNativeViews(enable);
            }
        }

        /// <summary>
        /// Sets AllowDrop on every open frame to the same value.
        /// </summary>
        public void AllowDrop(bool allowDrop)
        {
            foreach (FrameWindow frame in frames.Values)
            {
                frame.AllowDrop = allowDrop;
            }
        }

        /// <summary>
        /// Returns null after Dispose, when the shortcut manager is gone. Otherwise it returns the
        /// manager's result for the key event in the given mode.
        /// </summary>
        public bool? ProcessShortCut(KeyEventArgs e, ShortCutMode targetMode = ShortCutMode.Default, bool useDefaultMode = true)
        {
            if (shortCutManager == null) return null;
            return shortCutManager.ProcessShortCut(FrameEngine.ControlEngine.FrameSite, e, targetMode, useDefaultMode);
        }
        /// <summary>
        /// Each framework option calls IsDisableWorkspace for its own set of workspace ids, so an
        /// id shared by several options, such as IDC_ChatBot, can be passed more than once. The
        /// last call is made for every frame whatever the options are.
        /// </summary>
        private void InitWorkspace(FrameWindow frame)
        {
            if (frame == null) return;

            if (frame.Engine.Framework.IsOption("TalroTo"))
            {
                frame.WorkspaceManager.IsDisableWorkspace("IDC_WORKSPACE_Dic"); // 맞춤법
                frame.WorkspaceManager.IsDisableWorkspace("IDC_Communicator"); // 커뮤니케이터
                frame.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot"); // 글장이
            }
            if (frame.Engine.Framework.IsOption("DisableAIService"))
            {
                frame.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot"); // 글장이
            }

            if (frame.Engine.Framework.IsOption("DisableOnlineService"))
            {
                frame.WorkspaceManager.IsDisableWorkspace("IDC_Translate"); // 번역
                frame.WorkspaceManager.IsDisableWorkspace("IDC_Communicator"); // 커뮤니케이터
                frame.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot"); // 글장이
            }

            frame.WorkspaceManager.IsDisableWorkspace("IDC_WORKSPACE_Translate"); // 번역
        }
    }
}
