/*
 * A CheckBox subclass that holds two Image values as dependency properties, one for each check
 * state, for use by its template. Both setters release the image being replaced by calling its
 * Dispose and then increment RefCount on the new image. Each assignment therefore gives up one
 * reference and takes one. Dispose clears both properties through those same setters, which
 * releases the images currently held.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// CheckBox에서 상속 및 DependencyProperty 정의.
    /// </summary>
    public class CheckImageImpl : CheckBox
    {
        #region 생성자.

        /// <summary>
        /// 생성자.
        /// </summary>
        static CheckImageImpl()
        {
            // Points the default style lookup at the CheckImageImpl key.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckImageImpl),
                new FrameworkPropertyMetadata(typeof(CheckImageImpl)));
        }

        #endregion 생성자.

        #region 메모리 릴리즈.

        /// <summary>
        /// 메모리 릴리즈.
        /// </summary>
        public void Dispose()
        {
            // The class does not declare IDisposable, so this method is reached only through calls
            // on the concrete type.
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
                // Assigning null through the setters disposes each held image and increments
                // nothing.
                this.UnCheckedImage = null;
                this.CheckedImage = null;
            }

            disposed = true;
        }

        #endregion 메모리 릴리즈.

        #region 프로퍼티.

        /// <summary>
        /// Unchecked 이미지 속성.
        /// </summary>
        public Image UnCheckedImage
        {
            get { return (Image)GetValue(UnCheckedImageProperty); }
            set
            {
                // Assigning the image already held does nothing, so its RefCount is not raised
                // twice.
                if (this.UnCheckedImage != value)
                {
                    if (this.UnCheckedImage != null)
                    {
                        // The old image is released before the new one is stored.
                        this.UnCheckedImage.Dispose();
                    }

                    SetValue(UnCheckedImageProperty, value);

                    // 값을 kref++ 합니다.(참조)
                    if (value != null)
                    {
                        // Each stored image gains one reference; a null value is stored without
                        // any count.
                        ++value.RefCount;
                    }
                }
            }
        }

        /// <summary>
        /// Checked 이미지 속성.
        /// </summary>
        public Image CheckedImage
        {
            get { return (Image)GetValue(CheckedImageProperty); }
            set
            {
                // Same rule as UnCheckedImage: assigning the current image is a no-op.
                if (this.CheckedImage == value)
                {
                    return;
                }

                if (this.CheckedImage != null && this.CheckedImage != null)
                {
                    this.CheckedImage.Dispose();
                }

                // The new image is stored after the old one has been released and before its own
                // RefCount is incremented.
                SetValue(CheckedImageProperty, value);

                // 값을 kref++ 합니다.(참조)
                if (value != null)
                {
                    ++value.RefCount;
                }
            }
        }

        #endregion 프로퍼티.

        #region DependencyProperty.

        // Unchecked Image.
        public static readonly DependencyProperty UnCheckedImageProperty = DependencyProperty.Register("UnCheckedImage", typeof(Image), typeof(CheckImageImpl), new PropertyMetadata(null));

        // Checked Image.
        public static readonly DependencyProperty CheckedImageProperty = DependencyProperty.Register("CheckedImage", typeof(Image), typeof(CheckImageImpl), new PropertyMetadata(null));

        #endregion DependencyProperty.

        #region 멤버변수.

        /// <summary>
        /// Guards against disposing the images a second time.
        /// </summary>
        private bool disposed = false;

        #endregion 멤버변수.
    }
}
