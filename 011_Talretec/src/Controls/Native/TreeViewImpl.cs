/*
 * Hosts a tree widget's WPF tree, measures it according to a dialog measure mode, and scrolls to
 * and focuses the selected item once its container is loaded. Scrolling runs as a chain of
 * one-shot handlers: ScrollToSelectedItem waits for the template (via SizeChanged) or for the
 * selected container's Loaded event, MoveVerticalScroll then computes the scroll offset, and the
 * next ScrollChanged focuses the item and turns off logical scrolling until the next key press.
 * partScroll, selectedItem and prevContentVerticalOffset are the state shared along this chain.
 * Dispose unhooks the handlers, and the two converters decide how tree connector lines are drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Talretec.Controls.Widgets;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Automation.Peers;
using TreeViewItem = System.Windows.Controls.TreeViewItem;

namespace Talretec.Controls.Native
{
    /// ============================================================================
    /// @brief  BOSControl - TreeViewImpl
    ///
    /// @title  TreeView
    ///
    /// @date   2016.02.26
    // ============================================================================
    public class TreeViewImpl : System.Windows.Controls.TreeView, IDisposable, IEventLocker, IMeasureSupportable
    {
        /// <summary>
        /// Set from PART_ScrollViewer in OnApplyTemplate and null before that; ScrollToSelectedItem
        /// uses null to mean the template is not applied yet and scrolling must be deferred.
        /// </summary>
        private ScrollImpl partScroll;
        /// <summary>
        /// The container last positioned by MoveVerticalScroll; partScroll_ScrollChanged focuses it
        /// after the scroll settles.
        /// </summary>
        private TreeViewItem selectedItem;
        private AutomationPeer automationPeer = null;
        /// <summary>
        /// The peer is created on first request and reused afterwards; Dispose drops the cached
        /// instance.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new TreeViewImplAutomationPeer(this);
            }
            return automationPeer;
        }


        /// <summary>
        /// Defaults to null and is reset to null in Dispose.
        /// </summary>
        public static readonly DependencyProperty NoListTextProperty = DependencyProperty.Register("NoListText", typeof(string), typeof(TreeViewImpl),
                                                                                                 new PropertyMetadata(null));
        public string NoListText
        {
            get
            {
                return (string)this.GetValue(TreeViewImpl.NoListTextProperty);
            }
            set
            {
                this.SetValue(TreeViewImpl.NoListTextProperty, value);
            }
        }       

        /// <summary>
        /// Supplied by the constructor, which reads the skin minimum width through it, so it must
        /// be non-null at construction.
        /// </summary>
        protected Talretec.Controls.Widgets.TreeView owner;
        public Talretec.Controls.Widgets.TreeView Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        /// <summary>
        /// OnApplyTemplate places this agent's native content in PART_TreeAgent, and item changes
        /// are forwarded to it; the control disposes it in Dispose.
        /// </summary>
        private TreeAgent treeAgent;
        public TreeAgent TreeAgent
        {
            get { return treeAgent; }
            set { this.treeAgent = value; }
        }

        public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(TreeViewImpl),
                                                                                                      new PropertyMetadata(ContainerType.None));
        public ContainerType ContainerType
        {
            get { return (ContainerType)this.GetValue(ContainerTypeProperty); }
            set { this.SetValue(ContainerTypeProperty, value); }
        }
        /// <summary>
        /// The Checkable value enables Space toggling in TreeViewImpl_KeyDown.
        /// </summary>
        public static readonly DependencyProperty TreeViewItemStyleProperty = DependencyProperty.Register("TreeViewItemStyle", typeof(TreeViewItemStyle), typeof(TreeViewImpl),
                                                                                                          new PropertyMetadata(TreeViewItemStyle.None));
        public TreeViewItemStyle TreeViewItemStyle
        {
            get { return (TreeViewItemStyle)this.GetValue(TreeViewItemStyleProperty); }
            set { this.SetValue(TreeViewItemStyleProperty, value); }
        }

        public static readonly DependencyProperty ToolTipVisibilityProperty = DependencyProperty.Register("ToolTipVisibility", typeof(bool), typeof(TreeViewImpl),
                                                                                                        new PropertyMetadata(false));
        public bool ToolTipVisibility
        {
            get { return (bool)this.GetValue(ToolTipVisibilityProperty); }
            set { this.SetValue(ToolTipVisibilityProperty, value); }
        }        

        /// <summary>
        /// These can only be set from outside; MeasureOverride reads them in DialogDefault mode as
        /// a lower bound on the size.
        /// </summary>
        public double? DefaultWidth { private get; set; }
        public double? DefaultHeight { private get; set; }

        /// <summary>
        /// Redirects the default style key to this type, so the theme style keyed by TreeViewImpl
        /// (which must supply PART_TreeAgent and PART_ScrollViewer) applies instead of the base
        /// TreeView style.
        /// </summary>
        static TreeViewImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeViewImpl), new FrameworkPropertyMetadata(typeof(TreeViewImpl)));
        }

        private bool disposed = false;

        /// <summary>
        /// Every container that ScrollToSelectedItem attaches a Loaded handler to, kept so
        /// UnregisterEvent can detach them; entries accumulate per call and are cleared only in
        /// Dispose.
        /// </summary>
        private List<TreeViewItem> treeViewItemsForEventDispose = new List<TreeViewItem>();
        /// <summary>
        /// The default view of ItemsSource becomes the DataContext and, when it supports grouping,
        /// is regrouped by a single "Group" property after old groupings are cleared.
        /// </summary>
        public TreeViewImpl(Talretec.Controls.Widgets.TreeView owner)
        {
            this.owner = owner;
            ICollectionView view = CollectionViewSource.GetDefaultView(this.ItemsSource);
            this.DataContext = view;
            if (view != null)
            {
                if (view.CanGroup)
                {
                    view.GroupDescriptions.Clear();
                    view.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
                }
            }

            // The skin dictionary entry must hold a boxed double, otherwise the unboxing cast
            // throws.
            this.MinWidth = (double)owner.Engine.SkinManager.Dic["Control.Edit.MinWidth"];
            this.MinHeight = 100;

            this.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
        }

        /// <summary>
        /// Forwards an item change to the tree agent and does nothing when no agent is set.
        /// </summary>
        public void OnItemsChanged()
        {
            if (this.treeAgent != null)
            {
                this.treeAgent.OnItemChanged();
            }
        }       

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            // Acts only when focus lands on the tree itself rather than on an item, and not during
            // a left mouse press, so a click keeps its own target; focus moves to the selected
            // container, or to the first one as a fallback.
            if (e.NewFocus is System.Windows.Controls.TreeView && Mouse.LeftButton != MouseButtonState.Pressed)
            {
                if (this.SelectedItem != null)
                {
                    this.ScrollToSelectedItem();

                    // ContainerFromItem returns null while the container is not generated, in
                    // which case control falls through to the first container.
                    TreeViewItem tviSelectedItem = (TreeViewItem)this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem);
                    if (tviSelectedItem != null)
                    {
                        tviSelectedItem.Focus();
                        return;
                    }
                }

                TreeViewItem tviFirst = (TreeViewItem)this.ItemContainerGenerator.ContainerFromIndex(0);
                if (tviFirst != null)
                {
                    tviFirst.Focus();
                }
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // Negating ItemsCount instead of assigning a fixed value guarantees the property
            // actually changes on every collection change, whatever its current value.
            foreach (var item in Items)
            {
                if (item is TreeViewItemImpl)
                {
                    // virtualizing 할때 ItemsContainerGenerator에서 TreeViewItemImpl 생성 돼지 않는것처럼 보인다
                    // 따라서 이런식으로 처리
                    ((TreeViewItemImpl)item).ItemsCount = !((TreeViewItemImpl)item).ItemsCount;
                }
            }

            // Notifies the agent only after base processing and the per-item refresh.
            OnItemsChanged();
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            // After containers are regenerated while focus is inside the tree, focus returns to
            // the selected item, except for ObjectTreeViewItemImpl items and items being edited,
            // so an active editor keeps its focus.
            if (this.IsKeyboardFocusWithin && this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                if (this.SelectedItem != null && this.SelectedItem is TreeViewItemImpl && !(this.SelectedItem is ObjectTreeViewItemImpl) && !(this.SelectedItem as TreeViewItemImpl).IsEditing())
                    (this.SelectedItem as TreeViewItemImpl).Focus();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops; UnregisterEvent runs before partScroll
        /// and the item list are released because it reads both.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed == true)
            {
                return;
            }
            if (disposing)
            {
                this.UnregisterEvent();

                if (this.partScroll != null)
                {
                    this.partScroll.Dispose();
                    this.partScroll = null;
                }
                this.NoListText = null;
                this.owner = null;
                if (this.treeAgent != null)
                {
                    this.treeAgent.Dispose();
                    this.treeAgent = null;
                }
                this.DefaultWidth = null;
                this.DefaultHeight = null;
                if (this.treeViewItemsForEventDispose != null)
                {
                    this.treeViewItemsForEventDispose.Clear();
                    this.treeViewItemsForEventDispose = null;
                }
                this.automationPeer = null;
            }
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            // Removing a newly constructed delegate works because delegate equality compares the
            // target and method, not the instance.
            this.KeyDown -= new KeyEventHandler(TreeViewImpl_KeyDown);
            this.SizeChanged -= new SizeChangedEventHandler(TreeViewImpl_SizeChanged);
            this.PreviewKeyDown -= new KeyEventHandler(TreeViewImpl_PreviewKeyDown);
            
            if (this.partScroll != null)
            {
                this.partScroll.ScrollChanged -= new ScrollChangedEventHandler(partScroll_ScrollChanged);
            }

            if (this.treeViewItemsForEventDispose != null)
            {
                foreach (TreeViewItem tvItem in this.treeViewItemsForEventDispose)
                {
                    tvItem.Loaded -= new RoutedEventHandler(selectedItem_Loaded);
                }
            }
        }

        #region IMeasureSupportable 멤버

        /// <summary>
        /// An auto property with no behaviour attached in this class.
        /// </summary>
        public bool IsEventLock { get; set; }
        private MeasureMode measureMode = MeasureMode.None;
        public MeasureMode MeasureMode
        {
            get
            {
                return this.measureMode;
            }
            set
            {
                this.measureMode = value;
            }
        }

        /// <summary>
        /// Fixed answers: default width is supported and the control is reported as not resizeable.
        /// </summary>
        public bool IsSupportDefaultWidth
        {
            get { return true; }
        }

        public bool IsResizeable
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// When an agent is set, the template must provide PART_TreeAgent as a ContentControl.
        /// KeyDown is hooked only if PART_ScrollViewer exists, and the cast requires it to be a
        /// ScrollImpl.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ContentControl contentControl = null;
            contentControl = this.GetTemplateChild("PART_TreeAgent") as ContentControl;
            if (this.treeAgent != null)
            {
                contentControl.Content = this.treeAgent.GetNativeImpl();
            }

            this.partScroll = (ScrollImpl)this.Template.FindName("PART_ScrollViewer", this);
            if (this.partScroll == null) return;

            KeyDown += new KeyEventHandler(TreeViewImpl_KeyDown);
        }

        /// <summary>
        /// DialogMin measures children at the minimum size. DialogDefault uses the defaults as
        /// floors and lets an explicit Width or Height win. Example: Width NaN, DefaultWidth 200,
        /// infinite constraint gives a desired 200; if children measure 150 the result is
        /// max(200,150)=200. With a constraint of 300 the desired width is max(200,300)=300.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (this.MeasureMode == MeasureMode.DialogMin)
            {
                return base.MeasureOverride(new Size(this.MinWidth, this.MinHeight));
            }
            else if (this.MeasureMode == MeasureMode.DialogDefault)
            {
                double defaultWidth = this.DefaultWidth.HasValue ? this.DefaultWidth.Value : constraint.Width;
                double defaultHeight = this.DefaultHeight.HasValue ? this.DefaultHeight.Value : constraint.Height;

                Size desireContent = new Size(double.IsNaN(this.Width) ? double.IsInfinity(constraint.Width) ? defaultWidth : Math.Max(defaultWidth, constraint.Width) : this.Width,
                                              double.IsNaN(this.Height) ? double.IsInfinity(constraint.Height) ? defaultHeight : Math.Max(defaultHeight, constraint.Height) : this.Height);

                Size measureSize = base.MeasureOverride(desireContent);

                return new Size(double.IsNaN(this.Width) ? this.DefaultWidth.HasValue ? Math.Max(this.DefaultWidth.Value, measureSize.Width) : measureSize.Width : this.Width,
                                double.IsNaN(this.Height) ? this.DefaultHeight.HasValue ? Math.Max(this.DefaultHeight.Value, measureSize.Height) : measureSize.Height : this.Height);
            }
            else
            {
                return base.MeasureOverride(constraint);
            }
        }
        
        /// <summary>
        /// Requires SelectedItem to be a TreeViewItem, since it is used as a container.
        /// itemPosition.Y is the container's top relative to the scroll viewer, and the branches
        /// below pick a new vertical offset from it.
        /// </summary>
        public void MoveVerticalScroll()
        {
            if (this.SelectedItem != null && this.partScroll != null)
            {
                this.selectedItem = this.SelectedItem as TreeViewItem;
                Point itemPosition = this.selectedItem.TranslatePoint(new Point(0, 0), this.partScroll);                                
                
                // An unloaded container reports Y 0; the view is scrolled to the top, and the
                // offset read back is kept as prevContentVerticalOffset for later restores.
                if (this.selectedItem.IsLoaded == false && itemPosition.Y == 0)
                {
                    this.partScroll.ScrollChanged += new ScrollChangedEventHandler(partScroll_ScrollChanged);
                    this.partScroll.ScrollToVerticalOffset(itemPosition.Y);
                    this.prevContentVerticalOffset = this.partScroll.ContentVerticalOffset;   
                }

                // The item starts below the top but its bottom passes the viewport, so its top is
                // aligned with the viewport top. Example: offset 40, Y 180, height 30, viewport
                // 200 gives 210 > 200, so the scroll goes to 40+180=220.
                if (0 < itemPosition.Y && this.partScroll.ViewportHeight < itemPosition.Y + this.selectedItem.ActualHeight)
                {
                    // ScrollChanged is hooked before scrolling so the resulting scroll change
                    // triggers the focus step in partScroll_ScrollChanged.
                    this.partScroll.ScrollChanged += new ScrollChangedEventHandler(partScroll_ScrollChanged);

                    // If the offset has been reset to 0 but an earlier offset was recorded, that
                    // offset is restored rather than added to.
                    if (this.partScroll.VerticalOffset == 0 && 0 < this.prevContentVerticalOffset)
                    {
                        this.partScroll.ScrollToVerticalOffset(this.prevContentVerticalOffset);
                    }
                    else
                    {
                        this.partScroll.ScrollToVerticalOffset(this.partScroll.ContentVerticalOffset + itemPosition.Y);
                    }
                }
                else if (0 < itemPosition.Y && this.partScroll.ViewportHeight + this.prevContentVerticalOffset > itemPosition.Y + this.selectedItem.ActualHeight)
                {
                    if (this.partScroll.VerticalOffset == 0 && 0 < this.prevContentVerticalOffset)
                    {
                        this.partScroll.ScrollToVerticalOffset(this.prevContentVerticalOffset);
                    }
                }
                else if (itemPosition.Y <= 0 && 0 < this.partScroll.ContentVerticalOffset)
                {
                    if (this.partScroll.ViewportHeight <= this.partScroll.ContentVerticalOffset + itemPosition.Y - this.prevContentVerticalOffset ||
                        this.partScroll.ContentVerticalOffset + itemPosition.Y - this.prevContentVerticalOffset < 0)
                    {
                        this.partScroll.ScrollToVerticalOffset(this.partScroll.ContentVerticalOffset + itemPosition.Y);
                    }
                    else
                    {
                        this.partScroll.ScrollToVerticalOffset(this.prevContentVerticalOffset);
                    }
                }
            }
        }

        /// <summary>
        /// With no template yet, waits for the first SizeChanged, which unhooks itself and retries.
        /// Otherwise it resets the recorded offset and defers MoveVerticalScroll to the container's
        /// Loaded event; removing before adding keeps at most one subscription per container.
        /// </summary>
        public void ScrollToSelectedItem()
        {
            if (this.partScroll == null)
            {
                this.SizeChanged += new SizeChangedEventHandler(TreeViewImpl_SizeChanged);
            }
            else
            {
                this.prevContentVerticalOffset = 0;
                if (this.SelectedItem != null && this.partScroll != null)
                {
                    TreeViewItem tvItem = this.SelectedItem as TreeViewItem;
                    tvItem.Loaded -= selectedItem_Loaded;
                    tvItem.Loaded += selectedItem_Loaded;
                    this.treeViewItemsForEventDispose.Add(tvItem);
                }
            }
        }

        /// <summary>
        /// When hosted inside a WidgetMenuItemImpl, the mouse-up is marked handled so that handlers
        /// further up which skip handled events do not react to clicks inside the tree.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            WidgetMenuItemImpl widgetMenuItem = Util.FindParent<WidgetMenuItemImpl>(this);
            if (widgetMenuItem != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns -1 for an empty collection. Otherwise it increments a running counter per item,
        /// adds the recursive result for items with children, and returns the item's position in
        /// its own collection when found. Example: [A(x,y), B] searching B gives 1 for A, 2 from
        /// the children, 4 at B, and returns IndexOf(B)=1. Every item must be a TreeViewItem.
        /// </summary>
        private int GetItemIndex(ItemCollection items, TreeViewItem item)
        {
            int index = 0;
            if (items.Count == 0)
            {
                return -1;
            }

            foreach (TreeViewItem findItem in items)
            {
                index++;
                if (0 < findItem.Items.Count)
                {
                    index += GetItemIndex(findItem.Items, item);
                }
                if (findItem == item)
                {
                    return items.IndexOf(findItem);
                }
            }
            return index;
        }

        /// <summary>
        /// Finds the first leaf depth-first and returns its ActualHeight truncated to int; a leaf
        /// returns immediately even when its height is 0. A subtree yielding 0 lets the loop
        /// continue to the next sibling. An empty collection yields 0.
        /// </summary>
        private int GetItemHeight(ItemCollection items)
        {
            int height = 0;
            foreach (TreeViewItem findItem in items)
            {
                if (0 < findItem.Items.Count)
                {
                    height = GetItemHeight(findItem.Items);
                }
                else if (findItem.Items.Count == 0)
                {
                    return (int)findItem.ActualHeight;
                }

                if (0 < height)
                {
                    break;
                }
            }
            return height;
        }
        
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Keypad minus and multiply are swallowed before normal key handling and re-raised as
            // TextInput carrying "-" or "*" on the focused element, so an element under focus
            // receives the character as text.
            if (e.Key == Key.Subtract || e.Key == Key.Multiply)
            {
                e.Handled = true;
                string strKey = e.Key == Key.Subtract ? "-" : "*";
                IInputElement inputElement = Keyboard.FocusedElement;
                RoutedEvent routedEvent = TextCompositionManager.TextInputEvent;
                inputElement.RaiseEvent(new TextCompositionEventArgs(InputManager.Current.PrimaryKeyboardDevice, new TextComposition(InputManager.Current, inputElement, strKey)) { RoutedEvent = routedEvent });
                
            }
        }

        #region event handler(s)
        private void TreeViewImpl_KeyDown(object sender, KeyEventArgs e)
        {
            #region Key_Space
            // Space toggles a checkable item's value true to false and back, while null stays
            // null. The key is marked handled even when the header carries no
            // CheckableTreeViewData.
            if (this.TreeViewItemStyle == TreeViewItemStyle.Checkable)
            {
                if (e.Key == Key.Space)
                {
                    TreeViewItem tvItem = e.OriginalSource as TreeViewItem;
                    if (tvItem != null && tvItem.Header != null)
                    {
                        CheckableTreeViewData data = tvItem.Header as CheckableTreeViewData;
                        if (data != null)
                        {
                            data.IsChecked = data.IsChecked == null ? (bool?)null : !data.IsChecked.Value;
                        }
                    }
                    e.Handled = true;
                }
            }
            #endregion Key_Space
        }

        /// <summary>
        /// Reset to 0 by ScrollToSelectedItem, set when an unloaded item forces a scroll to the
        /// top, and read by MoveVerticalScroll to restore that offset.
        /// </summary>
        private double prevContentVerticalOffset = 0;
        /// <summary>
        /// One-shot handler: it detaches first, so a retry that defers again can attach cleanly.
        /// </summary>
        private void TreeViewImpl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.SizeChanged -= new SizeChangedEventHandler(TreeViewImpl_SizeChanged);

            ScrollToSelectedItem();
        }

        /// <summary>
        /// One-shot handler: each container triggers MoveVerticalScroll once per
        /// ScrollToSelectedItem request.
        /// </summary>
        private void selectedItem_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TreeViewItem).Loaded -= selectedItem_Loaded;
            MoveVerticalScroll();
        }

        /// <summary>
        /// Runs once after a MoveVerticalScroll scroll. It switches the viewer to physical-unit
        /// scrolling so the offsets just computed hold, focuses the item, and arms PreviewKeyDown
        /// to undo the switch.
        /// </summary>
        private void partScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this.partScroll.CanContentScroll = false;

            if (this.selectedItem != null)
            {
                this.selectedItem.Focus();   
            }

            this.partScroll.ScrollChanged -= new ScrollChangedEventHandler(partScroll_ScrollChanged);
            this.PreviewKeyDown += new KeyEventHandler(TreeViewImpl_PreviewKeyDown);
        }

        /// <summary>
        /// One-shot handler: the next key press restores logical scrolling and detaches itself.
        /// </summary>
        private void TreeViewImpl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.PreviewKeyDown -= new KeyEventHandler(TreeViewImpl_PreviewKeyDown);
            this.partScroll.CanContentScroll = true;
        }
        #endregion event handler(s)
    }
    /// <summary>
    /// Reports item containers to UI automation as TreeItem with a fixed class name and the item's
    /// Caption as its name; the constructor only accepts TreeViewItemImpl, which GetNameCore relies
    /// on for its cast.
    /// </summary>
    public class TreeViewItemImplAutomationPeer : TreeViewItemAutomationPeer
    {
        public TreeViewItemImplAutomationPeer(TreeViewItemImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "TreeViewItemImpl";
        }

        protected override string GetNameCore()
        {
            return (this.Owner as TreeViewItemImpl).Caption;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TreeItem;
        }
    }

    /// <summary>
    /// values[0] must be a TreeViewItem. The result is true when it is the last container of its
    /// parent, for example index 2 of 3 items; without a parent ItemsControl it is false.
    /// </summary>
    public class TreeViewLineConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TreeViewItem tvItem = (TreeViewItem)values[0];
            ItemsControl parent = ItemsControl.ItemsControlFromItemContainer(tvItem);
            if (parent != null)
            {
                return parent.ItemContainerGenerator.IndexFromContainer(tvItem) == (parent.Items.Count - 1);
            }

            return false;
        }

        /// <summary>
        /// One-way converter: converting back always yields null.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    // 첫번째 Line을 그리지 않는다
    public class TreeViewFirstLineConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Three-valued result that applies only at the tree root or under a GroupHeader item: null
        /// for a sole item, true for the first of several, and false otherwise, including every
        /// child of ordinary items.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TreeViewItem tviFirst = (TreeViewItem)values[0];
            ItemsControl icParent = ItemsControl.ItemsControlFromItemContainer(tviFirst);

            if (icParent is System.Windows.Controls.TreeView || icParent is TreeViewItemImpl && ((TreeViewItemImpl)icParent).TreeViewItemStyle == TreeViewItemStyle.GroupHeader)
            {
                if (icParent.ItemContainerGenerator.IndexFromContainer(tviFirst) == 0)
                {
                    if (icParent.ItemContainerGenerator.IndexFromContainer(tviFirst) == icParent.Items.Count - 1)
                    {
                        return null;    // first && last item (all not draw)
                    }
                    else
                    {
                        return true;    // first && not last item (draw)
                    }
                }
            }
            return false;    // not first item
        }

        /// <summary>
        /// One-way converter as well.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
