/*
 * A WPF control for editing a list of gradient stops. It keeps two collections in step:
 * `BrushGradientStops` holds the brush's `GradientStop`s, and `ListBoxGradientStops` holds the
 * `GradientStopData` items the template's list shows as draggable thumbs. Both hold a stop at the
 * same index. Clicking the bar or an empty part of the list adds a stop. Dragging a thumb and
 * releasing it above or below the control removes it. Double-clicking the selected thumb toggles a
 * context menu. `OnApplyTemplate` wires the template parts and seeds a default gradient, and every
 * handler that raises `GradientStopsChanged` or `SelectionChanged` stays silent while
 * `IsEventLock` is set. The file also holds an automation peer that builds a spoken name for
 * `EditImpl`.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using Math = System.Math;
using Border = System.Windows.Controls.Border;

namespace Talretec.Controls.Native
{
    public sealed class GradationSliderImpl : Control, IDisposable, IEventLocker
    {
        /// <summary>
        /// Supplies localized strings and the cursor path manager. The
        /// `gradationSliderBar_PreviewMouseMove` and `gradationSliderStops_PreviewMouseMove`
        /// handlers use it, and `Dispose` sets it to null.
        /// </summary>
        private Engine engine;

        /// <summary>
        /// Lower limit that `RemoveGradientStop` keeps. It is also the length of the default array
        /// `SetGradientStops` builds, whose first two slots it fills.
        /// </summary>
        public int MinGradientStops = 2;
        /// <summary>
        /// Gates `data_PropertyChanged`. The key handlers set it true only while a key is held down
        /// in the stops list, so keyboard edits of a stop raise `GradientStopsChanged`. Mouse edits
        /// are reported by the mouse handlers instead.
        /// </summary>
        public bool IsNeedPropertyChangedAction;

        /// <summary>
        /// These two collections are registered as dependency properties so the template can bind
        /// to them by name, even though the fields are private.
        /// </summary>
        private static readonly DependencyProperty BrushGradientStopsProperty = DependencyProperty.Register("BrushGradientStops", typeof(GradientStopCollection), typeof(GradationSliderImpl));
        private static readonly DependencyProperty ListBoxGradientStopsProperty = DependencyProperty.Register("ListBoxGradientStops", typeof(ObservableCollection<GradientStopData>), typeof(GradationSliderImpl));
        /// <summary>
        /// Upper limit checked by `AddGradientStop`; it defaults to 10 stops.
        /// </summary>
        public static readonly DependencyProperty MaxGradientStopsProperty = DependencyProperty.Register("MaxGradientStops", typeof(int), typeof(GradationSliderImpl), new PropertyMetadata(10));
        /// <summary>
        /// Defaults to -1 (nothing selected). `SetGradientStops` moves it to 0 through
        /// `SetSelectedGradientStopIndex` when the stop count changes.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(GradationSliderImpl), new PropertyMetadata(-1));
        public static readonly DependencyProperty GradientStopToolTipProperty = DependencyProperty.Register("GradientStopToolTip", typeof(string), typeof(GradationSliderImpl), new PropertyMetadata(string.Empty));

        public ContextMenuImpl ContextMenuImpl { get; set; }

        public GradientStopCollection BrushGradientStops
        {
            get
            {
                return (GradientStopCollection)GetValue(BrushGradientStopsProperty);
            }
            set
            {
                SetValue(BrushGradientStopsProperty, value);
            }
        }

        public ObservableCollection<GradientStopData> ListBoxGradientStops
        {
            get
            {
                return (ObservableCollection<GradientStopData>)GetValue(ListBoxGradientStopsProperty);
            }
            set
            {
                SetValue(ListBoxGradientStopsProperty, value);
            }
        }

        public int MaxGradientStops
        {
            get
            {
                return (int)GetValue(MaxGradientStopsProperty);
            }
            set
            {
                SetValue(MaxGradientStopsProperty, value);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return (int)GetValue(SelectedIndexProperty);
            }
            set
            {
                SetValue(SelectedIndexProperty, value);
            }
        }

        public string GradientStopToolTip
        {
            get
            {
                return (string)GetValue(GradientStopToolTipProperty);
            }
            set
            {
                SetValue(GradientStopToolTipProperty, value);
            }
        }

        /// <summary>
        /// Points the default style key at this type, so the theme style supplies the template with
        /// the `PART_Bar` and `PART_Stops` parts that `OnApplyTemplate` looks up.
        /// </summary>
        static GradationSliderImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GradationSliderImpl), new FrameworkPropertyMetadata(typeof(GradationSliderImpl)));
        }

        /// <summary>
        /// The engine must be non-null here, because the thumb tooltip text is looked up through
        /// its `StringManager` at once.
        /// </summary>
        public GradationSliderImpl(Engine engine)
        {
            this.engine = engine;

            this.GradientStopToolTip = engine.StringManager.GetString("IDS_GradientStop", false);
        }

        #region Control event

        public event EventHandler GradientStopsChanged;
        public event SelectionChangedEventHandler SelectionChanged;

        #endregion

        #region Clear

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        /// <summary>
        /// The `disposed` flag makes every call after the first do nothing. When disposing, it
        /// unhooks the template handlers first, then disposes each `GradientStopData`, clears both
        /// collections, and disposes and drops the context menu.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) { return; }

            if (disposing)
            {
                this.UnregisterEvent();

                #region clear data

                if (BrushGradientStops != null)
                {
                    BrushGradientStops.Clear();
                    BrushGradientStops = null;
                }

                if (ListBoxGradientStops != null)
                {
                    foreach (GradientStopData data in ListBoxGradientStops)
                    {
                        data.Dispose();
                    }
                    ListBoxGradientStops.Clear();
                    ListBoxGradientStops = null;
                }

                #endregion

                #region clear control

                engine = null;
                gradationSliderBar = null;
                gradationSliderStops = null;
                if (ContextMenuImpl != null)
                {
                    ContextMenuImpl.Dispose();
                    ContextMenuImpl = null;
                }

                if (BrushGradientStops != null)
                {
                    BrushGradientStops.Clear();
                    BrushGradientStops = null;
                }

                if (ListBoxGradientStops != null)
                {
                    ListBoxGradientStops.Clear();
                    ListBoxGradientStops = null;
                }
                this.GradientStopToolTip = null;
                #endregion
            }

            disposed = true;
        }

        /// <summary>
        /// Detaches exactly the handlers `OnApplyTemplate` attached. The null checks cover a
        /// control whose template was never applied.
        /// </summary>
        private void UnregisterEvent()
        {
            if (gradationSliderBar != null)
            {
                gradationSliderBar.PreviewMouseLeftButtonDown -= GradationSliderBar_PreviewMouseLeftButtonDown;
                gradationSliderBar.PreviewMouseMove -= gradationSliderBar_PreviewMouseMove;
            }

            if (gradationSliderStops != null)
            {
                gradationSliderStops.PreviewMouseLeftButtonDown -= GradationSliderStops_PreviewMouseLeftButtonDown;
                gradationSliderStops.PreviewMouseMove -= gradationSliderStops_PreviewMouseMove;
                gradationSliderStops.MouseMove -= GradationSliderStops_MouseMove;
                gradationSliderStops.PreviewMouseLeftButtonUp -= GradationSliderStops_PreviewMouseLeftButtonUp;
                gradationSliderStops.SelectionChanged -= GradationSliderStops_SelectionChanged;
                gradationSliderStops.MouseEnter -= GradationSliderStops_MouseEnter;
                gradationSliderStops.MouseLeave -= GradationSliderStops_MouseLeave;
                gradationSliderStops.PreviewKeyDown -= GradationSliderStops_PreviewKeyDown;
                gradationSliderStops.PreviewKeyUp -= GradationSliderStops_PreviewKeyUp;
            }

            GradientStopsChanged.Dispose();
            SelectionChanged.Dispose();
        }
        #endregion

        #region IEventLocker 구현  

        /// <summary>
        /// While true, the handlers and public methods still change the stops, but they raise
        /// neither `GradientStopsChanged` nor `SelectionChanged`.
        /// </summary>
        public bool IsEventLock { get; set; }

        #endregion

        #region Handler

        #region Template event

        Border gradationSliderBar;
        ListBox gradationSliderStops;

        /// <summary>
        /// Looks up the two template parts and subscribes to their mouse, key and selection events.
        /// The bar and the list get the "click to add" tooltip only if the template gave them none.
        /// When neither collection exists yet, it seeds the default black-to-white gradient through
        /// `SetGradientStops(null)`. That call does not re-enter `ApplyTemplate`, because
        /// `gradationSliderStops` is already set by then.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            gradationSliderBar = this.GetTemplateChild("PART_Bar") as Border;
            gradationSliderStops = this.GetTemplateChild("PART_Stops") as ListBox;

            gradationSliderBar.PreviewMouseLeftButtonDown += GradationSliderBar_PreviewMouseLeftButtonDown;
            gradationSliderBar.PreviewMouseMove += gradationSliderBar_PreviewMouseMove;

            gradationSliderStops.PreviewMouseLeftButtonDown += GradationSliderStops_PreviewMouseLeftButtonDown;
            gradationSliderStops.PreviewMouseMove += gradationSliderStops_PreviewMouseMove;
            gradationSliderStops.MouseMove += GradationSliderStops_MouseMove;
            gradationSliderStops.PreviewMouseLeftButtonUp += GradationSliderStops_PreviewMouseLeftButtonUp;
            gradationSliderStops.SelectionChanged += GradationSliderStops_SelectionChanged;
            gradationSliderStops.MouseEnter += GradationSliderStops_MouseEnter;
            gradationSliderStops.MouseLeave += GradationSliderStops_MouseLeave;
            gradationSliderStops.PreviewKeyDown += GradationSliderStops_PreviewKeyDown;
            gradationSliderStops.PreviewKeyUp += GradationSliderStops_PreviewKeyUp;

            if (gradationSliderBar.ToolTip == null && engine != null)
            {
                gradationSliderBar.ToolTip = engine.StringManager.GetString("IDS_ClickToAddGradientStops", false);
            }

            if (gradationSliderStops.ToolTip == null && engine != null)
            {
                gradationSliderStops.ToolTip = engine.StringManager.GetString("IDS_ClickToAddGradientStops", false);
            }

            if (this.BrushGradientStops == null && this.ListBoxGradientStops == null)
            {
                this.SetGradientStops(null);
            }
        }

        /// <summary>
        /// Adds a stop where the bar was clicked. It copies the color of the selected stop, so
        /// `SelectedIndex` must point at an existing stop.
        /// </summary>
        private void GradationSliderBar_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GradientStopData originalData = this.ListBoxGradientStops[this.SelectedIndex];
            // Offset is the click position as a fraction of the bar width. For example, a click at
            // x = 50 on a 200-pixel bar gives 0.25.
            double offset = Mouse.GetPosition(this.gradationSliderBar).X / this.gradationSliderBar.ActualWidth;
            GradientStopData data = new GradientStopData(new ColorInfo(originalData.ColorInfo), offset);
            if (this.AddGradientStop(data))
            {
                if (!IsEventLock && this.GradientStopsChanged != null)
                {
                    this.GradientStopsChanged(this, null);
                }
                // New stops are appended, so list order is insertion order, not offset order. The
                // new stop is therefore at `Count - 1`.
                this.SelectedIndex = this.ListBoxGradientStops.Count - 1;
            }
            else
            {
                // At the `MaxGradientStops` limit the press is marked handled, so it goes no
                // further down the tree.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the "add" cursor over the bar, but only when no drag is in progress.
        /// </summary>
        private void gradationSliderBar_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                this.Cursor = GradationSliderCursor.GetCursor(engine.PathManager, GradationSliderCursor.CursorType.Add);
            }
        }

        /// <summary>
        /// Handles a press inside the stops list. `ContainerFromElement` returns the item container
        /// under the pointer, or null on empty space.
        /// </summary>
        private void GradationSliderStops_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GradientStopData originalData = this.ListBoxGradientStops[this.SelectedIndex];
            DependencyObject obj = e.OriginalSource as DependencyObject;
            if (obj != null)
            {
                FrameworkElement container = gradationSliderStops.ContainerFromElement(obj) as FrameworkElement;
                if (container == null)
                {
                    // The offset is measured against the bar, not the list, so a click on empty
                    // list space maps to the same 0–1 scale as a click on the bar.
                    double offset = Mouse.GetPosition(this.gradationSliderBar).X / this.gradationSliderBar.ActualWidth;
                    GradientStopData data = new GradientStopData(new ColorInfo(originalData.ColorInfo), offset);
                    if (this.AddGradientStop(data))
                    {
                        if (!IsEventLock && this.GradientStopsChanged != null)
                        {
                            this.GradientStopsChanged(this, null);
                        }
                        this.SelectedIndex = this.ListBoxGradientStops.Count - 1;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    int index = gradationSliderStops.ItemContainerGenerator.IndexFromContainer(container);
                    // A double-click on the already-selected thumb toggles the context menu. Any
                    // other press on a thumb just selects it.
                    if (e.ClickCount == 2 && this.SelectedIndex == index && this.ContextMenuImpl != null)
                    {
                        if (this.Focusable)
                        {
                            this.Focus();
                        }

                        // The menu is anchored to the item's thumb only while it is closed, so a
                        // menu that is already open keeps its anchor while it is being closed.
                        if (!this.ContextMenuImpl.IsOpen)
                        {
                            Track track = Util.FindChild(container, "PART_Track") as Track;
                            if (track != null)
                            {
                                this.ContextMenuImpl.PlacementTarget = track.Thumb;
                            }
                        }

                        this.ContextMenuImpl.IsOpen = !this.ContextMenuImpl.IsOpen;
                        // Marking the press handled keeps the list from processing the
                        // double-click itself.
                        e.Handled = true;
                    }
                    else
                    {
                        this.SelectedIndex = index;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the cursor for the stops list. It shows "add" over empty space and "move" over a
        /// thumb. It shows "delete" while a thumb is being dragged with the pointer above or below
        /// the control, which is the same vertical test the button-up handler uses to remove a
        /// stop.
        /// </summary>
        private void gradationSliderStops_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            DependencyObject obj = e.OriginalSource as DependencyObject;
            GradationSliderCursor.CursorType cursorType = GradationSliderCursor.CursorType.Add;

            if (obj != null)
            {
                FrameworkElement container = gradationSliderStops.ContainerFromElement(obj) as FrameworkElement;
                if (container != null)
                {
                    cursorType = GradationSliderCursor.CursorType.Move;
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        Point point = e.GetPosition(this);
                        if (point.Y < 0 || point.Y >= this.ActualHeight)
                        {
                            cursorType = GradationSliderCursor.CursorType.Delete;
                        }
                    }
                }
            }
            this.Cursor = GradationSliderCursor.GetCursor(engine.PathManager, cursorType);
        }

        /// <summary>
        /// While the left button is held over a thumb, this forwards the drag and reports the stops
        /// as changed on every move, so listeners follow the drag live.
        /// </summary>
        private void GradationSliderStops_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            DependencyObject obj = e.OriginalSource as DependencyObject;
            if (obj != null)
            {
                FrameworkElement container = gradationSliderStops.ContainerFromElement(obj) as FrameworkElement;
                if (container != null)
                {
                    // If nothing has captured the mouse yet, it raises a synthetic
                    // `MouseLeftButtonDown` on the item's `Thumb`. A `Thumb` starts its drag and
                    // captures the mouse on that event, and once captured, `Mouse.Captured` is
                    // non-null so this runs only once per drag.
                    if (Mouse.Captured == null)
                    {
                        Track track = Util.FindChild(container, "PART_Track") as Track;
                        if (track != null)
                        {
                            MouseButtonEventArgs args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left);
                            args.RoutedEvent = Track.MouseLeftButtonDownEvent;
                            track.Thumb.RaiseEvent(args);
                        }
                    }

                    if (!IsEventLock && this.GradientStopsChanged != null)
                    {
                        this.GradientStopsChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// On release over a thumb, a pointer outside the control's height removes that stop,
        /// unless only `MinGradientStops` remain. `GradientStopsChanged` is raised after every
        /// release over a thumb, so the end of a plain drag is reported too.
        /// </summary>
        private void GradationSliderStops_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DependencyObject obj = e.OriginalSource as DependencyObject;
            if (obj != null)
            {
                DependencyObject container = gradationSliderStops.ContainerFromElement(obj);
                if (container != null)
                {
                    int index = gradationSliderStops.ItemContainerGenerator.IndexFromContainer(container);
                    Point point = e.GetPosition(this);
                    if (point.Y < 0 || point.Y >= this.ActualHeight)
                    {
                        if (this.RemoveGradientStop(index))
                        {
                            // Selection moves to the previous stop, or stays at 0. For example,
                            // removing index 3 selects 2, and removing index 0 selects 0.
                            this.SelectedIndex = Math.Max(index - 1, 0);
                        }
                    }

                    if (!IsEventLock && this.GradientStopsChanged != null)
                    {
                        this.GradientStopsChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Brings the newly selected stop to the front. Stops whose `ZIndex` is above the selected
        /// one's old value drop by one, and the selected stop gets `Count`. For example, with
        /// z-values 0, 1, 2, selecting the z-0 stop turns the others into 0, 1 and itself into 3.
        /// Deselection-only changes (nothing added) are ignored.
        /// </summary>
        private void GradationSliderStops_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                int zIndex = this.ListBoxGradientStops[this.SelectedIndex].ZIndex;
                for (int i = 0; i < this.ListBoxGradientStops.Count; i++)
                {
                    if (i != this.SelectedIndex && zIndex < this.ListBoxGradientStops[i].ZIndex)
                    {
                        this.ListBoxGradientStops[i].ZIndex--;
                    }
                }
                this.ListBoxGradientStops[this.SelectedIndex].ZIndex = this.ListBoxGradientStops.Count;
                if (!this.IsEventLock && this.SelectionChanged != null)
                {
                    this.SelectionChanged(this, e);
                }
            }
            // The list's routed `SelectionChanged` is always marked handled, so it stops here.
            // Listeners see only this control's own `SelectionChanged`.
            e.Handled = true;
        }

        /// <summary>
        /// `StaysOpen` on the context menu is true while the pointer is outside the stops list and
        /// false while it is inside.
        /// </summary>
        private void GradationSliderStops_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ContextMenuImpl != null)
            {
                this.ContextMenuImpl.StaysOpen = true;
            }
        }

        private void GradationSliderStops_MouseEnter(object sender, MouseEventArgs e)
        {
            if (ContextMenuImpl != null)
            {
                this.ContextMenuImpl.StaysOpen = false;
            }
        }

        private void GradationSliderStops_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            IsNeedPropertyChangedAction = true;
        }

        private void GradationSliderStops_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            IsNeedPropertyChangedAction = false;
        }

        #endregion

        #region Data event

        /// <summary>
        /// Appends a stop unless the limit is reached, and returns false in that case.
        /// </summary>
        private bool AddGradientStop(GradientStopData data)
        {
            if (this.ListBoxGradientStops.Count < this.MaxGradientStops)
            {
                // A new stop takes the next `ZIndex` above all existing ones, which puts it in
                // front.
                data.ZIndex = this.ListBoxGradientStops.Count;
                // Unsubscribing before subscribing keeps one handler per data object, even if the
                // same instance is added again.
                data.PropertyChanged -= data_PropertyChanged;
                data.PropertyChanged += data_PropertyChanged;
                // The brush stop and the list item are added in the same order, so index i names
                // the same stop in both collections.
                this.BrushGradientStops.Add(data.GradientStop);
                this.ListBoxGradientStops.Add(data);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Forwards changes to a stop's `GradientStop` property as `GradientStopsChanged`, but only
        /// while `IsNeedPropertyChangedAction` is set and events are not locked.
        /// </summary>
        void data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "GradientStop" && IsNeedPropertyChangedAction && !this.IsEventLock  && this.GradientStopsChanged != null)
            {
                this.GradientStopsChanged(this, null);
            }
        }


        /// <summary>
        /// Removes the stop at `index` from both collections. It returns false when only
        /// `MinGradientStops` remain or when `index` is at or past `Count`.
        /// </summary>
        private bool RemoveGradientStop(int index)
        {
            if (this.ListBoxGradientStops.Count > this.MinGradientStops && this.ListBoxGradientStops.Count > index)
            {
                // Every `ZIndex` above the removed one drops by one, which keeps the values
                // contiguous. For example, removing the z-1 stop from 0, 1, 2 leaves 0, 1.
                int zIndex = this.ListBoxGradientStops[index].ZIndex;
                for (int i = 0; i < this.ListBoxGradientStops.Count; i++)
                {
                    if (zIndex < this.ListBoxGradientStops[i].ZIndex)
                    {
                        this.ListBoxGradientStops[i].ZIndex--;
                    }
                }
                this.BrushGradientStops.RemoveAt(index);
                this.ListBoxGradientStops.RemoveAt(index);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #endregion

        #region Public method

        /// <summary>
        /// Replaces the edited stops with `datas`. It creates the collections and applies the
        /// template if needed, then updates existing stops in place and adds or removes only the
        /// difference. A null array, or one shorter than `MinGradientStops`, is replaced with a
        /// black stop at 0 and a white stop at 1.
        /// </summary>
        public void SetGradientStops(GradientStopData[] datas)
        {
            if (this.BrushGradientStops == null)
            {
                this.BrushGradientStops = new GradientStopCollection();
            }

            if (this.ListBoxGradientStops == null)
            {
                this.ListBoxGradientStops = new ObservableCollection<GradientStopData>();
            }

            if (datas == null || datas.Length < this.MinGradientStops)
            {
                datas = new GradientStopData[this.MinGradientStops];
                datas[0] = new GradientStopData(new ColorInfo(Colors.Black), 0);
                datas[1] = new GradientStopData(new ColorInfo(Colors.White), 1);
            }

            if (this.gradationSliderStops == null)
            {
                this.ApplyTemplate();
            }

            // Reusing existing items keeps their subscriptions and `ZIndex` values, and the
            // overlapping stops are updated through `SetGradientStop`.
            if (this.ListBoxGradientStops.Count != datas.Length)
            {
                if (this.ListBoxGradientStops.Count > datas.Length)
                {
                    for (int i = 0; i < datas.Length; i++)
                    {
                        this.SetGradientStop(i, datas[i].ColorInfo, datas[i].Offset, datas[i].Alpha);
                    }

                    // Each removal shifts the rest down, so the loop removes at the same index
                    // until `Count` equals `datas.Length`. For example, 5 stops and 3 inputs
                    // update indices 0–2, then remove index 3 twice. Because `datas.Length` is at
                    // least `MinGradientStops`, the minimum guard never stops this loop early.
                    int removeIndex = datas.Length;
                    while (removeIndex < this.ListBoxGradientStops.Count)
                    {
                        this.RemoveGradientStop(removeIndex);
                    }
                }
                else
                {
                    for (int i = 0; i < this.ListBoxGradientStops.Count; i++)
                    {
                        this.SetGradientStop(i, datas[i].ColorInfo, datas[i].Offset, datas[i].Alpha);
                    }

                    for (int i = this.ListBoxGradientStops.Count; i < datas.Length; i++)
                    {
                        // Extra inputs are added as the given `GradientStopData` instances
                        // themselves, and each gets the next `ZIndex`.
                        this.AddGradientStop(datas[i]);
                    }
                }

                // Clamps the selection after the count changes. An out-of-range index, including
                // the initial -1, becomes 0.
                this.SetSelectedGradientStopIndex(this.SelectedIndex);
            }
            else
            {
                for (int i = 0; i < this.ListBoxGradientStops.Count; i++)
                {
                    this.SetGradientStop(i, datas[i].ColorInfo, datas[i].Offset, datas[i].Alpha);
                }
            }
        }

        /// <summary>
        /// Returns a new array, but it holds the same `GradientStopData` objects the control edits.
        /// Changes made to them show up in the slider.
        /// </summary>
        public GradientStopData[] GetGradientStops()
        {
            GradientStopData[] datas = new GradientStopData[this.ListBoxGradientStops.Count];

            for (int i = 0; i < this.ListBoxGradientStops.Count; i++)
            {
                datas[i] = this.ListBoxGradientStops[i];
            }

            return datas;
        }

        public int GetGradientStopsCount()
        {
            return this.ListBoxGradientStops.Count;
        }

        /// <summary>
        /// Duplicates the selected stop's color into a new stop halfway to its nearest neighbour.
        /// The new stop is then selected, and it returns false at `MaxGradientStops`.
        /// </summary>
        public bool AddSelectedGradientStop()
        {
            GradientStopData originalGradientStopData = this.ListBoxGradientStops[this.SelectedIndex];
            double neighbourOffset = 0, newOffset;
            GradientStopData cloneData;

            // Chooses the side first. `neighbourOffset` becomes 1 (search rightwards) if any stop
            // lies right of the selected one. Otherwise it stays 0 and the search goes leftwards.
            for (int i = 0; i < this.ListBoxGradientStops.Count; i++)
            {
                if (originalGradientStopData.Offset < this.ListBoxGradientStops[i].Offset)
                {
                    neighbourOffset = 1;
                    break;
                }
            }

            // This finds the nearest neighbour on the chosen side, and the new stop goes halfway
            // to it. For example, with stops at 0, 0.4 and 0.8 and 0.4 selected, neighbourOffset becomes
            // 0.8 and the new stop is placed at 0.6. With stops at 0 and 0.5 and 1.0 selected,
            // neighbourOffset becomes 0.5 and the new stop is placed at 0.75.
            for (int i = 0; i < this.ListBoxGradientStops.Count; i++)
            {
                if (originalGradientStopData.Offset < neighbourOffset && originalGradientStopData.Offset < this.ListBoxGradientStops[i].Offset)
                {
                    neighbourOffset = Math.Min(neighbourOffset, this.ListBoxGradientStops[i].Offset);
                }
                else if (originalGradientStopData.Offset > neighbourOffset && originalGradientStopData.Offset > this.ListBoxGradientStops[i].Offset)
                {
                    neighbourOffset = Math.Max(neighbourOffset, this.ListBoxGradientStops[i].Offset);
                }
            }
            newOffset = (originalGradientStopData.Offset + neighbourOffset) / 2;
            cloneData = new GradientStopData(new ColorInfo(originalGradientStopData.ColorInfo), newOffset);

            // `GradientStopsChanged` is raised before the new stop is selected.
            bool result = this.AddGradientStop(cloneData);
            if (result)
            {
                if (!IsEventLock && this.GradientStopsChanged != null)
                {
                    this.GradientStopsChanged(this, null);
                }
                this.SelectedIndex = this.ListBoxGradientStops.Count - 1;
            }
            return result;
        }

        /// <summary>
        /// Removes the selected stop and selects the one before it, or 0. Listeners of
        /// `GradientStopsChanged` already see the new selection, because it is set before the event
        /// is raised.
        /// </summary>
        public bool RemoveSelectedGradientStop()
        {
            int temp = this.SelectedIndex;
            bool result = this.RemoveGradientStop(this.SelectedIndex);
            if (result)
            {
                this.SelectedIndex = Math.Max(temp - 1, 0);
                if (!this.IsEventLock && this.GradientStopsChanged != null)
                {
                    this.GradientStopsChanged(this, null);
                }
            }
            return result;
        }

        /// <summary>
        /// Each argument left at its default leaves that part unchanged: a null color, an offset
        /// outside 0–1 (the default -1) or a NaN alpha. Raises no event of its own.
        /// </summary>
        public void SetGradientStop(int index, ColorInfo colorInfo = null, double offset = -1, float alpha = float.NaN)
        {
            if (colorInfo != null)
            {
                // The old `ColorInfo` is disposed only when it is a different object from the new
                // one. Passing the stop's own `ColorInfo` back keeps it alive.
                if (!object.ReferenceEquals(this.ListBoxGradientStops[index].ColorInfo, colorInfo))
                {
                    ListBoxGradientStops[index].ColorInfo.Dispose();
                }
                this.ListBoxGradientStops[index].ColorInfo = colorInfo;
            }

            if (0 <= offset && offset <= 1)
            {
                this.ListBoxGradientStops[index].Offset = offset;
            }

            if (!float.IsNaN(alpha))
            {
                this.ListBoxGradientStops[index].Alpha = alpha;
            }
        }

        public GradientStopData GetSelectedGradientStop()
        {
            int index = this.SelectedIndex;
            return this.ListBoxGradientStops[index];
        }

        public int GetSelectedGradientStopIndex()
        {
            return this.SelectedIndex;
        }

        /// <summary>
        /// Any index outside 0 to `Count - 1` selects the first stop instead.
        /// </summary>
        public void SetSelectedGradientStopIndex(int index)
        {
            if (index < 0 || index >= this.ListBoxGradientStops.Count)
            {
                this.SelectedIndex = 0;
            }
            else
            {
                this.SelectedIndex = index;
            }
        }
        #endregion
    }

    #region EditImplAutomationPeer

    /// <summary>
    /// Gives UI automation an edit control named from the `EditImpl`'s caption, text and mnemonic.
    /// </summary>
    public class EditImplAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer
    {
        public EditImplAutomationPeer(EditImpl owner) : base(owner) { }
        protected override string GetClassNameCore()
        {
            return "EditImplBase";
        }
        /// <summary>
        /// Joins the non-empty parts as "caption : text ALT+mnemonic" and leaves out any empty
        /// part. For example, caption "Width", text "12" and mnemonic "W" give "Width : 12 ALT+W".
        /// Without a mnemonic the result keeps a trailing space, as in "Width : 12 ".
        /// </summary>
        protected override string GetNameCore()
        {
            EditImpl edit = Owner as EditImpl;
            if (edit == null) { return string.Empty; }

            string caption = (!string.IsNullOrEmpty(edit.Caption)) ? edit.Caption : string.Empty;
            string text = (!string.IsNullOrEmpty(edit.Text)) ? edit.Text : string.Empty;
            string mnemonic = (!string.IsNullOrEmpty(edit.Mnemonic)) ? edit.Mnemonic : string.Empty;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(caption)) { sb.Append(string.Format("{0} : ", caption)); }
            if (!string.IsNullOrEmpty(text)) { sb.Append(string.Format("{0} ", text)); }
            if (!string.IsNullOrEmpty(mnemonic)) { sb.Append(string.Format("ALT+{0}", mnemonic)); }

            return sb.ToString();
        }

        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.Edit;
        }
    }

    #endregion
}
