using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using Talretec.Controls.Views;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// TalretecFramePopupضӽ(view/native)
    /// </summary>
    public sealed class FramePopupImpl : Popup, IDisposable
    {
        #region Field...
        private FrameWindow frameWindowRef = null;
        private FramePopupBorderImpl framePopupBorder = null;
        #endregion

        #region Property...
        //
        // PropName: TitleBar
        // PropType: System.Windows.FrameworkElement
        //
        public static readonly DependencyProperty TitleBarProperty = DependencyProperty.Register("TitleBar", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));
        public FrameworkElement TitleBar
        {
            get { return (FrameworkElement)GetValue(TitleBarProperty); }
            set { SetValue(TitleBarProperty, value); }
        }

        public static readonly DependencyProperty MenuBarProperty = DependencyProperty.Register("MenuBar", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));
        public FrameworkElement MenuBar
        {
            get { return (FrameworkElement)GetValue(MenuBarProperty); }
            set { SetValue(MenuBarProperty, value); }
        }

        public static readonly DependencyProperty ToolBoxPanelProperty = DependencyProperty.Register("ToolBoxPanel", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));
        public FrameworkElement ToolBoxPanel
        {
            get { return (FrameworkElement)GetValue(ToolBoxPanelProperty); }
            set { SetValue(ToolBoxPanelProperty, value); }
        }

        public static readonly DependencyProperty ToolBarPanelProperty = DependencyProperty.Register("ToolBarPanel", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));
        public FrameworkElement ToolBarPanel
        {
            get { return (FrameworkElement)GetValue(ToolBarPanelProperty); }
            set { SetValue(ToolBarPanelProperty, value); }
        }

        //
        // PropName: IsShow
        // PropType: System.Boolean
        //
        public bool IsShow { get; set; }


        public bool CallSetFocus { get; set; }
        #endregion

        #region Constructors/Destructor...
        /// <summary>
        /// FramePopupImplͨ幹캯
        /// </summary>
        static FramePopupImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FramePopupImpl), new FrameworkPropertyMetadata(typeof(FramePopupImpl)));
        }
        /// <summary>
        /// FramePopupImpl
        /// </summary>
        public FramePopupImpl(Engine engine, FrameWindow frameRef)
        {
            this.frameWindowRef = frameRef;
            //
            this.framePopupBorder = new FramePopupBorderImpl();
            this.PopupAnimation = PopupAnimation.Slide;
            this.Child = this.framePopupBorder;
            this.Placement = PlacementMode.AbsolutePoint;
            this.PlacementTarget = this.frameWindowRef.GetNativeImpl();
        }

        #endregion

        #region Method...
        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                this.TitleBar = null;
                this.MenuBar = null;
                this.ToolBoxPanel = null;
                this.ToolBarPanel = null;
                this.PlacementTarget = null;
                this.frameWindowRef = null;
                if (this.framePopupBorder != null)
                {
                    this.framePopupBorder.Dispose();
                    this.framePopupBorder = null;
                    this.Child = null;
                }
                
            }
            disposed = true;
        }
        #endregion



        #region Event Handler...

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == FramePopupImpl.IsOpenProperty && (bool)e.NewValue == false)
            {
                this.OnClosing();
            }
            base.OnPropertyChanged(e);
            if (e.Property == FramePopupImpl.IsOpenProperty && (bool)e.NewValue == true)
            {
                this.IsShow = true;
            }
        }

        private void OnClosing()
        {
            if (!CallSetFocus)
            {
                // CaptionմرネʱԼWindow _hidden_
                // ΪCaptionŲוͻָ
                // 磬_Wps ProgressչʾʱаӶϢУصWPSԼ
                IntPtr ptrWindow = this.frameWindowRef.GetWindowHandle(true);
                if (IntPtr.Zero != ptrWindow)
                {
                    NativeMethods.SetFocus(ptrWindow);
                }
            }
            else
            {
                // ʱǲ
                // IME_Hiddden
                //ֻΪprogressPopuӹر
                //һײɶورԼ
                //һײɶԶر
                //ν_Show_Acb_WordƴдϢһзʾʱ͵ѡʾ
                //Ϣ̶м˹ش
                //Open
                if (!IsOpen) IsOpen = true;
            }
        }

#if true
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.OriginalSource is EditImplBase)
            {
                // CaptionմرŲĽ
                HwndSource src = (HwndSource)PresentationSource.FromVisual(this.Child);
                if (null != src)
                {
                    IntPtr ptr = src.Handle;
                    //ǩʱһӣǷԭԭĴӼ؍
                    CallSetFocus = true;
                    NativeMethods.SetFocus(ptr);
                    // IME_Hiddden
                    //ֻΪprogressPopuӹر
                    //һײɶورԼ
                    //һײɶԶر
                    //ν_Show_Acb_WordƴдϢһзʾʱ͵ѡʾ
                    //Ϣ̶м˹ش
                    //Open
                    if (!IsOpen) IsOpen = true;
                    CallSetFocus = false;
                }
            }
        }
#endif

        //override̳еOnClosedڿӦʧ
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            this.IsShow = false;
        }

        #region Mnemonic
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.IsMnemonicMode = false;  //ǰģʽAlt
            }
        }
        protected override void  OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.IsMnemonicMode = false;  //ǰģʽAlt
            }
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForPreviewKeyDown(this, e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyDown(this, e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyUp(this, e);
            }
        }
        #endregion
        
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);
            if (this.frameWindowRef != null && !this.IsKeyboardFocusWithin)
            {
                this.frameWindowRef.Focus();
            }
        }
        #endregion

        #region ...
        public void AttachParts(FrameworkElement titleBar, FrameworkElement menuBar, FrameworkElement toolBoxPanel, FrameworkElement toolBarPanel)
        {
            this.TitleBar = titleBar;
            this.MenuBar = menuBar;
            this.ToolBoxPanel = toolBoxPanel;
            this.ToolBarPanel = toolBarPanel;
        }

        public void DetachParts()
        {
            this.TitleBar = null;
            this.MenuBar = null;
            this.ToolBoxPanel = null;
            this.ToolBarPanel = null;
        }
        #endregion
    }
}
