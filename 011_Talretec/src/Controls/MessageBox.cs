/*
 * Shows a modal, skinned message window and returns which button was pressed. The public Show
 * overloads fill in default button captions from the StringManager and fall back to the
 * application name when no title is given. They also look up a skin icon before handing off to the
 * private Show. That method builds a MessageBoxImpl and picks its owner window. It sets the font,
 * text direction and stacking, releases mouse capture and activates the right frame. In ActiveX
 * mode, it also disables the host window around ShowDialog. The result pairs the chosen Result
 * with the state of the optional "don't ask again" box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;

namespace Talretec.Controls
{
    public sealed class MessageBox
    {
        public enum ButtonStyle
        {
            Ok = 0,
            OkCancel,
            YesNo,
            YesNoCancel,
            YesNoAllCancel,
            AbortRetryIgnore,
            RetryCancel
        }

        public enum IconStyle
        {
            None = 0,
            Information,
            Error,
            Warning,
            Question
        }

        public enum Result
        {
            None,
            Yes,
            Ok,
            No,
            Cancel,
            Abort,
            Retry,
            Ignore,
            All
        }

        /// <summary>
        /// Access-key suffixes that GetButtonCaptions appends to the localised button captions.
        /// </summary>
        public static readonly string MnemonicO = "(&O)";
        public static readonly string MnemonicC = "(&C)";
        public static readonly string MnemonicY = "(&Y)";
        public static readonly string MnemonicN = "(&N)";
        public static readonly string MnemonicA = "(&A)";
        public static readonly string MnemonicR = "(&R)";
        public static readonly string MnemonicI = "(&I)";

        /// <summary>
        /// Returns only the pressed button. The "don't ask again" option is never shown here.
        /// </summary>
        public static MessageBox.Result Show(Engine engine, string message, string title = "", ButtonStyle buttonStyle = ButtonStyle.Ok, IconStyle iconStyle = IconStyle.Information, string[] buttonCaptions = null, IntPtr? ownerHandle = null, int autoCloseSecond = 0)
        {
            if (buttonCaptions == null)
                buttonCaptions = GetButtonCaptions(engine.StringManager, buttonStyle);

            return MessageBox.Show(engine, message, string.IsNullOrEmpty(title) == true ? engine.StringManager.AppName : title, buttonStyle, (Image)MessageBox.GetIcon(engine, iconStyle), iconStyle, buttonCaptions, ownerHandle, autoCloseSecond: autoCloseSecond).Key;
        }

        /// <summary>
        /// Shows the "don't ask again" box when isShowDontAgain is true and returns its state
        /// together with the button.
        /// </summary>
        public static KeyValuePair<Result, bool> Show(Engine engine, bool isShowDontAgain, string message, string title = "", ButtonStyle buttonStyle = ButtonStyle.Ok, IconStyle iconStyle = IconStyle.Information, string[] buttonCaptions = null, IntPtr? ownerHandle = null, int autoCloseSecond = 0)
        {
            if (buttonCaptions == null)
                buttonCaptions = GetButtonCaptions(engine.StringManager, buttonStyle);

            return MessageBox.Show(engine, message, string.IsNullOrEmpty(title) == true ? engine.StringManager.AppName : title, buttonStyle, (Image)MessageBox.GetIcon(engine, iconStyle), iconStyle, buttonCaptions, ownerHandle, isShowDontAgain, autoCloseSecond);
        }

        static KeyValuePair<Result, bool> Show(
          Engine engine,
          string message,
          string title,
          ButtonStyle buttonStyle,
          Image iconImage,
          IconStyle iconStyle,
          string[] buttonCaptions,
          IntPtr? ownerHandle = null,
          bool isShowDontAgain = false,
          int autoCloseSecond = 0)
        {
            // A frame that disallows in-place dialogs suppresses the box entirely, and the caller
            // receives Cancel.
            if (engine != null && engine.FrameSite.CurrentFrame != null && engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog == false)
                return new KeyValuePair<Result, bool>(Result.Cancel, false);

            // The checkbox text comes from "IDS_DontAgain" only when requested. An empty string is
            // passed otherwise.
            MessageBoxImpl window = new MessageBoxImpl(engine, buttonStyle, isShowDontAgain ? engine.StringManager.GetString("IDS_DontAgain", false) : "", autoCloseSecond, buttonCaptions);
            window.Title = title;
            window.Message = message;
            if (iconImage != null)
                window.IconImage = iconImage.Source;

            if (engine.FrameSite.CurrentFontFamily != null)
                window.FontFamily = engine.FrameSite.CurrentFontFamily;

            window.FlowDirection = engine.FrameSite.IsRtlLayout ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight;

            // A WPF window found for the handle becomes the owner once it is loaded; before that,
            // the box is centred on screen. A native-only handle is set as the interop owner, and
            // its screen rectangle is passed as OwnerRect. Without a handle, DialogImpl.FindOwner
            // chooses the owner.
            if (ownerHandle.HasValue == true && ownerHandle.Value != IntPtr.Zero)
            {
                var ownerWindow = DialogImpl.FindWindow(ownerHandle.Value);
                if (ownerWindow != null)
                {
                    if (ownerWindow.IsLoaded == true)
                        window.Owner = ownerWindow;
                    else
                        window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                else
                {
                    var helper = new WindowInteropHelper(window);
                    helper.Owner = ownerHandle.Value;

                    if (ownerHandle != IntPtr.Zero)
                    {
                        RECT rc = new RECT();
                        NativeMethods.GetWindowRect(ownerHandle.Value, out rc);

                        window.OwnerRect = new Rect(rc.left, rc.top, rc.Width, rc.Height);
                    }
                }
            }
            else
                window.Owner = DialogImpl.FindOwner();

            if (iconStyle == MessageBox.IconStyle.Error)
            {
                // Before the frame is loaded, error boxes stay topmost so they are not hidden.
                if (engine.FrameSite.CurrentFrame == null || engine.FrameSite.CurrentFrame.IsLoaded == false)
                {
                    window.Topmost = true;
                }
                else
                {
                    // Setting Topmost on and then off brings the box to the front without leaving
                    // it above other applications.
                    window.Topmost = true;
                    window.Topmost = false;

                    if (window.Owner != null && window.Owner.IsActive == false)
                    {
                        if (window.Owner.Visibility != Visibility.Visible)
                            window.Owner.Visibility = Visibility.Visible;
                        else
                            window.Owner.Activate();
                    }
                }
            }

            IntPtr capture = NativeMethods.GetCapture();
            // Sends WM_CANCELMODE to whichever window holds the mouse capture, ending any drag or
            // tracking so the modal box receives input.
            if (capture != IntPtr.Zero)
                NativeMethods.SendMessage(capture, 0x1F /* WM_CANCELMODE */, IntPtr.Zero, IntPtr.Zero);

            var nativeFrameWindow = window.Owner as FrameWindowImpl;
            if (nativeFrameWindow != null && nativeFrameWindow.IsVisible == true)
            {
                nativeFrameWindow.Activate();
            }
            else if (engine != null && engine.FrameSite != null && engine.FrameSite.CurrentFrame != null)
            {
                var helper = new WindowInteropHelper(window);
                // The current frame is activated only when the box has no owner at all, the frame
                // is visible and inactive, and no system dialog is open on it.
                if (
                    window.Owner == null &&
                    helper.Owner == IntPtr.Zero &&
                    engine.FrameSite.CurrentFrame.IsActive == false &&
                    engine.FrameSite.GetSystemDialogHandle(engine.FrameSite.CurrentFrame) == System.IntPtr.Zero &&
                    engine.FrameSite.CurrentFrame.IsVisible() == true
                )
                    engine.FrameSite.CurrentFrame.Activate();
            }

            IntPtr ownerFrameWindowHandle = IntPtr.Zero;
            if (engine != null && engine.ActiveXMode)
            {
                var helper = new WindowInteropHelper(window);
                helper.Owner = engine.Owner;

                ownerFrameWindowHandle = engine.Owner;
                // In ActiveX mode, the host window is disabled while the box is modal and
                // re-enabled once ShowDialog returns.
                NativeMethods.EnableWindow(ownerFrameWindowHandle, false);
            }

            window.ShowDialog();


            if (engine != null && engine.ActiveXMode)
                NativeMethods.EnableWindow(ownerFrameWindowHandle, true);

            return new KeyValuePair<Result, bool>(window.Result, window.IsDontAgain);
        }

        /// <summary>
        /// Maps a style to its captions in button order. For example, YesNoCancel gives IDS_Yes +
        /// "(&amp;Y)", IDS_No + "(&amp;N)" and IDS_Cancel + "(&amp;C)". An unlisted style gives
        /// null.
        /// </summary>
        static string[] GetButtonCaptions(StringManager stringManager, MessageBox.ButtonStyle buttonStyle)
        {
            if (buttonStyle == ButtonStyle.Ok)
                return new string[] { (stringManager.GetString("IDS_Ok") + MessageBox.MnemonicY) };
            else if (buttonStyle == MessageBox.ButtonStyle.OkCancel)
                return new string[] { (stringManager.GetString("IDS_Ok") + MnemonicY), (stringManager.GetString("IDS_Cancel") + MnemonicN) };
            else if (buttonStyle == MessageBox.ButtonStyle.YesNo)
                return new string[] { (stringManager.GetString("IDS_Yes") + MnemonicY), (stringManager.GetString("IDS_No") + MnemonicN) };
            else if (buttonStyle == MessageBox.ButtonStyle.YesNoCancel)
                return new string[] { (stringManager.GetString("IDS_Yes") + MnemonicY), (stringManager.GetString("IDS_No") + MnemonicN), (stringManager.GetString("IDS_Cancel") + MnemonicC) };
            else if (buttonStyle == MessageBox.ButtonStyle.YesNoAllCancel)
                return new string[] { (stringManager.GetString("IDS_Yes") + MnemonicY), (stringManager.GetString("IDS_No") + MnemonicN), (stringManager.GetString("IDS_All") + MnemonicA), (stringManager.GetString("IDS_Cancel") + MnemonicC) };
            else if (buttonStyle == MessageBox.ButtonStyle.AbortRetryIgnore)
                return new string[] { (stringManager.GetString("IDS_Abort") + MnemonicA), (stringManager.GetString("IDS_Retry") + MnemonicR), (stringManager.GetString("IDS_Ignore") + MnemonicI) };
            else if (buttonStyle == MessageBox.ButtonStyle.RetryCancel)
                return new string[] { (stringManager.GetString("IDS_Retry") + MnemonicR), (stringManager.GetString("IDS_Cancel") + MnemonicN) };
            else
                return null;
        }

        static Image GetIcon(Engine engine, IconStyle style)
        {
            // No icon means a null Image, so the private Show leaves IconImage unset.
            if (style == IconStyle.None)
                return null;

            string key = null;
            if (style == IconStyle.Information)
                key = "_MessageBox.Infomation";
            else if (style == IconStyle.Error)
                key = "_MessageBox.Stop";
            else if (style == IconStyle.Warning)
                key = "_MessageBox.Warning";
            else if (style == IconStyle.Question)
                key = "_MessageBox.Question";

            // Wraps the skin resource directly. If the entry is not an ImageSource, the Image is
            // created with a null Source and is invalid.
            return new Image(engine, engine.SkinManager.Dic[key] as System.Windows.Media.ImageSource);
        }
    }
}
