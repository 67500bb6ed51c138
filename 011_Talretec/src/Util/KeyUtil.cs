/*
 * WPF keyboard helpers. They read modifier state live from Keyboard, build display text for
 * shortcuts, and raise a synthetic KeyDown on the active window. They also map arrow keys to focus
 * directions so callers can ask which element would get focus next. Every member is static and
 * reads global input state, so nothing is stored between calls.
 */
using System.Text;
using System.Windows;
using System.Windows.Input;


namespace Talretec.Util
{
    public sealed class KeyUtil
    {
        /// <summary>
        /// Either physical key counts, so a held left or right Alt both give true; the state is
        /// queried fresh on every read.
        /// </summary>
        public static bool IsAltPressed
        {
            get
            {
                return Keyboard.IsKeyDown( Key.LeftAlt ) || Keyboard.IsKeyDown( Key.RightAlt );
            }
        }

        public static bool IsCtrlPressed
        {
            get
            {
                return Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl );
            }
        }

        public static bool IsShiftPressed
        {
            get
            {
                return Keyboard.IsKeyDown( Key.LeftShift ) || Keyboard.IsKeyDown( Key.RightShift );
            }
        }

        /// <summary>
        /// Builds the modifier prefix of a shortcut label. For Control|Alt, the enum's ToString
        /// gives "Alt, Control", so the buffer holds "Alt, Control+", then "Alt+Control+", then
        /// "Alt+Ctrl+", and finally "Ctrl+Alt+". For None, null is appended, so the result is an
        /// empty string.
        /// </summary>
        public static string ToGeneral(ModifierKeys keys)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((keys == ModifierKeys.None) ? null : keys.ToString() + "+");
            // 단축키 표기법에 따라 변경함.
            sb.Replace(", ", "+");
            sb.Replace("Control", "Ctrl");
            sb.Replace("Alt+Ctrl", "Ctrl+Alt");
            return sb.ToString();
        }

        /// <summary>
        /// Returns null for Key.None and otherwise a display name, falling back to the enum name
        /// for keys not listed below.
        /// </summary>
        public static string ToGeneral(Key key)
        {
            if (key == Key.None)
                return null;

            // Invalid key 는 문자열 변환해서 표시하면 문자열로만 표시 되도록 처리.
            if (key == Key.DeadCharProcessed
                || key == Key.ImeProcessed
                || key == Key.ImeConvert
                || key == Key.ImeNonConvert)
            {
                return key.ToString();
            }
            // 숫자키
            else if (key >= Key.D0 && key <= Key.D9)
            {
                // D0–D9 drop the leading "D", so D5 becomes "5".
                return key.ToString().Substring(1);
            }
            // 숫자패드키
            else if (key.ToString().Contains("NumPad"))
            {
                // NumPad7 gives "7", which parses, so the result is "Num 7". If the suffix doesn't
                // parse, the exception is swallowed and control falls to the enum-name fallback at
                // the end.
                try
                {
                    string strNum = key.ToString().Substring("NumPad".Length);
                    int.Parse(strNum);
                    return strNum.Insert(0, "Num ");
                }
                catch
                {
                }
            }
            // 기호키
            else if (key == Key.Add)
                return "Num +";
            else if (key == Key.Subtract)
                return "Num -";
            else if (key == Key.Multiply)
                return "Num *";
            else if (key == Key.Divide)
                return "Num /";
            else if (key == Key.OemMinus)
                return "-";
            else if (key == Key.OemPlus)
                return "=";
            else if (key == Key.OemPeriod)
                return ".";
            else if (key == Key.OemComma)
                return ",";
            else if (key == Key.Oem7)
                return "'";
            else if (key == Key.Oem4)
                return "[";
            else if (key == Key.Oem2)
                return "/";
            // 기능키 등
            else if (key == Key.Escape)
                return "Esc";
            else if (key == Key.Return)
                return "Enter";
            else if (key == Key.Next)
                return "Page Down";
            else if (key == Key.Prior)
                return "Page Up";
            else if (key == Key.Capital)
                return "Caps Lock";
            // 알파벳키 등
            else if (key == Key.Oem1)
                return ";";
            else if (key == Key.Oem3)
                return "'";
            else if (key == Key.Oem5)
                return @"\";
            else if (key == Key.Oem6)
                return "]";

            // Reached by every key without an earlier return, including a numpad name whose suffix
            // failed to parse.
            return key.ToString();
        }

        /// <summary>
        /// Picks the first window in Application.Current.Windows whose IsActive is true and raises
        /// KeyDown on that window itself, not on its focused child. The event gets timestamp 0.
        /// Nothing happens if no window is active.
        /// </summary>
        public static void SendKeyEvent ( Key key )
        {
            Window keyboardFocusWindow = null;

            // 입력을 받을 window 획득.
            if ( Application.Current.Windows != null )
            {
                foreach ( Window window in Application.Current.Windows )
                {
                    if ( window.IsActive )
                    {
                        keyboardFocusWindow = window;
                        break;
                    }
                }
            }

            // 받을 window 가 있다면 KeyDown 이벤트 발생.
            if ( keyboardFocusWindow != null )
            {
                KeyEventArgs keyEvent = new KeyEventArgs(
                    Keyboard.PrimaryDevice,
                    PresentationSource.FromVisual( keyboardFocusWindow ),
                    0,
                    key );

                // RaiseEvent needs RoutedEvent set on the args; without it the call throws instead
                // of routing.
                keyEvent.RoutedEvent = Keyboard.KeyDownEvent;

                keyboardFocusWindow.RaiseEvent( keyEvent );
            }
        }

        /// <summary>
        /// True when the last input that InputManager saw came from the keyboard, for example to
        /// tell keyboard navigation from mouse clicks.
        /// </summary>
        public static bool IsMostRecentKeyboardDevice
        {
            get
            {
                return InputManager.Current.MostRecentInputDevice is KeyboardDevice;
            }
        }

        /// <summary>
        /// Arrow keys map to matching directions; every other key returns Next, which PredictFocus
        /// treats as "no mapping".
        /// </summary>
        public static FocusNavigationDirection KeyToTraversalDirection( Key key )
        {
            switch ( key )
            {
                case Key.Left: return FocusNavigationDirection.Left;
                case Key.Right: return FocusNavigationDirection.Right;
                case Key.Up: return FocusNavigationDirection.Up;
                case Key.Down: return FocusNavigationDirection.Down;

                default:
                    break;
            }

            // FocusNavigationDirection 을 매핑할 수 없는 Key 의 경우.
            // FocusedElement.PredictFocus() 의 경우 None 을 지원하지 않으므로 유의할 것.
            return FocusNavigationDirection.Next;
        }

        /// <summary>
        /// Returns the element that would get focus when moving from the focused element in the
        /// arrow key's direction. It returns null for non-arrow keys and when no UIElement has
        /// keyboard focus.
        /// </summary>
        public static DependencyObject PredictFocus( Key key )
        {
            FocusNavigationDirection direction = KeyUtil.KeyToTraversalDirection( key );

            // FocusedElement.PredictFocus() 에서 해당 Key 를 매핑할 수 없는 경우에는 null 을 바로 반환할 수 있도록.
            if ( direction == FocusNavigationDirection.Next )
                return null;
            
            // FocusedElement can be an IInputElement that is not a UIElement, in which case the
            // cast yields null and the method returns null.
            UIElement element = Keyboard.FocusedElement as UIElement;
            if ( element != null )
            {
                // 방향에 따라 예측되는 Focus 된 element 반환.
                return element.PredictFocus( KeyUtil.KeyToTraversalDirection( key ) );
            }

            return null;
        }
    }
}
