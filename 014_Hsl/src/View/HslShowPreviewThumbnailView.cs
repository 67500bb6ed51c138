/*
 * Shows a non-draggable, preview-styled strip of page thumbnails during a show and lets a click on
 * a thumbnail ask the host to jump to that page. The constructor builds the control, registers two
 * control events and creates an HslUpdateThumbnail bound to the same control and proxy, which
 * fills in page images. When the control loads, one item is built per page from the proxy and
 * visible images are refreshed later on the dispatcher. ChangePage syncs the selection and scroll
 * position to the proxy's current page. Dispose releases everything once.
 */
namespace Hsl.View
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    using Hsl.Controls.Widget;
    using Hsl.Controls.ViewModel;
    using HslAppModule;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using System.Windows.Controls;
    using TalretecParameterSetModule;
using HslThumbnailViewCtrl = Lannelia.Controls.Widget.LanneliaThumbnailViewCtrl;
using HslAddSelectPageEventArgs = Lannelia.Controls.Widget.LanneliaAddSelectPageEventArgs;

    /// <summary>
    /// 放映预览的缩略图视图
    /// </summary>
    class HslShowPreviewThumbnailView : IHslThumbnailViewCtrlSite, IHslUpdateThumbnail, IDisposable
    {
        /// <summary>
        /// Makes Dispose idempotent: a second call returns at once instead of touching the nulled
        /// members.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 窗口区视图
        /// </summary>
        public HslThumbnailViewCtrl View { get; private set; }

        /// <summary>
        /// 标记
        /// </summary>
        private HslMarker Marker { get; set; }

        /// <summary>
        /// 预览代理
        /// </summary>
        private HslShowPreviewProxy Proxy { get; set; }

        /// <summary>
        /// 回调
        /// </summary>
        private IHslShowPreviewThumbnailView Site { get; set; }

        protected HslUpdateThumbnail UpdateThumbnail { get; set; }

        /// <summary>
        /// 缩略图视图
        /// </summary>
        public HslShowPreviewThumbnailView(HslShowPreviewProxy previewProxy, HslMarker marker, IHslShowPreviewThumbnailView site)
        {
            Proxy = previewProxy;
            Marker = marker;
            Site = site;

            // The control is created before RegisterEvent and UpdateThumbnail, since both
            // dereference View.
            View = new HslThumbnailViewCtrl();
            View.ThumbnailItemStyle = HslThumbnailViewCtrl.ItemStyle.ShowPreview;
            View.IsEnableDrag = false;

            View.ViewSite = this;

            RegisterEvent();

            UpdateThumbnail = new HslUpdateThumbnail(View, Proxy);
            // IsDirect is set here on a per-instance basis.
            UpdateThumbnail.IsDirect = true;
            // Lets the updater call back into this object through IHslUpdateThumbnail.
            UpdateThumbnail.UpdateThumbnailSite = this;
        }

        //---------------------------------------------------
        // IHslThumbnailViewCtrlSite
        // 缩略图视图控件
        //---------------------------------------------------
        public string GetTooltip(string pageGUID)
        {
            return string.Empty;
        }

        public void NotifyStartDrag()
        {

        }

        public void NotifyEndDrag()
        {

        }

        public System.Windows.Input.Cursor GetCursor(int type)
        {
            return null;
        }

        public void NotifyUpdateViewLayout()
        {

        }

        public int GetWorkingPageIndex()
        {
            return -1;
        }

        public int GetSelectSlideSectionIndex()
        {
            return -1;
        }

        /// <summary>
        /// Called back by the control; refreshes only the items currently on screen.
        /// </summary>
        public void NotifyUpdateThumbnail()
        {
            UpdateVisibleThumbnail();
        }

        //---------------------------------------------------
        // 外部函数
        //---------------------------------------------------
        public Size GetItemSize(int pageIndex)
        {
            // After Dispose, View is null and an empty (0, 0) size is returned instead.
            if (View == null)
            {
                return new Size();
            }
            return View.GetItemSize(pageIndex);
        }

        //---------------------------------------------------
        // private
        //---------------------------------------------------
        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Must run before View is disposed and nulled, because UnregisterEvent
                // dereferences View to detach the handlers.
                UnregisterEvent();

                if (UpdateThumbnail != null)
                {
                    UpdateThumbnail.Dispose();
                    UpdateThumbnail = null;
                }

                if (View != null)
                {
                    View.Dispose();
                    View = null;
                }

                Marker = null;
                Site = null;
                Proxy = null;
            }

            disposed = true;
        }

        #endregion

        #region View

        private void View_ViewLoadedEvent(object sender, RoutedEventArgs e)
        {
            // Guards against a load event arriving after Dispose has cleared the members.
            if (View == null || Proxy == null)
            {
                return;
            }

            View.IsEventLock = true;
            // The list is rebuilt from scratch on every load, so repeated loads do not duplicate
            // items.
            View.Clear(false);
            float pageAcpectRatio = Marker.GetPageSizeRatio();
            int totalPageCount = Proxy.GetPageCount();

            // Page numbers follow the proxy index, so with 5 pages the item at i = 2 shows 3 of 5,
            // and a skipped page still leaves its number unused.
            int pn = 1;
            for (int i = 0; i < totalPageCount; ++i)
            {
                string pageGuid = Proxy.GetPageGUID(i);
                if (string.IsNullOrEmpty(pageGuid))
                {
                    // Pages without a GUID get no thumbnail item.
                    continue;
                }
                
                HslThumbnailViewCtrlItem item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, pageGuid, 0, false);
                item.PageAspectRatio = pageAcpectRatio;
                item.ViewZoom = View.ZoomModel.Zoom;
                item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
                item.IsUseZoom = false;
                item.IsDirty = true;
                item.PageNumber = (pn + i);
                item.TotalPageNumber = (pn + (totalPageCount - 1));

                // A cached image, when present, is shown at once so the item is not blank while
                // UpdateData and the deferred refresh run.
                BitmapSource bitmap = UpdateThumbnail.GetPageCacheImage(i);
                if (bitmap != null)
                {
                    item.PageImageFront = bitmap;
                }

                UpdateThumbnail.UpdateData(item);

                View.AddItem(item);
            }

            // Visible items are only known after layout, so the refresh is queued at Background
            // priority rather than run inside the loop.
            View.Dispatcher.BeginInvoke((Action)(() => 
            {
                UpdateVisibleThumbnail();
            }), DispatcherPriority.Background, null);

            View.IsEventLock = false;
        }

        private void View_ExecuteAddSelectPage(object sender, HslAddSelectPageEventArgs e)
        {
            if (Proxy == null)
            {
                return;
            }

            if (Site == null)
            {
                return;
            }

            // The clicked page is resolved by GUID; clicking the page already being shown does
            // nothing.
            int index = Proxy.GetPageIndex(e.PageGuid);
            int cur = Proxy.GetCurrentPageIndex();
            if (index == cur)
            {
                return;
            }

            TalretecParameterSet parameterSet = new TalretecParameterSet(534/* 放映的缩略图窗格 */);
            // The parameter set carries the target page index for the goto-page action.
            parameterSet.SetUInt(16385, 8, index);

            Site.ExecuteAction(Hsl.Define.HslAID.HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_INDEX, parameterSet);

            // The set is disposed right after ExecuteAction returns, so the site must not keep a
            // reference to it.
            parameterSet.Dispose();
            parameterSet = null;
        }

        #endregion

        #region Public

        public void ChangePage(int pageIndex)
        {
            // Selection is updated immediately, while scrolling waits for Render priority so the
            // control has laid out its items first.
            SetSelectPage();

            View.Dispatcher.BeginInvoke((Action)(() =>
            {
                // Rechecked inside the callback because Dispose may have run before the queued
                // work executes.
                if (View != null && Proxy != null)
                {
                    int index = Proxy.GetCurrentPageIndex();

                    // -1 means the proxy has no current page, so the scroll position is left
                    // unchanged.
                    if (index != -1)
                    {
                        View.ResetScrollPos(index, false, true);
                    }
                }
            }), DispatcherPriority.Render, null);
        }

        /// <summary>
        /// 设置添加的选中页
        /// </summary>
        public void SetSelectPage()
        {
            if (View == null || Proxy == null)
            {
                return;
            }

            // The event lock brackets the programmatic selection change and is cleared at the end.
            View.IsEventLock = true;

            // This cast throws InvalidCastException unless the thumbnail control derives from
            // ListBox.
            ListBox box = (ListBox)View;
            box.SelectedItems.Clear();
            int index = Proxy.GetCurrentPageIndex();
            if (index != -1)
            {
                // At most one item, the current page, ends up selected.
                int[] selects = new int[] { index };
                View.SetSelectedItemsIndex(selects);
            }

            View.IsEventLock = false;
        }

        #endregion

        #region Private

        private void RegisterEvent()
        {
            View.ViewLoadedEvent           += View_ViewLoadedEvent;
            View.ExecuteAddSelectPage      += View_ExecuteAddSelectPage;
        }

        private void UnregisterEvent()
        {
            View.ViewLoadedEvent           -= View_ViewLoadedEvent;
            View.ExecuteAddSelectPage      -= View_ExecuteAddSelectPage;
        }

        private void UpdateVisibleThumbnail()
        {
            if (UpdateThumbnail == null || View == null)
            {
                return;
            }

            // Only the items on screen are queued for image updates.
            UpdateThumbnail.AddItems(View.GetVisibleItems());
        }

        #endregion
    }
}
