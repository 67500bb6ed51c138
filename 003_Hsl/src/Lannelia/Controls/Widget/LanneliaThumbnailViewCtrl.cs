/*
 * Shows page thumbnails in a WPF ListBox whose ItemsSource is a ListCollectionView over
 * ThumbnailItems, optionally grouped into sections by the items' Section.Guid. Mouse and key
 * handlers turn clicks, drags and arrow keys into requests raised as events (select page, place
 * insert caret, move, copy, move section, context menu, action), and the host is expected to act
 * on them. IsEventLock suppresses those events while the control edits its own collections or
 * selection. A drag removes the selected pages, puts MoveDummyItem in their place and lets an
 * IHslReorderPanel animate it until the drop raises a move event and EndDrag resets the shared
 * drag state. OnApplyTemplate must run before the item methods do anything, because it sets
 * ItemsSource and subscribes the handlers, and Dispose unsubscribes them and disposes the items
 * and sections.
 */
using Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;
using Hsl.Controls.Util;
using Lannelia.Controls.ViewModel;
using Talretec.Controls.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using InputManager = System.Windows.Input.InputManager;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The template is expected to supply a PART_ScrollViewer of this scroll viewer type; when it
    /// is missing, _scrollViewer stays null and RegisterEvent skips the scroll viewer
    /// subscriptions.
    /// </summary>
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(LanneliaAnimationScrollViewer))]
    public class LanneliaThumbnailViewCtrl : ListBox, IDisposable, IHslThumbnailEventHandler
    {
        #region 멤버 변수 선언

        /// <summary>
        /// Every hit test here works in this scroll viewer's coordinate space: GetItemRect
        /// transforms an element into it and subtracts the root panel's left and top margin, and
        /// mouse points are converted the same way before comparison.
        /// </summary>
        private LanneliaAnimationScrollViewer _scrollViewer = null;

        /// <summary>삽입 표시선 그리기 어댑터 레이어</summary>
        AdornerLayer m_CaretAdornerLayer;
        /// <summary>삽입 표시선 그리기 어댑터</summary>
        LanneliaThumbnailCaretAdorner m_CaretAdorner;
        /// <summary>최상위 패널</summary>
        FrameworkElement m_RootPartPanel = null;
        /// <summary>패널</summary>
        IHslReorderPanel m_PartInnerWrapPanel = null;
        /// <summary>
        /// Holds the view width, height and scroll bar visibilities that the last zoom computation
        /// used, plus the number column width; UpdateZoom skips recomputing while IsSame reports
        /// these unchanged.
        /// </summary>
        LanneliaThumbnailItemMargin m_Margin;

        // 마우스 아이템 이동 관련
        MouseMoveStyle m_MouseMoveStyle;
        /// <summary>
        /// Set when a plain press lands on a page that is already part of a selection of two or
        /// more. The press keeps that selection so the group can be dragged, and a release on the
        /// same container without a drag then selects only that page.
        /// </summary>
        bool m_IsContainedSelectItems = false;

        /// <summary>
        /// True after a press on empty space placed the insert caret instead of selecting a page.
        /// GotoWorkPage reads it to treat the caret as the current position, then clears it.
        /// </summary>
        bool m_IsCursorSelectState = false;

        // 새로운 아이템정보
        LanneliaSectionItem newItemSection = null;
        /// <summary>
        /// Loaded lazily by ShowSmartTag and set back to null when hidden, so the next show loads a
        /// fresh popup.
        /// </summary>
        Talretec.Controls.Views.SmartTag smartTag = null;
        /// <summary>
        /// While true, LayoutUpdated and ScrollChanged call ShowSmartTag again with
        /// m_SmartTagPageIndex so the popup follows its thumbnail.
        /// </summary>
        bool m_IsSmartTagOpen = false;
        /// <summary>
        /// Last nonzero desired size the popup reported; used in its place while the popup measures
        /// as zero, for example before it has ever been shown.
        /// </summary>
        private double m_SmartTagDefaultWidth = 0;
        private double m_SmartTagDefaultHeight = 0;

        #region 마우스 아이템이동 관련 변수
        /// <summary>이동 메세지 표시 어댑터</summary>
        LanneliaThumbnailMoveAdorner m_MoveAdorner;
        /// <summary>아이템 마우스 왼쪽버튼 눌렸을때의 위치</summary>
        Point? m_LButtonDownStartPoint = null;
        /// <summary>아이템 마우스 왼쪽버튼 선택된 아이템</summary>
        HslThumbnailViewCtrlItem m_ButtonDownItem = null;

        // 드래그&드랍 관련
        /// <summary>슬라이드 이동  아이템</summary>
        List<KeyValuePair<int, HslThumbnailViewCtrlItem>> m_MoveItems;
        /// <summary>슬라이드 구역 이동 아이템</summary>
        LanneliaSectionItem m_MoveSectionItem;
        /// <summary>슬라이드 이동 단독 아이템</summary>
        int m_DragInsertIndex;
        /// <summary>슬라이드 이동 구역</summary>
        int m_DragInsertSectionIndex;
        /// <summary>구역 이동 시작 위치</summary>
        int m_DragSectionStartIndex;
        /// <summary>슬라이드 이동 아이템 시작 패널</summary>
        IHslReorderPanel m_DragOriginPartInnerWrapPanel;
        /// <summary>드래그 아이템 시작 번호 (Section Index별 계산)</summary>
        int m_DragStartIndex = -1;
        /// <summary>구역 이동여부</summary>
        bool m_IsSectionDrag = false;
        #endregion
        #region 자동 스크롤 관련 변수
        /// <summary>
        /// Height in pixels of the bands at the top and bottom of the control in which the auto
        /// scroll timer keeps scrolling during a drag.
        /// </summary>
        double m_DragScrollTolerance = 20; //자동으로 스크롤이 되는거리
        /// <summary>
        /// Pixels added to or taken from the vertical offset on each auto scroll tick and each
        /// wheel notch during a drag; with the mouse at Y = 5, below the tolerance of 20, each 10
        /// ms tick sets the target to the current offset minus 50.
        /// </summary>
        double m_DragScrollOffset = 50;
        /// <summary>
        /// Created on first use by AutoScrollWithDrag; it stops itself when the mouse leaves the
        /// edge bands and is also stopped by EndDrag and Dispose.
        /// </summary>
        private DispatcherTimer m_AutoScrollTimer;
        /// <summary>
        /// Mouse position relative to this control, updated by PreviewMouseMove during a drag and
        /// read by the timer tick.
        /// </summary>
        private Point m_MousePosition;
        #endregion
        #region 복사 이동용 변수
        /// <summary>
        /// True while Ctrl is held during a page drag; the original pages are then back in the list
        /// and the drop raises ExecuteCopyMoveItem instead of ExecuteMoveItem.
        /// </summary>
        bool m_DragCopyState; // 복사여부
        #endregion

        #region 선택 보류용 변수
        /// <summary>
        /// Section name and expanded state pairs recorded by SaveSectionCollapse when a section
        /// drag starts and applied again by RestoreSectionExpanded, which then sets this to null.
        /// </summary>
        private List<KeyValuePair<string, bool>> m_RestoreExpanded;
        #endregion
        /// <summary>
        /// The constructor replaces this with the skin value; UpdateZoom adopts the measured number
        /// pane width only when it is wider than this.
        /// </summary>
        private double ItemNumberMinWidth = 12;

        /**** 이하 내부 변수 모아놓기 ****/
        private bool m_CancelDrag = false;
        /// <summary>
        /// Drag source recorded at press time. Code here stores a ListBoxItem for a page press; a
        /// LanneliaSectionExpander can only get here through the MoveSelectItem setter. MouseMove
        /// picks a page drag or a section drag from its runtime type.
        /// </summary>
        private FrameworkElement m_MoveSelectItem = null;
        /// <summary>
        /// Placeholder that stands in the list for the dragged pages; it is the container the
        /// reorder panel moves around while the drag lasts.
        /// </summary>
        private HslThumbnailViewCtrlItem m_MoveDummyItem = null;
        /// <summary>
        /// Mirrors the panel's IsStopMeasureChild flag; see IsStopMeasureVirtualPanel.
        /// </summary>
        private bool m_IsStopMeasureVirtualPanel = false;

        /// <summary>
        /// Pending scroll target. LayoutUpdated retries ResetScrollPos on every layout pass until
        /// it reports completion; -1 means nothing is pending.
        /// </summary>
        private int m_ScrollPosIndex = -1;
        /// <summary>
        /// Set through SetSmartTagData; when it equals the paste image option, ShowSmartTag closes
        /// the popup instead of positioning it.
        /// </summary>
        private int m_PasteOption = (int)PasteOption.ClipboardDataPasteOptionCurrenTheme;
        /// <summary>
        /// Page whose thumbnail the smart tag is anchored to; repositioning on layout and scroll
        /// uses this value.
        /// </summary>
        private int m_SmartTagPageIndex = -1;

        /// <summary>
        /// Makes Dispose run its cleanup at most once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// These dependency properties are registered in the static constructor; their wrappers
        /// appear further down.
        /// </summary>
        public static readonly DependencyProperty CollectionViewProperty;
        public static readonly DependencyProperty SectionItemsProperty;
        public static readonly DependencyProperty ScrollToSelectedItemProperty;
        public static readonly DependencyProperty ThumbnailItemStyleProperty;
        public static readonly DependencyProperty IsSectionProperty;

        /// <summary>
        /// Created once on first access with the engine, an empty id and index -1, and flagged
        /// IsMove; Dispose releases it. The same instance is reused for each drag.
        /// </summary>
        public HslThumbnailViewCtrlItem MoveDummyItem
        {
            get
            {
                if (m_MoveDummyItem == null)
                {
                    m_MoveDummyItem = new HslThumbnailViewCtrlItem(LanneliaControlEngineSite.Instance.Engine, "", -1, false, false, HslThumbnailItemBase.ItemStyle.Default);
                    m_MoveDummyItem.IsMove = true;
                }
                return m_MoveDummyItem;
            }
        }

        /// <summary>
        /// Layer that holds m_MoveAdorner. Each drag start sets it to null so the adorner setup
        /// looks the layer up again, and EndDrag removes the adorner from it.
        /// </summary>
        private AdornerLayer MoveAdornerLayer { set; get; }

        #endregion

        #region Public 인터페이스 선언

        /// <summary>
        /// Backing list of the view. Indexes in this class are positions in this list, which
        /// includes the new page placeholder at the end while IsExistNewItem holds and
        /// MoveDummyItem while a drag lasts.
        /// </summary>
        public HslThumbnailViewCtrlItems ThumbnailItems { get; set; }

        /// <summary>
        /// Outside code can register a drag source through this setter; clearing it cancels a
        /// pending drag start in MouseMove.
        /// </summary>
        public FrameworkElement MoveSelectItem
        {
            get
            {
                return m_MoveSelectItem;
            }
            set
            {
                m_MoveSelectItem = value;
            }
        }

        /// <summary>
        /// While true, every On... raiser here returns without raising its event, the Loaded
        /// forwarding stops and SelectionChanged stops after removing the caret. Methods that set
        /// it set it back to false when they finish, even when the caller had it set already.
        /// </summary>
        public bool IsEventLock { get; set; }
        /// <summary>
        /// Host callbacks for tooltips, cursors, the working page and section, and layout and drag
        /// notifications; most callers check it for null first.
        /// </summary>
        public IHslThumbnailViewCtrlSite ViewSite { set; get; }

        /// <summary>
        /// Current insert caret: section index, thumbnail index and a valid flag.
        /// RemoveCaretAdorner(true) resets it to (-1, -1, false), and comparisons with Equals keep
        /// unchanged positions from raising the caret event again.
        /// </summary>
        public HslThumbnailInsertData InsertData { get; set; }
        /// <summary>
        /// BaseSize comes from SetBaseSize; Zoom is recomputed by UpdateZoom from the control
        /// width.
        /// </summary>
        public HslThumbnailViewZoomModel ZoomModel { private set; get; }
        /// <summary>
        /// Horizontal uses the hit tests that place the caret between rows; Vertical uses the ones
        /// that place it between items in a row and draws a vertical caret.
        /// </summary>
        public InsertBarStyle InsertBarType { get; set; }
        /// <summary>
        /// When false, MouseMove never starts a drag or a drag selection.
        /// </summary>
        public bool IsEnableDrag { get; set; }
        /// <summary>
        /// When true, a drag that starts with no recorded drag source switches to drag selection.
        /// </summary>
        public bool IsSupportSelection { get; set; }
        /// <summary>
        /// Set by the vertical hit tests when the caret belongs at the right end of the previous
        /// item instead of the left edge of the next; MouseDown clears it before each hit test and
        /// UpdateAdorner reads it.
        /// </summary>
        public bool IsEndInsertData { get; set; }

        /// <summary>
        /// Forwards the flag to the root panel; when it changes from true back to false, measure
        /// and arrange are invalidated so the panel picks up what happened while measuring was
        /// stopped.
        /// </summary>
        public bool IsStopMeasureVirtualPanel
        {
            get
            {
                return m_IsStopMeasureVirtualPanel;
            }
            set
            {
                bool reLayout = false;
                if (m_IsStopMeasureVirtualPanel != value)
                {
                    reLayout = true;
                }
                m_IsStopMeasureVirtualPanel = value;
                if (m_RootPartPanel != null)
                {
                    IHslThumbnailPanel virtualizingPanel = m_RootPartPanel as IHslThumbnailPanel;
                    if (virtualizingPanel != null)
                    {
                        virtualizingPanel.IsStopMeasureChild = value;
                    }

                    if (reLayout && !m_IsStopMeasureVirtualPanel)
                    {
                        m_RootPartPanel.InvalidateMeasure();
                        m_RootPartPanel.InvalidateArrange();
                    }
                }
            }
        }
        /// <summary>
        /// Copied onto the new page placeholder by AddNewItem.
        /// </summary>
        public int TotalPageNumber { get; set; }

        /// <summary>새로운 아이템</summary>
        HslThumbnailViewCtrlItem newItem = null;

        /// <summary>
        /// Creates the placeholder once with the engine, an empty id and index -1; AddNewItem
        /// appends it to the list. Clicks on items whose IsNew is set are handled as a request to
        /// insert at the end.
        /// </summary>
        public HslThumbnailViewCtrlItem NewItem
        {
            get { if (newItem == null) newItem = new HslThumbnailViewCtrlItem(LanneliaControlEngineSite.Instance.Engine, "", -1, false, true, HslThumbnailItemBase.ItemStyle.Default); return newItem; }
            private set { newItem = value; }
        }

        /// <summary>
        /// Tracks whether the placeholder is currently in ThumbnailItems; GetCount subtracts one
        /// for it and Clear resets it.
        /// </summary>
        bool isExistNewItem = false;
        /// <summary>슬라이드 아이템 생성 여부</summary>
        public bool IsExistNewItem
        {
            get { return isExistNewItem; }
            private set { isExistNewItem = value; }
        }

        /// <summary>
        /// The view wraps ThumbnailItems; its GroupDescriptions decide whether the list is grouped
        /// into sections.
        /// </summary>
        public ListCollectionView CollectionView
        {
            get { return (ListCollectionView)GetValue(CollectionViewProperty); }
            set { SetValue(CollectionViewProperty, value); }
        }

        /// <summary>
        /// Position in this collection is used as the section index. Code here treats it as the
        /// same index as the group in CollectionView.Groups and the GroupItem in the panel's
        /// children, because AddGroupDescription seeds the group names in this order.
        /// </summary>
        public ObservableCollection<LanneliaSectionItem> SectionItems
        {
            get { return (ObservableCollection<LanneliaSectionItem>)GetValue(SectionItemsProperty); }
            set { SetValue(SectionItemsProperty, value); }
        }

        /// <summary>
        /// When false, ResetScrollPos counts a scroll request as done without moving.
        /// </summary>
        public bool ScrollToSelectedItem
        {
            get { return (bool)GetValue(ScrollToSelectedItemProperty); }
            set { SetValue(ScrollToSelectedItemProperty, value); }
        }
        /// <summary>
        /// Picks the behaviour of containers, hit tests, key handling and zoom: Default list, Wrap
        /// grid, Presenter horizontal strip, and ShowPreview.
        /// </summary>
        public ItemStyle ThumbnailItemStyle
        {
            get { return (ItemStyle)GetValue(ThumbnailItemStyleProperty); }
            set { SetValue(ThumbnailItemStyleProperty, value); }
        }
        /// <summary>
        /// Set by AddGroupDescription and RemoveGroupDescription to reflect whether grouping is on.
        /// </summary>
        public bool IsSection
        {
            get { return (bool)GetValue(IsSectionProperty); }
            set { SetValue(IsSectionProperty, value); }
        }

        #region Event Handler

        public event RoutedEventHandler ViewLoadedEvent;
        /// <summary>
        /// Page selection from clicks, drag selection and arrow keys is requested through this
        /// event; the handlers here do not select pages themselves.
        /// </summary>
        public event LanneliaThumbnailViewCtrlEvent.AddSelectPageHandler ExecuteAddSelectPage;
        public event KeyEventHandler ExecuteKeyEvent;
        public event KeyEventHandler ExecuteKeyUpEvent;
        public event RoutedEventHandler SetFocusEvent;
        /// <summary>
        /// Raised with -1 when a plain press on a page should clear section selection, and with a
        /// section index when a section header should become selected.
        /// </summary>
        public event LanneliaThumbnailViewCtrlEvent.SelectSlideSectionHandler ExecuteSelectSlideSection;
        public event LanneliaThumbnailViewCtrlEvent.ContextMenuHandler ExecuteContextMenu;
        public event LanneliaThumbnailViewCtrlEvent.SectionExpandedHandler ExecuteSectionExpandedEvent;
        /// <summary>
        /// The handlers here do not assign InsertData from a hit test; they pass the result out
        /// through this event.
        /// </summary>
        public event LanneliaThumbnailViewCtrlEvent.InsertCursorHandler ExecuteInsertCursor;
        public event LanneliaThumbnailViewCtrlEvent.MoveItemHandler ExecuteMoveItem;
        public event LanneliaThumbnailViewCtrlEvent.MoveItemHandler ExecuteCopyMoveItem;
        /// <summary>
        /// Carries the moved section's current index in SectionIndex and the drop index in
        /// MoveIndex.
        /// </summary>
        public event LanneliaThumbnailViewCtrlEvent.MoveSectionItemHandler ExecuteMoveSectionItem;
        /// <summary>
        /// Carries command strings such as "InsertSlide", "ZoomInc" and "ZoomDec".
        /// </summary>
        public event LanneliaThumbnailViewCtrlEvent.ActionHandler ExecuteAction;
        public event LanneliaThumbnailViewCtrlEvent.PreviewAnimationHandler ExecutePreviewAnimation;
        public event RoutedEventHandler ExecuteMouseDblClick;
        #endregion

        #endregion

        #region 생성자
        /// <summary>
        /// ItemsSource is not set here but in OnApplyTemplate, so AddItem, InsertItem and the other
        /// list methods do nothing until the template has been applied. CollectionView is created
        /// after ThumbnailItems because it wraps that list.
        /// </summary>
        public LanneliaThumbnailViewCtrl()
        {
            ThumbnailItemStyle = ItemStyle.Default;
            IsSection = false;
            ViewSite = null;
            SectionItems = new ObservableCollection<LanneliaSectionItem>();
            ThumbnailItems = new HslThumbnailViewCtrlItems();

            CollectionView = new ListCollectionView(ThumbnailItems);
            IsEventLock = false;
            ZoomModel = new HslThumbnailViewZoomModel();
            this.m_Margin = new LanneliaThumbnailItemMargin();
            InsertBarType = InsertBarStyle.Horizontal;
            IsEnableDrag = true;
            IsSupportSelection = false;
            IsEndInsertData = false;
            // Reads the minimum number column width from the skin dictionary; the cast fails when
            // the key holds no double.
            ItemNumberMinWidth = (double)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.NumberMinSize"];
        }

        /// <summary>
        /// Registers the dependency properties with their defaults and points the default style key
        /// at this type, so the theme style for this type supplies the template with its named
        /// parts.
        /// </summary>
        static LanneliaThumbnailViewCtrl()
        {
            CollectionViewProperty = DependencyProperty.Register("CollectionView", typeof(ListCollectionView), typeof(LanneliaThumbnailViewCtrl),
                new PropertyMetadata(null));
            SectionItemsProperty = DependencyProperty.Register("SectionItems", typeof(ObservableCollection<LanneliaSectionItem>), typeof(LanneliaThumbnailViewCtrl),
                new PropertyMetadata(null));
            ScrollToSelectedItemProperty = DependencyProperty.Register("ScrollToSelectedItem", typeof(bool), typeof(LanneliaThumbnailViewCtrl),
                new PropertyMetadata(false));
            ThumbnailItemStyleProperty = DependencyProperty.Register("ThumbnailItemStyle", typeof(ItemStyle), typeof(LanneliaThumbnailViewCtrl),
                new PropertyMetadata(ItemStyle.Default));
            IsSectionProperty = DependencyProperty.Register("IsSection", typeof(bool), typeof(LanneliaThumbnailViewCtrl),
                new PropertyMetadata(false));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaThumbnailViewCtrl), new FrameworkPropertyMetadata(typeof(LanneliaThumbnailViewCtrl)));
        }
        #endregion 생성자

        #region Override
        /// <summary>
        /// The items source, group style and scroll owner are wired up here rather than in the
        /// constructor because they need the applied template. The panel reached through an
        /// ItemsPresenter is replaced by the inner LanneliaThumbnailViewCtrlPanel so later lookups
        /// and scrolling go to the real panel.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ItemsSource = CollectionView;

            // When the template has no resource under this key, groups render without this group
            // style.
            GroupStyle groupStyle = this.Template.Resources["LanneliaThumbnailGroupStyle"] as GroupStyle;
            if (groupStyle != null)
            {
                this.GroupStyle.Add(groupStyle);
            }

            LanneliaAnimationScrollViewer scrollViewer = GetTemplateChild("PART_ScrollViewer") as LanneliaAnimationScrollViewer;
            if (scrollViewer != null)
            {
                _scrollViewer = scrollViewer;
            }

            m_RootPartPanel = GetTemplateChild("PART_RootPanel") as FrameworkElement;
            if (m_RootPartPanel != null)
            {
                // The type is compared by name; in the ItemsPresenter case the real panel is a
                // descendant found by type.
                if (m_RootPartPanel.GetType().Name == "ItemsPresenter")
                {
                    LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(m_RootPartPanel, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                    if (panel != null)
                    {
                        panel.ScrollOwner = _scrollViewer;
                        m_RootPartPanel = panel;
                    }
                }

                // Presenter style lays the thumbnails out horizontally.
                if (this.ThumbnailItemStyle == ItemStyle.Presenter)
                {
                    IHslThumbnailPanel virtualizingPanel = m_RootPartPanel as IHslThumbnailPanel;
                    if (virtualizingPanel != null)
                    {
                        virtualizingPanel.Orientation = Orientation.Horizontal;
                    }
                }

                // Only a panel that implements IScrollInfo gets the scroll owner.
                IScrollInfo scrollInfo = m_RootPartPanel as IScrollInfo;
                if (scrollInfo != null)
                {
                    scrollInfo.ScrollOwner = _scrollViewer;
                }
            }

            // Subscribing here, after the template parts are known, lets RegisterEvent hook the
            // scroll viewer events as well.
            RegisterEvent();
        }
        #endregion Override

        /// <summary>
        /// ShowPreview containers are created without image caching; all other styles cache images.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            bool isCachingImage = true;
            if (ThumbnailItemStyle == ItemStyle.ShowPreview)
            {
                isCachingImage = false;
            }

            return new LanneliaThumbnailListBoxItem(isCachingImage);
        }
        /// <summary>
        /// This empty override replaces the base handling, so the ListBox's own reaction to mouse
        /// capture changes does not run when BeginDrag captures the mouse and EndDrag releases it.
        /// </summary>
        protected override void OnIsMouseCapturedChanged(DependencyPropertyChangedEventArgs e)
        {

        }

        #region IDisposable
        /// <summary>
        /// Public entry point; cleanup runs once, guarded by the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Handlers are removed first so that clearing the collections below does not run them.
        /// Items and sections are disposed one by one before their collections are cleared, and
        /// ItemsSource is reset last, after which the list methods return early.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();
                m_ButtonDownItem = null;

                if (newItem != null)
                {
                    newItem.Dispose();
                    newItem = null;
                }
                if (newItemSection != null)
                {
                    newItemSection.Dispose();
                    newItemSection = null;
                }

                RemoveCaretAdorner(true);

                if (m_AutoScrollTimer != null)
                {
                    m_AutoScrollTimer.Stop();
                    m_AutoScrollTimer = null;
                }

                ZoomModel = null;
                ViewSite = null;
                CollectionView = null;

                if (SectionItems != null)
                {
                    foreach (LanneliaSectionItem section in SectionItems)
                    {
                        section.Dispose();
                    }
                    SectionItems.Clear();
                    SectionItems = null;
                }

                if (ThumbnailItems != null)
                {
                    foreach (HslThumbnailViewCtrlItem item in ThumbnailItems)
                    {
                        item.Dispose();
                    }
                    ThumbnailItems.Clear();
                    ThumbnailItems = null;
                }

                if (m_MoveDummyItem != null)
                {
                    m_MoveDummyItem.Dispose();
                    m_MoveDummyItem = null;
                }
                m_MoveSelectItem = null;

                if (m_RestoreExpanded != null)
                {
                    m_RestoreExpanded.Clear();
                    m_RestoreExpanded = null;
                }
                if (m_MoveSectionItem != null)
                {
                    m_MoveSectionItem.Dispose();
                    m_MoveSectionItem = null;
                }
                if (m_MoveItems != null)
                {
                    m_MoveItems.Clear();
                    m_MoveItems = null;
                }

                m_MoveAdorner = null;
                MoveAdornerLayer = null;
                m_Margin = null;
                m_PartInnerWrapPanel = null;
                m_RootPartPanel = null;
                m_CaretAdorner = null;
                m_CaretAdornerLayer = null;
                _scrollViewer = null;
                this.ItemsSource = null;
            }

            disposed = true;
        }
        #endregion IDisposable

        #region MOVE

        #region 마우스 아이템이동
        /// <summary>
        /// 아이템 마우스 다운 핸들러 - 아이템 선택, 선택상태 변경, 선택상태 없음 변경
        /// </summary>
        /// <param name="item">마우스 오버 아이템</param>
        /// <param name="e">마우스 이벤트 인자</param>
        public bool OnMouseButtonDown(HslThumbnailItemBase item, MouseButtonEventArgs e)
        {
            // 마우스 다운 이벤트 방어코드
            if (item == null) return false;

            // Clicks on the new page placeholder: a right press is left unhandled, a left press is
            // handled and the insert happens on release in OnMouseLeftLButtonUp.
            if (item.IsNew)
            {
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // True only for a press without Shift or Ctrl; only such a press can start a drag.
                bool clickItemProces = false;

                // 키 입력 처리
                AddSelectType addSelect = AddSelectType.None;
                // 추가 선택 모드
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    addSelect = AddSelectType.Shift;
                // 선택 모드
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    addSelect = AddSelectType.Ctrl;
                // 선택 해제 모드
                else
                {
                    // A plain press on a page that is already selected keeps the selection (type
                    // None) so a group can be dragged; with two or more selected, the release
                    // decides whether to narrow the selection to this page.
                    if (SelectedItems.Contains(item))
                    {
                        addSelect = AddSelectType.None;
                        if (SelectedItems.Count > 1)
                        {
                            m_IsContainedSelectItems = true;
                        }
                    }
                    else
                    {
                        addSelect = AddSelectType.Default;
                    }
                    clickItemProces = true;
                }

                // The request is raised for every press on a real page, including Shift and Ctrl
                // presses.
                OnExecuteAddSelectPage(addSelect, item.PageGUID);
                // A plain single press clears section selection and records this page's container
                // as the drag source for MouseMove.
                if (clickItemProces && e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
                {
                    OnSelectSlideSectionIndex(-1);
                    ListBoxItem listItem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                    m_MoveSelectItem = listItem;
                }
                else if (e.ClickCount == 2)
                {
                    OnExecuteMouseDblClick();
                }
                return true;
            }
        }
        /// <summary>
        /// 아이템 마우스 이벤트 핸들러 - 선택상태 없음 변경 처리
        /// </summary>
        /// <param name="item">마우스 오버 아이템</param>
        public bool OnMouseLeftLButtonUp(HslThumbnailItemBase item)
        {
            if (item == null)
            {
                return false;
            }

            if (m_MouseMoveStyle == MouseMoveStyle.Default && !Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift)
                && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // Release on the placeholder puts the caret after the last page and then asks the
                // host to insert there.
                if (item.IsNew)
                {
                    HslThumbnailInsertData insertData = new HslThumbnailInsertData();
                    insertData.IsValid = true;
                    if (IsGrouping)
                    {
                        // The placeholder's own section is the last entry in SectionItems when
                        // AddGroupDescription added it, so the last real section is Count - 2:
                        // three real sections plus the placeholder section give Count 4 and index
                        // 2. Fewer than two sections makes the caret invalid.
                        insertData.SectionIndex = this.SectionItems.Count - 2;
                        if (insertData.SectionIndex < 0)
                            insertData.IsValid = false;
                        else
                        {
                            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                            if (panel != null && panel.Children.Count > 0)
                            {
                                GroupItem groupItem = panel.Children[insertData.SectionIndex] as GroupItem;
                                if (groupItem != null)
                                {
                                    LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                                    if (expander != null)
                                    {
                                        CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                                        if (collectionViewGroup != null)
                                        {
                                            // The caret goes after the section's last page: a
                                            // section of 4 pages gives thumbnail index 4.
                                            insertData.ThumbnailIndex = collectionViewGroup.ItemCount;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        insertData.SectionIndex = -1;
                        // Without grouping, Count - 1 is the placeholder's own position, which is
                        // just after the last page: 5 pages plus the placeholder give index 5.
                        insertData.ThumbnailIndex = this.ThumbnailItems.Count - 1;
                    }

                    // The caret event is raised before the InsertSlide action so the host already
                    // knows the insert position when it handles the action.
                    if (!insertData.Equals(InsertData))
                    {
                        RemoveCaretAdorner(true);
                        OnExecuteInsertCursor(insertData.SectionIndex, insertData.ThumbnailIndex, insertData.IsValid);
                        m_IsCursorSelectState = true;
                    }
                    m_MoveSelectItem = null;
                    OnExecuteAction("InsertSlide");
                    item.IsMouseHover = false;
                    return true;
                }

                // Completes the deferred narrowing from OnMouseButtonDown: the press and release
                // hit the same container without a drag, so only this page gets selected.
                ListBoxItem lbitem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                if (m_IsContainedSelectItems && m_MoveSelectItem == lbitem)
                {
                    OnExecuteAddSelectPage(AddSelectType.Default, item.PageGUID);
                    m_IsContainedSelectItems = false;
                    return true;
                }
            }

            m_IsContainedSelectItems = false;
            return false;
        }

        /// <summary>
        /// 이미지에 마우스 엔터 이벤트 처리
        /// </summary>
        /// <param name="item">마우스 오버 아이템</param>
        /// <returns>true : 핸들링 됨 / false : 핸들링 안됨</returns>
        public bool OnMouseEnterImage(HslThumbnailItemBase item)
        {
            // 마우스 오버 이벤트 방어코드
            if (item == null)
                return false;

            switch (m_MouseMoveStyle)
            {
                // 마우스우버 시
                case MouseMoveStyle.Default:
                    item.IsMouseHover = true;
                    break;

                // 드래그 선택
                case MouseMoveStyle.Selection:
                    // With a valid caret, the caret's overall index is the anchor. Entering a page
                    // at or after it first selects the page at the caret alone, then extends with
                    // Shift: caret at 3 and mouse over page 6 selects 3 to 6. Entering a page
                    // before the caret only extends with Shift from the current anchor.
                    if (this.InsertData.IsValid)
                    {
                        HslThumbnailViewCtrlItem myItem = item as HslThumbnailViewCtrlItem;
                        if (myItem == null)
                        {
                            return false;
                        }

                        int nowIndex = IndexOf(myItem);
                        int insertCorsorIndex = GetInsertCursorIndex(InsertData);
                        AddSelectType type = AddSelectType.Shift; // 추가 선택 모드
                        if (nowIndex >= insertCorsorIndex) // 추가
                        {
                            HslThumbnailViewCtrlItem insert = GetItemAt(insertCorsorIndex);
                            if (insert != null)
                            {
                                OnExecuteAddSelectPage(AddSelectType.Default, insert.PageGUID);
                            }
                        }

                        OnExecuteAddSelectPage(type, item.PageGUID);
                    }
                    else
                    {
                        OnExecuteAddSelectPage(AddSelectType.Shift, item.PageGUID);
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// 이미지에 마우스 이탈 이벤트 처리
        /// </summary>
        /// <param name="item">마우스 오버 아이템</param>
        /// <returns>true : 핸들링 됨 / false : 핸들링 안됨</returns>
        public bool OnMouseLeaveImage(HslThumbnailItemBase item)
        {
            // 마우스 오버 이벤트 방어코드
            if (item == null)
                return false;

            switch (m_MouseMoveStyle)
            {
                // 마우스우버 시
                case MouseMoveStyle.Default:
                    item.IsMouseHover = false;
                    break;

                // 드래그 선택
                case MouseMoveStyle.Selection:
                    break;
            }

            return true;
        }
        #endregion 마우스 아이템이동

        #endregion MOVE

        #region 핸들러
        /// <summary>
        /// Returns null when no host is attached.
        /// </summary>
        public string GetThumbnailTooltip(string pageGUID)
        {
            if (this.ViewSite != null)
            {
                return this.ViewSite.GetTooltip(pageGUID);
            }

            return null;
        }

        /// <summary>
        /// 애니메이션 아이콘 클릭
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool OnClickAnimationIcon(HslThumbnailItemBase item)
        {
            // 마우스 오버 이벤트 방어코드
            HslThumbnailViewCtrlItem _item = item as HslThumbnailViewCtrlItem;
            if (_item == null)
                return false;

            if (ExecutePreviewAnimation == null)
            {
                return false;
            }

            LanneliaPreviewAnimationEventArgs e = new LanneliaPreviewAnimationEventArgs();
            e.PageIndex = IndexOf(_item);
            this.ExecutePreviewAnimation(this, e);
            return true;
        }
        #endregion 핸들러

        #region 이벤트 핸들링
        #region Control Event
        /// <summary>
        /// Forwards Loaded unless events are locked.
        /// </summary>
        void LanneliaThumbnailViewCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsEventLock && ViewLoadedEvent != null)
            {
                ViewLoadedEvent(this, e);
            }
        }

        void LanneliaThumbnailViewCtrl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OnSetFocusEvent(e);
        }

        /// <summary>
        /// Runs after every layout pass. It recomputes the zoom, which returns early when nothing
        /// changed, retries a pending scroll request until it succeeds, and repositions an open
        /// smart tag.
        /// </summary>
        void LanneliaThumbnailViewCtrl_LayoutUpdated(object sender, EventArgs e)
        {
            UpdateZoom();

            if (m_ScrollPosIndex != -1)
            {
                if (ResetScrollPos(true))
                {
                    m_ScrollPosIndex = -1;
                }
            }

            if (m_IsSmartTagOpen)
            {
                ShowSmartTag(m_SmartTagPageIndex);
            }
        }

        /// <summary>
        /// The caret is removed and InsertData cleared before the lock check, so programmatic
        /// selection changes clear the caret too. With grouping on, page selection unchecks every
        /// section header.
        /// </summary>
        void LanneliaThumbnailViewCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RemoveCaretAdorner(true);
            if (IsEventLock) return;

            if (IsGrouping)
            {
                LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    foreach (GroupItem groupItem in panel.Children)
                    {
                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (expander != null)
                        {
                            expander.IsChecked = false;
                        }
                    }
                }

                // 그룹별 펼침 상테일때는 쉬프트로 선택하면 선택 아이템 색상이 출력 안됨
                e.Handled = true;
            }
        }

        /// <summary>
        /// A left press during a drag cancels it: the dragged pages go back to their recorded
        /// places and the drag state is reset. m_CancelDrag is set and the event handled, so
        /// MouseDown does not run for this press.
        /// </summary>
        void LanneliaThumbnailViewCtrl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                CancelMoveItem();
                EndDrag();

                m_CancelDrag = true;
                e.Handled = true;
                return;
            }

            // In Default style the press counts as a press on a page only inside its rectangle
            // shrunk by 7 px at the top and bottom, the same distance the horizontal insert hit
            // tests use around each page's top edge.
            if (ThumbnailItemStyle == ItemStyle.Default)
            {
                var listBoxItem = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (listBoxItem != null)
                {
                    var rect = GetItemRect(listBoxItem);
                    rect.Inflate(0, -7);

                    // The mouse point is made relative to the scroll viewer and shifted by the
                    // root panel margin so it matches GetItemRect's coordinates.
                    Point pt = e.GetPosition(_scrollViewer);
                    pt.X -= m_RootPartPanel.Margin.Left;
                    pt.Y -= m_RootPartPanel.Margin.Top;

                    if (rect.Contains(pt))
                    {
                        m_ButtonDownItem = listBoxItem.Content as HslThumbnailViewCtrlItem;
                    }
                }
            }

            // Start point for the drag distance threshold in MouseMove and for the move adorner's
            // offset during a drag.
            m_LButtonDownStartPoint = e.GetPosition(this);
            this.OnSetFocusEvent(e);
            this.Focus();
        }

        /// <summary>
        /// The start point is cleared before the release is handled, so MouseMove cannot start a
        /// drag after release.
        /// </summary>
        void LanneliaThumbnailViewCtrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_LButtonDownStartPoint = null;

            if (ThumbnailItemStyle == ItemStyle.Default)
            {
                var listBoxItem = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (listBoxItem != null)
                {
                    var rect = GetItemRect(listBoxItem);
                    rect.Inflate(0, -7);

                    Point pt = e.GetPosition(_scrollViewer);
                    pt.X -= m_RootPartPanel.Margin.Left;
                    pt.Y -= m_RootPartPanel.Margin.Top;

                    if (rect.Contains(pt))
                    {
                        var item = listBoxItem.Content as HslThumbnailViewCtrlItem;
                        // The release counts as a click only when it lands on the same page that
                        // the press recorded in m_ButtonDownItem.
                        if (item != null && m_ButtonDownItem == item)
                        {
                            if (OnMouseLeftLButtonUp(item)) e.Handled = true;
                        }
                    }
                }

                m_MoveSelectItem = null;
            }
            m_ButtonDownItem = null;
        }

        /// <summary>
        /// A right press during a drag cancels it; m_CancelDrag makes the following right release
        /// skip the context menu.
        /// </summary>
        void LanneliaThumbnailViewCtrl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                CancelMoveItem();
                EndDrag();

                m_CancelDrag = true;
                e.Handled = true;
                return;
            }

            OnSetFocusEvent(e);
            this.Focus();
        }

        /// <summary>
        /// Clears the per-press flags, then hit tests the press. Default and ShowPreview styles
        /// count a press on a page only within the image pane's vertical extent across the item's
        /// width; Presenter style uses the item rectangle shrunk 7 px on the left and right.
        /// </summary>
        void LanneliaThumbnailViewCtrl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_IsContainedSelectItems = false;
            m_IsCursorSelectState = false;
            m_CancelDrag = false;
            if (ThumbnailItemStyle == ItemStyle.Default || ThumbnailItemStyle == ItemStyle.ShowPreview)
            {
                var listBoxItem = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (listBoxItem != null)
                {
                    var itemRect = GetItemRect(listBoxItem);
                    var thumbnail = Hsl.Controls.Util.HslSearchControl.GetDescendantByName(listBoxItem, "ImagePane") as Visual;
                    if (thumbnail != null)
                    {
                        var rect = GetItemRect(thumbnail as UIElement);
                        itemRect.Y = rect.Y;
                        itemRect.Height = rect.Height;

                        Point pt = e.GetPosition(_scrollViewer);
                        pt.X -= m_RootPartPanel.Margin.Left;
                        pt.Y -= m_RootPartPanel.Margin.Top;

                        if (itemRect.Contains(pt))
                        {
                            var item = listBoxItem.Content as HslThumbnailViewCtrlItem;
                            if (item != null)
                            {
                                if (OnMouseButtonDown(item, e)) e.Handled = true;
                            }
                        }
                    }
                }
            }
            else if (ThumbnailItemStyle == ItemStyle.Presenter)
            {
                var listBoxItem = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (listBoxItem != null)
                {
                    var rect = GetItemRect(listBoxItem);
                    rect.Inflate(-7, 0);

                    Point pt = e.GetPosition(_scrollViewer);
                    pt.X -= m_RootPartPanel.Margin.Left;
                    pt.Y -= m_RootPartPanel.Margin.Top;

                    if (rect.Contains(pt))
                    {
                        var item = listBoxItem.Content as HslThumbnailViewCtrlItem;
                        if (item != null)
                        {
                            if (OnMouseButtonDown(item, e)) e.Handled = true;
                        }
                    }
                }
            }

            // A press that no page handled, such as one on a gap, a margin or the number column,
            // becomes an insert caret request at the nearest insert position.
            if (!e.Handled)
            {
                bool insertDataValid = false;
                // Cleared before the hit test because the vertical hit tests may set it.
                IsEndInsertData = false;

                Point pt = e.GetPosition(_scrollViewer);
                pt.X -= m_RootPartPanel.Margin.Left;
                pt.Y -= m_RootPartPanel.Margin.Top;

                HslThumbnailInsertData insertData = GetInsertIndex(pt);
                if (!insertData.Equals(InsertData))
                {
                    RemoveCaretAdorner(true);
                    insertDataValid = true;
                }

                if (insertDataValid)
                {
                    OnExecuteInsertCursor(insertData.SectionIndex, insertData.ThumbnailIndex, insertData.IsValid);
                    m_IsCursorSelectState = true;
                }
                m_MoveSelectItem = null;
            }
        }

        /// <summary>
        /// Drop handling. Releasing outside the scroll viewer, or with no insert index, cancels and
        /// restores the pages; otherwise a section move or a page move or copy is raised. EndDrag
        /// runs on every drag path.
        /// </summary>
        void LanneliaThumbnailViewCtrl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                Point position = e.GetPosition(this as UIElement);
                Rect rect = new Rect(new Point(0, 0), this._scrollViewer.RenderSize);
                if (!rect.Contains(position))
                {
                    CancelMoveItem();
                }
                else
                {
                    if (m_DragInsertIndex == -1)
                    {
                        CancelMoveItem();
                        EndDrag();
                        return;
                    }

                    if (m_IsSectionDrag)
                    {
                        // The panel's index is clamped to the section count before use.
                        if (m_DragInsertIndex > this.SectionItems.Count)
                        {
                            m_DragInsertIndex = this.SectionItems.Count;
                        }
                        if (m_PartInnerWrapPanel != null)
                        {
                            m_PartInnerWrapPanel.StopReordering();
                        }
                        if (m_DragInsertIndex == -1)
                        {
                            CancelMoveItem();
                            EndDrag();
                            return;
                        }

                        // Finds the dragged section's current position by walking the group
                        // containers and matching their section item.
                        int moveSectionIndex = -1;
                        LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                        if (panel != null && panel.Children.Count > 0)
                        {
                            foreach (GroupItem groupItem in panel.Children)
                            {
                                moveSectionIndex++;
                                LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                                CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                                if (collectionViewGroup != null)
                                {
                                    LanneliaSectionItem sectionItem = GetSectionItem(collectionViewGroup.Name.ToString());
                                    if (m_MoveSectionItem == sectionItem)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // A downward move is passed as one past the panel index: section 1 dropped
                        // at index 3 raises (1, 4). Dropping a section on its own position raises
                        // nothing.
                        if (moveSectionIndex > -1 && moveSectionIndex != m_DragInsertIndex)
                        {
                            if (moveSectionIndex < m_DragInsertIndex)
                            {
                                m_DragInsertIndex++;
                            }
                            OnExecuteMoveSectionItem(moveSectionIndex, m_DragInsertIndex);
                        }
                    }
                    else
                    {
                        // The dummy is taken out first so the clamp below uses the page count
                        // without it.
                        RemoveItem(MoveDummyItem);
                        if (m_DragInsertIndex > this.ThumbnailItems.Count)
                        {
                            m_DragInsertIndex = this.ThumbnailItems.Count;
                        }
                        if (m_MoveItems != null)
                        {
                            foreach (var pair in m_MoveItems)
                            {
                                pair.Value.IsMouseHover = false;
                            }
                            // The dragged pages are not put back here; until the host handles the
                            // move event, the list holds neither them nor the dummy, except in
                            // copy mode, where the originals were reinserted.
                            m_MoveItems.Clear();
                        }
                        if (m_PartInnerWrapPanel != null)
                        {
                            m_PartInnerWrapPanel.StopReordering();
                        }
                        if (m_DragInsertIndex == -1)
                        {
                            CancelMoveItem();
                            EndDrag();
                            return;
                        }

                        if (m_DragCopyState)
                        {
                            OnExecuteCopyMoveItem(m_DragInsertIndex, m_DragInsertSectionIndex);
                        }
                        else
                        {
                            OnExecuteMoveItem(m_DragInsertIndex, m_DragInsertSectionIndex);
                        }
                    }
                }
                EndDrag();
                e.Handled = true;
            }
            else if (m_MouseMoveStyle == MouseMoveStyle.Selection)
            {
                EndSelection();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the page context menu in Default style when something is selected, otherwise the
        /// generic one; a right release that follows a cancelled drag only clears the flag.
        /// </summary>
        void LanneliaThumbnailViewCtrl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_CancelDrag)
            {
                m_CancelDrag = false;
                e.Handled = true;
                return;
            }

            if (ThumbnailItemStyle == ItemStyle.Default)
            {
                if (this.SelectedItems.Count > 0 || this.SelectedIndex > -1)
                {
                    OnExecuteContextMenu(SelectItemType.SlideThumbnail);
                    e.Handled = true;
                    return;
                }
            }

            OnExecuteContextMenu(SelectItemType.None);
            e.Handled = true;
        }

        /// <summary>
        /// Tracks an active drag. It sets the cursor kind (1 while Ctrl is held, 2 otherwise, 3
        /// outside the viewport; the values are passed to ViewSite.GetCursor), moves the adorner by
        /// the distance from the press point and asks the reorder panel for the current insert
        /// index.
        /// </summary>
        void LanneliaThumbnailViewCtrl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag && m_MoveAdorner != null && m_LButtonDownStartPoint != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    SetCursor(1);
                }
                else
                {
                    SetCursor(2);
                }

                Point position = e.GetPosition(this as UIElement);
                Rect rect = new Rect(new Point(0, 0), this._scrollViewer.RenderSize);
                // Outside the scroll viewer the dummy is put back where the drag started, so a
                // drop there changes nothing.
                if (!rect.Contains(position))
                {
                    SetCursor(3);
                    RestoreOriginalPosition(position);
                }
                else
                {
                    m_MoveAdorner.OffsetLeft = position.X - m_LButtonDownStartPoint.Value.X;
                    m_MoveAdorner.OffsetTop = position.Y - m_LButtonDownStartPoint.Value.Y;

                    if (m_IsSectionDrag)
                    {
                        if (m_PartInnerWrapPanel != null)
                        {
                            m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering(m_MoveAdorner.CurrentPoint, e.GetPosition(this), ThumbnailItemStyle == ItemStyle.Default, e);
                        }
                    }
                    else
                    {
                        Point movePos = m_MoveAdorner.CurrentPoint;
                        // With grouping on, the section under the adorner decides which section's
                        // panel hosts the dummy.
                        if (this.IsGrouping)
                        {
                            //오버된 곳을 찾는다.
                            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                            if (panel != null && panel.Children.Count > 0)
                            {
                                int moveSectionIndex = 0;
                                foreach (GroupItem groupItem in panel.Children)
                                {
                                    if (GetItemRect(groupItem).Contains(movePos))
                                    {
                                        // The placeholder's own section is skipped as a drop
                                        // target.
                                        if (this.SectionItems[moveSectionIndex] == newItemSection)
                                        {
                                            continue;
                                        }
                                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;

                                        // 섹션 윗부분 끝부분 확인
                                        Rect sectionExpanderHeaderRect = GetItemRect(expander.PartHeaderContent);
                                        // The point is moved up by half the header height, so
                                        // being past the middle of a header counts as entering
                                        // that section, while being above it counts as the end of
                                        // the previous section.
                                        movePos.Y -= (sectionExpanderHeaderRect.Height * 0.5);

                                        bool isFirst = false;
                                        if (sectionExpanderHeaderRect.Y < movePos.Y)
                                        {
                                            isFirst = true;
                                        }

                                        if (isFirst)
                                        {
                                            // ChangeMoveGroupData returns false when the dummy is
                                            // already in that section's panel, so the section
                                            // index stays as it is.
                                            bool result = ChangeMoveGroupData(groupItem, moveSectionIndex, movePos, isFirst);
                                            if (result == false)
                                            {
                                                break;
                                            }
                                            m_DragInsertSectionIndex = moveSectionIndex;
                                            m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);
                                            break;
                                        }
                                        else
                                        {
                                            if (moveSectionIndex > 0)
                                            {
                                                bool result = ChangeMoveGroupData(panel.Children[moveSectionIndex - 1] as GroupItem, moveSectionIndex - 1, movePos, isFirst);
                                                if (result == false)
                                                {
                                                    break;
                                                }
                                                movePos.Y -= (sectionExpanderHeaderRect.Height * 0.5);

                                                m_DragInsertSectionIndex = moveSectionIndex - 1;
                                                m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);
                                                break;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    moveSectionIndex++;
                                }
                            }
                        }
                        else
                        {
                            // Without grouping, the point is shifted up by twice the root panel's
                            // top margin before reordering.
                            movePos.Y -= (m_RootPartPanel.Margin.Top * 2);
                        }

                        if (m_PartInnerWrapPanel != null)
                        {
                            m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering(movePos, e.GetPosition(this), ThumbnailItemStyle == ItemStyle.Default, e);
                            // The panel reports an index inside its section; adding the section's
                            // first overall index gives the list index: start 5 plus panel index 2
                            // gives 7.
                            m_DragInsertIndex += m_DragSectionStartIndex;
                        }
                    }
                }

                if (_scrollViewer != null && sender == this)
                {
                    m_MousePosition = e.GetPosition(this);
                    AutoScrollWithDrag();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Starts a page drag, a section drag or drag selection once the pointer has moved past the
        /// system drag distance with the left button held since a recorded press. Drags that start
        /// on a Thumb, such as a scroll bar thumb, are ignored.
        /// </summary>
        void LanneliaThumbnailViewCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Default && IsEnableDrag)
            {
                if (e.LeftButton == MouseButtonState.Pressed && m_LButtonDownStartPoint != null)
                {
                    Point position = e.GetPosition(this as UIElement);
                    if (Math.Abs(position.X - m_LButtonDownStartPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance
                        || Math.Abs(position.Y - m_LButtonDownStartPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        if (!(e.OriginalSource is Thumb))
                        {
                            if (m_MoveSelectItem != null)
                            {
                                if (m_MoveSelectItem is ListBoxItem)
                                {
                                    HslThumbnailViewCtrlItem item = m_MoveSelectItem.DataContext as HslThumbnailViewCtrlItem;
                                    if (item == null)
                                    {
                                        return;
                                    }

                                    LanneliaThumbnailImage image = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(m_MoveSelectItem, typeof(LanneliaThumbnailImage)) as LanneliaThumbnailImage;
                                    if (image == null)
                                    {
                                        return;
                                    }

                                    var rect = GetItemRect(image);
                                    // GetItemRect removed the root panel margin; adding it back
                                    // gives scroll viewer coordinates for the adorner's starting
                                    // rectangle.
                                    rect.X += m_RootPartPanel.Margin.Left;
                                    rect.Y += m_RootPartPanel.Margin.Top;
                                    BeginDrag(e, item.PageImageFront, rect);
                                }
                                else
                                {
                                    LanneliaSectionExpander expander = m_MoveSelectItem as LanneliaSectionExpander;
                                    if (expander != null)
                                    {
                                        m_IsSectionDrag = true;
                                        // All sections are collapsed before a section drag so only
                                        // headers take part in reordering; EndDrag restores their
                                        // states.
                                        SaveSectionCollapse();
                                        Rect rect = GetItemRect(expander.PartHeaderContent as UIElement);
                                        TextBlock text = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(expander.PartHeaderContent, typeof(TextBlock)) as TextBlock;
                                        BeginSectionDrag(e, rect, text.Text);
                                    }
                                }
                            }
                            else if (IsSupportSelection)
                            {
                                BeginSelection();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl with the wheel becomes a ZoomInc or ZoomDec action, and a zero delta is ignored;
        /// without Ctrl the wheel scrolls normally.
        /// </summary>
        void LanneliaThumbnailViewCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    string key = "";
                    if (e.Delta > 0)
                    {
                        key = "ZoomInc";
                    }
                    else if (e.Delta < 0)
                    {
                        key = "ZoomDec";
                    }
                    else
                    {
                        return;
                    }

                    OnSetFocusEvent(e);
                    this.Focus();
                    OnExecuteAction(key);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// While dragging with the mouse captured, each wheel notch moves the target offset by
        /// m_DragScrollOffset.
        /// </summary>
        void LanneliaThumbnailViewCtrl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (this._scrollViewer != null)
                {
                    if (e.Delta > 0)
                    {
                        this._scrollViewer.TargetVerticalOffset = this._scrollViewer.VerticalOffset - m_DragScrollOffset;
                    }
                    else if (e.Delta < 0)
                    {
                        this._scrollViewer.TargetVerticalOffset = this._scrollViewer.VerticalOffset + m_DragScrollOffset;
                    }
                }
            }
        }

        /// <summary>
        /// During a drag, Ctrl turns on copy mode once, guarded by m_DragCopyState so key repeat
        /// does not reinsert the pages, and Escape cancels. Outside a drag, Presenter and
        /// ShowPreview styles swallow every key.
        /// </summary>
        void LanneliaThumbnailViewCtrl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (e.IsDown)
                {
                    if ((e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl))
                    {
                        if (!m_DragCopyState)
                        {
                            InsertCopyOriginItems();
                            m_DragCopyState = true;
                            SetCursor(1);
                        }
                    }
                    else if (e.Key == Key.Escape)
                    {
                        CancelMoveItem();
                        EndDrag();
                    }
                }
            }
            else
            {
                if (ThumbnailItemStyle == ItemStyle.Presenter || ThumbnailItemStyle == ItemStyle.ShowPreview)
                {
                    e.Handled = true;
                }
                else
                {
                    // 방향키로 워킹 페이지 변경
                    if (e.Key == Key.Up || e.Key == Key.Down)
                    {
                        // Up and Down without Shift move the working page; the Ctrl and plain
                        // branches make the same call. Shift with Up or Down, like the other keys,
                        // goes to the host through ExecuteKeyEvent.
                        bool isUp = true;
                        if (e.Key == Key.Down)
                        {
                            isUp = false;
                        }

                        if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                        {
                            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                            {
                                GotoWorkPage(isUp);
                                e.Handled = true;
                            }
                            else
                            {
                                // 워킹 페이지 변경
                                GotoWorkPage(isUp);
                                e.Handled = true;
                            }
                        }
                    }

                    if (!e.Handled)
                    {
                        OnExecuteKeyEvent(e);
                    }
                }
            }
        }

        /// <summary>
        /// Releasing Ctrl during a drag leaves copy mode and removes the reinserted originals.
        /// Outside a drag, only the Apps key release is forwarded.
        /// </summary>
        void LanneliaThumbnailViewCtrl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (!e.IsDown)
                {
                    if ((e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl))
                    {
                        if (m_DragCopyState)
                        {
                            RemoveCopyOriginItems();
                            m_DragCopyState = false;
                            SetCursor(2);
                        }
                    }
                }
            }
            else
            {
                if (e.Key == Key.Apps)
                {
                    OnExecuteKeyUpEvent(e);
                }
            }
        }
        /// <summary>
        /// Tells the host to refresh its layout when the scroll viewer's visibility changes.
        /// </summary>
        void _scrollViewer_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.ViewSite != null)
            {
                ViewSite.NotifyUpdateViewLayout();
            }
        }
        /// <summary>
        /// Reacts only when an offset, extent or viewport size really changed; it notifies the host
        /// and moves an open smart tag.
        /// </summary>
        void _scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.VerticalChange != 0 || e.HorizontalChange != 0 || e.ExtentWidthChange != 0 || e.ExtentHeightChange != 0
                || e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0)
            {
                if (this.ViewSite != null)
                {
                    ViewSite.NotifyUpdateThumbnail();
                }

                if (m_IsSmartTagOpen)
                {
                    ShowSmartTag(m_SmartTagPageIndex);
                }
            }
        }
        /// <summary>
        /// Notifies the host when an animated scroll has finished.
        /// </summary>
        void _scrollViewer_ComplateAnimate(object sender, EventArgs e)
        {
            if (this.ViewSite != null)
            {
                ViewSite.NotifyUpdateThumbnail();
            }
        }
        #endregion Control Event
        #region Public Event Execute
        /// <summary>
        /// 패널 초기화
        /// </summary>
        public void InitPanel()
        {
            if (m_RootPartPanel != null)
            {
                IHslThumbnailPanel virtualizingPanel = this.m_RootPartPanel as IHslThumbnailPanel;
                if (virtualizingPanel != null)
                {
                    virtualizingPanel.InitItemSize();
                }
            }

            if (ThumbnailItemStyle == ItemStyle.Default)
            {
                AddNewItem();
            }
        }


        /// <summary>
        /// 슬라이드 썸네일 항목 추가
        /// </summary>
        /// <param name="item">추가할 아이템</param>
        public void AddItem(HslThumbnailViewCtrlItem item)
        {
            if (this.ItemsSource == null) return;

            IsEventLock = true;
            if (this.ThumbnailItems != null)
            {
                this.ThumbnailItems.Add(item);
            }
            IsEventLock = false;
        }
        /// <summary>
        /// 슬라이드 썸네일 삽입
        /// </summary>
        /// <param name="item">삽입할 아이템</param>
        /// <param name="insertIndex">삽입 위치</param>
        public void InsertItem(HslThumbnailViewCtrlItem item, int insertIndex)
        {
            if (this.ItemsSource == null) return;

            IsEventLock = true;
            // An index past the end appends: with 4 items, index 9 inserts at 4.
            if (insertIndex > this.ThumbnailItems.Count)
            {
                insertIndex = this.ThumbnailItems.Count;
            }
            if (this.ThumbnailItems != null)
            {
                this.ThumbnailItems.Insert(insertIndex, item);
            }
            IsEventLock = false;
        }

        /// <summary>
        /// 슬라이드 썸네일 Index 번호 반환
        /// </summary>
        /// <param name="item">Find 할 아이템</param>
        /// <returns>Index 번호</returns>
        public int IndexOf(HslThumbnailViewCtrlItem item)
        {
            if (this.ItemsSource == null) return -1;
            if (this.ThumbnailItems == null) return -1;
            return this.ThumbnailItems.IndexOf(item);
        }

        /// <summary>
        /// 슬라이드 썸네일 항목 이동
        /// </summary>
        /// <param name="item">이동할 아이템</param>
        /// <param name="index">이동 위치</param>
        public void MoveItem(HslThumbnailViewCtrlItem item, int index)
        {
            RemoveCaretAdorner(true);
            if (this.ItemsSource == null) return;
            IsEventLock = true;
            if (this.ThumbnailItems != null)
            {
                int removeIndex = this.ThumbnailItems.IndexOf(item);
                if (removeIndex >= 0)
                {
                    this.ThumbnailItems.Move(removeIndex, index);
                }
            }

            item.IsAnimationEffect = false;
            IsEventLock = false;
        }
        /// <summary>
        /// 슬라이드 썸네일 Index 위치의 아이템 교체
        /// </summary>
        /// <param name="item">교체할 아이템</param>
        /// <param name="index">교체 위치</param>
        public void SetItem(HslThumbnailViewCtrlItem item, int index)
        {
            RemoveCaretAdorner(true);
            if (this.ItemsSource == null) return;
            IsEventLock = true;
            if (this.ThumbnailItems != null)
            {
                this.ThumbnailItems[index] = item;
            }

            item.IsAnimationEffect = false;
            IsEventLock = false;
        }

        /// <summary>
        /// 슬라이드 썸네일 Index 번호로 항목 접근
        /// </summary>
        /// <param name="index">Index 번호</param>
        /// <returns>추출한 아이템</returns>
        public HslThumbnailViewCtrlItem GetItemAt(int index)
        {
            if (this.ItemsSource == null) return null;
            if (this.ThumbnailItems == null) return null;
            if (this.ThumbnailItems.Count <= index) return null;
            return this.ThumbnailItems[index];
        }

        /// <summary>
        /// Linear scan by PageGUID returning the first match, or null.
        /// </summary>
        public HslThumbnailViewCtrlItem GetItemAt(string pageID)
        {
            if (this.ItemsSource == null) return null;
            if (this.ThumbnailItems == null) return null;

            foreach (var item in this.ThumbnailItems)
            {
                if (item.PageGUID == pageID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 슬라이드 썸네일 Index 번호로 항목 Rect 접근
        /// </summary>
        /// <param name="pageIndex">slide Index 번호</param>
        /// <returns></returns>
        public Rect GetItemRect(int pageIndex)
        {
            var item = GetItemAt(pageIndex);
            if (item == null) return new Rect();

            ListBoxItem listItem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
            if (listItem == null) return new Rect();

            return GetItemRect(listItem);
        }

        /// <summary>
        /// 슬라이드 썸네일 Index 번호로 이미지 사이즈 접근
        /// </summary>
        /// <param name="pageIndex">slide Index 번호</param>
        /// <returns></returns>
        public Size GetItemSize(int pageIndex)
        {
            var item = GetItemAt(pageIndex);
            if (item == null) return new Size(0, 0);

            ListBoxItem listItem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
            if (listItem == null) return new Size(0, 0);

            var thumbnail = Hsl.Controls.Util.HslSearchControl.GetDescendantByName(listItem, "ImagePane") as UIElement;
            if (thumbnail != null)
            {
                var rect = thumbnail.RenderSize;

                //렌더되지 않은 상태
                if (rect.Width == 0 || rect.Height == 0)
                {
                    return new Size(0, 0);
                }

                if (rect.Width > 2 && rect.Height > 2)
                {
                    rect.Width -= 2;
                    rect.Height -= 2;
                }
                return rect;
            }
            return new Size(0, 0);
        }

        /// <summary>
        /// 좌표 변환
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Point ClientToScreen(Point point)
        {
            return this.PointToScreen(point);
        }

        /// <summary>
        /// 슬라이드 썸네일 모두 제거
        /// </summary>
        public void Clear(bool isDispose = false)
        {
            RemoveCaretAdorner(true);
            if (this.ItemsSource == null) return;
            if (this.ThumbnailItems == null) return;
            IsEventLock = true;
            if (isDispose)
            {
                foreach (var item in this.ThumbnailItems)
                {
                    if (item.IsNew) continue;
                    item.Dispose();
                }
            }
            this.ThumbnailItems.Clear();
            this.isExistNewItem = false;
            IsEventLock = false;
        }

        /// <summary>슬라이드 썸네일 아이템 카운트</summary>
        /// <returns>아이템 카운트</returns>
        public int GetCount()
        {
            if (this.ItemsSource == null) return 0;
            if (this.ThumbnailItems == null) return 0;

            if (IsExistNewItem)
            {
                return this.ThumbnailItems.Count - 1;
            }
            else
            {
                return this.ThumbnailItems.Count;
            }
        }

        /// <summary>슬라이드 썸네일 모두 선택</summary>
        public void SelectAllItem()
        {
            this.IsEventLock = true;
            this.SelectAll();
            IsEventLock = false;
        }

        /// <summary>
        /// 슬라이드 제거
        /// </summary>
        /// <param name="index">Index 번호</param>
        public void RemoveItemAt(int index)
        {
            RemoveCaretAdorner(true);
            if (this.ItemsSource == null) return;
            if (this.ThumbnailItems == null) return;

            IsEventLock = true;
            this.ThumbnailItems.RemoveAt(index);
            IsEventLock = false;
        }

        /// <summary>
        /// 슬라이드 제거
        /// </summary>
        /// <param name="item"></param>
        public void RemoveItem(HslThumbnailViewCtrlItem item)
        {
            RemoveCaretAdorner(true);
            if (this.ItemsSource == null) return;
            if (this.ThumbnailItems == null) return;

            IsEventLock = true;
            this.ThumbnailItems.Remove(item);
            IsEventLock = false;
        }

        /// <summary>
        /// 슬라이드 구역 추가
        /// </summary>
        /// <param name="sectionItem">추가할 구역</param>
        public void AddSection(LanneliaSectionItem sectionItem)
        {
            IsEventLock = true;
            SectionItems.Add(sectionItem);
            IsEventLock = false;
        }

        /// <summary>
        /// 구역 제거
        /// </summary>
        public void ClearSection(bool isDispose = false)
        {
            IsEventLock = true;
            if (isDispose)
            {
                foreach (var item in SectionItems)
                {
                    if (item.IsExistNewItem) continue;
                    item.Dispose();
                }
            }
            SectionItems.Clear();
            CollectionView.GroupDescriptions.Clear();
            IsEventLock = false;
        }

        /// <summary>
        /// 구역 항목 접근
        /// </summary>
        /// <param name="index">Index 번호</param>
        /// <returns>추출한 아이템</returns>
        public LanneliaSectionItem GetSectionItemAt(int index)
        {
            // Returns null for indexes out of range, including negative ones.
            if (SectionItems.Count <= index || index < 0) return null;
            return SectionItems[index];
        }

        /// <summary>
        /// Linear scan by Guid; null when absent.
        /// </summary>
        public LanneliaSectionItem GetSectionItem(string sectionGuid)
        {
            if (SectionItems.Count == 0) return null;
            int index = 0;
            foreach (LanneliaSectionItem section in SectionItems)
            {
                if (section.Guid == sectionGuid)
                {
                    return section;
                }
                index++;
            }

            return null;
        }

        public int GetSectionIndex(LanneliaSectionItem item)
        {
            if (SectionItems.Count == 0) return -1;
            return SectionItems.IndexOf(item);
        }

        /// <summary>
        /// Reads the page count from the group container at the section's position. It returns 0
        /// when grouping is off, the Guid is unknown or the container is not realized.
        /// </summary>
        public int GetSectionItemCount(string sectionGuid)
        {
            if (!IsGrouping) return 0;
            if (SectionItems.Count == 0) return 0;
            int index = 0;
            foreach (LanneliaSectionItem section in SectionItems)
            {
                if (section.Guid == sectionGuid)
                {
                    LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                    if (panel != null && panel.Children.Count > index)
                    {
                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(panel.Children[index], typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (expander != null)
                        {
                            CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                            if (collectionViewGroup != null)
                            {
                                return collectionViewGroup.ItemCount;
                            }
                        }
                    }
                }
                index++;
            }
            return 0;
        }

        /// <summary>
        /// Position of a page inside a section's group. A page that is not in the group gives the
        /// group's item count, and the failure cases give 0, the same value as the first position.
        /// </summary>
        public int IndexOfAtSection(int sectionIndex, HslThumbnailViewCtrlItem item)
        {
            if (!IsGrouping) return 0;
            if (item == null) return 0;
            if (SectionItems.Count == 0) return 0;
            int findIndex = 0;
            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > sectionIndex)
            {
                LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(panel.Children[sectionIndex], typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                if (expander != null)
                {
                    CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                    if (collectionViewGroup != null)
                    {
                        foreach (HslThumbnailViewCtrlItem findItem in collectionViewGroup.Items)
                        {
                            if (findItem == item)
                            {
                                break;
                            }
                            findIndex++;
                        }
                    }
                }
            }
            return findIndex;
        }

        /// <summary>
        /// Converts an index inside a section to a list index by adding the item counts of the
        /// sections before it: with groups of 3 and 4 pages, section 2 index 1 gives 1 + 3 + 4 = 8.
        /// </summary>
        public int ConvertPageIndex(int sectionIndex, int indexAtSection)
        {
            if (!IsGrouping) return -1;
            if (SectionItems.Count == 0) return -1;

            int pageIndex = indexAtSection;
            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > sectionIndex)
            {
                for (int i = 0; i < sectionIndex; i++)
                {
                    LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(panel.Children[i], typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                    if (expander != null)
                    {
                        CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                        if (collectionViewGroup != null)
                        {
                            pageIndex += collectionViewGroup.ItemCount;
                        }
                    }
                }
            }

            return pageIndex;
        }
        /// <summary>
        /// 구역 아이템 선택
        /// </summary>
        /// <param name="isSelect"></param>
        public void SelectAllSection(bool isSelect)
        {
            IsEventLock = true;
            if (this.IsGrouping)
            {
                LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    int index = 0;
                    foreach (GroupItem groupItem in panel.Children)
                    {
                        if (isExistNewItem && index == panel.Children.Count - 1) continue;

                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (expander != null)
                        {
                            expander.IsEventLock = true;
                            expander.IsChecked = isSelect;
                            expander.IsEventLock = false;
                        }
                        index++;
                    }
                }
            }

            IsEventLock = false;
        }

        /// <summary>
        /// 구역 아이템 선택
        /// </summary>
        /// <param name="sectionIndex">선택할 구역 Index</param>
        public void SelectSection(int sectionIndex)
        {
            IsEventLock = true;
            if (CollectionView.GroupDescriptions.Count > 0)
            {
                LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    int index = 0;
                    foreach (GroupItem groupItem in panel.Children)
                    {
                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (expander != null)
                        {
                            bool selectTarget = false;
                            if (index == sectionIndex)
                            {
                                selectTarget = true;
                            }
                            expander.IsEventLock = true;
                            expander.IsChecked = selectTarget;
                            expander.IsEventLock = false;
                        }
                        index++;
                    }
                }
            }

            IsEventLock = false;
        }

        /// <summary>
        /// 구역, 슬라이드 상태 설정
        /// </summary>
        /// <param name="selectedItems">상태 정보 플래그 리스트</param>
        /// <returns>true : 상태 변경 / false : 상태 동일</returns>
        public bool SetSelectedItems(IList<HslThumbnailViewCtrlItem> selectedItems)
        {
            IsEventLock = true;
            bool result = base.SetSelectedItems(selectedItems);
            IsEventLock = false;
            return result;
        }


        /// <summary>
        /// 구역, 슬라이드 상태 설정
        /// </summary>
        /// <param name="indexs">선택할 아이템 Index 리스트</param>
        /// <returns>true : 상태 변경 / false : 상태 동일</returns>
        public bool SetSelectedItemsIndex(IList<int> indexs)
        {
            // Indexes at or past the end are ignored: [0, 2, 9] with 5 pages selects pages 0 and
            // 2.
            if (this.ThumbnailItems.Count == 0) return false;

            IsEventLock = true;
            List<HslThumbnailViewCtrlItem> selectedItems = new List<HslThumbnailViewCtrlItem>();
            foreach (var item in indexs)
            {
                if (this.ThumbnailItems.Count > item)
                {
                    selectedItems.Add(this.ThumbnailItems[item]);
                }
            }

            bool result = base.SetSelectedItems(selectedItems);
            IsEventLock = false;
            return result;
        }
        /// <summary>
        /// 구역 속성 설정
        /// </summary>
        /// <param name="index">구역 Index</param>
        /// <param name="name">구역 이름</param>
        /// <param name="isExpand">구역 확장상태</param>
        public void SetSectionProperty(int index, string name, bool isExpand)
        {
            if (index >= SectionItems.Count) return;
            LanneliaSectionItem si = SectionItems[index];
            if (si == null)
            {
                return;
            }

            if (!IsGrouping) return;
            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel == null)
            {
                return;
            }

            if (panel.Children.Count <= index)
            {
                return;
            }

            GroupItem groupItem = panel.Children[index] as GroupItem;
            if (groupItem == null)
            {
                return;
            }

            LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
            if (expander != null)
            {
                expander.IsEventLock = true;
                expander.IsExpanded = isExpand;
                expander.Title = name;
                expander.IsEventLock = false;
            }

            si.SectionName = name;
            si.IsExpanded = isExpand;
        }

        /// <summary>
        /// 구역 속성 설정
        /// </summary>
        /// <param name="sectionGuid">구역 GUID</param>
        /// <param name="name">구역 이름</param>
        /// <param name="isExpand">구역 확장상태</param>
        public void SetSectionProperty(string sectionGuid, string name, bool isExpand)
        {
            // An unknown Guid leaves index equal to the section count, and the index overload then
            // returns without doing anything.
            int index = 0;
            foreach (LanneliaSectionItem section in SectionItems)
            {
                if (section.Guid == sectionGuid)
                {
                    break;
                }
                index++;
            }

            SetSectionProperty(index, name, isExpand);
        }

        /// <summary>
        /// 구역 Description 초기화
        /// </summary>
        public void UpdateGroupDescription()
        {
            IsEventLock = true;
            if (SectionItems.Count > 0)
            {
                AddGroupDescription();
            }
            else
            {
                RemoveGroupDescription();
            }
            IsEventLock = false;
        }

        /// <summary>
        /// 구역 선택 이벤트 발생
        /// </summary>
        /// <param name="sectionGuid">선택할 구역 GUID</param>
        public void SetSelectSlideSectionIndex(string sectionGuid)
        {
            // Raises the section selection event for the section with this Guid; an unknown Guid
            // is raised as the section count.
            if (SectionItems.Count == 0) return;

            int index = 0;
            foreach (var sectionItem in SectionItems)
            {
                if (sectionItem.Guid == sectionGuid)
                {
                    break;
                }
                index++;
            }

            OnSelectSlideSectionIndex(index);
        }

        /// <summary>
        /// 보이는 Viewer 내 아이템 반환
        /// </summary>
        /// <returns></returns>
        public List<HslThumbnailItemBase> GetVisibleItems()
        {
            if (this._scrollViewer == null)
            {
                return null;
            }
            var visibleIndex = GetVisibleThumbnailIndex(true);
            if (visibleIndex.Key == -1 || visibleIndex.Value == -1)
            {
                return null;
            }

            var items = new List<HslThumbnailItemBase>();
            for (int index = visibleIndex.Key; index <= visibleIndex.Value; index++)
            {
                items.Add((HslThumbnailItemBase)GetItemAt(index));
            }
            return items;
        }

        /// <summary>
        /// 보이는 Thumbnail Index 범위 반환
        /// </summary>
        /// <param name="isIntersect">Panel 이전 도형 포함 여부 설정 (Debug용 인자)</param>
        /// <returns></returns>
        public KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect = false)
        {
            // (-1, -1) when the root panel does not report visibility.
            int min = -1;
            int max = -1;

            IHslThumbnailPanel panel = null;
            if (m_RootPartPanel != null)
            {
                panel = m_RootPartPanel as IHslThumbnailPanel;
            }
            if (panel == null)
            {
                return new KeyValuePair<int, int>(min, max);
            }
            return panel.GetVisibleThumbnailIndex(isIntersect);
        }

        /// <summary>
        /// Redraws the caret from InsertData. During a drag the caret is hidden but InsertData
        /// kept, so it comes back afterwards; an invalid caret is hidden and cleared.
        /// </summary>
        public void UpdateAdorner()
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                RemoveCaretAdorner(false);
                return;
            }

            if (!InsertData.IsValid)
            {
                RemoveCaretAdorner(true);
                return;
            }

            RemoveCaretAdorner(false);

            // 그룹 (섹션)
            if (this.IsGrouping)
            {
                if (InsertData.SectionIndex != -1)
                {
                    LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                    if (panel != null && panel.Children.Count > InsertData.SectionIndex)
                    {
                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(panel.Children[InsertData.SectionIndex], typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (expander != null)
                        {
                            // 그룹 - 그룹 상단, 빈 그룹
                            if (InsertData.ThumbnailIndex == -1)
                            {
                                m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(expander);
                                m_CaretAdorner = new LanneliaThumbnailCaretAdorner(expander, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                m_CaretAdornerLayer.Add(m_CaretAdorner);
                                return;
                            }

                            CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                            if (collectionViewGroup == null)
                            {
                                return;
                            }

                            //그룹 - 그룹 중간, 그룹 하단
                            if (InsertData.ThumbnailIndex == 0 && collectionViewGroup.ItemCount == 0)
                            {
                                m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(expander);
                                m_CaretAdorner = new LanneliaThumbnailCaretAdorner(expander, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                m_CaretAdorner.IsEnd = true;
                                m_CaretAdornerLayer.Add(m_CaretAdorner);
                                return;
                            }

                            if (expander.IsExpanded)
                            {
                                if (InsertData.ThumbnailIndex > -1)
                                {
                                    if (collectionViewGroup.ItemCount > InsertData.ThumbnailIndex)
                                    {
                                        ListBoxItem lbitem = null;
                                        // For a row end position the caret is drawn at the right
                                        // end of the previous page instead of the left edge of
                                        // this one.
                                        if (IsEndInsertData && InsertData.ThumbnailIndex > 0)
                                        {
                                            lbitem = this.ItemContainerGenerator.ContainerFromItem(collectionViewGroup.Items[InsertData.ThumbnailIndex - 1]) as ListBoxItem;
                                        }
                                        else
                                        {
                                            lbitem = this.ItemContainerGenerator.ContainerFromItem(collectionViewGroup.Items[InsertData.ThumbnailIndex]) as ListBoxItem;
                                        }

                                        if (lbitem != null)
                                        {
                                            m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(lbitem);
                                            m_CaretAdorner = new LanneliaThumbnailCaretAdorner(lbitem, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                            if (InsertBarType == InsertBarStyle.Vertical)
                                            {
                                                m_CaretAdorner.Type = LanneliaThumbnailCaretAdorner.CaretType.Vertical;
                                            }
                                            if (IsEndInsertData) m_CaretAdorner.IsEnd = true;
                                            m_CaretAdornerLayer.Add(m_CaretAdorner);
                                            return;
                                        }
                                    }
                                    else if (collectionViewGroup.ItemCount == InsertData.ThumbnailIndex)
                                    {
                                        ListBoxItem lbitem = this.ItemContainerGenerator.ContainerFromItem(collectionViewGroup.Items[InsertData.ThumbnailIndex - 1]) as ListBoxItem;
                                        if (lbitem != null)
                                        {
                                            m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(lbitem);
                                            m_CaretAdorner = new LanneliaThumbnailCaretAdorner(lbitem, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                            if (InsertBarType == InsertBarStyle.Vertical)
                                            {
                                                m_CaretAdorner.Type = LanneliaThumbnailCaretAdorner.CaretType.Vertical;
                                            }
                                            m_CaretAdorner.IsEnd = true;
                                            m_CaretAdornerLayer.Add(m_CaretAdorner);
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(expander);
                                m_CaretAdorner = new LanneliaThumbnailCaretAdorner(expander, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                                m_CaretAdorner.IsEnd = true;
                                m_CaretAdornerLayer.Add(m_CaretAdorner);
                                return;
                            }
                        }
                    }
                }
            }
            // 일반 리스트 - 그룹 없음
            else
            {
                if (InsertData.ThumbnailIndex != -1)
                {
                    // Items includes the placeholder, so with 5 pages a caret at 5 still takes
                    // this branch and attaches to the placeholder's left edge.
                    if (this.Items.Count > InsertData.ThumbnailIndex)
                    {
                        ListBoxItem lbitem = null;
                        if (IsEndInsertData && InsertData.ThumbnailIndex > 0)
                        {
                            lbitem = this.ItemContainerGenerator.ContainerFromItem(this.Items[InsertData.ThumbnailIndex - 1]) as ListBoxItem;
                        }
                        else
                        {
                            lbitem = this.ItemContainerGenerator.ContainerFromItem(this.Items[InsertData.ThumbnailIndex]) as ListBoxItem;
                        }

                        if (lbitem != null)
                        {
                            m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(lbitem);
                            m_CaretAdorner = new LanneliaThumbnailCaretAdorner(lbitem, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                            if (InsertBarType == InsertBarStyle.Vertical)
                            {
                                m_CaretAdorner.Type = LanneliaThumbnailCaretAdorner.CaretType.Vertical;
                            }
                            if (IsEndInsertData) m_CaretAdorner.IsEnd = true;
                            m_CaretAdornerLayer.Add(m_CaretAdorner);
                            return;
                        }
                    }
                    else if (this.Items.Count == InsertData.ThumbnailIndex)
                    {
                        ListBoxItem lbitem = this.ItemContainerGenerator.ContainerFromItem(this.Items[InsertData.ThumbnailIndex - 1]) as ListBoxItem;
                        if (lbitem != null)
                        {
                            m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(lbitem);
                            m_CaretAdorner = new LanneliaThumbnailCaretAdorner(lbitem, m_RootPartPanel, this, GetCaretAdornerMarginOffset());
                            if (InsertBarType == InsertBarStyle.Vertical)
                            {
                                m_CaretAdorner.Type = LanneliaThumbnailCaretAdorner.CaretType.Vertical;
                            }
                            m_CaretAdorner.IsEnd = true;
                            m_CaretAdornerLayer.Add(m_CaretAdorner);
                            return;
                        }
                    }
                }
            }
        }
        #endregion Public Event Execute
        #region Core Function
        /// <summary>
        /// The On... raisers here share one rule: nothing is raised while IsEventLock is set or
        /// when no one subscribes.
        /// </summary>
        public void OnExecuteContextMenu(SelectItemType type)
        {
            // 컨텍스트 메뉴 이벤트 방어코드

            if (!IsEventLock && ExecuteContextMenu != null)
            {
                var e = new LanneliaContextMenuEventArgs() { ItemType = type };
                ExecuteContextMenu(this, e);
            }
        }
        public void OnExecuteKeyEvent(KeyEventArgs e)
        {
            // 키보드 이벤트 방어코드

            if (!IsEventLock && ExecuteKeyEvent != null)
            {
                ExecuteKeyEvent(this, e);
            }
        }
        public void OnExecuteKeyUpEvent(KeyEventArgs e)
        {
            // 키 업 이벤트 방어코드

            if (!IsEventLock && ExecuteKeyUpEvent != null)
            {
                ExecuteKeyUpEvent(this, e);
            }
        }
        public void OnExecuteInsertCursor(int sectionIndex, int thumbnailIndex, bool isValid)
        {
            // 삽입 선 이벤트 방어코드

            if (!IsEventLock && ExecuteInsertCursor != null)
            {
                var e = new LanneliaInsertCursorEventArgs() { SectionIndex = sectionIndex, ThumbnailIndex = thumbnailIndex, IsValid = isValid };
                ExecuteInsertCursor(this, e);
            }
        }
        public void OnExecuteMoveItem(int moveIndex, int sectionIndex)
        {
            // 삽입 선 이벤트 방어코드

            if (!IsEventLock && ExecuteMoveItem != null)
            {
                var e = new LanneliaMoveItemEventArgs() { MoveIndex = moveIndex, SectionIndex = sectionIndex };
                ExecuteMoveItem(this, e);
            }
        }
        public void OnExecuteCopyMoveItem(int moveIndex, int sectionIndex)
        {
            // 삽입 선 이벤트 방어코드

            if (!IsEventLock && ExecuteCopyMoveItem != null)
            {
                var e = new LanneliaMoveItemEventArgs() { MoveIndex = moveIndex, SectionIndex = sectionIndex };
                ExecuteCopyMoveItem(this, e);
            }
        }
        /// <summary>
        /// The section raiser puts the source section in SectionIndex and the drop index in
        /// MoveIndex.
        /// </summary>
        public void OnExecuteMoveSectionItem(int selectIndex, int moveIndex)
        {
            // 삽입 선 이벤트 방어코드
            if (!IsEventLock && ExecuteMoveSectionItem != null)
            {
                var e = new LanneliaMoveItemEventArgs() { MoveIndex = moveIndex, SectionIndex = selectIndex };
                ExecuteMoveSectionItem(this, e);
            }
        }
        /// <summary>
        /// 액션 이벤트 처리
        /// </summary>
        /// <param name="command">액션 타입</param>
        public void OnExecuteAction(string command)
        {
            // 액션 이벤트 방어코드

            if (!IsEventLock && ExecuteAction != null)
            {
                var e = new LanneliaActionEventArgs() { Command = command };
                ExecuteAction(this, e);
            }
        }

        /// <summary>
        /// 포커스 설정 이벤트 처리
        /// </summary>
        /// <param name="e">이벤트</param>
        public void OnSetFocusEvent(RoutedEventArgs e)
        {
            // 포커스 설정 이벤트 방어코드

            if (!IsEventLock && SetFocusEvent != null)
            {
                SetFocusEvent(this, e);
            }
        }

        /// <summary>
        /// Converts the Guid to a position before raising; an unknown Guid is raised as the section
        /// count.
        /// </summary>
        public void SetSlideSectionExpanded(string sectionID, bool isExpanded)
        {
            if (SectionItems.Count == 0) return;

            if (!IsEventLock && ExecuteSectionExpandedEvent != null)
            {
                int index = 0;
                foreach (var sectionItem in SectionItems)
                {
                    if (sectionItem.Guid == sectionID)
                    {
                        break;
                    }
                    index++;
                }
                var e = new LanneliaSectionExpandedEventArgs() { SectionIndex = index, IsExpanded = isExpanded };
                ExecuteSectionExpandedEvent(this, e);
            }
        }

        /// <summary>
        /// 스크롤 위치 초기화
        /// </summary>
        public void ResetScroll()
        {
            if (_scrollViewer != null)
            {
                _scrollViewer.IsAnimate = false;
                _scrollViewer.Init();
                _scrollViewer.IsAnimate = true;
            }
        }

        /// <summary>
        /// 스크롤 위치 초기화
        /// </summary>
        public void ResetScrollPos(int itemIndex, bool isForce, bool isAnimate)
        {
            m_ScrollPosIndex = itemIndex;
            if (isForce ||
                ThumbnailItemStyle == ItemStyle.ShowPreview || ThumbnailItemStyle == ItemStyle.Presenter)
            {
                if (ResetScrollPos(isAnimate))
                {
                    m_ScrollPosIndex = -1;
                }
            }
        }

        /// <summary>
        /// 줌 사이즈 환산
        /// </summary>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public Size GetZoomSize(float zoom)
        {
            Size retSize = new Size(this.ActualWidth, this.ActualHeight);
            if (retSize.Width == 0 && retSize.Height == 0) return new Size(0, 0);

            double imageWidth = ZoomModel.BaseSize.Width * zoom;
            if (imageWidth == 0) return new Size(0, 0);
            retSize.Width = imageWidth + (this.m_Margin.GetItemTotalMarginWidth() + this.m_Margin.NumberWidth);
            if (this._scrollViewer != null && this._scrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
            {
                retSize.Width += SystemParameters.VerticalScrollBarWidth;
            }
            return retSize;
        }

        /// <summary>
        /// During a section drag, drops the reorder panel's cached measurements once a section
        /// animation finishes.
        /// </summary>
        public void CompletedSectionAnimation()
        {
            if (m_IsSectionDrag)
            {
                if (m_PartInnerWrapPanel == null)
                {
                    return;
                }
                m_PartInnerWrapPanel.ResetMeasureCache();
            }
        }

        /// <summary>
        /// 배치 사이즈 설정
        /// </summary>
        /// <param name="baseSize">배치 사이즈</param>
        public void SetBaseSize(Size baseSize)
        {
            if (ZoomModel.BaseSize != baseSize)
            {
                ZoomModel.SetBaseSize(baseSize);
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        /// <summary>
        /// 캐럿 Adorner 제거
        /// </summary>
        public void RemoveCaretAdorner(bool isClearData)
        {
            if (m_CaretAdornerLayer != null && m_CaretAdorner != null)
            {
                m_CaretAdornerLayer.Remove(m_CaretAdorner);
                m_CaretAdorner = null;
            }

            if (isClearData)
            {
                InsertData = new HslThumbnailInsertData(-1, -1, false);
            }
        }

        /// <summary>
        /// 스마트 태그 표시
        /// </summary>
        public void ShowSmartTag(int pageIndex)
        {
            if (pageIndex == -1)
            {
                m_IsSmartTagOpen = false;
                if (smartTag != null)
                {
                    smartTag.IsOpen = false;
                    smartTag = null;
                }
                return;
            }

            if (m_PasteOption == (int)PasteOption.ClipboardDataPasteOptionPasteImage)
            {
                if (smartTag != null)
                {
                    smartTag.IsOpen = false;
                }
                return;
            }

            m_IsSmartTagOpen = true;
            m_SmartTagPageIndex = pageIndex;

            if (smartTag == null)
            {
                smartTag = LanneliaControlEngineSite.Instance.Engine.SmartTagManager.Load("IDC_SmartTag_Thumbnail", (FrameWindow)null);
                smartTag.PlacementTarget = this;
                smartTag.IsAutoPosition = true;
            }

            IHslThumbnailPanel panel = null;
            if (m_RootPartPanel != null)
            {
                panel = this.m_RootPartPanel as IHslThumbnailPanel;
            }
            if (panel != null)
            {
                // Uses the popup's desired size and remembers the last nonzero value for passes
                // where it measures as zero.
                double smartTagWidth = 0;
                if (smartTag != null)
                {
                    smartTagWidth = smartTag.GetNativeImpl().DesiredSize.Width;
                    if (smartTagWidth == 0)
                    {
                        smartTagWidth = m_SmartTagDefaultWidth;
                    }
                    else
                    {
                        m_SmartTagDefaultWidth = smartTagWidth;
                    }
                }
                if (smartTagWidth == 0) smartTagWidth = m_SmartTagDefaultWidth;

                double smartTagHeight = 0;
                if (smartTag != null)
                {
                    smartTagHeight = smartTag.GetNativeImpl().DesiredSize.Height;
                    if (smartTagHeight == 0)
                    {
                        smartTagHeight = m_SmartTagDefaultHeight;
                    }
                    else
                    {
                        m_SmartTagDefaultHeight = smartTagHeight;
                    }
                }
                if (smartTagHeight == 0) smartTagHeight = m_SmartTagDefaultHeight;

                // The popup opens only when the control exceeds its size by more than 10 px in
                // both directions; otherwise it is closed.
                if (this.ActualWidth > (smartTagWidth + 10) && this.ActualHeight > (smartTagHeight + 10))
                {
                    Rect itemRect = panel.GetItemRect(m_SmartTagPageIndex);
                    if (itemRect.Width > 0 && itemRect.Height > 0)
                    {
                        // Converts the panel rectangle to view coordinates using the scroll bar
                        // values and aligns the popup's right edge with the thumbnail's: X 20,
                        // width 150, popup width 40 and no horizontal scroll give 20 - 11 + 110 =
                        // 119.
                        itemRect.X -= (_scrollViewer.AniHorizontalScrollBar.Value + 11);
                        itemRect.Y -= (_scrollViewer.AniVerticalScrollBar.Value - 1);
                        itemRect.X += (itemRect.Width - smartTagWidth);

                        // A thumbnail scrolled above the view pins the popup to a 2 px strip at
                        // the top; one too low pins it at the bottom minus the popup height.
                        if (itemRect.Bottom < 0)
                        {
                            itemRect.Y = 0;
                            itemRect.Height = 2;
                        }
                        else if (itemRect.Bottom > this.ActualHeight - smartTagHeight)
                        {
                            itemRect.Y = this.ActualHeight - smartTagHeight;
                            itemRect.Height = 2;
                        }

                        if (smartTag.PlacementRectangle != itemRect)
                        {
                            smartTag.PlacementRectangle = itemRect;
                        }
                    }
                    // When the panel returns an empty rectangle, the popup opens with its previous
                    // placement.
                    smartTag.IsOpen = true;
                    return;
                }

                smartTag.IsOpen = false;
            }
        }

        public void HideSmartTag()
        {
            m_IsSmartTagOpen = false;
            if (smartTag != null)
            {
                smartTag.IsOpen = false;
                smartTag = null;
            }
        }

        /// <summary>
        /// Stores the paste option that ShowSmartTag checks.
        /// </summary>
        public void SetSmartTagData(int pasteOption, bool isContainText, bool isSupportImage)
        {
            m_PasteOption = pasteOption;
        }

        public int GetPasteOption()
        {
            return m_PasteOption;
        }

        /// <summary>
        /// Moves the target offset by one control height up or down.
        /// </summary>
        public void ScrollPage(bool isUp)
        {
            if (_scrollViewer != null)
            {
                if (isUp)
                {
                    _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset - this.RenderSize.Height;
                }
                else
                {
                    _scrollViewer.TargetVerticalOffset = _scrollViewer.VerticalOffset + this.RenderSize.Height;
                }
            }
        }
        #endregion Core Function

        #region Event Core Function

        /// <summary>
        /// 이벤트 등록
        /// </summary>
        void RegisterEvent()
        {
            this.Loaded += new RoutedEventHandler(LanneliaThumbnailViewCtrl_Loaded);

            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(LanneliaThumbnailViewCtrl_GotKeyboardFocus);
            this.LayoutUpdated += new System.EventHandler(LanneliaThumbnailViewCtrl_LayoutUpdated);
            this.SelectionChanged += new SelectionChangedEventHandler(LanneliaThumbnailViewCtrl_SelectionChanged);
            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseLeftButtonDown);
            this.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseLeftButtonUp);
            this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseRightButtonDown);
            this.MouseDown += new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_MouseDown);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_MouseLeftButtonUp);
            this.MouseRightButtonUp += new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_MouseRightButtonUp);
            this.PreviewMouseMove += new MouseEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseMove);
            this.MouseMove += new MouseEventHandler(LanneliaThumbnailViewCtrl_MouseMove);
            this.PreviewMouseWheel += new MouseWheelEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseWheel);
            this.MouseWheel += new MouseWheelEventHandler(LanneliaThumbnailViewCtrl_MouseWheel);
            this.PreviewKeyDown += new KeyEventHandler(LanneliaThumbnailViewCtrl_PreviewKeyDown);
            this.PreviewKeyUp += new KeyEventHandler(LanneliaThumbnailViewCtrl_PreviewKeyUp);

            if (_scrollViewer != null)
            {
                _scrollViewer.VisibleChanged += new DependencyPropertyChangedEventHandler(_scrollViewer_VisibleChanged);
                _scrollViewer.ScrollChanged += new ScrollChangedEventHandler(_scrollViewer_ScrollChanged);
                _scrollViewer.ComplateAnimate += new EventHandler(_scrollViewer_ComplateAnimate);
            }
        }

        /// <summary>
        /// 이벤트 제거
        /// </summary>
        void UnregisterEvent()
        {
            if (_scrollViewer != null)
            {
                _scrollViewer.VisibleChanged -= new DependencyPropertyChangedEventHandler(_scrollViewer_VisibleChanged);
                _scrollViewer.ScrollChanged -= new ScrollChangedEventHandler(_scrollViewer_ScrollChanged);
                _scrollViewer.ComplateAnimate -= new EventHandler(_scrollViewer_ComplateAnimate);
            }
            this.Loaded -= new RoutedEventHandler(LanneliaThumbnailViewCtrl_Loaded);

            this.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(LanneliaThumbnailViewCtrl_GotKeyboardFocus);
            this.LayoutUpdated -= new System.EventHandler(LanneliaThumbnailViewCtrl_LayoutUpdated);
            this.SelectionChanged -= new SelectionChangedEventHandler(LanneliaThumbnailViewCtrl_SelectionChanged);
            this.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseLeftButtonDown);
            this.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseLeftButtonUp);
            this.PreviewMouseRightButtonDown -= new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseRightButtonDown);
            this.MouseDown -= new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_MouseDown);
            this.MouseLeftButtonUp -= new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_MouseLeftButtonUp);
            this.MouseRightButtonUp -= new MouseButtonEventHandler(LanneliaThumbnailViewCtrl_MouseRightButtonUp);
            this.PreviewMouseMove -= new MouseEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseMove);
            this.MouseMove -= new MouseEventHandler(LanneliaThumbnailViewCtrl_MouseMove);
            this.PreviewMouseWheel -= new MouseWheelEventHandler(LanneliaThumbnailViewCtrl_PreviewMouseWheel);
            this.MouseWheel -= new MouseWheelEventHandler(LanneliaThumbnailViewCtrl_MouseWheel);
            this.PreviewKeyDown -= new KeyEventHandler(LanneliaThumbnailViewCtrl_PreviewKeyDown);
            this.PreviewKeyUp -= new KeyEventHandler(LanneliaThumbnailViewCtrl_PreviewKeyUp);

        }

        /// <summary>
        /// Groups the view by each item's Section.Guid when no grouping exists yet. The placeholder
        /// gets its own section, created once, appended to SectionItems and assigned to it, so it
        /// forms the last group. Seeding GroupNames in SectionItems order creates groups for empty
        /// sections too and keeps group order equal to section order.
        /// </summary>
        void AddGroupDescription()
        {
            if (CollectionView.GroupDescriptions.Count == 0)
            {
                PropertyGroupDescription description = new PropertyGroupDescription("Section.Guid");
                if (SectionItems.Count > 0)
                {
                    if (newItem != null)
                    {
                        if (newItemSection == null)
                        {
                            newItemSection = new LanneliaSectionItem("", "", true);
                            newItemSection.IsExistNewItem = true;
                        }
                        AddSection(newItemSection);
                        newItem.Section = newItemSection;
                    }
                    foreach (LanneliaSectionItem sectionItem in SectionItems)
                    {
                        description.GroupNames.Add(sectionItem.Guid);
                    }
                    CollectionView.GroupDescriptions.Add(description);
                    IsSection = true;
                }
            }
        }

        /// <summary>
        /// Removes only the first group description, the one AddGroupDescription adds.
        /// </summary>
        void RemoveGroupDescription()
        {
            if (CollectionView.GroupDescriptions.Count > 0)
            {
                CollectionView.GroupDescriptions.RemoveAt(0);
            }
            IsSection = false;
        }

        void OnExecuteAddSelectPage(AddSelectType type, string pageGuid)
        {
            // 슬라이드 추가 선택 이벤트 방어코드

            if (!IsEventLock && ExecuteAddSelectPage != null)
            {
                var e = new LanneliaAddSelectPageEventArgs() { Type = type, PageGuid = pageGuid };
                ExecuteAddSelectPage(this, e);
            }
        }

        /// <summary>
        /// The double click event is raised with null arguments.
        /// </summary>
        void OnExecuteMouseDblClick()
        {
            if (!IsEventLock && ExecuteMouseDblClick != null)
            {
                ExecuteMouseDblClick(this, null);
            }
        }

        void OnSelectSlideSectionIndex(int sectionIndex)
        {
            // 슬라이드 구역 선택 이벤트 방어코드

            if (!IsEventLock && ExecuteSelectSlideSection != null)
            {
                var e = new LanneliaSelectSlideSectionEventArgs() { SectionIndex = sectionIndex };
                ExecuteSelectSlideSection(this, e);
            }
        }

        /// <summary>
        /// 아이템이 스크롤 뷰어 안에 보이는지 확인
        /// </summary>
        /// <param name="item">확인할 아이템</param>
        /// <returns>보이는지 여부</returns>
        private bool IsVisibleItem(UIElement item)
        {
            if (item == null) return false;
            if (this._scrollViewer == null) return false;

            Rect itemRect = GetItemRect(item);
            Rect rect = new Rect(new Point(0, 0), this._scrollViewer.RenderSize);

            if (m_RootPartPanel != null)
            {
                if (rect.Width >= (m_RootPartPanel.Margin.Left + m_RootPartPanel.Margin.Right))
                {
                    rect.Width -= (m_RootPartPanel.Margin.Left + m_RootPartPanel.Margin.Right);
                }
                else
                {
                    rect.Width = 0;
                }
                if (rect.Height >= (m_RootPartPanel.Margin.Top + m_RootPartPanel.Margin.Bottom))
                {
                    rect.Height -= (m_RootPartPanel.Margin.Top + m_RootPartPanel.Margin.Bottom);
                }
                else
                {
                    rect.Height = 0;
                }

            }
            return rect.IntersectsWith(itemRect);
        }

        /// <summary>
        /// 좌표 정체 얻기
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Rect GetItemRect(UIElement item)
        {
            if (item == null) return new Rect();
            if (this._scrollViewer == null) return new Rect();

            Rect rect = new Rect();
            try
            {
                rect = item.TransformToAncestor(this._scrollViewer).TransformBounds(new Rect(new Point(0, 0), item.RenderSize));
                if (m_RootPartPanel != null)
                {
                    rect.X -= m_RootPartPanel.Margin.Left;
                    rect.Y -= m_RootPartPanel.Margin.Top;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return new Rect();
            }

            return rect;
        }
        #region Insert Calc Function
        /// <summary>
        /// 지정한 위치에 가장 근접한 슬라이드 삽입 위치 전환
        /// </summary>
        /// <param name="pt">지정 위치</param>
        /// <returns></returns>
        HslThumbnailInsertData GetInsertIndex(Point pt)
        {
            if (this.IsGrouping)
            {
                return GetInsertIndexSection(pt);
            }
            else
            {
                return GetInsertIndexThumbnail(pt);
            }
        }

        #region Section Insert Calc Function
        /// <summary>
        /// 지정한 위치에 가장 근접한 구역 슬라이드 삽입 위치 전환
        /// </summary>
        /// <param name="pt">지정 위치</param>
        /// <returns></returns>
        HslThumbnailInsertData GetInsertIndexSection(Point pt)
        {
            if (InsertBarType == InsertBarStyle.Horizontal)
            {
                return GetHorizontalInsertIndexSection(pt);
            }
            else
            {
                return GetVerticalInsertIndexSection(pt);
            }
        }

        /// <summary>
        /// 지정한 위치에 가장 근접한 구역 슬라이드 삽입 위치 전환
        /// </summary>
        /// <param name="pt">지정 위치</param>
        /// <returns></returns>
        HslThumbnailInsertData GetHorizontalInsertIndexSection(Point pt)
        {
            // 구역별 보기 상태
            int sectionIndex = 0;

            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > 0)
            {
                foreach (GroupItem groupItem in panel.Children)
                {
                    Rect rect = GetItemRect(groupItem);
                    rect.Size = new Size(rect.Size.Width, rect.Size.Height + 5);

                    bool isLast = false;
                    if (isExistNewItem)
                    {
                        if (groupItem == panel.Children[panel.Children.Count - 2])
                        {
                            isLast = true;
                        }
                    }
                    else if (groupItem == panel.Children[panel.Children.Count - 1])
                    {
                        isLast = true;
                    }

                    if (isLast && rect.Bottom < pt.Y)
                    {
                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (expander != null)
                        {
                            CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                            if (collectionViewGroup == null)
                            {
                                return new HslThumbnailInsertData(sectionIndex, 0, true);
                            }

                            return new HslThumbnailInsertData(sectionIndex, collectionViewGroup.ItemCount, true);
                        }
                    }

                    if (rect.Contains(pt))
                    {
                        LanneliaSectionExpander sep = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (sep != null)
                        {
                            Rect partRect = GetItemRect(sep.PartHeaderBorder);
                            Rect checkRect = partRect;
                            // For the first section only, a 17 px band starting 10 px above the
                            // header gives (0, -1), a caret above all sections.
                            if (sectionIndex == 0)
                            {
                                checkRect.Location = new Point(checkRect.Location.X, checkRect.Location.Y - 10);
                                checkRect.Size = new Size(checkRect.Size.Width, 17);
                                if (checkRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(sectionIndex, -1, true);
                                }
                            }
                            checkRect = partRect;

                            CollectionViewGroup collectionViewGroup = sep.DataContext as CollectionViewGroup;
                            if (collectionViewGroup == null)
                            {
                                return new HslThumbnailInsertData(sectionIndex, 0, true);
                            }

                            if (sep.IsExpanded)
                            {
                                int index = 0;
                                foreach (HslThumbnailViewCtrlItem item in collectionViewGroup.Items)
                                {
                                    if (item == null)
                                    {
                                        index++;
                                        continue;
                                    }
                                    bool isLastThumbnail = false;
                                    if (item == collectionViewGroup.Items[collectionViewGroup.ItemCount - 1])
                                    {
                                        isLastThumbnail = true;
                                    }

                                    ListBoxItem lbitem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                                    if (lbitem != null)
                                    {
                                        Rect itemRect = GetItemRect(lbitem);
                                        // Below the last page's bottom minus 7 means after that
                                        // page; otherwise a 14 px band centred on a page's top
                                        // edge means before it: a page at Y 100 gives the band
                                        // from 93 to 107.
                                        if (isLastThumbnail && itemRect.Bottom - 7 < pt.Y)
                                        {
                                            return new HslThumbnailInsertData(sectionIndex, index + 1, true);
                                        }

                                        itemRect.Location = new Point(itemRect.Location.X, itemRect.Location.Y - 7);
                                        itemRect.Size = new Size(itemRect.Size.Width, 14);
                                        if (itemRect.Contains(pt))
                                        {
                                            return new HslThumbnailInsertData(sectionIndex, index, true);
                                        }
                                    }
                                    index++;
                                }
                                // A 25 px band under an expanded section's header puts the caret
                                // at the section start.
                                checkRect.Location = new Point(checkRect.Location.X, checkRect.Bottom);
                                checkRect.Size = new Size(checkRect.Size.Width, 25);
                                if (checkRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(sectionIndex, 0, true);
                                }
                            }
                            else
                            {
                                // A 16 px band under a collapsed header, or any point in the last
                                // group, puts the caret at the section's end.
                                checkRect.Location = new Point(checkRect.Location.X, checkRect.Bottom);
                                checkRect.Size = new Size(checkRect.Size.Width, 16);
                                if (checkRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(sectionIndex, collectionViewGroup.ItemCount, true);
                                }

                                if (isLast)
                                {
                                    return new HslThumbnailInsertData(sectionIndex, collectionViewGroup.ItemCount, true);
                                }
                            }
                        }
                    }

                    sectionIndex++;
                }
            }

            return new HslThumbnailInsertData(-1, -1, false);
        }

        /// <summary>
        /// 지정한 위치에 가장 근접한 구역 슬라이드 삽입 위치 전환
        /// </summary>
        /// <param name="pt">지정 위치</param>
        /// <returns></returns>
        HslThumbnailInsertData GetVerticalInsertIndexSection(Point pt)
        {
            // 구역별 보기 상태
            int sectionIndex = 0;

            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > 0)
            {
                foreach (GroupItem groupItem in panel.Children)
                {
                    Rect rect = GetItemRect(groupItem);
                    rect.Size = new Size(rect.Size.Width, rect.Size.Height + 5);

                    if (groupItem == panel.Children[panel.Children.Count - 1] && rect.Bottom < pt.Y)
                    {
                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (expander != null)
                        {
                            CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                            if (collectionViewGroup == null)
                            {
                                return new HslThumbnailInsertData(sectionIndex, 0, true);
                            }

                            return new HslThumbnailInsertData(sectionIndex, collectionViewGroup.ItemCount, true);
                        }
                    }

                    if (rect.Contains(pt))
                    {
                        LanneliaSectionExpander sep = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                        if (sep != null)
                        {
                            Rect partRect = GetItemRect(sep.PartHeaderContent);
                            Rect checkRect = partRect;

                            // Here the band above the first section gives an invalid result
                            // instead of a caret above it.
                            if (sectionIndex == 0)
                            {
                                checkRect.Location = new Point(checkRect.Location.X, checkRect.Location.Y - 10);
                                checkRect.Size = new Size(checkRect.Size.Width, 17);
                                if (checkRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(-1, -1, false);
                                }
                            }
                            checkRect = partRect;

                            CollectionViewGroup collectionViewGroup = sep.DataContext as CollectionViewGroup;
                            if (collectionViewGroup == null)
                            {
                                return new HslThumbnailInsertData(sectionIndex, 0, true);
                            }

                            // An empty section accepts a caret at index 0 from anywhere inside it.
                            if (collectionViewGroup.ItemCount == 0)
                            {
                                return new HslThumbnailInsertData(sectionIndex, 0, true);
                            }

                            if (sep.IsExpanded)
                            {
                                Rect preLeftRect = new Rect(0, 0, 0, 0);
                                int index = collectionViewGroup.ItemCount - 1;
                                foreach (HslThumbnailViewCtrlItem item in collectionViewGroup.Items.Reverse())
                                {
                                    if (item == null)
                                    {
                                        index--;
                                        continue;
                                    }
                                    ListBoxItem lbitem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                                    if (lbitem != null)
                                    {
                                        Rect itemRect = GetItemRect(lbitem);
                                        if (itemRect.Contains(pt))
                                        {
                                            Rect leftInsertRect = new Rect();
                                            leftInsertRect.Location = new Point(itemRect.Location.X, itemRect.Location.Y);
                                            leftInsertRect.Size = new Size(14, itemRect.Size.Height);

                                            if (leftInsertRect.Contains(pt))
                                            {
                                                return new HslThumbnailInsertData(sectionIndex, index, true);
                                            }
                                            else
                                            {
                                                // preLeftRect belongs to the page after this one in
                                                // list order; when its top differs, this page ends a
                                                // row and the caret is drawn at its right end.
                                                if (preLeftRect.Height > 0 && preLeftRect.Top != itemRect.Top)
                                                {
                                                    IsEndInsertData = true;
                                                }
                                                return new HslThumbnailInsertData(sectionIndex, index + 1, true);
                                            }
                                        }
                                        else
                                        {
                                            itemRect.X = itemRect.Right;
                                            itemRect.Width = this.ActualWidth - itemRect.X;

                                            if (itemRect.Contains(pt))
                                            {
                                                IsEndInsertData = true;
                                                return new HslThumbnailInsertData(sectionIndex, index + 1, true);
                                            }
                                            else
                                            {
                                                preLeftRect = itemRect;
                                            }
                                        }
                                    }
                                    index--;
                                }
                            }
                            else
                            {
                                checkRect.Location = new Point(checkRect.Location.X, checkRect.Bottom);
                                checkRect.Size = new Size(checkRect.Size.Width, 16);
                                if (checkRect.Contains(pt))
                                {
                                    return new HslThumbnailInsertData(sectionIndex, collectionViewGroup.ItemCount, true);
                                }
                            }
                        }
                    }

                    sectionIndex++;
                }
            }

            return new HslThumbnailInsertData(-1, -1, false);
        }
        #endregion Section Insert Calc Function

        #region Thumbnail Insert Calc Function
        /// <summary>
        /// 지정한 위치에 가장 근접한 일반 슬라이드 삽입 위치 반환
        /// </summary>
        /// <param name="pt">지정 위치</param>
        /// <returns></returns>
        HslThumbnailInsertData GetInsertIndexThumbnail(Point pt)
        {
            if (InsertBarType == InsertBarStyle.Horizontal)
            {
                return GetHorizontalInsertIndexThumbnail(pt);
            }
            else
            {
                return GetVerticalInsertIndexThumbnail(pt);
            }
        }

        /// <summary>
        /// 지정한 위치에 가장 근접한 일반 슬라이드 삽입 위치 반환
        /// </summary>
        /// <param name="pt">지정 위치</param>
        /// <returns></returns>
        HslThumbnailInsertData GetHorizontalInsertIndexThumbnail(Point pt)
        {
            List<HslThumbnailItemBase> items = GetVisibleItems();
            if (items == null)
            {
                return new HslThumbnailInsertData(-1, -1, false);
            }

            // 마지막 아이템 기록
            int lastIndex = this.Items.Count - 1;
            if (isExistNewItem)
            {
                lastIndex--;
            }

            foreach (HslThumbnailViewCtrlItem item in items)
            {
                if (item == null) continue;
                if (item.IsNew) continue;

                bool isLast = false;
                if (item == this.Items[lastIndex])
                {
                    isLast = true;
                }

                ListBoxItem lbitem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                if (lbitem != null)
                {
                    Rect itemRect = GetItemRect(lbitem);
                    // A point above the first page gives a caret at index 0.
                    if (IndexOf(item) == 0 && itemRect.Y > pt.Y)
                    {
                        return new HslThumbnailInsertData(-1, 0, true);
                    }

                    if (isLast && itemRect.Bottom - 7 < pt.Y)
                    {
                        return new HslThumbnailInsertData(-1, IndexOf(item) + 1, true);
                    }

                    itemRect.Location = new Point(itemRect.Location.X, itemRect.Location.Y - 7);
                    itemRect.Size = new Size(itemRect.Size.Width, 14);
                    if (itemRect.Contains(pt))
                    {
                        return new HslThumbnailInsertData(-1, IndexOf(item), true);
                    }
                }
            }

            return new HslThumbnailInsertData(-1, -1, false);
        }

        /// <summary>
        /// 지정한 위치에 가장 근접한 일반 슬라이드 삽입 위치 반환
        /// </summary>
        /// <param name="pt">지정 위치</param>
        /// <returns></returns>
        HslThumbnailInsertData GetVerticalInsertIndexThumbnail(Point pt)
        {
            List<HslThumbnailItemBase> items = GetVisibleItems();
            if (items == null)
            {
                return new HslThumbnailInsertData(-1, -1, false);
            }

            Rect preLeftRect = new Rect(0, 0, 0, 0);
            foreach (HslThumbnailViewCtrlItem item in Enumerable.Reverse(items))
            {
                if (item == null) continue;

                ListBoxItem lbitem = this.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                if (lbitem != null)
                {
                    Rect itemRect = GetItemRect(lbitem);
                    if (itemRect.Contains(pt))
                    {
                        Rect leftInsertRect = new Rect();
                        leftInsertRect.Location = new Point(itemRect.Location.X, itemRect.Location.Y);
                        leftInsertRect.Size = new Size(14, itemRect.Size.Height);

                        if (leftInsertRect.Contains(pt))
                        {
                            return new HslThumbnailInsertData(-1, IndexOf(item), true);
                        }
                        else
                        {
                            if (preLeftRect.Height > 0 && preLeftRect.Top != itemRect.Top)
                            {
                                IsEndInsertData = true;
                            }
                            return new HslThumbnailInsertData(-1, IndexOf(item) + 1, true);
                        }
                    }
                    else if (itemRect.X < itemRect.Width && itemRect.X > 0)
                    {
                        itemRect.Width = itemRect.X;
                        itemRect.X = 0;
                        if (itemRect.Contains(pt))
                        {
                            return new HslThumbnailInsertData(-1, IndexOf(item), true);
                        }
                    }

                    itemRect.X = itemRect.Right;
                    double width = this.ActualWidth - itemRect.X;
                    if (width > 0)
                    {
                        itemRect.Width = width;
                        if (itemRect.Contains(pt))
                        {
                            IsEndInsertData = true;
                            return new HslThumbnailInsertData(-1, IndexOf(item) + 1, true);
                        }
                    }
                    preLeftRect = itemRect;
                }
            }

            // Points that match nothing fall back to one past the last visible page: pages 10 to
            // 14 visible give 15.
            int index = this.IndexOf(items[0] as HslThumbnailViewCtrlItem) + items.Count;
            return new HslThumbnailInsertData(-1, index, true);
        }
        #endregion Thumbnail Insert Calc Function
        #endregion Insert Calc Function

        /// <summary>
        /// 드래그앤드롭 이동 시작
        /// </summary>
        void BeginDrag(MouseEventArgs e, BitmapSource bitmap, Rect itemRect)
        {
            if (m_MoveSelectItem == null) return;

            m_PartInnerWrapPanel = Hsl.Controls.Util.HslSearchControl.GetParent(m_MoveSelectItem, typeof(LanneliaThumbnailViewCtrlVirtualizingPanel), true) as IHslReorderPanel;

            if (m_PartInnerWrapPanel == null) return;

            MoveAdornerLayer = null;
            m_DragInsertIndex = -1;
            m_DragInsertSectionIndex = -1;
            m_DragCopyState = false;
            m_DragOriginPartInnerWrapPanel = m_PartInnerWrapPanel;
            m_DragStartIndex = -1;

            HslThumbnailViewCtrlItem mItem = m_MoveSelectItem.DataContext as HslThumbnailViewCtrlItem;
            int originalIndex = IndexOf(mItem);
            // For pages in a section the reorder start index is the position inside the section,
            // and the section's first list index is kept to convert panel indexes back.
            if (mItem.Section != null)
            {
                LanneliaSectionItem item = GetSectionItem(mItem.Section.Guid);
                if (item == null)
                {
                    return;
                }

                m_DragInsertSectionIndex = GetSectionIndex(item);
                m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);
                m_DragStartIndex = IndexOfAtSection(m_DragInsertSectionIndex, mItem);
            }

            InitMoveItem();
            SelectedIndex = -1;
            m_MoveSelectItem = null;

            if (this.ViewSite != null)
            {
                this.ViewSite.NotifyStartDrag();
            }

            InitMoveAdorner(bitmap, itemRect);

            ListBoxItem slbitem = this.ItemContainerGenerator.ContainerFromItem(MoveDummyItem) as ListBoxItem;
            // Under grouping the placeholder sits in its own group, so the reorder panel is not
            // told about it.
            bool isExist = isExistNewItem;
            if (IsGrouping)
            {
                isExist = false;
            }
            if (m_DragStartIndex != -1)
            {
                m_PartInnerWrapPanel.StartReordering(slbitem, m_DragStartIndex, true, isExist);
            }
            else
            {
                m_PartInnerWrapPanel.StartReordering(slbitem, originalIndex, true, isExist);
            }
            m_MouseMoveStyle = MouseMoveStyle.Drag;
            SetCursor(2);
            this.CaptureMouse();
        }

        /// <summary>
        /// 구역 드래그앤드롭 이동 시작
        /// </summary>
        void BeginSectionDrag(MouseEventArgs e, Rect sectionItemRect, string caption)
        {
            if (m_MoveSelectItem == null) return;

            m_PartInnerWrapPanel = Hsl.Controls.Util.HslSearchControl.GetParent(m_MoveSelectItem, typeof(LanneliaThumbnailViewCtrlVirtualizingPanel), true) as IHslReorderPanel;
            if (m_PartInnerWrapPanel == null)
            {
                m_PartInnerWrapPanel = Hsl.Controls.Util.HslSearchControl.GetParent(m_MoveSelectItem, typeof(LanneliaThumbnailViewCtrlPanel), true) as IHslReorderPanel;
                if (m_PartInnerWrapPanel == null)
                {
                    return;
                }
            }
            MoveAdornerLayer = null;
            m_DragInsertIndex = -1;
            m_DragInsertSectionIndex = -1;
            m_DragCopyState = false;
            m_DragOriginPartInnerWrapPanel = null;
            m_DragStartIndex = -1;

            InitMoveSectionItem();
            SelectedIndex = -1;
            m_MoveSelectItem = null;

            if (this.ViewSite != null)
            {
                this.ViewSite.NotifyStartDrag();
            }

            InitSectionMoveAdorner(caption, sectionItemRect);

            int moveSectionIndex = -1;
            GroupItem slbitem = null;
            LanneliaSectionExpander findItem = null;
            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel != null && panel.Children.Count > 0)
            {
                foreach (GroupItem groupItem in panel.Children)
                {
                    moveSectionIndex++;

                    LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;

                    CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                    if (collectionViewGroup == null)
                    {
                        return;
                    }

                    LanneliaSectionItem sectionItem = GetSectionItem(collectionViewGroup.Name.ToString());
                    if (m_MoveSectionItem == sectionItem)
                    {
                        findItem = expander;
                        slbitem = groupItem;
                        break;
                    }
                }
            }

            if (findItem == null) return;
            findItem.IsMove = true;
            bool isExist = isExistNewItem;

            m_PartInnerWrapPanel.StartReordering(slbitem, moveSectionIndex, false, isExist);
            m_MouseMoveStyle = MouseMoveStyle.Drag;
            SetCursor(2);
            this.CaptureMouse();
        }

        /// <summary>
        /// 드래그앤드롭 이동 종료
        /// </summary>
        void EndDrag()
        {
            this.Cursor = Cursors.Arrow;
            this.ReleaseMouseCapture();
            m_MouseMoveStyle = MouseMoveStyle.Default;

            if (m_AutoScrollTimer != null && m_AutoScrollTimer.IsEnabled)
                m_AutoScrollTimer.Stop();

            if (ViewSite != null)
            {
                this.ViewSite.NotifyEndDrag();
            }
            if (m_MoveAdorner != null && MoveAdornerLayer != null)
            {
                MoveAdornerLayer.Remove(m_MoveAdorner);
            }
            m_MoveAdorner = null;
            m_LButtonDownStartPoint = null;
            m_MoveSelectItem = null;

            m_DragInsertIndex = -1;
            m_DragInsertSectionIndex = -1;
            m_DragOriginPartInnerWrapPanel = null;
            m_DragStartIndex = -1;

            if (this.MoveDummyItem != null)
            {
                this.ThumbnailItems.Remove(this.MoveDummyItem);
            }

            if (m_IsSectionDrag)
            {
                LanneliaSectionExpander findItem = null;
                LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                if (panel != null && panel.Children.Count > 0)
                {
                    foreach (GroupItem groupItem in panel.Children)
                    {
                        LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;

                        CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                        if (collectionViewGroup == null)
                        {
                            return;
                        }

                        LanneliaSectionItem sectionItem = GetSectionItem(collectionViewGroup.Name.ToString());
                        if (m_MoveSectionItem == sectionItem)
                        {
                            findItem = expander;
                            break;
                        }
                    }
                }

                if (findItem != null)
                {
                    findItem.IsMove = false;
                }

                RestoreSectionExpanded();

                this.m_MoveSectionItem = null;
                this.m_IsSectionDrag = false;
            }
        }

        /// <summary>
        /// 슬라이드 드래그 선택 시작
        /// </summary>
        void BeginSelection()
        {
            m_MouseMoveStyle = MouseMoveStyle.Selection;
        }

        /// <summary>
        /// 슬라이드 드래그 선택 종료
        /// </summary>
        void EndSelection()
        {
            m_MouseMoveStyle = MouseMoveStyle.Default;
        }

        /// <summary>
        /// 먼 거리 드래래그 앤 드랍시 원래 위치로 복귀
        /// </summary>
        /// <param name="position">복귀 위치</param>
        void RestoreOriginalPosition(Point position)
        {
            m_MoveAdorner.OffsetLeft = position.X - this.m_LButtonDownStartPoint.Value.X;
            m_MoveAdorner.OffsetTop = position.Y - this.m_LButtonDownStartPoint.Value.Y;

            if (m_IsSectionDrag)
            {
                if (m_PartInnerWrapPanel != null)
                {
                    m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering();
                }
            }
            else
            {
                position = this.m_LButtonDownStartPoint.Value;
                if (IsGrouping)
                {
                    RestoreMoveGroupData();
                }

                if (m_PartInnerWrapPanel != null)
                {
                    m_DragInsertIndex = m_PartInnerWrapPanel.DoReordering();
                    m_DragInsertIndex += m_DragSectionStartIndex;
                }
            }
        }

        /// <summary>
        /// 이동 아이템 초기화
        /// </summary>
        void InitMoveItem()
        {
            if (this.ItemsSource == null) return;
            if (this.ThumbnailItems == null) return;

            if (m_MoveItems == null) m_MoveItems = new List<KeyValuePair<int, HslThumbnailViewCtrlItem>>();
            foreach (HslThumbnailViewCtrlItem item in this.SelectedItems)
            {
                int index = ThumbnailItems.IndexOf(item);
                m_MoveItems.Add(new KeyValuePair<int, HslThumbnailViewCtrlItem>(index, item));
            }

            IsEventLock = true;

            int moveItemIndex = -1;
            var me = m_MoveSelectItem as ListBoxItem;
            if (me != null)
            {
                var hme = me.DataContext as HslThumbnailViewCtrlItem;
                if (hme != null)
                {
                    moveItemIndex = ThumbnailItems.IndexOf(hme);
                    CopyPropertyMoveDummyItem(hme);
                }
            }
            foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> val in m_MoveItems)
            {
                this.ThumbnailItems.Remove(val.Value);
            }

            if (moveItemIndex > this.ThumbnailItems.Count)
            {
                moveItemIndex = this.ThumbnailItems.Count;
            }
            this.ThumbnailItems.Insert(moveItemIndex, MoveDummyItem);
            IsEventLock = false;
        }

        /// <summary>
        /// The dummy takes the dragged page's section and sizing values so it lands in the same
        /// group at the same size.
        /// </summary>
        void CopyPropertyMoveDummyItem(HslThumbnailViewCtrlItem item)
        {
            if (MoveDummyItem == null || item == null)
            {
                return;
            }

            MoveDummyItem.Section = item.Section;
            MoveDummyItem.BaseSizeWidth = item.BaseSizeWidth;
            MoveDummyItem.IsUseZoom = item.IsUseZoom;
            MoveDummyItem.PageAspectRatio = item.PageAspectRatio;
            MoveDummyItem.ViewZoom = item.ViewZoom;
            MoveDummyItem.IsSorter = item.IsSorter;
        }

        /// <summary>
        /// 이동 아이템 초기화
        /// </summary>
        void InitMoveSectionItem()
        {
            if (this.ItemsSource == null) return;
            if (this.SectionItems == null) return;

            LanneliaSectionExpander sectionExpander = m_MoveSelectItem as LanneliaSectionExpander;
            if (sectionExpander == null)
            {
                return;
            }

            CollectionViewGroup collectionViewGroup = sectionExpander.DataContext as CollectionViewGroup;
            if (collectionViewGroup == null)
            {
                return;
            }

            m_MoveSectionItem = GetSectionItem(collectionViewGroup.Name.ToString());
        }

        /// <summary>
        /// Moves the dummy into another section's panel and keeps its column. Column = (insert
        /// index - current section start) mod items per row. For the first row the dummy goes at
        /// that column; for the last row, with 7 pages and 3 per row (last row holds 1), column 0
        /// goes to 6 and column 2 appends at 7. It returns false when that panel already holds the
        /// dummy.
        /// </summary>
        bool ChangeMoveGroupData(GroupItem groupItem, int sectionIndex, Point position, bool isFirst)
        {
            if (!IsGrouping) return false;
            if (groupItem == null)
            {
                return false;
            }
            LanneliaThumbnailViewCtrlVirtualizingPanel finditem = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaThumbnailViewCtrlVirtualizingPanel)) as LanneliaThumbnailViewCtrlVirtualizingPanel;
            if (finditem == null || m_PartInnerWrapPanel == finditem)
            {
                return false;
            }
            m_PartInnerWrapPanel.StopReordering();
            RemoveItem(MoveDummyItem);

            m_PartInnerWrapPanel = finditem;
            int itemCountPerRow = finditem.GetItemCountPerRow(sectionIndex, true);
            int pos = m_DragInsertIndex - m_DragSectionStartIndex;
            if (pos < 0)
            {
                pos = 0;
            }
            pos %= itemCountPerRow;

            int insertIndex = -1;
            if (isFirst)
            {
                insertIndex = pos;
            }
            else
            {
                int itemCount = GetSectionItemCount(sectionIndex);
                int rowIndex = itemCount % itemCountPerRow;
                if (rowIndex >= pos)
                {
                    insertIndex = itemCount - (rowIndex - pos);
                }
                else
                {
                    insertIndex = itemCount;
                }
            }
            insertIndex += GetSectionStartIndex(sectionIndex);

            if (insertIndex == -1)
            {
                insertIndex = GetSectionStartIndex(sectionIndex);
            }

            MoveDummyItem.Section = SectionItems[sectionIndex];
            if (ThumbnailItems.Count <= insertIndex)
            {
                insertIndex = ThumbnailItems.Count;
            }
            this.ThumbnailItems.Insert(insertIndex, MoveDummyItem);
            ListBoxItem slbitem = this.ItemContainerGenerator.ContainerFromItem(MoveDummyItem) as ListBoxItem;
            bool isExist = isExistNewItem;
            if (IsGrouping)
            {
                isExist = false;
            }
            // Reordering restarts in the new panel with -1 as the start index.
            m_PartInnerWrapPanel.StartReordering(slbitem, -1, true, isExist);
            return true;
        }

        /// <summary>
        /// Returns the dummy to the original panel and section, at the page's original index inside
        /// the section, taken from the first moved page's section.
        /// </summary>
        bool RestoreMoveGroupData()
        {
            if (!IsGrouping) return false;
            if (m_DragOriginPartInnerWrapPanel == null)
            {
                return false;
            }

            m_PartInnerWrapPanel.StopReordering();
            RemoveItem(MoveDummyItem);

            m_PartInnerWrapPanel = m_DragOriginPartInnerWrapPanel;

            int sectionIndex = -1;
            foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> val in m_MoveItems)
            {
                if (val.Value.Section == null)
                {
                    return false;
                }

                LanneliaSectionItem item = GetSectionItem(val.Value.Section.Guid);
                if (item == null)
                {
                    return false;
                }
                sectionIndex = GetSectionIndex(item);
                break;
            }

            m_DragInsertSectionIndex = sectionIndex;
            MoveDummyItem.Section = SectionItems[m_DragInsertSectionIndex];
            this.ThumbnailItems.Insert(GetSectionStartIndex(m_DragInsertSectionIndex) + m_DragStartIndex, MoveDummyItem);
            ListBoxItem slbitem = this.ItemContainerGenerator.ContainerFromItem(MoveDummyItem) as ListBoxItem;
            m_PartInnerWrapPanel.StartReordering(slbitem, m_DragStartIndex, true, isExistNewItem);
            m_DragSectionStartIndex = GetSectionStartIndex(m_DragInsertSectionIndex);
            return true;
        }
        /// <summary>
        /// 이동 취소
        /// </summary>
        void CancelMoveItem()
        {
            RemoveCopyOriginItems();
            RemoveItem(MoveDummyItem);
            if (m_MoveItems != null && m_MoveItems.Count > 0)
            {
                List<HslThumbnailViewCtrlItem> items = new List<HslThumbnailViewCtrlItem>();
                foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> val in m_MoveItems)
                {
                    InsertItem(val.Value, val.Key);
                    items.Add(val.Value);
                }
                SetSelectedItems(items);
                m_MoveItems.Clear();
            }

            if (m_PartInnerWrapPanel != null)
            {
                m_PartInnerWrapPanel.StopReordering();
            }
        }

        /// <summary>
        /// 복하사할 슬라이드 아이템 삽입
        /// </summary>
        void InsertCopyOriginItems()
        {
            if (m_MoveItems != null && m_MoveItems.Count > 0)
            {
                int dragIndex = this.ThumbnailItems.IndexOf(MoveDummyItem);
                List<HslThumbnailViewCtrlItem> items = new List<HslThumbnailViewCtrlItem>();
                foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> val in m_MoveItems)
                {
                    int index = val.Key;
                    if (val.Key > dragIndex)
                    {
                        index += 1;
                    }
                    InsertItem(val.Value, index);
                    items.Add(val.Value);
                }
                SetSelectedItems(items);
                if (m_PartInnerWrapPanel != null)
                {
                    m_PartInnerWrapPanel.ResetReordering();
                }
            }
        }

        /// <summary>
        /// 복사된 슬라이드 아이템 현재 리스트에서 삭제
        /// </summary>
        void RemoveCopyOriginItems()
        {
            if (m_MoveItems != null)
            {
                foreach (KeyValuePair<int, HslThumbnailViewCtrlItem> val in m_MoveItems)
                {
                    this.ThumbnailItems.Remove(val.Value);
                }
            }
            this.SelectedIndex = -1;
            if (m_PartInnerWrapPanel != null)
            {
                m_PartInnerWrapPanel.ResetReordering();
            }
        }

        /// <summary>
        /// 이동 꼬리 이미지 Adorner 생성
        /// </summary>
        /// <param name="bitmap">오브젝트 이미지</param>
        /// <param name="originRect">선택된 오브젝트 이미지 위치</param>
        void InitMoveAdorner(BitmapSource bitmap, Rect originRect)
        {
            if (m_MoveAdorner == null)
            {
                if (this.MoveAdornerLayer == null)
                    this.MoveAdornerLayer = AdornerLayer.GetAdornerLayer(_scrollViewer);
                if (this.MoveAdornerLayer == null)
                    this.MoveAdornerLayer = AdornerLayer.GetAdornerLayer(this);
                m_MoveAdorner = new LanneliaThumbnailMoveAdorner(_scrollViewer, bitmap, originRect, m_MoveItems.Count);
                if (MoveAdornerLayer != null)
                {
                    MoveAdornerLayer.Add(m_MoveAdorner);
                }
            }
        }

        /// <summary>
        /// 구역 이동 Adorner 생성
        /// </summary>
        /// <param name="capture">구역 이름</param>
        /// <param name="originRect">선택된 구역 위치</param>
        void InitSectionMoveAdorner(string capture, Rect originRect)
        {
            if (m_MoveAdorner == null)
            {
                if (this.MoveAdornerLayer == null)
                    this.MoveAdornerLayer = AdornerLayer.GetAdornerLayer(this);

                m_MoveAdorner = new LanneliaThumbnailMoveAdorner(_scrollViewer, capture, originRect);
                if (MoveAdornerLayer != null)
                {
                    MoveAdornerLayer.Add(m_MoveAdorner);
                }
            }
        }

        /// <summary>
        /// Whole rows that fit in the viewport height: 500 / 120 gives 4; 0 when the panel is
        /// unknown.
        /// </summary>
        int GetItemCountPerCol()
        {
            IHslThumbnailPanel panel = null;
            if (m_RootPartPanel != null)
            {
                panel = this.m_RootPartPanel as IHslThumbnailPanel;
            }
            if (panel == null)
            {
                return 0;
            }
            Size itemSize = panel.GetItemSize();
            return (int)(Math.Floor(_scrollViewer.RenderSize.Height / itemSize.Height));
        }

        /// <summary>
        /// List index of a section's first page, the sum of the item counts of the groups before
        /// it; 0 without grouping.
        /// </summary>
        public int GetSectionStartIndex(int sectionIndex)
        {
            int pos = 0;

            // 그룹 보기 상태
            if (this.IsGrouping)
            {
                LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
                if (panel != null)
                {
                    for (int index = 0; index < sectionIndex; index++)
                    {
                        GroupItem groupItem = panel.Children[index] as GroupItem;
                        if (groupItem != null)
                        {
                            CollectionViewGroup collectionViewGroup = groupItem.DataContext as CollectionViewGroup;
                            if (collectionViewGroup != null)
                            {
                                pos += collectionViewGroup.ItemCount;
                            }
                        }
                    }
                }
            }

            return pos;
        }

        private int GetSectionItemCount(int sectionIndex)
        {
            if (!IsGrouping) return 0;
            if (SectionItems.Count == 0) return 0;
            LanneliaSectionItem item = GetSectionItemAt(sectionIndex);
            if (item == null) return 0;
            return GetSectionItemCount(item.Guid);
        }
        #region 드래그 중 자동 스크롤 추가

        /// <summary>
        /// 마우스 드래그 스크롤 확인
        /// </summary>
        private void AutoScrollWithDrag()
        {
            if (m_AutoScrollTimer == null)
            {
                m_AutoScrollTimer = new DispatcherTimer();
                m_AutoScrollTimer.Interval = TimeSpan.FromMilliseconds(10);
                m_AutoScrollTimer.Tick += new EventHandler((sender, e) =>
                {
                    if (m_MousePosition.Y < m_DragScrollTolerance)
                    {
                        this._scrollViewer.TargetVerticalOffset = this._scrollViewer.VerticalOffset - m_DragScrollOffset;
                    }
                    else if (m_MousePosition.Y > this.ActualHeight - m_DragScrollTolerance)
                    {
                        this._scrollViewer.TargetVerticalOffset = this._scrollViewer.VerticalOffset + m_DragScrollOffset;
                    }
                    else
                    {
                        if (m_AutoScrollTimer.IsEnabled)
                            this.m_AutoScrollTimer.Stop();
                    }
                });
            }

            if (m_MousePosition.Y < m_DragScrollTolerance || m_MousePosition.Y > this.ActualHeight - m_DragScrollTolerance)
            {
                if (!m_AutoScrollTimer.IsEnabled)
                    m_AutoScrollTimer.Start();
            }
        }
        #endregion 드래그 중 자동 스크롤 추가

        /// <summary>
        /// Passes the cursor kind to the host; nothing changes without a host.
        /// </summary>
        private void SetCursor(int type)
        {
            if (this.ViewSite == null) return;

            FrameworkElement elem = this;
            if (elem != null)
            {
                elem.Cursor = ViewSite.GetCursor(type);
            }
        }

        /// <summary>
        /// Sets the zoom so one thumbnail fills the width left after margins, number column and a
        /// visible vertical scroll bar, rounded to 2 decimals: width 300, margins 40, number column
        /// 20 and base width 480 give 240 / 480 = 0.5. Wrap style and a zero base width are
        /// skipped.
        /// </summary>
        void UpdateZoom()
        {
            if (ThumbnailItemStyle == ItemStyle.Wrap)
            {
                return;
            }

            if (this.ZoomModel.BaseSize.Width == 0) return;
            if (this.ZoomModel.Zoom != 0 && m_Margin.IsSame(this.ActualWidth, this.ActualHeight, _scrollViewer.AniHorizontalScrollBar.Visibility, _scrollViewer.AniVerticalScrollBar.Visibility)) return;

            m_Margin.ThumbnailViewWidth = this.ActualWidth;
            m_Margin.ThumbnailViewHeight = this.ActualHeight;
            m_Margin.HorizontalScrollBarVisibility = _scrollViewer.AniHorizontalScrollBar.Visibility;
            m_Margin.VerticalScrollBarVisibility = _scrollViewer.AniVerticalScrollBar.Visibility;

            // The first page's measured InfoPane width replaces the stored number width only when
            // it exceeds the skin minimum.
            double numberWidth = m_Margin.NumberWidth;
            // 가장 처음 ListBoxItem의 사이즈를 가져 오자
            if (ThumbnailItems.Count > 0)
            {
                var lbitem = this.ItemContainerGenerator.ContainerFromItem(ThumbnailItems[0]) as ListBoxItem;
                if (lbitem != null)
                {
                    var rect = Hsl.Controls.Util.HslSearchControl.GetDescendantByName(lbitem, "InfoPane") as Grid;
                    if (rect != null)
                    {
                        if (rect.ActualWidth > ItemNumberMinWidth)
                        {
                            numberWidth = rect.ActualWidth;
                        }
                    }
                }
            }
            SetMarginNumberWidth(numberWidth);

            double imageWidth = this.ActualWidth - (this.m_Margin.GetItemTotalMarginWidth() + numberWidth);
            if (this._scrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
            {
                imageWidth -= SystemParameters.VerticalScrollBarWidth;
            }

            this.ZoomModel.Zoom = System.Math.Round((imageWidth / this.ZoomModel.BaseSize.Width), 2);
        }


        /// <summary>
        /// 구역 확장 상태 저장
        /// </summary>
        void SaveSectionCollapse()
        {
            if (!IsGrouping) return;

            var panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel == null) return;

            if (panel.Children.Count == 0) return;

            m_RestoreExpanded = new List<KeyValuePair<string, bool>>();
            foreach (GroupItem groupItem in panel.Children)
            {
                LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                if (expander != null)
                {
                    CollectionViewGroup collectionViewGroup = expander.DataContext as CollectionViewGroup;
                    if (collectionViewGroup != null)
                    {
                        expander.IsEventLock = true;
                        m_RestoreExpanded.Add(new KeyValuePair<string, bool>(collectionViewGroup.Name.ToString(), expander.IsExpanded));
                        expander.IsExpanded = false;
                        expander.IsEventLock = false;
                    }
                }
            }
        }

        /// <summary>
        /// 구역 확장 상태 복원
        /// </summary>
        void RestoreSectionExpanded()
        {
            if (!IsGrouping) return;
            if (m_RestoreExpanded == null) return;

            var panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel == null) return;

            if (panel.Children.Count == 0) return;

            foreach (GroupItem groupItem in panel.Children)
            {
                LanneliaSectionExpander expander = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(groupItem, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                if (expander != null)
                {
                    CollectionViewGroup collection = expander.DataContext as CollectionViewGroup;
                    if (collection != null)
                    {
                        foreach (KeyValuePair<string, bool> pair in m_RestoreExpanded)
                        {
                            if (pair.Key == collection.Name.ToString())
                            {
                                expander.IsEventLock = true;
                                expander.IsExpanded = pair.Value;
                                expander.IsEventLock = false;
                                break;
                            }
                        }
                    }
                }
            }

            m_RestoreExpanded = null;
        }

        /// <summary>
        /// Notifies the host only when the number column width changes.
        /// </summary>
        void SetMarginNumberWidth(double width)
        {
            if (m_Margin.NumberWidth != width)
            {
                m_Margin.SetNumberWidth(width);
                if (this.ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        /// <summary>
        /// Arrow handling while a section header is selected. Up selects the previous section's
        /// last page when it is expanded and has pages, and that section's header otherwise; the
        /// first section does nothing. Down enters this section's first page when it is expanded
        /// and has pages, and otherwise selects the next header if one exists.
        /// </summary>
        void GotoWorkPageGroupToSection(LanneliaThumbnailViewCtrlPanel panel, int sectionIndex, bool isUp)
        {
            if (panel == null) return;

            if (isUp)
            {
                if (sectionIndex == 0) return;
                sectionIndex--;
                CollectionViewGroup collectionViewGroup = this.CollectionView.Groups[sectionIndex] as CollectionViewGroup;
                if (collectionViewGroup == null) return;

                LanneliaSectionItem item = GetSectionItem(collectionViewGroup.Name.ToString());
                if (item == null) return;
                if (item.IsExpanded)
                {
                    if (collectionViewGroup.ItemCount == 0)
                    {
                        SetSelectSlideSectionIndex(item.Guid);
                        return;
                    }
                    else
                    {
                        HslThumbnailViewCtrlItem thumbnailItem = collectionViewGroup.Items[collectionViewGroup.ItemCount - 1] as HslThumbnailViewCtrlItem;
                        if (thumbnailItem != null)
                        {
                            OnExecuteAddSelectPage(AddSelectType.Default, thumbnailItem.PageGUID);
                            return;
                        }
                    }
                }
                else
                {
                    SetSelectSlideSectionIndex(item.Guid);
                    return;
                }
            }
            else
            {
                CollectionViewGroup collectionViewGroup = this.CollectionView.Groups[sectionIndex] as CollectionViewGroup;
                if (collectionViewGroup == null) return;

                LanneliaSectionItem item = GetSectionItem(collectionViewGroup.Name.ToString());
                if (item == null) return;
                if (item.IsExpanded)
                {
                    if (collectionViewGroup.ItemCount == 0)
                    {
                        sectionIndex++;
                        if (panel.Children.Count > sectionIndex)
                        {
                            OnSelectSlideSectionIndex(sectionIndex);
                            return;
                        }
                    }
                    else
                    {
                        HslThumbnailViewCtrlItem thumbnailItem = collectionViewGroup.Items[0] as HslThumbnailViewCtrlItem;
                        if (thumbnailItem != null)
                        {
                            OnExecuteAddSelectPage(AddSelectType.Default, thumbnailItem.PageGUID);
                            return;
                        }
                    }
                }
                else
                {
                    sectionIndex++;
                    if (panel.Children.Count > sectionIndex)
                    {
                        OnSelectSlideSectionIndex(sectionIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the working page by one row in a grouped view and keeps its column; without a Wrap
        /// panel a row holds one page.
        /// </summary>
        void GotoWorkPageGroup(bool isUp)
        {
            LanneliaThumbnailViewCtrlPanel panel = Hsl.Controls.Util.HslSearchControl.GetDescendantByType(this, typeof(LanneliaThumbnailViewCtrlPanel)) as LanneliaThumbnailViewCtrlPanel;
            if (panel == null) return;

            int selectSectionIndex = ViewSite.GetSelectSlideSectionIndex();
            if (selectSectionIndex != -1)
            {
                GotoWorkPageGroupToSection(panel, selectSectionIndex, isUp);
                return;
            }

            int pageIndex = ViewSite.GetWorkingPageIndex();
            if (pageIndex == -1) return;

            HslThumbnailViewCtrlItem findItem = GetItemAt(pageIndex);
            if (findItem == null) return;
            if (findItem.Section == null) return;

            LanneliaSectionItem item = GetSectionItem(findItem.Section.Guid);
            if (item == null) return;

            int sectionIndex = GetSectionIndex(item);
            int itemCountPerRow = 1;
            if (ThumbnailItemStyle == ItemStyle.Wrap)
            {
                if (m_RootPartPanel != null)
                {
                    IHslThumbnailPanel virtualizingPanel = this.m_RootPartPanel as IHslThumbnailPanel;
                    if (virtualizingPanel != null)
                    {
                        itemCountPerRow = virtualizingPanel.GetItemCountPerRow(sectionIndex, false);
                    }
                }
            }

            if (isUp)
            {
                // A caret at the very top, section 0 index 0, stops Up.
                if (this.InsertData.SectionIndex == 0 && this.InsertData.ThumbnailIndex == 0) return;
                int findIndex = IndexOfAtSection(sectionIndex, GetItemAt(pageIndex));
                // Row and column inside the section: 3 per row and index 4 give row 1, column 1,
                // so Up lands on index 1. A negative row selects the section header instead.
                int findRow = findIndex / itemCountPerRow;
                int findCol = findIndex % itemCountPerRow;

                if (!m_IsCursorSelectState)
                {
                    findRow--;
                }
                if (findRow < 0)
                {
                    SetSelectSlideSectionIndex(item.Guid);
                }
                else
                {
                    findIndex = findRow * itemCountPerRow + findCol;
                    pageIndex = ConvertPageIndex(sectionIndex, findIndex);
                    if (pageIndex >= 0)
                    {
                        HslThumbnailViewCtrlItem findPageItem = GetItemAt(pageIndex);
                        if (findPageItem != null)
                        {
                            OnExecuteAddSelectPage(AddSelectType.Default, findPageItem.PageGUID);
                        }
                    }
                }
            }
            else
            {
                int itemCount = GetSectionItemCount(item.Guid);
                // Down past the last row goes to the next section's header, and a short last row
                // clamps to its last page: 7 pages, 3 per row and index 4 give row 2, the last
                // row, index 7, clamped to 6.
                int maxRow = (itemCount - 1) / itemCountPerRow;
                int findIndex = IndexOfAtSection(sectionIndex, GetItemAt(pageIndex));
                int findRow = findIndex / itemCountPerRow;
                int findCol = findIndex % itemCountPerRow;

                if (InsertData.ThumbnailIndex != 0 || InsertData.SectionIndex != 0)
                {
                    findRow++;
                }

                // In caret mode, a caret at the start of a later section moves the search into the
                // next section.
                if (m_IsCursorSelectState)
                {
                    if (ThumbnailItemStyle == ItemStyle.Wrap)
                    {
                        itemCount = 0;
                        if (InsertData.ThumbnailIndex == 0 && InsertData.SectionIndex != 0)
                        {
                            sectionIndex++;
                        }
                    }
                    else
                    {
                        if (InsertData.ThumbnailIndex == 0 && InsertData.SectionIndex != 0)
                        {
                            findRow = 0;
                            sectionIndex++;
                        }
                    }
                }

                if (itemCount == 0 || maxRow < findRow)
                {
                    LanneliaSectionItem nextItem = GetSectionItemAt(sectionIndex + 1);
                    if (nextItem != null)
                    {
                        SetSelectSlideSectionIndex(nextItem.Guid);
                    }
                }
                else
                {
                    findIndex = findRow * itemCountPerRow + findCol;
                    if (findIndex >= itemCount)
                    {
                        pageIndex = ConvertPageIndex(sectionIndex, itemCount - 1);
                    }
                    else
                    {
                        pageIndex = ConvertPageIndex(sectionIndex, findIndex);
                    }

                    if (pageIndex >= 0)
                    {
                        HslThumbnailViewCtrlItem findPageItem = GetItemAt(pageIndex);
                        if (findPageItem != null)
                        {
                            OnExecuteAddSelectPage(AddSelectType.Default, findPageItem.PageGUID);
                        }
                    }
                }
            }

            m_IsCursorSelectState = false;
        }

        /// <summary>
        /// Flat version. Up steps back one row; in caret mode it selects the working page itself
        /// unless the caret is at index 0. Down steps forward one row unless the caret is at index
        /// 0, and stops at the last real page.
        /// </summary>
        void GotoWorkPageNonGroup(bool isUp)
        {
            if (this.ViewSite == null) return;

            int pageIndex = ViewSite.GetWorkingPageIndex();
            if (pageIndex == -1) return;
            if (GetItemAt(pageIndex) == null) return;

            int itemCountPerRow = 1;
            if (ThumbnailItemStyle == ItemStyle.Wrap)
            {
                if (m_RootPartPanel != null)
                {
                    IHslThumbnailPanel virtualizingPanel = this.m_RootPartPanel as IHslThumbnailPanel;
                    if (virtualizingPanel != null)
                    {
                        itemCountPerRow = virtualizingPanel.GetItemCountPerRow(0, false);
                    }
                }
            }

            if (isUp)
            {
                if (!m_IsCursorSelectState)
                {
                    pageIndex -= itemCountPerRow;
                }
                else
                {
                    if (InsertData.ThumbnailIndex == 0)
                    {
                        pageIndex -= itemCountPerRow;
                    }
                }

                if (pageIndex >= 0)
                {
                    HslThumbnailViewCtrlItem findPageItem = GetItemAt(pageIndex);
                    if (findPageItem != null)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, findPageItem.PageGUID);
                    }
                }
            }
            else
            {
                if (InsertData.ThumbnailIndex != 0)
                {
                    pageIndex += itemCountPerRow;
                }

                if (pageIndex < this.GetCount())
                {
                    HslThumbnailViewCtrlItem findPageItem = GetItemAt(pageIndex);
                    if (findPageItem != null)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, findPageItem.PageGUID);
                    }
                }
            }

            m_IsCursorSelectState = false;
        }

        void GotoWorkPage(bool isUp)
        {
            if (this.IsGrouping)
            {
                GotoWorkPageGroup(isUp);
            }
            else
            {
                GotoWorkPageNonGroup(isUp);
            }
        }

        /// <summary>
        /// 삽입 인덱스
        /// </summary>
        /// <param name="insertData"></param>
        /// <returns></returns>
        int GetInsertCursorIndex(HslThumbnailInsertData insertData)
        {
            if (insertData.IsValid == false) return -1;

            int cursorIndex = insertData.ThumbnailIndex;
            for (int i = 0, size = insertData.SectionIndex; i < size; ++i)
            {
                cursorIndex += GetGroupItemCount(i);
            }

            return cursorIndex;
        }
        /// <summary>
        /// 해당 섹션에 아이템 카운트를 반환
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        int GetGroupItemCount(int index)
        {
            if (this.CollectionView == null) return 0;
            if (this.CollectionView.Groups == null) return 0;
            if (index < 0) return 0;
            if (this.CollectionView.Groups.Count <= index) return 0;
            CollectionViewGroup collectionViewGroup = this.CollectionView.Groups[index] as CollectionViewGroup;
            if (collectionViewGroup == null) return 0;
            return collectionViewGroup.ItemCount;
        }

        /// <summary>
        /// 삽입 Adorner 선 Margin 오프셋
        /// </summary>
        /// <returns></returns>
        Point GetCaretAdornerMarginOffset()
        {
            if (InsertBarType == InsertBarStyle.Horizontal)
            {
                return new System.Windows.Point(0, -2);
            }
            else
            {
                return new System.Windows.Point(0, 0);
            }
        }

        /// <summary>
        /// Returns true when the request is finished or cannot apply, which clears it, and false to
        /// retry after the next layout, for example while item sizes are unknown or a scroll
        /// animation is running. A target already in view is finished.
        /// </summary>
        bool ResetScrollPos(bool isAnimate)
        {
            if (ThumbnailItems.Count <= m_ScrollPosIndex || m_ScrollPosIndex < 0)
            {
                return true;
            }

            IHslThumbnailPanel panel = null;
            if (m_RootPartPanel != null)
            {
                panel = this.m_RootPartPanel as IHslThumbnailPanel;
            }
            if (panel == null)
            {
                return false;
            }

            if (!ScrollToSelectedItem)
            {
                return true;
            }

            if (panel.GetItemSize() == new Size(0, 0))
            {
                return false;
            }
            if (_scrollViewer.IsAnimateVerticalScroll || _scrollViewer.IsAnimateHorizontalScroll)
            {
                return false;
            }

            var visibleIndex = GetVisibleThumbnailIndex();
            if (visibleIndex.Key == -1 || visibleIndex.Value == -1)
            {
                return true;
            }

            int lastIndex = GetCount() - 1;
            if (isExistNewItem)
            {
                lastIndex--;
            }

            double scrollOffset = 0;
            double scrollOffsetX = 0;
            // When the target equals lastIndex, scrolling goes to the maximum offsets.
            if (lastIndex == m_ScrollPosIndex)
            {
                scrollOffset = _scrollViewer.ScrollableHeight;
                scrollOffsetX = _scrollViewer.ScrollableWidth;
            }
            else
            {
                if (m_ScrollPosIndex >= visibleIndex.Key && m_ScrollPosIndex <= visibleIndex.Value)
                {
                    return true;
                }
            }
            int itemCountPerCol = GetItemCountPerCol();

            int finalPosIndex = m_ScrollPosIndex;
            if (ThumbnailItemStyle != ItemStyle.Wrap)
            {
                // In list styles, a target at or just before the bottom of the visible range
                // scrolls so it ends up two rows above the bottom: target 10 with 5 rows per view
                // scrolls to page 7's top. A negative result scrolls to the target itself.
                if (visibleIndex.Value <= m_ScrollPosIndex + 1)
                {
                    int scrollIndex = m_ScrollPosIndex - (itemCountPerCol - 2);
                    if (scrollIndex < 0)
                    {
                        scrollIndex = m_ScrollPosIndex;
                    }
                    finalPosIndex = scrollIndex;
                }
            }

            _scrollViewer.IsAnimate = isAnimate;
            if (_scrollViewer.AniVerticalScrollBar.IsVisible || !isAnimate)
            {
                Rect itemRect = panel.GetItemRect(finalPosIndex);
                // Wrap style scrolls only as far as needed to bring the page fully into view.
                if (ThumbnailItemStyle == ItemStyle.Wrap)
                {
                    if (_scrollViewer.VerticalScrollOffset > itemRect.Top)
                    {
                        _scrollViewer.TargetVerticalOffset = itemRect.Top;
                    }
                    else if (_scrollViewer.VerticalScrollOffset + _scrollViewer.ViewportHeight < itemRect.Bottom)
                    {
                        _scrollViewer.TargetVerticalOffset = _scrollViewer.TargetVerticalOffset + (itemRect.Bottom - (_scrollViewer.VerticalScrollOffset + _scrollViewer.ViewportHeight));
                    }
                }
                else
                {
                    if (scrollOffset == 0)
                    {
                        _scrollViewer.TargetVerticalOffset = itemRect.Top;
                    }
                    else
                    {
                        _scrollViewer.TargetVerticalOffset = scrollOffset;
                    }
                }
            }
            else
            {
                // Without a visible vertical scroll bar during an animated request, the offset
                // returns to 0.
                _scrollViewer.TargetVerticalOffset = 0;
            }
            if (_scrollViewer.AniHorizontalScrollBar.IsVisible)
            {
                Rect itemRect = panel.GetItemRect(finalPosIndex);
                if (ThumbnailItemStyle == ItemStyle.Wrap)
                {
                    if (_scrollViewer.HorizontalOffset > itemRect.Left)
                    {
                        _scrollViewer.TargetHorizontalOffset = itemRect.Left;
                    }
                    else if (_scrollViewer.HorizontalOffset + _scrollViewer.ViewportWidth < itemRect.Right)
                    {
                        _scrollViewer.TargetHorizontalOffset = _scrollViewer.TargetHorizontalOffset + (itemRect.Right - (_scrollViewer.HorizontalOffset + _scrollViewer.ViewportWidth));
                    }
                }
                else
                {
                    if (scrollOffsetX == 0)
                    {
                        _scrollViewer.TargetHorizontalOffset = itemRect.Left;
                    }
                    else
                    {
                        _scrollViewer.TargetHorizontalOffset = scrollOffsetX;
                    }
                }
            }
            else
            {
                _scrollViewer.TargetHorizontalOffset = 0;
            }

            return true;
        }

        /// <summary>
        /// Adds the placeholder once; later calls only refresh its page number.
        /// </summary>
        void AddNewItem()
        {
            if (!isExistNewItem)
            {
                HslThumbnailViewCtrlItem item = NewItem;
                item.TotalPageNumber = this.TotalPageNumber;
                AddItem(item);
                isExistNewItem = true;
            }
            else
            {
                if (newItem != null)
                {
                    newItem.TotalPageNumber = this.TotalPageNumber;
                }
            }
        }
        #endregion Event Core Function
        #endregion 이벤트 핸들링

        #region Enum
        /// <summary>
        /// Decides which hit test family runs and the caret orientation.
        /// </summary>
        public enum InsertBarStyle : int
        {
            Vertical = 0,
            Horizontal = 1,
        }

        public enum ItemStyle : int
        {
            Default = 0,
            Wrap = 1,
            Presenter = 2,
            ShowPreview = 3,
        }

        /// <summary>
        /// Paste option values stored through SetSmartTagData; PasteImage suppresses the smart tag.
        /// </summary>
        public enum PasteOption : int
        {
            ClipboardDataPasteOptionOriginal = 0,
            ClipboardDataPasteOptionCurrenTheme = 1,
            ClipboardDataPasteOptionOnlyText = 2,
            ClipboardDataPasteOptionPasteImage = 3,
        }
        #endregion Enum

    }
}
