/*
 * Wraps a SymbolImpl, configured as a horizontal grid, in a templated content control whose left
 * and right arrow parts step the selection by one item and scroll to it. OnApplyTemplate finds the
 * template parts, hooks the arrow presses and the inner control's events, and places the inner
 * control as Content. From then on, item events are re-raised with this control as sender, and
 * EnableLeftRightButton recomputes which arrows are enabled after each selection change, removal
 * or template load. The dialog measure modes take the height from a single symbol cell.
 * HideSelectedIndex swaps the panel's selection brushes to hide or restore the highlight.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Util;
using Microsoft.Win32;
using Size = System.Windows.Size;
using Border = System.Windows.Controls.Border;

namespace Talretec.Controls.Native
{
    [TemplatePart(Name = "PART_Root", Type = typeof(Border))]
    public sealed class HorizSymbolImpl : ContentControl, IDisposable, IEventLocker, IMeasureSupportable, IAutomationPeerImpl
    {
        #region Private Fields

        /// <summary>
        /// Inner control that holds the items, the selection and the panel; most public members
        /// here delegate to it. It is created in the constructor and cleared on dispose.
        /// </summary>
        private SymbolImpl symbolImpl;
        
        /// <summary>
        /// Template parts found in OnApplyTemplate: partRoot supplies the border thickness used in
        /// measurement, and the two buttons are the arrow areas whose IsEnabled is set by
        /// EnableLeftRightButton.
        /// </summary>
        private Border partRoot;
        private Border leftButton;
        private Border rightButton;

        #endregion

        #region Public Properties

        public SymbolPanelImpl Panel
        {
            get
            {
                return symbolImpl.Panel;
            }
        }
        
        public string Caption             { get; set; }

        public static readonly DependencyProperty EmptyTextProperty = DependencyProperty.Register("EmptyText", typeof(string), typeof(HorizSymbolImpl), new PropertyMetadata(string.Empty));
        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        public static readonly DependencyProperty LeftButtonToolTipProperty = DependencyProperty.Register("LeftButtonToolTip", typeof(string), typeof(HorizSymbolImpl), new PropertyMetadata(string.Empty));
        public string LeftButtonToolTip
        {
            get { return (string)GetValue(LeftButtonToolTipProperty); }
            set { SetValue(LeftButtonToolTipProperty, value); }
        }

        public static readonly DependencyProperty RightButtonToolTipProperty = DependencyProperty.Register("RightButtonToolTip", typeof(string), typeof(HorizSymbolImpl), new PropertyMetadata(string.Empty));
        public string RightButtonToolTip
        {
            get { return (string)GetValue(RightButtonToolTipProperty); }
            set { SetValue(RightButtonToolTipProperty, value); }
        }

        public int SelectedIndex
        {
            get { return symbolImpl.SelectedIndex; }
            set { symbolImpl.SelectedIndex = value; }
        }

        public string SelectedString
        {
            get
            {
                // An index of -1 means nothing is selected, and it maps to an empty string instead
                // of a lookup.
                if (symbolImpl.SelectedIndex == -1)
                {
                    return string.Empty;
                }
                return symbolImpl.Items.GetString(symbolImpl.SelectedIndex);
            }
        }

        public ISymbolItems Items
        {
            get
            {
                return symbolImpl.Items;
            }
            set
            {
                // Replaces the inner list and subscribes to its Removed event, so HasItems and the
                // arrows follow later removals. HasItems is then derived from the new list: a null
                // or empty list gives false.
                symbolImpl.Items = value;
                symbolImpl.Items.Removed += new EventHandler(Items_Removed);
                HasItems = symbolImpl.Items == null || symbolImpl.Items.Count == 0 ? false : true;
            }
        }
        /// <summary>
        /// Runs when the item list reports a removal. It recomputes HasItems from the new count and
        /// then re-evaluates the arrows, which depend on that flag.
        /// </summary>
        private void Items_Removed(object sender, EventArgs e)
        {
            HasItems = Items.Count == 0 ? false : true;
            EnableLeftRightButton();
        }

        /// <summary>
        /// Kept in step with the item count by the Items setter and Items_Removed.
        /// EnableLeftRightButton disables both arrows while this is false.
        /// </summary>
        public static readonly DependencyProperty HasItemsProperty = DependencyProperty.Register("HasItems", typeof(bool), typeof(HorizSymbolImpl), new PropertyMetadata(false));
        public bool HasItems
        {
            get
            {
                return (bool)GetValue(HasItemsProperty);
            }
            set
            {
                SetValue(HasItemsProperty, value);
            }
        }

        /// <summary>
        /// Lower bound for the width in DialogDefault measurement. It can be set from outside but
        /// only read here.
        /// </summary>
        public double? DefaultWidth { private get; set; }

        #endregion

        #region Public Events

        /// <summary>
        /// These are re-raised from the inner control with this control as the sender.
        /// </summary>
        public event RoutedEventHandler ItemMouseDoubleClick;
        public event RoutedEventHandler ItemMouseRightBtnClick;
        public event RoutedEventHandler ItemSelectionChanged;
        public event KeyEventHandler ItemKeyDown;
        /// <summary>
        /// Raised by HideSelectedIndex after the highlight has been hidden or shown.
        /// </summary>
        public event RoutedEventHandler SelectionStatusChanged;

        #endregion

        #region Ctor & Dtor

        static HorizSymbolImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HorizSymbolImpl), new FrameworkPropertyMetadata(typeof(HorizSymbolImpl)));
        }

        /// <summary>
        /// Configures the inner control as a borderless horizontal grid with mouse-over
        /// highlighting. It only becomes Content once the template is applied.
        /// </summary>
        public HorizSymbolImpl(Engine engine)
        {
            symbolImpl = new SymbolImpl(engine);
            symbolImpl.IsHoriz = true;
            symbolImpl.IsGrid = true;
            symbolImpl.IsBorderVisibility = false;
            symbolImpl.IsEnableMouseOver = true;           
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        /// <summary>
        /// Guarded by the disposed flag, so a second call does nothing. Handlers are detached
        /// first, while the button and inner-control references still exist; after that the inner
        /// control is disposed and all references and subscribers are dropped.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (symbolImpl != null)
                {
                    symbolImpl.Dispose();
                    symbolImpl = null;
                }

                if (partRoot != null)
                {
                    partRoot = null;
                }

                if (leftButton != null)
                {
                    leftButton = null;
                }

                if (rightButton != null)
                {
                    rightButton = null;
                }

                if (ItemMouseDoubleClick != null)
                {
                    ItemMouseDoubleClick = null;
                }

                if (ItemMouseRightBtnClick != null)
                {
                    ItemMouseRightBtnClick = null;
                }

                if (ItemSelectionChanged != null)
                {
                    ItemSelectionChanged = null;
                }

                if (ItemKeyDown != null)
                {
                    ItemKeyDown = null;
                }

                if (SelectionStatusChanged != null)
                {
                    SelectionStatusChanged = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Removes the handlers that OnApplyTemplate attached. The null checks cover a control that
        /// is disposed before its template was ever applied.
        /// </summary>
        private void UnregisterEvent()
        {
            if (leftButton != null)
            {
                leftButton.PreviewMouseDown -= new MouseButtonEventHandler(leftButton_PreviewMouseDown);
            }

            if (rightButton != null)
            {
                rightButton.PreviewMouseDown -= new MouseButtonEventHandler(rightButton_PreviewMouseDown);
            }

            if (symbolImpl != null)
            {
                symbolImpl.ItemSelectionChanged -= new SelectionChangedEventHandler(symbolImpl_ItemSelectionChanged);
                symbolImpl.ItemMouseDoubleClick -= new MouseButtonEventHandler(symbolImpl_ItemMouseDoubleClick);
                symbolImpl.ItemMouseRightBtnClick -= new MouseButtonEventHandler(symbolImpl_ItemMouseRightBtnClick);
                symbolImpl.ItemKeyDown -= new KeyEventHandler(symbolImpl_ItemKeyDown);
            }

            ItemMouseDoubleClick.Dispose();
            ItemMouseRightBtnClick.Dispose();
            ItemSelectionChanged.Dispose();
            ItemKeyDown.Dispose();
            SelectionStatusChanged.Dispose();
        }

        #endregion

        #region IEventLocker member
        /// <summary>
        /// While this is true, the selection, double-click and right-click events are not
        /// re-raised. Key-down forwarding and SelectionStatusChanged ignore it.
        /// </summary>
        public bool IsEventLock
        {
            get;
            set;
        }
        #endregion

        private MeasureMode measureMode;
        public MeasureMode MeasureMode
        {
            get { return measureMode; }
            set { measureMode = value; }
        }

        /// <summary>
        /// Declares that DefaultWidth is honoured, which happens in DialogDefault measurement.
        /// </summary>
        public bool IsSupportDefaultWidth
        {
            get { return true; }
        }

        public bool IsResizeable
        {
            get { return false; }
        }

        #region Implementation of IAutomationPeerOverride

        private AutomationPeer automationPeer;
        /// <summary>
        /// Creates the peer on the first request and returns that same instance on every later
        /// call.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new HorizSymbolImplAutomationPeer(this);
            }
            return automationPeer;
        }

        #endregion

        public string Mnemonic
        {
            get;
            set;
        }

        /// <summary>
        /// The template must provide both arrow parts, because their handlers are attached without
        /// a null check. They must also be found before EnableLeftRightButton runs at the end,
        /// since that method does nothing while either arrow is null.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            partRoot = Template.FindName("PART_Root", this) as Border;
            leftButton = Template.FindName("PART_Left_Content_Background", this) as Border;
            rightButton = Template.FindName("PART_Right_Content_Background", this) as Border;
            leftButton.PreviewMouseDown += leftButton_PreviewMouseDown;
            rightButton.PreviewMouseDown += rightButton_PreviewMouseDown;

            // The inner control becomes the content only now that the template exists. Its margin
            // is set to zero.
            Content = symbolImpl;
            symbolImpl.Margin = new Thickness(0);
            symbolImpl.ItemSelectionChanged += new SelectionChangedEventHandler(symbolImpl_ItemSelectionChanged);
            symbolImpl.ItemMouseDoubleClick += new MouseButtonEventHandler(symbolImpl_ItemMouseDoubleClick);
            symbolImpl.ItemMouseRightBtnClick += new MouseButtonEventHandler(symbolImpl_ItemMouseRightBtnClick);
            symbolImpl.ItemKeyDown += new KeyEventHandler(symbolImpl_ItemKeyDown);
            EnableLeftRightButton();
        }

        /// <summary>
        /// Only the two dialog modes compute their own size; any other mode, and a disposed
        /// control, fall back to normal content measurement. In both dialog modes the returned
        /// height is one symbol cell plus the root border's top and bottom thickness.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (symbolImpl == null)
            {
                return base.MeasureOverride(constraint);
            }

            if (MeasureMode == MeasureMode.DialogMin || MeasureMode == MeasureMode.DialogDefault)
            {
                // CalcSize(1, 1) gives the size of a single cell. The inner margin and the root
                // border's left and right thickness are added to its width, and the border's top
                // and bottom thickness to its height.
                var desiredSize = symbolImpl.CalcSize(1, 1);
                desiredSize.Width += symbolImpl.Margin.Left + symbolImpl.Margin.Right;
                desiredSize.Width += partRoot.BorderThickness.Left + partRoot.BorderThickness.Right;
                desiredSize.Height += partRoot.BorderThickness.Top + partRoot.BorderThickness.Bottom;

                if (MeasureMode == MeasureMode.DialogMin)
                {
                    // DialogMin measures the content against MinWidth and returns whatever width
                    // the content asks for, with the fixed height.
                    var finalSize = base.MeasureOverride(new Size(MinWidth, desiredSize.Height));
                    return new Size(finalSize.Width, desiredSize.Height);
                }
                else
                {
                    // DialogDefault uses an explicit Width if one is set. Otherwise the content is
                    // measured against the larger of MinWidth and DefaultWidth, or against the
                    // constraint if that is finite and wider. Example: MinWidth 50, DefaultWidth
                    // 120, an infinite constraint and content wanting 90 measure at 120 and return
                    // max(120, 90) = 120.
                    var defaultWidth = Math.Max(MinWidth, DefaultWidth.HasValue ? DefaultWidth.Value : 0);
                    var finalSize = base.MeasureOverride(new Size(!double.IsNaN(Width) ? Width : (double.IsInfinity(constraint.Width) ? defaultWidth : Math.Max(defaultWidth, constraint.Width)), desiredSize.Height));
                    return new Size(!double.IsNaN(Width) ? Width : (DefaultWidth.HasValue ? Math.Max(DefaultWidth.Value, finalSize.Width) : finalSize.Width), desiredSize.Height);
                }
            }
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Returns early until the template has supplied both arrows. Selection changes made before
        /// OnApplyTemplate are therefore neither forwarded nor reflected in the arrows.
        /// </summary>
        void symbolImpl_ItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (leftButton == null || rightButton == null)
            {
                return;
            }

            if (!IsEventLock && ItemSelectionChanged != null)
            {
                // Forwards the original SelectionChangedEventArgs, but with this control as the
                // sender.
                ItemSelectionChanged(this, e);
            }

            EnableLeftRightButton();
        }

        /// <summary>
        /// Steps right unless the selection is already on the last item, then scrolls to the
        /// selection either way. With at least one item and nothing selected (-1), the step selects
        /// index 0.
        /// </summary>
        void rightButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (symbolImpl.SelectedIndex < (symbolImpl.Items.Count - 1))
            {
                symbolImpl.SelectedIndex = symbolImpl.SelectedIndex + 1;
            }

            symbolImpl.ScrollToItem(symbolImpl.SelectedIndex);
        }

        /// <summary>
        /// Steps left unless the selection is at index 0 or nothing is selected. The scroll still
        /// runs with the unchanged index.
        /// </summary>
        void leftButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (0 < symbolImpl.SelectedIndex)
            {
                symbolImpl.SelectedIndex = symbolImpl.SelectedIndex - 1;
            }

            symbolImpl.ScrollToItem(symbolImpl.SelectedIndex);
        }

        /// <summary>
        /// Re-raised with null event args, so subscribers only receive this control as the sender.
        /// </summary>
        private void symbolImpl_ItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!IsEventLock && ItemMouseDoubleClick != null)
            {
                ItemMouseDoubleClick(this, null);
            }
        }

        private void symbolImpl_ItemMouseRightBtnClick(object sender, MouseButtonEventArgs e)
        {
            if (!IsEventLock && ItemMouseRightBtnClick != null)
            {
                ItemMouseRightBtnClick(this, null);
            }
        }

        /// <summary>
        /// Forwarded even while IsEventLock is set. Space and Delete are marked handled only after
        /// subscribers have seen them, which stops further handling of those keys.
        /// </summary>
        void symbolImpl_ItemKeyDown(object sender, KeyEventArgs e)
        {
            if (ItemKeyDown != null)
            {
                ItemKeyDown(this, e);
            }

            if (e.Key == Key.Space || e.Key == Key.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cycles forward: it moves to the next item, or wraps from the last item back to index 0,
        /// and scrolls in both cases. With nothing selected (-1) it selects index 0; with no items
        /// it does nothing.
        /// </summary>
        public void NextItem()
        {
            if (0 < symbolImpl.Items.Count)
            {
                if (symbolImpl.SelectedIndex < symbolImpl.Items.Count - 1)
                {
                    symbolImpl.SelectedIndex = symbolImpl.SelectedIndex + 1;
                    symbolImpl.ScrollToItem(symbolImpl.SelectedIndex);
                }
                else if (symbolImpl.SelectedIndex == (symbolImpl.Items.Count - 1))
                {
                    symbolImpl.SelectedIndex = 0;
                    symbolImpl.ScrollToItem(symbolImpl.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// After the removal, the same index is selected again, so the following item takes the
        /// removed item's place. Removing the last item selects the new last one. Example: with 5
        /// items, removing index 4 leaves 4, so index 3 is selected. If the list becomes empty, the
        /// selection is left as the inner control has it.
        /// </summary>
        public void RemoveAt(int index)
        {
            symbolImpl.RemoveAt(index);

            if (Items.Count != 0)
            {
                if (index < Items.Count)
                {
                    SelectedIndex = index;
                }
                else if (Items.Count <= index)
                {
                    SelectedIndex = Items.Count - 1;
                }
            }

            symbolImpl.ScrollToItem(SelectedIndex);
        }

        /// <summary>
        /// The rules are: no items disables both arrows; no selection enables only the right arrow;
        /// a single item disables both; a middle index enables both; index 0 enables only the right
        /// arrow; the last index enables only the left. Example: with 4 items, index 3 is not in
        /// 1..2 and is not 0, so the left arrow is enabled and the right one disabled.
        /// </summary>
        private void EnableLeftRightButton()
        {
            if (leftButton != null && rightButton != null)
            {

                if (!HasItems)
                {
                    leftButton.IsEnabled = false;
                    rightButton.IsEnabled = false;
                }
                else
                {
                    if (SelectedIndex == -1)
                    {
                        leftButton.IsEnabled = false;
                        rightButton.IsEnabled = true;
                    }
                    else
                    {
                        if (Items.Count == 1)
                        {
                            leftButton.IsEnabled = false;
                            rightButton.IsEnabled = false;
                        }
                        else if (0 < SelectedIndex && SelectedIndex < (Items.Count - 1))
                        {
                            leftButton.IsEnabled = true;
                            rightButton.IsEnabled = true;

                        }
                        else
                        {
                            if (symbolImpl.SelectedIndex == 0)
                            {
                                leftButton.IsEnabled = false;
                                rightButton.IsEnabled = true;
                            }
                            else
                            {
                                leftButton.IsEnabled = true;
                                rightButton.IsEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        public void FocusSymbolPanel()
        {
            if (symbolImpl != null)
            {
                symbolImpl.FocusSymbolPanel();
            }
        }

        #region HideSelection

        /// <summary>
        /// The selection brushes saved while the highlight is hidden, so that a later
        /// HideSelectedIndex(false) can put them back.
        /// </summary>
        private Brush showFontBrush;
        private Brush showBrush;

        private bool? isHideSelection;
        /// <summary>
        /// Reports true until HideSelectedIndex has run at least once, because the backing field
        /// starts as null.
        /// </summary>
        public bool IsHideSelection
        {
            get
            {
                if (isHideSelection == null)
                {
                    return true;
                }
                else
                {
                    return isHideSelection.Value;
                }
            }
        }

        /// <summary>
        /// Toggles the selection highlight by swapping panel brushes. Hiding stores the selected
        /// font and background brushes and replaces them with the normal font brush and
        /// Transparent. Showing restores the stored brushes; if none are stored, it records the
        /// current ones for a later hide.
        /// </summary>
        public void HideSelectedIndex(bool isHide)
        {
            if (symbolImpl == null || symbolImpl.Panel == null)
            {
                return;
            }

            // A call that matches the current state returns here. The first call always proceeds,
            // because the null starting state equals neither true nor false.
            if (isHideSelection == isHide)
            {
                return;
            }

            if (isHide)
            {
                if (symbolImpl.Panel.SelectedFontBrush != null)
                {
                    showFontBrush = symbolImpl.Panel.SelectedFontBrush;
                    symbolImpl.Panel.SelectedFontBrush = symbolImpl.Panel.FontBrush;
                }
                if (symbolImpl.Panel.SelectedBrush != null)
                {
                    showBrush = symbolImpl.Panel.SelectedBrush;
                    symbolImpl.Panel.SelectedBrush = Brushes.Transparent;
                }
            }
            else
            {
                if (showFontBrush == null)
                {
                    showFontBrush = symbolImpl.Panel.SelectedFontBrush;
                }
                else
                {
                    symbolImpl.Panel.SelectedFontBrush = showFontBrush;
                }
                if (showBrush == null)
                {
                    showBrush = symbolImpl.Panel.SelectedBrush;
                }
                else
                {
                    symbolImpl.Panel.SelectedBrush = showBrush;
                }
            }

            // The state is recorded and the panel redrawn before SelectionStatusChanged fires, so
            // subscribers can read the new IsHideSelection.
            isHideSelection = isHide;
            symbolImpl.Panel.InvalidateVisual();

            if (SelectionStatusChanged != null)
            {
                SelectionStatusChanged(this, null);
            }
        }
        #endregion
    }
}
