/*
 * A Menu is hosted inside its own SmartTagPopup, and the popup's open state and placement are
 * exposed as properties of the menu. The constructor makes this menu the popup's child. Given an
 * engine, it also targets the current frame's native element and relays the popup's Opened and
 * Closed as this menu's events, with the menu as sender. Dispose detaches those relays and
 * disposes the popup.
 */
using Talretec.Util;
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public sealed class SmartTagImpl : Menu, IDisposable
    {
        /// <summary>
        /// Created in the constructor and set to null by Dispose; every forwarding property below
        /// reads it, so none of them may be used after Dispose.
        /// </summary>
        private SmartTagPopup parentPopup;

        public bool IsOpen
        {
            get { return this.parentPopup.IsOpen; }
            set { this.parentPopup.IsOpen = value; }
        }

        public double VerticalOffset
        {
            get { return this.parentPopup.VerticalOffset; }
            set { this.parentPopup.VerticalOffset = value; }
        }

        public double HorizontalOffset
        {
            get { return this.parentPopup.HorizontalOffset; }
            set { this.parentPopup.HorizontalOffset = value; }
        }

        public UIElement PlacementTarget
        {
            get { return this.parentPopup.PlacementTarget; }
            set { this.parentPopup.PlacementTarget = value; }
        }

        public Rect PlacementRectangle
        {
            get { return this.parentPopup.PlacementRectangle; }
            set { this.parentPopup.PlacementRectangle = value; }
        }

        public PlacementMode Placement
        {
            get { return this.parentPopup.Placement; }
            set { this.parentPopup.Placement = value; }
        }

        public bool IsAutoPosition
        {
            get
            {
                return this.parentPopup.IsAutoPosition;
            }

            set
            {
                this.parentPopup.IsAutoPosition = value;
            }
        }

        public bool IsAutoClosed
        {
            get
            {
                return this.parentPopup.IsAutoClosed;
            }

            set
            {
                this.parentPopup.IsAutoClosed = value;
            }
        }

        public event EventHandler Opened;

        public event EventHandler Closed;

        private bool disposed;

        /// <summary>
        /// Points the default style key at this type so the theme style for SmartTagImpl applies
        /// instead of the Menu style.
        /// </summary>
        static SmartTagImpl()
        {
            Control.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SmartTagImpl),
                new FrameworkPropertyMetadata(typeof(SmartTagImpl))
                );
        }

        public SmartTagImpl(Engine engine)
        {
            // The menu itself starts collapsed, whatever the popup's IsOpen is.
            this.Visibility = Visibility.Collapsed;

            this.parentPopup = new SmartTagPopup(engine, this);

            this.parentPopup.Child = this;
            this.parentPopup.PopupAnimation = PopupAnimation.None;
            this.parentPopup.AllowsTransparency = true;
            // StaysOpen true means clicks outside do not close the popup; it opens with no
            // animation over a transparent background.
            this.parentPopup.StaysOpen = true;
            // Without an engine there is no placement target, and Opened and Closed are never
            // raised.
            if (null != engine)
            {
                this.parentPopup.PlacementTarget = engine.FrameSite.CurrentFrame.GetNativeImpl();
                this.parentPopup.Opened += new EventHandler(ParentPopup_Opened);
                this.parentPopup.Closed += new EventHandler(ParentPopup_Closed);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();

                if (null != this.parentPopup)
                {
                    this.parentPopup.Dispose();
                    this.parentPopup = null;
                }
            }

            this.disposed = true;
        }

        void UnregisterEvent()
        {
            // Removing newly created delegates detaches the constructor's handlers because
            // delegates compare by target and method.
            if (null != this.parentPopup)
            {
                this.parentPopup.Opened -= new EventHandler(ParentPopup_Opened);
                this.parentPopup.Closed -= new EventHandler(ParentPopup_Closed);
            }

            this.Opened.Dispose();
            this.Closed.Dispose();
        }

        /// <summary>
        /// Raised with this menu as sender and null event data.
        /// </summary>
        private void ParentPopup_Opened(object sender, EventArgs e)
        {
            if (null != this.Opened)
            {
                this.Opened(this, null);
            }
        }

        private void ParentPopup_Closed(object sender, EventArgs e)
        {
            if (null != this.Closed)
            {
                this.Closed(this, null);
            }
        }

        /// <summary>
        /// The view's native element becomes a menu item.
        /// </summary>
        public void AddItem(Talretec.Controls.Views.View view)
        {
            this.Items.Add(view.GetNativeImpl());
        }
    }
}
