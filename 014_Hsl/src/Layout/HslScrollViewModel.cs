/*
 * Provides bindable state for one scroll view host and its cached image. Three properties each
 * raise PropertyChanged only when the assigned value differs from the stored one.
 * ViewHostVisibility starts at the enum default of Visible and CacheImageVisibility starts
 * Collapsed, so the live host shows first and the cached image stays hidden until a caller
 * switches them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using Hsl.Define;

namespace Hsl.Layout
{
    /// <summary>
    /// 多套ScrollView时，需要缓存带批注的绘制图像
    /// </summary>
    internal class HslScrollViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public HslScrollViewModel()
        {
        }

        private Visibility m_ViewHostVisibility;
        private Visibility m_CacheImageVisibility = Visibility.Collapsed;
        private ImageSource m_CacheImageSource;

        ///<summary>
        /// ViewHost visibility
        ///</summary>
        public Visibility ViewHostVisibility
        {
            get
            {
                return m_ViewHostVisibility;
            }
            set
            {
                // Assigning the current value again raises no notification.
                if (value != m_ViewHostVisibility)
                {
                    m_ViewHostVisibility = value;
                    OnNotifyPropertyChanged("ViewHostVisibility");
                }
            }
        }

        ///<summary>
        /// CacheImage visibility
        ///</summary>
        public Visibility CacheImageVisibility
        {
            get
            {
                return m_CacheImageVisibility;
            }
            set
            {
                if (value != m_CacheImageVisibility)
                {
                    m_CacheImageVisibility = value;
                    OnNotifyPropertyChanged("CacheImageVisibility");
                }
            }
        }

        ///<summary>
        /// CacheImage source
        ///</summary>
        public ImageSource CacheImageSource
        {
            get
            {
                return this.m_CacheImageSource;
            }
            set
            {
                // Differs by the != operator, so assigning the same image instance again raises no
                // notification.
                if (value != this.m_CacheImageSource)
                {
                    this.m_CacheImageSource = value;
                    OnNotifyPropertyChanged("CacheImageSource");
                }
            }
        }

        /// <summary>
        /// 属性绑定事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知数据绑定，源已发生改变
        /// </summary>
        /// <param name="propertyName">发生变化的属性名称</param>
        protected void OnNotifyPropertyChanged(String propertyName)
        {
            // When nothing has subscribed, a change is stored silently.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
