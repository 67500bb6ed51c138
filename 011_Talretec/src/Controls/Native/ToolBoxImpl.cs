/*
 * Hosts a templated tool box that owns an ad-view panel and a scroll panel taken from its
 * template. The constructor builds a Linear panel from the given Engine and exposes its native
 * element through the AdViewPanel dependency property. OnApplyTemplate later finds
 * PART_PanelScroll and initializes it with the same Engine, so Engine has to be set before the
 * template is applied. Dispose tears down both panels, clears Content and the cached automation
 * peer, and does its work once.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using Talretec.Controls.Panels;

    public class ToolBoxImpl : ContentControl, IDisposable
    {
        /// <summary>
        /// Public so the automation peer can read it; it is null until OnApplyTemplate runs and
        /// null again after Dispose.
        /// </summary>
        public PanelScroll panelScroll;

        public Engine Engine { get; set; }

        public static readonly DependencyProperty ShowAdViewProperty;
        public bool ShowAdView
        {
            get { return (bool)GetValue(ShowAdViewProperty); }
            set { SetValue(ShowAdViewProperty, value); }
        }

        public static readonly DependencyProperty AdViewPanelProperty;

        public UIElement AdViewPanel
        {
            get { return (UIElement)GetValue(AdViewPanelProperty); }
            set { SetValue(AdViewPanelProperty, value); }
        }

        private Linear adViewPanel;
        AutomationPeer automationPeer;

        static ToolBoxImpl()
        {
            ShowAdViewProperty = DependencyProperty.Register(
                "ShowAdView", typeof(bool), typeof(ToolBoxImpl), new PropertyMetadata(false));

            AdViewPanelProperty = DependencyProperty.Register(
                "AdViewPanel", typeof(UIElement), typeof(ToolBoxImpl), new PropertyMetadata(null));

            // Directs the default style lookup to this type, so the theme style that supplies the
            // PART_PanelScroll template part is applied.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolBoxImpl), new FrameworkPropertyMetadata(typeof(ToolBoxImpl)));
        }

        public ToolBoxImpl(Engine engine)
        {
            this.Engine = engine;

            adViewPanel = Linear.Create(engine);
            AdViewPanel = adViewPanel.GetNativeImpl();
            adViewPanel.Width = -2;
        }

        /// <summary>
        /// Set at the end of Dispose(bool), so repeated Dispose calls return early.
        /// </summary>
        bool disposed;

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
        }

        // Protected implementation of Dispose pattern.
        void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.Engine = null;

                if (panelScroll != null)
                {
                    panelScroll.Dispose();
                    panelScroll = null;
                }
                // The dependency property is cleared before the Linear panel that produced its
                // element is disposed.
                if (AdViewPanel != null)
                    AdViewPanel = null;
                if (adViewPanel != null)
                {
                    adViewPanel.Dispose();
                    adViewPanel = null;
                }

                this.Content = null;
                this.automationPeer = null;
            }
            this.disposed = true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            panelScroll = this.GetTemplateChild("PART_PanelScroll") as PanelScroll;
            panelScroll.Init(this.Engine);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Creates one peer per control and caches it, so repeated automation queries get the
            // same peer object.
            if (automationPeer == null)
            {
                automationPeer = new ToolBoxImplAutomationPeer(this);
            }

            return automationPeer;
        }

        public Linear GetAdViewPanel()
        {
            return adViewPanel;
        }
    }
}
