/*
 * Represents one named, collapsible section identified by a guid string. Its expanded state is
 * pinned open while it is flagged as holding a new item, and only changes to SectionName raise
 * PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Lannelia.Controls.ViewModel {
    public class LanneliaSectionItem: IDisposable, INotifyPropertyChanged {
        /// <summary>
        /// IsExpanded is assigned while IsExistNewItem still has its default of false, so the given
        /// value is kept as is.
        /// </summary>
        public LanneliaSectionItem(string guid, string name, bool isExpanded) {
            Guid = guid;
            SectionName = name;
            IsExpanded = isExpanded;
            IsExistNewItem = false;
        }

        public string Guid { get; set; }

        /// <summary>
        /// While IsExistNewItem is true, any assignment stores true; for example, setting false
        /// leaves the section expanded. Raising the flag later does not expand the section by
        /// itself, and no notification is raised.
        /// </summary>
        public bool IsExpanded {
            get { return isExpanded; }
            set {
                if (IsExistNewItem) {
                    isExpanded = true;
                } else {
                    isExpanded = value;
                }
            }
        }
        public bool IsExistNewItem { get; set; }
        public string SectionName {
            get { return m_Name; }
            set {
                m_Name = value;
                OnNotifyPropertyChanged("SectionName");
            }
        }
        private bool isExpanded = true;
        private string m_Name = "";
        #region IDisposable 멤버

        private bool disposed = false;
        public void Dispose() {
            Dispose(true);
        }
        /// <summary>
        /// Writes the name field directly, so clearing it raises no SectionName notification.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (this.disposed)
                return;

            if (disposing) {
                this.Guid = null;
                this.m_Name = null;
            }
            this.disposed = true;
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnNotifyPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
