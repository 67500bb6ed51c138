/*
 * Hosts a thumbnail tree control that shows slide masters as groups, with their layouts as child
 * items, and implements the view-site, update, zoom, scroll and notification callbacks that an
 * HslViewProxy calls. The constructor creates the control and a proxy bound to the frame's marker,
 * registers this object as each of the proxy's callback sites, and subscribes to the control's
 * events. Those events are then forwarded to the proxy, the owning frame, or the application's
 * command and context-menu managers. Model items sit in a bounded FIFO cache keyed by page GUID;
 * master and layout add, insert, swap and remove calls check it before searching the control.
 * Redraws are deferred through the control's dispatcher: Update queues Invalidate at Background
 * priority, while ResetScrollPos queues a scroll at Send priority that then requests visible
 * thumbnails at Background.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using HslAppModule;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hslui = Hsl.Controls;
using ModelSpace = Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;
using HslThumbnailViewCtrlEvent = Lannelia.Controls.Widget.LanneliaThumbnailViewCtrlEvent;
using HslActionEventArgs = Lannelia.Controls.Widget.LanneliaActionEventArgs;
using HslAddSelectPageEventArgs = Lannelia.Controls.Widget.LanneliaAddSelectPageEventArgs;
using HslContextMenuEventArgs = Lannelia.Controls.Widget.LanneliaContextMenuEventArgs;
using HslInsertCursorEventArgs = Lannelia.Controls.Widget.LanneliaInsertCursorEventArgs;
using HslMoveItemEventArgs = Lannelia.Controls.Widget.LanneliaMoveItemEventArgs;
using HslPreviewAnimationEventArgs = Lannelia.Controls.Widget.LanneliaPreviewAnimationEventArgs;

namespace Hsl.View
{
    /// <summary>
    /// Implements IDisposable with no finalizer, so resources are released only when Dispose is
    /// called explicitly.
    /// </summary>
    class HslThumbnailMasterLayoutView : IHslViewSiteCli, IHslViewUpdateCli, IHslViewZoomSiteCli, IHslViewScrollSiteCli, IHslThumbnailTreeViewCtrlSite, IHslNotifyPropertyChangedCli, IDisposable
    {
        /// <summary>
        /// Resolved to a live frame through HslApp.Instance.GetFrame each time a handler needs one;
        /// nulled by Dispose, after which frame-dependent handlers return early.
        /// </summary>
        private HslFrameProxy frameProxy                                    = null;                 // 承载视图框架
        /// <summary>
        /// FIFO queue filled by AddCacheItem, which drops the oldest entry at capacity, so a GUID
        /// lookup can miss an evicted item and callers then fall back to searching the control.
        /// Duplicate GUIDs are not rejected; GetCacheItem returns the oldest remaining match.
        /// </summary>
        private Queue<HslThumbnailViewItemCache> m_CacheItem                = null;                 // 缓存项目

        /// <summary>
        /// Nulled by Dispose, which is why most members test it before use.
        /// </summary>
        public Lannelia.Controls.Widget.LanneliaThumbnailTreeViewCtrl View      { get; private set; }              // 视图窗统一控件
        /// <summary>
        /// Also passed to the HslViewProxy constructor.
        /// </summary>
        public int ViewStyle                                   { get; private set; }              // 视图窗类型

        /// <summary>
        /// Reports false once the control has been disposed and nulled.
        /// </summary>
        public bool IsFocused                                                                       // 当前视图窗焦点判断
        {
            get
            {
                if (View == null)
                    return false;

                return View.IsFocused;
            }
        }
        
        /// <summary>
        /// Built from both View and ViewProxy; items reach it through UpdateData, UpdateDirect,
        /// AddItem, AddItems and InsertItem.
        /// </summary>
        protected HslUpdateThumbnail UpdateThumbnail                        { get; set; }           // 幻灯片母版视图更新窗口
        private HslViewProxy ViewProxy                                      { get; set; }           // 视图窗壳代理
        /// <summary>
        /// May be null; SetRatioZoom and NotifyUpdateViewLayout check it before use.
        /// </summary>
        private IHslThumbnailViewSite NotifyView                            { get; set; }           // 外部通知接口

        /// <summary>
        /// Makes a second Dispose call a no-op.
        /// </summary>
        private bool disposed = false;

        // 视图站点
        public HslThumbnailMasterLayoutView(HslFrameProxy frame, int viewStyle, IHslThumbnailViewSite notifyView)
        {
            NotifyView                                          = notifyView;
            frameProxy                                          = frame;
            m_CacheItem                                         = new Queue<HslThumbnailViewItemCache>();
            View                                                = new Lannelia.Controls.Widget.LanneliaThumbnailTreeViewCtrl();
            // Registers this object as the control's site, the counterpart to the proxy wiring
            // below.
            View.ViewSite                                       = this;
            // The proxy gets this object as its view site, the frame's marker and the style, so
            // proxy callbacks land on the interface members of this class.
            ViewProxy                                           = new HslViewProxy(frame.GetMarker(), viewStyle, this);
            ViewStyle                                           = viewStyle;
            // Each setter registers this same object for one more callback interface (update,
            // zoom, scroll, property change), so calls such as Update, SetRatioZoom and
            // NotifyChangePageProperty arrive here.
            ViewProxy.SetViewUpdate(this);
            ViewProxy.SetViewZoomSite(this);
            ViewProxy.SetViewScroll(this);
            ViewProxy.SetNotifyPropertyChanged(this);
            // Must follow the creation of View and ViewProxy because the updater is built from
            // both.
            UpdateThumbnail                                     = new HslUpdateThumbnail(View, ViewProxy);
            // Subscribed last, so any handler that fires finds all fields already set.
            RegisterEvent();
        }

        // 销毁对象
        public void Dispose()
        {
            // Always takes the releasing path; the disposed flag turns repeat calls into no-ops.
            Dispose(true);
        }

        // 销毁对象
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Runs before View is disposed and nulled, because UnregisterEvent dereferences
                // View.
                UnregisterEvent();
                if (m_CacheItem != null)
                {
                    // Each cache entry is disposed before the queue is cleared and dropped.
                    foreach (HslThumbnailViewItemCache cache in this.m_CacheItem)
                    {
                        cache.Dispose();
                    }
                    m_CacheItem.Clear();
                    m_CacheItem = null;
                }
                // The updater is released before the View and ViewProxy it was built from.
                UpdateThumbnail.Dispose();
                UpdateThumbnail = null;
                View.Dispose();
                View = null;
                ViewProxy.Dispose();
                ViewProxy = null;
                // Clearing these references makes later calls and already-queued dispatcher
                // callbacks that test them return early.
                frameProxy = null;
                NotifyView = null;
            }

            this.disposed = true;
        }

        // 视图加载事件
        private void View_ViewLoadedEvent(Object sender, RoutedEventArgs e)
        {
            // Loading is the first point at which UpdateResetPage will do anything, because it
            // returns while View.IsLoaded is false.
            if (View == null || ViewProxy == null)
                return;

            UpdateResetPage(false, false);
        } 

        // 增加新页面
        private void View_ExecuteAddSelectPage(object sender, HslAddSelectPageEventArgs args)
        {
            if (ViewProxy == null)
                return;

            // The event's Type is read as a SelectItemType and passed to the proxy as its integer
            // value.
            SelectItemType itemType = (SelectItemType)args.Type;
            ViewProxy.AddSelectPage((int)itemType, args.PageGuid);                       
        }
        // 视图窗设置焦点
        private void View_SetFocusEvent(Object sender, RoutedEventArgs e)
        {
            if (ViewProxy == null)
                return;
            // The control's focus request is forwarded to the proxy so it can track which view is
            // active.
            ViewProxy.SetFocus();
        }
        // 视图窗快捷键
        private void View_ExecuteKeyEvent(object sender, KeyEventArgs e)
        {
            if (frameProxy == null)
                return;
            HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
            if (frame == null)
                return;

            // The frame window gets the key first. A null result means it was not a shortcut, so
            // the key goes to the proxy. Any non-null result, true or false, marks the event
            // handled.
            bool? isShortCutKey = frame.FrameWindow.ProcessShortCut(e, ShortCutMode.Default, true);
            if (isShortCutKey == null)
            {
                ModifierKeys modKeys = e.KeyboardDevice.Modifiers;
                // Alt combinations arrive as Key.System and IME-processed keys as
                // Key.ImeProcessed, so the real key is taken from SystemKey or ImeProcessedKey
                // before it is converted to a Win32 virtual key.
                Key key = (e.Key == Key.System ? e.SystemKey : (e.Key == Key.ImeProcessed ? e.ImeProcessedKey : e.Key));
                // The shift and control flags compare the whole modifier set, so each is true only
                // when that modifier is held alone. For example, Ctrl+Shift+X passes false for
                // both.
                e.Handled = ViewProxy.OnKeyEvent(KeyInterop.VirtualKeyFromKey(key), (modKeys == ModifierKeys.Shift), (modKeys == ModifierKeys.Control));
            }
            else
                e.Handled = true;
        }

        // 弹出右键菜单
        private void View_ExecuteContextMenu(Object sender, HslContextMenuEventArgs args)
        {
            // Maps the clicked item type to a menu id. Any other item type leaves the id null, and
            // no menu opens.
            string contextmenuId = null;
            switch (args.ItemType)
            {
                case SelectItemType.None:
                    contextmenuId = "IDC_SlideMasterViewThumnailDefaultMenu";                   // 视图空白区
                    break;
                case SelectItemType.MasterThumbnail:
                    contextmenuId = "IDC_SlideMasterThumnailMenu";                              // 幻灯片母板
                    break;
                case SelectItemType.LayoutThumbnail:
                    contextmenuId = "IDC_SlideLayoutThumnailMenu";                              // 幻灯片版式
                    break;
            }

            if(string.IsNullOrEmpty(contextmenuId))
                return;

            HslApp.ContextMenuManager.Open(contextmenuId);
        }

        // 设置插人光标
        private void View_ExecuteInsertCursor(object sender, HslInsertCursorEventArgs args)
        {
            if (ViewProxy == null)
                return;
            // Passes section index, thumbnail index and validity straight through; the proxy owns
            // the cursor state that SetInsertCursor later reads back.
            ViewProxy.SetInsertCursor(args.SectionIndex, args.ThumbnailIndex, args.IsValid);
        }

        // 视图窗移动页面排序
        private void View_ExecuteMoveItem(object sender, HslMoveItemEventArgs args)
        {
            if (frameProxy == null)
                return;
            HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
            if (frame == null)
                return;

            // Packs the move index, the section index and a fixed flag into a parameter set. The
            // action id then depends only on whether the dragged item is a master.
            TalretecParameterSet parameter = new TalretecParameterSet(586);
            parameter.SetUInt(16384, 8, args.MoveIndex);
            parameter.SetUInt(16388, 8, args.SectionIndex);
            parameter.SetUInt(16387, 6, 1);
            int actionId = 34085;
            // Moving a master and moving a layout run different actions; everything else in the
            // parameter set is the same.
            if (args.IsMaster)
                actionId = 34084;
            frame.ExecuteSetAction(actionId, parameter);
            // The parameter set is released right after the frame has run the action.
            parameter.Dispose();
        }

        // 视图窗移动复制页面排序
        private void View_ExecuteCopyMoveItem(object sender, HslMoveItemEventArgs args)
        {
            if (frameProxy == null)
                return;
            HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
            if (frame == null)
                return;
            
            // A null action (none created for this id) ends the handler without building any
            // parameters.
            TalretecAction action = frame.CreateAction(Hsl.Define.HslAID.HSLAID_COPY_SELECTED_SLIDE);
            if(action == null)
                return;
            TalretecParameterSet parameter = new TalretecParameterSet(590);
            parameter.SetUInt(16384, 8, args.MoveIndex);
            // GetDefault fills the parameter set first, and the action runs only if it returns
            // true. Both objects are disposed either way.
            if(action.GetDefault(parameter))
                action.Execute(parameter);
            parameter.Dispose();
            action.Dispose();
        }

        // 视图窗执行动作
        private void View_ExecuteAction(object sender, HslActionEventArgs args)
        {
            // Empty command names and names the command manager does not know are both ignored; a
            // known command runs with a null argument.
            if (string.IsNullOrEmpty(args.Command))
                return;

            Talretec.Controls.Command command = HslApp.CommandManager.GetCommand(args.Command);
            if(command != null)
                HslApp.ActorManager.Run(command, null);                    
        }

        // 预览动画通知事件
        private void View_ExecutePreviewAnimation(object sender, HslPreviewAnimationEventArgs e)
        {
            // Forwards the page index to the proxy's animation-icon handling.
            ViewProxy.ExecuteAnimationIcon(e.PageIndex);
        }

        // 设置视图焦点
        public void SetFocusView()
        {
            if (View == null)
                return;
            // Focus is requested only when the control has neither logical nor keyboard focus, so
            // a focused control is not asked to focus again.
            if (View.IsFocused == false && View.IsKeyboardFocused == false)
                View.Focus();
        }

        // 获取项目大小
        public ValueType GetItemSize(int pageIndex)
        {
            // Returns a boxed Size. After disposal it is an empty Size (0 × 0).
            if (View == null)
                return new System.Windows.Size();

            return View.GetItemSize(pageIndex);
        }

        // 视图窗坐标变换为屏幕坐标
        public ValueType ClientToScreen(ValueType point)
        {
            // The argument must be a boxed System.Windows.Point; any other value type throws
            // InvalidCastException at the unboxing cast.
            if (View == null)
                return new System.Windows.Rect();

            return View.ClientToScreen((System.Windows.Point)point);
        }
        
        // 更新动画窗口
        public void UpdateAnimationDlg()
        {
            // Resolves the live frame from the proxy and returns quietly if either is gone.
            if (frameProxy == null)
                return;
            HslFrame frame = HslApp.Instance.GetFrame(this.frameProxy);
            if (frame == null)
                return;  
            frame.UpdateAnimationDlg();
        }

        // 关闭弹出窗口
        public void CloseLastWorkingPopup()
        {
            // Same frame-resolution pattern as UpdateAnimationDlg.
            if (frameProxy == null)
                return;
            HslFrame frame = HslApp.Instance.GetFrame(this.frameProxy);
            if (frame == null)
                return;

            frame.CloseLastWorkingPopup();
        }

        // 获取框架站点
        public IntPtr GetFrameSite()
        {
            // IntPtr.Zero is returned once the frame proxy has been released.
            if (frameProxy == null)
                return IntPtr.Zero;

            return frameProxy.GetFrameSite();
        }

        // 获取编辑视图
        public IntPtr GetTalretecOleView()
        {
            return IntPtr.Zero;
        }

        // 清除翻译数据
        public void ResetTranslateData()
        {
        }

        // 缩放区域更新
        public void Update(ViewUpdateState state, int left, int top, int width, int height, bool isErase)
        {
            // Only UpdateView and UpdateAllData cause a redraw; every other state is ignored. The
            // redraw is queued at Background priority, so it runs after pending input and layout
            // work, and each qualifying call queues its own Invalidate.
            if (state == ViewUpdateState.UpdateView || state == ViewUpdateState.UpdateAllData)
                View.Dispatcher.BeginInvoke(new Action(() => { Invalidate(left, top, width, height, isErase); }), DispatcherPriority.Background);
        }
        // 更新页面编号
        public void UpdateResetPage(bool isAsync, bool isNotInvalidate)
        {
            // Does nothing before the control has loaded; View_ViewLoadedEvent calls this again
            // once it has.
            if (View == null || ViewProxy == null)
                return;
            if (View.IsLoaded == false)
                return;

            // An empty control means a first build: layout children and masters are created and
            // added. Otherwise the masters and children already there are only refreshed.
            bool isCreateItem = false;
            if (View.GetCount() == 0)
                isCreateItem = true;

            // IsEventLock is set for the whole rebuild and cleared before the redraw is queued,
            // the same pairing SetSelectPage and SetInsertCursor use.
            View.IsEventLock = true;
            double aspectRatio = ViewProxy.GetPageSizeRatio();

            // The proxy returns a boxed size, which is unboxed to set the control's base thumbnail
            // size before any item is touched.
            View.SetBaseSize((System.Windows.Size)ViewProxy.GetRenderThumbnailSize());
            // Master page numbers are 1-based: groupIndex + i gives 1 for the first master and 3
            // for the third, and every master gets the same total.
            int groupIndex = 1;
            int masterCount = ViewProxy.GetSlideMasterCount();
            for (int i = 0; i < masterCount; i++)
            {
                string masterGuid = ViewProxy.GetSlideMasterGUID(i);
                // Lookup order is cache, then control by GUID, then a new non-layout item.
                // Whatever the cache lacked is added to it, so later notifications find it
                // quickly.
                ModelSpace.HslThumbnailTreeItem masterItem = GetCacheItem(masterGuid);
                if (masterItem == null)
                {
                    masterItem = View.GetItemAt(masterGuid);
                    if (masterItem == null)
                        masterItem = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, masterGuid, 0, false);
                    AddCacheItem(masterItem);
                }
                
                masterItem.PageNumber = groupIndex + i;
                masterItem.TotalPageNumber = masterCount;
                masterItem.PageAspectRatio = aspectRatio;
                masterItem.IsMouseHover = false;
                masterItem.IsDirty = true;
                // The layout count comes from the proxy per master GUID, so each master can have a
                // different number of children.
                int layoutCount = ViewProxy.GetSlideLayoutCount(masterGuid);
                for (int j = 0; j < layoutCount; j++)
                {
                    // New layout children get an empty GUID. LoadedItem resolves the real GUID
                    // from the master GUID and the child's index once the control reports the item
                    // loaded.
                    if (isCreateItem == true)
                    {
                        ModelSpace.HslThumbnailTreeItem layoutItem = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, "", 0, true);
                        layoutItem.MasterItem = masterItem;
                        layoutItem.PageAspectRatio = aspectRatio;
                        layoutItem.IsMouseHover = false;
                        layoutItem.IsDirty = true;
                        masterItem.AddItem(layoutItem);
                    }
                    else
                    {
                        // On a refresh, only children already present at index j are updated; a
                        // missing child is skipped rather than created.
                        ModelSpace.HslThumbnailTreeItem layoutItem = masterItem.GetItemAt(j);
                        if (layoutItem != null)
                        {
                            layoutItem.PageAspectRatio = aspectRatio;
                            layoutItem.IsDirty = true;
                        }
                    }
                }
                
                // The master's data is refreshed before it is, on a first build, handed to the
                // control.
                UpdateThumbnail.UpdateData(masterItem);
                // On a refresh the masters are already in the control, so only the first build
                // adds them.
                if (isCreateItem == true)
                    View.AddItem(masterItem);
            }

            View.IsEventLock = false;
            // Runs after the lock is released: a full redraw at Background priority, then a scroll
            // to the working page at Send priority, which runs first.
            Update(ViewUpdateState.UpdateAllData, 0, 0, 0, 0, false);
            ResetScrollPos();
        }

        // 更新工作页面
        public void UpdateChangePage(bool isReDraw)
        {
            if (View == null || ViewProxy == null)
                return;

            // No items are rebuilt here; only the redraw and the scroll to the working page are
            // queued.
            Update(ViewUpdateState.UpdateAllData, 0, 0, 0, 0, false);
            ResetScrollPos();
        }

        // 更新实时预览窗口
        public void UpdateLivePreview()
        {
        }

        // 更新缩略页面
        public void UpdateThumbnailPage(int index)
        {
            if (View == null)
                return;

            // Looks the item up by position. If it is found, it is marked dirty and queued through
            // the updater's InsertItem; an unknown index is ignored.
            ModelSpace.HslThumbnailTreeItem item = View.GetItemAt(index);
            if (item != null)
            {
                item.IsDirty = true;
                UpdateThumbnail.InsertItem(item);
            }
        }

        // 获取缩放值
        public float GetZoom()
        {
            // Falls back to a zoom of 1.0 once disposed.
            if (View == null)
                return 1.0f;
            return (float)View.ZoomModel.Zoom;
        }

        // 获取缩放适应状态值
        public float GetFitZoom()
        {
            // Returns the same current zoom as GetZoom.
            if (View == null)
                return 1.0f;
            return (float)View.ZoomModel.Zoom;
        }

        // 设置缩放比例
        public void SetRatioZoom(float zoom)
        {
            if (View == null)
                return;
            // The float argument is compared with the control's zoom, and an equal value leaves
            // everything untouched, so nothing is notified.
            if (View.ZoomModel.Zoom != zoom)
            {
                View.ZoomModel.Zoom = zoom;

                if (NotifyView != null)
                {
                    // The outer site is told the thumbnail size for the new zoom, computed by the
                    // control.
                    System.Windows.Size itemSize = GetZoomSize(zoom);
                    NotifyView.SetThumbnailSize(itemSize);
                }

                // After the zoom changes, the proxy recalculates the view size.
                ViewProxy.UpdateViewSize();
            }
        }

        // 缩放比例获取缩放值
        public System.Windows.Size GetZoomSize(float zoom)
        {
            // A zero size is returned once disposed.
            if (View == null)
                return new System.Windows.Size(0, 0);

            return View.GetZoomSize(zoom);
        }

        // 设置滚动条长度
        public void SetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
        }

        // 重置滚动条
        public void ResetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
        }

        // 重置滚动条位置
        public void ResetScrollPos()
        {
            // Queued at Send priority, so it runs ahead of Background work already queued, such as
            // the Invalidate that UpdateResetPage queues just before it. The lambda rechecks for
            // null because it may run after Dispose.
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View == null || ViewProxy == null)
                    return;

                // Scrolls to the proxy's working page, then requests visible thumbnails. That
                // request is itself queued at Background, so it reads the visible set after the
                // scroll.
                View.ResetScrollPos(ViewProxy.GetWorkingPageIndex(), false, true);
                UpdateVisibleThumbnail();
            }), DispatcherPriority.Send);
        }

        // 重置滚动条位置
        public void ResetScrollPos(int index)
        {
            // Same as the parameterless overload, but the caller names the target index instead of
            // the working page.
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View == null || ViewProxy == null)
                    return;

                View.ResetScrollPos(index, false, true);
                UpdateVisibleThumbnail();
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// 获取滚动条极限值
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>滚动条极限值</returns>
        public int GetScrollLimit(int bar)
        {
            // This and the scroll queries that follow return fixed values whatever bar is passed.
            return 0;
        }

        /// <summary>
        /// 获取滚动条最小值
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>滚动条最小值</returns>
        public int GetScrollMin(int bar)
        {
            return 0;
        }

        /// <summary>
        /// 获取滚动条视口值
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>滚动条视口值</returns>
        public int GetViewportSize(int bar)
        {
            return 0;
        }

        /// <summary>
        /// 判断是否要显示滚动条
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>判断值</returns>
        public bool IsEnableScrollbar(int bar)
        {
            return false;
        }

        /// <summary>
        /// 设置滚动条位置
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <param name="pos">滚动条位置</param>
        public void SetScrollPos(int bar, int pos)
        {
        }

        /// <summary>
        /// 获取滚动条位置
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>滚动条位置</returns>
        public int GetScrollPos(int bar)
        {
            return 0;
        }

        /// <summary>
        /// 判断是否显示滚动条
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>判断是否显示值</returns>
        public bool IsVisibleScrollbar(int bar)
        {
            return false;
        }

        /// <summary>
        /// 获取滚动条大小
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>滚动条大小</returns>
        public System.Windows.Size GetScrollSize(int bar)
        {
            return new System.Windows.Size();
        }

        /// <summary>
        /// 滚动条是否显示
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>滚动条是否显示</returns>
        public bool IsAlwaysShowScrollBar(int bar)
        {
            return false;
        }

        /// <summary>
        /// 获取轨迹条位置
        /// </summary>
        /// <param name="bar">滚动条方向</param>
        /// <returns>轨迹条位置</returns>
        public int GetTrackPos(int bar)
        {
            return 0;
        }

        // 获取项目的ToolTip属性
        public string GetTooltip(string pageGUID)
        {
            // The GUID is first mapped to a page index. An empty tooltip is returned after
            // disposal and while that page is still delay-loading.
            if (ViewProxy == null)
                return "";
            int index = ViewProxy.GetPageIndex(pageGUID);
            if (ViewProxy.IsDelayLoad(index))
                return "";
            return ViewProxy.GetThumbnailTooltip(index);
        }

        // 获取光标资源
        public System.Windows.Input.Cursor GetCursor(int type)
        {
            // The integer is cast straight to CursorType; an enum cast does no range check, so an
            // undefined value is passed on as is.
            return HslThumbnailViewCursor.GetCursor((HslThumbnailViewCursor.CursorType)type);
        }

        // 视图窗布局应用
        public void NotifyUpdateViewLayout()
        {
            // Reports the thumbnail width at zoom 1.5 as the maximum and at zoom 0.1 as the
            // minimum, both computed by the control's GetZoomSize.
            if (NotifyView != null)
                NotifyView.SetThumbnailMaxMinSize(GetZoomSize(1.5f).Width, GetZoomSize(0.1f).Width);
        }

        // 项目下载结束通知
        public void LoadedItem(ModelSpace.HslThumbnailTreeItem item, int index)
        {
            // Only layout items that have a master are handled; masters and orphan layouts are
            // ignored.
            if (item == null)
                return;
            if (item.IsLayout == false)                 // 母版GUID基本存在
                return;
            if (item.MasterItem == null)
                return;            
            if (ViewProxy == null)
                return;

            // Placeholder layouts are created with an empty GUID. Here the real GUID is fetched
            // from the proxy by master GUID and index, then the item is cached so later
            // notifications can find it by GUID.
            if (string.IsNullOrEmpty(item.PageGUID))
            {
                string layoutGuid = ViewProxy.GetSlideLayoutGUID(item.MasterItem.PageGUID, index);
                // If no GUID can be resolved, the item stays a placeholder and gets no data
                // update.
                if (string.IsNullOrEmpty(layoutGuid))
                    return;
                item.PageGUID = layoutGuid;
                AddCacheItem(item);
            }
          
            // Items that already had a GUID go straight to this data refresh.
            if (UpdateThumbnail != null)
                UpdateThumbnail.UpdateData(item);
        }

        // 更新缩略图刷新线程
        public void NotifyUpdateThumbnail()
        {
            // Queues a Background request for the thumbnails visible when it runs.
            UpdateVisibleThumbnail();
        }

        // 通知文档属性被更新
        public void NotifyChangeProperty(int type)
        {
        }

        // 相应属性变化
        public void NotifyChangePageProperty(string id, int type)
        {
            if (View == null)
                return;

            // The cache is tried first. Otherwise indices 0 to GetCount()-1 are scanned through
            // View.GetItemAt for a matching GUID; an id found in neither place is ignored.
            ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item != null)
            {
                item.IsDirty = true;
                UpdateThumbnailItem(item); 
                return;
            }

            int iCount = View.GetCount();
            for (int i = 0; i < iCount; i++)
            {
                ModelSpace.HslThumbnailTreeItem viewItem = View.GetItemAt(i);
                if (viewItem != null && viewItem.PageGUID == id)
                {
                    viewItem.IsDirty = true;
                    UpdateThumbnailItem(viewItem); 
                    return;
                }
            }
        }

        // 增加幻灯片页面
        public void AddSlidePage(string id)
        {
        }

        // 插入幻灯片页面
        public void InsertSlidePage(string id, int index)
        {
        }
        
        // 页面替换
        public void SwapSlidePage(string id, int index)
        {
        }

        // 删除幻灯片
        public void RemoveSlidePage(string id)
        {
        }

        // 增加幻灯片母板
        public void AddSlideMaster(string id)
        {
            if (ViewProxy == null || View == null)
                return;

             // Same cache, then control, then new-item lookup chain as UpdateResetPage, with
             // anything not already cached added to the cache.
             ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item == null)
            {
                item = View.GetItemAt(id);
                if (item == null)
                    item = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, id, 0, false);
                AddCacheItem(item);
            }

            // Children are rebuilt only when Layouts is null or its count differs from the
            // proxy's. With 11 existing children and 11 reported, they are kept and marked dirty;
            // with 12 reported, the master is cleared and 12 empty-GUID placeholders are created
            // for LoadedItem to fill.
            bool isCreateLayout = true;
            int layoutCount = ViewProxy.GetSlideLayoutCount(id);
            if (item.Layouts != null && layoutCount == item.Layouts.Count)
                isCreateLayout = false;

            double aspectRatio = ViewProxy.GetPageSizeRatio();
            if (isCreateLayout == true)
            {
                item.Clear();
                for (int i = 0; i < layoutCount; i++)
                {
                    ModelSpace.HslThumbnailTreeItem layoutItem = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, "", 0, true);
                    layoutItem.MasterItem = item;
                    layoutItem.PageAspectRatio = aspectRatio;
                    layoutItem.IsMouseHover = false;
                    item.AddItem(layoutItem);
                }
            }
            else
            {
                foreach (ModelSpace.HslThumbnailTreeItem layout in item.Layouts)
                    layout.IsDirty = true;
            }

            item.PageAspectRatio = aspectRatio;
            item.IsMouseHover = false;
            // The master is flagged for the animation effect and dirty before it is handed to the
            // control.
            item.IsAnimationEffect = true;
            item.IsDirty = true;
            // Appended after the existing masters.
            View.AddItem(item);
        }

        // 插人幻灯片母板
        public void InsertSlideMaster(string id, int index)
        {
            // Same item preparation as AddSlideMaster; only the final call differs.
            if (ViewProxy == null || View == null)
                return;

            ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item == null)
            {
                item = View.GetItemAt(id);
                if (item == null)
                    item = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, id, 0, false);
                AddCacheItem(item);
            }

            bool isCreateLayout = true;
            int layoutCount = ViewProxy.GetSlideLayoutCount(id);
            if (item.Layouts != null && layoutCount == item.Layouts.Count)
                isCreateLayout = false;

            double aspectRatio = ViewProxy.GetPageSizeRatio();
            if (isCreateLayout == true)
            {
                item.Clear();
                for (int i = 0; i < layoutCount; i++)
                {
                    ModelSpace.HslThumbnailTreeItem layoutItem = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, "", 0, true);
                    layoutItem.MasterItem = item;
                    layoutItem.PageAspectRatio = aspectRatio;
                    layoutItem.IsMouseHover = false;
                    item.AddItem(layoutItem);
                }
            }
            else
            {
                foreach (ModelSpace.HslThumbnailTreeItem layout in item.Layouts)
                    layout.IsDirty = true;
            }

            item.PageAspectRatio = aspectRatio;
            item.IsMouseHover = false;
            item.IsAnimationEffect = true;
            item.IsDirty = true;
            // Placed at the given index instead of appended.
            View.InsertItem(item, index);
        }

        // 替换幻灯片母板
        public void SwapSlideMaster(string id, int index)
        {
            // Same item preparation as AddSlideMaster, but the result replaces whatever the
            // control holds at index.
            if (ViewProxy == null || View == null)
                return;

            ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item == null)
            {
                item = View.GetItemAt(id);
                if (item == null)
                    item = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, id, 0, false);
                AddCacheItem(item);
            }

            bool isCreateLayout = true;
            int layoutCount = ViewProxy.GetSlideLayoutCount(id);
            if (item.Layouts != null && layoutCount == item.Layouts.Count)
                isCreateLayout = false;

            double aspectRatio = ViewProxy.GetPageSizeRatio();
            if (isCreateLayout == true)
            {
                item.Clear();
                for (int i = 0; i < layoutCount; i++)
                {
                    ModelSpace.HslThumbnailTreeItem layoutItem = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, "", 0, true);
                    layoutItem.MasterItem = item;
                    layoutItem.PageAspectRatio = aspectRatio;
                    layoutItem.IsMouseHover = false;
                    item.AddItem(layoutItem);
                }
            }
            else
            {
                foreach (ModelSpace.HslThumbnailTreeItem layout in item.Layouts)
                    layout.IsDirty = true;
            }

            item.PageAspectRatio = aspectRatio;
            item.IsMouseHover = false;
            item.IsAnimationEffect = true;
            item.IsDirty = true;
            View.SetItem(item, index);
        }

        // 删除幻灯片母板
        public void RemoveSlideMaster(string id)
        {
            if (ViewProxy == null || View == null)
                return;

            // Unlike add, insert and swap, an item found in neither the cache nor the control is
            // not created; the call just returns.
            ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item == null)
            {
                item = View.GetItemAt(id);
                if (item == null)
                    return;
                AddCacheItem(item);
            }

            item.IsAnimationEffect = true;
            item.IsDirty = true;
            // Removed from the control by GUID. The item stays in the cache, so a later add,
            // insert or swap with the same GUID reuses it and its layout children.
            View.RemoveItem(id);
        }

        // 增加幻灯片版式
        public void AddSlideLayout(string id, string masterId)
        {
             if (ViewProxy == null || View == null)
                return;

           // The master must be in the cache; if it has been evicted, the new layout is ignored.
           // RemoveSlideLayout, by contrast, also searches the control.
           ModelSpace.HslThumbnailTreeItem masterItem = GetCacheItem(masterId);
			if (masterItem == null)
				return;
            ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item == null)
            {
                // Before creating a new layout item with the given GUID, the master's own children
                // are searched for it.
                item = masterItem.GetItemAt(id);

                if (item == null)
                    item = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, id, 0, true);
                AddCacheItem(item);
            }

			// MasterItem is set even on a reused item, so it points at the master receiving it.
			item.MasterItem = masterItem;
            item.PageAspectRatio = ViewProxy.GetPageSizeRatio();
            item.IsMouseHover = false;
            item.IsAnimationEffect = true;
            item.IsDirty = true;
            // Appended to the master's children, not to the control's top level.
            masterItem.AddItem(item);
        }

        // 插人幻灯片版式
        public void InsertSlideLayout(string id, int index, string masterId)
        {
            if (ViewProxy == null || View == null)
                return;

            // Same master and layout resolution as AddSlideLayout.
            ModelSpace.HslThumbnailTreeItem masterItem = GetCacheItem(masterId);
			if (masterItem == null)
				return;
            ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item == null)
            {
                item = masterItem.GetItemAt(id);

                if (item == null)
                    item = new ModelSpace.HslThumbnailTreeItem(HslApp.ControlEngine, id, 0, true);
                AddCacheItem(item);
            }

			item.MasterItem = masterItem;
            item.PageAspectRatio = ViewProxy.GetPageSizeRatio();
            item.IsMouseHover = false;
            item.IsDirty = true;
            item.IsAnimationEffect = true;
            // Inserted at index among the master's children.
            masterItem.InsertItem(item, index);
        }

        // 删除幻灯片版式
        public void RemoveSlideLayout(string id, string masterId)
        {
            if (ViewProxy == null || View == null)
                return;

            // The master is looked up in the cache first, then in the control. If neither has it,
            // nothing is removed.
            ModelSpace.HslThumbnailTreeItem masterItem = GetCacheItem(masterId);
			if (masterItem == null)
			{
				masterItem = View.GetItemAt(masterId);
				if (masterItem == null)
					return;
			}
				
            // A layout missing from both the cache and the master's children ends the call.
            ModelSpace.HslThumbnailTreeItem item = GetCacheItem(id);
            if (item == null)
            {
                item = masterItem.GetItemAt(id);
                if (item == null)
                    return;
                AddCacheItem(item);
            }

			item.MasterItem = masterItem;
			// The item is detached from the master by GUID. It stays cached with its animation and
			// dirty flags set.
			masterItem.RemoveItem(id);
            item.IsAnimationEffect = true;
            item.IsDirty = true;
        }

        // 设置幻灯片分组
        public void SetSlideSections()
        {
        }

        // 增加幻灯片分组
        public void AddSlideSection()
        {
        }

        // 插人幻灯片分组
        public void InsertSlideSection()
        {
        }

        // 删除幻灯片分组
        public void RemoveSlideSection()
        {
        }

        // 分组属性变化
        public void NotifySectionProperty(string id)
        {
        }

        // 设置视图窗焦点
        public void SetFocus()
        {
            // Unlike SetFocusView, which focuses the control, this only notifies the proxy.
            if (ViewProxy != null)
                ViewProxy.SetFocus();
        }

        // 视图窗序列化
        public void Serialize(bool isSave)
        {
            // isSave is passed through to select the direction.
            if (ViewProxy != null)
                ViewProxy.Serialize(isSave);
        }

        // 重置视图窗
        public void ResetView()
        {
            if (View == null)
                return;
            // Cache entries are disposed but the queue itself is kept, unlike in Dispose, so
            // caching keeps working afterwards.
            if (m_CacheItem != null)
            {
                foreach (HslThumbnailViewItemCache cache in this.m_CacheItem)
                {
                    cache.Dispose();
                }
                m_CacheItem.Clear();
            }
            // Emptying the control makes GetCount() return 0, so the next UpdateResetPage does a
            // full first build.
            View.Clear(true);
        }

        // 重置滚动条至当前页面索引
        public void ResetScrollPosWorkPage()
        {
            if (View == null || ViewProxy == null)
                return;
            // Runs synchronously, with the two scroll flags reversed from ResetScrollPos, and asks
            // for no thumbnail refresh.
            View.ResetScrollPos(ViewProxy.GetWorkingPageIndex(), true, false);
        }

        // 更新视图大小
        public void UpdateViewSize()
        {
            // Queued at Background priority and skipped if the control is not yet loaded or the
            // proxy has been released.
            View.Dispatcher.BeginInvoke(new Action(() => 
            {
                if (ViewProxy != null && View.IsLoaded)
                    ViewProxy.UpdateViewSize(); 
            }), DispatcherPriority.Background);
        }

        // 闲时事件处理
        public void OnIdle()
        {
        }

        // 注册事件
        private void RegisterEvent()
        {
            // Each subscription here has a matching removal in UnregisterEvent. Removing with a
            // new delegate works because delegates on the same target and method compare equal.
            View.ViewLoadedEvent += new RoutedEventHandler(View_ViewLoadedEvent);
            View.ExecuteAddSelectPage += new Lannelia.Controls.Widget.LanneliaThumbnailViewCtrlEvent.AddSelectPageHandler(View_ExecuteAddSelectPage);
            View.ExecuteKeyEvent += new KeyEventHandler(View_ExecuteKeyEvent);
            View.SetFocusEvent +=new RoutedEventHandler(View_SetFocusEvent);
            View.ExecuteContextMenu += new Lannelia.Controls.Widget.LanneliaThumbnailViewCtrlEvent.ContextMenuHandler(View_ExecuteContextMenu);
            View.ExecuteInsertCursor += new HslThumbnailViewCtrlEvent.InsertCursorHandler(View_ExecuteInsertCursor);
            View.ExecuteMoveItem += new HslThumbnailViewCtrlEvent.MoveItemHandler(View_ExecuteMoveItem);
            View.ExecuteCopyMoveItem += new HslThumbnailViewCtrlEvent.MoveItemHandler(View_ExecuteCopyMoveItem);
            View.ExecuteAction += new HslThumbnailViewCtrlEvent.ActionHandler(View_ExecuteAction);
            View.ExecutePreviewAnimation += new HslThumbnailViewCtrlEvent.PreviewAnimationHandler(View_ExecutePreviewAnimation);
        }

        // 反注册事件
        private void UnregisterEvent()
        {
            // Must mirror RegisterEvent exactly, or the control keeps references to handlers on a
            // disposed object.
            View.ViewLoadedEvent -= new RoutedEventHandler(View_ViewLoadedEvent);
            View.ExecuteAddSelectPage -= new Lannelia.Controls.Widget.LanneliaThumbnailViewCtrlEvent.AddSelectPageHandler(View_ExecuteAddSelectPage);
            View.ExecuteKeyEvent -= new KeyEventHandler(View_ExecuteKeyEvent);
            View.SetFocusEvent -= new RoutedEventHandler(View_SetFocusEvent);
            View.ExecuteContextMenu -= new Lannelia.Controls.Widget.LanneliaThumbnailViewCtrlEvent.ContextMenuHandler(View_ExecuteContextMenu);
            View.ExecuteInsertCursor -= new HslThumbnailViewCtrlEvent.InsertCursorHandler(View_ExecuteInsertCursor);
            View.ExecuteMoveItem -= new HslThumbnailViewCtrlEvent.MoveItemHandler(View_ExecuteMoveItem);
            View.ExecuteCopyMoveItem -= new HslThumbnailViewCtrlEvent.MoveItemHandler(View_ExecuteCopyMoveItem);
            View.ExecuteAction -= new HslThumbnailViewCtrlEvent.ActionHandler(View_ExecuteAction);
            View.ExecutePreviewAnimation -= new HslThumbnailViewCtrlEvent.PreviewAnimationHandler(View_ExecutePreviewAnimation);
        }

        // 获取缓存项目
        private ModelSpace.HslThumbnailTreeItem GetCacheItem(string pageGUID)
        {
            // A null or empty GUID never matches, so empty-GUID layout placeholders cannot be
            // found through the cache.
            if (string.IsNullOrEmpty(pageGUID))
                return null;
            // Linear scan from oldest to newest. The first match wins, and its Item is cast with
            // as, so a non-tree item yields null.
            foreach (HslThumbnailViewItemCache cache in this.m_CacheItem)
            {
                if (cache.PageGUID == pageGUID)
                    return cache.Item as ModelSpace.HslThumbnailTreeItem;
            }
            return null;
        }

        // 添加项目
        public void AddCacheItem(ModelSpace.HslThumbnailTreeItem item)
        {
            // At capacity the oldest entry is dropped before the new one goes in, so the count
            // never grows past MaxCacheItemCount.
            if (this.m_CacheItem.Count == HslThumbnailViewItemCache.MaxCacheItemCount)
                this.m_CacheItem.Dequeue();
            // The key is the item's GUID at the time it is cached.
            m_CacheItem.Enqueue(new HslThumbnailViewItemCache(item.PageGUID, item));
        }

        // 更新UI显示
        private void Invalidate(int left, int top, int width, int height, bool isErase)
        {
            // The rectangle and erase arguments are not consulted; every call refreshes the whole
            // visible set.
            if (View == null || ViewProxy == null)
                return;

            // 更新数据
            List<ModelSpace.HslThumbnailItemBase> items = View.GetVisibleItems();
            if (items != null)
            {
                // Only tree items among the visible items get a data refresh.
                foreach (ModelSpace.HslThumbnailItemBase item in items)
                {
                    if (item is ModelSpace.HslThumbnailTreeItem)
                        UpdateThumbnail.UpdateData(item as ModelSpace.HslThumbnailTreeItem);
                }
            }
            
            // Selection is applied from the proxy both before and after the working page's direct
            // update.
            SetSelectPage();

            // 更新工作页面
            UpdateThumbnail.UpdateDirect(View.GetItemAt(ViewProxy.GetWorkingPageIndex()));

            SetSelectPage();
            SetInsertCursor();

            // Last step of the redraw, after selection and the insert cursor have been applied.
            HslApp.ControlEngine.UpdaterManager.Update(0);
        }

        // 设置选中页面
        private void SetSelectPage()
        {
            if (View == null || ViewProxy == null)
                return;

            // The selection is replaced wholesale under the event lock; an empty index list leaves
            // nothing selected.
            View.IsEventLock = true;
            View.ClearSelectedItems();
            List<int> selectPages = ViewProxy.GetSelectPageIndexs();
            View.SetSelectedItemsIndex(selectPages);
            View.IsEventLock = false;
        }

        // 设置插人光标
        private void SetInsertCursor()
        {
            if (View == null || ViewProxy == null)
                return;
            // A null cursor from the proxy leaves the control's current InsertData unchanged.
            HslThumbnailInsertCursor invalidateObj = ViewProxy.GetInsertCursor();
            if (invalidateObj == null)
                return;
            View.IsEventLock = true;
            // The proxy's group index, item index and validity become the control's insert data,
            // and UpdateAdorner redraws the cursor.
            View.InsertData = new ModelSpace.HslThumbnailInsertData(invalidateObj.GetGroupIndex(), invalidateObj.GetItemIndex(), invalidateObj.IsValid());
            View.UpdateAdorner();
            View.IsEventLock = false;
        }

        // 更新缩略图项目
        private void UpdateThumbnailItem(ModelSpace.HslThumbnailTreeItem item)
        {
            if (View == null || ViewProxy == null || this.UpdateThumbnail == null)
                return;
            // Data is refreshed immediately, then the item is queued with the updater.
            this.UpdateThumbnail.UpdateData(item);
            this.UpdateThumbnail.AddItem(item);
        }

        // 更新所有缩略图项目
        private void UpdateVisibleThumbnail()
        {
            // The visible set is read when the Background callback runs, not when it is queued, so
            // it reflects any scroll queued at higher priority.
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View == null || ViewProxy == null || UpdateThumbnail == null)
                    return;

                UpdateThumbnail.AddItems(View.GetVisibleItems());
            }), DispatcherPriority.Background);
        }
    }
}
