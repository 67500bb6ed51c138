/*
 * Keeps the list of widgets that carry compatibility warnings for one frame window, together with
 * the current option name, and raises PropertyChanged when that name is set. Each widget is added
 * once and removed by reference. Both calls do nothing while Dispose has left the list field null.
 * Notifications are sent with the frame window as the sender rather than this object, so listeners
 * identify the source by the frame.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Talretec.Base.Type;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;


namespace Talretec.Controls.Manager
{
    /// <summary>
    /// CompatWindow 는 호환성 경고를 가지는 위젯 목록을 관리하는 객체 입니다.
    /// </summary>
    #region Class CompatWindow
    public class CompatWindow : INotifyPropertyChanged , IDisposable
    {
        bool disposed;

        public event PropertyChangedEventHandler PropertyChanged;
        public FrameWindow Frame { get; set; }

        // 현재 컴포넌트 이름
        string currentOptionName = "ms";
        /// <summary>
        /// The field's initial value is always replaced, because the constructor assigns the passed
        /// option name through this property.
        /// </summary>
        public string CurrentOptionName
        {
            get
            {
                return this.currentOptionName;
            }

            set
            {
                currentOptionName = value;
                // Every assignment raises the notification, even when the new value equals the old
                // one.
                OnNotifyPropertyChanged("CurrentOptionName");
            }
        }

        List<Talretec.Controls.Widgets.Widget> compatList;

        // 호환성 위젯 리스트
        public List<Talretec.Controls.Widgets.Widget> CompatList
        {
            get
            {
                // The list is recreated lazily. After Dispose has cleared the field, the first
                // read of this property brings back an empty list, and from then on AddCompat and
                // RemoveCompat work on it again.
                if( this.compatList == null )
                {
                    this.compatList = new List<Talretec.Controls.Widgets.Widget>();
                }

                return this.compatList;
            }
        }

        public CompatWindow(FrameWindow frame, string optionName)
        {
            Frame = frame;
            CurrentOptionName = optionName;
	        compatList = new List<Talretec.Controls.Widgets.Widget>();

        }

        /// <summary>
        ///     Disposes of the object implementing IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        ///     Disposes of the object implementing IDisposable.
        /// </summary>
        /// <param name="disposing">
        ///		<c>true</c> if called through Dispose, <c>false</c> if called through destructor.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                Frame = null;
                currentOptionName = null;
                this.compatList = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// Remove event handler of this object
        /// </summary>
        private void UnregisterEvent()
        {
            this.PropertyChanged.Dispose();
        }

        #region Protected Methods - 프로퍼티 변경 이벤트 처리 함수
        protected void OnNotifyPropertyChanged(string propertyName)
        {
            Debug.AssertThrow(null != propertyName, ErrorCode.NullArgument);
            if (PropertyChanged != null)
            {
                // No event is raised when nothing is subscribed. The frame, not this object, is
                // the sender, so handlers that cast the sender receive the FrameWindow.
                PropertyChanged(Frame, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region  Public Methods - 호환성 위젯 관리를 위한 기본 함수
        /// <summary>
        /// 새롭게 생성되는 위젯 호환성 추가
        /// </summary> 
        /// <param name="widget"></param>
        public void AddCompat( Talretec.Controls.Widgets.Widget widget )
        {
            // Contains uses the widget's equality, so a widget already in the list is not added a
            // second time.
            if ( compatList == null || compatList.Contains(widget) == true)
            {
                return;
            }

            compatList.Add(widget);
        }

        /// <summary>
        /// 파기되는 위젯 호환성 삭제
        /// </summary>
        /// <param name="widget"></param>
        public void RemoveCompat( Talretec.Controls.Widgets.Widget widget)
        {
            if (compatList != null)
            {
                // Removing a widget that is not in the list leaves the list unchanged.
                compatList.Remove(widget);
            }
        }
        #endregion
    }
    #endregion
}
