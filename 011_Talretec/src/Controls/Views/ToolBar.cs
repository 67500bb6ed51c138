/*
 * Hosts a horizontal panel of toolbar widgets and moves the trailing ones into a drop-down submenu
 * whenever the toolbar is too narrow to show them all. Its children are created lazily from
 * XmlText through LazyViewCreater once the inner panel loads. When the last child has loaded,
 * every child's width is measured into childWidth, and from then on each size change, insert or
 * removal calls ResetSubmenu to shift items between the panel and the drop-down. Each item moved
 * across is converted between widget and menu-item form, and ChangeProperty restyles it for its
 * new container.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using System.Xml;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using System.IO;

namespace Talretec.Controls.Views
{
    /// <summary>툴바(구 명칭 : PopupToolBar)</summary>
    public sealed class ToolBar : Talretec.Controls.Widgets.Widget, ILazyView, IVisibilityObject
    {
        /// <summary>
        /// Native toolbar element, created lazily by GetImpl with mainPanel as its content.
        /// </summary>
        private ToolBarImpl impl;
        /// <summary>
        /// Horizontal panel holding the items that fit on the bar, created lazily by GetMainPanel.
        /// </summary>
        private StackPanelWidget mainPanel;

        /// <summary>
        /// Measured width (actual width plus left and right margins) of every item in display
        /// order: first the main panel items, then the overflowed submenu items. A position i at or
        /// past the main panel count maps to submenu index i minus that count. Null until the last
        /// child has loaded, which switches Insert and RemoveAt to width tracking.
        /// </summary>
        private List<double> childWidth;
        /// <summary>
        /// Width needed to show every item on the bar, including the scroll margin; kept current by
        /// Insert and RemoveAt adding or subtracting single item widths.
        /// </summary>
        private double contentWidth;

        private bool disposed;

        /// <summary>
        /// Items that did not fit on the bar, in the same order as the drop-down button's list,
        /// which is always changed alongside this one.
        /// </summary>
        private List<MenuItemBase> submenuItems;
        private List<MenuItemBase> SubmenuItems
        {
            get
            {
                if (submenuItems == null)
                {
                    submenuItems = new List<MenuItemBase>();
                }
                return submenuItems;
            }
        }

        /// <summary>하위 위젯 목록</summary>
        public List<Widget> Children
        {
            // Returns null until the main panel has been created. Overflowed submenu items are not
            // included.
            get
            {
                if (mainPanel == null)
                {
                    return null;
                }
                return this.mainPanel.Children;
            }
        }

        /// <summary>처음 화면을 출력할 때 자식 컨트롤들을 로드하는지 나타내는 값을 가져오거나 설정합니다.</summary>
        public bool IsAutoLoad
        {
            get;
            set;
        }

        /// <summary>HelpToolTip 객체 목록(Key : FrameworkElement, Value : HelpToolTip)</summary>
        public Dictionary<FrameworkElement, HelpToolTip> helpToolTips;

        #region Constructor/Destructor  

        /// <summary>
        /// Private so that instances are only built through Create, which runs Init after
        /// construction.
        /// </summary>
        private ToolBar(Engine engine) : base(engine)
        {

        }

        /// <summary>새로운 인스턴스를 생성합니다. </summary>
        public static ToolBar Create(Engine engine)
        {
            ToolBar obj = new ToolBar(engine);
            obj.Init();
            return obj;
        }

        /// <summary>
        /// Width -2 is the same value ChangeProperty gives buttons placed in the submenu. Auto
        /// loading is on unless a caller turns it off.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            /* 이 객체의 초기화 */
            this.Width = -2;
            helpToolTips = new Dictionary<FrameworkElement, HelpToolTip>();
            IsAutoLoad = true;
        }

        /// <summary>객체가 정리될 때 호출되며 메모리가 해제될 필요가 있음을 알림</summary>
        /// <param name="disposing">기능의 활성화 여부(true/false)</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call does nothing.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                /* 관리되는 리소스 해제 */
                UnregisterEvent();
                XmlText = null;
                LazyViewCreater = null;
                if (children != null)
                {
                    this.children.Clear();
                    this.children = null;
                }
                childWidth = null;
                if (mainPanel != null)
                {
                    this.mainPanel.Dispose();
                    this.mainPanel = null;
                }
                if (submenuItems != null)
                {
                    foreach (MenuItemBase item in submenuItems)
                    {
                        item.Dispose();
                    }
                    submenuItems.Clear();
                    submenuItems = null;
                }
                if (helpToolTips != null)
                {
                    helpToolTips.Clear();
                    helpToolTips = null;
                }
                Caption = null;
                Image = null;
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            /* 관리되지 않는 리소스 해제 */
            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Must run before mainPanel and impl are released, because it reads their children and the
        /// drop-down button to detach the handlers added in GetMainPanel, LoadChildren,
        /// lastChild_Loaded and GetImpl.
        /// </summary>
        private void UnregisterEvent()
        {
            if (mainPanel != null)
            {
                mainPanel.GetNativeImpl().Loaded -= new System.Windows.RoutedEventHandler(mainPanel_Loaded);
                if (mainPanel.Count > 0)
                {
                    // Removes the last-child handler from every panel child, since the child that
                    // received it is not tracked.
                    for (int i = 0; i < mainPanel.Count; i++)
                    {
                        ((mainPanel.GetAt(i) as View).GetNativeImpl()).Loaded -= new RoutedEventHandler(lastChild_Loaded);
                    }
                }
            }
            if (impl != null)
            {
                impl.SizeChanged -= new SizeChangedEventHandler(impl_SizeChanged);
                if (impl.PanelScroll != null && impl.PanelScroll.DownButtonImpl != null)
                {
                    impl.PanelScroll.DownButtonImpl.SubmenuOpened -= new RoutedEventHandler(DownButtonImpl_SubmenuOpened);
                }
            }
            VisibilityChanged.Dispose();
        }
        #endregion

        #region implementation ITalretecWidget
        /// <summary>
        /// Checks this toolbar, then the main panel, then the overflowed submenu items. Items moved
        /// into the submenu are no longer in the main panel, so they are only found through this
        /// last step.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (Id == id)
            {
                return this;
            }
            ITalretecView findView = GetMainPanel().Find(id, descendant);
            if (findView != null)
            {
                return findView;
            }
            foreach (MenuItemBase item in SubmenuItems)
            {
                if (item.Id == id)
                {
                    return item;
                }
                if (descendant)
                {
                    ITalretecView submenuItemView = item.Find(id, descendant);
                    if (submenuItemView != null)
                    {
                        return submenuItemView;
                    }
                }
            }
            return null;
        }

        /// <summary>속성이 변해서 갱신 해야할 때 호출</summary>
        /// <param name="flag">변경속성</param>
        public override void Update(int flag)
        {
            // Hidden toolbars skip the refresh entirely.
            if (Visibility != AttrType.Visibility.Visible)
            {
                return;
            }
            GetMainPanel().Update(flag);

            // Submenu items are refreshed only while the drop-down is open; closed ones are
            // brought up to date by DownButtonImpl_SubmenuOpened when it next opens.
            if (GetImpl().PanelScroll != null && (GetImpl().PanelScroll.DownButtonImpl != null && GetImpl().PanelScroll.DownButtonImpl.IsSubmenuOpen))
            {
                foreach (var item in SubmenuItems)
                {
                    item.Update(flag);
                }
            }
        }

        /// <summary>엔진 객체 가져오기</summary>
        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion

        #region ILazyViewWidget  멤버

        /// <summary>XML 문자열</summary>
        public string XmlText
        {
            get;
            set;
        }

        /// <summary>ILazyViewCreater 속성을 가져오거나 설정합니다.</summary>
        public ILazyViewCreater LazyViewCreater
        {
            get;
            set;
        }

        /// <summary>
        /// Backing list for the ILazyView children, created on first access.
        /// </summary>
        List<View> children;
        /// <summary>하위 객체(View) 목록</summary>
        List<View> ILazyView.Children
        {
            get
            {
                if (children == null)
                {
                    children = new List<View>();
                }
                return this.children;
            }
        }

        /// <summary>텍스트(버튼의 텍스트 등)</summary>
        public string Caption
        {
            get;
            set;
        }

        /// <summary>객체 보이기 속성 설정과 가져오기</summary>
        public AttrType.Visibility VisibilityStatus
        {
            get
            {
                return Visibility;
            }
            set
            {
                // The old value is kept so the event and the RecentManager record only happen on a
                // real change.
                AttrType.Visibility backupVisibility = Visibility;
                Visibility = value;
                if (backupVisibility != value)
                {
                    if (VisibilityChanged != null)
                    {
                        VisibilityChanged(this, EventArgs.Empty);
                    }
                    bool isVisible = (value == AttrType.Visibility.Visible);
                    // Records with RecentManager whether the toolbar with this Id is now shown.
                    Engine.RecentManager.SetToolBarVisibility(Id, isVisible);
                }
            }
        }

        private Image image;

        /// <summary>입력의 이미지(버튼의 이미지 등)</summary>
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                // Assigning the same image again neither disposes it nor raises its RefCount.
                if(image != value)
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    image = value;
                    if (image != null)
                    {
                        ++image.RefCount;
                    }
                }
            }
        }

        /// <summary>비활성화 여부 속성 설정과 가져오기</summary>
        public bool IsDisabled
        {
            get;
            set;
        }
        #endregion

        #region IVisibilityObject Members

        /// <summary>방문 객체 보이기 목록 삽입 이벤트</summary>
        public event EventHandler VisibilityChanged;

        /// <summary>비쥬얼 요소를 보여주기 전 객체 업데이트</summary>
        public bool OnBeforeShowVisibilityStatus()
        {
            // Always allows the toolbar to be shown.
            return true;
        }
        #endregion

        #region main panel

        /// <summary>
        /// Runs when the inner panel enters the visual tree; with IsAutoLoad off, children must be
        /// loaded by an explicit LoadChildren call.
        /// </summary>
        private void mainPanel_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAutoLoad)
            {
                LoadChildren();
            }
        }

        #endregion

        #region detect overflow

        /// <summary>
        /// Brings every overflowed item up to date at the moment the drop-down opens, since Update
        /// skips them while it is closed.
        /// </summary>
        private void DownButtonImpl_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            foreach (MenuItemBase item in SubmenuItems)
            {
                item.Update(-1);
            }
        }

        /// <summary>
        /// Called after all children have loaded, while every item is still on the main panel, so
        /// the list covers the full item set in order.
        /// </summary>
        private void ResetChildWidth()
        {
            int count = GetMainPanel().Count;
            childWidth = new List<double>();
            for (int i = 0; i < count; i++)
            {
                FrameworkElement child = (GetMainPanel().GetAt(i) as View).GetNativeImpl();
                childWidth.Add(child.ActualWidth + child.Margin.Left + child.Margin.Right);
            }
            // The scroll margin is added so contentWidth can be compared with the toolbar width in
            // ResetSubmenu.
            contentWidth = GetMainPanel().GetNativeImpl().ActualWidth + GetImpl().GetPanelScrollMargin();
        }

        /// <summary>
        /// Only horizontal size changes affect which items fit.
        /// </summary>
        private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                ResetSubmenu();
            }
        }

        /// <summary>
        /// Rebalances items between the main panel and the drop-down so the visible items fit in
        /// ActualWidth.
        /// </summary>
        private void ResetSubmenu()
        {
            // Does nothing before the panel is loaded and the widths are measured, or when the
            // scroll part has no drop-down button.
            if (!GetMainPanel().GetNativeImpl().IsLoaded || childWidth == null)
            {
                return;
            }
            if (GetImpl().PanelScroll == null || GetImpl().PanelScroll.DownButtonImpl == null)
            {
                return;
            }
            int count = GetMainPanel().Count;
            // Current width of the visible items, not the total content width.
            double mainPanelWidth = GetMainPanel().ActualWidth + GetImpl().GetPanelScrollMargin();
            double actualWidth = ActualWidth;
            // Everything fits, for example contentWidth 280 in a 300 wide toolbar: every submenu
            // item returns to the end of the panel in order and the scroll button is hidden.
            if (contentWidth <= actualWidth)
            {
                int subItemCountForMove = 0;
                while (SubmenuItems.Count > 0)
                {
                    MenuItemBase submenuItem = SubmenuItems[0];
                    SubmenuItems.Remove(submenuItem);
                    GetImpl().PanelScroll.DownButtonImpl.Detach(submenuItem.GetNativeImpl());
                    GetImpl().PanelScroll.DownButtonImpl.IsClearedForMeasure = true;
                    Widget widget = MenuItemBase.ToWidget(submenuItem);
                    // The item is restyled for the bar before it is added, so it is first updated
                    // in its bar form.
                    ChangeProperty(widget, false);
                    GetMainPanel().Add(widget);
                    widget.Update(-1);
                    subItemCountForMove++;
                }
                GetImpl().ShowPanelScroll(false);
            }
            else
            {
                // Otherwise the scroll button is shown, and its width is taken from the space left
                // for items.
                GetImpl().ShowPanelScroll(true);
                actualWidth -= GetImpl().GetButtonWidth();
                // If there is room to spare, items are pulled back from the front of the submenu
                // while they still fit. Say the space is 300 minus a 24 wide button, leaving 276,
                // and the panel is 200 wide: the next item of width 50 brings it to 250 and moves,
                // but a following 40 would make 290 and stops the loop.
                if (mainPanelWidth < actualWidth)
                {
                    int childWidthCount = GetMainPanel().Count;

                    int subItemCountForMove = 0;
                    while (SubmenuItems.Count > 0)
                    {
                        MenuItemBase submenuItem = SubmenuItems[0];
                        // childWidthCount starts at the panel count, so it indexes the first
                        // submenu item's width and advances with each item moved.
                        mainPanelWidth += childWidth[childWidthCount++];
                        if (mainPanelWidth > actualWidth)
                        {
                            break;
                        }

                        SubmenuItems.Remove(submenuItem);
                        GetImpl().PanelScroll.DownButtonImpl.Detach(submenuItem.GetNativeImpl());
                        GetImpl().PanelScroll.DownButtonImpl.IsClearedForMeasure = true;
                        Widget widget = MenuItemBase.ToWidget(submenuItem);
                        ChangeProperty(widget, false);
                        GetMainPanel().Add(widget);
                        widget.Update(-1);
                        subItemCountForMove++;
                    }
                }
                else
                {
                    // Too wide: items are taken from the end of the panel until it fits. With a
                    // panel of 320 against a limit of 276, removing trailing items of 30 and 25
                    // leaves 265 and stops.
                    for (int i = GetMainPanel().Count - 1; i >= 0; i--)
                    {
                        Widget child = (Widget)GetMainPanel().GetAt(i);
                        if (mainPanelWidth <= actualWidth)
                        {
                            break;
                        }
                        mainPanelWidth -= childWidth[i];
                        GetMainPanel().Detach(child);
                        ChangeProperty(child, true);
                        MenuItemBase submenuItem = MenuItemBase.ToMenuItem(child);
                        // Inserted at the front so the submenu keeps the same order the items had
                        // on the bar.
                        SubmenuItems.Insert(0, submenuItem);
                        GetImpl().PanelScroll.DownButtonImpl.Insert(0, submenuItem.GetNativeImpl() as MenuItemBaseImpl);
                        GetImpl().PanelScroll.DownButtonImpl.IsClearedForMeasure = true;
                    }
                }
            }
        }
        #endregion

        #region PanelWidget Functions

        /// <summary>
        /// Index -1 tells Insert to append.
        /// </summary>
        public void Add(Widget widget)
        {
            Insert(-1, widget);
        }

        /// <summary>
        /// Index -1 or any index past the measured items appends. Null widgets are ignored.
        /// </summary>
        public void Insert(int index, Widget widget)
        {
            if (widget == null)
            {
                return;
            }
            // Before widths are measured the widget goes straight into the main panel, with no
            // conversion or overflow handling.
            if (childWidth != null)
            {
                double width = widget.ActualWidth + widget.Margin.Left + widget.Margin.Right;
                if (index == -1 || childWidth.Count <= index)
                {
                    childWidth.Add(width);
                    contentWidth += width;
                    // While anything has overflowed, an appended item belongs after the overflowed
                    // ones, so it goes to the end of the submenu instead of the bar.
                    if (0 < SubmenuItems.Count)
                    {
                        ChangeProperty(widget, true);
                        MenuItemBase submenuItem = MenuItemBase.ToMenuItem(widget);
                        SubmenuItems.Add(submenuItem);
                        GetImpl().PanelScroll.DownButtonImpl.Add(submenuItem.GetNativeImpl() as MenuItemBaseImpl);
                        GetImpl().PanelScroll.DownButtonImpl.IsClearedForMeasure = true;
                    }
                    else
                    {
                        // Menu-item forms are converted to a widget before being placed on the
                        // bar.
                        if (widget is MenuItemBase)
                        {
                            widget = MenuItemBase.ToWidget(widget as MenuItemBase);
                        }
                        ChangeProperty(widget, false);
                        GetMainPanel().Add(widget);
                        // The new item may push trailing items into the submenu.
                        ResetSubmenu();
                    }
                }
                else
                {
                    childWidth.Insert(index, width);
                    contentWidth += width;
                    if (0 < SubmenuItems.Count)
                    {
                        // Positions inside the main panel insert there and rebalance; later
                        // positions fall inside the submenu. With 5 items on the bar and 3 in the
                        // submenu, index 6 becomes submenu index 1.
                        if (index < GetMainPanel().Count)
                        {
                            if (widget is MenuItemBase)
                            {
                                widget = MenuItemBase.ToWidget(widget as MenuItemBase);
                            }
                            ChangeProperty(widget, false);
                            GetMainPanel().Insert(index, widget);
                            ResetSubmenu();
                        }
                        else
                        {
                            // Goes straight into the drop-down without a rebalance, restyled as a
                            // submenu item.
                            ChangeProperty(widget, true);
                            MenuItemBase submenuItem = MenuItemBase.ToMenuItem(widget);
                            SubmenuItems.Insert(index - GetMainPanel().Count, submenuItem);
                            GetImpl().PanelScroll.DownButtonImpl.Insert(index - GetMainPanel().Count, submenuItem.GetNativeImpl() as MenuItemBaseImpl);
                            GetImpl().PanelScroll.DownButtonImpl.IsClearedForMeasure = true;
                        }
                    }
                    else
                    {
                        if (widget is MenuItemBase)
                        {
                            widget = MenuItemBase.ToWidget(widget as MenuItemBase);
                        }
                        ChangeProperty(widget, false);
                        GetMainPanel().Insert(index, widget);
                        ResetSubmenu();
                    }
                }
            }
            else
            {
                GetMainPanel().Insert(index, widget);
            }
        }

        public ITalretecWidget GetAt(int index)
        {
            return GetMainPanel().GetAt(index);
        }

        public int Count()
        {
            return GetMainPanel().Count;
        }

        /// <summary>
        /// Before widths are measured the removal goes straight to the main panel and the method
        /// returns false. Afterwards, an index outside the measured items returns false and changes
        /// nothing.
        /// </summary>
        public bool RemoveAt(int index)
        {
            if (childWidth == null)
            {
                GetMainPanel().RemoveAt(index);
            }
            else if (index >= 0 && index < childWidth.Count)
            {
                // The width is dropped first so contentWidth and childWidth match the remaining
                // items.
                contentWidth -= childWidth[index];
                childWidth.RemoveAt(index);
                if (index < GetMainPanel().Count)
                {
                    GetMainPanel().RemoveAt(index);
                }
                else
                {
                    // Indexes past the main panel are mapped into the submenu and its drop-down
                    // list.
                    SubmenuItems.RemoveAt(index - GetMainPanel().Count);
                    GetImpl().PanelScroll.DownButtonImpl.RemoveAt(index - GetMainPanel().Count);
                    GetImpl().PanelScroll.DownButtonImpl.IsClearedForMeasure = true;
                }
                ResetSubmenu();
                return true;
            }
            return false;
        }
        #endregion

        #region StackPanelWidget GetMainPanel()

        /// <summary>
        /// Vert false lays the items out in a row. The Loaded handler starts lazy child loading
        /// when the panel appears.
        /// </summary>
        private StackPanelWidget GetMainPanel()
        {
            if (this.mainPanel == null)
            {
                this.mainPanel = StackPanelWidget.Create(this.Engine);
                this.mainPanel.Vert = false;
                this.mainPanel.GetNativeImpl().Loaded += new System.Windows.RoutedEventHandler(mainPanel_Loaded);
            }
            return this.mainPanel;
        }
        #endregion

        #region LoadChild()

        /// <summary>
        /// Needs LazyViewCreater to be set whenever XmlText is not empty; an empty or null XmlText
        /// loads nothing.
        /// </summary>
        public void LoadChildren()
        {
            if (!string.IsNullOrEmpty(XmlText))
            {
                LazyViewCreater.CreateChildViews(this, ContainerType.ToolBar);
                // Widths can only be measured after layout, so the last child's Loaded event is
                // used to signal that all children are ready.
                if (0 < GetMainPanel().Count)
                {
                    (GetMainPanel().GetAt(GetMainPanel().Count - 1) as Widget).GetNativeImpl().Loaded += new System.Windows.RoutedEventHandler(lastChild_Loaded);
                }
            }
        }

        /// <summary>
        /// If the scroll part is not available yet, the handler stays attached and runs again on
        /// the next Loaded.
        /// </summary>
        private void lastChild_Loaded(object sender, RoutedEventArgs e)
        {
            if (GetImpl().PanelScroll != null)
            {
                (sender as FrameworkElement).Loaded -= new RoutedEventHandler(lastChild_Loaded);
                // Measures before rebalancing, because ResetSubmenu returns early while childWidth
                // is null.
                ResetChildWidth();
                ResetSubmenu();
                // The drop-down hook is added only here, after the first rebalance.
                GetImpl().PanelScroll.DownButtonImpl.SubmenuOpened += new RoutedEventHandler(DownButtonImpl_SubmenuOpened);
            }
        }

        #endregion

        /// <summary>
        /// Creating the native toolbar also creates the main panel as its content and starts
        /// watching its size.
        /// </summary>
        private ToolBarImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ToolBarImpl(this.Engine);
                this.impl.Content = this.GetMainPanel().GetNativeImpl();
                this.impl.SizeChanged += new SizeChangedEventHandler(impl_SizeChanged);
            }
            return this.impl;
        }

        /// <summary>
        /// Restyles a widget for the drop-down when isPopup is true, or for the bar otherwise.
        /// Widgets other than buttons, separators and widget menu items are left unchanged.
        /// </summary>
        private void ChangeProperty(Widget widget, bool isPopup)
        {
            if (widget is Button)
            {
                Button button = widget as Button;
                if (isPopup)
                {
                    button.ContainerType = ContainerType.Submenu;
                    button.Width = -2;
                    // A button's HelpToolTip is saved, keyed by its native element, when it first
                    // moves into the submenu, so it can be restored when the button returns to the
                    // bar.
                    if (!helpToolTips.ContainsKey(button.GetNativeImpl()))
                    {
                        object helpToolTip = System.Windows.Controls.ToolTipService.GetToolTip(widget.GetNativeImpl());
                        if (helpToolTip is HelpToolTip)
                        {
                            helpToolTips.Add(button.GetNativeImpl(), helpToolTip as HelpToolTip);
                        }
                    }
                }
                else
                {
                    button.ContainerType = ContainerType.ToolBar;
                    button.Width = -1;
                    // The saved tooltip is put back only if the button no longer carries a
                    // HelpToolTip.
                    if (helpToolTips.ContainsKey(button.GetNativeImpl()) && !(System.Windows.Controls.ToolTipService.GetToolTip(widget.GetNativeImpl()) is HelpToolTip))
                    {
                        HelpToolTip helpToolTip = null;
                        if (helpToolTips.TryGetValue(widget.GetNativeImpl(), out helpToolTip))
                        {
                            System.Windows.Controls.ToolTipService.SetToolTip(widget.GetNativeImpl(), helpToolTip);
                        }
                    }
                }
            }
            else
            {
                if (widget is Separator)
                {
                    Separator separator = widget as Separator;
                    // A separator's Vert value is flipped between the drop-down list and the row
                    // of the bar.
                    if (isPopup)
                    {
                        separator.Vert = false;
                    }
                    else
                    {
                        separator.Vert = true;
                    }
                }
                else
                {
                    if (widget is WidgetMenuItem)
                    {
                        WidgetMenuItem widgetMenuItem = widget as WidgetMenuItem;
                        if (isPopup)
                        {
                            widgetMenuItem.ContainerType = ContainerType.Submenu;
                        }
                        else
                        {
                            widgetMenuItem.ContainerType = ContainerType.ToolBar;
                        }
                    }
                }
            }
        }

        #region bool IsUsable()
        /// <summary>객체 사용 가능 여부</summary>
        public bool IsUsable()
        {
            // The toolbar always reports itself as usable.
            return true;
        }
        #endregion
    }
}
