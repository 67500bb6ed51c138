/*
 * Brings forward the window chosen in the window list. It checks every frame and every tab in each
 * frame's view, and activates the first tab whose path name or caption equals the list's selected
 * id.
 */
using System.Windows.Forms;

using Talretec.Controls;
using Talretec.Controls.Widgets;


using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;


namespace Hword.Actor.View
{
    /// <summary>
    /// 窗口选择项列表
    /// </summary>
    internal class WindowListActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            WindowList wndList = args.Sender as WindowList;
            HwordFrame curFrame = null;

            // 寻求浏览窗管理器中的窗口管理窗口，方法是枚举当前程序已打开的所有窗口     
            for (int i = 0; i < HwordApp.FrameManager.GetCount(); i++)
            {
                curFrame = HwordFrameManager.Instance.GetAt(i);

                // 枚举浏览窗内每一个窗口 
                for (int j = 0; j < curFrame.FrameView.TabCount; j++)
                {
                    // 某窗口找到
                    if (curFrame.FrameView.GetTabPathName(j) == wndList.SelectedId || curFrame.FrameView.GetAt(j).Caption == wndList.SelectedId)
                    {
                        // The frame window is activated before its view's selected tab is changed,
                        // and the search stops at this first match.
                        HwordFrameManager.Instance.GetAt(i).FrameWindow.ActivateFrame();
                        HwordFrameManager.Instance.GetAt(i).FrameView.SelectedIndex = j;

                        return false;
                    }


                }
            }
            return false;
        }


        #endregion
    }
}
