using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 자동화 지원을 추가하기 위해 ContentControl에서 상속합니다.
    /// </summary>
    [TemplatePart(Name = "PART_Content", Type = typeof(FrameworkElement))]
    internal sealed class StatusBarImpl : ContentControl, IDisposable
    {
        #region 생성자.

        /// <summary>
        /// 생성자입니다.
        /// </summary>
        static StatusBarImpl()
        {
            // The default style is keyed by this type, so the template that supplies PART_Content
            // must target StatusBarImpl itself.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(StatusBarImpl),
                new FrameworkPropertyMetadata(typeof(StatusBarImpl)));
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
                // Handlers are removed before the fields are cleared, because UnregisterEvent
                // reads partContent to detach SizeChanged.
                UnregisterEvent();

                partContent = null;
                Content = null;
                automationPeer = null;
            }

            // The flag is set on every path, so a second Dispose call returns at once.
            disposed = true;
        }

        #endregion IDisposable 인터페이스 멤버 구현.

        #region 이벤트핸들러 등록/해제.

        /// <summary>
        /// 이벤트에 등록된 핸들러 제거.
        /// </summary>
        private void UnregisterEvent()
        {
            if (partContent != null)
            {
                partContent.SizeChanged -= partContent_SizeChanged;
            }

            ContentSizeChanged.Dispose();
        }

        #endregion 이벤트핸들러 등록/해제.

        #region 재정의.

        /// <summary>
        /// 상태바용 Auto Peer 객체를 생성합니다.
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is cached, so repeated requests return the same instance until Dispose
            // clears it.
            if (automationPeer == null)
            {
                automationPeer = new StatusBarImplAutomationPeer(this);
            }
            return automationPeer;
        }

        /// <summary>
        /// OnApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // PART_Content is optional. Without it, ContentSizeChanged is never raised and
            // ContentWidth stays 0.
            partContent = GetTemplateChild("PART_Content") as FrameworkElement;

            if (partContent != null)
            {
                partContent.SizeChanged += partContent_SizeChanged;
            }
        }

        #endregion 재정의.

        #region 프로퍼티.

        /// <summary>
        /// 설명을 위한 프로퍼티 정의.
        /// </summary>
        public double ContentWidth
        {
            get
            {
                // Before the template is applied, or when it has no PART_Content, the width reads
                // as 0.
                if (partContent == null) return 0;
                return partContent.ActualWidth;
            }
        }

        #endregion 프로퍼티.

        #region 이벤트.

        /// <summary>
        /// 상태바 사이즈가 변경 되었을 때 발생함.
        /// </summary>
        public event SizeChangedEventHandler ContentSizeChanged;

        #endregion

        #region 이벤트핸들러.

        /// <summary>
        /// PART_Content의 SizeChanged 이벤트핸들러.
        /// 해당 이벤트에 외부에서 응답하려고 ContentSizeChanged가 발생합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void partContent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Copying the delegate to a local keeps a handler removed between the check and the
            // call from causing a null invocation.
            SizeChangedEventHandler handler = ContentSizeChanged;
            if (handler != null)
            {
                // The sender is this control, but the event args still describe the size of
                // PART_Content.
                handler(this, e);
            }
        }

        #endregion 이벤트핸들러.

        #region 멤버변수.

        private FrameworkElement partContent;

        private AutomationPeer automationPeer;

        private bool disposed = false;

        #endregion 멤버변수.
    }
}
