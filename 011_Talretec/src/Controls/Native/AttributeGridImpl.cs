/*
 * Rows are kept in an ObservableCollection, and the grid shows them through one
 * ListCollectionView, so grouping and sorting change only the view while Items keeps insertion
 * order. OnApplyTemplate finds the template grid, binds it to the view, applies any selection
 * asked for before then, and hooks the grid's selection, key and button events, which are passed
 * on as this control's own events. Items are subscribed as they are inserted; Clear unsubscribes
 * and disposes them, and Dispose runs Clear after unhooking the grid.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Talretec.Controls.Widgets;
using DataGrid = System.Windows.Controls.DataGrid;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the AttributeGrid widget: a two-column grid ("PART_DataGrid") of name and
    /// value rows (AttrItem), optionally grouped by the item's group and sorted by caption. A
    /// value change raises PropertyChanged, a new cell selection Commanding, and the "..." button
    /// of a row DlgRunnerClicked.
    /// </summary>
    [TemplatePart(Name = "PART_DataGrid", Type = typeof(DataGrid))]
    public sealed class AttributeGridImpl : Control, IDisposable
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(AttributeGridImpl), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to ContainerType.None.
        /// </summary>
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(AttributeGridImpl), new PropertyMetadata(ContainerType.None));

        public static readonly DependencyProperty NoListTextProperty =
            DependencyProperty.Register("NoListText", typeof(string), typeof(AttributeGridImpl), new PropertyMetadata(null));

        /// <summary>
        /// Rows in insertion order; IsGroup and Sort never reorder this collection, only the view
        /// below.
        /// </summary>
        private readonly ObservableCollection<AttrItem> items = new ObservableCollection<AttrItem>();
        /// <summary>
        /// Built once in the constructor over items, so it follows every insert and clear; IsGroup
        /// and Sort replace its group and sort descriptions.
        /// </summary>
        private readonly ListCollectionView view;
        private AutomationPeer automationPeer;
        /// <summary>
        /// Selection asked for while there is no template grid, -1 meaning none; OnApplyTemplate
        /// hands it to the grid, and the setter keeps it updated so a reapplied template restores
        /// the last index set.
        /// </summary>
        private int pendingIndex = -1;
        private bool isGroup;
        private bool sort;
        private bool disposed;

        /// <summary>
        /// Points the default style key at this type so the theme style that supplies PART_DataGrid
        /// is applied.
        /// </summary>
        static AttributeGridImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AttributeGridImpl), new FrameworkPropertyMetadata(typeof(AttributeGridImpl)));
        }

        public AttributeGridImpl(Engine engine, AttributeGrid owner)
        {
            this.Engine = engine;
            this.Owner = owner;
            // The view has to exist before IsGroup or Sort is set, because their setters write to
            // it.
            this.view = new ListCollectionView(this.items);
        }

        /// <summary>
        /// Raised when the selected cells changed.
        /// </summary>
        public event SelectedCellsChangedEventHandler Commanding;

        /// <summary>
        /// Raised with the changed item as sender when a value changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the dialog button of a row was clicked.
        /// </summary>
        public event RoutedEventHandler DlgRunnerClicked;

        /// <summary>
        /// Raised with this control as sender for each key that reaches the grid, before the grid
        /// handles it, so a handler that sets Handled stops the grid's own key handling.
        /// </summary>
        public event KeyEventHandler ItemKeyDown;

        public Engine Engine { get; private set; }

        public AttributeGrid Owner { get; private set; }

        /// <summary>
        /// The grid of the template.
        /// </summary>
        public DataGrid DataGridSite { get; private set; }

        public ObservableCollection<AttrItem> Items
        {
            get { return this.items; }
        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        /// <summary>
        /// Text shown while the grid holds no rows.
        /// </summary>
        public string NoListText
        {
            get { return (string)GetValue(NoListTextProperty); }
            set { SetValue(NoListTextProperty, value); }
        }

        /// <summary>
        /// Upper limit on the measured width; null, zero or a negative value leaves the constraint
        /// unchanged.
        /// </summary>
        public double? DefaultWidth { get; set; }

        public double? DefaultHeight { get; set; }

        /// <summary>
        /// Groups the rows by their Group.
        /// </summary>
        public bool IsGroup
        {
            get { return this.isGroup; }
            set
            {
                this.isGroup = value;
                // Cleared first, so setting true twice still groups once and setting false removes
                // grouping.
                this.view.GroupDescriptions.Clear();
                if (value)
                    this.view.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            }
        }

        /// <summary>
        /// Sorts the rows by caption.
        /// </summary>
        public bool Sort
        {
            get { return this.sort; }
            set
            {
                this.sort = value;
                // Cleared first, so setting true twice still sorts once by Caption ascending and
                // setting false restores insertion order.
                this.view.SortDescriptions.Clear();
                if (value)
                    this.view.SortDescriptions.Add(new SortDescription("Caption", ListSortDirection.Ascending));
            }
        }

        public int SelectedIndex
        {
            // Before the template is applied the pending index is returned, so an early value
            // reads back unchanged.
            get { return this.DataGridSite != null ? this.DataGridSite.SelectedIndex : this.pendingIndex; }
            set
            {
                this.pendingIndex = value;
                if (this.DataGridSite != null)
                    this.DataGridSite.SelectedIndex = value;
            }
        }

        public object SelectedItem
        {
            get { return this.DataGridSite != null ? this.DataGridSite.SelectedItem : null; }
            set
            {
                // Without a grid the item is stored as its index in Items; IndexOf gives -1 for
                // null, a non-AttrItem or an item not held, which clears the pending selection.
                if (this.DataGridSite != null)
                    this.DataGridSite.SelectedItem = value;
                else
                    this.pendingIndex = this.items.IndexOf(value as AttrItem);
            }
        }

        public void AddItem(AttrItem item)
        {
            // Appends by inserting at Count.
            InsertItem(this.items.Count, item);
        }

        public void InsertItem(int index, AttrItem item)
        {
            // A null item is ignored and not subscribed.
            if (item == null)
                return;

            // Clear is the place where this subscription is removed again.
            item.PropertyChanged += Item_PropertyChanged;
            // Clamps the index into 0..Count: with 3 items, index 7 inserts at 3 and index -2 at
            // 0.
            this.items.Insert(Math.Max(0, Math.Min(index, this.items.Count)), item);
        }

        public void Clear()
        {
            // Each item is unsubscribed and disposed before the collection is emptied, so items
            // taken out by Clear are no longer usable.
            foreach (AttrItem item in this.items)
            {
                item.PropertyChanged -= Item_PropertyChanged;
                item.Dispose();
            }

            this.items.Clear();
        }

        public override void OnApplyTemplate()
        {
            // Unhooks the grid of a previous template first, so reapplying a template leaves no
            // handlers on the old grid.
            UnregisterGridEvents();
            base.OnApplyTemplate();

            this.DataGridSite = GetTemplateChild("PART_DataGrid") as DataGrid;
            // Without the part nothing is bound and the selection stays pending.
            if (this.DataGridSite == null)
                return;

            this.DataGridSite.ItemsSource = this.view;
            // Hands over the selection asked for before the template existed; -1 selects nothing.
            this.DataGridSite.SelectedIndex = this.pendingIndex;
            this.DataGridSite.SelectedCellsChanged += DataGrid_SelectedCellsChanged;
            this.DataGridSite.PreviewKeyDown += DataGrid_PreviewKeyDown;
            // The routed Click is caught on the grid, so clicks of any button inside the rows
            // arrive here as they bubble up.
            this.DataGridSite.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(DataGrid_ButtonClick));
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // For example, DefaultWidth 200 turns a 500 or infinite width into 200, while a 150
            // width stays 150; the height below works the same way.
            if (this.DefaultWidth.HasValue && this.DefaultWidth.Value > 0)
                constraint.Width = Math.Min(constraint.Width, this.DefaultWidth.Value);

            if (this.DefaultHeight.HasValue && this.DefaultHeight.Value > 0)
                constraint.Height = Math.Min(constraint.Height, this.DefaultHeight.Value);

            return base.MeasureOverride(constraint);
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passed on with the changed item as sender, not this control.
            if (this.PropertyChanged != null)
                this.PropertyChanged(sender, e);
        }

        private void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (this.Commanding != null)
                this.Commanding(this, e);
        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.ItemKeyDown != null)
                this.ItemKeyDown(this, e);
        }

        private void DataGrid_ButtonClick(object sender, RoutedEventArgs e)
        {
            // The sender is the element that raised the click, not this control.
            if (this.DlgRunnerClicked != null)
                this.DlgRunnerClicked(e.OriginalSource, e);
        }

        private void UnregisterGridEvents()
        {
            if (this.DataGridSite == null)
                return;

            this.DataGridSite.SelectedCellsChanged -= DataGrid_SelectedCellsChanged;
            this.DataGridSite.PreviewKeyDown -= DataGrid_PreviewKeyDown;
            // A new delegate to the same method and target compares equal, so this removes the
            // handler added in OnApplyTemplate.
            this.DataGridSite.RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(DataGrid_ButtonClick));
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Created on the first request and reused for later ones.
            if (this.automationPeer == null)
                this.automationPeer = new AttributeGridImplAutomationPeer(this);

            return this.automationPeer;
        }

        public void Dispose()
        {
            // A second call does nothing.
            if (this.disposed)
                return;

            // Handlers come off the grid first, then Clear unsubscribes and disposes the items
            // before the references are dropped.
            UnregisterGridEvents();
            Clear();
            this.DataGridSite = null;
            this.Commanding = null;
            this.PropertyChanged = null;
            this.DlgRunnerClicked = null;
            this.ItemKeyDown = null;
            this.automationPeer = null;
            this.Engine = null;
            this.Owner = null;
            this.disposed = true;
        }
    }
}
