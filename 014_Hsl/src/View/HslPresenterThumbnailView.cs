/*
 * Shows a read-only strip of presenter page thumbnails. A thumbnail control is paired with a proxy
 * to the presenter's native view, and HslUpdateThumbnail renders the images. When the control
 * loads, it is filled with one item per page that has a GUID, and clicking a page sends a
 * change-working-page action to the site. Page changes and size changes are scheduled on the
 * control's dispatcher, and Dispose releases the updater, control and proxy in that order.
 */
using Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;
using HslAppModule;
using TalretecParameterSetModule;
using HtiDef = Talretec.Text.Interface.HtiDef;
using HtiFuncCode = Talretec.Text.Interface.HtiFuncCode;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using HslThumbnailViewCtrl = Lannelia.Controls.Widget.LanneliaThumbnailViewCtrl;
using HslAddSelectPageEventArgs = Lannelia.Controls.Widget.LanneliaAddSelectPageEventArgs;

namespace Hsl.View {
  class HslPresenterThumbnailView : IHslThumbnailViewCtrlSite, IHslUpdateThumbnail, IDisposable {
    private bool disposed = false;
    public HslThumbnailViewCtrl View { get; private set; }
    public int ViewStyle { get; private set; }
    private HslPresenterThumbnailViewProxy ViewProxy { get; set; }
    protected HslUpdateThumbnail UpdateThumbnail { get; set; }
    private IHslPresenterThumbnailView Site { get; set; }

    /// <summary>
    /// The proxy is created and initialized before HslUpdateThumbnail, which takes both the control
    /// and the proxy.
    /// </summary>
    public HslPresenterThumbnailView(HslPresenterProxy presenterProxy, int viewStyle, IHslPresenterThumbnailView site) {
      ViewStyle = viewStyle;
      Site = site;
      View = new HslThumbnailViewCtrl();
      View.ThumbnailItemStyle = HslThumbnailViewCtrl.ItemStyle.Presenter;
      View.IsEnableDrag = false;
      View.ViewSite = this;
      View.ViewLoadedEvent += View_ViewLoadedEvent;

      View.ExecuteAddSelectPage += View_ExecuteAddSelectPage;

      ViewProxy = new HslPresenterThumbnailViewProxy(presenterProxy, viewStyle);
      ViewProxy.InitNativeView();
      UpdateThumbnail = new HslUpdateThumbnail(View, ViewProxy); //100% 크기
      UpdateThumbnail.IsDirect = true;
      UpdateThumbnail.UpdateThumbnailSite = this;
    }

    public string GetTooltip(string pageGUID) {
      return string.Empty;
    }

    public void NotifyStartDrag() {
    }

    public void NotifyEndDrag() {
    }

    public Cursor GetCursor(int type) {
      return null;
    }

    public void NotifyUpdateViewLayout() {
    
    }

    /// <summary>
    /// -1 reports that there is no working page or slide section.
    /// </summary>
    public int GetWorkingPageIndex() {
      return -1;
    }

    public int GetSelectSlideSectionIndex() {
      return -1;
    }

    public void NotifyUpdateThumbnail() {
      UpdateVisibleThumbnail();
    }

    public Size GetItemSize(int pageIndex) {
      if (View == null) return new Size();
      return View.GetItemSize(pageIndex);
    }

    public void Dispose() {
      Dispose(true);
    }

    /// <summary>
    /// Repeated calls do nothing. Fields are set to null so that dispatcher callbacks and event
    /// handlers running after disposal find null and return.
    /// </summary>
    private void Dispose(bool disposing) {
      if (disposed)
        return;
      if (disposing) {
        Site = null;
        if (UpdateThumbnail != null) {
          UpdateThumbnail.Dispose();
          UpdateThumbnail = null;
        }
        if (View != null) {
          View.Dispose();
          View = null;
        }
        if (ViewProxy != null) {
          ViewProxy.Dispose();
          ViewProxy = null;
        }
      }
      disposed = true;
    }

    private void View_ViewLoadedEvent(object sender, RoutedEventArgs e) {
      if (View == null || ViewProxy == null) return;

      // The control is rebuilt with the event lock set. Pages with an empty GUID get no item, but
      // numbering still follows the index: with 5 pages and index 2 blank, the items are numbered
      // 1, 2, 4, 5 of a total of 5.
      View.IsEventLock = true;
      View.Clear(false);
      float pageSizeRatio = ViewProxy.GetPageSizeRatio();
      int pageCount = ViewProxy.GetPageCount();
      int pageStartNumber = 1;
      for (int i = 0; i < pageCount; ++i) {
        string pageGuid = ViewProxy.GetPageGUID(i);
        if (!string.IsNullOrEmpty(pageGuid)) {
          HslThumbnailViewCtrlItem item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, pageGuid,
            HslThumbnailItemBase.SlideItemViewDepth.Normal, false, 
            false, HslThumbnailItemBase.ItemStyle.Presenter);
          item.PageAspectRatio = pageSizeRatio;
          item.ViewZoom = View.ZoomModel.Zoom;
          item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
          item.IsUseZoom = false;
          item.IsDirty = true;
          item.PageNumber = pageStartNumber + i;
          item.TotalPageNumber = pageStartNumber + (pageCount - 1);
          item.IsBaseWidth = false;
          // A cached page image, when present, is shown at once while fresh rendering is queued.
          BitmapSource pageCacheImage = UpdateThumbnail.GetPageCacheImage(i);
          if (pageCacheImage != null)
            item.PageImageFront = pageCacheImage;

          UpdateThumbnail.UpdateData(item);
          View.AddItem(item);
        }
      }

      // Visible thumbnails are rendered later at background priority, after the items have been
      // added.
      View.Dispatcher.BeginInvoke(new Action(() => {
        UpdateVisibleThumbnail();
      }), DispatcherPriority.Background);
      View.IsEventLock = false;
    }

    private void View_ExecuteAddSelectPage(object sender, HslAddSelectPageEventArgs e) {
      if (ViewProxy == null) return;
      if (Site == null) return;
      // The clicked page's GUID is mapped to an index, sent as a ChangeWorkingPage parameter, and
      // the parameter set is disposed after the call.
      int newSelectIndex = ViewProxy.GetPageIndex(e.PageGuid);
      TalretecParameterSet param = new TalretecParameterSet(HtiDef.ParameterSetId.ChangeWorkingPage);
      param.SetUInt(HtiDef.ParameterId.WorkingPageIndex, HtiDef.ValueType.Size, newSelectIndex);
      Site.ExecuteAction(HtiFuncCode.HtiFuncCode_FileOper_ChangeWorkingPage, param);
      param.Dispose();
      param = null;
    }

    /// <summary>
    /// The selection is updated immediately. Scrolling waits until render priority and uses the
    /// proxy's current page, skipping the scroll when it reports -1.
    /// </summary>
    public void ChangePage(int pageIndex) {
      SetSelectPage();
      View.Dispatcher.BeginInvoke(new Action(() => {
        if (View != null && ViewProxy != null) {
          int pageNo = ViewProxy.GetCurrentPageIndex();
          if (pageNo != -1) {
            View.ResetScrollPos(pageNo, false, true);
          }
        }
      }), DispatcherPriority.Render);
    }

    /// <summary>
    /// Every item is marked dirty, but only the currently visible ones are re-rendered now.
    /// </summary>
    public void UpdateThumbnailSize() {
      View.Dispatcher.BeginInvoke(new Action(() => {
        if (View != null) {
          int count = View.GetCount();
          for (int i = 0; i < count; ++i) {
            HslThumbnailViewCtrlItem item = View.GetItemAt(i);
            if (item != null)
              item.IsDirty = true;
          }

          UpdateVisibleThumbnail();
        }
      }), DispatcherPriority.Background);
    }

    /// <summary>
    /// The proxy's current page becomes the only selected item, set while the event lock is on.
    /// </summary>
    private void SetSelectPage() {
      if (View == null || ViewProxy == null) return;
      View.IsEventLock = true;
      View.SelectedItems.Clear();
      int currentPage = ViewProxy.GetCurrentPageIndex();
      if (-1 != currentPage) {
        Int32[] Indexes = new int[] { currentPage };
        View.SetSelectedItemsIndex(Indexes);
      }
      View.IsEventLock = false;
    }

    /// <summary>
    /// Only items currently visible in the control are queued for rendering.
    /// </summary>
    private void UpdateVisibleThumbnail() {
      if (UpdateThumbnail == null || View == null) return;
      UpdateThumbnail.AddItems(View.GetVisibleItems());
    }
  }
}
