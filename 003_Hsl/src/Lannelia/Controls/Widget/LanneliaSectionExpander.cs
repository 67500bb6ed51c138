/*
 * Presents one group of a grouped collection view as a collapsible section header inside a
 * LanneliaThumbnailViewCtrl, restoring its expanded state and title from the matching section item
 * when the template is applied. Expanding or collapsing animates the content's vertical scale,
 * asks the thumbnail control to refresh its adorner, and reports the new state back to that
 * control unless IsEventLock is set. Mouse handlers on the header and its border select the
 * section (unchecking sibling expanders in the same panel), toggle it on double-click, open a
 * section context menu on right-click, or, for presses above or below the border, place an insert
 * cursor between sections. OnApplyTemplate must run first, because it finds the thumbnail control
 * and the template parts and subscribes the handlers; Dispose unsubscribes them and drops those
 * references.
 */
using Hsl.Controls.Widget;
using Hsl.Controls.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Lannelia.Controls.ViewModel;
using Hsl.Controls.Util;

namespace Lannelia.Controls.Widget
{
    public class LanneliaSectionExpander : Expander, IDisposable
    {
        public static readonly RoutedEvent IsExpandedChangedEvent;
        public static readonly DependencyProperty IsCheckedProperty;
        public static readonly DependencyProperty TitleProperty;
        public static readonly DependencyProperty IsMoveProperty;

        /// <summary>
        /// The Part properties are filled in OnApplyTemplate from named template children; each
        /// stays null until then, or when the template has no element of that name.
        /// </summary>
        public FrameworkElement PartHeader { get; private set; }
        public FrameworkElement PartHeaderContent { get; private set; }
        public FrameworkElement PartContent { get; private set; }
        public FrameworkElement PartToggleButton { get; private set; }
        public FrameworkElement PartHeaderBorder { get; private set; }

        /// <summary>
        /// When true, SyncExpanded returns early, so IsExpanded can be changed without the new
        /// state being written back to the thumbnail control.
        /// </summary>
        public bool IsEventLock { get; set; }

        public event RoutedEventHandler IsExpandedChanged
        {
            add { this.AddHandler(IsExpandedChangedEvent, value); }
            remove { this.RemoveHandler(IsExpandedChangedEvent, value); }
        }

        /// <summary>
        /// The selection side effect below runs only through this CLR setter; a binding or a direct
        /// SetValue on IsCheckedProperty stores the value without notifying the thumbnail control.
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set
            {
                SetValue(IsCheckedProperty, value);

                // Checking tells the thumbnail control which section is selected, keyed by the
                // group name as a string; setting false notifies nothing.
                if (value == true)
                {
                    var group = DataContext as CollectionViewGroup;
                    if (group != null && ThumbnailViewCtrl != null)
                    {
                        ThumbnailViewCtrl.SetSelectSlideSectionIndex(group.Name.ToString());
                    }
                }
            }
        }

        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }

        public bool IsMove { get { return (bool)GetValue(IsMoveProperty); } set { SetValue(IsMoveProperty, value); } }

        /// <summary>
        /// Ancestor thumbnail control found in OnApplyTemplate; while null, the section syncing,
        /// selection and insert-cursor work in this class is skipped.
        /// </summary>
        LanneliaThumbnailViewCtrl ThumbnailViewCtrl { get; set; }

        static LanneliaSectionExpander()
        {
            IsExpandedChangedEvent = EventManager.RegisterRoutedEvent("IsExpandedChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(LanneliaSectionExpander));
            IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(LanneliaSectionExpander), new PropertyMetadata(false));
            TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(LanneliaSectionExpander), new PropertyMetadata(""));
            IsMoveProperty = DependencyProperty.Register("IsMove", typeof(bool), typeof(LanneliaSectionExpander), new PropertyMetadata(false));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaSectionExpander), new FrameworkPropertyMetadata(typeof(LanneliaSectionExpander)));

            // The override adds IsExpandedPropertyChanged, so every change of IsExpanded, whether
            // from the toggle button, a handler here or outside code, runs the animation and the
            // adorner refresh.
            IsExpandedProperty.OverrideMetadata(typeof(LanneliaSectionExpander), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsExpandedPropertyChanged)));
        }

        public LanneliaSectionExpander()
        {
            IsEventLock = false;
            IsMove = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ThumbnailViewCtrl = HslSearchControl.GetParent(this, typeof(LanneliaThumbnailViewCtrl), true) as LanneliaThumbnailViewCtrl;

            PartHeaderBorder = this.GetTemplateChild("PART_HeaderBorder") as FrameworkElement;
            PartHeader = this.GetTemplateChild("PART_Header") as FrameworkElement;
            PartHeaderContent = this.GetTemplateChild("PART_HeaderContent") as FrameworkElement;
            PartContent = this.GetTemplateChild("PART_Content") as FrameworkElement;
            PartToggleButton = this.GetTemplateChild("ToggleButton") as FrameworkElement;

            // Looks up the section item whose Guid equals the group name; if none matches,
            // IsExpanded and Title keep their current values.
            var group = DataContext as CollectionViewGroup;
            if (group != null && ThumbnailViewCtrl != null)
            {
                foreach(var item in ThumbnailViewCtrl.SectionItems)
                {
                    // Skips a group whose Name is DependencyProperty.UnsetValue instead of
                    // comparing its string form.
                    if (group.Name != DependencyProperty.UnsetValue && group.Name.ToString() == item.Guid)
                    {
                        // Setting IsExpanded here fires the property callback and OnExpanded or
                        // OnCollapsed only when the value actually changes; the callback animates
                        // only if PartContent already carries a ScaleTransform, which the lines
                        // below then assign.
                        IsExpanded = item.IsExpanded;
                        Title = item.SectionName;

                        // The transform is set directly to ScaleY 1 or 0 so the content starts in
                        // its final state without animation; later toggles animate this same
                        // ScaleY.
                        ScaleTransform transform = null;
                        if (IsExpanded == true)
                            transform = new ScaleTransform(1, 1);
                        else
                            transform = new ScaleTransform(1, 0);

                        if (PartContent != null)
                            PartContent.LayoutTransform = transform;

                        break;
                    }
                }
            }

            // Handlers are attached only after the parts are resolved, since RegisterEvent
            // subscribes only the parts that are non-null.
            RegisterEvent();
        }

        /// <summary>
        /// The base implementation is not called, so the Expander's Collapsed and Expanded events
        /// are not raised from here; only the state sync runs.
        /// </summary>
        protected override void OnCollapsed()
        {
            SyncExpanded();
        }

        protected override void OnExpanded()
        {
            SyncExpanded();
        }


        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops; there is no finalizer, so this runs only
        /// through Dispose().
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            if (disposing == true)
            {
                UnregisterEvent();
                ThumbnailViewCtrl = null;

                PartHeader = null;
                PartHeaderContent = null;
                PartContent = null;
                PartToggleButton = null;
                PartHeaderBorder = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Builds a 0.2-second ScaleY animation on PartContent's layout transform, 0→1 when
        /// expanding and 1→0 when collapsing; From is fixed, so a toggle during a running animation
        /// restarts from the end value rather than the current scale.
        /// </summary>
        private static void IsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LanneliaSectionExpander expander = d as LanneliaSectionExpander;
            if (expander == null)
                return;

            DoubleAnimation animation = null;
            if ((bool)e.NewValue == true)
            {
                animation = new DoubleAnimation()
                {
                    From = 0,
                    To = 1,
                    Duration = new Duration(TimeSpan.FromSeconds(0.2)),
                };
            }
            else
            {
                animation = new DoubleAnimation()
                {
                    From = 1,
                    To = 0,
                    Duration = new Duration(TimeSpan.FromSeconds(0.2)),
                };
            }

            Storyboard storyboard = new Storyboard()
            {
                Children =
                {
                    animation,
                },
            };

            // The animation runs only when the content's LayoutTransform is a ScaleTransform, as
            // OnApplyTemplate sets it; the adorner update below runs either way.
            if (expander.PartContent != null && expander.PartContent.LayoutTransform is ScaleTransform)
            {
                Storyboard.SetTarget(storyboard, expander.PartContent);
                Storyboard.SetTargetProperty(animation, (PropertyPath)new PropertyPathConverter().ConvertFromString("(FrameworkElement.LayoutTransform).(ScaleTransform.ScaleY)"));
                storyboard.Begin(expander);
            }

            if (expander.ThumbnailViewCtrl != null)
            {
                expander.ThumbnailViewCtrl.UpdateAdorner();
            }
        }

        /// <summary>
        /// The press position relative to PartHeaderBorder picks the action: above the border sets
        /// an insert cursor at the end of the previous section, below it sets one inside this
        /// section, and on the border it selects or toggles the section.
        /// </summary>
        private void PartHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed && ThumbnailViewCtrl != null)
            {
                ThumbnailViewCtrl.OnSetFocusEvent(e);
                ThumbnailViewCtrl.Focus();
            }

            if (ThumbnailViewCtrl != null)
            {
                // Returns -1 only when there is no thumbnail control or no group DataContext.
                int sectionIndex = GetSectionIndex();
                if (sectionIndex == -1)
                    return;

                bool isExecuteCursor = false;
                ThumbnailViewCtrl.IsEndInsertData = false;

                var point = e.GetPosition(this);
                var borderRect = PartHeaderBorder.TransformToAncestor(this).TransformBounds(new Rect(new Point(0, 0), PartHeaderBorder.RenderSize));

                HslThumbnailInsertData insertData;

                // Example: pressing above the border of section 2 whose previous section holds 5
                // thumbnails gives insert data (1, 5); for section 0 there is no previous section
                // and the data is (0, -1).
                if (borderRect.Y > point.Y)
                {
                    int thumbnailIndex = -1;

                    if(sectionIndex > 0)
                    {
                        sectionIndex--;

                        LanneliaSectionItem item = ThumbnailViewCtrl.GetSectionItemAt(sectionIndex);
                        if(item != null)
                            thumbnailIndex = ThumbnailViewCtrl.GetSectionItemCount(item.Guid);
                        else
                            thumbnailIndex = 0;
                    }

                    insertData = new HslThumbnailInsertData(sectionIndex, thumbnailIndex, true);
                }
                else if(borderRect.Bottom < point.Y)
                {
                    int thumbnailIndex = 0;

                    // When expanded the cursor goes before the first thumbnail (index 0); when
                    // collapsed it goes after all of the group's items, with GetItemCount's -1
                    // clamped to 0 below.
                    if(IsExpanded == false)
                    {
                        thumbnailIndex = GetItemCount();
                    }

                    if (thumbnailIndex < 0)
                        thumbnailIndex = 0;

                    insertData = new HslThumbnailInsertData(sectionIndex, thumbnailIndex, true);
                }
                else
                {
                    // On the border itself no insert cursor is placed: a single press selects the
                    // section and records it as MoveSelectItem, a double press toggles expansion.
                    if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
                    {
                        CheckExpander();

                        if(ThumbnailViewCtrl != null)
                            ThumbnailViewCtrl.MoveSelectItem = this;
                    }

                    if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
                    {
                        if (IsExpanded == true)
                            IsExpanded = false;
                        else
                            IsExpanded = true;
                    }

                    e.Handled = true;
                    return;
                }

                // The caret is removed and redrawn only when the target differs, by Equals, from
                // the control's current InsertData, so repeated presses at the same slot leave the
                // cursor alone.
                if (insertData.Equals(ThumbnailViewCtrl.InsertData) == false)
                {
                    ThumbnailViewCtrl.RemoveCaretAdorner(true);
                    isExecuteCursor = true;
                }

                if (isExecuteCursor == true)
                    ThumbnailViewCtrl.OnExecuteInsertCursor(insertData.SectionIndex, insertData.ThumbnailIndex, insertData.IsValid);

                // Placing an insert cursor replaces any section selected for moving.
                ThumbnailViewCtrl.MoveSelectItem = null;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Toggles expansion when the button is released over the toggle button's bounds, widened
        /// by 4 pixels left and right; if the transform throws, the message is shown and the
        /// rectangle stays the zero-size one at the origin.
        /// </summary>
        private void PartHeader_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Rect expanderRect = new Rect();

            try
            {
                expanderRect = PartToggleButton.TransformToAncestor(this).TransformBounds(new Rect(new Point(0, 0), PartToggleButton.RenderSize));
                expanderRect.Inflate(4, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            var point = e.GetPosition(this);

            if (expanderRect.Contains(point) == true)
            {
                if (IsExpanded == true)
                    IsExpanded = false;
                else
                    IsExpanded = true;
            }
        }

        /// <summary>
        /// Uses the same above/below/on-border zoning as the left-button handler, but starts from
        /// invalid insert data and a flag so that only the above and below zones reach the cursor
        /// code.
        /// </summary>
        private void PartHeader_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed && ThumbnailViewCtrl != null)
            {
                ThumbnailViewCtrl.OnSetFocusEvent(e);
                ThumbnailViewCtrl.Focus();
            }

            if (ThumbnailViewCtrl != null)
            {
                int sectionIndex = GetSectionIndex();
                if (sectionIndex == -1)
                    return;

                bool isExecuteCursor = false;
                ThumbnailViewCtrl.IsEndInsertData = false;

                var point = e.GetPosition(this);
                var borderRect = PartHeaderBorder.TransformToAncestor(this).TransformBounds(new Rect(new Point(0, 0), PartHeaderBorder.RenderSize));

                HslThumbnailInsertData insertData = new HslThumbnailInsertData(-1, -1, false);


                bool checkInsertCursor = false;

                if (borderRect.Y > point.Y)
                {
                    int thumbnailIndex = -1;

                    if (sectionIndex > 0)
                    {
                        sectionIndex--;

                        LanneliaSectionItem item = ThumbnailViewCtrl.GetSectionItemAt(sectionIndex);
                        if (item != null)
                            thumbnailIndex = ThumbnailViewCtrl.GetSectionItemCount(item.Guid);
                        else
                            thumbnailIndex = 0;
                    }

                    insertData = new HslThumbnailInsertData(sectionIndex, thumbnailIndex, true);
                    checkInsertCursor = true;
                }
                else if (borderRect.Bottom < point.Y)
                {
                    int thumbnailIndex = 0;

                    if (IsExpanded == false)
                    {
                        thumbnailIndex = GetItemCount();
                    }

                    if (thumbnailIndex < 0)
                        thumbnailIndex = 0;

                    insertData = new HslThumbnailInsertData(sectionIndex, thumbnailIndex, true);
                    checkInsertCursor = true;
                }

                if (checkInsertCursor == true)
                {
                    if (insertData.Equals(ThumbnailViewCtrl.InsertData) == false)
                    {
                        ThumbnailViewCtrl.RemoveCaretAdorner(true);
                        isExecuteCursor = true;
                    }

                    if (isExecuteCursor == true)
                    {
                        ThumbnailViewCtrl.OnExecuteInsertCursor(insertData.SectionIndex, insertData.ThumbnailIndex, insertData.IsValid);
                    }

                    ThumbnailViewCtrl.MoveSelectItem = null;
                    e.Handled = true;
                    return;
                }


                // A single right press on the header selects the section, records it as
                // MoveSelectItem and opens the section context menu.
                if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
                {
                    CheckExpander();

                    if (ThumbnailViewCtrl != null)
                        ThumbnailViewCtrl.MoveSelectItem = this;

                    if (ThumbnailViewCtrl != null)
                        ThumbnailViewCtrl.OnExecuteContextMenu(SelectItemType.Section);


                }

                if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
                {
                    if (IsExpanded == true)
                        IsExpanded = false;
                    else
                        IsExpanded = true;
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Handled is set in every case, which stops ordinary handlers on ancestors from receiving
        /// the same press.
        /// </summary>
        private void PartHeaderBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (ThumbnailViewCtrl != null)
                {
                    ThumbnailViewCtrl.OnSetFocusEvent(e);
                    ThumbnailViewCtrl.Focus();
                }

                CheckExpander();

                if (ThumbnailViewCtrl != null)
                    ThumbnailViewCtrl.MoveSelectItem = this;
            }

            if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (IsExpanded == true)
                    IsExpanded = false;
                else
                    IsExpanded = true;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Unlike the left-button version, this does not set MoveSelectItem; it selects the section
        /// and opens the section context menu.
        /// </summary>
        private void PartHeaderBorder_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (ThumbnailViewCtrl != null)
                {
                    ThumbnailViewCtrl.OnSetFocusEvent(e);
                    ThumbnailViewCtrl.Focus();
                }

                CheckExpander();

                if (ThumbnailViewCtrl != null)
                    ThumbnailViewCtrl.OnExecuteContextMenu(SelectItemType.Section);
            }

            if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (IsExpanded == true)
                    IsExpanded = false;
                else
                    IsExpanded = true;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Wires only the parts that exist; UnregisterEvent removes exactly the same handlers.
        /// </summary>
        private void RegisterEvent()
        {
            if (PartHeaderBorder != null)
            {
                PartHeaderBorder.MouseLeftButtonDown += PartHeaderBorder_MouseLeftButtonDown;
                PartHeaderBorder.MouseRightButtonDown += PartHeaderBorder_MouseRightButtonDown;
            }

            if(PartHeader != null)
            {
                PartHeader.MouseLeftButtonDown += PartHeader_MouseLeftButtonDown;
                PartHeader.MouseLeftButtonUp += PartHeader_MouseLeftButtonUp;
                PartHeader.MouseRightButtonDown += PartHeader_MouseRightButtonDown;
            }
        }

        private void UnregisterEvent()
        {
            if (PartHeaderBorder != null)
            {
                PartHeaderBorder.MouseLeftButtonDown -= PartHeaderBorder_MouseLeftButtonDown;
                PartHeaderBorder.MouseRightButtonDown -= PartHeaderBorder_MouseRightButtonDown;
            }

            if (PartHeader != null)
            {
                PartHeader.MouseLeftButtonDown -= PartHeader_MouseLeftButtonDown;
                PartHeader.MouseLeftButtonUp -= PartHeader_MouseLeftButtonUp;
                PartHeader.MouseRightButtonDown -= PartHeader_MouseRightButtonDown;
            }
        }

        /// <summary>
        /// Gives single selection across sections: for each child of the nearest
        /// LanneliaThumbnailViewCtrlPanel the first descendant expander is unchecked, then this one
        /// is checked through the setter, which reports the selected section.
        /// </summary>
        private void CheckExpander()
        {
            LanneliaThumbnailViewCtrlPanel panel = HslSearchControl.GetParent(this, typeof(LanneliaThumbnailViewCtrlPanel), true) as LanneliaThumbnailViewCtrlPanel;

            if (panel != null)
            {
                foreach (object child in panel.Children)
                {
                    LanneliaSectionExpander expander = HslSearchControl.GetDescendantByType((UIElement)child, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                    if (expander != null)
                    {
                        expander.IsChecked = false;
                    }
                }
            }

            IsChecked = true;
        }

        /// <summary>
        /// Pushes the current IsExpanded for this group to the thumbnail control, keyed by the
        /// group name string.
        /// </summary>
        private void SyncExpanded()
        {
            if (IsEventLock == true)
                return;

            var group = DataContext as CollectionViewGroup;
            if (group != null && ThumbnailViewCtrl != null)
            {
                ThumbnailViewCtrl.SetSlideSectionExpanded(group.Name.ToString(), IsExpanded);
            }
        }

        /// <summary>
        /// Returns the position in SectionItems of the item whose Guid equals the group name; for
        /// items A, B, C and group B it returns 1, and with no match the loop ends at the item
        /// count, here 3.
        /// </summary>
        private int GetSectionIndex()
        {
            if (ThumbnailViewCtrl == null)
                return -1;

            var group = DataContext as CollectionViewGroup;
            if (group == null)
                return -1;

            int sectionIndex = 0;

            foreach (var item in ThumbnailViewCtrl.SectionItems)
            {
                if (item.Guid == group.Name.ToString())
                {
                    break;
                }

                sectionIndex++;
            }

            return sectionIndex;
        }

        /// <summary>
        /// Returns the group's ItemCount, or -1 when the DataContext is null or not a
        /// CollectionViewGroup.
        /// </summary>
        private int GetItemCount()
        {
            if (this.DataContext == null)
            {
                return -1;
            }

            var group = DataContext as CollectionViewGroup;
            if(group == null)
            {
                return -1;
            }

            return group.ItemCount;
        }
    }
}
