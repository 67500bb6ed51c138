/*
 * Content control that hosts toolbar items plus a scroll part taken from its template. The engine
 * given to the constructor is handed to that part when the template is applied, so it must be set
 * before then. ShowPanelScroll and GetButtonWidth use the part directly and need the template
 * applied first. GetPanelScrollMargin returns 0 until then.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class ToolBarImpl : ContentControl, IDisposable
    {
        private PanelScroll panelScroll;

        private AutomationPeer automationPeer;

        private bool disposed;

        public Engine Engine { get; set; }

        public PanelScroll PanelScroll
        {
            get
            {
                return panelScroll;
            }
        }

        static ToolBarImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolBarImpl), new FrameworkPropertyMetadata(typeof(ToolBarImpl)));
        }

        public ToolBarImpl(Engine engine)
        {
            Engine = engine;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the template's scroll part and drops the content, engine and peer; the disposed
        /// flag makes repeat calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnregisterEvent();
                    Engine = null;
                    if (panelScroll != null)
                    {
                        panelScroll.Dispose();
                        panelScroll = null;
                    }

                    Content = null;
                    automationPeer = null;
                }

                disposed = true;
            }
        }

        private void UnregisterEvent()
        {
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ToolBarImplAutomationPeer(this);
            }

            return automationPeer;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply a PanelScroll named PART_PanelScroll, since Init is called
            // on the result without a null check.
            panelScroll = GetTemplateChild("PART_PanelScroll") as PanelScroll;
            panelScroll.Init(Engine);
        }

        public void ShowPanelScroll(bool isShow)
        {
            panelScroll.IsDownButton = isShow;
        }

        public double GetButtonWidth()
        {
            return panelScroll.GetButtonWidth(ScrollButtonType.Down);
        }

        public double GetPanelScrollMargin()
        {
            if (panelScroll == null)
            {
                return 0.0;
            }

            return panelScroll.GetMargin();
        }
    }
}
