/*
 * Draws a ruler's user tab stops as image children of this canvas and reports clicks on them.
 * UpdateTab rebuilds the children from the LanneliaRulerViewModel held in DataContext. It keeps
 * the first child and adds one LanneliaUserTabImage per entry of vm.UserTabs after it, so tab i
 * lives at child index i + 1. UpdateModifyUserTab and HideUserTab rely on that offset to reach a
 * single tab without a rebuild. A left click on a tab image raises ClickUserTabImage with the
 * type, position and index that image was created with.
 */
using Hsl.Controls.ViewModel;
namespace Lannelia.Controls.Widget
{
    using Lannelia.Controls.ViewModel;
    using Hsl.Controls.Util;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Talretec.Controls.Native;
    using System.Windows.Input;
    using Talretec.Controls;
    using System.Windows.Media;

    public class LanneliaUserTabCanvas : Canvas, IDisposable
    {
        /// <summary>
        /// Chooses the axis. When true, tabs are placed with Canvas.Top and shifted with top
        /// margins. When false (the default), they are placed with Canvas.Left and shifted with
        /// left margins.
        /// </summary>
        public static readonly DependencyProperty IsVerticalProperty = DependencyProperty.Register("IsVertical", typeof(bool), typeof(LanneliaUserTabCanvas), new PropertyMetadata(false));
        public delegate void ChangeUserTabHandler(object sender, LanneliaChangeUserTabEventArgs e);
        public event ChangeUserTabHandler ClickUserTabImage;

        /// <summary>
        /// Copied onto each tab image's RenderTransformOrigin on every UpdateTab; defaults to (0,
        /// 0).
        /// </summary>
        public static readonly DependencyProperty ImageRenderTransformOriginProperty = DependencyProperty.Register("ImageRenderTransformOrigin", typeof(Point), typeof(LanneliaUserTabCanvas), new PropertyMetadata(new Point(0, 0)));
        /// <summary>
        /// No default is registered, so this is null unless set, and UpdateTab then leaves each
        /// image's own RenderTransform alone.
        /// </summary>
        public static readonly DependencyProperty ImageRenderTransformProperty = DependencyProperty.Register("ImageRenderTransform", typeof(Transform), typeof(LanneliaUserTabCanvas));

        #region 属性

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        public Point ImageRenderTransformOrigin
        {
            get { return (Point)GetValue(ImageRenderTransformOriginProperty); }
            set { SetValue(ImageRenderTransformOriginProperty, value); }
        }

        public Transform ImageRenderTransform
        {
            get { return (Transform)GetValue(ImageRenderTransformProperty); }
            set { SetValue(ImageRenderTransformProperty, value); }
        }

        #endregion

        #region 构造函数

        public LanneliaUserTabCanvas()
            : base()
        {

        }

        #endregion

        #region 成员变量

        /// <summary>
        /// Set by the first Dispose call so that later calls return at once.
        /// </summary>
        private bool disposed = false;

        #endregion

        #region IDispose

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Clearing DataContext makes any later UpdateTab return early until a new view model
            // is assigned.
            if (disposing)
            {
                //释放托管的资源
                this.DataContext = null;
            }

            disposed = true;
        }
        #endregion

        #region 更新制表符

        /// <summary>
        /// 更新制表符
        /// </summary>
        public void UpdateTab()
        {
            // Without a view model there is nothing to build, and the existing children are left
            // as they are.
            if (this.DataContext == null) return;

            // The first child is skipped: it is not a tab image and survives every rebuild, which
            // is where the +1 child index of every tab image comes from.
            bool isFirst = true;
            // Every child after the first must be a LanneliaUserTabImage, or this cast throws
            // InvalidCastException.
            foreach (LanneliaUserTabImage tab in this.Children)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    // Unhooking before Dispose stops a discarded image from still raising
                    // ClickUserTabImage through this canvas.
                    tab.MouseLeftButtonDown -= tabImage_MouseDown;
                    tab.Dispose();
                }
            }
            // Removes all tab images in one call; with only the first child present the count is 0
            // and nothing is removed. The canvas must already hold its first child here, because
            // the range starts at index 1.
            this.Children.RemoveRange(1, this.Children.Count - 1);

            // A DataContext of any other type makes this cast throw.
            var vm = (LanneliaRulerViewModel)this.DataContext;
            // Counts in UserTabs order, so each image's stored index matches its entry in
            // vm.UserTabs.
            var tabIndex = 0;
            foreach (var item in vm.UserTabs)
            {
                LanneliaUserTabImage tabImage = new LanneliaUserTabImage(item.Type, item.Position, tabIndex++);
                tabImage.MouseLeftButtonDown += tabImage_MouseDown;
                switch (IsVertical)
                {
                    case true:
                        // Mirrored layout measures from the far end: with ObjectSize 500 and
                        // Position 120, the image's top is 380.
                        if (vm.IsRevertState)
                        {
                            tabImage.SetValue(Canvas.TopProperty, vm.ObjectSize - item.Position);
                        }
                        else
                        {
                            tabImage.SetValue(Canvas.TopProperty, item.Position);
                        }
                        switch (item.Type)
                        {
                            case UserTabType.Left:
                                tabImage.Image = vm.LeftUserTabImage;
                                if (vm.IsRevertState)
                                {
                                    // Only a mirrored Left tab gets an explicit zero margin;
                                    // otherwise a Left tab keeps the image's default margin.
                                    tabImage.Margin = new Thickness(0, 0 , 0, 0);
                                }
                                break;
                            case UserTabType.Right:
                                tabImage.Image = vm.RightUserTabImage;
                                // Shifts the image 6 units up from its Top, and Center and Decimal
                                // shift it by 3. For example, a Right tab at 100 is drawn from 94.
                                tabImage.Margin = new Thickness(0, -6, 0, 0);
                                break;
                            case UserTabType.Center:
                                tabImage.Image = vm.CenterUserTabImage;
                                tabImage.Margin = new Thickness(0, -3, 0, 0);
                                break;
                            case UserTabType.Decimal:
                                tabImage.Image = vm.DecimalUserTabImage;
                                tabImage.Margin = new Thickness(0, -3, 0, 0);
                                break;
                        }
                        break;
                    case false:
                        // The horizontal path never mirrors; IsRevertState is read only on the
                        // vertical path.
                        tabImage.SetValue(Canvas.LeftProperty, item.Position);
                        switch (item.Type)
                        {
                            case UserTabType.Left:
                                tabImage.Image = vm.LeftUserTabImage;
                                break;
                            case UserTabType.Right:
                                tabImage.Image = vm.RightUserTabImage;
                                // Right is drawn 6 units left of its position, and Center and
                                // Decimal 3 units. For example, a Center tab at 100 starts at 97.
                                tabImage.Margin = new Thickness(-6, 0, 0, 0);
                                break;
                            case UserTabType.Center:
                                tabImage.Image = vm.CenterUserTabImage;
                                tabImage.Margin = new Thickness(-3, 0, 0, 0);
                                break;
                            case UserTabType.Decimal:
                                tabImage.Image = vm.DecimalUserTabImage;
                                tabImage.Margin = new Thickness(-3, 0, 0, 0);
                                break;
                        }
                        break;
                }
                // Every tab image takes its origin and, when set, its transform from this canvas's
                // two properties at build time.
                tabImage.RenderTransformOrigin = this.ImageRenderTransformOrigin;
                if (this.ImageRenderTransform != null)
                {
                    tabImage.RenderTransform = this.ImageRenderTransform;
                }
                this.Children.Add(tabImage);
            }
        }

        #endregion

        #region 修改一个制表符

        /// <summary>
        /// 修改一个制表符
        /// </summary>
        /// <param name="modifyIndex">修改索引</param>
        public void UpdateModifyUserTab(int modifyIndex)
        {
            // The tab for modifyIndex is child modifyIndex + 1, and an index with no such child is
            // ignored. For example, with 3 children only indexes 0 and 1 are updated.
            if (this.Children.Count <= (modifyIndex + 1)
                )
            {
                return;
            }
            // Only the placement is changed; the image and margin keep the values from the last
            // UpdateTab.
            var tabImage = this.Children[modifyIndex + 1] as LanneliaUserTabImage;
            if (tabImage != null)
            {
                // Reads vm.UserTabs by the same index, so the view model list must still line up
                // with the children built by UpdateTab.
                var vm = (LanneliaRulerViewModel)this.DataContext;
                if (IsVertical)
                {
                    tabImage.SetValue(Canvas.TopProperty, vm.UserTabs[modifyIndex].Position);
                }
                else
                {
                    tabImage.SetValue(Canvas.LeftProperty, vm.UserTabs[modifyIndex].Position);
                }
            }

        }
        #endregion

        #region 隐藏制表符

        /// <summary>
        /// 隐藏制表符
        /// </summary>
        /// <param name="hideIndex">隐藏索引</param>
        public void HideUserTab(int hideIndex, bool isHide)
        {
            // Uses the same +1 offset and out-of-range rule as UpdateModifyUserTab.
            if (this.Children.Count <= (hideIndex + 1)
                )
            {
                return;
            }
            var tabImage = this.Children[hideIndex + 1] as LanneliaUserTabImage;
            if (tabImage != null)
            {
                if (isHide)
                {
                    // Collapsed images are not drawn and get no mouse clicks, but they stay in
                    // Children, so the indexes of the other tabs do not shift.
                    tabImage.Visibility = Visibility.Collapsed;
                }
                else
                {
                    tabImage.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 点击制表符
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">按钮</param>
        private void tabImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscriber the click is left unhandled and keeps bubbling.
            if (this.ClickUserTabImage != null)
            {
                LanneliaUserTabImage tabImage = sender as LanneliaUserTabImage;
                if (tabImage != null)
                {
                    LanneliaChangeUserTabEventArgs args = new LanneliaChangeUserTabEventArgs();
                    args.UserTabType = tabImage.tabType;
                    args.Position = tabImage.position;
                    args.UserTabIndex = tabImage.userTabIndex;

                    this.ClickUserTabImage(this, args);
                    // Marking the click handled stops ordinary handlers further along the bubbling
                    // route from running.
                    e.Handled = true;
                }
            }
        }

        #endregion

    }
}
