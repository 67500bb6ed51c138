/*
 * TextBox that filters typed and pasted input by mode (numeric, integer-only, time format) and can
 * block drag-and-drop copy and paste. It selects all text on Tab focus or double-click and raises
 * an automation focus-changed event on focus or mouse entry. Preview key handlers track Shift,
 * Ctrl and Alt in fields that DoHotKey reads to turn F9, F10 and Hanja keys into HotKeyRun events
 * of a chosen EditExtEventType. The constructor hooks the clipboard, command, mouse and focus
 * handlers, and Dispose unhooks them once.
 */
using Talretec.Controls.Views;
using Talretec.Util;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Peer that reports the Edit control type, a name equal to the owner's current text, and no
    /// children.
    /// </summary>
    public class EditImplBaseAutomationPeer: FrameworkElementAutomationPeer
    {
        public EditImplBaseAutomationPeer(EditImplBase owner)
            :base(owner)
        {

        }
        
        protected override string GetClassNameCore()
        {
            return "EditImplBase";
        }
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty((this.Owner as EditImplBase).Text))
            {
                return string.Empty;
            }
            return (this.Owner as EditImplBase).Text;
        }
        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Edit;
        }
        protected override System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            // Returning null exposes no child elements, so the TextBox's inner visual parts do not
            // appear under this element in the automation tree.
            return null;
        }
    }

    /// <summary>
    /// Tells HotKeyRun subscribers which key action DoHotKey recognised.
    /// </summary>
    public sealed class EditExtEventArgs : EventArgs
    {
        public EditExtEventType EventType { get; set; }

        public EditExtEventArgs(EditExtEventType type)
        {
            EventType = type;
        }
    }

    public class EditImplBase : TextBox, IDisposable
    {
        /// <summary>
        /// When set, typed characters must parse as a double, with exceptions for a first dot and a
        /// leading minus. Pasted text must parse as a double as a whole.
        /// </summary>
        public static readonly DependencyProperty IsNumericProperty =
            DependencyProperty.Register(
                    "IsNumeric", typeof(bool), typeof(EditImplBase), new PropertyMetadata(false)
                );
        public bool IsNumeric
        {
            get { return (bool)GetValue(IsNumericProperty); }
            set { SetValue(IsNumericProperty, value); }
        }

        /// <summary>
        /// When set, input is limited to digits, up to two colons and one dot after the colon
        /// fields, as in "12:34:56.789".
        /// </summary>
        public static readonly DependencyProperty IsTimeFormatProperty =
            DependencyProperty.Register(
                    "IsTimeFormat", typeof(bool), typeof(EditImplBase), new PropertyMetadata(false)
                );
        public bool IsTimeFormat
        {
            get { return (bool)GetValue(IsTimeFormatProperty); }
            set { SetValue(IsTimeFormatProperty, value); }
        }

        /// <summary>
        /// When set, each typed chunk and the whole pasted text must parse as an Int32.
        /// </summary>
        public static readonly DependencyProperty OnlyIntegerProperty =
            DependencyProperty.Register(
                    "OnlyInteger", typeof(bool), typeof(EditImplBase), new PropertyMetadata(false)
                );
        public bool OnlyInteger
        {
            get { return (bool)GetValue(OnlyIntegerProperty); }
            set { SetValue(OnlyIntegerProperty, value); }
        }

        /// <summary>
        /// When false, copies and pastes that come from drag-and-drop are cancelled. Keyboard and
        /// menu clipboard use is not affected.
        /// </summary>
        public bool AllowDragDrop { get; set; }

        private AutomationPeer automationPeer;
        /// <summary>
        /// The three modifier flags are set in OnPreviewKeyDown and cleared on the matching key up
        /// or after a hotkey fires. Shift is also cleared when keyboard focus is lost.
        /// </summary>
        private bool shiftPressed;
        private bool ctrlPressed;
        private bool altPressed;
        /// <summary>
        /// Set when the IME swallows the Hanja key and a synthetic F9 is injected, so DoHotKey
        /// treats that F9 as a plain Hanja request even if modifiers are held.
        /// </summary>
        private bool hanjaToF9;
        private Key prevkey;

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new EditImplBaseAutomationPeer(this);
            }

            return automationPeer;
        }

        public EditImplBase()
        {
            this.SelectionBrush = new SolidColorBrush(Color.FromRgb(97, 130, 214));
            this.SelectionOpacity = 0.3;
            AllowDragDrop = true;

            DataObject.AddCopyingHandler(this, NoDragCopyHandler);
            DataObject.AddPastingHandler(this, NoDragPastingHandler);
            // Passing true for handledEventsToo makes the paste check run even when another
            // handler has already marked the command handled.
            AddHandler(CommandManager.PreviewExecutedEvent, new RoutedEventHandler(CommandExecuted), true);

            MouseDoubleClick += new MouseButtonEventHandler(EditImplBase_MouseDoubleClick);
            GotFocus += new RoutedEventHandler(EditImplBase_GotFocus);
            GotKeyboardFocus += EditImplBase_GotKeyboardFocus;
        }

        /// <summary>
        /// Runs before Paste executes; setting Handled stops the paste. In time format the
        /// clipboard text is split at the first dot, and the part before it is split into at most
        /// three colon fields. Each piece must be empty after stripping leading zeros, or parse as
        /// a uint. Example: "01:30.5" gives fields "01" and "30" and fraction "5", all accepted,
        /// while "1:x" fails on "x".
        /// </summary>
        private void CommandExecuted(object sender, RoutedEventArgs e)
        {
            if ((e as ExecutedRoutedEventArgs).Command == ApplicationCommands.Paste)
            {
                string pastedText = Clipboard.GetText();
                if (IsTimeFormat)
                {
                    string[] times = pastedText.Split(new char[] { '.' }, 2);
                    uint number;
                    int index = 0;
                    foreach (var time in times)
                    {
                        if (!e.Handled && index != 0)
                        {
                            string timeNumber = time.TrimStart(new char[] { '0' });
                            if (timeNumber.Length > 0 && !UInt32.TryParse(timeNumber, out number))
                            {
                                e.Handled = true;
                            }
                        }
                        else
                        {
                            string[] timeFields = time.Split(new char[] { ':' }, 3);
                            foreach (var timeField in timeFields)
                            {
                                // Stripping zeros lets "00" pass as empty and lets long
                                // zero-padded fields fit in a uint.
                                string timeNumber = timeField.TrimStart(new char[] { '0' });
                                if (timeNumber.Length > 0 && !UInt32.TryParse(timeNumber, out number))
                                {
                                    e.Handled = true;
                                    break;
                                }
                            }
                        }
                        ++index;
                    }
                }
                else if (IsNumeric || OnlyInteger)
                {
                    double number;
                    int integerNumber;
                    // Numeric mode uses Double.TryParse here; integer mode also needs Int32.TryParse,
                    // so "1.5" is refused in an OnlyInteger paste.
                    if (!Double.TryParse(pastedText, out number) || (OnlyInteger && !Int32.TryParse(pastedText, out integerNumber)))
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        #region IDisposable Support
        private bool disposed;
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs its cleanup once. The disposing path detaches every handler, drops HotKeyRun
        /// subscribers, the cached peer, brushes and context menu, and clears all bindings on this
        /// element.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                if (HotKeyRun != null)
                    HotKeyRun = null;
                automationPeer = null;
                this.SelectionBrush = null;
                this.CaretBrush = null;
                this.ContextMenu = null;
                BindingOperations.ClearAllBindings(this);
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            DataObject.RemoveCopyingHandler(this, NoDragCopyHandler);
            DataObject.RemovePastingHandler(this, NoDragPastingHandler);
            // A new delegate instance removes the one added in the constructor, because delegate
            // equality compares target and method.
            this.RemoveHandler(CommandManager.PreviewExecutedEvent, new RoutedEventHandler(CommandExecuted));

            MouseDoubleClick -= new MouseButtonEventHandler(EditImplBase_MouseDoubleClick);
            GotFocus -= new RoutedEventHandler(EditImplBase_GotFocus);
            GotKeyboardFocus -= EditImplBase_GotKeyboardFocus;
            HotKeyRun.Dispose();
        }
        #endregion

        public event EventHandler<EditExtEventArgs> HotKeyRun;

        /// <summary>
        /// Only drag-started copies are cancelled, and only when AllowDragDrop is false.
        /// </summary>
        private void NoDragCopyHandler(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                if (!AllowDragDrop)
                {
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// AcceptsTab is forced true while this paste is processed. The previous value is restored
        /// by a dispatcher callback queued at Send priority, which runs after this handler returns.
        /// </summary>
        private void NoDragPastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            string pastedText = "";
            bool acceptTab = this.AcceptsTab;
            this.AcceptsTab = true;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.AcceptsTab = acceptTab;
            }), System.Windows.Threading.DispatcherPriority.Send, null);
            if (Clipboard.ContainsText())
            {
                pastedText = Clipboard.GetText();
            }

            // In alphanumeric IME mode the clipboard text must be one or more ASCII letters or
            // digits. The numeric checks come on top of that, so "-5" or "1.5" are cancelled here
            // even with IsNumeric, because the regex rejects '-' and '.'. Empty clipboard text
            // also fails the regex.
            if (InputMethod.GetPreferredImeConversionMode(this) == ImeConversionModeValues.Alphanumeric)
            {
                Regex regex = new Regex(@"^[0-9a-zA-Z]+$");
                if (!regex.IsMatch(pastedText))
                {
                    e.CancelCommand();
                }

                double parsedNumber;
                if (this.IsNumeric && !Double.TryParse(pastedText, out parsedNumber))
                {
                    e.CancelCommand();
                }

                int parsedInteger;
                if (this.OnlyInteger && !Int32.TryParse(pastedText, out parsedInteger))
                {
                    e.CancelCommand();
                }
            }

            // The drag-and-drop check applies in every IME mode.
            if (e.IsDragDrop)
            {
                if (!AllowDragDrop)
                {
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// Selecting all only when Tab is held means tabbing into the field selects its text, while
        /// clicking into it keeps the caret where the click put it.
        /// </summary>
        protected void EditImplBase_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Tab))
            {
                (sender as TextBox).SelectAll();
            }
        }

        protected void EditImplBase_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        private void EditImplBase_GotFocus(object sender, RoutedEventArgs e)
        {
            RaiseEditImplAutomation();
        }

        /// <summary>
        /// The caret takes the selection colour only while text is selected. Setting it to null
        /// returns to the default caret brush.
        /// </summary>
        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (this.SelectionLength > 0)
            {
                this.CaretBrush = new SolidColorBrush(Color.FromRgb(97, 130, 214));
            }
            else
            {
                this.CaretBrush = null;
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            RaiseEditImplAutomation();
        }

        /// <summary>
        /// CreatePeerForElement goes through OnCreateAutomationPeer, so the cached peer raises the
        /// event. Nothing is created unless an automation client listens for focus changes.
        /// </summary>
        private void RaiseEditImplAutomation()
        {
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                EditImplBaseAutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(this) as EditImplBaseAutomationPeer;
                if (peer != null)
                {
                    peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                }
            }
        }

        /// <summary>
        /// Each mode check can only set Handled and never clears it, so a character refused by one
        /// mode stays refused. Handled blocks the character from being inserted, and the base
        /// handler still runs.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            int number;
            // Characters like "." or "-" fail Int32.TryParse on their own, so in OnlyInteger mode
            // only digits get through.
            if (OnlyInteger && !Int32.TryParse(e.Text, out number))
            {
                e.Handled = true;
            }

            if (IsTimeFormat)
            {
                // This is the text as it will read once the typed character replaces the current
                // selection.
                string remainingText = this.Text.Remove(this.SelectionStart, this.SelectionLength);
                // A dot is accepted only if there is none yet and no colon remains after the
                // caret, which keeps the fraction at the end. With "12:34" and the caret at 2, '.'
                // is refused. A second dot falls through to the uint check below and is refused
                // there.
                if (e.Text == "." && !this.Text.Contains("."))
                {
                    if (remainingText.IndexOf(":", this.CaretIndex) != -1)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.Text.Contains("-"))
                {
                    e.Handled = true;
                }
                else if (e.Text == ":")
                {
                    // A colon is refused once the remaining text already has two colons, since
                    // splitting "1:2:3" gives three parts. It is also refused if a dot comes
                    // before the caret, so no colon field follows the fraction.
                    if (remainingText.Split(new char[] { ':' }).Length > 2)
                    {
                        e.Handled = true;
                    }

                    if (this.Text.IndexOf(".", 0, this.CaretIndex) != -1)
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    // Any other input must be an unsigned integer string, so letters are blocked.
                    UInt32 typedNumber;
                    if (!UInt32.TryParse(e.Text, out typedNumber))
                    {
                        e.Handled = true;
                    }
                }
            }

            if (IsNumeric)
            {
                // A first dot skips the parse check. A minus skips it only when the text has no
                // minus and the caret is at 0, or when the selection being replaced contains a
                // minus. Any other input must parse as a double, so a second "-" or "." is
                // refused.
                if (!(e.Text == "." && !this.Text.Contains(".")))
                {
                    if (!e.Text.Contains("-") || (this.Text.Contains("-") || this.CaretIndex != 0) && !this.SelectedText.Contains("-"))
                    {
                        double typedNumber;
                        if (!Double.TryParse(e.Text, out typedNumber))
                        {
                            e.Handled = true;
                        }
                    }
                }
            }

            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Wrapper whose native menu is assigned to ContextMenu. Setting a new wrapper disposes the
        /// previous one first.
        /// </summary>
        private Views.ContextMenu contextMenu;

        public void SetContextMenu(Controls.Views.ContextMenu menu)
        {
            if (contextMenu != null)
            {
                contextMenu.Dispose();
            }
            contextMenu = menu;
            this.ContextMenu = (System.Windows.Controls.ContextMenu)contextMenu.GetImpl();
        }

        public Controls.Views.ContextMenu GetContextMenu()
        {
            return contextMenu;
        }

        /// <summary>
        /// Runs the base handler first, then tracks modifiers and checks for hotkeys. A Hanja key
        /// consumed by the IME is replaced by an injected F9 press and release, with hanjaToF9 set.
        /// The injected F9 comes back later as its own key event, which DoHotKey maps to HanjaDlg.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (this == null)
                return;

            Key key = e.Key;
            if (key == Key.ImeProcessed && e.ImeProcessedKey == Key.HanjaMode)
            {
                hanjaToF9 = true;

                NativeMethods.keybd_event((byte)KeyInterop.VirtualKeyFromKey(Key.F9), 0, NativeMethods.KEYEVENTF_EXTENDEDKEY | 0, UIntPtr.Zero);
                NativeMethods.keybd_event((byte)KeyInterop.VirtualKeyFromKey(Key.F9), 0, NativeMethods.KEYEVENTF_EXTENDEDKEY | NativeMethods.KEYEVENTF_KEYUP, UIntPtr.Zero);

                e.Handled = true;
                return;
            }

            if (key == Key.LeftShift || key == Key.RightShift)
                shiftPressed = true;
            else if (key == Key.LeftCtrl || key == Key.RightCtrl)
            {
                // Ctrl down returns before DoHotKey and before prevkey is updated, so pressing
                // Ctrl alone never triggers a hotkey.
                ctrlPressed = true;
                return;
            }
            else if (key == Key.LeftAlt || key == Key.RightAlt)
                altPressed = true;

            // For keys the IME consumed, the real key is in ImeProcessedKey.
            if (DoHotKey(key == Key.ImeProcessed ? e.ImeProcessedKey : key))
            {
                // All flags are cleared after a hotkey fires. If Ctrl is held and F9 pressed
                // twice, the second F9 sees ctrlPressed false and raises HanjaDlg, unless a new
                // Ctrl key-down arrives in between.
                shiftPressed = false;
                ctrlPressed = false;
                altPressed = false;
                hanjaToF9 = false;

                e.Handled = true;
                return;
            }

            prevkey = key;
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);

            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                shiftPressed = false;
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                ctrlPressed = false;
            else if (e.Key == Key.LeftAlt || e.Key == Key.RightAlt)
                altPressed = false;
        }

        /// <summary>
        /// Only Shift is reset here; the Ctrl and Alt flags keep their last values.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            shiftPressed = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // JunjaMode toggles the FullShape flag in the current IME conversion mode, and the key
            // is consumed only when an input method is active.
            if (e.GetRealKey() == Key.JunjaMode)
            {
                if (InputMethod.Current != null)
                {
                    if (InputMethod.Current.ImeConversionMode.HasFlag(ImeConversionModeValues.FullShape))
                    {
                        InputMethod.Current.ImeConversionMode &= ~ImeConversionModeValues.FullShape;
                    }
                    else
                    {
                        InputMethod.Current.ImeConversionMode |= ImeConversionModeValues.FullShape;
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Returns false when there are no subscribers or Alt is tracked as held. F9 with hanjaToF9
        /// set raises HanjaDlg, Ctrl+Shift+F9 raises HanjaMeanDlg, Ctrl+F9 raises HanjaBusuDlg, and
        /// F9 alone raises HanjaDlg. Shift+F9 raises nothing and returns false.
        /// </summary>
        private bool DoHotKey(Key key)
        {
            bool result = false;
            if (this.HotKeyRun == null)
                return result;

            if (altPressed)
                return false;
            if (key == Key.F9)
            {
                if (hanjaToF9)
                {
                    EditExtEventArgs eArgs = new EditExtEventArgs(EditExtEventType.HanjaDlg);
                    HotKeyRun(this, eArgs);
                    result = true;
                }
                else if (ctrlPressed)
                {
                    if (shiftPressed)
                    {
                        EditExtEventArgs eArgs = new EditExtEventArgs(EditExtEventType.HanjaMeanDlg);
                        HotKeyRun(this, eArgs);
                        result = true;
                    }
                    else
                    {
                        EditExtEventArgs eArgs = new EditExtEventArgs(EditExtEventType.HanjaBusuDlg);
                        HotKeyRun(this, eArgs);
                        result = true;
                    }
                }
                else if (!shiftPressed)
                {
                    EditExtEventArgs eArgs = new EditExtEventArgs(EditExtEventType.HanjaDlg);
                    HotKeyRun(this, eArgs);
                    result = true;
                }
            }
            else if ((key == Key.F10)
                      || (key == Key.System)
                      )
            {
                // WPF usually reports F10 as Key.System, so both values are matched. This branch
                // reads KeyUtil's modifier state instead of the tracked flags, and only Ctrl
                // without Shift raises SymbolDlg.
                if (Talretec.Util.KeyUtil.IsCtrlPressed && !Talretec.Util.KeyUtil.IsShiftPressed)
                {
                    EditExtEventArgs eArgs = new EditExtEventArgs(EditExtEventType.SymbolDlg);
                    HotKeyRun(this, eArgs);
                    result = true;
                }
            }
            else if (key == Key.HanjaMode)
            {
                EditExtEventArgs eArgs = new EditExtEventArgs(EditExtEventType.HanjaDlg);
                HotKeyRun(this, eArgs);
                result = true;
            }

            return result;
        }
    }
}
