/*
 * Extends the WPF RichTextBox with caption, border, mouse-over and symbol-mode dependency
 * properties, and gives a flat character-offset view of the document: Text, SelectionStart/End,
 * Select, and row, column and line counts. Typing sets IsDirty unless IsEventLock is on, and the
 * next focus gain or loss commits that through the Commanding event. Copy and paste handlers turn
 * copies into plain text and can refuse drags. The preview key handlers track modifier flags and
 * turn F9, F10 and Hanja key combinations into HotKeyRun requests. OnTextChanged sizes the page to
 * its content, and Add inserts text at the caret by rebuilding the first paragraph from
 * one-character runs.
 */
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Border = System.Windows.Controls.Border;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// RichEdit Native Impl
    /// </summary>
    public class RichEditImpl : System.Windows.Controls.RichTextBox, IDisposable, IEventLocker, IMeasureSupportable
    {
        /// <summary>
        /// Cache for TabSpace: it is created on first use and released by Dispose.
        /// </summary>
        private StringBuilder tab;

        /// <summary>
        /// These four fields are assigned in the static constructor rather than at their
        /// declarations.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty;
        public static readonly DependencyProperty EnableMouseOverProperty;
        public static readonly DependencyProperty BorderVisibilityProperty;
        public static readonly DependencyProperty IsSymbolRichEditProperty;

        #region ##### Properties #####

        /// <summary>
        /// Gets or sets the RichTextBox Caption
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set
            {
                // A null assignment is ignored, so the stored caption keeps its last non-null
                // value.
                if (value != null)
                    SetValue(CaptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets Mouse Over
        /// </summary>
        public bool EnableMouseOver
        {
            get { return (bool)GetValue(EnableMouseOverProperty); }
            set { SetValue(EnableMouseOverProperty, value); }
        }

        /// <summary>
        /// Gets or sets Border Visibility
        /// </summary>
        public bool? BorderVisibility
        {
            // Tri-state value whose registered default is null, which means neither shown nor
            // hidden has been chosen.
            get { return (bool?)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets Symbol RichEdit
        /// </summary>
        public bool IsSymbolRichEdit
        {
            get { return (bool)GetValue(IsSymbolRichEditProperty); }
            set { SetValue(IsSymbolRichEditProperty, value); }
        }

        /// <summary>
        /// 원본 Document
        /// </summary>
        public FlowDocument OriginDocument
        { 
            // Set by OnCommanding to the same FlowDocument reference as Document at the moment a
            // dirty change is committed, and cleared by Dispose.
            get; 
            set; 
        }

        /// <summary>
        /// Shift+Enter를 누르면 커서가 다음 줄로 이동하는지 여부를 나타낸다.
        /// </summary>
        public bool IsAcceptsReturn
        {
            // Wraps AcceptsReturn. OnTextChanged resizes the page width only while this is false,
            // that is, in single-line use.
            get { return AcceptsReturn; }
            set { AcceptsReturn = value; }
        }

        /// <summary>
        /// ScrollBar 사이즈
        /// </summary>
        public int ScrollBarWidth
        {
            // Fixed value of 30, whatever the template or the content.
            get { return 30; }
        }

        /// <summary>
        /// UI 상의 문자열.
        /// </summary>
        public string Text
        {
            get
            {
                // Every Environment.NewLine is removed, so paragraphs run together: paragraphs
                // "ab" and "cd" read as "abcd". This length is what OnTextChanged uses to size the
                // page.
                return new TextRange(Document.ContentStart, Document.ContentEnd).Text.Replace(Environment.NewLine, "");
            }

            set
            {
                // Replacing the whole range's text discards the existing runs and their
                // formatting.
                TextRange range = new TextRange(Document.ContentStart, Document.ContentEnd);
                range.Text = value;
            }
        }

        /// <summary>
        /// 드래그 & 드롭을 허용하는지 여부를 나타낸다.
        /// </summary>
        public bool AllowDragDrop
        { 
            // False after construction. Both clipboard handlers read it to decide whether a drag
            // copy or drag drop is cancelled.
            get; 
            set; 
        }

        /// <summary>
        /// 선택된 텍스트가 시작하는 위치를 나타낸다.
        /// </summary>
        public int SelectionStart
        {
            // This offset counts the "\r\n" that TextRange inserts between paragraphs, unlike
            // Text. With paragraphs "ab" and "cd", a caret before "c" reports 4, while "c" sits at
            // index 2 of Text.
            get { return GetOffsetFromTextPointer(Selection.Start); }
        }

        /// <summary>
        /// 선택된 텍스트가 끝나는 위치를 나타낸다.
        /// </summary>
        public int SelectionEnd
        {
            get { return GetOffsetFromTextPointer(Selection.End); }
        }

        /// <summary>
        /// 텍스트 편집 커서의 네이티브 컬럼 번호를 얻는다
        /// 1부터 시작한다
        /// </summary>
        public int ColumnNumber
        {
            get
            {
                // The line start is taken from Selection.Start, and the distance is measured to
                // CaretPosition in symbols, which include element edges as well as characters.
                TextPointer line_start = Selection.Start.GetLineStartPosition(0);
                TextPointer cur = CaretPosition;

                // At a line start the result is forced to 1. Elsewhere the raw symbol offset from
                // the line start is returned.
                return cur.IsAtLineStartPosition ? 1 : line_start.GetOffsetToPosition(cur);
            }
        }

        /// <summary>
        /// 텍스트 편집 커서의 네이티브 행 번호를 얻는다
        /// 1부터 시작한다
        /// </summary>
        public int RowNumber
        {
            get
            {
                // Asking to move back int.MaxValue lines is clamped at the first line, and
                // row_char_diff receives the number of lines actually moved, as a negative or
                // zero. A caret on the third line moves -2, so the result is 3.
                int count = int.MaxValue;
                int row_char_diff;

                Selection.Start.GetLineStartPosition(-count, out row_char_diff);

                return -row_char_diff + 1;
            }
        }

        /// <summary>
        /// 현재 줄 계수
        /// </summary>
        public int LineCount
        {
            get
            {
                // This counts hard breaks in the text, not visual lines made by word wrap.
                TextRange rtbRange = new TextRange(Document.ContentStart, Document.ContentEnd);
                string rangeText = rtbRange.Text;
                // TextRange text ends with the last paragraph's "\r\n". Dropping the final "\n"
                // keeps that break from adding an extra empty piece, so "ab\r\ncd\r\n" becomes
                // "ab\r\ncd\r" and splits into 2. Even empty text splits into one piece, so the
                // count is never below 1.
                if (rangeText.EndsWith("\n"))
                    rangeText = rangeText.Substring(0, rangeText.Length - 1);
                return rangeText.Split('\n').Length;
            }
        }

        /// <summary>
        /// Gets or sets the Tab Space Size
        /// </summary>
        public int TabSize
        {
            // Set to 4 by the constructor and read by TabSpace.
            get;
            set;
        }

        /// <summary>
        /// Builds a string of TabSize spaces into the cached builder. With TabSize 4, the first
        /// call appends four spaces and later calls return the cached four-space string.
        /// </summary>
        private string TabSpace
        {
            get
            {
                if (tab == null)
                    tab = new StringBuilder("");

                if (tab.Length != TabSize)
                {
                    for (int i = 0; i < TabSize; i++)
                        tab.Append(" ");
                }

                return tab.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the default width used when measuring.
        /// </summary>
        public double? DefaultWidth
        {
            // The getter is private, so only MeasureOverride and IsSupportDefaultWidth inside this
            // class read the value.
            private get; set;
        }

        /// <summary>
        /// Gets or sets the default height used when measuring.
        /// </summary>
        public double? DefaultHeight
        {
            private get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Width and Height should use the minimum value for calculation when measuring.
        /// </summary>
        protected bool IsDefaultToMinAtMeasure
        {
            // In DialogMin measure mode this chooses the path: false measures at MinWidth and
            // MinHeight, true measures at the default sizes, as in DialogDefault.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the IsDirty flag.
        /// </summary>
        protected bool IsDirty
        {
            // Set by OnTextChanged when events are not locked, and cleared by OnCommanding once
            // the change is committed.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Engine
        /// </summary>
        public Engine Engine
        {
            // Read in symbol mode by OnTextChanged to fetch a skin resource. It must be set before
            // text changes in that mode.
            get;
            set;
        }
        #endregion ##### Properties #####

        /// <summary>
        /// Occurs when modified content is committed on a focus change.
        /// </summary>
        public event EventHandler Commanding;

        /// <summary>
        /// Occurs when the content is scrolled.
        /// </summary>
        public event ScrollChangedEventHandler ScrollChanged;

        /// <summary>
        /// Occurs when HotKey queued
        /// </summary>
        public event EventHandler<EditExtEventArgs> HotKeyRun;

        #region Constructors and Destructor

        /// <summary>
        /// Registers the dependency properties. Overriding DefaultStyleKey makes WPF look up a
        /// style keyed by RichEditImpl instead of the RichTextBox style.
        /// </summary>
        static RichEditImpl()
        {
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string),
              typeof(RichEditImpl), new PropertyMetadata(null));

            EnableMouseOverProperty = DependencyProperty.Register("EnableMouseOver", typeof(bool), typeof(RichEditImpl),
                new PropertyMetadata(true));

            BorderVisibilityProperty = DependencyProperty.Register("BorderVisibility", typeof(bool?),
              typeof(RichEditImpl), new PropertyMetadata(null));

            IsSymbolRichEditProperty = DependencyProperty.Register("IsSymbolRichEdit",typeof(bool?), typeof(RichEditImpl),
               new PropertyMetadata(false));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(RichEditImpl), new FrameworkPropertyMetadata(typeof(RichEditImpl)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RichEditImpl"/> class.
        /// </summary>
        public RichEditImpl()
        {
            // Starting state: a very small line height, a tab width of 4, a clean dirty flag, and
            // drags refused.
            this.Document.LineHeight = 0.1;
            TabSize = 4;
            IsDirty = false;

            // Copy and paste pass through these handlers, so every copy or cut leaves plain text
            // on the clipboard and drag operations can be refused.
            DataObject.AddCopyingHandler(this, new DataObjectCopyingEventHandler(NoDragCopyHandler));
            DataObject.AddPastingHandler(this, new DataObjectPastingEventHandler(NoDragPastingHandler));

            // Until a caller sets this to true, both handlers cancel drag-and-drop copies and
            // drops.
            AllowDragDrop = false;
        }

        /// <summary>
        /// Releases all resources used by the <see cref="RichEditImpl"/>.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup once. Later calls return early through the disposed flag.
            Dispose(true);        
        }

        private bool disposed = false;
        /// <summary>
        /// Releases the resources used by the <see cref="RichEditImpl"/>.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return at once, so handlers are never removed twice.
            if (disposed)
                return;

            if (disposing)
            {
                // Handlers are removed before partContentHost is nulled, because UnregisterEvent
                // needs that reference to detach the scroll handler.
                UnregisterEvent();

                if (this.tab != null)
                    this.tab = null;

                if (this.OriginDocument != null)
                    this.OriginDocument = null;

                this.Caption = null;
                this.DefaultWidth = null;
                this.DefaultHeight = null;
                this.OriginDocument = null;

                if (this.partContentHost != null)
                {
                    this.partContentHost.Dispose();
                    this.partContentHost = null;
                }

                if (this.editBox != null)
                    this.editBox = null;

                this.automationPeer = null;
                this.Engine = null;
            }

            // The flag is set even when disposing is false, so a later call with true still
            // returns early.
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            // A new delegate over the same instance and method compares equal, so removing it
            // detaches the handler that the constructor added.
            DataObject.RemoveCopyingHandler(this, new DataObjectCopyingEventHandler(NoDragCopyHandler));
            DataObject.RemovePastingHandler(this, new DataObjectPastingEventHandler(NoDragPastingHandler));

            if (this.partContentHost != null)
                this.partContentHost.ScrollChanged -= partContentHost_ScrollChanged;

            this.GotKeyboardFocus -= RichEditImpl_GotKeyboardFocus;

            this.Commanding.Dispose();
            this.ScrollChanged.Dispose();
            this.HotKeyRun.Dispose();
        }

        private AutomationPeer automationPeer = null;
        /// <summary>
        /// Returns the same cached peer on every call, so automation clients keep one peer per
        /// control until Dispose clears it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
                this.automationPeer = new RichEditImplAutomationPeer(this);

            return this.automationPeer;
        }
        #endregion ##### Constructors and Destructor #####

        #region ##### Interface IEventLocker #####
        /// <summary>
        /// While true, OnTextChanged does not set IsDirty, so text changes made under the lock are
        /// never committed through Commanding.
        /// </summary>
        public bool IsEventLock
        {
            get; set;
        }
        #endregion ##### Interface IEventLocker #####

        #region ##### Interface IMeasureSupportable #####
        /// <summary>
        /// Defaults to Normal. MeasureOverride branches on this value.
        /// </summary>
        MeasureMode mode = MeasureMode.Normal;
        public MeasureMode MeasureMode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }

        public bool IsSupportDefaultWidth
        {
            get
            {
                // Under lifted comparison, null is not equal to 0.0, so an unset DefaultWidth also
                // reports true. Only an explicit 0 reports false.
                if (this.DefaultWidth == 0.0)
                    return false;

                return true;
            }
        }

        public bool IsResizeable
        {
            get
            {
                // Always reports false, whatever the size settings.
                return false;
            }
        }
        #endregion ##### Interface IMeasureSupportable #####

        /// <summary>
        /// Filled by OnApplyTemplate. It stays null when the template has no PART_ContentHost of
        /// type ScrollImpl, and then scroll forwarding and width syncing are skipped.
        /// </summary>
        private ScrollImpl partContentHost = null;
        private Border editBox = null;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The 'as' cast yields null for a missing part or one of another type, and each use
            // below checks for that null.
            this.partContentHost = this.Template.FindName("PART_ContentHost", this) as ScrollImpl;
            if (this.partContentHost != null)
                this.partContentHost.ScrollChanged += partContentHost_ScrollChanged;

            // This handler gives select-all on Tab focus.
            this.GotKeyboardFocus += RichEditImpl_GotKeyboardFocus;

            // The border around the editor. Clicks on it are handled only in symbol mode.
            editBox = this.Template.FindName("EditBox", this) as Border;
            if (editBox != null)
                editBox.PreviewMouseDown += RichEditImpl_PreviewMouseDown;
        }

        private void RichEditImpl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Outside symbol mode, a click on the border keeps WPF's default caret placement.
            if (!IsSymbolRichEdit || e == null)
                return;

            // Only a click whose original source is the Border itself, not the text inside it,
            // moves the caret to the document end.
            if (e.OriginalSource is Border)
                this.CaretPosition = this.CaretPosition.DocumentEnd;
        }

        void partContentHost_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The event is re-raised with the host as sender and is dropped when nobody
            // subscribes.
            if (this.ScrollChanged == null)
                return;

            this.ScrollChanged(sender, e);
        }

        void RichEditImpl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus that arrives while Tab is held, as in tab navigation, selects everything.
            // Focus from a click keeps the caret where the user clicked.
            if (Keyboard.IsKeyDown(Key.Tab))
                ((RichEditImpl)sender).SelectAll();
        }

        /// <summary>
        /// Measures the control, taking the measure mode and default sizes into account.
        /// </summary>
        /// <param name="constraint">Size to measure.</param>
        /// <returns>
        /// The desired size of the control.
        /// </returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // In DialogMin without the min flag, the incoming constraint is replaced by MinWidth ×
            // MinHeight, and the base result is returned unchanged.
            if (!IsDefaultToMinAtMeasure && MeasureMode == MeasureMode.DialogMin)
            {
                return base.MeasureOverride(new Size(MinWidth, MinHeight));
            }

            // An explicit Width or Height always wins. Otherwise an infinite constraint uses the
            // default, and a finite one uses the larger of default and constraint. With
            // DefaultWidth 200 and a constraint of 150, measuring uses 200, and the result is
            // max(200, measured width). With no DefaultWidth and an infinite constraint, the
            // infinite constraint passes through.
            if ((IsDefaultToMinAtMeasure && MeasureMode == MeasureMode.DialogMin) || MeasureMode == MeasureMode.DialogDefault)
            {
                double width = DefaultWidth.HasValue ? DefaultWidth.Value : constraint.Width;
                double height = DefaultHeight.HasValue ? DefaultHeight.Value : constraint.Height;

                Size meausredSize = base.MeasureOverride(
                        new Size(!double.IsNaN(Width) ? Width : (double.IsInfinity(constraint.Width) ? width : Math.Max(width, constraint.Width)),
                            !double.IsNaN(Height) ? Height : (double.IsInfinity(constraint.Height) ? height : Math.Max(height, constraint.Height))));

                return new Size(!double.IsNaN(Width) ? Width :
                            (DefaultWidth.HasValue ? Math.Max(DefaultWidth.Value, meausredSize.Width) : meausredSize.Width),
                        !double.IsNaN(Height) ? Height :
                            (DefaultHeight.HasValue ? Math.Max(DefaultHeight.Value, meausredSize.Height) : meausredSize.Height));
            }

            // Normal mode, and any mode not matched above, measures with the constraint unchanged.
            return base.MeasureOverride(constraint);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Page sizing only happens in single-line use. When AcceptsReturn is true the document
            // keeps its page width.
            if (!this.IsAcceptsReturn && this.Document != null)
            {
                if (IsSymbolRichEdit && this.Document != null && this.Document.Blocks != null)
                {
                    double width = 0;
                    // The first block is measured only if it is a Paragraph. An empty document, or
                    // one starting with another block type, gets a page one font size wide.
                    Paragraph ph = this.Document.Blocks.FirstBlock as Paragraph;
                    if (ph == null)
                    {
                        this.Document.PageWidth = this.Document.FontSize;
                    }
                    else
                    {
                        // This walks every context position from the paragraph start to the end of
                        // the document, and measures each text segment whose parent is a Run with
                        // that Run's typeface, size and DPI.
                        for (TextPointer tp = ph.ElementStart; tp != null; tp = tp.GetNextContextPosition(LogicalDirection.Forward))
                        {
                            if (tp.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                            {
                                if (tp.Parent is Run)
                                {
                                    Run run = tp.Parent as Run;

                                    FormattedText ft = new FormattedText(run.Text, System.Threading.Thread.CurrentThread.CurrentUICulture
                                        , FlowDirection.LeftToRight
                                        , new Typeface(run.FontFamily, run.FontStyle, run.FontWeight, run.FontStretch)
                                        , run.FontSize, run.Foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip);

                                    if (ft != null)
                                    {
                                        // A run of spaces only has a Width of 0, so its width
                                        // including trailing whitespace is used instead. A lone
                                        // space therefore still adds its advance.
                                        width += (ft.Width == 0) ? ft.WidthIncludingTrailingWhitespace : ft.Width;
                                    }
                                }
                            }
                        }

                        // When no text was measured, PageWidth is left unchanged.
                        if (0 < width)
                        {
                            // Padding for the page comes from a skin resource. When the lookup
                            // gives null, 17 is used.
                            double? bef = (double?)this.Engine.SkinManager.GetResource("_RichEdit.Run.Width.Empty");

                            this.Document.PageWidth = width + (bef.HasValue ? bef.Value : 17);
                        }
                    }
                }
                else
                {
                    // The width is one font size per character plus one. "abc" at FontSize 12
                    // gives (3 + 1) × 12 = 48, and empty text gives 12.
                    Document.MaxPageWidth = (this.Text.Length <= 0 ? 1 : this.Text.Length + 1) * Document.FontSize;
                    if (this.partContentHost != null)
                        this.partContentHost.Width = Document.MaxPageWidth;
                }

                // Left alignment keeps the narrowed host against the left edge instead of
                // centered.
                if (this.partContentHost != null)
                    this.partContentHost.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }

            // Gets a value indicating whether the locked.
            if ((this as IEventLocker).IsEventLock == false)
                this.IsDirty = true;
        }

        /// <summary>
        /// Both gaining and losing focus try to commit, so a dirty edit is reported at the next
        /// focus change in either direction.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            OnCommanding(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            OnCommanding(e);
        }

        private void OnCommanding(EventArgs e)
        {
            // When nothing changed since the last commit, focus changes raise nothing.
            if (!this.IsDirty)
                return;

            // The current Document is recorded and the flag cleared before handlers run, so a
            // handler sees the committed state.
            this.OriginDocument = this.Document;
            this.IsDirty = false;

            // Copying the delegate to a local keeps the null check and the call on the same list,
            // even if handlers unsubscribe in between.
            EventHandler have = this.Commanding;
            if (have != null)
                have(this, e);
        }

        #region ##### Custom Clipboard #####
        private void NoDragCopyHandler(object sender, DataObjectCopyingEventArgs e)
        {
            // A refused drag is cancelled; after a non-drag copy or cut completes, the clipboard
            // is replaced with plain text so formatting never stays on the clipboard.
            if (e.IsDragDrop && !AllowDragDrop) e.CancelCommand();
            else if (!e.IsDragDrop)
            {
                // The text is captured now because a cut removes the selection before the deferred
                // call runs. BeginInvoke lets WPF finish its own clipboard write first, so the
                // plain-text object replaces it.
                string copiedText = Selection.Text;
                Dispatcher.BeginInvoke(new Action(() => RichEditCopy(copiedText)));
            }
        }

        private void NoDragPastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Only drag drops are refused. Keyboard and menu pastes go through with whatever
            // formats the clipboard holds.
            if (e.IsDragDrop && !AllowDragDrop) e.CancelCommand();
        }
        #endregion ##### Custom Clipboard #####

        #region ##### Custom Method #####
        /// <summary>
        /// 문자열을 선택한다.
        /// </summary>
        /// <param name="start">선택을 시작하는 텍스트 위치</param>
        /// <param name="length">선택할 문자의 개수</param>
        public void Select(int start, int length)
        {
            // Both offsets are counted by GetTextPointerFromOffset. Offsets past the end stop at
            // ContentEnd, and if either pointer is null the current selection stays as it was.
            TextPointer startPointer = GetTextPointerFromOffset(start);
            TextPointer endPointer = GetTextPointerFromOffset(start + length);

            if (startPointer == null || endPointer == null)
                return;

            this.Selection.Select(startPointer, endPointer);
        }
        #endregion ##### Custom Method #####

        #region ##### Custom HotKey #####
        /// <summary>
        /// These flags are kept by the preview key handlers, and DoHotKey reads them instead of
        /// Keyboard.Modifiers.
        /// </summary>
        private bool shiftPressed;
        private bool ctrlPressed;
        private bool altPressed;

        // https://developer.mozilla.org/en-US/docs/Web/API/KeyboardEvent/key/KeyboardEvent_key_values
        // https://msdn.microsoft.com/en-us/library/system.windows.input.key(v=vs.110).aspx
        // https://www.w3.org/TR/uievents-key/#keys-ime
        Key prevkey = Key.None;
        /// <summary>
        /// Set when the IME Hanja key is turned into a synthetic F9. DoHotKey then opens HanjaDlg
        /// for that F9 whatever the modifiers are, and the flag is cleared once a hotkey runs.
        /// </summary>
        bool hanjaToF9 = false;

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            Key pressed = e.Key;

            // Under the IME, the Hanja key arrives as ImeProcessed with ImeProcessedKey HanjaMode.
            // Two keybd_event calls inject an F9 press and release (3 adds the key-up bit to 1).
            // Marking the original key handled keeps it from the IME, and the injected F9 comes
            // back through this method.
            if (pressed == Key.ImeProcessed && e.ImeProcessedKey == Key.HanjaMode)
            {
                hanjaToF9 = true;

                NativeMethods.keybd_event((byte)KeyInterop.VirtualKeyFromKey(Key.F9), 0, 1u, UIntPtr.Zero);
                NativeMethods.keybd_event((byte)KeyInterop.VirtualKeyFromKey(Key.F9), 0, 3u, UIntPtr.Zero);

                e.Handled = true;
                return;
            }
            else if (pressed == Key.LeftShift || pressed == Key.RightShift)
            {
                this.shiftPressed = true;
            }
            else if (pressed == Key.LeftCtrl || pressed == Key.RightCtrl)
            {
                // Ctrl returns before the hotkey check and before prevkey is updated. Shift and
                // Alt fall through, where DoHotKey returns false for them.
                this.ctrlPressed = true;
                return;
            }
            else if (pressed == Key.LeftAlt || pressed == Key.RightAlt)
            {
                this.altPressed = true;
            }

            // For keys the IME swallowed, the underlying key is checked. After a hotkey runs,
            // every modifier flag resets, so a modifier still held must be pressed again to count.
            if (DoHotKey(pressed == Key.ImeProcessed ? e.ImeProcessedKey : pressed))
            {
                this.shiftPressed = this.ctrlPressed = this.altPressed = this.hanjaToF9 = false;
                e.Handled = true;
                return;
            }

            // Records the last key that did not trigger a hotkey.
            prevkey = pressed;
        }

        /// <summary>
        /// Releasing a modifier clears only its own flag. Releasing other keys leaves all flags as
        /// they are.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                this.shiftPressed = false;
                return;
            }
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                this.ctrlPressed = false;
                return;
            }
            if (e.Key == Key.LeftAlt || e.Key == Key.RightAlt)
            {
                this.altPressed = false;
                return;
            }
        }

        /// <summary>
        /// Puts the current selection on the clipboard as plain text, with no formatting.
        /// </summary>
        public void RichEditCopy()
        {
            RichEditCopy(Selection.Text);
        }

        private void RichEditCopy(string text)
        {
            // The same string is stored as UnicodeText and as Text. Clearing the clipboard first
            // removes formats left by an earlier copy.
            DataObject dataObject = new DataObject();
            dataObject.SetText(text, TextDataFormat.UnicodeText);
            dataObject.SetText(text, TextDataFormat.Text);
            Clipboard.Clear();
            Clipboard.SetDataObject(dataObject);
        }

        private bool DoHotKey(Key key)
        {
            // Returning false lets the key reach the editor. This happens when HotKeyRun has no
            // subscribers and whenever Alt is held.
            bool result = false;

            if (this.HotKeyRun == null)
                return result;

            if (this.altPressed)
                return result;

            // F9 maps as follows: after a Hanja conversion it gives HanjaDlg; Ctrl+Shift+F9 gives
            // HanjaMeanDlg; Ctrl+F9 gives HanjaBusuDlg; plain F9 gives HanjaDlg. Shift+F9 triggers
            // nothing.
            if (key == Key.F9)
            {
                if (hanjaToF9)
                {
                    EditExtEventArgs args = new EditExtEventArgs(EditExtEventType.HanjaDlg);
                    this.HotKeyRun(this, args);
                    result = true;
                }
                else if (this.ctrlPressed)
                {
                    if (this.shiftPressed)
                    {
                        EditExtEventArgs args = new EditExtEventArgs(EditExtEventType.HanjaMeanDlg);
                        this.HotKeyRun(this, args);
                        result = true;

                    }
                    else
                    {
                        EditExtEventArgs args = new EditExtEventArgs(EditExtEventType.HanjaBusuDlg);
                        this.HotKeyRun(this, args);
                        result = true;
                    }
                }
                else if (!this.shiftPressed)
                {
                    EditExtEventArgs args = new EditExtEventArgs(EditExtEventType.HanjaDlg);
                    this.HotKeyRun(this, args);
                    result = true;
                }
            }
            else if (key == Key.F10 || key == Key.System)
            {
                if (this.ctrlPressed && !this.shiftPressed)
                {
                    EditExtEventArgs args = new EditExtEventArgs(EditExtEventType.SymbolDlg);
                    this.HotKeyRun(this, args);
                    result = true;
                }
            }
            else if (key == Key.HanjaMode)
            {
                // A HanjaMode key outside the IME path also opens HanjaDlg, with no modifier
                // checks.
                EditExtEventArgs args = new EditExtEventArgs(EditExtEventType.HanjaDlg);
                this.HotKeyRun(this, args);
                result = true;
            }

            return result;
        }

        private TextPointer GetTextPointerFromOffset(int offset)
        {
            // Offset 0 maps straight to ContentStart without walking.
            TextPointer pointer = Document.ContentStart;

            if (offset == 0)
                return pointer;

            int i = 0;
            // The walk steps through insertion positions, counting one for each text symbol or
            // element end passed. A step out of an element end that lands at a line start counts
            // once more, so a paragraph break costs two, like the "\r\n" in TextRange text.
            while (pointer != null && i < offset)
            {
                // Reaching ContentEnd returns it, so offsets past the end stop there. A null from
                // GetNextInsertionPosition ends the loop and returns null.
                if (pointer.CompareTo(Document.ContentEnd) == 0)
                    return pointer;

                var type = pointer.GetPointerContext(LogicalDirection.Forward);

                if (type == TextPointerContext.Text || type == TextPointerContext.ElementEnd)
                    i++;

                pointer = pointer.GetNextInsertionPosition(LogicalDirection.Forward);

                if (type == TextPointerContext.ElementEnd && pointer != null && pointer.IsAtLineStartPosition)
                    i++;
            }

            return pointer;
        }

        private int GetOffsetFromTextPointer(TextPointer tp)
        {
            if (tp == null)
                return -1;

            // The document start reads as 0, the length of the empty text before it.
            return new TextRange(Document.ContentStart, tp).Text.Length;
        }
        #endregion ##### Custom HotKey #####

        public void Add(System.Windows.Media.FontFamily fontFamily, string text)
        {
            // Null or empty text inserts nothing and leaves the caret alone.
            if (string.IsNullOrEmpty(text))
                return;

            if (this.Document == null || this.Document.Blocks == null)
                return;

            // An empty document gets a Paragraph first, so the rebuild below has a block to fill.
            if (this.Document.Blocks.FirstBlock == null)
                this.Document.Blocks.Add(new Paragraph());

            // block 이전의 값들을 보여준다 run1, run2, run3 ...
            int current_position = this.GetOffsetFromTextPointer(this.CaretPosition);
            
            // 새로 그려지는 block이 있다.
            Run run = new Run() { Text = text };

            // Without a font family, the new run inherits the paragraph's font.
            if (fontFamily != null)
                run.FontFamily = fontFamily;

            // This list holds every run of the document, flattened so that each holds one
            // character. After flattening, a run's index equals its character offset, which the
            // caret position is then used as.
            List<Run> runlist = new List<Run>();

            Paragraph ph = this.Document.Blocks.FirstBlock as Paragraph;
            TextPointer tp = this.Document.ContentStart;

            // The walk covers the whole document from ContentStart, not just the first paragraph.
            for (; tp != null; tp = tp.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (tp.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    if (tp.Parent is Run)
                    {
                        Run trun = tp.Parent as Run;
                        if (trun != null)
                        {
                            if (1 < trun.Text.Length)
                            {
                                // A longer run is split into one-character runs that copy only
                                // FontFamily and FontSize. Other formatting on the original run is
                                // not carried over.
                                for (int i = 0; i < trun.Text.Length; i++)
                                {
                                    runlist.Add(new Run(trun.Text[i].ToString())
                                    {
                                        FontFamily = trun.FontFamily,
                                        FontSize = trun.FontSize
                                    });
                                }
                            }
                            else
                            {
                                // A one-character run is reused as it is, with all its formatting.
                                runlist.Add(trun);
                            }
                        }
                    }
                }
            }

            // insert할 run의 서식을 설정했기 때문에 run이 새로 건설된 상황이므로 innlines을 비운 뒤 다시 insert한다.
            ph.Inlines.Clear();

            // An offset past the end would be out of range, so the count is used instead.
            runlist.Insert(runlist.Count < current_position ? runlist.Count : current_position, run);

            // With runs a, b, c and the caret after b (offset 2), the paragraph is refilled as a,
            // b, new run, c. A multi-character new run stays whole until a later Add splits it.
            ph.Inlines.AddRange(runlist);

            // The first position whose parent is the new run is the start of its text. One more
            // context step reaches the end of that text, and the caret is placed there, after the
            // inserted characters.
            tp = this.Document.ContentStart;
            for (; tp != null; tp = tp.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (tp.Parent is Run && (Run)tp.Parent == run)
                {
                    // Start Text 'Run'이고
                    tp = tp.GetNextContextPosition(LogicalDirection.Forward);

                    if (tp == null)
                        break;

                    this.CaretPosition = tp;
                    return;
                }
            }
        }
    }
}
