/*
 * A combo box item with its own default style key. Its UI Automation peer is a
 * ComboDataAutomatoinPeer, created on the first request and cached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class ComboBoxItemWrapper : ComboBoxItem, IDisposable
    {
        private AutomationPeer automationPeer;
        static ComboBoxItemWrapper()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboBoxItemWrapper), new FrameworkPropertyMetadata(typeof(ComboBoxItemWrapper)));
        }

        #region Dispose
        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool disposed = false;

        /// <summary>
        /// Disposing only drops the cached peer, so a later OnCreateAutomationPeer call builds a
        /// new one; the flag turns repeated calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                this.automationPeer = null;
            }
            this.disposed = true;
        }

        #endregion Dispose

       
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {   
                this.automationPeer = new ComboDataAutomatoinPeer(this);
            }
            return automationPeer;
        }
    }
}
