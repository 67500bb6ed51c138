using System.Collections.Generic;
using System.Windows.Input;

namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// Keys and modifiers as the shortcut UxXml writes them, the inverse of Loader.ConvertModifiers
    /// and Loader.ConvertKey: modifiers as "Ctrl", "Alt", "Shift" joined by '+', number keys as the
    /// digit ("1" for D1, which KeyConverter reads back as D1), every other key by its Key name.
    /// </summary>
    public static class ShortCutValueExtensions
    {
        public static string ToShortCutUxXmlValue(this ModifierKeys modifiers)
        {
            List<string> parts = new List<string>();
            if ((modifiers & ModifierKeys.Control) != 0)
                parts.Add("Ctrl");
            if ((modifiers & ModifierKeys.Alt) != 0)
                parts.Add("Alt");
            if ((modifiers & ModifierKeys.Shift) != 0)
                parts.Add("Shift");
            return string.Join("+", parts);
        }

        /// <summary>
        /// Key.None gives an empty value, which the loader reads back as Key.None.
        /// </summary>
        public static string ToShortCutUxXmlValue(this Key key)
        {
            if (key == Key.None)
                return string.Empty;

            if (key.IsNumberKey())
                return ((int)(key - Key.D0)).ToString();

            return key.ToString();
        }

        /// <summary>
        /// The digit keys of the main keyboard, D0 to D9.
        /// </summary>
        public static bool IsNumberKey(this Key key)
        {
            return key >= Key.D0 && key <= Key.D9;
        }

        /// <summary>
        /// Ctrl, Alt, Shift and Windows keys, left or right.
        /// </summary>
        public static bool IsModifierKey(this Key key)
        {
            switch (key)
            {
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LWin:
                case Key.RWin:
                    return true;
                default:
                    return false;
            }
        }
    }
}
