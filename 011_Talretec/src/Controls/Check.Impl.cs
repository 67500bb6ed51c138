/*
 * Wraps a templated CheckBoxImpl in a ContentControl so the wrapper can carry caption, mnemonic,
 * check style and sub-panel settings and choose its own UI Automation peer. OnApplyTemplate does
 * the wiring: it finds the inner check box and the PART_Panel border, hooks their events, and
 * attaches this control's keyboard handlers. The inner box's Checked and Unchecked events are
 * raised again through this control's events with the original sender and args. The Caption and
 * Mnemonic setters copy their values into the inner box once it exists. Dispose unhooks the
 * handlers, disposes the inner box and clears the references it holds.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Talretec.Controls
{
    /// <summary>
    /// CheckImpl, automation 지원을 추가하기 위해 ContentControl에서 상속합니다.
    /// </summary>
    [TemplatePart(Name = "PART_Panel", Type = typeof(FrameworkElement))]
    public sealed class CheckImpl : ContentControl, IDisposable, IEventLocker, ITalretecAAToggleButton, IAutomationPeerImpl
    {
        #region 생성자.

        /// <summary>
        /// 생성자.
        /// </summary>
        static CheckImpl()
        {
            // Makes the control look up a default style keyed by CheckImpl instead of
            // ContentControl's, so its template comes from the theme; that template supplies the
            // elements named CheckBoxImpl and PART_Panel.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckImpl),
                new FrameworkPropertyMetadata(typeof(CheckImpl)));
        }

        #endregion 생성자.

        #region IDisposable 인터페이스 멤버 구현.

        /// <summary>
        /// 메모리 릴리즈.
        /// </summary>
        public void Dispose()
        {
            // Routes to the private overload with disposing set to true; the class declares no
            // finalizer, so that overload is reached only from here.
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

            // The cleanup below runs only for an explicit Dispose call.
            if (disposing)
            {
                // 이벤트핸들러 해제.
                UnregisterEvent();

                // The inner box is disposed only after UnregisterEvent has removed this control's
                // handlers from it, because that step needs the reference still set.
                if (InnerCheckButton != null)
                {
                    InnerCheckButton.Dispose();
                    InnerCheckButton = null;
                }

                // Assigning Caption through its setter also resets RenderCaption; InnerCheckButton
                // is already null here, so the null caption is not forwarded to it.
                partPanel = null;
                this.Caption = null;
                // IsChecked is set to null, the indeterminate value of the bool? property, not to
                // its registered default of false.
                this.IsChecked = null;
                this.SubPanel = null;
                Content = null;

                automationPeer = null;
            }

            // Set even when disposing is false, so any later call returns at once.
            disposed = true;
        }

        #endregion IDisposable 인터페이스 멤버 구현.

        #region 이벤트핸들러 등록/해제.

        /// <summary>
        /// 이벤트에 등록된 핸들러 제거.
        /// </summary>
        private void UnregisterEvent()
        {
            // Guarded because InnerCheckButton and partPanel stay null until OnApplyTemplate has
            // run, and remain null when the template has no matching element.
            if (InnerCheckButton != null)
            {
                InnerCheckButton.Checked -= checkBox_Checked;
                InnerCheckButton.Unchecked -= checkBox_Unchecked;
            }

            if (partPanel != null)
            {
                partPanel.MouseDown -= partPanel_MouseDown;
            }

            // Removing a handler that was never added does nothing, so these lines are harmless
            // even if the template was never applied.
            this.KeyDown -= CheckImpl_KeyDown;
            this.GotKeyboardFocus -= CheckImpl_GotKeyboardFocus;

            Checked.Dispose();
            Unchecked.Dispose();
        }

        #endregion 이벤트핸들러 등록/해제.

        #region 프로퍼티.

        /// <summary>
        /// 캡션 속성.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            // Only assignments made in code reach this setter. A value set through XAML or a
            // binding goes straight to the dependency property, and then neither the inner box nor
            // RenderCaption is updated.
            set
            {
                SetValue(CaptionProperty, value);

                if (InnerCheckButton != null)
                {
                    InnerCheckButton.Caption = value;
                }

                // RenderCaption is overwritten with the raw caption on every call of this setter.
                RenderCaption = value;
            }
        }

        /// <summary>
        /// 속해 있는 항목에 따른 캡션 텍스트.
        /// </summary>
        public string RenderCaption
        {
            get { return (string)GetValue(RenderCaptionProperty); }
            set { SetValue(RenderCaptionProperty, value); }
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
        /// Checked 속성.
        /// </summary>
        public bool? IsChecked
        {
            // Nullable, so the indeterminate third state can be stored; the registered default is
            // false.
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// 서브 패널 속성.
        /// </summary>
        public FrameworkElement SubPanel
        {
            get { return (FrameworkElement)GetValue(SubPanelProperty); }
            set { SetValue(SubPanelProperty, value); }
        }

        /// <summary>
        /// 서브 패널 자동 활성화 속성.
        /// </summary>
        public bool AutoSubPanelEnabled
        {
            get { return (bool)GetValue(AutoSubPanelEnabledProperty); }
            set { SetValue(AutoSubPanelEnabledProperty, value); }
        }

        /// <summary>
        /// 서브 항목 갯수 속성.
        /// </summary>
        public int SubCount
        {
            // SubCount decides which automation peer is built: any value above zero makes
            // OnCreateAutomationPeer return a CheckImplAutomationPeer for this wrapper.
            get { return (int)GetValue(SubCountProperty); }
            set { SetValue(SubCountProperty, value); }
        }

        /// <summary>
        /// 체크 스타일 속성.
        /// </summary>
        public CheckStyle CheckStyle
        {
            get { return (CheckStyle)GetValue(CheckStyleProperty); }
            set { SetValue(CheckStyleProperty, value); }
        }

        /// <summary>
        /// This property is assigned in OnApplyTemplate. It is the control reported through
        /// ITalretecAAToggleButton and the target of Caption and Mnemonic forwarding.
        /// </summary>
        public CheckBoxImpl InnerCheckButton { get; set; }

        #endregion 프로퍼티.

        #region DependencyProperty.

        /// <summary>
        /// Caption and RenderCaption default to null; the automation peers treat a null caption the
        /// same as an empty one.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(CheckImpl), new PropertyMetadata(null));

        // RenderCaption.
        public static readonly DependencyProperty RenderCaptionProperty = DependencyProperty.Register("RenderCaption", typeof(string), typeof(CheckImpl), new PropertyMetadata(null));

        // ContainerType.
        public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(CheckImpl), new PropertyMetadata(ContainerType.None));

        // IsGroupStyle.
        public static readonly DependencyProperty IsGroupStyleProperty = DependencyProperty.Register("IsGroupStyle", typeof(bool), typeof(CheckImpl), new PropertyMetadata(false));

        // Checked.
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(CheckImpl), new PropertyMetadata(false));

        // SubPanel.
        public static readonly DependencyProperty SubPanelProperty = DependencyProperty.Register("SubPanel", typeof(FrameworkElement), typeof(CheckImpl), null);

        // AutoSubPanelEnabled.
        public static readonly DependencyProperty AutoSubPanelEnabledProperty = DependencyProperty.Register("AutoSubPanelEnabled", typeof(bool), typeof(CheckImpl), new PropertyMetadata(false));

        // SubCount.
        public static readonly DependencyProperty SubCountProperty = DependencyProperty.Register("SubCount", typeof(int), typeof(CheckImpl), new PropertyMetadata(0));

        // CheckStyle.
        public static readonly DependencyProperty CheckStyleProperty = DependencyProperty.Register("CheckStyle", typeof(CheckStyle), typeof(CheckImpl), new PropertyMetadata(CheckStyle.CheckBox));

        #endregion DependencyProperty.

        #region 이벤트.

        /// <summary>
        /// Checked 이벤트.
        /// </summary>
        public event RoutedEventHandler Checked;

        /// <summary>
        /// Unchecked 이벤트.
        /// </summary>
        public event RoutedEventHandler Unchecked;

        #endregion 이벤트.

        #region 이벤트핸들러.

        /// <summary>
        /// ChildCheckBox의 Unchecked 이벤트핸들러.
        /// 해당 이벤트에 외부에서 응답하려고 Unchecked 이벤트가 발생합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Copies the delegate into a local before the null check, so the invocation uses the
            // same handler list that was checked.
            RoutedEventHandler uncheckdEvent = Unchecked;
            if (uncheckdEvent != null)
            {
                // Passes the inner check box as sender, not this wrapper, together with the
                // unchanged event args.
                uncheckdEvent(sender, e);
            }
        }

        /// <summary>
        /// ChildCheckBox의 Checked 이벤트핸들러.
        /// 해당 이벤트에 외부에서 응답하려고 Checked 이벤트가 발생합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            RoutedEventHandler checkdEvent = Checked;
            if (checkdEvent != null)
            {
                // Same forwarding as for Unchecked: the sender is the inner box.
                checkdEvent(sender, e);
            }
        }

        #endregion 이벤트핸들러.

        #region 니모닉.

        /// <summary>
        /// 니모닉 문자열.
        /// </summary>
        private string mnemonic = string.Empty;

        #endregion 니모닉.

        #region IEventLocker 인터페이스 멤버 구현.

        /// <summary>
        /// IEventLocker 인터페이스 멤버 구현.
        /// </summary>
        public bool IsEventLock { get; set; }

        #endregion IEventLocker 인터페이스 멤버 구현.

        #region ITalretecAAToggleButton 인터페이스 멤버 구현.

        /// <summary>
        /// ITalretecAAToggleButton 인터페이스 Control.
        /// </summary>
        ToggleButton ITalretecAAToggleButton.ToggleButton { get { return this.InnerCheckButton; } }

        /// <summary>
        /// ITalretecAAToggleButton 인터페이스 SubPanel.
        /// </summary>
        FrameworkElement ITalretecAAToggleButton.SubPanel { get { return this.SubPanel; } }

        /// <summary>
        /// ITalretecAAToggleButton 인터페이스 SubCount.
        /// </summary>
        int ITalretecAAToggleButton.SubCount { get { return this.SubCount; } }

        #endregion ITalretecAAToggleButton 인터페이스 멤버 구현.

        #region 멤버변수.

        /// <summary>
        /// The PART_Panel border, kept so its MouseDown handler can be removed in UnregisterEvent;
        /// it is null if the template has no Border with that name.
        /// </summary>
        private System.Windows.Controls.Border partPanel;

        private bool disposed = false;

        /// <summary>
        /// The peer most recently returned; OnCreateAutomationPeer replaces it on every call
        /// instead of reusing it.
        /// </summary>
        private AutomationPeer automationPeer = null;

        #endregion 멤버변수.

        #region 재정의.

        /// <summary>
        /// 자동화 지원.
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Example: SubCount 2 yields a CheckImplAutomationPeer for the wrapper itself, while
            // SubCount 0 falls through to the inner box.
            if (0 < this.SubCount)
            {
                automationPeer = new CheckImplAutomationPeer(this);
                return automationPeer;
            }

            if (InnerCheckButton != null)
            {
                // Otherwise the wrapper hands out the inner box's own peer; for CheckBoxImpl that
                // is its cached CheckBoxImplAutomationPeer.
                automationPeer = UIElementAutomationPeer.CreatePeerForElement(this.InnerCheckButton);
                return automationPeer;
            }

            // Before OnApplyTemplate has set the inner box, no peer is created.
            return null;
        }

        /// <summary>
        /// Backed by a plain field, so it can be set before the template exists; OnApplyTemplate
        /// copies the stored value into the inner box later.
        /// </summary>
        public string Mnemonic
        {
            get
            {
                return mnemonic;
            }
            set
            {
                if (InnerCheckButton != null)
                {
                    InnerCheckButton.Mnemonic = value;
                }

                mnemonic = value;
            }
        }

        /// <summary>
        /// OnApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The inner box is found by the element name CheckBoxImpl, which is not listed in a
            // TemplatePart attribute.
            InnerCheckButton = GetTemplateChild("CheckBoxImpl") as CheckBoxImpl;

            // 이벤트 핸들러 추가.
            InnerCheckButton.Checked += checkBox_Checked;
            InnerCheckButton.Unchecked += checkBox_Unchecked;

            // TabIndex is copied only once, here; later changes to this control's TabIndex are not
            // passed on.
            InnerCheckButton.TabIndex = this.TabIndex;
            // Passes on a mnemonic that was set before the template was applied.
            InnerCheckButton.Mnemonic = Mnemonic;

            partPanel = GetTemplateChild("PART_Panel") as System.Windows.Controls.Border;
            if (partPanel != null)
            {
                partPanel.MouseDown += partPanel_MouseDown;
            }

            // The keyboard handlers are attached here and not in a constructor, so they exist only
            // after a template has been applied.
            this.KeyDown += CheckImpl_KeyDown;
            this.GotKeyboardFocus += CheckImpl_GotKeyboardFocus;
        }

        private void CheckImpl_KeyDown(object sender, KeyEventArgs e)
        {
            CheckImpl checkImpl = sender as CheckImpl;
            if (checkImpl == null || checkImpl.InnerCheckButton == null) return;

            // Only keys whose original source is this wrapper or its inner box are processed; keys
            // bubbling up from other elements inside Content or SubPanel pass through untouched.
            if (e.OriginalSource.Equals(this) == false &&
                e.OriginalSource.Equals(this.InnerCheckButton) == false) return;

            // Shift+Tab while this control is a tab stop moves focus backward from the wrapper,
            // and the key is marked handled so the default traversal does not move focus a second
            // time.
            if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift
                                 && this.IsTabStop == true)
            {
                TraversalRequest focusMoveRequest = new TraversalRequest(FocusNavigationDirection.Previous);
                this.MoveFocus(focusMoveRequest);
                e.Handled = true;
            }

            // Whatever KeyUtil.PredictFocus returns for the key is tested. If it is neither a
            // CheckImpl nor a RadioButtonImpl, the key is swallowed and focus stays put. A null
            // result leaves the key unhandled.
            DependencyObject predictFocus = KeyUtil.PredictFocus(e.Key);
            if (predictFocus != null)
            {
                if (predictFocus is CheckImpl == false &&
                    predictFocus is RadioButtonImpl == false)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void CheckImpl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CheckImpl checkImpl = sender as CheckImpl;
            if (checkImpl == null || checkImpl.InnerCheckButton == null) return;

            if (e.OriginalSource.Equals(this) == false &&
                e.OriginalSource.Equals(this.InnerCheckButton) == false) return;

            // Focus that lands on the wrapper is passed on to the inner box; focus that is already
            // on the inner box is left alone.
            if (this.InnerCheckButton != null && this.InnerCheckButton.IsFocused == false)
            {
                this.InnerCheckButton.Focus();
            }
        }

        private void partPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks mouse presses on the panel as handled, so they stop bubbling further up the
            // element tree.
            e.Handled = true;
        }

        #endregion 재정의.
    }
}
