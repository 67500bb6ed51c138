/*
 * A list box item for thumbnails that fades in over half a second when loaded and fades out when
 * unloaded, unless its content is an HslThumbnailViewCtrlItem whose IsAnimationEffect is false.
 * Loaded and Unloaded handlers are attached in OnApplyTemplate and detached by Dispose. The
 * mouse-enter and button-down overrides return without calling base, so ListBoxItem's own handling
 * of those events does not run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Lannelia.Controls.Widget
{
    public class LanneliaThumbnailListBoxItem : ListBoxItem, IDisposable
    {
        static LanneliaThumbnailListBoxItem()
        {
            // Default style lookup uses this type as its key, so the theme must supply a style for
            // it.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaThumbnailListBoxItem), new FrameworkPropertyMetadata(typeof(LanneliaThumbnailListBoxItem)));
        }

        /// <summary>
        /// Parameterless construction turns the load animation on.
        /// </summary>
        public LanneliaThumbnailListBoxItem():this(true)
        {
        }

        public LanneliaThumbnailListBoxItem(bool isLoadAnimation)
        {
            // The item never takes keyboard focus itself.
            this.Focusable = false;
            this.IsLoadAnimation = isLoadAnimation;
        }

        private bool IsLoadAnimation { get; set; }

        #region 构造函数、析构函数
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; handlers are only removed when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            if (disposing == true)
            {
                this.UnregisterEvent();
            }
            disposed = true;
        }
        #endregion

        #region 动画
        private void LanneliaThumbnailListBoxItem_Unloaded(object sender, RoutedEventArgs e)
        {
            // Content that is null or of another type does not stop the animation; only an
            // explicit IsAnimationEffect of false does.
            var data = this.Content as Hsl.Controls.ViewModel.HslThumbnailViewCtrlItem;
            if(data != null && data.IsAnimationEffect == false)
            {
                return;
            }

            if(IsLoadAnimation)
            {
                // Despite its name, this animation runs opacity from 1 to 0, fading the item out.
                DoubleAnimation fadeIn = new DoubleAnimation();
                fadeIn.From = 1;
                fadeIn.To = 0;
                fadeIn.Duration = new Duration(TimeSpan.FromSeconds(0.5));

                Storyboard sb = new Storyboard(); //动画根容器
                sb.Children.Add(fadeIn);
                Storyboard.SetTarget(sb, this);
                Storyboard.SetTargetProperty(fadeIn, new PropertyPath(LanneliaThumbnailListBoxItem.OpacityProperty));
                //开始查看动画效果
                sb.Begin(this);
            }

        }

        private void LanneliaThumbnailListBoxItem_Loaded(object sender, RoutedEventArgs e)
        {

            var data = this.Content as Hsl.Controls.ViewModel.HslThumbnailViewCtrlItem;
            if (data != null && data.IsAnimationEffect == false)
            {
                return;
            }

            if (IsLoadAnimation)
            {
                DoubleAnimation fadeIn = new DoubleAnimation();
                fadeIn.From = 0;
                fadeIn.To = 1;
                fadeIn.Duration = new Duration(TimeSpan.FromSeconds(0.5));

                Storyboard sb = new Storyboard(); //动画根容器
                sb.Children.Add(fadeIn);
                Storyboard.SetTarget(sb, this);
                Storyboard.SetTargetProperty(fadeIn, new PropertyPath(LanneliaThumbnailListBoxItem.OpacityProperty));
                //开始查看动画效果
                sb.Begin(this);
            }
            // Clearing the flag after the first load means later Loaded and Unloaded events for
            // the same data return early and do not animate.
            if(data != null)
            {
                data.IsAnimationEffect = false;
            }

        }
        #endregion

        #region 方法

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Handlers are attached here rather than in the constructor, so the fades depend on a
            // template being applied.
            RegisterEvent();
        }

        /// <summary>
        /// Returning without calling base suppresses ListBoxItem's handling of this event.
        /// </summary>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            return;
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            return;
        }

        protected override void OnMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            return;
        }

        #endregion

        #region 事件
        private void RegisterEvent()
        {
            this.Loaded += new RoutedEventHandler(LanneliaThumbnailListBoxItem_Loaded);
            this.Unloaded += new RoutedEventHandler(LanneliaThumbnailListBoxItem_Unloaded);
        }

        private void UnregisterEvent()
        {
            // Removing a fresh delegate works because delegates compare equal when target and
            // method match.
            this.Loaded -= new RoutedEventHandler(LanneliaThumbnailListBoxItem_Loaded);
            this.Unloaded -= new RoutedEventHandler(LanneliaThumbnailListBoxItem_Unloaded);
        }

        #endregion

        #region 私有变量
        private bool disposed = false;
        #endregion
    }
}
