using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls
{
    /// <summary>
    /// DocumentSpace에서 상속 및 DependencyProperty 정의.
    /// </summary>
    internal sealed class DocumentSpaceImpl : ContentControl, IDisposable
    {
        #region 생성자.

        /// <summary>
        /// 생성자.
        /// </summary>
        static DocumentSpaceImpl()
        {
            // The default style is keyed by this type, so its template must target
            // DocumentSpaceImpl itself.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentSpaceImpl),
                new FrameworkPropertyMetadata(typeof(DocumentSpaceImpl)));
        }

        /// <summary>
        /// 생성자.
        /// </summary>
        public DocumentSpaceImpl()
        {
            // This is the only subscription. It lives from construction until Dispose removes it.
            this.SizeChanged += this_SizeChanged;
        }

        #endregion 생성자.

        #region IDisposable 인터페이스 멤버 구현.

        /// <summary>
        /// 메모리 릴리즈.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 메모리 릴리즈.
        /// </summary>
        /// <param name="disposing">Dispose Flag</param>
        private void Dispose(bool disposing)
        {
            // 디스포스 두번 호출 제외(This is a no-op if the object has already been disposed.)
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
            }

            disposed = true;
        }

        #endregion IDisposable 인터페이스 멤버 구현.

        #region 이벤트핸들러 해제.

        /// <summary>
        /// 이벤트에 등록된 핸들러 제거.
        /// </summary>
        private void UnregisterEvent()
        {
            this.SizeChanged -= this_SizeChanged;
        }

        #endregion 이벤트핸들러 해제.

        #region 이벤트핸들러.

        /// <summary>
        /// SizeChanged.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void this_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size가 0으로 그리는 작업을 방지하기 위함.
            if (this.Content != null && this.Content is UIElement)
            {
                // Example: at 300×40 the content is hidden, and at 300×50 it is shown. Either side
                // below 50 hides it. Hidden keeps the layout space, unlike Collapsed. Visibility
                // is checked again only when the size changes, so content assigned later keeps its
                // own visibility until the next resize.
                if (this.ActualWidth < 50 || this.ActualHeight < 50)
                {
                    (this.Content as UIElement).Visibility = Visibility.Hidden;
                }
                else
                {
                    (this.Content as UIElement).Visibility = Visibility.Visible;
                }
            }
        }

        #endregion 이벤트핸들러.

        #region 멤버변수.

        private bool disposed = false;

        #endregion 멤버변수.
    }
}
