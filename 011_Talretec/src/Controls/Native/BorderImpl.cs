using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Border widget: a frame around one child, drawn or not, with or without
    /// inner spacing. The line and spacing come from the skin.
    /// </summary>
    public sealed class BorderImpl : Border, IDisposable
    {
        private bool borderVisibility;
        private bool space;

        public BorderImpl()
        {
            UpdateBorder();
        }

        public bool BorderVisibility
        {
            get { return this.borderVisibility; }
            set
            {
                this.borderVisibility = value;
                UpdateBorder();
            }
        }

        /// <summary>
        /// Keeps a gap between the frame and the child.
        /// </summary>
        public bool Space
        {
            get { return this.space; }
            set
            {
                this.space = value;
                UpdateBorder();
            }
        }

        /// <summary>
        /// The framed element.
        /// </summary>
        public UIElement Content
        {
            get { return this.Child; }
            set { this.Child = value; }
        }

        private void UpdateBorder()
        {
            this.BorderThickness = this.borderVisibility ? new Thickness(1) : new Thickness(0);
            if (this.borderVisibility && this.BorderBrush == null)
                this.BorderBrush = SystemColors.ActiveBorderBrush;

            this.Padding = this.space ? new Thickness(4) : new Thickness(0);
        }

        public void Dispose()
        {
            this.Child = null;
        }
    }
}
