/*
 * Hosts a document compare-and-merge view whose template supplies a grid with origin, target and
 * merged document panes, two grid splitters and two preview lines. Views assigned before the
 * template is applied are held in fields and moved into the panes in OnApplyTemplate. Each pane's
 * scroll and page events are re-raised with this control as sender. While a splitter is dragged,
 * the origin and target views are hidden behind an image captured from the main grid, and they
 * return when the drag completes. Also defines an adorner that draws a thin guide bar over a tab
 * panel, and a toggle button whose checked state follows its context menu's open state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Talretec.Controls.Widgets;
using Border = System.Windows.Controls.Border;
using GridSplitter = System.Windows.Controls.GridSplitter;

namespace Talretec.Controls.Native
{
    using Image = System.Windows.Controls.Image;
    /// <summary>
    /// 도큐먼트 비교&병합 컨텐츠 컨트롤
    /// </summary>
    public sealed class DocumentDiffImpl : ContentControl, IDisposable
    {
        /// <summary>
        /// Template parts, looked up by name in OnApplyTemplate; each is null until then and is set
        /// back to null on dispose.
        /// </summary>
        RowDefinition partRowDef0;
        RowDefinition partRowDef2;
        ColumnDefinition partColDef0;
        ColumnDefinition partColDef2;
        GridSplitter partRowSplitter;
        GridSplitter partColumnSplitter;
        Grid partMainGrid;
        Border partRowSplitPreviewLine;
        Border partColumnSplitPreviewLine;
        Image overlayImage;
        DocumentDiffDocImpl partOriginDoc;
        DocumentDiffDocImpl partTargetDoc;
        DocumentDiffDocImpl partMergedDoc;

        /// <summary>
        /// Pending views: a view set through OriginDocView, TargetDocView or MergedDocView before
        /// the panes exist is kept here, then moved into its pane and cleared in OnApplyTemplate.
        /// </summary>
        FrameworkElement originDocView;
        FrameworkElement targetDocView;
        FrameworkElement mergedDocView;

        /// <summary>
        /// 동기화 스크롤
        /// </summary>
        public bool IsSyncScrolling { get; set; }

        /// <summary>
        /// Assigned as the RenderTransform of the two preview lines in OnApplyTemplate.
        /// </summary>
        TranslateTransform rowSplitPreviewLineTT = new TranslateTransform();
        TranslateTransform colSplitPreviewLineTT = new TranslateTransform();

        /// <summary>
        /// True while the native views are shown; false while the captured overlay image stands in
        /// for them, so EnableNativeViews captures and restores only once per drag.
        /// </summary>
        bool isEnableNativeViews = true;

        /// <summary>
        /// 세로합치기
        /// </summary>
        bool isVertical = true;
        /// <summary>
        /// Setting this rearranges the grid at once through ChangeOrientation, so it may only be
        /// set after the template is applied; the column, row and splitter parts are dereferenced
        /// without null checks.
        /// </summary>
        public bool IsVertical
        {
            get { return isVertical; }
            set
            {
                isVertical = value;
                ChangeOrientation(isVertical);
            }
        }

        /// <summary>
        /// 합치기 유무
        /// </summary>
        bool isMerged = false;
        /// <summary>
        /// True shows only the merged pane and false shows the origin and target panes; like
        /// IsVertical, it needs the template parts to exist when set.
        /// </summary>
        public bool IsMerged
        {
            get {return isMerged;}
            set
            {
                isMerged = value;
                Merge(isMerged);
            }
        }

        /// <summary>
        /// The getter is private and reads the pane's current Content, not the pending field, so it
        /// returns null both before the template is applied and when the content is not a
        /// FrameworkElement.
        /// </summary>
        public FrameworkElement OriginDocView
        {
            private get { return partOriginDoc == null ? null : partOriginDoc.Content as FrameworkElement; }
            set
            {
                if (null == partOriginDoc)
                    originDocView = value;
                else
                    partOriginDoc.Content = value;
            }
        }

        public FrameworkElement TargetDocView
        {
            private get { return partTargetDoc == null ? null : partTargetDoc.Content as FrameworkElement; }
            set
            {
                if (null == partTargetDoc)
                    targetDocView = value;
                else
                    partTargetDoc.Content = value;
            }
        }

        public FrameworkElement MergedDocView
        {
            private get { return partMergedDoc == null ? null : partMergedDoc.Content as FrameworkElement; }
            set
            {
                if (null == partMergedDoc)
                    mergedDocView = value;
                else
                    partMergedDoc.Content = value;
            }
        }

        /// <summary>
        /// 원본문서 머릿글
        /// </summary>
        public string OriginDocHeader
        {
            // Unlike the view properties, a header set before the template is applied is dropped
            // rather than stored for later.
            set { if (null != partOriginDoc) partOriginDoc.Header = value; }
        }

        /// <summary>
        /// 대상문서 머릿글
        /// </summary>
        public string TargetDocHeader
        {
            set { if (null != partTargetDoc) partTargetDoc.Header = value; }
        }

        /// <summary>
        /// 합치기문서 머릿글
        /// </summary>
        public string MergedDocHeader
        {
            set { if (null != partMergedDoc) partMergedDoc.Header = value; }
        }

        /// <summary>
        /// 원본문서 가로 스크롤 바 정보
        /// </summary>
        public ScrollBarInfo OriginDocHorizScrollBarInfo
        {
            // The scroll bar info properties pass straight through to the panes, so they need the
            // template applied first or the pane reference is null.
            get { return partOriginDoc.HorizScrollBarInfo; }
            set { partOriginDoc.HorizScrollBarInfo = value; }
        }

        /// <summary>
        /// 원본문서 세로 스크롤 바 정보
        /// </summary>
        public ScrollBarInfo OriginDocVertScrollBarInfo
        {
            get { return partOriginDoc.VertScrollBarInfo; }
            set { partOriginDoc.VertScrollBarInfo = value; }
        }

        /// <summary>
        /// 대상문서 가로 스크롤 바 정보
        /// </summary>
        public ScrollBarInfo TargetDocHorizScrollBarInfo
        {
            get { return partTargetDoc.HorizScrollBarInfo; }
            set { partTargetDoc.HorizScrollBarInfo = value; }
        }

        /// <summary>
        /// 대상문서 세로 스크롤 바 정보
        /// </summary>
        public ScrollBarInfo TargetDocVertScrollBarInfo
        {
            get { return partTargetDoc.VertScrollBarInfo; }
            set { partTargetDoc.VertScrollBarInfo = value; }
        }

        /// <summary>
        /// 합치기문서 가로 스크롤 바 정보
        /// </summary>
        public ScrollBarInfo MergedDocHorizScrollBarInfo
        {
            get { return partMergedDoc.HorizScrollBarInfo; }
            set { partMergedDoc.HorizScrollBarInfo = value; }
        }

        /// <summary>
        /// 합치기문서 세로 스크롤 바 정보
        /// </summary>
        public ScrollBarInfo MergedDocVertScrollBarInfo
        {
            get { return partMergedDoc.VertScrollBarInfo; }
            set { partMergedDoc.VertScrollBarInfo = value; }
        }

        /// <summary>
        /// 원본문서 가로 스크롤러 스크롤시 발생
        /// </summary>
        public event EventHandler<ScrollEventArgs> OriginDocHorizScrolling;

        /// <summary>
        ///  원본문서 세로 스크롤러 스크롤시 발생
        /// </summary>
        public event EventHandler<ScrollEventArgs> OriginDocVertScrolling;

        /// <summary>
        /// 원본문서 위로 페이지 클릭시 발생
        /// </summary>
        public event EventHandler<EventArgs> OriginDocPageUpClicked;

        /// <summary>
        /// 원본문서 아래로 페이지 클릭시 발생
        /// </summary>
        public event EventHandler<EventArgs> OriginDocPageDownClicked;

        /// <summary>
        /// 대상문서 가로 스크롤러 스크롤시 발생
        /// </summary>
        public event EventHandler<ScrollEventArgs> TargetDocHorizScrolling;

        /// <summary>
        ///  대상문서 세로 스크롤러 스크롤시 발생
        /// </summary>
        public event EventHandler<ScrollEventArgs> TargetDocVertScrolling;

        /// <summary>
        /// 대상문서 위로 페이지 클릭시 발생
        /// </summary>
        public event EventHandler<EventArgs> TargetDocPageUpClicked;

        /// <summary>
        /// 대상문서 아래로 페이지 클릭시 발생
        /// </summary>
        public event EventHandler<EventArgs> TargetDocPageDownClicked;

        /// <summary>
        /// 합치기문서 가로 스크롤러 스크롤시 발생
        /// </summary>
        public event EventHandler<ScrollEventArgs> MergedDocHorizScrolling;

        /// <summary>
        ///  합치기문서 세로 스크롤러 스크롤시 발생
        /// </summary>
        public event EventHandler<ScrollEventArgs> MergedDocVertScrolling;

        /// <summary>
        /// 합치기문서 위로 페이지 클릭시 발생
        /// </summary>
        public event EventHandler<EventArgs> MergedDocPageUpClicked;

        /// <summary>
        /// 합치기문서 아래로 페이지 클릭시 발생
        /// </summary>
        public event EventHandler<EventArgs> MergedDocPageDownClicked;

        /// <summary>
        /// Points the default style key at this type so the theme style for DocumentDiffImpl, which
        /// must contain the PART_ elements, is picked up.
        /// </summary>
        static DocumentDiffImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentDiffImpl), new FrameworkPropertyMetadata(typeof(DocumentDiffImpl)));
        }

        /// <summary>
        /// Synchronized scrolling starts on. The overlay image is built here so it exists before
        /// OnApplyTemplate adds it to the main grid.
        /// </summary>
        public DocumentDiffImpl()
        {
            IsSyncScrolling = true;

            overlayImage = new Image();
            // Spanning three rows and three columns lets the overlay cover both panes and the
            // splitter between them, whichever orientation is active.
            Grid.SetRowSpan(overlayImage, 3);
            Grid.SetColumnSpan(overlayImage, 3);
            overlayImage.Visibility = Visibility.Collapsed;
        }

        #region IDisposable Support
        bool disposed = false;

        /// <summary>
        /// There is no finalizer, so cleanup runs only through this explicit call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag turns a second call into a no-op, so the panes are disposed at
            // most once.
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                #region Dispose() 내에서 추가한 구문
                partRowDef0 = null;
                partRowDef2 = null;
                partColDef0 = null;
                partColDef2 = null;
                partRowSplitter = null;
                partColumnSplitter = null;
                partMainGrid = null;
                partRowSplitPreviewLine = null;
                partColumnSplitPreviewLine = null;
                rowSplitPreviewLineTT = null;
                colSplitPreviewLineTT = null;
                overlayImage = null;
                // The three panes own disposable resources of their own, so each is disposed
                // before its reference is dropped.
                if (null != partOriginDoc)
                {
                    partOriginDoc.Dispose();
                    partOriginDoc = null;
                }
                if (null != partTargetDoc)
                {
                    partTargetDoc.Dispose();
                    partTargetDoc = null;
                }
                if (null != partMergedDoc)
                {
                    partMergedDoc.Dispose();
                    partMergedDoc = null;
                }
                originDocView = null;
                targetDocView = null;
                mergedDocView = null;
                #endregion
            }

            disposed = true;
        }

        /// <summary>
        /// Removes the handlers attached in OnApplyTemplate; each block is guarded because any
        /// template part can be missing.
        /// </summary>
        private void UnregisterEvent()
        {
            if (null != partRowSplitter)
            {
                partRowSplitter.DragDelta -= new DragDeltaEventHandler(splitter_DragDelta);
                partRowSplitter.DragCompleted -= new DragCompletedEventHandler(splitter_DragCompleted);
            }

            if (null != partColumnSplitter)
            {
                partColumnSplitter.DragDelta -= new DragDeltaEventHandler(splitter_DragDelta);
                partColumnSplitter.DragCompleted -= new DragCompletedEventHandler(splitter_DragCompleted);
            }

            if (null != partOriginDoc)
            {
                partOriginDoc.HorizScrollbarScrolling -= new EventHandler<ScrollEventArgs>(originDocItem_HorizScrollbarScrolling);
                partOriginDoc.VertScrollbarScrolling -= new EventHandler<ScrollEventArgs>(originDocItem_VertScrollbarScrolling);
                partOriginDoc.PageUpClicked -= new EventHandler<EventArgs>(partOriginDoc_PageUpClicked);
                partOriginDoc.PageDownClicked -= new EventHandler<EventArgs>(partOriginDoc_PageDownClicked);
            }

            if (null != partTargetDoc)
            {
                partTargetDoc.HorizScrollbarScrolling -= new EventHandler<ScrollEventArgs>(targetDocItem_HorizScrollbarScrolling);
                partTargetDoc.VertScrollbarScrolling -= new EventHandler<ScrollEventArgs>(targetDocItem_VertScrollbarScrolling);
                partTargetDoc.PageUpClicked -= new EventHandler<EventArgs>(partTargetDoc_PageUpClicked);
                partTargetDoc.PageDownClicked -= new EventHandler<EventArgs>(partTargetDoc_PageDownClicked);
            }

            if (null != partMergedDoc)
            {
                partMergedDoc.HorizScrollbarScrolling -= new EventHandler<ScrollEventArgs>(mergedDocItem_HorizScrollbarScrolling);
                partMergedDoc.VertScrollbarScrolling -= new EventHandler<ScrollEventArgs>(mergedDocItem_VertScrollbarScrolling);
                partMergedDoc.PageUpClicked -= new EventHandler<EventArgs>(partMergedDoc_PageUpClicked);
                partMergedDoc.PageDownClicked -= new EventHandler<EventArgs>(partMergedDoc_PageDownClicked);
            }

            OriginDocHorizScrolling.Dispose();
            OriginDocVertScrolling.Dispose();
            OriginDocPageUpClicked.Dispose();
            OriginDocPageDownClicked.Dispose();
            TargetDocHorizScrolling.Dispose();
            TargetDocVertScrolling.Dispose();
            TargetDocPageUpClicked.Dispose();
            TargetDocPageDownClicked.Dispose();
            MergedDocHorizScrolling.Dispose();
            MergedDocVertScrolling.Dispose();
            MergedDocPageUpClicked.Dispose();
            MergedDocPageDownClicked.Dispose();

        }
        #endregion

        /// <summary>
        /// Finds each named part, moves any pending view into its pane, and subscribes to splitter
        /// drags and pane events. Parts looked up with FindName may be null when the template lacks
        /// them; most are checked, but the preview lines are used directly.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            partMainGrid = (Grid)Template.FindName("PART_MainGrid", this);
            if (partMainGrid != null)
            {
                // The overlay goes in last among the grid's children, so when made visible it
                // draws over the document panes.
                partMainGrid.Children.Add(overlayImage);
            }

            partRowSplitter = (GridSplitter)Template.FindName("PART_RowSplitter", this);
            if (partRowSplitter != null)
            {
                partRowSplitter.DragDelta += new DragDeltaEventHandler(splitter_DragDelta);
                partRowSplitter.DragCompleted += new DragCompletedEventHandler(splitter_DragCompleted);
            }

            partColumnSplitter = (GridSplitter)Template.FindName("PART_ColumnSplitter", this);
            if (partColumnSplitter != null)
            {
                partColumnSplitter.DragDelta += new DragDeltaEventHandler(splitter_DragDelta);
                partColumnSplitter.DragCompleted += new DragCompletedEventHandler(splitter_DragCompleted);
            }

            // The row and column definitions at index 0 and 2 are the two document slots; index 1
            // holds the splitter, and ChangeOrientation sizes 0 and 2.
            partRowDef0 = (RowDefinition)Template.FindName("PART_RowDef_0", this);
            partRowDef2 = (RowDefinition)Template.FindName("PART_RowDef_2", this);
            partColDef0 = (ColumnDefinition)Template.FindName("PART_ColDef_0", this);
            partColDef2 = (ColumnDefinition)Template.FindName("PART_ColDef_2", this);

            partRowSplitPreviewLine = (Border)Template.FindName("PART_RowSplitPreviewLine", this);
            partColumnSplitPreviewLine = (Border)Template.FindName("PART_ColumnSplitPreviewLine", this);
            partRowSplitPreviewLine.RenderTransform = rowSplitPreviewLineTT;
            partColumnSplitPreviewLine.RenderTransform = colSplitPreviewLineTT;

            // Content is moved from the pending field into the pane, and the field is then cleared
            // so the view is held in one place only.
            partOriginDoc = (DocumentDiffDocImpl)Template.FindName("PART_OriginDocItem", this);
            if (partOriginDoc != null)
            {
                if (null != originDocView)
                {
                    partOriginDoc.Content = originDocView;
                    originDocView = null;
                }

                // The pane's events are forwarded through the handlers below to this control's
                // public events.
                partOriginDoc.HorizScrollbarScrolling += new EventHandler<ScrollEventArgs>(originDocItem_HorizScrollbarScrolling);
                partOriginDoc.VertScrollbarScrolling += new EventHandler<ScrollEventArgs>(originDocItem_VertScrollbarScrolling);
                partOriginDoc.PageUpClicked += new EventHandler<EventArgs>(partOriginDoc_PageUpClicked);
                partOriginDoc.PageDownClicked += new EventHandler<EventArgs>(partOriginDoc_PageDownClicked);
            }

            partTargetDoc = (DocumentDiffDocImpl)Template.FindName("PART_TargetDocItem", this);
            if (partTargetDoc != null)
            {
                if (null != targetDocView)
                {
                    partTargetDoc.Content = targetDocView;
                    targetDocView = null;
                }

                
                partTargetDoc.HorizScrollbarScrolling += new EventHandler<ScrollEventArgs>(targetDocItem_HorizScrollbarScrolling);
                partTargetDoc.VertScrollbarScrolling += new EventHandler<ScrollEventArgs>(targetDocItem_VertScrollbarScrolling);
                partTargetDoc.PageUpClicked += new EventHandler<EventArgs>(partTargetDoc_PageUpClicked);
                partTargetDoc.PageDownClicked += new EventHandler<EventArgs>(partTargetDoc_PageDownClicked);
            }

            partMergedDoc = (DocumentDiffDocImpl)Template.FindName("PART_MergedDocItem", this);
            if (partMergedDoc != null)
            {
                if (null != mergedDocView)
                {
                    partMergedDoc.Content = mergedDocView;
                    mergedDocView = null;
                }

                partMergedDoc.HorizScrollbarScrolling += new EventHandler<ScrollEventArgs>(mergedDocItem_HorizScrollbarScrolling);
                partMergedDoc.VertScrollbarScrolling += new EventHandler<ScrollEventArgs>(mergedDocItem_VertScrollbarScrolling);
                partMergedDoc.PageUpClicked += new EventHandler<EventArgs>(partMergedDoc_PageUpClicked);
                partMergedDoc.PageDownClicked += new EventHandler<EventArgs>(partMergedDoc_PageDownClicked);
            }
        }

        /// <summary>
        /// Each forwarding handler re-raises the pane event with this control as sender and the
        /// original event args, and does nothing when no one has subscribed.
        /// </summary>
        private void originDocItem_HorizScrollbarScrolling(object sender, ScrollEventArgs e)
        {
            if (OriginDocHorizScrolling != null)
                OriginDocHorizScrolling(this, e);
        }

        private void originDocItem_VertScrollbarScrolling(object sender, ScrollEventArgs e)
        {
            if (OriginDocVertScrolling != null)
                OriginDocVertScrolling(this, e);
        }

        private void targetDocItem_HorizScrollbarScrolling(object sender, ScrollEventArgs e)
        {
            if (TargetDocHorizScrolling != null)
                TargetDocHorizScrolling(this, e);
        }

        private void targetDocItem_VertScrollbarScrolling(object sender, ScrollEventArgs e)
        {
            if (TargetDocVertScrolling != null)
                TargetDocVertScrolling(this, e);
        }

        private void mergedDocItem_HorizScrollbarScrolling(object sender, ScrollEventArgs e)
        {
            if (MergedDocHorizScrolling != null)
                MergedDocHorizScrolling(this, e);
        }

        private void mergedDocItem_VertScrollbarScrolling(object sender, ScrollEventArgs e)
        {
            if (MergedDocVertScrolling != null)
                MergedDocVertScrolling(this, e);
        }

        private void partOriginDoc_PageUpClicked(object sender, EventArgs e)
        {
            if (OriginDocPageUpClicked != null)
                OriginDocPageUpClicked(this, e);
        }

        private void partOriginDoc_PageDownClicked(object sender, EventArgs e)
        {
            if (OriginDocPageDownClicked != null)
                OriginDocPageDownClicked(this, e);
        }

        private void partTargetDoc_PageUpClicked(object sender, EventArgs e)
        {
            if (TargetDocPageUpClicked != null)
                TargetDocPageUpClicked(this, e);
        }

        private void partTargetDoc_PageDownClicked(object sender, EventArgs e)
        {
            if (TargetDocPageDownClicked != null)
                TargetDocPageDownClicked(this, e);
        }

        private void partMergedDoc_PageUpClicked(object sender, EventArgs e)
        {
            if (MergedDocPageUpClicked != null)
                MergedDocPageUpClicked(this, e);
        }

        private void partMergedDoc_PageDownClicked(object sender, EventArgs e)
        {
            if (MergedDocPageDownClicked != null)
                MergedDocPageDownClicked(this, e);
        }
        /// <summary>
        /// Both splitters share this handler. A delta of zero in both directions leaves the views
        /// alone; the first nonzero delta swaps the views for a snapshot, and later deltas in the
        /// same drag find isEnableNativeViews false and do nothing further.
        /// </summary>
        private void splitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //// splitter의 Dragging으로 인한 splitter preview line transform 변경시 Image 로 대체된 NativeView 도 transform 변경되어 위치가 어긋나는 문제가 있음(transform 은 RenderTransformOrigin 적용 반영 안됨)
            //// 해당 문제를 막기 위해서는 Image display 시 RenderTransform 으로 변경 전 NativeView의 RenderTransformOrigin 적용하여 reset 하고
            //// Image display 후에 원래 transform 으로 변경해 주어야 하나, splitter Dragging 이 transform 의 reset 보다 느림
            //// Image display 상태에서는 splitter drag 변경 불가능 하도록 disable 함
            if (Math.Abs(e.HorizontalChange) > 0 || Math.Abs(e.VerticalChange) > 0)
                EnableNativeViews(false);
        }

        /// <summary>
        /// Runs at the end of every drag, including one with no movement, where
        /// EnableNativeViews(true) is a no-op because the views were never hidden.
        /// </summary>
        private void splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            EnableNativeViews(true);
        }

        /// <summary>
        /// 강제로 상단, 하단의 비율을 맞춤
        /// </summary>
        public void FitSplitedSize()
        {
            // Resets both document slots to equal star sizes along the active split direction,
            // undoing any splitter drag. For example, widths dragged to 300 and 700 pixels become
            // 1* and 1*, so each takes half of the space left beside the splitter.
            if (IsVertical)
            {
                partColDef0.Width = new GridLength(1, GridUnitType.Star);
                partColDef2.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                partRowDef0.Height = new GridLength(1, GridUnitType.Star);
                partRowDef2.Height = new GridLength(1, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Only visibility changes here; pane contents and the grid layout stay as they are, so
        /// switching back restores the previous split.
        /// </summary>
        private void Merge(bool isMerged)
        {
            if (isMerged)
            {
                partOriginDoc.Visibility = System.Windows.Visibility.Collapsed;
                partTargetDoc.Visibility = System.Windows.Visibility.Collapsed;
                partMergedDoc.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                partOriginDoc.Visibility = System.Windows.Visibility.Visible;
                partTargetDoc.Visibility = System.Windows.Visibility.Visible;
                partMergedDoc.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// "Vertical" means a side-by-side layout. With true, columns 0 and 2 are 1* each with a
        /// 100-pixel minimum, row 2 is collapsed to height 0, the target pane moves to row 0,
        /// column 2, and only the column splitter is shown. With false, rows 0 and 2 are 1* each
        /// with a 100-pixel minimum, column 2 is collapsed to width 0, the target pane moves to row
        /// 2, column 0, and only the row splitter is shown.
        /// </summary>
        private void ChangeOrientation(bool isVertical)
        {
            // Row and column 0 get 1* in both branches; only slot 2 and the minimum sizes differ
            // between orientations.
            partColumnSplitter.Visibility = isVertical == false ? Visibility.Collapsed : Visibility.Visible;
            partRowSplitter.Visibility = isVertical == false ? Visibility.Visible : Visibility.Collapsed;
            partRowDef0.Height = isVertical == false ? new GridLength(1, GridUnitType.Star) : new GridLength(1, GridUnitType.Star);
            partRowDef2.Height = isVertical == false ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
            partRowDef0.MinHeight = isVertical == false ? 100 : 0;
            partRowDef2.MinHeight = isVertical == false ? 100 : 0;
            partColDef0.Width = isVertical == false ? new GridLength(1, GridUnitType.Star) : new GridLength(1, GridUnitType.Star);
            partColDef2.Width = isVertical == false ? new GridLength(0) : new GridLength(1, GridUnitType.Star);
            partColDef0.MinWidth = isVertical == false ? 0 : 100;
            partColDef2.MinWidth = isVertical == false ? 0 : 100;

            // The origin pane is not moved here, so it stays in cell (0,0) and only the target
            // pane changes cell.
            if (isVertical == false)
            {
                Grid.SetRow(partTargetDoc, 2);
                Grid.SetColumn(partTargetDoc, 0);
            }
            else
            {
                Grid.SetRow(partTargetDoc, 0);
                Grid.SetColumn(partTargetDoc, 2);
            }
        }

        /// <summary>
        /// Moves between two states guarded by isEnableNativeViews, so repeated calls with the same
        /// argument do nothing. Only the origin and target views are hidden and restored; the
        /// merged view is left untouched.
        /// </summary>
        private void EnableNativeViews(bool enable)
        {
            // The views are collapsed before the capture, so the snapshot from
            // Util.CaptureMainGrid is taken with those views already hidden.
            if (false == enable && isEnableNativeViews)
            {
                if (null != OriginDocView)
                    OriginDocView.Visibility = Visibility.Collapsed;
                if (null != TargetDocView)
                    TargetDocView.Visibility = Visibility.Collapsed;

                // The snapshot becomes the overlay source and stays frozen for the rest of the
                // drag, since later deltas return early.
                overlayImage.Source = Util.CaptureMainGrid(partMainGrid);
                overlayImage.Visibility = Visibility.Visible;

                isEnableNativeViews = false;
                return;
            }

            // Restoring reverses the order: the overlay is hidden first, then the views are shown
            // again.
            if (enable && !isEnableNativeViews)
            {
                overlayImage.Visibility = Visibility.Collapsed;
                if (null != OriginDocView)
                    OriginDocView.Visibility = Visibility.Visible;
                if (null != TargetDocView)
                    TargetDocView.Visibility = Visibility.Visible;

                isEnableNativeViews = true;
            }
        }
    }

    /// <summary>
    /// 드래그 드랍 영향 표시 어뎦터
    /// </summary>
    public class TabDragFeedbackAdorner : Adorner, IDisposable
    {

        /// <summary>
        /// The tab area panel this adorner decorates; Update measures the target's position
        /// relative to it.
        /// </summary>
        private StackPanel Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Rectangle of the guide bar in the owner panel's coordinates. Rect is a value type kept
        /// in a field, so Update's assignments to its X, Y, Width and Height change it in place.
        /// </summary>
        Rect guideBounds;

        SolidColorBrush guideBrush;

        /// <summary>
        /// Backing field for Enable; OnRender draws nothing while it is false.
        /// </summary>
        bool enable;

        #region Public Properties
        /// <summary>
        /// Redraws only when the value actually changes, so setting the same value twice causes no
        /// extra render.
        /// </summary>
        public bool Enable
        {
            get { return enable; }
            set
            {
                if (enable != value)
                {
                    enable = value;
                    InvalidateVisual();
                }
            }
        }
        #endregion

        /// <summary>
        /// The adorner is attached to the tab panel through the base constructor and keeps the same
        /// panel as Owner for coordinate translation.
        /// </summary>
        public TabDragFeedbackAdorner(Engine engine, StackPanel tabAreaPanel)
            : base(tabAreaPanel)
        {
            Owner = tabAreaPanel;
            // The guide brush comes from the engine's skin dictionary; the cast fails if that
            // entry is not a SolidColorBrush.
            guideBrush = (SolidColorBrush)engine.SkinManager.Dic["Control.Icon.HOver"];
        }

        #region IDisposable Support
        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The guard flag keeps repeat calls from clearing state twice; the references to the brush
        /// and owner panel are dropped on the first call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                #region Dispose 내에서 추가한 구문
                guideBrush = null;
                Owner = null;
                #endregion
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {

        }
        #endregion

        /// <summary>
        /// Draws a single filled rectangle with no outline, and only while Enable is true.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (Enable == false)
                return;

            drawingContext.DrawRectangle(guideBrush, null, guideBounds);
        }

        /// <summary>
        /// Places the guide at the target's leading edge, or at its trailing edge when endPoint is
        /// true. The guide is 2 pixels wide, starts at the top, and matches the target's height.
        /// </summary>
        public void Update(FrameworkElement target, bool endPoint = false)
        {
            Enable = true;

            // This gives the owner's origin in target coordinates, so negating X gives the
            // target's left offset inside the owner. For example, a target 50 pixels right of the
            // owner's left gives relPos.X = -50, so the guide X is 50; with endPoint and an
            // ActualWidth of 80, X becomes 130.
            Point relPos = Owner.TranslatePoint(new Point(0, 0), target);

            if (endPoint)
            {
                guideBounds.X = (-relPos.X + target.ActualWidth);
            }
            else
            {
                guideBounds.X = (-relPos.X);
            }

            // The bar always starts at the owner's top edge, whatever the target's own vertical
            // offset.
            guideBounds.Y = (0);
            guideBounds.Width = 2;
            guideBounds.Height = target.ActualHeight;

            // Redraws even when Enable was already true, which the Enable setter alone would skip.
            this.InvalidateVisual();
        }
    }

    /// <summary>
    /// 도큐먼트 화면분할탭 버튼 컨트롤
    /// </summary>
    public sealed class DocumentTabButtonImpl : ToggleButton, IDisposable
    {
        Talretec.Controls.Views.ContextMenu popup;
        /// <summary>
        /// Assigning a menu binds IsChecked one way to the native menu's IsOpen and places the menu
        /// below this button; assigning null removes that binding.
        /// </summary>
        public Talretec.Controls.Views.ContextMenu Popup
        {
            get
            {
                return popup;
            }
            set
            {
                popup = value;
                // The binding and placement use the same native object that GetNativeImpl returns;
                // it is cast to ContextMenuImpl to set the placement.
                if (popup != null)
                {
                    Binding binding = new Binding();
                    binding.Source = popup.GetNativeImpl();
                    binding.Path = new PropertyPath("IsOpen");
                    binding.Mode = BindingMode.OneWay;
                    SetBinding(ToggleButton.IsCheckedProperty, binding);

                    ((ContextMenuImpl)popup.GetNativeImpl()).Placement = PlacementMode.Bottom;
                    ((ContextMenuImpl)popup.GetNativeImpl()).PlacementTarget = this;
                }
                else
                {
                    // ClearValue removes the IsOpen binding, so IsChecked goes back to its default
                    // and no longer follows the old menu.
                    ClearValue(ToggleButton.IsCheckedProperty);
                }
            }
        }

        /// <summary>
        /// 캡션
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(DocumentTabButtonImpl), new PropertyMetadata(null));
        /// <summary>
        /// Caption, Image and ContainerType are dependency properties, so the button's template can
        /// bind to them.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// 이미지
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(DocumentTabButtonImpl), new PropertyMetadata(null));
        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// 도큐먼트 포함형태 : None(문서창닫기 가능,문서탭닫기 가능), Document(문서창닫기 불가능,문서탭닫기 가능), Documents(문서창닫기 불가능,문서탭닫기 불가능)
        /// </summary>
        public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(DocumentTabButtonImpl), new PropertyMetadata(ContainerType.None));
        /// <summary>
        /// Defaults to ContainerType.None; the allowed close actions per value are described on the
        /// registration above.
        /// </summary>
        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        /// <summary>
        /// Makes the theme style keyed by this type the default style for the button.
        /// </summary>
        static DocumentTabButtonImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentTabButtonImpl), new FrameworkPropertyMetadata(typeof(DocumentTabButtonImpl)));
        }

        #region IDisposable Support
        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs its cleanup once; later calls return at the disposed check.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                #region Dispose() 내에서 추가한 구문
                // Clearing the dependency properties drops the caption string and image source
                // held by this button.
                Caption = null;
                Image = null;
                // PlacementTarget is reset so the native menu no longer refers to this button once
                // it is released.
                if (popup != null)
                {
                    ((ContextMenuImpl)popup.GetNativeImpl()).PlacementTarget = null;
                    popup = null;
                }

                // 뷰에서 바인딩되지 않아 클리어해줌
                BindingOperations.ClearAllBindings(this);
                #endregion
            }

            disposed = true;
        }

        /// <summary>
        /// Called from Dispose(true) before the properties, popup and bindings are cleared.
        /// </summary>
        private void UnregisterEvent()
        {
            RequestItem.Dispose();
        }
        #endregion

        /// <summary>
        /// The base handler is not called. While the pointer is over the button the menu's
        /// StaysOpen is true, and it is set back to false when the pointer leaves.
        /// </summary>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            if (Popup != null)
                Popup.StaysOpen = true;
        }
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            if (Popup != null)
                Popup.StaysOpen = false;
        }

        /// <summary>
        /// The base method is not called, so the Checked routed event is not raised from here and
        /// the event is marked handled. The menu's IsOpen is flipped, and because IsChecked is
        /// bound one way to it, the checked state follows.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            if (null != Popup)
            {
                if (true == Focusable)
                {
                    Focus();
                }

                // RequestItem is raised only when the menu is about to open, before IsOpen
                // changes, so subscribers can fill in the menu's items first.
                if (false == Popup.IsOpen)
                {
                    if (null != RequestItem)
                        RequestItem(this, e);
                }

                // Toggling the current value means a check on an open menu closes it rather than
                // opening it twice.
                Popup.IsOpen = !Popup.IsOpen;
            }

            e.Handled = true;
        }

        /// <summary>
        /// 요청아이템
        /// </summary>
        public event EventHandler<RoutedEventArgs> RequestItem;
    }
}
