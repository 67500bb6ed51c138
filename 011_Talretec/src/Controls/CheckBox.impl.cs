/*
 * A CheckBox subclass that adds caption, container type, group style and check style properties
 * for its template, keeps a single automation peer, and shows its caption as a tooltip when it is
 * rendered narrower than it wants to be. OnApplyTemplate picks up the CheckMark image part, which
 * Dispose later disposes. The Caption element is looked up lazily, on the first read of
 * PartCaption. After every render size change the box measures itself with unlimited space and
 * compares that desired width with its actual width to decide on the tooltip.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Talretec.Controls
{
    /// <summary>
    /// CheckBox에서 상속 및 DependecyProperty 정의.
    /// </summary>
    public sealed class CheckBoxImpl : CheckBox, IDisposable, IEventLocker, IAutomationPeerImpl
    {
        #region 생성자.

        /// <summary>
        /// 생성자.
        /// </summary>
        static CheckBoxImpl()
        {
            // Points the default style lookup at the CheckBoxImpl key, so the template that
            // provides CheckMark and Caption comes from the theme.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckBoxImpl),
                new FrameworkPropertyMetadata(typeof(CheckBoxImpl)));
        }

        #endregion 생성자.

        #region IDisposable 인터페이스 멤버 구현.

        /// <summary>
        /// 메모리 릴리즈.
        /// </summary>
        public void Dispose()
        {
            // Routes to the private overload with disposing set to true.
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
                this.Caption = null;

                // Clearing the cached peer means a later request builds a new one.
                this.automationPeer = null;

                // checkMark is set only after OnApplyTemplate has found an ImageImpl named
                // CheckMark.
                if (checkMark != null)
                {
                    checkMark.Dispose();
                    checkMark = null;
                }
            }

            // Set even when disposing is false, so later calls return at once.
            disposed = true;
        }

        #endregion IDisposable 인터페이스 멤버 구현.

        #region 프로퍼티.

        /// <summary>
        /// 캡션.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public FrameworkElement PartCaption
        {
            get
            {
                // Looked up on first access and then cached; if the template is not applied yet
                // the lookup gives null, and the next read tries again.
                if (partCaption == null)
                {
                    partCaption = GetTemplateChild("Caption") as FrameworkElement;
                }

                return partCaption;
            }
            set
            {
                // A value set here replaces the cached part; setting null makes the next read look
                // it up in the template again.
                partCaption = value;
            }
        }

        /// <summary>
        /// 컨테이너 타입 속성.
        /// </summary>
        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        /// <summary>
        /// 그룹 스타일을 사용 여부 속성.
        /// </summary>
        public bool IsGroupStyle
        {
            get { return (bool)GetValue(IsGroupStyleProperty); }
            set { SetValue(IsGroupStyleProperty, value); }
        }

        /// <summary>
        /// 체크 스타일 속성.
        /// </summary>
        public CheckStyle CheckStyle
        {
            get { return (CheckStyle)GetValue(CheckStyleProperty); }
            set { SetValue(CheckStyleProperty, value); }
        }

        #endregion 프로퍼티.

        #region DependencyProperty.

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(CheckBoxImpl), new PropertyMetadata(null));

        // ContainerType.
        public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(CheckBoxImpl), new PropertyMetadata(ContainerType.None));

        // IsGroupStyle.
        public static readonly DependencyProperty IsGroupStyleProperty = DependencyProperty.Register("IsGroupStyle", typeof(bool), typeof(CheckBoxImpl), new PropertyMetadata(false));

        // CheckStyle.
        public static readonly DependencyProperty CheckStyleProperty = DependencyProperty.Register("CheckStyle", typeof(CheckStyle), typeof(CheckBoxImpl), new PropertyMetadata(CheckStyle.CheckBox));

        #endregion DependencyProperty.

        #region 재정의.

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // One peer per instance, created on the first request and then reused.
            if (automationPeer == null)
            {
                automationPeer = new CheckBoxImplAutomationPeer(this);
            }
            return automationPeer;
        }

        /// <summary>
        /// A plain CLR property; CheckImpl copies its mnemonic here, and CheckBoxImplAutomationPeer
        /// reads it to build the accessible name.
        /// </summary>
        public string Mnemonic { get; set; }

        /// <summary>
        /// OnApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Left null when the template has no ImageImpl named CheckMark.
            checkMark = GetTemplateChild("CheckMark") as ImageImpl;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // Measuring with infinite space sets DesiredSize to the width the content would take
            // with no limit, which UpdateToolTip then compares with ActualWidth.
            Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            UpdateToolTip();
        }

        #endregion 재정의.

        #region 도우미.

        private void UpdateToolTip()
        {
            // Boxes in the ToolBox, ToolBoxSmall, ToolBoxHorizSmall or ToolBar container types
            // keep whatever tooltip they already have.
            if (this.ContainerType == ContainerType.ToolBox || this.ContainerType == ContainerType.ToolBoxSmall
                || this.ContainerType == ContainerType.ToolBoxHorizSmall || this.ContainerType == ContainerType.ToolBar)
            {
                return;
            }

            // Example: an actual width of 80 with a desired width of 120 shows the caption as the
            // tooltip; at 120 or wider the tooltip is cleared.
            if (this.ActualWidth < this.DesiredSize.Width)
            {
                this.ToolTip = Caption;
            }
            else
            {
                this.ToolTip = null;
            }
        }

        #endregion 도우미.

        #region IEventLocker 인터페이스 멤버 구현.

        /// <summary>
        /// IEventLocker 인터페이스 멤버 구현.
        /// </summary>
        public bool IsEventLock { get; set; }

        #endregion IEventLocker 인터페이스 멤버 구현.

        #region 멤버 변수.

        private ImageImpl checkMark;

        private CheckBoxImplAutomationPeer automationPeer;

        private bool disposed = false;
        #endregion 멤버 변수.

        #region 컨트롤 파트

        /// <summary>
        /// 캡션 컨트롤 파트.
        /// </summary>
        private FrameworkElement partCaption;

        #endregion 컨트롤 파트
    }
}
