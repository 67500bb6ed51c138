/*
 * Fills the dialog's list with the titles of the windows that ScreenShotUtil enumerates and keeps
 * their handles in a parallel list, so entry i of the widget names windows[i]. OK captures the
 * chosen window, builds a BitmapSource from the captured bitmap and releases the bitmap handle.
 * The dialog closes only when a picture was obtained.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Lets the user pick a screenshot of one of the open windows; after OK GetSelectedBitmap gives
    /// the chosen window's picture.
    /// </summary>
    public class ScreenShotDlg : Talretec.Controls.Views.Dialog
    {
        /// <summary>
        /// Window handles in the same order as the list entries. The two must stay in step, because
        /// OnOK indexes this list with the widget's SelectedIndex.
        /// </summary>
        private readonly List<IntPtr> windows = new List<IntPtr>();
        private List list;
        private BitmapSource selected;

        public ScreenShotDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_screenshot_dlg.xml")
        {
        }

        /// <summary>
        /// The chosen window's picture, or null.
        /// </summary>
        public BitmapSource GetSelectedBitmap()
        {
            return selected;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            list = Find("IDC_ScreenShotList", true) as List;
            if (list == null)
            {
                return;
            }

            foreach (KeyValuePair<string, IntPtr> window in ScreenShotUtil.EnumWindows())
            {
                windows.Add(window.Value);
                list.Add(new Talretec.Controls.Data(window.Key));
            }
            // The first window starts selected; -1 leaves nothing selected when the list is empty.
            list.SelectedIndex = windows.Count > 0 ? 0 : -1;
        }

        protected override void OnOK()
        {
            // Cleared first, so a failed capture cannot leave the picture of an earlier capture
            // behind.
            selected = null;
            if (list != null && list.SelectedIndex >= 0 && list.SelectedIndex < windows.Count)
            {
                IntPtr bitmap = ScreenShotUtil.CreateWindowScreenShot(windows[list.SelectedIndex]);
                if (bitmap != IntPtr.Zero)
                {
                    selected = Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // The bitmap handle is deleted once the BitmapSource has been built from it.
                    Talretec.Controls.Native.NativeMethods.DeleteObject(bitmap);
                }
            }

            // No picture, whether from no selection, no list or a failed capture, keeps the dialog
            // open.
            if (selected == null)
            {
                return;
            }

            base.OnOK();
        }
    }
}
