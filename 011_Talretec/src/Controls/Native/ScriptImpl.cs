/*
 * Provides a script editor control that hosts a multiline Edit widget and shows line numbers
 * beside it. The constructor creates the Edit, configures its native EditImpl and subscribes to
 * its events. OnApplyTemplate places that EditImpl in the PART_Body grid and finds the
 * PART_LinePanel line-number panel. Scroll, text, key-up, mouse-up and load events then drive two
 * helpers. UpdateLineCount keeps one right-aligned TextBlock per visible line and shifts the panel
 * to line up with the text. UpdateCursorString writes a line and column string into
 * CursorLocation. Keyboard focus on the control is passed to the inner edit, and Dispose unhooks
 * the events and disposes the Edit.
 */
using Talretec.Controls.Widgets;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using WpfColor = System.Windows.Media.Color;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 사용법
    /// XAML 파일의 최상위 항목에서 이러한 필드를 정의합니다.
    /// xmlns:MyNamespace="clr-namespace:Talretec.Controls.Native"
    /// ScriptImpl 을 프로젝트에 추가한 방법에 따라 프로젝트에 종속 프로젝트의 XAML 파일에서
    /// 네임 스페이스에 "/"에 이어지는 XmlNamespace 특성 값을 사용합니다.
    /// <MyNamespace:ScriptImpl/>
    /// </summary>
    [TemplatePart(Name = "PART_Body", Type = typeof(Grid))]
    public sealed class ScriptImpl : RichTextBox, IDisposable, IEventLocker, IMeasureSupportable
    {
        /// <summary>
        /// Holds the line-number panel from the template; it stays null until the template is
        /// applied or when the part is absent, and UpdateLineCount then does nothing.
        /// </summary>
        public StackPanel PartLinePanel
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Holds the bindable cursor text built by UpdateCursorString; it is null until the first
        /// update and again after dispose.
        /// </summary>
        public static readonly DependencyProperty CursorLocationProperty = DependencyProperty.Register("CursorLocation", typeof(string), typeof(ScriptImpl), new FrameworkPropertyMetadata(null));
        public string CursorLocation
        {
            get
            {
                return (string)GetValue(CursorLocationProperty);
            }
            set
            {
                SetValue(CursorLocationProperty, value);
            }
        }

        /// <summary>
        /// Caches the automation peer so that OnCreateAutomationPeer hands back the same instance
        /// each time.
        /// </summary>
        private AutomationPeer automationPeer;
        private Engine Engine { get; set; }

        /// <summary>
        /// Reads and writes the inner EditImpl's text, not this RichTextBox's document.
        /// </summary>
        public string Text
        {
            get
            {
                return (Edit.GetNativeImpl() as EditImpl).Text;
            }

            set
            {
                (Edit.GetNativeImpl() as EditImpl).Text = value;
            }
        }

        /// <summary>
        /// Zero-based column index; UpdateCursorString adds one before displaying it.
        /// </summary>
        internal int CurrentColIndex
        {
            get
            {
                return Edit.CurrentColIndex;
            }
        }

        /// <summary>
        /// Zero-based line index, also shown plus one.
        /// </summary>
        internal int CurrentLineIndex
        {
            get
            {
                return Edit.CurrentLineIndex;
            }
        }

        public Talretec.Controls.Widgets.Edit Edit { get; set; }

        static ScriptImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScriptImpl), new FrameworkPropertyMetadata(typeof(ScriptImpl)));
        }

        public ScriptImpl(Engine engine)
        {
            // The engine is kept for its string manager, which supplies the row and column labels.
            this.Engine = engine;

            // Creates the inner Edit widget, which holds all script text and whose native EditImpl
            // is what gets shown and tracked.
            this.Edit = Talretec.Controls.Widgets.Edit.Create(engine);
            this.Edit.Width = -2;
            this.Edit.Height = -2;
            this.Edit.Multiline = true;
            this.Edit.MaxLength = 0;
            (this.Edit.GetNativeImpl() as EditImpl).TextWrapping = System.Windows.TextWrapping.NoWrap;
            (this.Edit.GetNativeImpl() as EditImpl).AcceptsReturn = true;
            (this.Edit.GetNativeImpl() as EditImpl).AcceptsTab = true;
            (this.Edit.GetNativeImpl() as EditImpl).HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            (this.Edit.GetNativeImpl() as EditImpl).VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            (this.Edit.GetNativeImpl() as EditImpl).HorizontalScrollBarMargin = new Thickness(-44, 1, 1, 1);
            (this.Edit.GetNativeImpl() as EditImpl).BorderThickness = new Thickness(0);
            (this.Edit.GetNativeImpl() as EditImpl).Margin = new Thickness(0);
            (this.Edit.GetNativeImpl() as EditImpl).ScrollChanged += editImpl_ScrollChanged;
            (this.Edit.GetNativeImpl() as EditImpl).TextChanged += editImpl_TextChanged;
            (this.Edit.GetNativeImpl() as EditImpl).PreviewKeyUp += editImpl_PreviewKeyUp;
            (this.Edit.GetNativeImpl() as EditImpl).PreviewMouseLeftButtonUp += editImpl_PreviewMouseLeftButtonUp;
            (this.Edit.GetNativeImpl() as EditImpl).Loaded += editImpl_Loaded;
        }

        private void UpdateCursorString()
        {
            // Example: with the caret on line index 4 and column index 0, the result is "5", the
            // IDS_TableRow string, " / ", "1" and then the IDS_TableColumn string.
            CursorLocation = (CurrentLineIndex + 1) + Engine.StringManager.GetString("IDS_TableRow", false) + " / " + (CurrentColIndex + 1)  + Engine.StringManager.GetString("IDS_TableColumn", false);
        }

        public void Dispose()
        {
            // Only the disposing path is reached from this public entry point.
            this.Dispose(disposing: true);
        }

        bool disposed = false;
        private void Dispose(bool disposing)
        {
            // A second call does nothing.
            if (this.disposed == true)
                return;

            if (disposing)
            {
                // Runs before Edit is disposed and nulled because it reaches the native impl
                // through Edit.
                UnregisterEvent();

                this.PartLinePanel = null;

                if (this.Edit != null)
                {
                    this.Edit.Dispose();
                    this.Edit = null;
                }

                // Clearing CursorLocation also clears anything bound to it.
                this.CursorLocation = null;

                this.automationPeer = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Detaches the five EditImpl handlers and the focus handler attached elsewhere in this
            // class.
            if ((Edit.GetNativeImpl() as EditImpl) != null)
            {
                (Edit.GetNativeImpl() as EditImpl).ScrollChanged -= editImpl_ScrollChanged;
                (Edit.GetNativeImpl() as EditImpl).TextChanged -= editImpl_TextChanged;
                (Edit.GetNativeImpl() as EditImpl).PreviewKeyUp -= editImpl_PreviewKeyUp;
                (Edit.GetNativeImpl() as EditImpl).PreviewMouseLeftButtonUp -= editImpl_PreviewMouseLeftButtonUp;
                (Edit.GetNativeImpl() as EditImpl).Loaded -= editImpl_Loaded;
            }

            this.GotKeyboardFocus -= ScriptImpl_GotKeyboardFocus;
        }// ************************** IEventLocker *****************************

        /// <summary>
        /// Plain flag for IEventLocker; nothing in this class reads it.
        /// </summary>
        public bool IsEventLock { get; set; }
        // ************************** IEventLocker *****************************

        // ********************** IMeasureSupportable **************************
        private MeasureMode measureMode;

        /// <summary>
        /// MeasureMode property
        /// </summary>
        public MeasureMode MeasureMode
        {
            get
            {
                return measureMode;
            }
            set
            {
                // Stored only; nothing in this class reads it.
                measureMode = value;
            }
        }

        public bool IsSupportDefaultWidth
        {
            get
            {
                // Always false for this control.
                return false;
            }
        }

        public bool IsResizeable
        {
            get
            {
                // Always false, so the control reports itself as not resizable.
                return false;
            }
        }
        // ********************** IMeasureSupportable **************************

        public override void OnApplyTemplate()
        {
            // When the template has a PART_Body grid, the edit is placed in column 1 and row 0,
            // spans two rows, and is added as a child.
            base.OnApplyTemplate();

            var editContainer = this.Template.FindName("PART_Body", this) as Grid;
            if (editContainer != null)
            {
                Grid.SetColumn(Edit.GetNativeImpl(), 1);
                Grid.SetRow(Edit.GetNativeImpl(), 0);
                Grid.SetRowSpan(Edit.GetNativeImpl(), 2);

                editContainer.Children.Add(Edit.GetNativeImpl());
            }

            // Null when the template has no such part, which turns line numbering off.
            PartLinePanel = this.Template.FindName("PART_LinePanel", this) as StackPanel;

            // Keyboard focus forwarding and mouse wheel handling are attached only once the
            // template is applied.
            this.GotKeyboardFocus += ScriptImpl_GotKeyboardFocus;
            this.MouseWheel += ScriptImpl_MouseWheel;
        }

        private void ScriptImpl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the wheel event handled stops it from bubbling past this control.
            e.Handled = true;
        }

        private void editImpl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UpdateCursorString();
        }

        private void editImpl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            UpdateCursorString();
        }

        private void ScriptImpl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Sends focus on to the inner edit so that typing reaches the script text.
            Edit.Focus();
        }

        private void editImpl_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling changes which lines are visible, so the numbers are rebuilt; the cursor
            // text is left unchanged.
            UpdateLineCount();
        }

        private void editImpl_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Editing can change both the line count and the caret position.
            UpdateLineCount();
            UpdateCursorString();
        }

        private void editImpl_Loaded(object sender, RoutedEventArgs e)
        {
            // Draws the first line numbers and cursor text once the edit has loaded.
            UpdateLineCount();
            UpdateCursorString();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Created lazily on first request and reused afterwards.
            if (automationPeer == null)
            {
                automationPeer = new ScriptImplAutomationPeer(this);
            }
                

            return automationPeer;
        }

        private void UpdateLineCount()
        {
            // Without the panel there is nowhere to draw, so it returns at once.
            if (PartLinePanel == null)
                return;

            int currentfirstVisibleIndex = (Edit.GetNativeImpl() as EditImpl).GetFirstVisibleLineIndex();
            // Clamped so the first index never passes the last existing line.
            currentfirstVisibleIndex = Math.Min(currentfirstVisibleIndex, (Edit.GetNativeImpl() as EditImpl).LineCount - 1);

            int currentLastVisibleIndex = Math.Min((Edit.GetNativeImpl() as EditImpl).GetLastVisibleLineIndex(), (Edit.GetNativeImpl() as EditImpl).LineCount - 1);

            int count = PartLinePanel.Children.Count;
            // Example: first visible 10, last visible 29 and LineCount 25 clamp the last to 24, so
            // shouldCount is 15; a panel holding 20 blocks loses 5 from its end, and the rest read
            // 11 to 25.
            int shouldCount = currentLastVisibleIndex - currentfirstVisibleIndex + 1;


            if (count != shouldCount)
            {
                if (count < shouldCount)
                {
                    int addCount = shouldCount - count;
                    for (int i = 0; i < addCount; i++)
                    {
                        TextBlock tb = new TextBlock();
                        // Matches the edit's font size so that each number sits level with its
                        // line.
                        tb.FontSize = Edit.FontSize;
                        tb.HorizontalAlignment = HorizontalAlignment.Right;
                        PartLinePanel.Children.Add(tb);
                    }
                }
                else
                {
                    int removeCount = count - shouldCount;
                    for (int i = removeCount; 0 < i; i--)
                    {
                        // Blocks are removed from the end only while any remain.
                        if (0 < PartLinePanel.Children.Count)
                            PartLinePanel.Children.RemoveAt(PartLinePanel.Children.Count - 1);
                    }
                }
            }

            // Labels are one-based and start from the first visible line.
            int lineCounter = currentfirstVisibleIndex + 1;
            foreach(object tb in PartLinePanel.Children)
            {
                ((TextBlock)tb).Text = lineCounter.ToString();
                lineCounter++;
            }
            // When no first visible line is known (index -1), character 0 is used instead.
            int firstCharCharacterIndex = (currentfirstVisibleIndex == -1) ? 0 : (Edit.GetNativeImpl() as EditImpl).GetCharacterIndexFromLineIndex(currentfirstVisibleIndex);
            Rect firstCharRect = (Edit.GetNativeImpl() as EditImpl).GetRectFromCharacterIndex(firstCharCharacterIndex);
            double currentfirstVsibleIndexOffsetY = firstCharRect.Top;

            Thickness linePanelMargine = PartLinePanel.Margin;
            // Only the top margin changes, set to the top of the first visible character, so the
            // numbers move with the scrolled text.
            linePanelMargine.Top = currentfirstVsibleIndexOffsetY;
            PartLinePanel.Margin = linePanelMargine;
        }

        public void Select(int start, int length)
        {
            // Passes the selection request to the inner Edit.
            Edit.Select( start, length );
        }
    }
}
