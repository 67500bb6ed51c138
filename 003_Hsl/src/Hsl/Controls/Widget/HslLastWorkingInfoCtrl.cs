/*
 * A Button-derived control that owns an HslLastWorkingInfoModel as its ViewModel and turns mouse
 * actions on its template's content part into its own events. OnApplyTemplate finds the
 * PART_CONTENT presenter and hooks its mouse events: releasing the left button raises
 * ClickChangePage, and entering raises EnterChangeCursor, asking for the "HandFinger" cursor.
 * Dispose drops the template reference and disposes the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Hsl.Controls.Widget
{
    public class HslLastWorkingInfoCtrl : Button, IDisposable
    {
        public HslLastWorkingInfoModel ViewModel
        {
            get { return (HslLastWorkingInfoModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(HslLastWorkingInfoModel), typeof(HslLastWorkingInfoCtrl), new PropertyMetadata(null));
        # region Template 
        private ContentPresenter ChildContent;
        #endregion

        # region [ 이벤트 ]
        public event EventHandler ClickChangePage;
        public delegate void ChangeCursorHandler(object sender, HslChangeCursorEventArgs e);
        public event ChangeCursorHandler EnterChangeCursor;
        #endregion

        // Track whether Dispose has been called.
        private bool disposed = false;

        static HslLastWorkingInfoCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslLastWorkingInfoCtrl), new FrameworkPropertyMetadata(typeof(HslLastWorkingInfoCtrl)));
        }

        public HslLastWorkingInfoCtrl()
        {
            // Model 객체 생성
            ViewModel = new HslLastWorkingInfoModel();

            //  Snap(스냅) : 컨트롤의 시각적인 요소를 픽셀 단위로 정확하게 배치
            this.SnapsToDevicePixels = true;
            // RenderOptions 클래스는 프로그램의 렌더링을 향상하거 근본적으로 변경하기 위해 사용되는 첨부 속성을 구현(대다수가 생성 방식이 비용이 비쌈)
            this.SetValue(System.Windows.Media.RenderOptions.EdgeModeProperty, System.Windows.Media.EdgeMode.Aliased);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeat calls do nothing; the model is disposed before the
        /// property is cleared, so ViewModel must still be set at that point.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                ChildContent = null;

                ViewModel.Dispose();
                ViewModel = null;
            }

            disposed = true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // ForceCursor lets this control's cursor take precedence over cursors set on its child
            // elements.
            this.ForceCursor = true;


            // The template must contain a ContentPresenter named PART_CONTENT; if it is missing or
            // of another type, the lookup gives null and the subscriptions below throw.
            ChildContent = GetTemplateChild("PART_CONTENT") as ContentPresenter;
            ChildContent.MouseEnter += new System.Windows.Input.MouseEventHandler(ChildContent_MouseEnter);
            ChildContent.MouseLeftButtonDown += ChildContent_MouseDown;
            ChildContent.MouseLeftButtonUp += ChildContent_MouseUp;
        }

        # region [ 마우스 제어 ]
        private void ChildContent_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marking the press handled keeps it from reaching the Button's own handlers as an
            // unhandled event, so the click is driven by the release handler below.
            e.Handled = true;
        }

        private void ChildContent_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Passes the presenter as sender with null event args; the release stays unhandled
            // when nobody subscribes.
            if (ClickChangePage != null)
            {
                ClickChangePage(sender, null);
                e.Handled = true;
            }
        }
        private void ChildContent_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (EnterChangeCursor != null)
            {
                HslChangeCursorEventArgs setArg = new HslChangeCursorEventArgs() { Name = "HandFinger" };
                EnterChangeCursor(sender, setArg);
                e.Handled = true;
            }
        }
        #endregion
    }

    public class HslChangeCursorEventArgs : EventArgs
    {
        public String Name { set; get; }
    }
}
