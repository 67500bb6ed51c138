/*
 * Holds the three strings shown by the last-working-info control and notifies bindings whenever
 * any of them is set. The main message is read once, at construction, from the engine's string
 * manager under the IDS_LastWorkingInfoCtrl_LastReadMsg key.
 */
using Lannelia.Controls.Widget;
using System;
using System.ComponentModel;

namespace Hsl.Controls.Widget
{
    public class HslLastWorkingInfoModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Each setter raises PropertyChanged with the property's name on every assignment, even
        /// when the value does not change.
        /// </summary>
        public String MainLastMessage
        {
            get { return m_MainLastMessage; }
            set
            {
                m_MainLastMessage = value;
                OnNotifyPropertyChanged("MainLastMessage");
            }
        }

        public String SlideName
        {
            get { return m_SlideName; }
            set
            {
                m_SlideName = value;
                OnNotifyPropertyChanged("SlideName");
            }
        }

        public String LastWorkingDate
        {
            get { return m_LastWorkingDate; }
            set
            {
                m_LastWorkingDate = value;
                OnNotifyPropertyChanged("LastWorkingDate");
            }
        }

        private string m_MainLastMessage;
        private string m_SlideName;
        private string m_LastWorkingDate;

        // Track whether Dispose has been called.
        private bool disposed = false;

        /// <summary>
        /// LanneliaControlEngineSite.Instance.Engine must be set up before a model is created. The slide
        /// name and date start as empty strings rather than null.
        /// </summary>
        public HslLastWorkingInfoModel()
        {
            MainLastMessage = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_LastWorkingInfoCtrl_LastReadMsg", false);
            SlideName = "";
            LastWorkingDate = "";
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Dispose only sets the flag; nothing else is released, and later calls return here.
            if (disposed)
            {
                return;
            }
            disposed = true;
        }

        # region [ - PropertyChanged - ]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnNotifyPropertyChanged(String propertyName)
        {
            // The null check skips raising the event when no listener is attached, as is the case
            // while the constructor's setters run.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
