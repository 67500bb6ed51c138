/*
 * Draws a captioned group around a grid of child controls and exposes it to UI Automation as a
 * Group. The automation peer takes its name from the owner's Caption and falls back to a fixed
 * label. It counts as a control element only while a caption is set, and it lists peers only for
 * the UIElement children of a GridImpl content. When IsRadioOwner is switched on through its
 * setter, the box catches bubbling Checked events and remembers the last checked RadioButtonImpl.
 * When keyboard focus later enters one of its radio buttons, focus is sent to that remembered
 * button. Dispose disposes the content, clears the caption, template part and cached peer, and
 * detaches the Checked handler.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// groupbox 오토메이션 Peer
    /// </summary>
    public class GroupBoxImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        /// <summary>
        /// 이름
        /// </summary>
        private readonly string originName;

        /// <summary>
        /// Returns the owner's Caption, or an empty string when no caption is set, so a
        /// caption-less box reports no caption even though GetNameCore still reports a name.
        /// </summary>
        public override string GetCaption()
        {
            return this.GetNameOrId(string.Empty);
        }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="owner"></param>
        public GroupBoxImplAutomationPeer(GroupBoxImpl owner)
            : base(owner)
        {
            // Fallback name reported by GetNameCore when the owner has no caption, and by both
            // name methods when the owner is not a GroupBoxImpl.
            this.originName = "GroupBox";
        }

        /// <summary>
        /// 클래스 이름 얻기
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            return "GroupBoxImpl";
        }

        /// <summary>
        /// 이름 반환
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            // Caption "Options" gives the name "Options"; an empty or null Caption gives
            // "GroupBox".
            return this.GetNameOrId(this.originName);
        }

        /// <summary>
        /// 이름, id 얻기
        /// </summary>
        /// <param name="result">결과</param>
        /// <returns></returns>
        private string GetNameOrId(string result)
        {
            // Resolves the name in three steps: a non-GroupBoxImpl owner yields originName, an
            // empty caption yields the caller's fallback, and otherwise the caption itself is
            // returned.
            GroupBoxImpl owner = this.Owner as GroupBoxImpl;
            if (owner == null)
            {
                return this.originName;
            }

            if (string.IsNullOrEmpty(owner.Caption))
            {
                return result;
            }

            return (this.Owner as GroupBoxImpl).Caption;
        }

        /// <summary>
        /// 차일드 Peer 반환
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            GroupBoxImpl owner = this.Owner as GroupBoxImpl;

            // A box with no content has no automation children; returning null instead of an empty
            // list follows the same convention as the end of this method.
            if (owner == null || owner.Content == null)
            {
                return null;
            }

            // Only content of GridImpl type is walked; the grid's direct children become the
            // peer's children, so the grid adds no level of its own to the automation tree.
            GridImpl grid = owner.Content as GridImpl;

            if (grid.Children == null || grid.Children.Count < 1)
            {
                return null;
            }
            
            List<AutomationPeer> children = new List<AutomationPeer>();
             
            foreach(var component in grid.Children)
            {

                // Children that are not UIElements cannot have an element peer and are skipped.
                if (!(component is UIElement))
                {
                    continue;
                }

                    AutomationPeer ap = UIElementAutomationPeer.CreatePeerForElement(component as UIElement);


                    // Elements for which WPF creates no peer are left out, so the list holds only
                    // real peers in the grid's child order.
                    if (ap == null)
                    {
                        continue;
                    }

                    children.Add(ap);
            }
            
          

            // When every child was skipped, null is returned rather than an empty list.
            if (children.Count >= 1)
            {
                return children;
            }

            return null;
        }

        /// <summary>
        /// 오토메이션 타입 반환
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }

        /// <summary>
        /// Is control element
        /// </summary>
        /// <returns></returns>
        protected override bool IsControlElementCore()
        {
            GroupBoxImpl owner = this.Owner as GroupBoxImpl;
            if (owner == null)
            {
                return base.IsControlElementCore();
            }

            // Only a captioned box appears in the control view; without a caption the peer reports
            // false and is visible only in the raw view.
            if (!string.IsNullOrEmpty(owner.Caption))
            {
             
                return true;
            }

            return false;
        }
    }


    /// <summary>
    /// GroupBox 구현클래스
    /// </summary>
    [TemplatePart(Name = "PART_Caption", Type = typeof(FrameworkElement))]
    public sealed class GroupBoxImpl : ContentControl, IDisposable
    {
        /// <summary>
        /// 구분선 표시 여부
        /// </summary>
        public static readonly DependencyProperty SeparatorVisibilityProperty =
            DependencyProperty.Register("SeparatorVisibility", typeof(Visibility), typeof(GroupBoxImpl), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 제목
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(GroupBoxImpl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 포함하고 있는 컨테이너 타입
        /// </summary>
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(GroupBoxImpl), new PropertyMetadata(ContainerType.None));

        /// <summary>
        /// 컴포넌트 개수
        /// </summary>
        public static readonly DependencyProperty ItemsCountProperty =
            DependencyProperty.Register("ItemsCount", typeof(int), typeof(GroupBoxImpl), new PropertyMetadata(0));

        /// <summary>
        /// 높이
        /// </summary>
        public static readonly DependencyProperty SmallProperty =
            DependencyProperty.Register("Small", typeof(bool), typeof(GroupBoxImpl), new PropertyMetadata(false));

        /// <summary>
        /// Radio Button Owner of groupbox
        /// </summary>
        public static readonly DependencyProperty IsRadioOwnerProperty =
            DependencyProperty.Register("IsRadioOwner", typeof(bool), typeof(GroupBoxImpl), new PropertyMetadata(false));

        /// <summary>
        /// Focus Radio Element
        /// </summary>
        private RadioButtonImpl focusElement;
        /// <summary>
        /// Event Handler
        /// </summary>
        private RoutedEventHandler radioChecked;

        /// <summary>
        /// 구분선 표시 여부
        /// </summary>
        public Visibility SeparatorVisibility
        {
            get
            {
                return (Visibility)this.GetValue(SeparatorVisibilityProperty);
            }

            set
            {
                this.SetValue(SeparatorVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 제목
        /// </summary>
        public string Caption
        {
            get
            {
                return (string)this.GetValue(CaptionProperty);
            }

            set
            {
                this.SetValue(CaptionProperty, value);
            }
        }

        /// <summary>
        /// 포함하고 있는 컨테이너 타입
        /// </summary>
        public ContainerType ContainerType
        {
            get
            {
                return (ContainerType)this.GetValue(ContainerTypeProperty);
            }

            set
            {
                this.SetValue(ContainerTypeProperty, value);
            }
        }

        /// <summary>
        /// 컴포넌트 개수
        /// </summary>
        public int ItemsCount
        {
            get
            {
                // Counts the children of the current content directly, so Content must be a Panel;
                // the value held by ItemsCountProperty is not read here.
                return ((Panel)Content).Children.Count;
            }
        }

        /// <summary>
        /// 작게 표시
        /// </summary>
        public bool Small
        {
            get
            {
                return (bool)this.GetValue(SmallProperty);
            }

            set
            {
                this.SetValue(SmallProperty, value);
            }
        }

        /// <summary>
        /// Radio Button Owner of groupbox
        /// </summary>
        public bool IsRadioOwner
        {
            get
            {
                return (bool)this.GetValue(IsRadioOwnerProperty);
            }

            set
            {
                this.SetValue(IsRadioOwnerProperty, value);

                // The Checked handler and focusability are set up only through this CLR setter,
                // and setting the property to false leaves them in place.
                if (value)
                {
                    this.Focusable = true;

                    // The delegate is kept in a field so that Dispose can remove the same instance
                    // it added.
                    this.radioChecked = new RoutedEventHandler(this.Radio_Checked);

                    this.AddHandler(ToggleButton.CheckedEvent, this.radioChecked);
                }
            }
        }
        /// <summary>
        /// Gets FrameworkElement for Caption
        /// </summary>
        public FrameworkElement PartCaption { get; private set; }

        /// <summary>
        /// Automation Peer instance.
        /// </summary>
        private AutomationPeer automationPeer;

        /// <summary>
        /// Because dispose pattern not useful in xaml.
        /// </summary>
        private bool disposed;
        
        /// <summary>
        /// 정적 생성자
        /// </summary>
        static GroupBoxImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupBoxImpl), new FrameworkPropertyMetadata(typeof(GroupBoxImpl)));
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public GroupBoxImpl()
        {
            // A plain group takes no focus and no tab stop; IsRadioOwner turns Focusable back on
            // so the box can take part in moving focus to the checked radio button.
            this.Focusable = false;
            this.IsTabStop = false;
        }


        /// <summary>
        /// Radio Checked Event..
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Argument</param>
        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
            RadioButtonImpl rb = e.OriginalSource as RadioButtonImpl;

            if (rb != null)
            {
                // Remembers the checked radio so that OnGotKeyboardFocus can send keyboard focus
                // to it later.
                this.focusElement = rb;

                // C# 리플렉션으로 소스 4.0 이상
                var mi = typeof(KeyboardNavigation).GetMethod("SetTabOnceActiveElement", BindingFlags.NonPublic | BindingFlags.Static);

                if (mi != null && rb.TemplatedParent != null)
                {
                    // Registers the radio's templated parent as the element Tab should land on
                    // when it enters this box.
                    mi.Invoke(null, new object[] { this, rb.TemplatedParent });
                }
            }

            // Marks every Checked event that reaches the box as handled, including those whose
            // source is not a RadioButtonImpl, so none of them bubbles past the group.
            e.Handled = true;
        }

        /// <summary>
        /// Automation Peer 생성
        /// </summary>
        /// <returns>Automation Peer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Creates the peer once and reuses it on every later call; Dispose clears the cache.
            if (this.automationPeer == null)
            {
                this.automationPeer = new GroupBoxImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        /// <summary>
        /// Template Applied
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // PartCaption stays null when the applied template has no element named PART_Caption.
            this.PartCaption = this.GetTemplateChild("PART_Caption") as FrameworkElement;
        }

        /// <summary>
        /// Got KeyBoard Focus
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // The redirect applies only to keyboard focus moves. A left mouse press is excluded so
            // that clicking a radio button focuses that button and not the remembered one. The box
            // must also be a radio owner, and a radio must already have been checked.
            if (Mouse.LeftButton != MouseButtonState.Pressed &&
                e.NewFocus is RadioButtonImpl &&
                this.IsRadioOwner &&
                this.focusElement != null)
            {
                this.focusElement.Focus();
                e.Handled = true;
                return;
            }

            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// 해제 패턴
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose Pattern
        /// </summary>
        /// <param name="disposing">disposing flag</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here and does nothing.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Disposes the content only when it implements IDisposable; other content is left
                // as it is.
                if (this.Content != null && this.Content is IDisposable)
                {
                    (this.Content as IDisposable).Dispose();
                }

                // After this, the peer's name falls back to "GroupBox" and GetCaption returns an
                // empty string.
                this.Caption = null;
                this.PartCaption = null;

                this.automationPeer = null;
                
                // The handler exists only if IsRadioOwner was once set to true through its setter.
                if (this.radioChecked != null)
                {
                    this.RemoveHandler(ToggleButton.CheckedEvent, this.radioChecked);
                }
            }

            disposed = true;
        }
    }
}
