using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Grid of colour swatches (RowCount by ColCount) of a colour picker page. Its items are
    /// ColorInfo values. Hovering or moving with the arrow keys highlights a swatch; clicking
    /// selects it and raises SelectedColorChanged.
    /// </summary>
    public class DefaultPaletteImpl : ListBox, IDisposable
    {
        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register("RowCount", typeof(int), typeof(DefaultPaletteImpl), new PropertyMetadata(1));

        public static readonly DependencyProperty ColCountProperty =
            DependencyProperty.Register("ColCount", typeof(int), typeof(DefaultPaletteImpl), new PropertyMetadata(1));

        public static readonly DependencyProperty HighlightedIndexProperty =
            DependencyProperty.Register("HighlightedIndex", typeof(int), typeof(DefaultPaletteImpl), new PropertyMetadata(-1, OnHighlightedIndexChanged));

        private bool isSettingSelection;

        static DefaultPaletteImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DefaultPaletteImpl), new FrameworkPropertyMetadata(typeof(DefaultPaletteImpl)));
        }

        /// <summary>
        /// Raised when the highlighted swatch changed.
        /// </summary>
        public event EventHandler HighlightedColorChanged;

        /// <summary>
        /// Raised when the user selected a swatch.
        /// </summary>
        public event EventHandler SelectedColorChanged;

        /// <summary>
        /// Raised when the highlighted swatch changed, so the owner can tell UI automation.
        /// </summary>
        public event EventHandler RaiseAutomationPeer;

        public int RowCount
        {
            get { return (int)GetValue(RowCountProperty); }
            set { SetValue(RowCountProperty, value); }
        }

        public int ColCount
        {
            get { return (int)GetValue(ColCountProperty); }
            set { SetValue(ColCountProperty, value); }
        }

        /// <summary>
        /// Index of the highlighted swatch, or -1.
        /// </summary>
        public int HighlightedIndex
        {
            get { return (int)GetValue(HighlightedIndexProperty); }
            set { SetValue(HighlightedIndexProperty, value); }
        }

        /// <summary>
        /// The swatches, in order.
        /// </summary>
        public IList<ColorInfo> Colors
        {
            get
            {
                List<ColorInfo> colors = new List<ColorInfo>();
                foreach (object item in this.Items)
                {
                    ColorInfo color = item as ColorInfo;
                    if (color != null)
                        colors.Add(color);
                }

                return colors;
            }
        }

        /// <summary>
        /// Description of the highlighted swatch, or null.
        /// </summary>
        public string ToolTipString
        {
            get
            {
                int index = this.HighlightedIndex;
                if (index < 0 || index >= this.Items.Count)
                    return null;

                ColorInfo color = this.Items[index] as ColorInfo;
                return color != null ? color.Desc : null;
            }
        }

        public ColorInfo GetSelectedColorInfo()
        {
            return this.SelectedItem as ColorInfo;
        }

        /// <summary>
        /// Selects the swatch equal to the colour, or none, without raising SelectedColorChanged.
        /// </summary>
        public void SetSelectedColorInfo(ColorInfo colorInfo)
        {
            int found = -1;
            if (colorInfo != null)
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (colorInfo.Equals(this.Items[i] as ColorInfo))
                    {
                        found = i;
                        break;
                    }
                }
            }

            this.isSettingSelection = true;
            this.SelectedIndex = found;
            this.isSettingSelection = false;
        }

        private static void OnHighlightedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DefaultPaletteImpl palette = (DefaultPaletteImpl)d;
            if (palette.HighlightedColorChanged != null)
                palette.HighlightedColorChanged(palette, EventArgs.Empty);

            if (palette.RaiseAutomationPeer != null)
                palette.RaiseAutomationPeer(palette, EventArgs.Empty);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!this.isSettingSelection && this.SelectedColorChanged != null)
                this.SelectedColorChanged(this, EventArgs.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.HighlightedIndex = IndexAt(e.OriginalSource as DependencyObject);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (!this.IsKeyboardFocusWithin)
                this.HighlightedIndex = -1;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.Key == Key.Enter || e.Key == Key.Space) && this.HighlightedIndex >= 0)
            {
                this.SelectedIndex = this.HighlightedIndex;
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Called by the colour picker when it is disposed: drops the subscribers and the swatches.
        /// </summary>
        public void Dispose()
        {
            this.HighlightedColorChanged = null;
            this.SelectedColorChanged = null;
            this.RaiseAutomationPeer = null;
            this.ItemsSource = null;
            this.Items.Clear();
        }

        private int IndexAt(DependencyObject source)
        {
            while (source != null && !(source is ListBoxItem))
                source = VisualTreeHelper.GetParent(source);

            ListBoxItem container = source as ListBoxItem;
            return container != null ? this.ItemContainerGenerator.IndexFromContainer(container) : -1;
        }
    }
}
