/*
 * Defines what controls need from the frame manager: the current frame and the frame list,
 * frame-wide display and recent-list options, shortcut maps, window arrangement, and switches for
 * skin, culture and UX layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What the controls need from the frame manager: the current frame, frame-wide options and
    /// window arrangement. FrameSite forwards to the instance given to Init.
    /// </summary>
    public interface IFrameManagerSite
    {
        FontFamily CurrentFontFamily { get; set; }

        FrameWindow CurrentFrame { get; }

        bool IsRtlLayout { get; set; }

        bool IsBallonTip { get; set; }

        bool IsShowToastTip { get; set; }

        bool IsShowRecentFileList { get; set; }

        bool UseOtherAppRecentFileList { get; set; }

        bool UseTempFileRecentFileList { get; set; }

        bool IsFontNamePreview { get; set; }

        bool IsCategoryFontNameCombo { get; set; }

        bool HasRecentFontName { get; set; }

        bool DramezaFontsOnTop { get; set; }

        int MaxRecentFileCount { get; set; }

        int MaxRecentFontCount { get; set; }

        bool IsEnabledSmartTag { get; set; }

        bool IsNotifyUnLicenseFont { get; set; }

        /// <summary>
        /// One shortcut map is kept for each ShortCutMode.
        /// </summary>
        IDictionary<ShortCutMode, ShortCutMap> ShortCutMaps { get; }

        bool IsEnabledAutoActivate { get; set; }

        IDictionary<string, FrameWindow> Frames { get; }

        /// <summary>
        /// Raised when the last frame has closed.
        /// </summary>
        event EventHandler AllFrameClosed;

        /// <summary>
        /// The int selects the tiling layout.
        /// </summary>
        void WindowAlignTile(int type);

        void WindowAlignCascade();

        void WindowMinimizeAll();

        /// <summary>
        /// isPreview is false by default.
        /// </summary>
        void ChangeSkin(string skinName, bool isPreview = false);

        void ChangeCulture(string cultureName);

        /// <summary>
        /// The workspace is restored only when restoreWorkspace is set, which is not the default.
        /// </summary>
        void ChangeUxXml(string uxXmlName, bool restoreWorkspace = false);

        /// <summary>
        /// The update flag is passed on with a priority that defaults to Loaded.
        /// </summary>
        void Update(int flag, FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded);

        void UpdateWorkspace(string id);

        Dictionary<string, FrameWindow> GetFrames();

        string GetFirstShortCutString(string commandName);

        /// <summary>
        /// Takes a frame id, as used for the keys of Frames, and reports whether activation
        /// succeeded.
        /// </summary>
        bool Activate(string frameId);

        List<FrameWindow> GetSortedFrames();

        bool ActivateEnabledWindow(FrameWindow frameWindow);

        IntPtr FindSystemDialogHandle();

        /// <summary>
        /// Returns a native window handle; IntPtr.Zero is the usual value for none.
        /// </summary>
        IntPtr GetSystemDialogHandle(FrameWindow frameWindow);

        void EnableNativeViews(bool enable);

        void AllowDrop(bool allowDrop);
    }
}
