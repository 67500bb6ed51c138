/*
 * Gives host modules one remotable entry point into an Engine-backed UI layer. It covers localized
 * strings, skin resources, message boxes, toasts, tooltips, progress dialogs, popup menus, smart
 * tags, OLE frame flags, and option values kept in IniManager files. Almost every call reads the
 * Engine set by Init, so the constructor and then Init (or InitOptionInfo for options alone) must
 * run before those calls. Shared state is the option, custom and asset IniManagers, the registry
 * of running progress dialogs, one tooltip delay timer, and the nested dispatcher frame of a modal
 * popup menu. A pair of splash callbacks, when both are set, is hidden and restored around plain
 * message boxes and progress updates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Talretec.Controls.Manager;
using ExtendToolTip = Talretec.Controls.Native.ExtendToolTip;
using UnitType = Talretec.Controls.UnitType;
using FrameWindow = Talretec.Controls.Views.FrameWindow;

namespace Talretec.Controls {
	public class Framework : MarshalByRefObject, TalretecBaseModule.IStringSiteCli, TalretecOfficeModule.IOfficeFrameworkSiteCli {
		/// <summary>
		/// Hide callback set by SettingAppSplashDelegate; it is invoked only when the restore
		/// callback is also non-null, so the two always run as a pair.
		/// </summary>
		private AppSplashHideDelegate appSplashHide = null;
		public AppSplashHideDelegate AppSplashHide { get { return appSplashHide; } }

		private AppSplashRestoreDelegate appSplashRestore = null;
		public AppSplashRestoreDelegate AppSplashRestore { get { return appSplashRestore; } }
		
		/// <summary>
		/// Parameterless callbacks the host supplies to hide and then restore its splash display
		/// while a dialog needs the screen.
		/// </summary>
		public delegate void AppSplashHideDelegate();
		public delegate void AppSplashRestoreDelegate();

		/// <summary>
		/// Running progress dialogs keyed by the id from CreateNewProgressId; an entry exists only
		/// while the ProgressDlg call that created it is still executing.
		/// </summary>
		private Dictionary<int, ProgressDlg> progressDlgs;
		/// <summary>
		/// One timer shared by both ShowToolTip variants; its Tag carries the tooltip that the next
		/// tick should open.
		/// </summary>
		private DispatcherTimer toolTipTimer;

		/// <summary>
		/// Passing null for either argument disables both callbacks, because every caller checks
		/// hide and restore together.
		/// </summary>
		public void SettingAppSplashDelegate(AppSplashHideDelegate hide, AppSplashRestoreDelegate restore)
		{
			this.appSplashHide = hide;
			this.appSplashRestore = restore;
		}

		public void RemoveAppSplashDelegate()
		{
			this.appSplashHide = null;
			this.appSplashRestore = null;
		}

		/// <summary>
		/// A null lease means .NET remoting never expires this object, so a remote host can keep
		/// calling it for the life of the process.
		/// </summary>
		public override object InitializeLifetimeService() {
			return null;
		}

		/// <summary>
		/// Assigned only by Init; most members dereference it without a null check, so calling them
		/// first throws NullReferenceException.
		/// </summary>
		public Engine Engine {
			get;
			private set;
		}

		/// <summary>
		/// Created by whichever of Init or InitOptionInfo runs first; later calls keep the existing
		/// instance and its path.
		/// </summary>
		private IniManager OptionInfo {
			get;
			set;
		}
		private IniManager CustomInfo {
			get;
			set;
		}
		/// <summary>
		/// Replaced on each successful LoadAssetInfo and nulled by ClearAssetInfo; the asset
		/// getters return 0 or "" while it is null.
		/// </summary>
		private IniManager AssetInfo {
			get;
			set;
		}

		/// <summary>
		/// Button set codes occupy the low four bits of a type value and are read by GetButtonStyle
		/// through mask 0xf; combine one with an icon code by OR.
		/// </summary>
		public const int MB_OK = 0;
		public const int MB_OKCANCEL = 0x01;
		public const int MB_ABORTRETRYIGNORE = 0x02;
		public const int MB_YESNOCANCEL = 0x03;
		public const int MB_YESNO = 0x04;
		public const int MB_RETRYCANCEL = 0x05;
		public const int MB_YESNOALLCANCEL = 0x06;

		/// <summary>
		/// Icon codes occupy bits 4 to 7 and are read by GetIconStyle through mask 0xf0; for
		/// example MB_YESNO | MB_ICONQUESTION is 0x24, giving YesNo buttons with a question icon.
		/// </summary>
		public const int MB_ICONERROR = 0x10;
		public const int MB_ICONQUESTION = 0x20;
		public const int MB_ICONWARNING = 0x30;
		public const int MB_ICONINFORMATION = 0x40;

		/// <summary>
		/// Return codes of every ShowMessageBox overload; the MessageBox result is translated into
		/// these at the end of the main overload.
		/// </summary>
		public const int IDOK = 1;
		public const int IDCANCEL = 2;
		public const int IDABORT = 3;
		public const int IDRETRY = 4;
		public const int IDIGNORE = 5;
		public const int IDYES = 6;
		public const int IDNO = 7;
		public const int IDALL = 8;

		public const string MelteVanStandard = "9";
		public const string MelteVanPremium = "10";

		/// <summary>
		/// Only allocates the dialog registry and timer; Engine and the IniManagers stay null until
		/// Init.
		/// </summary>
		public Framework() : base() {
			progressDlgs = new Dictionary<int, ProgressDlg>();
			toolTipTimer = new DispatcherTimer();
		}

		/// <summary>
		/// Must run once before most other members; it stores the engine, seeds the user option
		/// file, and opens the option and custom stores.
		/// </summary>
		public void Init(Engine engine) {

			this.Engine = engine;

			// The shipped default option file is copied only when the user copy is missing, so an
			// existing user file is never overwritten and File.Copy cannot hit an existing target.
			if (false == System.IO.File.Exists(this.Engine.PathManager.OptionInfoPath) &&
				true == System.IO.File.Exists(this.Engine.PathManager.DefaultOptionInfoPath)) {
				string folder = System.IO.Path.GetDirectoryName(this.Engine.PathManager.OptionInfoPath);
				// The user option folder may not exist on first run, and File.Copy needs the
				// target directory in place.
				if (false == System.IO.Directory.Exists(folder)) {
					System.IO.Directory.CreateDirectory(folder);
				}
				System.IO.File.Copy(this.Engine.PathManager.DefaultOptionInfoPath, this.Engine.PathManager.OptionInfoPath);
			}

			// A store already opened by InitOptionInfo is kept, so its version-specific path wins
			// over the engine's option path.
			if (this.OptionInfo == null) {
				this.OptionInfo = new IniManager(this.Engine.PathManager.OptionInfoPath, true);
			}			
			if (this.CustomInfo == null) {
				this.CustomInfo = new IniManager(this.Engine, this.Engine.PathManager.CustomInfoPath, this.Engine.PathManager.CustomInfoName, true);
			}
		}

		/// <summary>
		/// Opens options from a versioned path through the static PathManager.GetOptionInfoPath, so
		/// it works before Init and without an Engine.
		/// </summary>
		public void InitOptionInfo(string versionName) {
			if (this.OptionInfo == null) {
				this.OptionInfo = new IniManager(PathManager.GetOptionInfoPath(versionName), true);
			}
		}

		public virtual string GetString(string key) {
			return this.Engine.StringManager.GetString(key);
		}

		/// <summary>
		/// Base implementation has no path table and returns ""; overrides can supply one.
		/// </summary>
		public virtual string GetPathName(string key) {
			return "";
		}

		/// <summary>
		/// Base implementation returns IntPtr.Zero, meaning no bitmap handle.
		/// </summary>
		public virtual IntPtr GetBitmap(string path) {
			return IntPtr.Zero;
		}

		/// <summary>
		/// A missing key yields opaque black (A=0xff, R=G=B=0). A SolidColorBrush resource yields
		/// its Color; any other value must itself be a boxed Color for the final cast.
		/// </summary>
		public virtual Color GetColor(string key) {		
			if (false == this.Engine.SkinManager.Dic.Contains(key)) {
				return Color.FromArgb(0xff, 0x00, 0x00, 0x00);
			}
			if ((this.Engine.SkinManager.Dic[key] as SolidColorBrush) != null) {
				return (this.Engine.SkinManager.Dic[key] as SolidColorBrush).Color;
			}
			// 리턴 타입과 실제 반환 타입의 다름으로 인상 색이 안나타남.
			return (Color)this.Engine.SkinManager.Dic[key];
		}

		/// <summary>
		/// Reads the fixed skin key "B1" and, unlike GetColor, does not unwrap brushes, so that
		/// resource must be stored as a Color.
		/// </summary>
		public Color GetListBackgroundColor() {
			if (false == this.Engine.SkinManager.Dic.Contains("B1")) {
				return Color.FromArgb(0xff, 0x00, 0x00, 0x00);
			}
			return (Color)this.Engine.SkinManager.Dic["B1"];
		}

		/// <summary>
		/// Margins and paddings share the Thickness lookup; a missing key gives a zero thickness on
		/// all four sides.
		/// </summary>
		public Thickness GetMargin(string key) {
			return GetThickness(key);
		}

		public Thickness GetPadding(string key) {
			return GetThickness(key);
		}

		/// <summary>
		/// The resource under the key must be a boxed Thickness; only a missing key is handled, by
		/// returning zero thickness.
		/// </summary>
		public Thickness GetThickness(string key) {
			if (false == this.Engine.SkinManager.Dic.Contains(key)) {
				return new Thickness(0, 0, 0, 0);
			}
			return (Thickness)this.Engine.SkinManager.Dic[key];
		}

		/// <summary>
		/// A missing key returns zero radius on every corner; a present one must be a boxed
		/// CornerRadius.
		/// </summary>
		public CornerRadius GetCornerRadius(string key) {
			if (false == this.Engine.SkinManager.Dic.Contains(key)) {
				return new CornerRadius(0, 0, 0, 0);
			}
			return (CornerRadius)this.Engine.SkinManager.Dic[key];
		}

		/// <summary>
		/// Goes through GetDouble, so a missing opacity key yields 0, which in WPF means fully
		/// transparent.
		/// </summary>
		public double GetOpacity(string key) {
			return GetDouble(key);
		}

		/// <summary>
		/// The resource must be a boxed double; an integer-typed resource would not unbox to
		/// double.
		/// </summary>
		public double GetDouble(string key) {
			if (false == this.Engine.SkinManager.Dic.Contains(key)) {
				return 0;
			}
			return (double)this.Engine.SkinManager.Dic[key];
		}

		/// <summary>
		/// Font names and image paths are plain skin strings; a missing key gives "".
		/// </summary>
		public string GetFontName(string key) {
			return GetSkinString(key);
		}

		public string GetImagePathName(string key) {
			return GetSkinString(key);
		}

		public string GetSkinString(string key) {
			if (false == this.Engine.SkinManager.Dic.Contains(key)) {
				return "";
			}
			return (string)this.Engine.SkinManager.Dic[key];
		}

		/// <summary>
		/// Each shorter overload fills in MB_OK, no owner, no auto-close and finally an empty
		/// dontAgainKey, so every call ends in the six-argument version.
		/// </summary>
		public int ShowMessageBox(string msg) {
			return ShowMessageBox(msg, "", MB_OK, null, 0);
		}
		public int ShowMessageBox(string msg, string title) {
			return ShowMessageBox(msg, title, MB_OK, null, 0);
		}
		public int ShowMessageBox(string msg, string title, int type) {
			return ShowMessageBox(msg, title, type, null, 0);
		}
		public int ShowMessageBox(string msg, string title, int type, IntPtr? owner) {
			return ShowMessageBox(msg, title, type, owner, 0);
		}

		public int ShowMessageBox(string msg, string title, int type, IntPtr? owner, int autoCloseSecond)
		{
			return ShowMessageBox(msg, title, type, owner, autoCloseSecond, "");
		}

		/// <summary>
		/// Main message box path. It splits custom button captions off the message, optionally
		/// skips the dialog by a remembered "don't ask again" choice, and maps the dialog result
		/// onto the ID constants.
		/// </summary>
		public int ShowMessageBox(string msg, string title, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			// Null or empty titles fall back to the application name from StringManager.
			if (string.IsNullOrEmpty(title)) {
				title = this.Engine.StringManager.AppName;
			}
			string[] btnNames = null;
			string[] separator = new string[] { "\t" };
			// msg must not be null because Split is called on it. Tabs separate the text from
			// custom button captions: "Save?\tKeep\tDrop" gives msg "Save?" and btnNames
			// ["Keep","Drop"].
			string[] msgParts = msg.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			// With one part, or none, btnNames stays null and msg is left untouched, including any
			// stray tab, so the dialog uses its default captions.
			if (1 < msgParts.Length) {
				btnNames = new string[msgParts.Length - 1];
				bool first = true;
				int n = 0;
				// Empty parts were already removed, so with a leading tab ("\tA\tB") the first
				// non-empty part "A" becomes the message and only "B" is a button.
				foreach (string msgPart in msgParts) {
					if (true == first) {
						first = false;
						msg = msgPart;
					}
					else {
						btnNames[n++] = msgPart;
					}
				}
			}
			MessageBox.Result result;
			MessageBox.ButtonStyle buttonStyle = GetButtonStyle(type);
			// A non-empty dontAgainKey switches to the checkbox variant of the dialog; the choice
			// is persisted in the file at DialogPath under the app name and group "DontAgain".
			bool isCheckDontAgain = string.IsNullOrEmpty(dontAgainKey) ? false : true;
			if (isCheckDontAgain) {
				// The dialog file is opened anew on each call, so an entry written by an earlier
				// call is seen here.
				IniManager dialogIni = new IniManager(this.Engine.PathManager.DialogPath, false);
				var dontAgainEntry = dialogIni.GetElement(this.Engine.PathManager.AppName, "DontAgain", dontAgainKey, false);
				// A stored entry skips the dialog entirely and returns the first button of the
				// style: IDOK for Ok and OkCancel, IDYES for every Yes variant, IDABORT for
				// AbortRetryIgnore, and IDRETRY for RetryCancel.
				if (null != dontAgainEntry) {
					switch (buttonStyle) {
						case MessageBox.ButtonStyle.Ok: return Framework.IDOK;
						case MessageBox.ButtonStyle.OkCancel: return Framework.IDOK;
						case MessageBox.ButtonStyle.YesNo: return Framework.IDYES;
						case MessageBox.ButtonStyle.YesNoCancel: return Framework.IDYES;
						case MessageBox.ButtonStyle.YesNoAllCancel: return Framework.IDYES;
						case MessageBox.ButtonStyle.AbortRetryIgnore: return Framework.IDABORT;
						case MessageBox.ButtonStyle.RetryCancel: return Framework.IDRETRY;
						default: return Framework.IDOK;
					}
				}
				// The pair holds the clicked result and whether the "don't show again" box was
				// ticked.
				KeyValuePair<MessageBox.Result, bool> pair =  MessageBox.Show(this.Engine, isCheckDontAgain, msg, title, buttonStyle, GetIconStyle(type), btnNames, owner, autoCloseSecond);
				result = pair.Key;
				if (true == pair.Value) {
					// The store is locked and the key checked again before adding, so one key
					// keeps a single entry even if it was written after the first read.
					dialogIni.Lock();
					if (null == dialogIni.GetElement(this.Engine.PathManager.AppName, "DontAgain", dontAgainKey, false)) {
						dialogIni.AddElement(this.Engine.PathManager.AppName, "DontAgain", dontAgainKey, false);
					}
					dialogIni.Unlock();
				}
			}
			else {
				// Shows timer의 경우 표시 일시정지 및 재시작
				if ((AppSplashHide != null) && (AppSplashRestore != null)) {
					AppSplashHide.Invoke();
				}
				// The splash is restored after the box returns, whatever button closed it; with
				// only one callback set, neither runs.
				result = MessageBox.Show(this.Engine, msg, title, buttonStyle, GetIconStyle(type), btnNames, owner, autoCloseSecond);
				if ((AppSplashHide != null) && (AppSplashRestore != null)) {
					AppSplashRestore.Invoke();
				}
			}
			// Any result outside the listed cases, such as one not mapped here, is reported as
			// IDCANCEL.
			switch (result) {
				case MessageBox.Result.Ok: return Framework.IDOK;
				case MessageBox.Result.Cancel: return Framework.IDCANCEL;
				case MessageBox.Result.Yes: return Framework.IDYES;
				case MessageBox.Result.No: return Framework.IDNO;
				case MessageBox.Result.All: return Framework.IDALL;
				case MessageBox.Result.Abort: return Framework.IDABORT;
				case MessageBox.Result.Retry: return Framework.IDRETRY;
				case MessageBox.Result.Ignore: return Framework.IDIGNORE;
				default: return Framework.IDCANCEL;
			}
		}

		/// <summary>
		/// Key-based overloads resolve the message through StringManager. An empty titleKey passes
		/// "" on, so the main overload substitutes the application name.
		/// </summary>
		public int ShowMessageBoxUsingKey(string msgKey) {
			return ShowMessageBoxUsingKey(msgKey, "", MB_OK, null, 0);
		}
		public int ShowMessageBoxUsingKey(string msgKey, string titleKey) {
			return ShowMessageBoxUsingKey(msgKey, titleKey, MB_OK, null, 0);
		}
		public int ShowMessageBoxUsingKey(string msgKey, string titleKey, int type) {
			return ShowMessageBoxUsingKey(msgKey, titleKey, type, null, 0);
		}
		public int ShowMessageBoxUsingKey(string msgKey, string titleKey, int type, IntPtr? owner) {
			return ShowMessageBoxUsingKey(msgKey, titleKey, type, owner, 0);
		}
		public int ShowMessageBoxUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond)
		{
			return ShowMessageBoxUsingKey(msgKey, titleKey, type, owner, autoCloseSecond, "");
		}
		/// <summary>
		/// The title key is only resolved when non-empty; the resolved strings then take the same
		/// path as ShowMessageBox.
		/// </summary>
		public int ShowMessageBoxUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			return ShowMessageBox(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
		}

		/// <summary>
		/// Error overloads default like ShowMessageBox and add MB_ICONERROR to the type in the last
		/// step.
		/// </summary>
		public int ErrorMessage(string msg) {
			return ErrorMessage(msg, "", MB_OK, null, 0);
		}
		public int ErrorMessage(string msg, string title) {
			return ErrorMessage(msg, title, MB_OK, null, 0);
		}
		public int ErrorMessage(string msg, string title, int type) {
			return ErrorMessage(msg, title, type, null, 0);
		}
		public int ErrorMessage(string msg, string title, int type, IntPtr? owner) {
			return ErrorMessage(msg, title, type, owner, 0);
		}
		public int ErrorMessage(string msg, string title, int type, IntPtr? owner, int autoCloseSecond)
		{
			return ErrorMessage(msg, title, type, owner, autoCloseSecond, "");
		}
		public int ErrorMessage(string msg, string title, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			// OR keeps icon bits the caller already set: MB_ICONWARNING (0x30) | MB_ICONERROR
			// (0x10) is still 0x30, so a warning icon wins.
			return ShowMessageBox(msg, title, type | MB_ICONERROR, owner, autoCloseSecond, dontAgainKey);
		}

		public int ErrorMessageUsingKey(string msgKey) {
			return ErrorMessageUsingKey(msgKey, "", MB_OK, null, 0);
		}
		public int ErrorMessageUsingKey(string msgKey, string titleKey) {
			return ErrorMessageUsingKey(msgKey, titleKey, MB_OK, null, 0);
		}
		public int ErrorMessageUsingKey(string msgKey, string titleKey, int type) {
			return ErrorMessageUsingKey(msgKey, titleKey, type, null, 0);
		}
		public int ErrorMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner) {
			return ErrorMessageUsingKey(msgKey, titleKey, type, owner, 0);
		}
		public int ErrorMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond) {
			return ErrorMessageUsingKey(msgKey, titleKey, type, owner, autoCloseSecond, "");
		}
		public int ErrorMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			return ErrorMessage(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
		}

		/// <summary>
		/// Warning overloads add MB_ICONWARNING; because 0x30 includes the bits of 0x10 and 0x20,
		/// the result is always the warning icon.
		/// </summary>
		public int WarningMessage(string msg) {
			return WarningMessage(msg, "", MB_OK, null, 0);
		}
		public int WarningMessage(string msg, string title) {
			return WarningMessage(msg, title, MB_OK, null, 0);
		}
		public int WarningMessage(string msg, string title, int type) {
			return WarningMessage(msg, title, type, null, 0);
		}
		public int WarningMessage(string msg, string title, int type, IntPtr? owner) {
			return WarningMessage(msg, title, type, owner, 0);
		}
		public int WarningMessage(string msg, string title, int type, IntPtr? owner, int autoCloseSecond)
		{
			return WarningMessage(msg, title, type, owner, autoCloseSecond, "");
		}
		public int WarningMessage(string msg, string title, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			// Example: MB_YESNO | MB_ICONWARNING = 0x34, giving YesNo buttons with the warning
			// icon.
			return ShowMessageBox(msg, title, type | MB_ICONWARNING, owner, autoCloseSecond, dontAgainKey);
		}

		public int WarningMessageUsingKey(string msgKey) {
			return WarningMessageUsingKey(msgKey, "", MB_OK, null, 0);
		}
		public int WarningMessageUsingKey(string msgKey, string titleKey) {
			return WarningMessageUsingKey(msgKey, titleKey, MB_OK, null, 0);
		}
		public int WarningMessageUsingKey(string msgKey, string titleKey, int type) {
			return WarningMessageUsingKey(msgKey, titleKey, type, null, 0);
		}
		public int WarningMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner) {
			return WarningMessageUsingKey(msgKey, titleKey, type, owner, 0);
		}
		public int WarningMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond) {
			return WarningMessageUsingKey(msgKey, titleKey, type, owner, autoCloseSecond, "");
		}
		public int WarningMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			return WarningMessage(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
		}

		/// <summary>
		/// Info overloads add MB_ICONINFORMATION to the caller's type before showing.
		/// </summary>
		public int InfoMessage(string msg) {
			return InfoMessage(msg, "", MB_OK, null, 0);
		}
		public int InfoMessage(string msg, string title) {
			return InfoMessage(msg, title, MB_OK, null, 0);
		}
		public int InfoMessage(string msg, string title, int type) {
			return InfoMessage(msg, title, type, null, 0);
		}
		public int InfoMessage(string msg, string title, int type, IntPtr? owner) {
			return InfoMessage(msg, title, type, owner, 0);
		}
		public int InfoMessage(string msg, string title, int type, IntPtr? owner, int autoCloseSecond)
		{
			return InfoMessage(msg, title, type, owner, autoCloseSecond, "");
		}
		public int InfoMessage(string msg, string title, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			// Mixing with another icon changes the icon: 0x40 | MB_ICONQUESTION (0x20) = 0x60,
			// which GetIconStyle does not match, so no icon is shown.
			return ShowMessageBox(msg, title, type | MB_ICONINFORMATION, owner, autoCloseSecond, dontAgainKey);
		}

		public int InfoMessageUsingKey(string msgKey) {
			return InfoMessageUsingKey(msgKey, "", MB_OK, null, 0);
		}
		public int InfoMessageUsingKey(string msgKey, string titleKey) {
			return InfoMessageUsingKey(msgKey, titleKey, MB_OK, null, 0);
		}
		public int InfoMessageUsingKey(string msgKey, string titleKey, int type) {
			return InfoMessageUsingKey(msgKey, titleKey, type, null, 0);
		}
		public int InfoMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner) {
			return InfoMessageUsingKey(msgKey, titleKey, type, owner, 0);
		}
		public int InfoMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond) {
			return InfoMessageUsingKey(msgKey, titleKey, type, owner, autoCloseSecond, "");
		}
		public int InfoMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey) {
			return InfoMessage(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
		}

		/// <summary>
		/// Toasts go to the current frame; with no current frame the call silently does nothing.
		/// </summary>
		public void Toast(string msg) {
			Toast(msg, false);
		}
		public void Toast(string msg, bool hasClose) {
			if (this.Engine.FrameSite.CurrentFrame == null) return;
			this.Engine.FrameSite.CurrentFrame.ShowToast(msg, hasClose);
		}

		public void ToastUsingKey(string msgKey) {
			ToastUsingKey(msgKey, false);
		}
		/// <summary>
		/// The key is resolved through StringManager and then shown like a plain toast.
		/// </summary>
		public void ToastUsingKey(string msgKey, bool hasClose) {
			Toast(this.Engine.StringManager.GetString(msgKey), hasClose);
		}

		public void ToastUsingRect(Rect workingRect, string msg) {
			ToastUsingRect(workingRect, msg, false);
		}
		/// <summary>
		/// Same as Toast, but the frame positions the toast within the given rectangle.
		/// </summary>
		public void ToastUsingRect(Rect workingRect, string msg, bool hasClose)
		{
			if (this.Engine.FrameSite.CurrentFrame == null) return;
			this.Engine.FrameSite.CurrentFrame.ShowToastUsingRect(workingRect, msg, hasClose);
		}

		/// <summary>
		/// Shorter overloads default to no title and a zero delay.
		/// </summary>
		public void ShowToolTip(int screenX, int screenY, string msg) {
			ShowToolTip(screenX, screenY, msg, null);
		}

		public void ShowToolTip(int screenX, int screenY, string msg, string title) {
			ShowToolTip(screenX, screenY, msg, title, 0);
		}

		/// <summary>
		/// Reuses the tooltip attached to the current frame's native view, or creates and attaches
		/// one. The call moves it to an absolute screen point and, if it is not already open,
		/// schedules it to open after the given delay.
		/// </summary>
		public void ShowToolTip(int screenX, int screenY, string msg, string title, int milliseconds) {
			if (this.Engine.FrameSite.CurrentFrame == null) return;

			ExtendToolTip nativeToolTip = this.Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip as ExtendToolTip;
			if (nativeToolTip == null) {
				nativeToolTip = new ExtendToolTip();
				this.Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip = nativeToolTip;
			}
			nativeToolTip.Title = title;
			nativeToolTip.Content = msg;
			// Callers pass device pixels; WPF placement offsets are in device-independent units,
			// so the point is converted first.
			Point point = CoordinateUtil.PixelPointToDipPoint(new Point(screenX, screenY));
			nativeToolTip.Placement = PlacementMode.Absolute;
			nativeToolTip.HorizontalOffset = point.X;
			nativeToolTip.VerticalOffset = point.Y;

			// An already open tooltip only gets its new text and position; the timer is not
			// touched.
			if (false == nativeToolTip.IsOpen)
			{
				this.toolTipTimer.Stop();
				// A delay of 0 still defers opening to the timer tick instead of opening here.
				this.toolTipTimer.Interval = new TimeSpan(0, 0, 0, 0, milliseconds);
				this.toolTipTimer.Tick += new EventHandler(toolTipTimer_Tick);
				this.toolTipTimer.Start();
				// Setting Tag after Start is enough because DispatcherTimer ticks run on the
				// dispatcher, after the current call has returned.
				this.toolTipTimer.Tag = nativeToolTip;
			}
		}

		/// <summary>
		/// Opens the tooltip left in Tag, then clears Tag and stops the timer, so each request
		/// opens once; a tick with an empty Tag only stops the timer.
		/// </summary>
		private void toolTipTimer_Tick(object sender, EventArgs e) {
			if (this.toolTipTimer != null) {
				var nativeToolTip = this.toolTipTimer.Tag as ExtendToolTip;
				if (nativeToolTip != null)
				{
					nativeToolTip.IsOpen = true;
					this.toolTipTimer.Tag = null;
				}
				this.toolTipTimer.Stop();
			}
		}

		/// <summary>
		/// Shorter overloads default to no title and a zero delay.
		/// </summary>
		public void ShowToolTipUsingRect(Rect screenRect, PlacementStyle placementStyle, string msg) {
			ShowToolTipUsingRect(screenRect, placementStyle, msg, null);
		}

		public void ShowToolTipUsingRect(Rect screenRect, PlacementStyle placementStyle, string msg, string title) {
			ShowToolTipUsingRect(screenRect, placementStyle, msg, title, 0);
		}

		/// <summary>
		/// Places the tooltip beside a screen rectangle rather than at a point, limits its width to
		/// 600, and nudges it 5 units away from the rectangle on the chosen side.
		/// </summary>
		public void ShowToolTipUsingRect(Rect screenRect, PlacementStyle placementStyle, string msg, string title, int milliseconds) {
			if (this.Engine.FrameSite.CurrentFrame == null) return;

			ExtendToolTip nativeToolTip = this.Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip as ExtendToolTip;
			if (nativeToolTip == null) {
				nativeToolTip = new ExtendToolTip();
				this.Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip = nativeToolTip;
			}
			nativeToolTip.Title = title;
			nativeToolTip.Content = msg;
			nativeToolTip.PlacementRectangle = screenRect;
			nativeToolTip.MaxWidth = 600;

			// Only the offset on the chosen axis is written; the other axis keeps whatever value a
			// reused tooltip already held.
			switch (placementStyle) {
				case PlacementStyle.Left:
					nativeToolTip.HorizontalOffset = -5;
					break;

				case PlacementStyle.Top:
					nativeToolTip.VerticalOffset = -5;
					break;

				case PlacementStyle.Right:
					nativeToolTip.HorizontalOffset = 5;
					break;
					 
				case PlacementStyle.Bottom:
					nativeToolTip.VerticalOffset = 5;
					break;
			}

			// PlacementStyle is cast straight to PlacementMode, so its numeric values must equal
			// the matching PlacementMode members.
			nativeToolTip.Placement = (System.Windows.Controls.Primitives.PlacementMode)placementStyle;


			if (false == nativeToolTip.IsOpen)
			{
				this.toolTipTimer.Stop();
				this.toolTipTimer.Interval = new TimeSpan(0, 0, 0, 0, milliseconds);
				this.toolTipTimer.Tick += new EventHandler(toolTipTimer_Tick);
				this.toolTipTimer.Start();
				this.toolTipTimer.Tag = nativeToolTip;
			}
		}

		/// <summary>
		/// Cancels any pending open, then closes, disposes and detaches the tooltip of every frame,
		/// so the next ShowToolTip builds a fresh one.
		/// </summary>
		public void HideToolTip() {
			this.toolTipTimer.Stop();
			foreach(var pair in this.Engine.FrameSite.Frames)
			{
				ExtendToolTip nativeToolTip = pair.Value.GetNativeImpl().ToolTip as ExtendToolTip;
				if (nativeToolTip!=null)
				{
					nativeToolTip.IsOpen = false;
					nativeToolTip.Dispose();
					pair.Value.GetNativeImpl().ToolTip = null;
				}
			}
		}

		/// <summary>
		/// Passes status text and a value to one frame; a missing frame site, an empty frame map or
		/// an unknown id makes it a silent no-op.
		/// </summary>
		public void ProgressStatus(string frameId, string msg, int val) {
			if (this.Engine.FrameSite == null || this.Engine.FrameSite.Frames == null) {
				return;
			}
			if (this.Engine.FrameSite.Frames.Count == 0) {
				return;
			}
			FrameWindow frame = null;
			this.Engine.FrameSite.Frames.TryGetValue(frameId, out frame);
			if (frame == null) {
				return;
			}
			frame.SetProgress(msg, val);
      }
		/// <summary>
		/// Shorter overloads pass a null site and no delayed show, so they are only usable for
		/// updates with an existing id, not for creation with -1.
		/// </summary>
		public bool ProgressDlg(int progressId, string msg, string title, int val) {
			return ProgressDlg(progressId, msg, title, val, null, false);
		}

		public bool ProgressDlg(int progressId, string msg, string title, int val, ProgressDlg.IProgressEngineSite progressEngineSite)
		{			
			return ProgressDlg(progressId, msg, title, val, progressEngineSite, false);
		}

		/// <summary>
		/// progressId -1 creates a dialog, registers it, reads its Result, then disposes and
		/// unregisters it, returning that Result. Any other id updates a registered dialog and
		/// returns true, or returns false if the id is not registered.
		/// </summary>
		public bool ProgressDlg(int progressId, string msg, string title, int val, ProgressDlg.IProgressEngineSite progressEngineSite, bool isDelayShow)
		{
			if (progressId == -1) {
				int id = CreateNewProgressId();
				// The site must be non-null here: the new id is written to it, so the host can
				// address this dialog in later update calls.
				progressEngineSite.Id = id;
				ProgressDlg progress = new ProgressDlg(this.Engine, id, val, progressEngineSite, isDelayShow);

				// A null or empty title falls back to the application name, both on creation and
				// on every update.
				progress.Title = string.IsNullOrEmpty(title) ? this.Engine.StringManager.AppName : title;
				progress.Message = msg;
				progressDlgs.Add(id, progress);
				progress.Value = val;

				// The dialog stays registered until after Result is read, so update calls with its
				// id succeed only while this call is still running.
				bool progressResult = progress.Result;

				progressDlgs[id].Dispose();
				progressDlgs.Remove(id);

				return progressResult;
			}
			else {
				ProgressDlg progress = null;
				if (progressDlgs.TryGetValue(progressId, out progress)) {
					progress.Title = string.IsNullOrEmpty(title) ? this.Engine.StringManager.AppName : title;
					progress.Message = msg;
					// Shows timer의 경우 표시 일시정지 및 재시작
					if ((AppSplashHide != null) && (AppSplashRestore != null)) {
						AppSplashHide.Invoke();
					}
					progress.Value = val;
					if ((AppSplashHide != null) && (AppSplashRestore != null)) {
						AppSplashRestore.Invoke();
					}
				}
				else {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Both keys are always resolved; if the resolved title is null or empty, ProgressDlg still
		/// falls back to the application name.
		/// </summary>
		public bool ProgressDlgUsingKey(int progressId, string msgKey, string titleKey, int val)
		{
			return ProgressDlgUsingKey(progressId, msgKey, titleKey, val, null, false);
		}

		public bool ProgressDlgUsingKey(int progressId, string msgKey, string titleKey, int val, ProgressDlg.IProgressEngineSite progressEngineSite)
		{
			return ProgressDlgUsingKey(progressId, msgKey, titleKey, val, progressEngineSite, false);
		}

		public bool ProgressDlgUsingKey(int progressId, string msgKey, string titleKey, int val, ProgressDlg.IProgressEngineSite progressEngineSite, bool isDelayShow)
		{
			return ProgressDlg(progressId, this.Engine.StringManager.GetString(msgKey), this.Engine.StringManager.GetString(titleKey), val, progressEngineSite, isDelayShow);
		}

		/// <summary>
		/// Returns one more than the largest Id among registered dialogs: with none registered it
		/// returns 1, and with Ids 1 and 3 it returns 4, so it never returns -1.
		/// </summary>
		private int CreateNewProgressId() {
			int maxId = 0;

			foreach (KeyValuePair<int, ProgressDlg> progress in progressDlgs) {
				if (maxId < progress.Value.Id) {
					maxId = progress.Value.Id;
				}
			}

			return maxId + 1;
		}

		/// <summary>
		/// Example: type 0x24 masks to 4 and gives YesNo; low-nibble values 7 to 15 fall to the
		/// default Ok.
		/// </summary>
		private static MessageBox.ButtonStyle GetButtonStyle(int type) {
			MessageBox.ButtonStyle style = MessageBox.ButtonStyle.Ok;
			switch (type & 0xf) {
				case MB_OK:
					style = MessageBox.ButtonStyle.Ok;
					break;
				case MB_OKCANCEL:
					style = MessageBox.ButtonStyle.OkCancel;
					break;
				case MB_ABORTRETRYIGNORE:
					style = MessageBox.ButtonStyle.AbortRetryIgnore;
					break;
				case MB_YESNOCANCEL:
					style = MessageBox.ButtonStyle.YesNoCancel;
					break;
				case MB_YESNO:
					style = MessageBox.ButtonStyle.YesNo;
					break;
				case MB_RETRYCANCEL:
					style = MessageBox.ButtonStyle.RetryCancel;
					break;
				case MB_YESNOALLCANCEL:
					style = MessageBox.ButtonStyle.YesNoAllCancel;
					break;
				default:
					style = MessageBox.ButtonStyle.Ok;
					break;
			}
			return style;
		}

		/// <summary>
		/// Example: type 0x24 masks to 0x20 and gives Question; 0 or any unlisted combination such
		/// as 0x50 leaves None.
		/// </summary>
		private static MessageBox.IconStyle GetIconStyle(int type) {
			MessageBox.IconStyle style = MessageBox.IconStyle.None;
			switch (type & 0xf0) {
				case MB_ICONWARNING:
					style = MessageBox.IconStyle.Warning;
					break;
				case MB_ICONINFORMATION:
					style = MessageBox.IconStyle.Information;
					break;
				case MB_ICONQUESTION:
					style = MessageBox.IconStyle.Question;
					break;
				case MB_ICONERROR:
					style = MessageBox.IconStyle.Error;
					break;
			}
			return style;
		}

		/// <summary>
		/// These read-only queries forward to PathManager or FrameSite and need Init to have run.
		/// </summary>
		public string GetCulture() {
			return this.Engine.PathManager.CultureName;
		}

		public bool IsRtlLayout() {
			return this.Engine.FrameSite.IsRtlLayout;
		}

		public bool IsKoKR() {
			return this.Engine.PathManager.IsKoKR();
		}

		public bool IsEnUS() {
			return this.Engine.PathManager.IsEnUS();
		}

		public string GetUxXmlName() {
			return this.Engine.PathManager.UxXmlName;
		}

		/// <summary>
		/// Office 내장형 OLE를 통해서 들어오는 모드의 경우.. 이 화면을 부모로 해서 만들어야 하므로.. 핸들을 받아온다..
		/// </summary>
		/// <returns></returns>
		public IntPtr GetInPlaceViewHandle() {
			// Without a current frame there is no in-place view, so IntPtr.Zero is returned.
			if (this.Engine.FrameSite.CurrentFrame != null)
				return this.Engine.FrameSite.CurrentFrame.GetInPlaceViewHandle();
			return IntPtr.Zero;
		}

		/// <summary>
		/// OLE서버에서 동작할 때 시생하는 화면은 최소한의 사이즈를 지니고 있어야 한다.
		/// </summary>
		/// <returns></returns>
		public Size GetInPlaceViewMinSize() {
			// Without a current frame an empty Size, zero by zero, is returned.
			if (this.Engine.FrameSite.CurrentFrame != null)
				return this.Engine.FrameSite.CurrentFrame.GetInPlaceViewMinSize();
			return new Size();
		}

		/// <summary>
		/// OLE를 기동할 때 메뉴를 축소가능하다, 라는 정보를 강제로 제거 하기 위해..모든 메뉴를 표시..
		/// </summary>
		///
		public void ActiveOleInPlaceOK(bool activeOK) {
			// The framework passes itself along with the flag; without a current frame nothing
			// happens.
			if (this.Engine.FrameSite.CurrentFrame != null) {
				this.Engine.FrameSite.CurrentFrame.ActiveOleInPlaceOK(this, activeOK);
			}
		}

		/// <summary>
		/// Returns the current frame's answer, or false when no frame exists.
		/// </summary>
		public bool InitializingOleInPlace(bool initializing) {
			if (this.Engine.FrameSite.CurrentFrame != null) {
				return this.Engine.FrameSite.CurrentFrame.InitializingOleInPlace(initializing);
			}
			return false;
		}

		public bool IsEnableInitOleInPlace() {
			if (this.Engine.FrameSite.CurrentFrame != null) {
				return this.Engine.FrameSite.CurrentFrame.IsEnableInitOleInPlace;
			}
			return false;
		}

		/// <summary>
		/// Only sets the flag to true; nothing in this class clears it again.
		/// </summary>
		public void SetFrameOleOutPlace() {
			if (this.Engine.FrameSite.CurrentFrame != null) {
				this.Engine.FrameSite.CurrentFrame.IsOleOutPlace = true;
			}
		}

		/// <summary>
		/// Unlike most frame queries it scans all frames, not just the current one, and tolerates a
		/// missing Engine or frame site by returning false.
		/// </summary>
		public bool IsOleInPlaceServerMode() {
			if (this.Engine == null || this.Engine.FrameSite == null) {
				return false;
			}
			if (this.Engine.FrameSite.Frames != null) {
				foreach (FrameWindow frame in this.Engine.FrameSite.Frames.Values) {
					if (true == frame.IsOleInPlaceServer) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Height in whatever unit the frame reports; 0 without a current frame.
		/// </summary>
		public int GetOleInPlaceToolbarHeight() {
			if (this.Engine.FrameSite.CurrentFrame != null) {
				return this.Engine.FrameSite.CurrentFrame.GetOleInPlaceToolbarHeight();
			}
			return 0;
		}

		/// <summary>
		/// Ole 서버에서 시작했을 때... OleDialog 를 쓰려면..true..그렇지 않으면 false.. 기본은 false.
		/// </summary>
		public void EnableOleInPlaceDialog(bool enable) {
			// Stored on the current frame only; other frames keep their own setting.
			if (this.Engine.FrameSite.CurrentFrame != null) {
				this.Engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog = enable;
			}
		}

		/// <summary>
		/// Ole 클라이언트 모드로 시작할 대, 사용합니다.
		/// </summary>
		public void StartOleFrameMode(bool inPlace) {
			// inPlace selects IsOleClient, otherwise IsOleClientOutPlace; the other flag is left
			// as it was, and EndOleFrameMode clears both.
			if (this.Engine.FrameSite.CurrentFrame != null) {
				if (true == inPlace) {
					this.Engine.FrameSite.CurrentFrame.IsOleClient = true;
				}
				else {
					this.Engine.FrameSite.CurrentFrame.IsOleClientOutPlace = true;
				}
			}
		}

		/// <summary>
		/// Checks only IsOleClient, so a frame started with inPlace false reports false here.
		/// </summary>
		public bool IsOleFrameMode() {
			if (this.Engine.FrameSite.CurrentFrame == null) return false;
			return this.Engine.FrameSite.CurrentFrame.IsOleClient;
		}

		/// <summary>
		/// Broader than IsOleInPlaceServerMode: any frame that is an in-place server or marked
		/// out-of-place makes this true.
		/// </summary>
		public bool IsOleServerMode() {
			if (this.Engine == null || this.Engine.FrameSite == null) {
				return false;
			}
			if (this.Engine.FrameSite.Frames != null) {
				foreach (FrameWindow frame in this.Engine.FrameSite.Frames.Values) {
					if (true == frame.IsOleInPlaceServer || true == frame.IsOleOutPlace) {
						return true;
					}
				}
			}
			return false;
		}

		public void EndOleFrameMode() {
			if (this.Engine.FrameSite.CurrentFrame != null) {
				this.Engine.FrameSite.CurrentFrame.IsOleClient = false;
				this.Engine.FrameSite.CurrentFrame.IsOleClientOutPlace = false;
			}
		}

		/// <summary>
		/// An empty Rect is returned when there is no current frame.
		/// </summary>
		public Rect GetOleFrameRect() {
			if (this.Engine.FrameSite.CurrentFrame == null) return new Rect();
			return this.Engine.FrameSite.CurrentFrame.GetOleFrameRect();
		}

		/// <summary>
		/// The height arrives in device pixels and is stored on the frame in device-independent
		/// units.
		/// </summary>
		public void SetOleZoneHeight(int height) {
			if (this.Engine.FrameSite.CurrentFrame != null) {
				this.Engine.FrameSite.CurrentFrame.OleZoneHeight = CoordinateUtil.PixelToDip(height);
			}
		}

		/// <summary>
		/// Base versions of these dialog hooks show nothing, leave output unchanged and return -1;
		/// overrides supply the dialogs.
		/// </summary>
		public virtual int ShowSymbolDlg(string input, ref string output) {
			return -1;
		}
		public virtual int ShowJamoDlg(string inputChar, ref string outputChar) {
			return -1;
		}
		public virtual int ShowHanjaDlg(string input, bool bUseExt32, bool bBlockMode, bool bForceSkipJosaDisabled, bool bForceOneCharDisabled, bool bEnableInputType, bool bUseDutmal, ref string output) {
			return -1;
		}
		public virtual int ShowConvertKoreanSubDlg(string input, List<string> hanguls, ref string output) {
			return -1;
		}
    public virtual int ShowHanjaBusuDlg(ref string output)
    {
      return -1;
    }
    public virtual int ShowHanjaMeanDlg(ref string output)
    {
      return -1;
    }

    /// <summary>
    /// msg must be a boxed MSG for the unboxing cast, and a current frame must exist. The result is
    /// true when the frame's shortcut lookup returns something non-null.
    /// </summary>
    public virtual bool ProcessShortCut(IntPtr hwnd, ValueType msg, int contextId) {
			return null != this.Engine.FrameSite.CurrentFrame.ProcessShortCut((MSG)msg, contextId, true);
		}

		/// <summary>
		/// The int is cast to the log enum without a range check.
		/// </summary>
		public void AddUsabilityLog(int type, string content) {
			this.Engine.LogManager.AddUsabilityLog((LogManager.UsabilityLogType)type, content);
		}

		/// <summary>
		/// The folder starts as "", so results are relative names with a leading backslash: CLIPART
		/// (4) gives "\Clipart", and an unlisted category gives "".
		/// </summary>
		private string GetManagingFolder(int category) {
			string managingFolder = "";
			switch (category) {
				case (int)AssetCategory.HWP_FORM:
					managingFolder = string.Format(@"{0}\HwpTemplate", managingFolder);
					break;
				case (int)AssetCategory.HCELL_FORM:
					managingFolder = string.Format(@"{0}\HcellTemplate", managingFolder);
					break;
				case (int)AssetCategory.HWORD_FORM:
					managingFolder = string.Format(@"{0}\HwordTemplate", managingFolder);
					break;
				case (int)AssetCategory.HSHOW_FORM:
					managingFolder = string.Format(@"{0}\HshowTemplate", managingFolder);
					break;
				case (int)AssetCategory.CLIPART:
					managingFolder = string.Format(@"{0}\Clipart", managingFolder);
					break;
				case (int)AssetCategory.DRAW_ART:
					managingFolder = string.Format(@"{0}\DrawArt", managingFolder);
					break;
				case (int)AssetCategory.FONT:
					managingFolder = string.Format(@"{0}\Font", managingFolder);
					break;
				case (int)AssetCategory.HWP_FONT:
					managingFolder = string.Format(@"{0}\HwpFont", managingFolder);
					break;
				case (int)AssetCategory.UTILITY:
					managingFolder = string.Format(@"{0}\Utility", managingFolder);
					break;
			}
			return managingFolder;
		}

		/// <summary>
		/// Opens assetFileInfo.xml in the given folder; any exception from IniManager yields false
		/// and leaves the previously loaded AssetInfo in place.
		/// </summary>
		public virtual bool LoadAssetInfo(string contentsDirPath) {
			try {
				string assetInfoFilePath = string.Format(@"{0}\assetFileInfo.xml", contentsDirPath);
				this.AssetInfo = new IniManager(assetInfoFilePath, false);

			}
			catch {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Counts AssetFileInfo elements under Common/AssetFileInfos while holding the store's
		/// lock; 0 if no asset file is loaded.
		/// </summary>
		public virtual int GetAssetItemCount() {
			int result = 0;

			if (AssetInfo != null)
			{
				this.AssetInfo.Lock();
				result = this.AssetInfo.GetElementCount("Common", "AssetFileInfos", "AssetFileInfo", false);
				this.AssetInfo.Unlock();
			}

			return result;
		}

		/// <summary>
		/// index selects the same AssetFileInfo list that GetAssetItemCount counts, so valid values
		/// run from 0 to count - 1. Each getter takes the lock separately, so the count and the
		/// items are read under different locks.
		/// </summary>
		public virtual string GetAssetItemId(int index) {
			string result = "";

			if (AssetInfo != null)
			{
				this.AssetInfo.Lock();
				result = this.AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Id", false);
				this.AssetInfo.Unlock();
			}

			return result;
		}

		/// <summary>
		/// Same lookup as GetAssetItemId, reading the Title attribute; "" when nothing is loaded.
		/// </summary>
		public virtual string GetAssetItemTitle(int index) {
			string result = "";

			if (AssetInfo != null)
			{
				this.AssetInfo.Lock();
				result = this.AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Title", false);
				this.AssetInfo.Unlock();
			}

			return result;
		}

		/// <summary>
		/// Reads the FileName attribute of the indexed entry.
		/// </summary>
		public virtual string GetAssetItemFileName(int index) {
			string result = "";
			if (AssetInfo != null)
			{
				this.AssetInfo.Lock();
				result = this.AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "FileName", false);
				this.AssetInfo.Unlock();
			}

			return result;
		}

		/// <summary>
		/// Reads the Thumbnail attribute of the indexed entry.
		/// </summary>
		public virtual string GetAssetItemThumbnail(int index) {
			string result = "";

			if (AssetInfo != null)
			{
				this.AssetInfo.Lock();
				result = this.AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Thumbnail", false);
				this.AssetInfo.Unlock();
			}

			return result;
		}

		/// <summary>
		/// Reads the Tags attribute of the indexed entry.
		/// </summary>
		public virtual string GetAssetItemTags(int index) {
			string result = "";

			if (AssetInfo != null)
			{
				this.AssetInfo.Lock();
				result = this.AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Tags", false);
				this.AssetInfo.Unlock();
			}

			return result;
		}

		/// <summary>
		/// Drops the loaded store, so the asset getters return defaults until the next
		/// LoadAssetInfo; always returns true.
		/// </summary>
		public virtual bool ClearAssetInfo() {
			this.AssetInfo = null;

			return true;
		}

		public virtual void Update(int flag) {
			Update(flag, false);
		}

		/// <summary>
		/// Updates run at Loaded priority by default; isSend raises them to Send priority in
		/// UpdaterManager.
		/// </summary>
		public virtual void Update(int flag, bool isSend) {
			FrameWindow.UpdatePriority priority = FrameWindow.UpdatePriority.Loaded;
			if (isSend) {
				priority = FrameWindow.UpdatePriority.Send;
			}
			this.Engine.UpdaterManager.Update(flag, priority);
		}

		/// <summary>
		/// Point overloads default missing coordinates and style to 0 and the menu handle to null
		/// before opening through ContextMenuManager.
		/// </summary>
		public void PopupMenu(int id) {
			PopupMenu(id, 0, 0, 0, null);
		}

		public void PopupMenu(int id, int x) {
			PopupMenu(id, x, 0, 0, null);
		}

		public void PopupMenu(int id, int x, int y) {
			PopupMenu(id, x, y, 0, null);
		}

		public void PopupMenu(int id, int x, int y, ulong style) {
			PopupMenu(id, x, y, style, null);
		}

		public void PopupMenu(int id, int x, int y, ulong style, IntPtr? hMenu) {
			this.Engine.ContextMenuManager.Open(id, x, y, style, hMenu);
		}

		/// <summary>
		/// Rectangle overloads anchor the menu to a rect and can pass context data as a tag.
		/// </summary>
		public void PopupMenu(int id, Rect rect) {
			PopupMenu(id, rect, 0, null, null);
		}

		public void PopupMenu(int id, Rect rect, ulong style) {
			PopupMenu(id, rect, style, null, null);
		}

		public void PopupMenu(int id, Rect rect, ulong style, IntPtr? hMenu) {
			PopupMenu(id, rect, style, hMenu, null);
		}

		public void PopupMenu(int id, Rect rect, ulong style, IntPtr? hMenu, IContextMenuData tag) {
			this.Engine.ContextMenuManager.Open(id, rect, style, hMenu, tag);
		}

		/// <summary>
		/// Placement overloads let the caller choose a WPF PlacementMode relative to the point.
		/// </summary>
		public void PopupPlacementMenu(int id, PlacementMode placementMode) {
			PopupPlacementMenu(id, placementMode, 0, 0, 0, null);
		}

		public void PopupPlacementMenu(int id, PlacementMode placementMode, int x) {
			PopupPlacementMenu(id, placementMode, x, 0, 0, null);
		}

		public void PopupPlacementMenu(int id, PlacementMode placementMode, int x, int y) {
			PopupPlacementMenu(id, placementMode, x, y, 0, null);
		}

		public void PopupPlacementMenu(int id, PlacementMode placementMode, int x, int y, ulong style) {
			PopupPlacementMenu(id, placementMode, x, y, style, null);
		}

		public void PopupPlacementMenu(int id, PlacementMode placementMode, int x, int y, ulong style, IntPtr? hMenu) {
			this.Engine.ContextMenuManager.Open(id, placementMode, x, y, style, hMenu);
		}

		/// <summary>
		/// Shorter overloads default coordinates and style to 0 and the menu handle to null.
		/// </summary>
		public string TrackPopupMenu(int id) {
			return TrackPopupMenu(id, 0, 0, 0, null);
		}

		public string TrackPopupMenu(int id, int x) {
			return TrackPopupMenu(id, x, 0, 0, null);
		}

		public string TrackPopupMenu(int id, int x, int y) {
			return TrackPopupMenu(id, x, y, 0, null);
		}

		public string TrackPopupMenu(int id, int x, int y, ulong style) {
			return TrackPopupMenu(id, x, y, style, null);
		}

		/// <summary>
		/// Opens a menu and blocks in a nested dispatcher loop until it closes, then returns the Id
		/// of the item that holds keyboard focus, or "" if the menu cannot be loaded or nothing
		/// matches.
		/// </summary>
		public string TrackPopupMenu(int id, int x, int y, ulong style, IntPtr? hMenu) {
			Talretec.Controls.Views.ContextMenu contextMenu = this.Engine.ContextMenuManager.Load(id, style, hMenu);
			if (contextMenu == null) {
				return "";
			}
			// The Closing handler ends the nested loop below; without it PushFrame would not
			// return.
			contextMenu.Closing += new RoutedEventHandler(contextMenu_Closing);

			// 지정된 위치에 생성하려면.. Placement, HorizontalOffset, VerticalOffset 를 설정해 주세요. 
			this.Engine.ContextMenuManager.Open(contextMenu);


			#region TrackPopupMenu에서는 모달로만 생성되게.. 해당 메뉴가 끝나기 전까지는 아래의 문장이 리턴 안됨. 

			// PushModal tells interop hosts a modal loop is running, and PushFrame pumps messages
			// until the frame's Continue is set false; PopModal runs in finally so the modal count
			// stays balanced even if the loop throws.
			try {
				ComponentDispatcher.PushModal();
				dispatcherFrame = new DispatcherFrame();
				Dispatcher.PushFrame(dispatcherFrame);
			}
			finally {
				ComponentDispatcher.PopModal();
			}

			#endregion TrackPopupMenu에서는 모달로만 생성되게.. 해당 메뉴가 끝나기 전까지는 아래의 문장이 리턴 안됨. 



			contextMenu.Closed -= new RoutedEventHandler(contextMenu_Closing);

			// The chosen item is inferred from keyboard focus at close time: the menu item that
			// had focus when the loop ended is reported.
			var root = System.Windows.Input.Keyboard.FocusedElement as System.Windows.FrameworkElement;
			var menuItem = contextMenu.FindByFrameworkElement(root, true);

			return menuItem == null ? "" : menuItem.Id;
		}

		/// <summary>
		/// Nested frame of the TrackPopupMenu call that is waiting; the closing handler ends it
		/// once and clears it, so later closes do nothing.
		/// </summary>
		private DispatcherFrame dispatcherFrame = null;
		void contextMenu_Closing(object sender, RoutedEventArgs e) {
			if (dispatcherFrame != null) {
				dispatcherFrame.Continue = false;
				dispatcherFrame = null;
			}
		}

		public void OpenSmartTag(string id) {
			OpenSmartTag(id, 0, 0);
		}

		public void OpenSmartTag(string id, int x) {
			OpenSmartTag(id, x, 0);
		}

		/// <summary>
		/// On the UI thread the tag opens at once; from another thread the open is queued at
		/// ApplicationIdle priority, and this call returns before the tag appears.
		/// Application.Current must exist.
		/// </summary>
		public void OpenSmartTag(string id, int x, int y) {
			if (System.Windows.Application.Current.Dispatcher.CheckAccess())
			{
				this.Engine.SmartTagManager.Open(id, x, y);
			}
			else
			{
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
				{
					this.Engine.SmartTagManager.Open(id, x, y);
				}),
					DispatcherPriority.ApplicationIdle);
			}
		}

		/// <summary>
		/// Same thread rule as OpenSmartTag: direct on the UI thread, otherwise queued for idle
		/// time.
		/// </summary>
		public void HideSmartTag(string id) {
			if (System.Windows.Application.Current.Dispatcher.CheckAccess()) {
				this.Engine.SmartTagManager.Hide(id, null);
			}
			else {
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => {
					this.Engine.SmartTagManager.Hide(id, null);
				}),
					DispatcherPriority.ApplicationIdle);
			}
		}

		/// <summary>
		/// Hides every smart tag, marshalled to the UI thread the same way as OpenSmartTag.
		/// </summary>
		public void HideAllSmartTag() {
			if (System.Windows.Application.Current.Dispatcher.CheckAccess()) {
				this.Engine.SmartTagManager.SmartTagAllHide();
			}
			else {
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => {
					this.Engine.SmartTagManager.SmartTagAllHide();
				}),
					DispatcherPriority.ApplicationIdle);
			}
		}

		/// <summary>
		/// Unlike open and hide, collapse and move call the manager directly on the calling thread.
		/// </summary>
		public void CollapseSmartTag(string id) {
			this.Engine.SmartTagManager.SmartTagCollapse(id);
		}

		public void MoveSmartTag(string id) {
			MoveSmartTag(id, 0, 0);
		}

		public void MoveSmartTag(string id, int x) {
			MoveSmartTag(id, x, 0);
		}

		public void MoveSmartTag(string id, int x, int y) {
			this.Engine.SmartTagManager.Move(id, x, y);
		}

		public bool IsOpenSmartTag(string id) {
			return this.Engine.SmartTagManager.IsOpen(id) ? true : false;
		}

		/// <summary>
		/// Visibility travels as the int value of the AttrType.Visibility enum in both directions;
		/// SetSmartTagVisibility casts without a range check.
		/// </summary>
		public int GetSmartTagVisibility(string id) {
			return (int)this.Engine.SmartTagManager.GetVisibility(id);
		}

		public void SetSmartTagVisibility(string id, int nVisibility) {
			Talretec.Foundation.Interface.AttrType.Visibility type = (Talretec.Foundation.Interface.AttrType.Visibility)nVisibility;
			this.Engine.SmartTagManager.SetVisibility(id, type);
		}

		/// <summary>
		/// Returns 0 when options are not opened or the key has no value; otherwise Int16.Parse is
		/// used, so "1" gives 1 while non-numeric text or values outside -32768..32767 throw.
		/// </summary>
		public int GetOption(string key) {
			if (OptionInfo == null) {
				return 0;
			}
			string value = this.OptionInfo.GetValue("Common", "OptionInfo", key, "value", false);
			if (string.IsNullOrEmpty(value)) {
				return 0;
			}
			return Int16.Parse(value);
		}

		/// <summary>
		/// Unlike GetOption, this does not check that OptionInfo exists, so it needs Init or
		/// InitOptionInfo first.
		/// </summary>
		public string GetOptionString(string key) {
			string value = this.OptionInfo.GetValue("Common", "OptionInfo", key, "value", false);
			if (string.IsNullOrEmpty(value)) {
				return "";
			}
			return value;
		}

		/// <summary>
		/// Any int is written as text, but GetOption reads it back with Int16.Parse, so only values
		/// in -32768..32767 round-trip.
		/// </summary>
		public void SetOption(string key, int value) {
			this.OptionInfo.SetValue("Common", "OptionInfo", key, "value", value.ToString(), false);
		}

		public void SetOptionString(string key, string value) {
			SetOptionString(key, value, false);
		}

		/// <summary>
		/// The flag goes to SetValue as its last argument; only when it is true is the store locked
		/// around the write.
		/// </summary>
		public void SetOptionString(string key, string value, bool isForcedDontUseCache) {
			if (isForcedDontUseCache)
				this.OptionInfo.Lock(); // 강제로 잠궜다가 한번에 SetValue 시도중 이 중간에 다른 캐쉬에 SetValue가 발생할 수 있으니까 일단 잠궈놓고..
			this.OptionInfo.SetValue("Common", "OptionInfo", key, "value", value, isForcedDontUseCache);
			if (isForcedDontUseCache)
				this.OptionInfo.Unlock();
		}

		/// <summary>
		/// A missing or empty option counts as 0 and therefore false.
		/// </summary>
		public bool IsOption(string key) {
			if (GetOption(key) != 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// A null return means the custom store was never opened, while "" means the key has no
		/// value.
		/// </summary>
		public string GetAppInfo(string key)
		{
			if (CustomInfo == null)
			{
				return null;
			}
			string value = this.CustomInfo.GetValue("Common", "CustomInfo", key, "value", false);
			if (string.IsNullOrEmpty(value)) {
				return "";
			}
			return value;
		}

		/// <summary>
		/// The form without appName leaves the application choice to RecentManager; the four- and
		/// five-argument forms name it explicitly.
		/// </summary>
		public string GetRecentString(string groupName, string elementName, string attrName) {
			return this.Engine.RecentManager.GetString(groupName, elementName, attrName);
		}

		public string GetRecentString(string appName, string groupName, string elementName, string attrName) {
			return this.Engine.RecentManager.GetString(appName, groupName, elementName, attrName);
		}

		public void SetRecentString(string groupName, string elementName, string attrName, string value) {
			this.Engine.RecentManager.SetString(groupName, elementName, attrName, value);
		}

		public void SetRecentString(string appName, string groupName, string elementName, string attrName, string value) {
			this.Engine.RecentManager.SetString(appName, groupName, elementName, attrName, value);
		}

		/// <summary>
		/// Writes the Common group of the option store through IniManager.Save.
		/// </summary>
		public void SaveOption() {
			this.OptionInfo.Save("Common");
		}

		/// <summary>
		/// Returns the current frame's window handle, or IntPtr.Zero when there is no frame.
		/// </summary>
		public IntPtr GetCurrentFrameHandle() {
			if (this.Engine.FrameSite.CurrentFrame == null) {
				return IntPtr.Zero;
			}
			return this.Engine.FrameSite.CurrentFrame.GetWindowHandle(true);
		}

		public UnitType GetDefaultUnit() {
			return this.Engine.DefaultUnit;
		}

		/// <summary>
		/// Any int is cast to UnitType without validation, and true is always returned.
		/// </summary>
		public bool SetDefaultUnit(int unit) {
			this.Engine.DefaultUnit = (UnitType)unit;
			return true;
		}

		/// <summary>
		/// No current frame counts as disabled.
		/// </summary>
		public bool IsWindowEnabled() {
			if (this.Engine.FrameSite.CurrentFrame == null) {
				return false;
			}
			return this.Engine.FrameSite.CurrentFrame.IsEnabled;
		}

		/// <summary>
		/// Forces a full garbage collection on request.
		/// </summary>
		public void GC() {
			System.GC.Collect();
		}

		/// <summary>
		/// Same guards as ProgressStatus: an unknown or missing frame makes this a no-op.
		/// </summary>
		public void WaitCursor(string frameId) {
			if (this.Engine.FrameSite == null || this.Engine.FrameSite.Frames == null) {
				return;
			}
			if (this.Engine.FrameSite.Frames.Count == 0) {
				return;
			}
			FrameWindow frame = null;
			this.Engine.FrameSite.Frames.TryGetValue(frameId, out frame);
			if (frame == null) {
				return;
			}
			frame.WaitCursor();
		}

		/// <summary>
		/// Counterpart of WaitCursor, with the same lookup and no-op cases.
		/// </summary>
		public void RestoreCursor(string frameId) {
			if (this.Engine.FrameSite == null || this.Engine.FrameSite.Frames == null) {
				return;
			}
			if (this.Engine.FrameSite.Frames.Count == 0) {
				return;
			}
			FrameWindow frame = null;
			this.Engine.FrameSite.Frames.TryGetValue(frameId, out frame);
			if (frame == null) {
				return;
			}
			frame.RestoreCursor();
		}

		/// <summary>
		/// Base version does nothing; overrides handle commands.
		/// </summary>
		public virtual void ExecuteCommand(string command, string args) {
		}

		/// <summary>
		/// Returns false and leaves str unchanged for an unknown action id. strPrompt gives Desc;
		/// strTooltip gives UndoRedo if non-empty, else Caption; strMenu, strDefault and any other
		/// type give Caption.
		/// </summary>
		public virtual bool GetCommandString(int actionId, int type, ref string str) {
			Command cmd = this.Engine.FrameSite.GetCommand(actionId);
			if (cmd == null) {
				return false;
			}

			switch ((int)type) {
				case (int)CommandResType.strPrompt:
					str = cmd.Desc;
					break;
				case (int)CommandResType.strTooltip:
					if (string.IsNullOrEmpty(cmd.UndoRedo)) {
						str = cmd.Caption;
					}
					else {
						str = cmd.UndoRedo;
					}
					break;
				default:
					str = cmd.Caption;
					break;
			}
			return true;
		}

		/// <summary>
		/// Base version returns null, meaning no result dictionary.
		/// </summary>
		public virtual Dictionary<string, object> ExecuteCommand_ExternalAddin(string args, Dictionary<string, object> dic) {
			return null;
		}

		/// <summary>
		/// The three profiler hooks forward their label to ProfileUtil.
		/// </summary>
		public virtual void CurrentProfiler(string msg) {
			Talretec.Util.ProfileUtil.Current(msg);
		}

		public virtual void BeginProfiler(string msg) {
			Talretec.Util.ProfileUtil.Begin(msg);
		}

		public virtual void EndProfiler(string msg) {
			Talretec.Util.ProfileUtil.End(msg);
		}

		public virtual string GetSkinName() {
			return this.Engine.PathManager.SkinName;
		}

		/// <summary>
		/// Base version of the string-parameter add-in command does nothing.
		/// </summary>
		public virtual void ExecuteCommand_ExternalAddin(string command, string param)
		{
			
		}

		/// <summary>
		/// strMenu is 0 and the rest count up to strDefault = 3; GetCommandString compares against
		/// these values.
		/// </summary>
		public enum CommandResType {
			strMenu = 0,
			strPrompt,
			strTooltip,
			strDefault
		}

		public bool SplashChanged { get; set; }

		/// <summary>
		/// Values 0 to 8 in order; GetManagingFolder switches on their int values.
		/// </summary>
		public enum AssetCategory {
			HWP_FORM = 0,
			HCELL_FORM,
			HWORD_FORM,
			HSHOW_FORM,
			CLIPART,
			DRAW_ART,
			FONT,
			HWP_FONT,
			UTILITY
		}

		/// <summary>
		/// Returns true for the listed global keys in every class. Any other key returns false only
		/// when the runtime type's simple name is exactly "OfficeFramework", and true otherwise, so
		/// "EnableLog" gives true everywhere and "Foo" gives false only on that type.
		/// </summary>
		protected virtual bool OnVerifyOption(string key) {
			switch (key) {
				//global
				case "EnableLog":
				case "EnableExceptionLog":
				case "EnableLogServer":
				case "LogUploadUrl":
				case "ExceptionLogUploadUrl":
				case "LogServerBlockedDate":
				case "ErrorReportQAMode":
				case "LightSize":
				case "TalroTo":
				case "TFCloud":
				case "DisableCheckUpdaterProcess":
				case "DisableOnlineService":
				case "DisableScreenshot":
				case "EnableBugBoard":
				case "DisableWebHelp":
				case "DisableContextHelp":
				case "DisableDialogHelp":
				case "EnableOnpremiseTrans":
				case "PreInstall":
					break;
				// App별로 다르게 설정할 때..
				default:
					if (this.GetType().Name == "OfficeFramework")
						return false;
					break;
			}
			return true;
		}
	}
}
