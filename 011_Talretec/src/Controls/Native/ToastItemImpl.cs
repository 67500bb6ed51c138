/*
 * A templated control holds one toast message and removes itself after a set time. Start runs a
 * DispatcherTimer whose first tick stops it and asks the owning ToastPopupImpl to remove the item.
 * The automation peer names the toast by its message.
 */
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Talretec.Controls.Native
{
    public class ToastItemImplAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Fixed per peer instance; used as the AutomationId only when the message is empty.
        /// </summary>
        public readonly string guid;
        public ToastItemImplAutomationPeer(ToastItemImpl owner) : base(owner) 
        {
            guid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Returns the message when it is set, so toasts with the same text share an AutomationId;
        /// otherwise returns the peer's GUID.
        /// </summary>
        protected override string GetAutomationIdCore()
        {
            ToastItemImpl owner = Owner as ToastItemImpl;
            if (null == owner) return string.Empty;

            if (!string.IsNullOrEmpty(owner.Message)) return owner.Message;
            return guid;
        }

        protected override string GetClassNameCore()
        {
            return typeof(ToastItemImpl).Name;
        }

        protected override string GetNameCore()
        {
            ToastItemImpl owner = Owner as ToastItemImpl;
            if (null == owner) return string.Empty;

            if (!string.IsNullOrEmpty(owner.Message)) return owner.Message;
            return string.Empty;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "ToastItem";
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }

    public sealed class ToastItemImpl : Control, IDisposable
    {
        private DispatcherTimer timer;

        /// <summary>
        /// Defaults to an empty string, and changes re-measure the control.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(ToastItemImpl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Write-only from outside; timer_Tick uses it to hand the item back to its popup, so it
        /// must be set before Start.
        /// </summary>
        public ToastPopupImpl Owner { private get; set; }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        private AutomationPeer automationPeer;

        private bool disposed;

        static ToastItemImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ToastItemImpl),
                new FrameworkPropertyMetadata(typeof(ToastItemImpl))
                );
        }

        public ToastItemImpl() 
        {
            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        }
        public ToastItemImpl(string message)
        {
            Message = message;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Repeat calls return at once; the tick handler is removed before Stop clears the timer
        /// field.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent(); 

                Owner = null;
                Stop();
                Message = null;
                this.automationPeer = null;
            }

            disposed = true;
        }

        void UnregisterEvent()
        {
            if (null != this.timer)
            {
                this.timer.Tick -= timer_Tick;
            }
        }

        /// <summary>
        /// The peer is cached, which keeps its GUID stable for the life of the item until Dispose
        /// drops it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (null == this.automationPeer)
            {
                this.automationPeer = new ToastItemImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        /// <summary>
        /// The null check ignores a tick that arrives after Stop, and stopping first makes the
        /// timeout one-shot.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (null != this.timer)
            {
                Stop();

                Owner.Remove(this);
            }
        }

        /// <summary>
        /// Each call builds a new timer and drops the reference to any running one, so callers
        /// restart by calling Stop first, as ToastPopupImpl.Add does.
        /// </summary>
        public void Start(TimeSpan timespan)
        {
            this.timer = new DispatcherTimer();
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.timer.Interval = timespan;
            this.timer.Start();
        }

        /// <summary>
        /// timer_Tick checks this cleared field to tell that the item was stopped.
        /// </summary>
        public void Stop()
        {
            if (null != this.timer)
            {
                this.timer.Stop();
                this.timer = null;
            }
        }
    }
}
