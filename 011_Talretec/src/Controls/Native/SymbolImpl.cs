/*
 * A templated WPF control that shows a grid or strip of symbol items through an inner
 * SymbolPanelImpl and pops up an enlarged copy of the selected item. Until OnApplyTemplate finds
 * the panel, most settings are held in private fields. Afterwards the same properties read and
 * write the panel, and OnApplyTemplate pushes the held values across. Panel and popup input is
 * relayed as this control's own events (Commanding, ItemKeyDown, selection, clicks, drops). Mouse
 * moves, selection changes and scrolling decide whether the zoom popup opens, moves or closes.
 * MeasureOverride and CalcSize size the control from row and column counts, and Dispose detaches
 * the handlers before dropping its references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Border = System.Windows.Controls.Border;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 码表控件
    /// </summary>
    [TemplatePart(Name = "PART_Root", Type = typeof(Border))]
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(ScrollViewer))]
    [TemplatePart(Name = "PART_SymbolPanel", Type = typeof(SymbolPanelImpl))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_Zoom", Type = typeof(Border))]
    [TemplatePart(Name = "PART_ZoomText", Type = typeof(TextBlock))]
    public class SymbolImpl : Control, IDisposable, IEventLocker, IMeasureSupportable, IAutomationPeerImpl
    {
        #region 成员
        /// <summary>
        /// Root border from the template; CalcSize reads its border thickness and margin whenever
        /// the panel exists.
        /// </summary>
        private Border partRoot;
        private SymbolPanelImpl panel;
        /// <summary>
        /// Popup that hosts the enlarged item; its Tag holds the index it was last opened for, and
        /// the zoom and popup handlers return early while it is null.
        /// </summary>
        private Popup popup;
        /// <summary>
        /// Border behind the enlarged text; ShowZoom sets its width, height and background each
        /// time it opens the popup.
        /// </summary>
        private Border zoom;
        private TextBlock zoomText;

        /// <summary>
        /// Created in the constructor and attached to zoomText in OnApplyTemplate. ShowZoom sets
        /// its X to centre text whose measured width is zero, and resets X to 0 otherwise.
        /// </summary>
        private TranslateTransform translateTransform;
        #endregion

        #region 依赖属性
        /// <summary>
        /// 项目是否存在属性
        /// </summary>
        public static readonly DependencyProperty HasItemProperty = DependencyProperty.Register("HasItem", typeof(bool), typeof(SymbolImpl), new PropertyMetadata(false));
        #endregion

        #region 属性
        /// <summary>
        /// 得到Symbol面板
        /// </summary>
        public SymbolPanelImpl Panel
        {
            get { return panel; }
        }
        /// <summary>
        /// Supplies the skin dictionary that CalcSize reads for the scroll bar width and margin;
        /// set by the constructor and cleared on dispose.
        /// </summary>
        private Engine Engine { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// 项目是否存在,判断不存在时，需要做视图状态管理
        /// </summary>
        public bool HasItem
        {
            get { return (bool)GetValue(HasItemProperty); }
            set { SetValue(HasItemProperty, value); }
        }
        /// <summary>
        /// Held until the panel exists. The getter's fallback reads Value directly, so without a
        /// panel it needs a prior set.
        /// </summary>
        private ContainerType? containerType = null;
        /// <summary>
        /// 容器类型
        /// </summary>
        public ContainerType ContainerType
        {
            get
            {
                if (panel != null)
                    return panel.ContainerType;
                else
                    return this.containerType.Value;
            }
            set
            {
                containerType = value;
                if (panel != null)
                    panel.ContainerType = value;
            }
        }
        /// <summary>
        /// The list this control owns: replacing it through the setter, or disposing the control,
        /// disposes the previous list.
        /// </summary>
        private Talretec.Foundation.Interface.ISymbolItems items = null;
        /// <summary>
        /// 项目
        /// </summary>
        public Talretec.Foundation.Interface.ISymbolItems Items
        {
            // Once the panel exists this reads the panel's list, while the setter compares,
            // disposes and subscribes through the held field.
            get
            {
                if (panel != null)
                    return panel.Items;
                else
                    return items;
            }
            set
            {
                // Only a different instance causes the old list to be disposed; assigning the same
                // instance keeps it alive.
                if (items != value)
                {
                    if (items != null)
                    {
                        items.Dispose();
                        items = null;
                    }
                    items = value;
                }
                // The Removed subscription recomputes HasItem when entries are deleted later, for
                // example through RemoveAt.
                if (items != null)
                {
                    items.Removed += new EventHandler(SymbolImpl_Items_Removed);
                }
                // HasItem is false for a null list and for a list with 0 entries; it drives the
                // empty-state view.
                HasItem = (items != null && items.Count > 0);
                if (panel != null)
                {
                    // The zoom is closed before the panel gets the new list, so the popup cannot
                    // keep showing text from the old list.
                    ShowZoom(false);
                    panel.Items = value;
                }
            }
        }

        /// <summary>
        /// Recomputes through the Items getter, which reads the panel's list when the panel exists.
        /// </summary>
        private void SymbolImpl_Items_Removed(object sender, EventArgs e)
        {
            HasItem = (Items != null && Items.Count > 0);
        }
        /// <summary>
        /// Held selection; while it is null and there is no panel, reads return -1.
        /// </summary>
        private int? selectedIndex;
        /// <summary>
        /// 选中插入号
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (panel != null)
                    return panel.SelectedIndex;
                else
                {
                    if (selectedIndex == null)
                        return -1;
                    return selectedIndex.Value;
                }
            }
            set
            {
                // An index at or beyond the item count becomes -1, meaning no selection. For
                // example, with 5 items a value of 5 or 7 becomes -1, while 4 is kept. Negative
                // values are not changed here.
                if (Items != null && Items.Count <= value)
                    value = -1;
                selectedIndex = value;
                // Scrolling is requested before the panel receives the index; ScrollToItem does
                // nothing until the panel exists.
                if (selectedIndex != null && selectedIndex != -1)
                    ScrollToItem(selectedIndex.Value);
                if (panel != null)
                    panel.SelectedIndex = value;
            }
        }
        /// <summary>
        /// Held grid flag; unlike the nullable fields, OnApplyTemplate always copies it to the
        /// panel.
        /// </summary>
        bool isGrid = false;
        /// <summary>
        /// 是否网格显示
        /// </summary>
        public bool IsGrid
        {
            get
            {
                if (panel != null)
                    return panel.IsGrid;
                else
                    return isGrid;
            }
            set
            {
                isGrid = value;
                if (panel != null)
                    panel.IsGrid = value;
            }
        }
        /// <summary>
        /// Held font size; without a panel an unset value reads as 0. ShowZoom multiplies the
        /// effective size by ZoomRatio for the enlarged text.
        /// </summary>
        private double? fontSize = null;
        /// <summary>
        /// 字号
        /// </summary>
        public double FontSize
        {
            get
            {
                if (panel != null)
                    return panel.FontSize;
                else
                {
                    if (fontSize != null)
                        return fontSize.Value;
                    return 0;
                }
            }
            set
            {
                fontSize = value;
                if (panel != null)
                    panel.FontSize = value;
            }
        }
        private FontFamily itemFontFamily;
        /// <summary>
        /// 字体族
        /// </summary>
        public FontFamily ItemFontFamily
        {
            get
            {
                if (panel != null)
                    return panel.ItemFontFamily;
                else
                    return itemFontFamily;
            }
            set
            {
                itemFontFamily = value;
                if (panel != null)
                    panel.ItemFontFamily = value;
            }
        }
        /// <summary>
        /// Without a panel an unset value reads as 1; the constructor sets 30. CalcSize,
        /// MeasureOverride and the zoom sizing all use it.
        /// </summary>
        private double? itemWidth = null;
        /// <summary>
        /// 宽度
        /// </summary>
        public double ItemWidth
        {
            get
            {
                if (panel != null)
                    return panel.ItemWidth;
                else
                {
                    if (itemWidth != null)
                        return itemWidth.Value;
                    return 1;
                }
            }
            set
            {
                itemWidth = value;
                if (panel != null)
                    panel.ItemWidth = value;
            }
        }
        /// <summary>
        /// Without a panel an unset value reads as 1; the constructor sets 30. It becomes the row
        /// height in CalcSize and, times ZoomRatio, the zoom height.
        /// </summary>
        private double? itemHeight = null;
        /// <summary>
        /// 高度
        /// </summary>
        public double ItemHeight
        {
            get
            {
                if (panel != null)
                    return panel.ItemHeight;
                else
                {
                    if (itemHeight != null)
                        return itemHeight.Value;
                    return 1;
                }
            }
            set
            {
                itemHeight = value;
                if (panel != null)
                    panel.ItemHeight = value;
            }
        }
        /// <summary>
        /// A column count of 0 means none is fixed. MeasureOverride then derives the columns from
        /// the width, IsSupportDefaultWidth reports false, and ScrollTop does not scroll.
        /// </summary>
        private int? colCount = null;
        /// <summary>
        /// 每行键数
        /// </summary>
        public int ColCount
        {
            get
            {
                if (panel != null)
                    return panel.ColCount;
                else
                {
                    if (colCount != null)
                        return colCount.Value;
                    return 0;
                }
            }
            set
            {
                colCount = value;
                if (panel != null)
                    panel.ColCount = value;
            }
        }
        /// <summary>
        /// A row count of 0 lets MeasureOverride derive the rows from the item count and the column
        /// count.
        /// </summary>
        private int? rowCount = null;
        /// <summary>
        /// 行数 
        /// </summary>
        public int RowCount
        {
            get
            {
                if (panel != null)
                    return panel.RowCount;
                else
                {
                    if (rowCount != null)
                        return rowCount.Value;
                    return 0;
                }
            }
            set
            {
                rowCount = value;
                if (panel != null)
                    panel.RowCount = value;
            }
        }
        private bool? isFixColCount = null;
        /// <summary>
        /// 是否按照列数表示列个数
        /// </summary>
        public bool IsFixColCount
        {
            get
            {
                if (panel != null)
                    return panel.IsFixColCount;
                else
                {
                    if (isFixColCount != null)
                        return isFixColCount.Value;
                    return false;
                }
            }
            set
            {
                isFixColCount = value;
                if (panel != null)
                    panel.IsFixColCount = value;
            }
        }
        /// <summary>
        /// 是否启用输入法放大功能
        /// </summary>
        public bool IsEnableZoom { get; set; }
        /// <summary>
        /// When dropping is enabled, ShowZoom(MouseEventArgs) leaves the popup as it is while the
        /// left button is held.
        /// </summary>
        private bool isEnableDrop = false;
        /// <summary>
        /// 是否支持拖拽效果
        /// </summary>
        public bool IsEnableDrop
        {
            get
            {
                if (panel != null)
                    return panel.IsEnableDrop;
                else
                    return isEnableDrop;
            }
            set
            {
                isEnableDrop = value;
                if (panel != null)
                    panel.IsEnableDrop = value;
            }
        }
        /// <summary>
        /// 设置禁止拖拽的索引
        /// </summary>
        public List<int> UnableDragIndexes
        {
            // Once the panel exists this reads and writes the panel's own list. Before that the
            // local list is used, and OnApplyTemplate hands it over.
            get
            {
                if (panel != null)
                    return panel.unableDragIndexes;
                else
                    return unableDragIndexes;
            }
            set
            {
                if (panel == null)
                {
                    unableDragIndexes = value;
                    return;
                }

                panel.unableDragIndexes = value;
            }
        }
        /// <summary>
        /// Starts empty. Dispose clears it and sets it to null, and OnApplyTemplate replaces a null
        /// list with a new empty one.
        /// </summary>
        private List<int> unableDragIndexes = new List<int>();
        /// <summary>
        /// 裁切放大字符串
        /// </summary>
        public string TrimZoomString { get; set; }
        /// <summary>
        /// 放大比
        /// </summary>
        public double ZoomRatio { get; set; }
        /// <summary>
        /// 水平方向布局
        /// </summary>
        public bool IsHoriz
        {
            // Copied to the panel only in OnApplyTemplate; ScrollToItem reads it to choose
            // horizontal or vertical scrolling.
            get { return (bool)GetValue(IsHorizProperty); }
            set { SetValue(IsHorizProperty, value); }
        }
        /// <summary>
        /// 水平方向布局
        /// </summary>
        public static readonly DependencyProperty IsHorizProperty = DependencyProperty.Register("IsHoriz", typeof(bool), typeof(SymbolImpl), new PropertyMetadata(false));

        /// <summary>
        /// SymbolImpl图形显示时的边框的可见性
        /// </summary>
        public bool IsBorderVisibility
        {
            get { return (bool)this.GetValue(IsBorderVisibilityProperty); }
            set { this.SetValue(IsBorderVisibilityProperty, value); }
        }

        /// <summary>
        /// SymbolImpl图形显示时的边框的可见性
        /// </summary>
        public static readonly DependencyProperty IsBorderVisibilityProperty = DependencyProperty.Register("IsBorderVisibility", typeof(bool), typeof(SymbolImpl), new PropertyMetadata(true));

        /// <summary>
        /// 放大Label是否锁定
        /// </summary>
        public bool IsZoomLock { get; set; }
        /// <summary>
        /// Held mouse-over flag; OnApplyTemplate always copies it to the panel.
        /// </summary>
        private bool isEnableMouseOver = false;
        /// <summary>
        /// 是否支持鼠标悬浮效果
        /// </summary>
        public bool IsEnableMouseOver
        {
            get
            {
                if (panel != null)
                    return panel.IsEnableMouseOver;
                else
                    return isEnableMouseOver;
            }
            set
            {
                isEnableMouseOver = value;
                if (panel != null)
                    panel.IsEnableMouseOver = value;
            }
        }
        /// <summary>
        /// 字符编码空时显示数据
        /// </summary>
        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        /// <summary>
        /// 空字符编码时显示数据
        /// </summary>
        public static readonly DependencyProperty EmptyTextProperty = DependencyProperty.Register("EmptyText", typeof(string), typeof(SymbolImpl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 是否通过键盘翻页
        /// </summary>
        public bool IsPageUpOrDown
        {
            // Not held locally: without a panel, reads return false and writes are dropped.
            // panel_SelectionChanged sets it back to false after each selection change.
            get
            {
                if (panel != null)
                {
                    return panel.IsPageUpOrDown;
                }
                
                return false;
            }
            set
            {
                if (panel != null)
                {
                    panel.IsPageUpOrDown = value;
                }
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 命令发出
        /// </summary>
        public event EventHandler Commanding;
        /// <summary>
        /// 拖拽数据
        /// </summary>
        public EventHandler<DropEventArgs> Droped;
        /// <summary>
        /// 按键按下
        /// </summary>
        public event KeyEventHandler ItemKeyDown;
        /// <summary>
        /// 项目选中变更
        /// </summary>
        public event SelectionChangedEventHandler ItemSelectionChanged;
        /// <summary>
        /// 双击Symbol项
        /// </summary>
        public event MouseButtonEventHandler ItemMouseDoubleClick;
        /// <summary>
        /// 右击Symbol项
        /// </summary>
        public event MouseButtonEventHandler ItemMouseRightBtnClick;
        #endregion

        #region 构造函数
        /// <summary>
        /// Points the default style key at this type, so the theme style supplying the PART_
        /// template parts is looked up for SymbolImpl.
        /// </summary>
        static SymbolImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SymbolImpl), new FrameworkPropertyMetadata(typeof(SymbolImpl)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SymbolImpl(Engine engine)
        {
            // These setters run before any template exists, so the values go into the held fields
            // and reach the panel in OnApplyTemplate. ZoomRatio 1.8 with 30-unit items gives a
            // zoom height of 54.
            this.Engine = engine;
            this.SelectedIndex = -1;
            this.ColCount = 0;
            this.RowCount = 0;
            this.IsFixColCount = false;
            this.ItemWidth = 30;
            this.ItemHeight = 30;
            this.TrimZoomString = String.Empty;
            this.ZoomRatio = 1.8;
            this.IsEnableMouseOver = false;
            // A single transform instance is kept for the control's lifetime and reused by every
            // ShowZoom call.
            this.translateTransform = new TranslateTransform();
        }
        #endregion

        #region  IDispose 接口public实现

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion;

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // Handlers are removed first because UnregisterEvent needs the popup and panel
                // references that are cleared below.
                UnregisterEvent();

                this.partRoot = null;

                if (panel != null)
                {
                    panel.Dispose();
                    panel = null;
                }

                if (popup != null)
                {
                    // The popup is closed before it is dropped, so no enlarged item stays on
                    // screen.
                    popup.IsOpen = false;
                    popup = null;
                }
                this.zoom = null;
                this.translateTransform = null;
                this.zoomText = null;
                this.Engine = null;
                this.containerType = null;
                // The owned list is disposed here, matching the Items setter, which disposes a
                // list it replaces.
                if (items != null)
                {
                    items.Dispose();
                    items = null;
                }
                this.fontSize = null;
                this.itemFontFamily = null;
                this.itemWidth = null;
                this.itemHeight = null;
                this.colCount = null;
                this.rowCount = null;
                this.isFixColCount = null;
                if (unableDragIndexes != null)
                {
                    unableDragIndexes.Clear();
                    unableDragIndexes = null;
                }
                this.TrimZoomString = null;
                this.EmptyText = null;
                this.automationPeer = null;
            }
            disposed = true;
        }

        /// <summary>
        /// Removes one subscription for each handler added in OnApplyTemplate: three on the popup
        /// and eleven on the panel and its scroll owner. It then calls Dispose on each public event
        /// delegate.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.popup != null)
            {
                popup.MouseLeftButtonDown -= new MouseButtonEventHandler(popup_MouseLeftButtonDown);
                popup.MouseRightButtonUp -= new MouseButtonEventHandler(popup_MouseRightButtonUp);
                popup.MouseLeave -= new MouseEventHandler(popup_MouseLeave);
            }
            if (this.panel != null)
            {
                panel.ScrollOwner.ScrollChanged -= new ScrollChangedEventHandler(ScrollOwner_ScrollChanged);
                panel.KeyDown -= new KeyEventHandler(panel_KeyDown);
                panel.SelectionChanged -= new SelectionChangedEventHandler(panel_SelectionChanged);
                panel.MouseLeave -= new MouseEventHandler(panel_MouseLeave);
                panel.MouseMove -= new MouseEventHandler(panel_MouseMove);
                panel.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(panel_IsVisibleChanged);
                panel.DragStarting -= new EventHandler<DropEventArgs>(panel_DragStarting);
                panel.Droped -= new EventHandler<DropEventArgs>(panel_Droped);
                panel.MouseUp -= new MouseButtonEventHandler(panel_MouseUp);
                panel.ItemMouseDoubleClick -= new MouseButtonEventHandler(panel_ItemMouseDoubleClick);
                panel.ItemMouseRightBtnClick -= new MouseButtonEventHandler(panel_ItemMouseRightBtnClick);

            }
            this.Commanding.Dispose();
            this.ItemKeyDown.Dispose();
            this.ItemSelectionChanged.Dispose();
            this.ItemMouseDoubleClick.Dispose();
            this.ItemMouseRightBtnClick.Dispose();
            this.Droped.Dispose();
        }

        #region 接口IEventLocker实现
        /// <summary>
        /// 是否事件锁定
        /// </summary>
        public bool IsEventLock
        {
            get;
            set;
        }
        #endregion

        #region 接口IMeasureSupportable实现
        /// <summary>
        /// Chooses the sizing path in MeasureOverride, and in DialogDefault lets CalcSize add room
        /// for the scroll bar.
        /// </summary>
        private MeasureMode measureMode;
        /// <summary>
        /// 测量方式
        /// </summary>
        public MeasureMode MeasureMode
        {
            get { return measureMode; }
            set { measureMode = value; }
        }

        /// <summary>
        /// 是否支持根据内部定制进行默认大小处理
        /// </summary>
        public bool IsSupportDefaultWidth
        {
            // True only when ColCount is nonzero; a count of 0 (nothing fixed) returns false.
            get
            {
                if (this.ColCount == 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 是否支持自动调整容器大小
        /// </summary>
        public bool IsResizeable
        {
            get
            {
                // Always false; this control never asks to resize its container.
                return false;
            }
        }
        #endregion

        #region 接口IAutomationImpl实现
        private AutomationPeer automationPeer;
        /// <summary>
        /// OnCreateAutomationPeer
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created once, and later calls return the same instance; Dispose drops
            // it.
            if (this.automationPeer == null)
                automationPeer = new SymbolImplAutomationPeer(this);
            return automationPeer;
        }
        #endregion

        #region 接口IMnenonic实现
        /// <summary>
        /// 助记符
        /// </summary>
        public string Mnemonic
        {
            get;
            set;
        }
        #endregion
        #region 模板事件处理
        /// <summary>
        /// 应用模版处理
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Parts are fetched with as-casts. The panel, popup and scroll viewer are used right
            // away, so the template needs those parts with the declared types.
            this.partRoot = this.GetTemplateChild("PART_Root") as Border;
            this.panel = this.GetTemplateChild("PART_SymbolPanel") as SymbolPanelImpl;
            // Values held while no panel existed are copied across. Nullable fields are copied
            // only when set, so unset ones leave the panel's own defaults.
            this.panel.IsGrid = this.isGrid;
            this.panel.IsHoriz = this.IsHoriz;
            // Gives the panel a back reference to this control.
            this.panel.SymbolImpl = this;
            if (this.selectedIndex != null)
                this.panel.SelectedIndex = this.selectedIndex.Value;
            if (this.fontSize != null)
                this.panel.FontSize = this.fontSize.Value;
            if (itemFontFamily != null)
                this.panel.ItemFontFamily = itemFontFamily;
            if (this.items != null)
                this.panel.Items = this.items;
            if (this.itemWidth != null)
                this.panel.ItemWidth = this.itemWidth.Value;
            if (this.itemHeight != null)
                this.panel.ItemHeight = this.itemHeight.Value;
            if (this.colCount != null)
                this.panel.ColCount = this.colCount.Value;
            if (this.rowCount != null)
                this.panel.RowCount = this.rowCount.Value;
            if (this.isFixColCount != null)
                this.panel.IsFixColCount = this.isFixColCount.Value;
            if (this.containerType != null)
                this.panel.ContainerType = this.containerType.Value;
            // TabIndex is copied once here; later changes to this control's TabIndex do not reach
            // the panel.
            panel.TabIndex = this.TabIndex;

            // A null list, as left by Dispose, is replaced by an empty one, so the panel always
            // gets a list.
            this.panel.unableDragIndexes = unableDragIndexes == null ? new List<int>() : unableDragIndexes;
            this.panel.IsEnableDrop = this.isEnableDrop;
            this.panel.IsEnableMouseOver = this.isEnableMouseOver;
            this.popup = this.GetTemplateChild("PART_Popup") as Popup;
            // Popup mouse input is forwarded to the panel, so clicks on the enlarged item are
            // handled by the panel's own processing.
            this.popup.MouseLeftButtonDown += new MouseButtonEventHandler(popup_MouseLeftButtonDown);
            this.popup.MouseRightButtonUp += new MouseButtonEventHandler(popup_MouseRightButtonUp);
            this.popup.MouseLeave += new MouseEventHandler(popup_MouseLeave);
            this.zoom = this.GetTemplateChild("PART_Zoom") as Border;
            this.zoomText = this.GetTemplateChild("PART_ZoomText") as TextBlock;
            // The shared transform lets ShowZoom shift the zoom text without replacing its
            // RenderTransform.
            if (zoomText != null)
                zoomText.RenderTransform = this.translateTransform;
            var sc = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            // ScrollOwner is assigned before ScrollChanged is subscribed, because that event is
            // reached through the panel's ScrollOwner.
            this.panel.ScrollOwner = sc;
            this.panel.ScrollOwner.ScrollChanged += new ScrollChangedEventHandler(ScrollOwner_ScrollChanged);
            panel.KeyDown += new KeyEventHandler(panel_KeyDown);
            this.panel.SelectionChanged += new SelectionChangedEventHandler(panel_SelectionChanged);
            this.panel.MouseLeave += new MouseEventHandler(panel_MouseLeave);
            this.panel.MouseMove += new MouseEventHandler(panel_MouseMove);
            this.panel.IsVisibleChanged += new DependencyPropertyChangedEventHandler(panel_IsVisibleChanged);
            this.panel.DragStarting += new EventHandler<DropEventArgs>(panel_DragStarting);
            this.panel.Droped += new EventHandler<DropEventArgs>(panel_Droped);
            this.panel.MouseUp += new MouseButtonEventHandler(panel_MouseUp);
            this.panel.ItemMouseDoubleClick += new MouseButtonEventHandler(panel_ItemMouseDoubleClick);
            this.panel.ItemMouseRightBtnClick += new MouseButtonEventHandler(panel_ItemMouseRightBtnClick);
        }

        /// <summary>
        /// Hiding the panel also closes an open zoom, so the popup does not remain over a hidden
        /// list.
        /// </summary>
        private void panel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.popup == null)
                return;
            if (!panel.IsVisible && popup.IsOpen)
                this.popup.IsOpen = false;
        }

        /// <summary>
        /// Keeps an open zoom over its item while scrolling by moving the placement rectangle to
        /// the selected item's current rectangle. This runs only when the held selectedIndex is
        /// above zero.
        /// </summary>
        private void ScrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (this.popup == null)
                return;
            if (popup.IsOpen)
            {
                if (0 < this.selectedIndex)
                    popup.PlacementRectangle = this.panel.GetItemRect(this.SelectedIndex);
            }

        }
        #endregion
        #region  私有方法
        /// <summary>
        /// 计算大小
        /// </summary>
        /// <param name="rowCount">行数</param>
        /// <param name="colCount">列数</param>
        /// <returns>大小</returns>
        public Size CalcSize(int rowCount, int colCount)
        {
            // Starts from the cell grid: for example, 2 rows, 3 columns and 30 by 30 items give 90
            // by 60. Without a panel that is the result.
            Size size = new Size(colCount * this.ItemWidth, rowCount * this.ItemHeight);
            if (this.panel == null)
                return size;
            // In DialogDefault, with the vertical scroll bar not disabled and the skin defining
            // _ScrollBar.Margin, the width gains the scroll bar width plus its left and right
            // margin. The width key is read as soon as the margin key exists.
            if (this.MeasureMode == MeasureMode.DialogDefault &&
                 this.panel.ScrollOwner.VerticalScrollBarVisibility != ScrollBarVisibility.Disabled &&
                 this.Engine.SkinManager.Dic.Contains("_ScrollBar.Margin"))
            {
                Thickness thickness = (Thickness)this.Engine.SkinManager.Dic["_ScrollBar.Margin"];
                size.Width += (double)this.Engine.SkinManager.Dic["_ScrollBar.Vertical.Width"] +
                    thickness.Left + thickness.Right;
            }
            // Both axes then add the panel's inner margin on each side, plus the root border and
            // margin. For example, InternalMargin 2, border 1 and margin 0 turn 90 by 60 into 96
            // by 66.
            size.Width += panel.InternalMargin * 2 +
                partRoot.BorderThickness.Left + partRoot.BorderThickness.Right +
                partRoot.Margin.Left + partRoot.Margin.Right;
            size.Height += panel.InternalMargin * 2 +
                partRoot.BorderThickness.Top + partRoot.BorderThickness.Bottom +
                partRoot.Margin.Top + partRoot.Margin.Bottom;
            return size;
        }

        /// <summary>
        /// 重写MeasureOverride
        /// </summary>
        /// <param name="constraint"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // Without a panel or items, the normal templated measure is used.
            if (this.panel == null)
                return base.MeasureOverride(constraint);
            if (this.Items == null)
                return base.MeasureOverride(constraint);
            if (this.MeasureMode == MeasureMode.DialogMin || this.MeasureMode == MeasureMode.DialogDefault)
            {
                int colCount = 1;
                int rowCount = 1;
                // DialogMin measures one cell, so CalcSize yields the smallest size including
                // chrome, and that size is passed on as the constraint.
                if (this.MeasureMode == MeasureMode.DialogMin)
                {
                    colCount = 1;
                    rowCount = 1;
                }
                else
                {
                    // DialogDefault derives missing counts. With ColCount 0, a 200-wide constraint
                    // and 30-wide items give floor(6.67) = 6 columns. An infinite width puts every
                    // item in one row.
                    colCount = this.ColCount;
                    if (colCount == 0)
                    {
                        if (double.IsPositiveInfinity(constraint.Width))
                        {
                            colCount = this.Items.Count;
                        }
                        else
                            colCount = (int)Math.Floor(constraint.Width / ItemWidth);
                    }
                    rowCount = RowCount;
                    // Zero columns are raised to 1 so the row division has a nonzero divisor. With
                    // RowCount 0, 20 items over 6 columns give ceil(3.33) = 4 rows, and an empty
                    // list still gets 1 row.
                    if (colCount == 0)
                        colCount = 1;
                    rowCount = rowCount != 0 ? rowCount : (int)Math.Ceiling((double)this.Items.Count / colCount);
                    if (rowCount == 0)
                        rowCount = 1;
                }
                Size size = this.CalcSize(rowCount, colCount);
                if (this.MeasureMode == MeasureMode.DialogMin)
                    return base.MeasureOverride(size);
                // An explicit Width or Height wins. Otherwise a finite constraint larger than the
                // computed size is passed on, and an infinite one is replaced by the computed
                // size.
                var sz = base.MeasureOverride(new Size(
                      double.IsNaN(this.Width) ? double.IsInfinity(constraint.Width) ? size.Width : Math.Max(size.Width, constraint.Width) : this.Width
                    , double.IsNaN(this.Height) ? double.IsInfinity(constraint.Height) ? size.Height : Math.Max(size.Height, constraint.Height) : this.Height));
                // On an axis without an explicit size, the reported size never falls below the
                // computed grid size.
                return new Size(double.IsNaN(this.Width) ? Math.Max(size.Width, sz.Width) : this.Width
                    , double.IsNaN(this.Height) ? Math.Max(size.Height, sz.Height) : this.Height);
            }
            else
            {
                // Other modes measure normally and then refresh the scroll viewer's scroll
                // information.
                Size size = base.MeasureOverride(constraint);
                if (this.panel != null && this.panel.ScrollOwner != null)
                    this.panel.ScrollOwner.InvalidateScrollInfo();
                return size;
            }
        }

        /// <summary>
        /// Symbol面板上鼠标松开触发事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A mouse release on the panel raises Commanding with the mouse arguments;
            // panel_KeyDown raises the same event with key arguments for Return.
            if (this.Commanding != null)
            {
                this.Commanding.Invoke(this, e);
            }
        }

        /// <summary>
        /// 在Symbol面板上执行拖拽内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_Droped(object sender, DropEventArgs e)
        {
            // Relays the panel's drop with this control as sender.
            if (this.Droped != null)
                this.Droped.Invoke(this, e);
        }

        /// <summary>
        /// 符号面板上选中符号变更回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unless the zoom is locked, the popup is re-evaluated at the current mouse position,
            // because the newly selected item may or may not lie under the pointer.
            if (!IsZoomLock)
            {
                var panelPoint = Mouse.GetPosition(panel);
                this.ResetZoom(panelPoint);
            }
            if (this.ItemSelectionChanged != null)
                this.ItemSelectionChanged.Invoke(this, e);
            // Each selection change ends keyboard paging mode on the panel.
            this.IsPageUpOrDown = false;
        }

        private void panel_KeyDown(object sender, KeyEventArgs e)
        {
            // Subscribers see the key first. The six navigation keys are then marked handled so
            // routing stops, while other keys keep whatever state the subscribers left.
            if (this.ItemKeyDown != null)
                this.ItemKeyDown.Invoke(this, e);
            if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.PageDown ||
                e.Key == Key.PageUp || e.Key == Key.Home || e.Key == Key.End)
                e.Handled = true;
            // Return raises Commanding with the key arguments.
            if (e.Key == Key.Return)
            {
                if (this.Commanding != null)
                    this.Commanding.Invoke(this, e);
            }
        }

        /// <summary>
        /// 面板鼠标离开事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_MouseLeave(object sender, MouseEventArgs e)
        {
            // With zoom enabled and the popup open, a leave whose point still lies inside the
            // panel's bounds is ignored, as when the pointer passes onto the popup over the item.
            // Any other leave closes the zoom.
            if (this.popup == null)
                return;
            if (IsEnableZoom && popup != null && popup.IsOpen)
            {
                var panelPoint = e.GetPosition(panel);
                if (0 <= panelPoint.X && panelPoint.X < panel.ActualWidth &&
                    0 <= panelPoint.Y && panelPoint.Y < panel.ActualHeight)
                    return;
            }
            ShowZoom(false);
        }

        /// <summary>
        /// Symbol面板执行拖拽效果回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_DragStarting(object sender, RoutedEventArgs e)
        {
            // The zoom is closed as soon as a drag begins.
            ShowZoom(false);
        }

        /// <summary>
        /// Symbol面板上移动鼠标回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            // Every move over the panel re-evaluates the zoom from the pointer position.
            ShowZoom(e);
        }

        /// <summary>
        /// Focuses the panel first when keyboard focus is outside this control, then hands the
        /// click to the panel's left-button processing.
        /// </summary>
        private void popup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsKeyboardFocusWithin)
                this.panel.Focus();
            this.panel.MouseLeftButtonDownProc(e);
        }

        /// <summary>
        /// Focuses the panel first when needed, then hands the right-button release to the panel's
        /// own processing.
        /// </summary>
        private void popup_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsKeyboardFocusWithin)
                this.panel.Focus();
            this.panel.MouseRightButtonUpProc(e);
        }

        /// <summary>
        /// Leaving the popup closes it.
        /// </summary>
        private void popup_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.popup == null)
                return;
            if (this.popup.IsOpen)
                this.popup.IsOpen = false;
        }

        /// <summary>
        /// 双击项目事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_ItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Relays the panel's double click with this control as sender.
            if (this.ItemMouseDoubleClick != null)
                this.ItemMouseDoubleClick.Invoke(this, e);
        }

        /// <summary>
        /// 右击项目事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_ItemMouseRightBtnClick(object sender, MouseButtonEventArgs e)
        {
            // Relays the right click, then closes the zoom.
            if (this.ItemMouseRightBtnClick != null)
                this.ItemMouseRightBtnClick.Invoke(this, e);
            ShowZoom(false);
        }

        /// <summary>
        /// 显示放大
        /// </summary>
        /// <param name="e">鼠标参数</param>
        private void ShowZoom(MouseEventArgs e)
        {
            // Symbol面板上鼠标相对位置
            var panelPoint = e.GetPosition(panel);
            // Hit testing maps the pointer to an item index; -1 (no item) closes the zoom.
            var index = this.panel.HitTest(panelPoint);
            if (index == -1)
            {
                ShowZoom(false);
                return;
            }
            // 开启输入效果但选中的符号是一致的时候
            if (this.IsEnableZoom && index == this.SelectedIndex)
            {
                // The zoom shows only when zoom is enabled and the hovered item is the selected
                // one. When dragging is possible and the left button is down, the popup is left as
                // it is.
                if (!IsEnableDrop || e.LeftButton != MouseButtonState.Pressed)
                {
                    if (this.popup != null)
                    {
                        // The popup is reopened only when it is closed or its Tag holds another
                        // index, so moving over the same item does not rebuild it each time.
                        if (popup.IsOpen == false || (int)popup.Tag != SelectedIndex)
                        {
                            ShowZoom(true);
                            return;
                        }
                    }
                }
                // Also reached when the popup is already open for this item or a drag may be under
                // way; the popup is left untouched.
                return;
            }
            ShowZoom(false);
        }

        /// <summary>
        /// Makes the same decision as ShowZoom(MouseEventArgs) from a given point, but without the
        /// drag check. Selection changes and ScrollToItem call it with the current mouse position.
        /// </summary>
        private void ResetZoom(Point panelPoint)
        {
            var index = this.panel.HitTest(panelPoint);
            if (index == -1)
            {
                ShowZoom(false);
                return;
            }
            // 开启输入效果但选中的符号是一致的时候
            if (this.IsEnableZoom && index == this.SelectedIndex)
            {
                if (this.popup != null)
                {
                    if (popup.IsOpen == false || (int)popup.Tag != SelectedIndex)
                    {
                        ShowZoom(true);
                        return;
                    }
                }
                return;
            }
            ShowZoom(false);
        }
        /// <summary>
        ///  显示放大
        /// </summary>
        /// <param name="isShow">是否显示</param>
        private void ShowZoom(bool isShow)
        {
            if (this.popup == null)
                return;

            // The lock takes precedence: while IsZoomLock is set, even a request to show closes
            // the popup.
            if (!isShow || IsZoomLock)
            {
                popup.IsOpen = false;
                return;
            }

            // With no items or no selection there is nothing to show, and the popup's current
            // state is kept.
            if (this.Items == null || this.SelectedIndex == -1)
                return;

            if (this.zoomText == null)
                return;
            var text = this.Items.GetString(this.SelectedIndex);
            if (text.Length == 1)
            {
                // A single character whose code formats as 00AD in four hex digits is shown as a
                // plain hyphen instead.
                int charCode = text[0];
                if (charCode.ToString("X4") == "00AD")
                {
                    text = "-";
                }
            }
            // The text is cut at the first TrimZoomString occurrence after position 0. For
            // example, trimming "ab:c" at ":" shows "ab", while a match at position 0, or no
            // match, keeps the whole text.
            if (!String.IsNullOrEmpty(this.TrimZoomString))
            {
                var index = text.IndexOf(this.TrimZoomString);
                if (0 < index)
                    text = text.Substring(0, index);
            }
            // The font name comes from the item list, with the configured family passed in when
            // one is set. If no family object resolves from it, the name alone builds the typeface
            // below.
            var fontName = this.ItemFontFamily != null ? this.Items.GetFontName(this.SelectedIndex, this.ItemFontFamily) : this.Items.GetFontName(this.SelectedIndex);
            var fontFamily = this.Items.GetFontFamily(fontName);
            this.zoomText.Text = text;
            if (fontFamily != null)
                this.zoomText.FontFamily = fontFamily;
            // Enlarged text size: for example, FontSize 20 times ZoomRatio 1.8 gives 36.
            this.zoomText.FontSize = this.FontSize * this.ZoomRatio;
            this.zoomText.Foreground = this.panel.SelectedFontBrush;

            Typeface typeface = null;
            if (fontFamily == null)
            {
                typeface = new Typeface(fontName);
            }
            else
            {
                typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            }

            // The text is measured at the unzoomed FontSize so it can be compared with ItemWidth:
            // text wider than one item is left aligned, otherwise it is centred.
            var formattedText = new FormattedText(text, this.Items.GetCultureInfo(), zoomText.FlowDirection, typeface, this.FontSize, Brushes.Black, CoordinateUtil.PixelsPerDip);
            if (formattedText.Width > this.ItemWidth)
                this.zoomText.HorizontalAlignment = HorizontalAlignment.Left;
            else
                this.zoomText.HorizontalAlignment = HorizontalAlignment.Center;

            // The zoom box is ItemHeight times ZoomRatio high, and its width shrinks as the text
            // grows longer.
            this.zoom.Width = GetZoomWidth(this.ItemWidth, this.ZoomRatio, text.Length);
            this.zoom.Height = this.ItemHeight * this.ZoomRatio;
            this.zoom.Background = panel.SelectedBrush;

            var textWidth = formattedText.Width;
            Vector vector = new Vector();
            // When the layout width is zero, the geometry bounds give the drawn width. The text is
            // then shifted to the zoom centre minus half that width, or plus for right-to-left.
            // For example, a 54-wide zoom and a 10-wide glyph give X = 22.
            if (textWidth == 0)
            {
                // 偏移字符串到Zoom中间位置
                vector.X = zoom.Width / 2;

                // 得到字符串宽度
                var hdrw = formattedText.BuildGeometry(new Point(0.0, 0.0));
                var rect = hdrw.Bounds;
                textWidth = rect.Width;

                if (formattedText.FlowDirection == FlowDirection.RightToLeft)
                    vector.X += textWidth / 2;
                else
                    vector.X -= textWidth / 2;
                translateTransform.X = vector.X;
            }
            else
            {
                // Text with a measurable width needs no shift, so the transform is reset.
                translateTransform.X = 0;
            }
            // The popup is centred on the selected item's rectangle, and Tag records that index
            // for the reopen checks.
            popup.Placement = PlacementMode.Center;
            var rt = panel.GetItemRect(this.SelectedIndex);
            rt.Offset(0, 0);
            popup.PlacementRectangle = rt;
            popup.Tag = this.SelectedIndex;
            this.popup.IsOpen = true;
        }

        /// <summary>
        /// Scales the box width by ZoomRatio, then narrows it for longer text. With 30-wide items
        /// and ratio 1.8, 0 or 1 characters give 54, 2 give 45.9, 3 to 6 give 43.2, and 7 or more
        /// give 40.5.
        /// </summary>
        private double GetZoomWidth(double itemWidth, double zoomRatio, int zoomLength)
        {
            var width = itemWidth * zoomRatio;
            switch (zoomLength)
            {
                case 0:
                case 1:
                    return width;
                case 2:
                    return width * 0.85;
                case 3:
                case 4:
                case 5:
                case 6:
                    return width * 0.8;
                default:
                    return width * 0.75;
            }
        }
        /// <summary>
        /// 滚动到指定索引项
        /// </summary>
        /// <param name="index">索引</param>
        public void ScrollToItem(int index)
        {
            // Returns without scrolling when there is no panel, no selection, no items, or a
            // negative viewport size.
            if (panel == null)
                return;
            if (index == -1 || this.Items == null || this.Items.Count == 0)
                return;
            if (panel.ViewportHeight < 0 || panel.ViewportWidth < 0)
                return;

            // 当前Item所占用的矩形
            Rect rect = panel.GetItemRect(index);
            // 向下扩展2，解决最后一行的Item无法滚动到具体描述的问题
            Rect visibleRect = new Rect(0, 0, panel.ViewportWidth, panel.ViewportHeight + 2);
            // The item must fit inside the viewport shrunk by InternalMargin on every side. For
            // example, a viewport 100 high with margin 4 becomes the band from 4 to 98, the height
            // including the extra 2.
            visibleRect.Inflate(-panel.InternalMargin, -panel.InternalMargin);
            if (visibleRect.Contains(rect))
                return;
            // Only the axis matching IsHoriz is scrolled. The zoom is closed first, and the scroll
            // viewer and the panel's own offset are moved by the same amount.
            if (IsHoriz)
            {
                if (rect.Left < visibleRect.Left)
                {
                    ShowZoom(false);
                    panel.ScrollOwner.ScrollToHorizontalOffset(panel.HorizontalOffset + (rect.Left - visibleRect.Left));
                    panel.SetHorizontalOffset(panel.HorizontalOffset + (rect.Left - visibleRect.Left));
                }
                else if (visibleRect.Right < rect.Right)
                {
                    ShowZoom(false);
                    panel.ScrollOwner.ScrollToHorizontalOffset(panel.HorizontalOffset + (rect.Right - visibleRect.Right));
                    panel.SetHorizontalOffset(panel.HorizontalOffset + (rect.Right - visibleRect.Right));
                }
            }
            else
            {
                if (rect.Top < visibleRect.Top)
                {
                    ShowZoom(false);
                    panel.ScrollOwner.ScrollToVerticalOffset(panel.VerticalOffset + (rect.Top - visibleRect.Top));
                    panel.SetVerticalOffset(panel.VerticalOffset + (rect.Top - visibleRect.Top));
                }
                else if (visibleRect.Bottom < rect.Bottom)
                {
                    // An item below the band is scrolled so that its top meets the band's top.
                    // With the band from 4 to 98 and an item from 120 to 150, the offset grows by
                    // 116.
                    ShowZoom(false);
                    // 这里不使用bottom减去top是为了解决由于需要多向下扩展2，而导致放大超出范围
                    panel.ScrollOwner.ScrollToVerticalOffset(panel.VerticalOffset + (rect.Top - visibleRect.Top));
                    panel.SetVerticalOffset(panel.VerticalOffset + (rect.Top - visibleRect.Top));
                }
            }
            // After any scroll, and also when neither edge test matched, the zoom is re-evaluated
            // at the mouse position.
            Point panelPoint = Mouse.GetPosition(panel);
            ResetZoom(panelPoint);
        }

        /// <summary>
        /// 滚动到指定索引所在行
        /// </summary>
        /// <param name="index">索引</param>
        public void ScrollTop(int index)
        {
            // Converts an item index to its row, so index 13 with 6 columns is row 2. The zoom is
            // closed even when ColCount is 0 and nothing scrolls.
            this.ShowZoom(false);
            if (this.panel != null && 0 < this.ColCount)
            {
                this.panel.ScrollTop(index / this.ColCount);
            }
        }

        /// <summary>
        /// 删除指定插入号
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // Needs both the item list and the panel; the panel is redrawn after the entry leaves
            // the list.
            this.Items.RemoveAt(index);
            this.panel.InvalidateVisual();
        }

        /// <summary>
        /// 给SymbolPanel设置焦点
        /// </summary>
        public void FocusSymbolPanel()
        {
            // Keyboard focus goes to the inner panel, which receives the key handling relayed by
            // panel_KeyDown.
            if (this.panel != null)
                this.panel.Focus();
        }
        #endregion
    }
}
