/*
 * Fills the window list with one entry per open frame and activates the chosen one on OK.
 * GetWindowList takes the frame windows in the frame manager's sorted order and labels each with
 * its document path, or with its title when the path is empty. OnOK turns the selected entry's id
 * or caption back into that label and activates the frames whose path or title match it.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Hsl.Dlg
{
    /// <summary>
    /// 窗口菜单
    /// </summary>
    public class WindowListDlg : CommonWindowListDlg
    {
        /// <summary>
        /// 无参数构造函数
        /// </summary>
        /// <param name="engine">Talretec.Controls.Engine对象实例</param>
        public WindowListDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_windowlist_dlg.xml")
        {

        }

        protected override WindowList GetWindowList()
        {
            WindowList list = WindowList.Create(Engine);

            list.Clear();
            List<FrameWindow> sortedFrame = HslApp.FrameManager.GetSortedFrames();
            // The dictionary is keyed by description; Dictionary.Add throws ArgumentException if
            // two frames have the same path or title.
            Dictionary<string, FrameWindow> windowDict = new Dictionary<string, FrameWindow>();
            HslFrame frame = null;
            // For each sorted window, the inner loop scans every app frame for the HslFrame that
            // owns it, so the work grows as windows times frames.
            foreach (FrameWindow fw in sortedFrame)
            {
                int iFrameCount = HslApp.Instance.GetFrameCount();
                for (int i = 0; i < iFrameCount; i++)
                {
                    frame = HslApp.Instance.GetAt(i);

                    if (frame.FrameWindow.Equals(fw))
                    {
                        string desc = !string.IsNullOrEmpty(frame.GetDocumentPath()) ? frame.GetDocumentPath() : frame.GetDocumentTitle();
                        windowDict.Add(desc, fw);
                    }
                }
            }

            list.SetWindowList(windowDict, false);

            return list;
        }

        protected override void OnOK()
        {
            // Automatic activation is turned off before base.OnOK runs, and it is not turned back
            // on in this method.
            HslApp.FrameManager.IsEnabledAutoActivate = false;
            base.OnOK();

            // A selected index at or past the number of children activates nothing.
            if (list.SelectedIndex < windowList.Children.Count)
            {
                WindowListItem item = windowList.Children[list.SelectedIndex];
                string caption = string.IsNullOrEmpty(item.Id) ? item.Caption : item.Id;
                // Only the first "  ┗" marker is removed, so the rest of the caption must equal a
                // frame's path or title exactly.
                int markPos = caption.IndexOf("  ┗");
                if (markPos > -1)
                {
                    caption = caption.Remove(markPos, "  ┗".Length);
                }
                string winKey = caption;

                HslFrame frame = null;
                for (int i = 0; i < HslApp.Instance.GetFrameCount(); i++)
                {
                    frame = HslApp.Instance.GetAt(i);
                    
                    // Every frame whose path or title equals the key is activated, not just the
                    // first match.
                    if (frame.GetDocumentPath() == winKey || frame.GetDocumentTitle() == winKey)
                    {
                        frame.FrameWindow.ActivateFrame();
                    }
                }
            }
        }
    }
}
