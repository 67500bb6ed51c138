/*
 * A WPF Grid subclass adds dialog-oriented measuring, hiding of rows or columns for hidden
 * children, radio-group keyboard handling and menu arrow-key routing, and it has its own
 * automation peer. When a visual child is added or removed, the grid saves its row heights and
 * column widths and watches the child's visibility. A collapsed child then sets its row or column
 * to zero, and a shown child gets the saved value back; IsVertLinear chooses rows or columns.
 * Setting IsRadioOwner to true adds the Checked handler that remembers the last checked radio, and
 * keyboard focus later returns to that radio. Dispose detaches these handlers and clears the
 * definitions, children and bindings.
 */
using Talretec.Controls.Widgets;
using Talretec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Automation peer that reports the grid as a custom element named "Grid" and exposes the peers
    /// of its UIElement children.
    /// </summary>
    public class GridImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public GridImplAutomationPeer(GridImpl owner) : base(owner)
        {
        }
        protected override string GetClassNameCore()
        {
            return typeof(GridImpl).Name;
        }

        protected override string GetNameCore()
        {
            return "Grid";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// The list is built lazily, so the result is null rather than empty when the grid has no
        /// children or none of them yields a peer; children that are not UIElements are skipped.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            GridImpl gridOwner = Owner as GridImpl;
            if (null == gridOwner || null == gridOwner.Children || gridOwner.Children.Count < 1) return null;

            List<AutomationPeer> peers = null;
            foreach (object child in gridOwner.Children)
            {
                if (child is UIElement)
                {
                    AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(child as UIElement);
                    if (null != peer)
                    {
                        if (null == peers)
                        {
                            peers = new List<AutomationPeer>();
                        }

                        peers.Add(peer);
                    }
                }
            }

            return peers;
        }
        /// <summary>
        /// Returning false keeps the grid out of the control view, so clients walking that view see
        /// its children rather than the grid itself.
        /// </summary>
        protected override bool IsControlElementCore()
        {
            return false;
        }
    }

    public sealed class GridImpl : Grid, IMeasureSupportable, IDisposable
    {
        /// <summary>
        /// Row heights and column widths saved on every visual child change;
        /// UpdateRowColumnDefinition restores from these after a child is shown again.
        /// </summary>
        List<GridLength> originRowHeights;
        List<GridLength> originColumnWidths;
        /// <summary>
        /// Last radio checked inside this grid; OnGotKeyboardFocus sends keyboard focus back to it.
        /// </summary>
        RadioButtonImpl focusElement = null;
        /// <summary>
        /// Kept so UnregisterEvent can remove the same handler instance that IsRadioOwner added.
        /// </summary>
        RoutedEventHandler radioChecked = null;

        public bool IsTabStop
        {
            get { return (bool)GetValue(IsTabStopProperty); }
            set { SetValue(IsTabStopProperty, value); }
        }

        /// <summary>
        /// When true, OnKeyDown applies its menu arrow-key routing even if the parent is not a
        /// WidgetMenuItemImpl.
        /// </summary>
        public bool IsKeyboardInMenu
        {
            get;
            set;
        }

        /// <summary>
        /// true makes child visibility collapse rows, false makes it collapse columns, and null
        /// turns the collapsing off.
        /// </summary>
        public bool? IsVertLinear
        {
            get;
            set;
        }

        public bool IsRadioOwner
        {
            get
            {
                return (bool)GetValue(IsRadioOwnerProperty);
            }

            // Only this CLR setter adds the radio behaviour. true makes the grid focusable,
            // handles Checked from its descendants, lets Tab enter the group once and lets arrow
            // keys cycle inside it. Setting false only changes the stored value.
            set
            {
                SetValue(IsRadioOwnerProperty, value);

                if (value)
                {
                    this.Focusable = true;
                    radioChecked = new RoutedEventHandler(this.Radio_Checked);
                    this.AddHandler(ToggleButton.CheckedEvent, radioChecked);
                    KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Once);
                    KeyboardNavigation.SetDirectionalNavigation(this, KeyboardNavigationMode.Cycle);
                }
            }
        }

        /// <summary>
        /// Shares KeyboardNavigation's attached IsTabStop, so the IsTabStop wrapper reads and
        /// writes the same value that keyboard navigation uses.
        /// </summary>
        public static readonly DependencyProperty IsTabStopProperty = KeyboardNavigation.IsTabStopProperty.AddOwner(typeof(GridImpl));
        public static readonly DependencyProperty IsRadioOwnerProperty = DependencyProperty.Register("IsRadioOwner", typeof(bool), typeof(GridImpl), new PropertyMetadata(false));
        public event EventHandler ChildrenChanged;
        /// <summary>
        /// Zero-pixel length given to a row or column whose child is collapsed.
        /// </summary>
        GridLength collapsedLength = new GridLength(0);

        /// <summary>
        /// A plain grid stays out of focus and tab order; IsRadioOwner turns focus back on.
        /// </summary>
        public GridImpl()
        {
            this.Focusable = false;
            this.IsTabStop = false;

            // Re-applies the collapse state to all children each time the grid becomes visible.
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(GridImpl_IsVisibleChanged);
        }

        /// <summary>
        /// Handles Checked from any descendant toggle, but only RadioButtonImpl sources are
        /// remembered; the event is marked handled in every case so it does not bubble past this
        /// grid.
        /// </summary>
        void Radio_Checked(object sender, RoutedEventArgs e)
        {
            RadioButtonImpl radio = e.OriginalSource as RadioButtonImpl;
            if (null != radio)
            {
                focusElement = radio;

                // The non-public static KeyboardNavigation.SetTabOnceActiveElement is looked up by
                // reflection. When it is found and the radio has a templated parent, that parent
                // becomes the element Tab lands on in this Once-navigation group.
                System.Reflection.MethodInfo mi = typeof(KeyboardNavigation).GetMethod("SetTabOnceActiveElement", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                if (mi != null && null != radio.TemplatedParent)
                {
                    mi.Invoke(null, new object[] { this, radio.TemplatedParent });
                }
            }

            e.Handled = true;
        }

        private bool disposed;

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// A second call returns at once because of the disposed flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are detached before the children are cleared, while the child list
                // still holds every element that was hooked.
                this.UnregisterEvent();
                this.automationPeer = null;

                this.RowDefinitions.Clear();
                this.ColumnDefinitions.Clear();
                this.Children.Clear();

                BindingOperations.ClearAllBindings(this);

                this.automationPeer = null;
            }

            this.disposed = true;
        }

        void UnregisterEvent()
        {
            if (null != this.Children)
            {
                foreach (object child in this.Children)
                {
                    // Removing a newly created delegate works because delegate equality compares
                    // target and method.
                    if (child is FrameworkElement)
                    {
                        (child as FrameworkElement).IsVisibleChanged -= new DependencyPropertyChangedEventHandler(child_IsVisibleChanged);
                    }
                }
            }

            // radioChecked is set only once IsRadioOwner has been set to true.
            if (null != radioChecked)
            {
                this.RemoveHandler(ToggleButton.CheckedEvent, radioChecked);
            }

            this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(GridImpl_IsVisibleChanged);

            ChildrenChanged.Dispose();
        }

        AutomationPeer automationPeer;
        /// <summary>
        /// The peer is chosen on the first call and cached. With exactly one non-null child, that
        /// child's own peer stands in for the grid, so the grid adds no level to the automation
        /// tree; otherwise a GridImplAutomationPeer is made. Later changes to the child count do
        /// not change the cached choice.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (null == this.automationPeer)
            {
                if (null != this.Children
                    && 1 == this.Children.Count
                    && null != this.Children[0])
                {
                    this.automationPeer = UIElementAutomationPeer.CreatePeerForElement(this.Children[0]);
                }
                else
                {
                    this.automationPeer = new GridImplAutomationPeer(this);
                }
            }

            return this.automationPeer;
        }

        MeasureMode measureMode;

        public MeasureMode MeasureMode
        {
            get { return measureMode; }
            set { measureMode = value; }
        }

        public bool IsSupportDefaultWidth
        { get { return true; } }

        public bool IsResizeable
        { get { return false; } }

        /// <summary>
        /// Without explicit rows and columns, or outside the two dialog modes, the base Grid result
        /// is returned unchanged.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (ColumnDefinitions.Count < 1 || RowDefinitions.Count < 1) return base.MeasureOverride(constraint);
            Size m_desiredSize = base.MeasureOverride(constraint);

            if (MeasureMode == MeasureMode.DialogMin || MeasureMode == MeasureMode.DialogDefault)
            {
                // Width is recomputed only when more than one column is star-sized, the grid
                // stretches horizontally and the base pass gave a non-zero width.
                int count = ColumnDefinitions.Count(def => def.Width.IsStar);
                if (m_desiredSize.Width != 0 && HorizontalAlignment == HorizontalAlignment.Stretch && count > 1)
                {
                    List<double> rowsPixel = new List<double>();
                    // For each row, children in non-star columns, or with zero width, add their
                    // own width. Star-column children are counted and the widest is tracked, and
                    // the row needs that width times the count, as if all star columns were
                    // equally wide. Example: an Auto child of 40 and star children of 30 and 50
                    // give 40 + 50 × 2 = 140.
                    for (int row = 0; row < RowDefinitions.Count; row++)
                    {
                        rowsPixel.Add(0.0d);
                        double maxColChildDesiredSize = 0.0d;
                        int starCount = 0;
                        foreach (UIElement child in Children)
                        {
                            if (row == GetRow(child))
                            {
                                // Children not yet measured are measured with the grid's
                                // constraint so that their DesiredSize can be used.
                                if (!child.IsMeasureValid)
                                {
                                    child.Measure(constraint);
                                }
                                GridLength length = ColumnDefinitions[GetColumn(child)].Width;

                                if (!length.IsStar || child.DesiredSize.Width <= 0)
                                {
                                    rowsPixel[row] += child.DesiredSize.Width;
                                }
                                else
                                {
                                    // The count grows before the continue, so every star child is
                                    // counted even when it is not the widest.
                                    ++starCount;
                                    if (child.DesiredSize.Width <= maxColChildDesiredSize)
                                    {
                                        continue;
                                    }

                                    maxColChildDesiredSize = child.DesiredSize.Width;
                                }
                            }
                        }

                        rowsPixel[row] += maxColChildDesiredSize * starCount;
                    }

                    // The widest row sets the desired width.
                    m_desiredSize.Width = rowsPixel.Max();
                }

                // The same calculation runs per column for heights when more than one row is
                // star-sized, the grid stretches vertically and the base height is non-zero.
                int rowCount = RowDefinitions.Count(def => def.Height.IsStar);
                if (m_desiredSize.Height != 0 && VerticalAlignment == VerticalAlignment.Stretch && rowCount > 1)
                {
                    List<double> colPixel = new List<double>();
                    for (int col = 0; col < ColumnDefinitions.Count; col++)
                    {
                        colPixel.Add(0.0d);
                        double maxRowChildDesiredSize = 0.0d;
                        m_desiredSize.Height = 0.0d;
                        int starCount = 0;
                        foreach (UIElement child in Children)
                        {
                            if (col == GetColumn(child))
                            {
                                if (!child.IsMeasureValid)
                                {
                                    child.Measure(constraint);
                                }

                                GridLength length = RowDefinitions[GetRow(child)].Height;

                                if (!length.IsStar || child.DesiredSize.Height <= 0)
                                {
                                    colPixel[col] += child.DesiredSize.Height;
                                }
                                else
                                {
                                    ++starCount;
                                    if (child.DesiredSize.Height <= maxRowChildDesiredSize)
                                    {
                                        continue;
                                    }

                                    maxRowChildDesiredSize = child.DesiredSize.Height;
                                }
                            }
                        }

                        colPixel[col] += maxRowChildDesiredSize * starCount;
                    }

                    // The tallest column sets the desired height.
                    m_desiredSize.Height = colPixel.Max();
                }
            }
            return m_desiredSize;
        }

        /// <summary>
        /// When a RadioButtonImpl gets focus by keyboard (left mouse button not down) inside a
        /// radio-owning grid, focus goes to the last checked radio instead, so tabbing in lands on
        /// the selected option. If no radio has been checked yet, the base handling runs.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (MouseButtonState.Pressed != Mouse.LeftButton && e.NewFocus is RadioButtonImpl)
            {
                if (IsRadioOwner)
                {
                    if (null != focusElement)
                    {
                        focusElement.Focus();
                        e.Handled = true;
                        return;
                    }
                }
            }

            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Each add or remove saves the current row and column lengths again, so the saved values
        /// are whatever is set at that moment. It then hooks or unhooks the child's visibility
        /// handler before raising ChildrenChanged with null arguments.
        /// </summary>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            SaveOriginRowColLength();

            if (visualAdded is FrameworkElement)
            {
                (visualAdded as FrameworkElement).IsVisibleChanged += new DependencyPropertyChangedEventHandler(child_IsVisibleChanged);
            }

            if (visualRemoved is FrameworkElement)
            {
                (visualRemoved as FrameworkElement).IsVisibleChanged -= new DependencyPropertyChangedEventHandler(child_IsVisibleChanged);
            }

            if (null != ChildrenChanged)
            {
                ChildrenChanged(this, null);
            }
        }

        /// <summary>
        /// Only a change to visible triggers the pass; hiding the grid leaves the definitions
        /// alone.
        /// </summary>
        void GridImpl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((Boolean)e.NewValue)
            {
                UpdateRowColumnDefinitions();
            }
        }

        /// <summary>
        /// The sender is the child whose IsVisible changed; the rule itself reads that child's
        /// Visibility property.
        /// </summary>
        void child_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateRowColumnDefinition(sender as FrameworkElement);
        }

        /// <summary>
        /// Does nothing when the index is not below the child count.
        /// </summary>
        public void FocusItem(int index)
        {
            if (null != Children
                && 0 < Children.Count
                && index < Children.Count)
            {
                Children[index].Focus();
            }
        }

        private void UpdateRowColumnDefinitions()
        {
            if (null != Children)
            {
                foreach (object child in Children)
                {
                    UpdateRowColumnDefinition(child as FrameworkElement);
                }
            }
        }

        /// <summary>
        /// Both lists are reused and refilled in definition order, so index i matches
        /// RowDefinitions[i] or ColumnDefinitions[i].
        /// </summary>
        private void SaveOriginRowColLength()
        {// save original height/width.
            if (null != RowDefinitions)
            {
                if (null == originRowHeights)
                {
                    originRowHeights = new List<GridLength>();
                }
                else
                {
                    originRowHeights.Clear();
                }

                foreach (RowDefinition def in RowDefinitions)
                {
                    originRowHeights.Add(def.Height);
                }
            }

            if (null != ColumnDefinitions)
            {
                if (null == originColumnWidths)
                {
                    originColumnWidths = new List<GridLength>();
                }
                else
                {
                    originColumnWidths.Clear();
                }

                foreach (ColumnDefinition def in ColumnDefinitions)
                {
                    originColumnWidths.Add(def.Width);
                }
            }
        }

        /// <summary>
        /// Uses the child's attached Grid.Row or Grid.Column. Collapsed sets that definition to
        /// zero pixels; any other visibility restores the saved value when the index lies within
        /// it. Example: with IsVertLinear true, a child in row 2 with Auto height collapses it to 0
        /// and gets Auto back when shown. Nothing happens when IsVertLinear is null or the chosen
        /// axis has no definitions.
        /// </summary>
        private void UpdateRowColumnDefinition(FrameworkElement child)
        {
            if (null == child) return;
            if (IsVertLinear == true && 0 < RowDefinitions.Count)
            {
                int row = GetRow(child);
                if (child.Visibility == Visibility.Collapsed)
                {
                    RowDefinitions[row].Height = collapsedLength;
                }
                else
                {
                    if (0 <= row && row < originRowHeights.Count)
                    {
                        RowDefinitions[row].Height = originRowHeights[row];
                    }
                }
            }
            else if (IsVertLinear == false && 0 < ColumnDefinitions.Count)
            {
                int col = GetColumn(child);
                if (child.Visibility == Visibility.Collapsed)
                {
                    ColumnDefinitions[col].Width = collapsedLength;
                }
                else
                {
                    if (0 <= col && col < originColumnWidths.Count)
                    {
                        ColumnDefinitions[col].Width = originColumnWidths[col];
                    }
                }
            }
        }

        /// <summary>
        /// Applies only under a WidgetMenuItemImpl parent or with IsKeyboardInMenu set; otherwise
        /// the base handling runs.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {//MenuItem 하위(Panel에 할당됨) 방향키로 모두 포커스가 이동되서 
            if (this.Parent is WidgetMenuItemImpl || IsKeyboardInMenu)//MenuItem 의 경우만 적용
            {
                // KeyUtil.PredictFocus gives the element the pressed key would move to; any target
                // that is not a MenuItemBaseImpl is focused directly and the key is handled.
                DependencyObject nextObject = KeyUtil.PredictFocus(e.Key);
                if (null != nextObject && nextObject is MenuItemBaseImpl == false)
                {
                    ((IInputElement)(nextObject)).Focus();
                    e.Handled = true;
                    return;
                }
                else if (nextObject is ButtonImpl)
                {
                    // This branch is reached only when the target is null or a MenuItemBaseImpl; a
                    // ButtonImpl whose ContainerType is SubmenuPanel still gets focus then.
                    if ((nextObject as ButtonImpl).ContainerType == ContainerType.SubmenuPanel)
                    {
                        ((IInputElement)(nextObject)).Focus();
                        e.Handled = true;
                        return;
                    }
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Focuses the first child that is focusable, enabled, visible, a ButtonImpl and checked,
        /// and returns true; returns false when none matches. The loop casts every child to
        /// FrameworkElement.
        /// </summary>
        public bool FocusItem()
        {
            foreach (FrameworkElement child in Children)
            {
                if (child.Focusable && child.IsEnabled == true && child.Visibility == Visibility.Visible)
                {
                    if (child is ButtonImpl)
                    {
                        if ((child as ButtonImpl).IsChecked)
                        {
                            child.Focus();
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
