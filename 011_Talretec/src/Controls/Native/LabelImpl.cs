/*
 * Label control that shows its Caption dependency property together with an optional
 * reference-counted Image, and exposes the caption to UI Automation as a text element. Text and
 * Value are alternate ways to write Caption, and IsDontCare blanks it. In the dialog measure modes
 * MeasureOverride measures the template's PART_LabelPanel directly, using a fallback width of 100
 * when unconstrained or DefaultWidth as a floor. Dispose releases the image through its setter and
 * disposes the template image part. Hovering raises an automation focus event on the cached peer.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using Talretec.Controls.Widgets;
    using Image = Talretec.Controls.Image;
    using System.Windows.Input;

    /// <summary>
    /// LabelImpl 내에 Peer
    /// </summary>
    public class LabelImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public LabelImplAutomationPeer(LabelImpl owner)
            : base(owner)
        {
        }
        /// <summary>
        /// Reports the class name Label and the Text control type to automation clients.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return "Label";
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Text;
        }
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null exposes no child elements, so the label's template contents are not
            // listed to automation.
            return null;
        }
        /// <summary>
        /// The accessible name is the owner's Caption, or an empty string when the owner is not a
        /// LabelImpl or has no caption.
        /// </summary>
        protected override string GetNameCore()
        {
            LabelImpl ctrl = this.Owner as LabelImpl;
            if (ctrl == null) return string.Empty;

            if (!string.IsNullOrEmpty(ctrl.Caption)) return ctrl.Caption;
            return string.Empty;
        }
    }
    /// <summary>
    /// 내부 패널 PART_LabelPanel
    /// </summary>
    [TemplatePart(Name = "PART_LabelPanel", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_Image", Type = typeof(ImageImpl))]
    public sealed class LabelImpl : System.Windows.Controls.Label, IMeasureSupportable
    {
        #region Fields
        /// <summary>Caption 속성 정보</summary>
        public static readonly System.Windows.DependencyProperty CaptionProperty;

        /// <summary>Image Property 정보</summary>
        public static readonly System.Windows.DependencyProperty ImageProperty;

        /// <summary>CaptionVisibility 속성</summary>
        public static readonly System.Windows.DependencyProperty CaptionVisibilityProperty;

        /// <summary>IsImageVisibility 속성 정보</summary>
        public static readonly System.Windows.DependencyProperty ImageVisibilityProperty;

        /// <summary>TextAlign 속성 정보</summary>
        public static readonly System.Windows.DependencyProperty TextAlignProperty;

        /// <summary>Multiline 속성</summary>
        public static readonly System.Windows.DependencyProperty MultilineProperty;

        /// <summary>Inner Grid Control</summary>
        private System.Windows.Controls.Grid partLabelPanel;

        /// <summary>Inner Image Panel</summary>
        private ImageImpl partImage;

        /// <summary>
        /// ContainerType 속성
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContainerTypeProperty;

        /// <summary>
        /// 줄 간격을 Property 설정
        /// </summary>
        public static readonly System.Windows.DependencyProperty LineHeightProperty;

        #endregion

        #region Properties
        /// <summary>캡션</summary>
        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        /// <summary>표시 이미지</summary>
        public Image Image
        {
            get { return (Image)this.GetValue(ImageProperty); }
            set
            {
                // Assigning the instance already held does nothing, so its reference count is not
                // raised twice.
                if (this.Image != value)
                {
                    // The outgoing image is disposed before the new one is stored, and the new
                    // one's RefCount is incremented afterwards; assigning null only disposes the
                    // old image.
                    if (this.Image != null) this.Image.Dispose();

                    this.SetValue(ImageProperty, value);

                    if (value != null) value.RefCount++;
                }
            }
        }

        /// <summary>해당Caption 가시성</summary>
        public bool CaptionVisibility
        {
            get { return (bool)this.GetValue(CaptionVisibilityProperty); }
            set { this.SetValue(CaptionVisibilityProperty, value); }
        }

        /// <summary>IMeasureSupportable.DefaultWidth</summary>
        public double? DefaultWidth { private get; set; }

        /// <summary>이미지 보이기</summary>
        public Visibility ImageVisibility
        {
            get { return (Visibility)this.GetValue(ImageVisibilityProperty); }
            set { this.SetValue(ImageVisibilityProperty, value); }
        }

        /// <summary>텍스트 정렬</summary>
        public TextAlignment TextAlign
        {
            get { return (TextAlignment)this.GetValue(TextAlignProperty); }
            set { this.SetValue(TextAlignProperty, value); }
        }

        /// <summary>텍스트 색상</summary>
        public System.Windows.Media.Color FontColor
        {
            get
            {
                if (this.Foreground == null) return Colors.Black;
                // A null Foreground reads as black; any Foreground that is not a SolidColorBrush
                // makes this cast throw InvalidCastException.
                return ((System.Windows.Media.SolidColorBrush)this.Foreground).Color;
            }
            // Setting the color always replaces Foreground with a new solid brush.
            set { this.Foreground = new SolidColorBrush(value); }
        }

        /// <summary>줄개행 할지여부</summary>
        public bool Multiline
        {
            get { return (bool)this.GetValue(MultilineProperty); }
            set { this.SetValue(MultilineProperty, value); }
        }

        /// <summary>
        /// ContainerType 속성
        /// </summary>
        public ContainerType ContainerType
        {
            get { return (ContainerType)this.GetValue(ContainerTypeProperty); }
            set { this.SetValue(ContainerTypeProperty, value); }
        }

        /// <summary>
        /// 줄 간격 설정
        /// </summary>
        public double LineHeight
        {
            get { return (double)this.GetValue(LineHeightProperty); }
            set { this.SetValue(LineHeightProperty, value); }
        }
        #endregion

        #region Static constructor
        /// <summary>정적 생성자</summary>
        static LabelImpl()
        {
            // Caption, Image and LineHeight have no change callbacks; the defaults are NaN for
            // LineHeight, true for CaptionVisibility, Visible for ImageVisibility, Left for
            // TextAlign and false for Multiline.
            CaptionProperty = DependencyProperty.Register(
                "Caption"
                , typeof(string)
                , typeof(LabelImpl)
                , new PropertyMetadata((PropertyChangedCallback)null)
                );

            ImageProperty = DependencyProperty.Register(
                "Image",
                typeof(Image),
                typeof(LabelImpl),
                new PropertyMetadata((PropertyChangedCallback)null));

            CaptionVisibilityProperty = DependencyProperty.Register(
                "CaptionVisibility",
                typeof(bool),
                typeof(LabelImpl),
                new PropertyMetadata(true));

            ImageVisibilityProperty = DependencyProperty.Register(
                "ImageVisibility",
                typeof(Visibility),
                typeof(LabelImpl),
                new PropertyMetadata(Visibility.Visible));

            TextAlignProperty = DependencyProperty.Register(
                "TextAlign",
                typeof(TextAlignment),
                typeof(LabelImpl),
                new PropertyMetadata(TextAlignment.Left));

            MultilineProperty = DependencyProperty.Register(
                "Multiline",
                typeof(bool),
                typeof(LabelImpl),
                new PropertyMetadata(false));

            ContainerTypeProperty = DependencyProperty.Register(
               "ContainerType",
               typeof(ContainerType),
               typeof(LabelImpl),
               new PropertyMetadata(ContainerType.None));

            LineHeightProperty = DependencyProperty.Register(
                "LineHeight",
                typeof(double),
                typeof(LabelImpl),
                new PropertyMetadata(Double.NaN));

            // Points the default style key at this type, so a theme style keyed by LabelImpl
            // supplies PART_LabelPanel and PART_Image.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelImpl), new FrameworkPropertyMetadata(typeof(LabelImpl)));
        }
        #endregion

        public LabelImpl()
        {
        }
        /// <summary>
        /// The class does not declare IDisposable, so callers must invoke this public method
        /// directly.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #region [Method] Dispose/RefCount
        /// <summary>Dispose</summary>
        private void Dispose(bool disposing)
        {
            // Repeated calls return immediately once the flag is set.
            if (this.disposed) return;

            if (disposing)
            {
                this.Caption = null;
                // Setting Image to null runs the Image setter, which disposes the image currently
                // held.
                this.Image = null;
                this.DefaultWidth = null;
                this.partLabelPanel = null;

                if (this.partImage != null)
                {
                    this.partImage.Dispose();
                    this.partImage = null;
                }
                this.Content = null;

                // Dropping the cached peer means a later OnCreateAutomationPeer call builds a new
                // one.
                this.automationPeer = null;
            }

            this.disposed = true;
        }
        private bool disposed = false;
        #endregion

        #region Implement IMeasureSupportable
        private MeasureMode measureMode;
        /// <summary>
        /// IMeasureSupportable.MeasureMode
        /// </summary>
        public MeasureMode MeasureMode
        {
            get { return this.measureMode; }
            set { this.measureMode = value; }
        }

        public bool IsSupportDefaultWidth
        {
            get { return true; }
        }

        public bool IsResizeable
        {
            get
            {
                // Only a label that is both stretched and multi-line reports itself resizeable; a
                // stretched label with Multiline false returns false.
                if (this.HorizontalAlignment == HorizontalAlignment.Stretch && this.Multiline == true)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region 현재 행에서 데이터 그리드와 데이터를 교환하는 SERVER UI 구성 요소 참가자의 방법
        /// <summary>
        /// 캡션
        /// </summary>
        public string Text
        {
            get
            {
                // Text is an alias for Caption in both directions.
                return Caption;
            }
            set
            {
                Caption = value;
            }
        }

        /// <summary>
        /// 숫자 캡션을 가져오기
        /// </summary>
        public double Value
        {
            get
            {
                return 0;
            }

            set
            {
                // The IsDontCare setter blanks Caption, so it has to run before the number is
                // written; Value = 3.5 ends with Caption "3.5", formatted for the current culture.
                this.IsDontCare = false;
                this.Caption = value.ToString();
            }
        }

        private bool isDontCare;

        /// <summary>
        /// 알 수 없음
        /// </summary>
        public bool IsDontCare
        {
            get
            {
                return isDontCare;
            }
            set
            {
                isDontCare = value;
                // Any assignment, true or false, clears Caption.
                this.Caption = "";
            }
        }
        #endregion


        private AutomationPeer automationPeer;
        /// <summary>
        /// Builds the peer once and returns that same instance from then on.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
                automationPeer = new LabelImplAutomationPeer(this);

            return automationPeer;
        }

        /// <summary>
        /// 템플릿이 적용될 때 호출됩니다.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The panel is looked up as a Grid; if the part is absent or has another type the
            // field stays null and MeasureOverride falls back to the base measurement.
            this.partLabelPanel = this.GetTemplateChild("PART_LabelPanel") as System.Windows.Controls.Grid;

            var image = this.GetTemplateChild("PART_Image") as ImageImpl;
            // The image part is kept so that Dispose can dispose it.
            this.partImage = image;
        }
        protected override Size MeasureOverride(Size constraint)
        {
            // Without the template panel there is nothing to measure directly, so the base Label
            // measurement is used.
            if (this.partLabelPanel == null)
            {
                return base.MeasureOverride(constraint);
            }

            if (this.MeasureMode == MeasureMode.DialogMin)
            {
                if (this.HorizontalAlignment == HorizontalAlignment.Stretch)
                {
                    if (constraint.Width == double.PositiveInfinity)
                    {
                        // An infinite available width is replaced by 100, so the panel is measured
                        // against a finite width while its height stays unbounded.
                        this.partLabelPanel.Measure(new Size(100, double.PositiveInfinity));
                    }
                    else
                    {
                        this.partLabelPanel.Measure(new Size(constraint.Width, double.PositiveInfinity));
                    }
                    // The panel's own desired size is returned as is, bypassing the base Label
                    // measurement.
                    return this.partLabelPanel.DesiredSize;
                }
                else
                {
                    return base.MeasureOverride(constraint);
                }
            }
            else if (this.MeasureMode == MeasureMode.DialogDefault)
            {
                if (this.DefaultWidth.HasValue)
                {
                    // The panel is measured at DefaultWidth, and the reported width never drops
                    // below it: DefaultWidth 80 with a panel wanting 95 gives 95, and a panel
                    // wanting 50 gives 80.
                    this.partLabelPanel.Measure(new Size(this.DefaultWidth.Value, double.PositiveInfinity));
                    return new Size(Math.Max(this.partLabelPanel.DesiredSize.Width, this.DefaultWidth.Value), this.partLabelPanel.DesiredSize.Height);
                }
                else
                {
                    return base.MeasureOverride(constraint);
                }
            }
            else
            {
                return base.MeasureOverride(constraint);
            }
        }

        #region [Method] Event Handler
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // The peer is only fetched when some automation client listens for focus changes.
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                // CreatePeerForElement goes through OnCreateAutomationPeer, so this is the cached
                // LabelImplAutomationPeer, and listening clients receive a focus change for the
                // label on hover.
                LabelImplAutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(this) as LabelImplAutomationPeer;
                if (peer != null)
                    peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
            }
        }
        #endregion
    }
}
