/*
 * A Popup shows a toast over a target element or a working rectangle and hosts a StackPanel that
 * Add keeps to at most one ToastItemImpl. On first use Add creates the item and fades it in; later
 * calls reuse it with the new message and a restarted timer. When the item's timer ends it calls
 * Remove, which fades the item out, disposes it and closes the popup once the panel is empty.
 * SetWorkingRect sets the placement, and while a placement target is set, size changes of the
 * panel keep the popup at that target's bottom.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace Talretec.Controls.Native
{
    public class ToastPopupImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public ToastPopupImplAutomationPeer(ToastPopupImpl owner) : base(owner) 
        {
        }

        protected override string GetClassNameCore()
        {
            return typeof(ToastPopupImpl).Name;
        }

        protected override string GetNameCore()
        {
            return "ToastPopup";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Returns peers for the panel's UIElement children, or null when the child is not a
        /// StackPanel or no peer results.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            ToastPopupImpl owner = Owner as ToastPopupImpl;
            if (null == owner) return null;

            if (owner.Child is StackPanel)
            {
                List<AutomationPeer> peers = null;

                StackPanel panel = owner.Child as StackPanel;
                foreach (object child in panel.Children)
                {
                    UIElement element = child as UIElement;
                    if (null != element)
                    {
                        AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(element);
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

                if (peers == null || 0 >= peers.Count)
                {
                    return null;
                }

                return peers;
            }

            return null;
        }
    }
    public sealed class ToastPopupImpl : Popup, IDisposable
    {
        /// <summary>
        /// Add reads this through Duration.TimeSpan, so it must hold a TimeSpan value; WPF throws
        /// for Automatic or Forever.
        /// </summary>
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(Duration), typeof(ToastPopupImpl));

        private Engine Engine { get; set; }

        public Duration Duration
        {
            get { return (Duration)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        private AutomationPeer automationPeer;

        private bool disposed;

        static ToastPopupImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ToastPopupImpl),
                new FrameworkPropertyMetadata(typeof(ToastPopupImpl))
                );
        }

        /// <summary>
        /// The engine is stored before SetWorkingRect, which reads its skin dictionary when the
        /// rectangle is empty; SetWorkingRect then replaces the RelativePoint placement set here.
        /// </summary>
        public ToastPopupImpl(Engine engine, FrameworkElement target, Rect workingRect)
        {
            this.Engine = engine;

            Focusable = false;
            this.AllowsTransparency = true;
            this.Child = new StackPanel();
            (Child as StackPanel).SizeChanged += ToastPopupImpl_SizeChanged;
            (Child as StackPanel).HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            this.PlacementTarget = target;
            Placement = PlacementMode.RelativePoint;
            SetWorkingRect(target, workingRect);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                // Every panel child is treated as a ToastItemImpl and is stopped and disposed
                // before the panel is cleared.
                foreach (object item in (Child as StackPanel).Children)
                {
                    ToastItemImpl impl = item as ToastItemImpl;
                    impl.Stop();
                    impl.Dispose();
                }
                (Child as StackPanel).Children.Clear();
                Child = null;
                this.Engine = null;
                this.automationPeer = null;
            }

            disposed = true;
        }

        void UnregisterEvent()
        {
            if (null != Child)
            {
                if (Child is StackPanel)
                {
                    (Child as StackPanel).SizeChanged -= ToastPopupImpl_SizeChanged;
                }
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (null == this.automationPeer)
            {
                this.automationPeer = new ToastPopupImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        /// <summary>
        /// Sizes the popup to the target width minus the left and right margins, floored at 0, and
        /// places a rectangle of the panel's new height at the target's bottom edge. Example: an
        /// 800 × 600 target, margins of 10 and a 40-high panel give Width 780 and a rectangle at
        /// (10, 550) of 780 × 40. Without a placement target, as after a non-empty working rect,
        /// nothing changes.
        /// </summary>
        void ToastPopupImpl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (null != PlacementTarget)
            {
                double width = (PlacementTarget as FrameworkElement).ActualWidth;
                double height = (PlacementTarget as FrameworkElement).ActualHeight;

                this.Width = 0d < (width - this.Margin.Left - this.Margin.Right) ? width - this.Margin.Left - this.Margin.Right : 0d;
                PlacementRectangle = new Rect(this.Margin.Left, height - e.NewSize.Height - this.Margin.Bottom, this.Width, e.NewSize.Height);
            }
        }

        /// <summary>
        /// With an empty panel, a new item owned by this popup is created, timed with Duration and
        /// faded in over the skin's _Toast.Animation.Duration. Otherwise the first item is stopped,
        /// given the new message and timed again, so messages replace each other instead of
        /// stacking. Add does not open the popup.
        /// </summary>
        public void Add(string msg)
        {
            if ((Child as StackPanel).Children.Count == 0)
            {
                ToastItemImpl item = new ToastItemImpl(msg);
                item.Owner = this;
                item.Start(Duration.TimeSpan);

                Duration duration = (Duration)Engine.SkinManager.Dic["_Toast.Animation.Duration"];
                AnimationUtil.FadeIn(item, duration);

                (Child as StackPanel).Children.Add(item);
            }
            else
            {
                ToastItemImpl item = (Child as StackPanel).Children[0] as ToastItemImpl;
                item.Stop();
                item.Message = msg;
                item.Start(Duration.TimeSpan);
            }
        }

        /// <summary>
        /// Removal runs in the fade-out completion callback, where any exception is swallowed; the
        /// popup closes once no items remain.
        /// </summary>
        public void Remove(ToastItemImpl item)
        {
            Duration duration = (Duration)Engine.SkinManager.Dic["_Toast.Animation.Duration"];
            AnimationUtil.FadeOut(item, duration, delegate(object sender, EventArgs args)
            {
                try
                {
                    (Child as StackPanel).Children.Remove(item);
                    item.Dispose();

                    if ((Child as StackPanel).Children.Count == 0)
                    {
                        this.IsOpen = false;
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// A non-empty rectangle centres the popup on it, with no placement target, a width of the
        /// rectangle width minus the margins, and the rectangle passed through
        /// CoordinateUtil.DipRectToPixelRect. Rect.Empty instead places the popup below the target
        /// and shifts it up by the skin's _StatusBar.MinHeight plus 10, using 25 when that entry is
        /// null: with 25 the offset is -35.
        /// </summary>
        public void SetWorkingRect(FrameworkElement target, Rect workingRect)
        {
            if (workingRect != Rect.Empty)
            {
                this.Placement = PlacementMode.Center;
                this.Width = workingRect.Width - this.Margin.Left - this.Margin.Right;
                this.PlacementTarget = null;
                this.PlacementRectangle = CoordinateUtil.DipRectToPixelRect(workingRect);
            }
            else
            {
                this.PlacementTarget = target;
                Placement = PlacementMode.Bottom;
                double controlHeight = 25;
                if (Engine.SkinManager.Dic["_StatusBar.MinHeight"] != null)
                {
                    controlHeight = (double)Engine.SkinManager.Dic["_StatusBar.MinHeight"];
                }
                this.VerticalOffset = -(controlHeight + 10);
            }
        }
    }
}
