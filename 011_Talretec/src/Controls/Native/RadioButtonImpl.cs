/*
 * The radio button drawn inside RadioImpl's template; RadioImpl copies its mnemonic into it, and
 * it keeps one automation peer until disposed.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// The radio button inside a RadioImpl; it shows the caption and reports the mnemonic to UI
    /// automation.
    /// </summary>
    public sealed class RadioButtonImpl : RadioButton, IDisposable, IEventLocker, IAutomationPeerImpl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(RadioButtonImpl), new PropertyMetadata(null));

        private AutomationPeer automationPeer;

        static RadioButtonImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadioButtonImpl), new FrameworkPropertyMetadata(typeof(RadioButtonImpl)));
        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// RadioImpl sets this from its own Mnemonic when its template is applied and whenever
        /// RadioImpl.Mnemonic changes.
        /// </summary>
        public string Mnemonic { get; set; }

        public bool IsEventLock { get; set; }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Created on the first request and cached, so UI automation gets the same peer each
            // time.
            if (this.automationPeer == null)
                this.automationPeer = new RadioButtonAutomationPeer(this);

            return this.automationPeer;
        }

        public void Dispose()
        {
            // Drops the cached peer, so a later request builds a new one.
            this.automationPeer = null;
        }
    }
}
