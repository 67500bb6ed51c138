/*
 * Shows, moves and hides a paste smart tag under the pasted range in a Hword frame. A native proxy
 * holds this object as its site and calls into it. Show uses the paste MIME type and the clipboard
 * formats to decide whether a tag appears, records the MIME type, then loads, opens and places the
 * tag through the control engine's SmartTagManager. GetSmartTagPos turns the stored layout
 * position of the range into screen coordinates for both Show and UpdateSmartTagPos, which lift
 * the tag by its height. CloseSmartTag hides the tag unless the RunSmartTagActor step says to
 * swallow the close request.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Talretec;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;

using HwordAppModule;
using HwordDefine;

namespace Hword
{
    /// <summary>
    /// 关于SmartTag管理的类
    /// </summary>
    public class HwordSmartTagManager : IHwordSmartTagManagerSiteProxy
    {
        /// <summary>
        /// 粘贴智能标记的位置
        /// </summary>
        Point SmartTagRangePosition;

        /// <summary>
        /// native mag manager site 代理对象
        /// </summary>
        HwordAppModule.HwordSmartTagManagerProxy SiteProxy;

        /// <summary>
        /// 自身实例
        /// </summary>
        static HwordSmartTagManager inst = null;
        
        /// <summary>
        /// 设置和获取当前的SmartTanType
        /// </summary>
        private SmartTagType CurSmartTagType { get; set; }

        /// <summary>
        /// SmartTag管理器
        /// </summary>
        private Talretec.Controls.Manager.SmartTagManager SmartTagManager
        {
            get
            {
                return HwordApp.ControlEngine.SmartTagManager;
            }
        }

        /// <summary>
        /// 操作SmartTag步骤类型
        /// </summary>
        public enum SmartTagActorStep
        {
            /// <summary>
            /// 此处的SmartTag用于Untdo，此时屏蔽SmartTag的按钮
            /// </summary>
            Undo,

            /// <summary>
            /// 此处的SmartTag用于Action操作
            /// </summary>
            Action,

            /// <summary>
            /// 无
            /// </summary>
            None
        }
        
        /// <summary>
        /// SmartTag类型，目前仅包含点击右键粘贴部位下方出现的"文本类型"和"表格类型"的SmartTag，这两个SmartTag可以使表格和文本根据用户的需求
        /// 在不同的样式切换。
        /// </summary>
        private enum SmartTagType
        {
            Text,   ///> 文本
            Table ///> 表格
        }
        /// <summary>
        /// Maps the tag type to the id that keys both the SmartTagManager and each frame window's
        /// SmartTags dictionary; every open, move, lookup and hide in this class goes through this
        /// id.
        /// </summary>
        private string GetSmartTagId(SmartTagType type)
        {
            switch (type)
            {
                case SmartTagType.Text:
                    return "IDC_SmartTag_Text";
                case SmartTagType.Table:
                    return "IDC_SmartTag_Table";
            }
            return "";
        }


        /// <summary>
        /// 原始的MimeType
        /// </summary>
        public HwordDefine.MIME_TYPE OriginalPasteMimeType { get; private set; }

        /// <summary>
        /// 设置和获取当前的MimeType
        /// </summary>
        public HwordDefine.MIME_TYPE CurrentPasteMimeType { get; set; }

        /// <summary>
        /// 运行SmartTag的步骤
        /// </summary>
        public SmartTagActorStep RunSmartTagActor { get; set; }

        /// <summary>
        /// 自身实例
        /// </summary>
        public static HwordSmartTagManager Inst
        {
            get
            {
                if (inst == null)
                {
                    inst = new HwordSmartTagManager();
                }
                return inst;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public HwordSmartTagManager()
        {
            // The proxy keeps this object as its site, so native code can call the
            // IHwordSmartTagManagerSiteProxy members; each construction creates its own proxy.
            SiteProxy = new HwordAppModule.HwordSmartTagManagerProxy();
            SiteProxy.SetSmartTagManagerSite(this);
            // With None, CloseSmartTag hides the tag on the first request instead of swallowing
            // it.
            RunSmartTagActor = SmartTagActorStep.None;
        }

        /// <summary>
        /// 获取指定frame窗口句柄的frame window
        /// </summary>
        /// <param name="frameHandle"></param>
        /// <returns></returns>
        public Talretec.Controls.Views.FrameWindow GetFrameWindow(IntPtr frameHandle)
        {
            HwordFrame frame = HwordFrameManager.Instance.GetFrame(frameHandle);
            if (frame != null)
            {
                return frame.FrameWindow;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据粘贴的Mime类型显示SmartTag
        /// </summary>
        /// <param name="mimeType"></param>
        public void Show(IntPtr frameHandle, HwordDefine.MIME_TYPE mimeType)
        {
            // 不显示智能标记情况
            if (mimeType == HwordDefine.MIME_TYPE.TEXT_PLAIN)
            {
                return;
            }
            // A tag is shown only when at least one of clipboard formats 1, 4, 6 or 3 is available
            // and format 2 is also available; otherwise the paste gets no tag.
            if (!HwordApp.Instance.EngineProxy.IsAvailableClipboard(1u) &&
                !HwordApp.Instance.EngineProxy.IsAvailableClipboard(4u) &&
                !HwordApp.Instance.EngineProxy.IsAvailableClipboard(6u) &&
                !HwordApp.Instance.EngineProxy.IsAvailableClipboard(3u))
            {
                return;
            }
            if (!HwordApp.Instance.EngineProxy.IsAvailableClipboard(2u))
            {
                return;
            }
            // MIME values 1 through 4 and RTF select the Text tag, and every other type returns
            // without showing anything, so Show never selects Table.
            if (((int)mimeType >= 1 && (int)mimeType <= 4) || mimeType == HwordDefine.MIME_TYPE.RTF)
            {
                CurSmartTagType = SmartTagType.Text;
            }
            else
            {
                return;
            }
            this.OriginalPasteMimeType = mimeType;
            this.CurrentPasteMimeType = mimeType;
            // 获取SmartTag应该放置的位置
            HwordFrame frame = HwordFrameManager.Instance.GetFrame(frameHandle);
            if (frame == null)
            {
                return;
            }
            IHwordAppViewSiteProxy view = frame.ActiveView;
            // A negative coordinate means the range has no usable position, so no tag is shown.
            SmartTagRangePosition = view.GetMarkerProxy().GetSmartTagRangePos(true);
            if (SmartTagRangePosition.X < 0 || SmartTagRangePosition.Y < 0)
            {
                return;
            }
            // parent is null when the active view is not a Grid.
            var parent = frame.ActiveView as Grid;
            PlacementMode traces = PlacementMode.Absolute;
            Point loadPos = new Point();
            // With reCalc true, the position just read is replaced by GetSmartTagRangePos(false)
            // before conversion; the returned flag is not checked, so loadPos stays (0, 0) when no
            // position is produced.
            GetSmartTagPos(frameHandle, ref loadPos, true);

            // Tags from earlier pastes in any frame are closed before this one opens.
            AllHideSmartTag();
            var smartag = SmartTagManager.Load(GetSmartTagId(CurSmartTagType), frame.FrameWindow);
            SmartTagManager.Open(GetSmartTagId(CurSmartTagType), (int)loadPos.X, (int)loadPos.Y, parent, traces, frame.FrameWindow);
            // Open places the tag at the screen point, and Move then lifts it by its rendered
            // height so its bottom edge sits on the point; a point at (300, 500) with a
            // 24-unit-high tag ends at (300, 476).
            SmartTagManager.Move(GetSmartTagId(CurSmartTagType), (int)loadPos.X, (int)(loadPos.Y - smartag.GetNativeImpl().ActualHeight));
        }
        
        /// <summary>
        /// 关闭SmartTag
        /// </summary>
        /// <param name="frameHandle"></param>
        public void CloseSmartTag(IntPtr frameHandle, bool allClose = false)
        {
            // allClose skips the frame lookup and every check below, and hides every tag in every
            // frame.
            if (allClose)
            {
                AllHideSmartTag();
                return;
            }


            Talretec.Controls.Views.FrameWindow frameWindow = GetFrameWindow(frameHandle);
            if (frameWindow == null)
            {
                return;
            }
            SmartTag smartTag = null;
            frameWindow.SmartTags.TryGetValue(GetSmartTagId(CurSmartTagType), out smartTag);
            if (smartTag == null)
            {
                return;
            }
            // CheckAccess is false when the call is not on the tag's dispatcher thread; the method
            // then returns without touching the tag.
            if (!smartTag.Impl.CheckAccess())
            {
                return;
            }
            if (!smartTag.IsOpen)
            {
                return;
            }
            // Close requests are swallowed in steps: Undo becomes Action and Action becomes None,
            // and each step consumes one call, so once Undo is set the third request is the first
            // to hide the tag.
            if (RunSmartTagActor == SmartTagActorStep.Undo)
            {
                RunSmartTagActor = SmartTagActorStep.Action;
                return;
            }
            if (RunSmartTagActor == SmartTagActorStep.Action)
            {
                RunSmartTagActor = SmartTagActorStep.None;
                return;
            }
            SmartTagManager.Hide(GetSmartTagId(CurSmartTagType), frameWindow);
        }

        /// <summary>
        /// 隐藏所有SmartTag
        /// </summary>
        public void AllHideSmartTag()
        {
            // The manager hides its tags first, then every tag in each frame window is marked
            // closed as well, so no frame keeps a tag with IsOpen true.
            SmartTagManager.SmartTagAllHide();
            var frameCount = HwordFrameManager.Instance.GetFrameCount();
            for (int i = 0; i < frameCount; i++)
            {
                var frame = HwordFrameManager.Instance.GetAt(i);
                foreach(var v in frame.FrameWindow.SmartTags.Values)
                {
                    if (v.IsOpen == true)
                    {
                        v.IsOpen = false;
                    }
                }
            }            
        }

        /// <summary>
        /// 更新smart tag的位置
        /// </summary>
        /// <param name="reCalc">重新计算</param>
        /// <returns></returns>
        public bool UpdateSmartTagPos(IntPtr frameHandle, bool reCalc)
        {
            // Returns false without moving anything when the current tag is not open in this
            // frame.
            if (SmartTagManager.IsOpen(GetSmartTagId(CurSmartTagType), GetFrameWindow(frameHandle)) == false)
            {
                return false;
            }
            Point pt = new Point();
            if (GetSmartTagPos(frameHandle, ref pt, reCalc) == false)
            {
                return false;
            }
            // Load returns the tag for this id and frame window so its height can be read; the
            // move uses the same height offset as Show.
            SmartTag smartTag = SmartTagManager.Load(GetSmartTagId(CurSmartTagType), GetFrameWindow(frameHandle));
            SmartTagManager.Move(GetSmartTagId(CurSmartTagType), (int)pt.X, (int)(pt.Y - smartTag .GetNativeImpl().ActualHeight));
            return true;
        }

        /// <summary>
        /// 获取smart tag的位置
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="reCalc">重新计算</param>
        /// <returns></returns>
        private bool GetSmartTagPos(IntPtr frameHandle, ref Point pt, bool reCalc)
        {
            // With reCalc true the stored range position is refreshed from
            // GetSmartTagRangePos(false); with false the last stored position is reused, such as
            // the one Show kept.
            IHwordAppViewSiteProxy AppView = HwordFrameManager.Instance.GetFrame(frameHandle).ActiveView;
            if (AppView == null)
            {
                return false;
            }
            if (reCalc)
            {
                SmartTagRangePosition = AppView.GetMarkerProxy().GetSmartTagRangePos(false);
            }
            // The layout position is converted to view canvas coordinates, and a result of exactly
            // (0, 0) is treated as failure.
            pt = AppView.GetMarkerProxy().ConvertLayoutToCanvas(SmartTagRangePosition);
            if (pt.X == 0 && pt.Y == 0)
            {
                return false;
            }
                // 转换为全局位置
            var frame = HwordFrameManager.Instance.GetFrame(frameHandle);
            // Canvas coordinates are truncated to int and converted to screen coordinates against
            // the active view's window, because the tag is opened with PlacementMode.Absolute;
            // canvas (120.7, 80.2) becomes client (120, 80) before ClientToScreen.
            System.Drawing.Point screenPoint = new System.Drawing.Point((int)pt.X, (int)pt.Y);
            Talretec.Controls.Native.NativeMethods.ClientToScreen(frame.ActiveView.GetViewProxy().GetWindowHandle(), ref screenPoint);
            pt.X = screenPoint.X;
            pt.Y = screenPoint.Y;
            return true;
        }
    }
}
