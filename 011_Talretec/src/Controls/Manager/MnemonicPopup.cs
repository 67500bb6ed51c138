/*
 * Draws a key tip badge in the adorner layer over a view's native element. The badge shows only
 * when IsOpen is true and Mnemonic is not empty. It is placed by the offsets, which are taken
 * relative to PlacementTarget. Setting Mnemonic alone does not show or hide it, so IsOpen must be
 * set again after Mnemonic changes. Dispose closes the badge and releases its references.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Key tip badge drawn in the adorner layer over a view's native element while mnemonic mode
    /// is on.
    /// </summary>
    public sealed class MnemonicPopup : Adorner, IDisposable
    {
        private UIElement placementTarget;
        private bool isOpen;

        public MnemonicPopup(Engine engine, View view)
            : base(view.GetNativeImpl())
        {
            this.Engine = engine;
            this.View = view;
            // The badge ignores hit testing, so clicks reach the element underneath, and it starts
            // hidden.
            this.IsHitTestVisible = false;
            this.Visibility = Visibility.Collapsed;
        }

        public Engine Engine { get; private set; }

        public View View { get; private set; }

        public string Mnemonic { get; set; }

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }

        /// <summary>
        /// The element the badge is placed on; by default the view's own element.
        /// </summary>
        public UIElement PlacementTarget
        {
            // A null target falls back to the adorned element; setting a target triggers a redraw.
            get { return this.placementTarget ?? this.AdornedElement; }
            set
            {
                this.placementTarget = value;
                InvalidateVisual();
            }
        }

        public bool IsOpen
        {
            get { return this.isOpen; }
            set
            {
                this.isOpen = value;
                // Visibility is worked out only here, so it depends on the Mnemonic value at the
                // moment IsOpen is set.
                this.Visibility = value && !string.IsNullOrEmpty(this.Mnemonic) ? Visibility.Visible : Visibility.Collapsed;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!this.isOpen || string.IsNullOrEmpty(this.Mnemonic))
                return;

            Point origin = new Point(this.HorizontalOffset, this.VerticalOffset);
            UIElement target = this.PlacementTarget;
            // Offsets are mapped from the target's coordinates into the adorned element's only
            // when both are visible and the target is a different element; otherwise they are used
            // as they are.
            if (target != null && target != this.AdornedElement && target.IsVisible && this.AdornedElement.IsVisible)
                origin = target.TranslatePoint(origin, this.AdornedElement);

            FormattedText text = new FormattedText(this.Mnemonic, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 11, Brushes.White);
            // The padding is 3 on each side and 1 above and below: text 8 wide and 15 high gives a
            // 14 by 17 badge with the text at origin plus (3, 1).
            Rect badge = new Rect(origin, new Size(text.Width + 6, text.Height + 2));
            drawingContext.DrawRoundedRectangle(Brushes.DimGray, null, badge, 2, 2);
            drawingContext.DrawText(text, new Point(origin.X + 3, origin.Y + 1));
        }

        public void Dispose()
        {
            // Setting IsOpen to false hides the badge before the references are cleared.
            this.IsOpen = false;
            this.placementTarget = null;
            this.View = null;
            this.Engine = null;
        }
    }
}
