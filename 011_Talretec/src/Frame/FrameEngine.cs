/*
 * Builds and tears down the framework's managers and applies product options to commands. The
 * constructor creates FrameManager, CommandManager, DataSourceManager and UxXmlLoader, and the
 * control engine unless told not to. Init resolves the theme, skin and culture, then initializes
 * ControlEngine with a FrameSite that links the loader and the managers. It then creates the
 * AddinManager if addins are enabled, initializes the managers, and hides or disables commands
 * according to framework options. Exit disposes the easter egg first, then the managers, then
 * saves recent and option state before shutting ControlEngine down.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;
using System;
using Talretec.Controls.Native;
using System.Windows;
namespace Talretec.Frame
{
	/// <summary>
	/// Drameza UX 프레임워크에 대한 전반적인 관리를 하는 클래스입니다.(제품별로 상속받아 처리)
	/// </summary>
	public partial class FrameEngine
	{
		/// <summary>
		/// 프레임웍 Initialize 성공 여부를 설정하거나 반환합니다.
		/// </summary>
		public bool IsInitialized
		{
			// This is set only when the full Init reaches its end.
			get;
			private set;
		}

		/// <summary>
		/// 창 관리자를 반환합니다..
		/// </summary>
		public FrameManager FrameManager
		{
			get;
			private set;
		}

		/// <summary>
		/// 명령 관리자를 반환합니다.
		/// </summary>
		public CommandManager CommandManager
		{
			get;
			private set;
		}

		/// <summary>
		/// 여러 데이터소스를 한번에 관리하는 객체를 반환합니다.
		/// </summary>
		public DataSourceManager DataSourceManager
		{
			get;
			private set;
		}

		public Talretec.Foundation.UI.Addin.AddinManager AddinManager
		{
			get;
			private set;
		}

		public UxXmlLoader UxXmlLoader
		{
			get;
			private set;
		}

		/// <summary>
		/// 컨트롤 엔진을 반환합니다.
		/// </summary>
		public Engine ControlEngine
		{
			get;
			// When the constructor gets false, the caller must assign this before Init, which uses
			// it without a null check.
			set;
		}

		public ITalretecEasterEgg EasterEgg
		{
			get;
			// InitEasterEgg sets this, and Init forces the event skin only when it is non-null, so
			// it has to be assigned before Init.
			set;
		}

		/// <summary>
		/// 지정된 Addin으로 데이터를 전송합니다.
		/// </summary>
		/// <param name="addinId">Addin의 Id</param>
		/// <param name="data">해당 Addin으로 보낼 데이터</param>
		/// <returns>Addin에서 처리한 후 반환하는 데이터</returns>
		public string SendDataToAddin(string addinId, string data)
		{
			return SendDataToAddin(addinId, data, null);
		}

		/// <summary>
		/// Returns null when AddinManager was never created (Init skips it under DisableAddin) or
		/// the id is unknown; otherwise returns the addin main object's reply.
		/// </summary>
		public string SendDataToAddin(string addinId, string data, string senderFrameId)
		{
			if (AddinManager != null && AddinManager.AddinAdapters != null)
			{
				Foundation.UI.Addin.AddinAdapter adapter = null;
				if (AddinManager.AddinAdapters.TryGetValue(addinId, out adapter))
				{
					return adapter.AddinMain.OnReceiveAppData(data, senderFrameId);
				}
			}
			return null;
		}

		/// <summary>
		/// Derived products override this; the base engine answers every addin message with null.
		/// </summary>
		public virtual string OnReceiveAddinData(Foundation.UI.Addin.AddinAdapter adapter, string data, string targetFrameId)
		{
			return null;
		}
	}

	/// <summary>
	/// Drameza UX 프레임워크에 대한 전반적인 관리를 하는 클래스입니다.(제품별로 상속받아 처리)
	/// </summary>
	public partial class FrameEngine
	{
		/// <summary>
		/// FrameEngine의 생성자
		/// </summary>
		public FrameEngine()
			: this(true)
		{
		}

		/// <summary>
		/// FrameEngine의 생성자
		/// </summary>
		/// <param name="isCreateControlEngine">각 제품별로 Dll이 나뉘어 질경우 ControlEngine을 별도로 생성하므로 true 값을 설정합니다.(기본값)<br/>
		/// 하나의 Dll안에 여러 제품별 공통코드가 함께 들어가 있는 경우에는 해당 값을 false로 설정하고 외부에 의해 생성된 ControlEngine을<br/>
		/// 할당 해주어야 합니다.</param>
		public FrameEngine(bool isCreateControlEngine)
		{
			// With false, ControlEngine stays null here, yet the managers below are still built
			// with this engine.
			if (isCreateControlEngine)
			{
				this.ControlEngine = new Talretec.Controls.Engine();
			}
			FrameManager = new FrameManager(this);
			this.CommandManager = new CommandManager(this);
			this.DataSourceManager = new DataSourceManager(this);
			UxXmlLoader = new UxXmlLoader(this);
		}

		/// <summary>
		/// 새 FrameEngine 객체를 생성합니다.
		/// </summary>
		public virtual FrameEngine Create()
		{
			// Derived engines override this to return their own type; the base builds one with its
			// own control engine.
			return new FrameEngine();
		}

		/// <summary>
		/// 프레임웍 전체적인 초기화 작업을 수행 합니다.
		/// </summary>
		public virtual bool Init(string productName, string versionName, string appName)
		{
			// Each shorter overload passes null for the missing arguments, and null means the
			// value comes from the stored ThemeInfo.
			return Init(productName, versionName, appName, null, null, null, null);
		}

		/// <summary>
		/// 프레임웍 전체적인 초기화 작업을 수행 합니다.
		/// </summary>
		public virtual bool Init(string productName, string versionName, string appName, string uxXmlName)
		{
			return Init(productName, versionName, appName, uxXmlName, null, null, null);
		}

		/// <summary>
		/// 프레임웍 전체적인 초기화 작업을 수행 합니다.
		/// </summary>
		public virtual bool Init(string productName, string versionName, string appName, string uxXmlName, string skinName)
		{
			return Init(productName, versionName, appName, uxXmlName, skinName, null, null);
		}

		/// <summary>
		/// 프레임웍 전체적인 초기화 작업을 수행 합니다.
		/// </summary>
		public virtual bool Init(string productName, string versionName, string appName, string uxXmlName, string skinName, string cultureName)
		{
			return Init(productName, versionName, appName, uxXmlName, skinName, cultureName, null);
		}

		/// <summary>
		/// 프레임웍 전체적인 초기화 작업을 수행 합니다.
		/// </summary>
		/// <param name="productName">제품명을 나타낼 문자열</param>
		/// <param name="versionName">제품에 쓰이는 버전을 나타낼 문자열.</param>
		/// <param name="appName">AppName을 나타낼 문자열을 나타낼 문자열.</param>
		/// <param name="uxXmlName">초기화 할 ux.xml 문자열. Release_App.config에서 읽어오려면 null을 설정합니다.</param>
		/// <param name="skinName">초기화 할 skin 문자열. Release_App.config에서 읽어오려면 null을 설정합니다.</param>
		/// <param name="cultureName">초기화 할 cultureName 문자열. Release_App.config에서 읽어오려면 null을 설정합니다.</param>
		/// <param name="helpMainUrl">보여줄 help Url 문자열. Release_App.config에서 읽어오려면 null을 설정합니다.</param>
		public virtual bool Init(string productName, string versionName, string appName, string uxXmlName, string skinName, string cultureName, string helpMainUrl)
		{
			// Only null falls back to ThemeInfo, and an explicit empty string is kept. For
			// example, Init(p, v, a) with a stored UX name of Event2020 and an easter egg present
			// yields both the UX and the skin Event2020, whatever skin was stored.
			ThemeInfo themeInfo = ThemeInfo.CreateThemeInfo(appName, versionName);
			string realUxXmlName = uxXmlName;
			if (realUxXmlName == null && !string.IsNullOrEmpty(themeInfo.UxXmlName))
			{
				realUxXmlName = themeInfo.UxXmlName;
			}

			string realSkinName = skinName;
            if (realSkinName == null && !string.IsNullOrEmpty(themeInfo.SkinName))
			{
                realSkinName = themeInfo.SkinName;
			}

			if (EasterEgg != null && realUxXmlName == Drameza2020EasterEgg.ThemeName)
			{
				realSkinName = Drameza2020EasterEgg.SkinName;
			}

			String realCultureName = PathManager.GetRealCultureName(cultureName, themeInfo, appName, versionName);

			FrameSite frameSite = new FrameSite();
			// FrameSite is linked to the loader and the managers before ControlEngine.Init
			// receives it; the addin manager is attached later and only if addins are enabled.
			frameSite.Init(UxXmlLoader, FrameManager, CommandManager);

			// ControlEngine
            ControlEngine.Init(productName, versionName, appName, realUxXmlName, realSkinName, realCultureName, helpMainUrl, frameSite);

			// AddinManager
			if (!ControlEngine.Framework.IsOption("DisableAddin"))
			{
                AddinManager = new Talretec.Foundation.UI.Addin.AddinManager(this);
				frameSite.SetAddinManager(AddinManager);
			}

			// Frame
			this.FrameManager.Init(themeInfo, UxXmlLoader, this.ControlEngine.PathManager, this.ControlEngine.ContextMenuManager, this.ControlEngine.DlgManager);

			// Command
			this.CommandManager.Init();

			// DataSource
			this.DataSourceManager.Init();

            // When exactly one process with that updater name is running, a warning is shown and
            // the current process is killed; with zero, two or more such processes, start-up goes
            // on.
            if (!ControlEngine.Framework.IsOption("DisableCheckUpdaterProcess") && System.Diagnostics.Process.GetProcessesByName("TalretecUpdateProcess2020").Length == 1)
			{
				string btnTitle = ControlEngine.StringManager.GetString("IDS_Close") + "(&C)";
                Controls.MessageBox.Show(ControlEngine, ControlEngine.StringManager.GetString("IDS_CheckUpdateProcess"), ControlEngine.StringManager.AppName,
                    Controls.MessageBox.ButtonStyle.Ok, Controls.MessageBox.IconStyle.Warning, new string[] { btnTitle }, IntPtr.Zero);

				System.Diagnostics.Process.GetCurrentProcess().Kill();
				return false;
			}

            // DisableAIService is read here before it is forced to 1 further down, so this check
            // sees the configured value.
            if (ControlEngine.Framework.IsOption("DisableAIService")) 
            {
				CommandManager.SetIsCustom("OfficeTalkWorkspace", false);
            }
            // When online services are off, the commands tied to network features get
            // SetIsCustom(name, false), and OfficeTalkWorkspace is handled again here.
            if (ControlEngine.Framework.IsOption("DisableOnlineService")) 
            {
				CommandManager.SetIsCustom("DramezaDocsSubscription", false);
                CommandManager.SetIsCustom("SaveNetfficeDlg", false);
                CommandManager.SetIsCustom("LoadNetfficeDlg", false);
                CommandManager.SetIsCustom("LogInNetffice", false);
                CommandManager.SetIsCustom("DropboxDlg", false);
                CommandManager.SetIsCustom("GoogleDriveDlg", false);
                CommandManager.SetIsCustom("YandexDiskDlg", false);
                CommandManager.SetIsCustom("DramezaAssetDlg", false);
                CommandManager.SetIsCustom("SendButton", false);
                CommandManager.SetIsCustom("SendMailFileDlg", false);
                CommandManager.SetIsCustom("SendBrowserDlg", false);
                CommandManager.SetIsCustom("UserFeedbackDlg", false);
                CommandManager.SetIsCustom("Online", false);
                CommandManager.SetIsCustom("WebQnADlg", false);
                CommandManager.SetIsCustom("HelpDlg", false);
                CommandManager.SetIsCustom("OfficeTalkWorkspace", false);
            }
            // TalroTo alone covers the picture-conversion, hanja, dictionary, thesaurus and
            // file-finder commands, and the next block adds more when LightSize is also set.
            if (ControlEngine.Framework.IsOption("TalroTo")) 
			{
                CommandManager.SetIsCustom("ConvertPictureToOfficeDlg", false);
                CommandManager.SetIsCustom("ImportCharactersFromPictureDlg", false);
                CommandManager.SetIsCustom("ConvertHanjaDlg", false);
                CommandManager.SetIsCustom("HanjaNamesDicDlg", false);
                CommandManager.SetIsCustom("InsertHanjaButton", false);
                CommandManager.SetIsCustom("DicDlg", false);
                CommandManager.SetIsCustom("HanjaDictionaryDlg", false);
                CommandManager.SetIsCustom("ThesaurusDlg", false);
                CommandManager.SetIsCustom("FileFinderDlg", false);
            }
            // This group applies only when both "TalroTo" and "LightSize" are set, and it hides
            // cloud dialogs only when their Enable option is on.
            if (ControlEngine.Framework.IsOption("TalroTo") && ControlEngine.Framework.IsOption("LightSize")) 
			{
				if (ControlEngine.Framework.IsOption("EnableDropbox"))
				{
					CommandManager.SetIsCustom("DropboxDlg", false);
				}
				if (ControlEngine.Framework.IsOption("EnableGoogleDrive"))
				{
					CommandManager.SetIsCustom("GoogleDriveDlg", false);
				}
				if (ControlEngine.Framework.IsOption("EnableYandexDisk"))
				{
					CommandManager.SetIsCustom("YandexDiskDlg", false);
				}
                CommandManager.SetIsCustom("DramezaAssetDlg", false);
                CommandManager.SetIsCustom("UserFeedbackDlg", false);
                CommandManager.SetIsCustom("Online", false);
                CommandManager.SetIsCustom("WebQnADlg", false);
                CommandManager.SetIsCustom("HIMKeyboardButton", false);
                CommandManager.SetIsCustom("ConvertHanjaDlg", false);
                CommandManager.SetIsCustom("HanjaNamesDicDlg", false);
                CommandManager.SetIsCustom("InsertHanjaButton", false);
                CommandManager.SetIsCustom("ConvertBrailleButton", false);
                CommandManager.SetIsCustom("InsertKOGLDlg", false);
                CommandManager.SetIsCustom("DicDlg", false);
                CommandManager.SetIsCustom("AddonManagerDlg", false);
                CommandManager.SetIsCustom("HanjaDictionaryDlg", false);
                CommandManager.SetIsCustom("ThesaurusDlg", false);
                CommandManager.SetIsCustom("FileFinderDlg", false);
            }

			if (ControlEngine.Framework.IsOption("DisableScreenshot"))
			{
				CommandManager.SetIsCustom("InsertScreenShotButton", false);
			}

            // These options are forced on every Init after the groups above have read them, so the
            // checks below read the forced values.
            ControlEngine.Framework.SetOption("DisableDramezaSpace", 1);

			ControlEngine.Framework.SetOption("EnableDropbox", 0);
			ControlEngine.Framework.SetOption("EnableGoogleDrive", 0);
			ControlEngine.Framework.SetOption("EnableYandexDisk", 0);
            ControlEngine.Framework.SetOption("DisableAIService", 1);
            ControlEngine.Framework.SetOption("DisableUserSet", 1);
            ControlEngine.Framework.SetOption("DisableDialogHelp", 1);
            ControlEngine.Framework.SetOption("DisableProductInfo", 1);

            // This reads DisableDramezaSpace just after it is set to 1 above.
            if (ControlEngine.Framework.IsOption("DisableDramezaSpace")) 
            {
				CommandManager.SetDisableCommand("TalretecSpaceTitlebarButton");
                CommandManager.SetDisableCommand("NetfficeDlg");
                CommandManager.SetDisableCommand("SaveNetfficeDlg");
                CommandManager.SetDisableCommand("LoadNetfficeDlg");
                CommandManager.SetDisableCommand("TalretecSpaceDocShareDlg");
                CommandManager.SetDisableCommand("TalretecSpaceSaveConfig");
                CommandManager.SetDisableCommand("TalretecSpaceLoadConfig");
                CommandManager.SetDisableCommand("TalretecSpaceResetConfig");
                CommandManager.SetDisableCommand("LogInNetffice");
                CommandManager.SetDisableCommand("NetfficeSaveAs");
                CommandManager.SetDisableCommand("NetfficeOpen");
                CommandManager.SetDisableCommand("NetfficeAccountDlg");
            }
            // The three cloud Enable options were set to 0 above, so these disable calls follow
            // that forced value rather than the configured one.
            if (!ControlEngine.Framework.IsOption("EnableDropbox")) 
            {
				CommandManager.SetDisableCommand("DropboxButton");
                CommandManager.SetDisableCommand("DropboxDlg");
            }
            if (!ControlEngine.Framework.IsOption("EnableGoogleDrive")) 
            {
				CommandManager.SetDisableCommand("GoogleDriveButton");
                CommandManager.SetDisableCommand("GoogleDriveDlg");
            }
            if (!ControlEngine.Framework.IsOption("EnableYandexDisk")) 
            {
				CommandManager.SetDisableCommand("YandexDiskButton");
                CommandManager.SetDisableCommand("YandexDiskDlg");
            }

			// These three commands get SetIsCustom(false) on every Init, whatever the options say.
			CommandManager.SetIsCustom("DramezaAssetDlg", false);
			CommandManager.SetIsCustom("UserConfigDlg", false);
			CommandManager.SetIsCustom("UserSkinDlg", false);

			// The updater branch returns false before this line, so IsInitialized stays false on
			// that path.
			this.IsInitialized = true;
			return true;
		}

		/// <summary>
		/// 해당 프레임웍 객체가 가지고 있던 모든 자원을 해제합니다.
		/// </summary>
		public virtual void Exit()
		{
			// The easter egg goes first because its Dispose unhooks handlers through
			// FrameEngine.FrameManager, which is set to null just below.
			if(EasterEgg != null)
            {
				EasterEgg.Dispose();
				EasterEgg = null;
            }

			if (this.FrameManager != null)
			{
				this.FrameManager.Dispose();
				this.FrameManager = null;
			}
			if (this.CommandManager != null)
			{
				this.CommandManager.Dispose();
				this.CommandManager = null;
			}
			if (this.DataSourceManager != null)
			{
				this.DataSourceManager.Dispose();
				this.DataSourceManager = null;
			}
			if (UxXmlLoader != null)
			{
				UxXmlLoader.Dispose();
				UxXmlLoader = null;
			}
			if (AddinManager != null)
			{
				AddinManager.Dispose();
				AddinManager = null;
			}
			// ControlEngine is handled last: dialog data is cleared, recent data and options are
			// saved, and then the engine exits and the reference is dropped.
			if (ControlEngine != null)
			{
				ControlEngine.RecentManager.ClearDlgPosition();
				ControlEngine.RecentManager.ClearDlgSizeAndLocationChangedInfo();
				ControlEngine.RecentManager.ClearDlgFirstMeasureInfo();
                ControlEngine.RecentManager.ClearAllTFCLastDirPath();				

                // A skin or culture change during the session also clears the stored dialog
                // positions and sizes, so they are not reused with the new look.
                if (ControlEngine.SkinManager.IsSkinChanged ||
                    ControlEngine.StringManager.IsCultureChanged)
                {
                    ControlEngine.RecentManager.ClearDlgPositionAndSize();
                }

                // Only a non-empty changed culture is written, under the app name in this
                // version's ThemeInfo file.
                if (ControlEngine.StringManager.IsCultureChanged && !string.IsNullOrEmpty(ControlEngine.StringManager.ChangedCulture))
				{
					Controls.Manager.IniManager iniManager = new Controls.Manager.IniManager(Controls.Manager.PathManager.GetThemeInfoPath(ControlEngine.PathManager.VersionName));
					iniManager.SetValue(ControlEngine.PathManager.AppName, "ThemeInfo", "CultureName", "value", ControlEngine.StringManager.ChangedCulture);
				}

				ControlEngine.RecentManager.Save();
				ControlEngine.Framework.SaveOption();
				ControlEngine.Exit();
				this.ControlEngine = null;
			}
		}

		public bool InitEasterEgg(string appName, string versionName)
		{
			// Call this after the constructor, since the easter egg reads FrameManager and
			// ControlEngine.PathManager when it is built, and before Init so that the event skin
			// override applies.
			EasterEgg = new Drameza2020EasterEgg(this, appName, versionName);

			return false;
		}

        public static bool IsRequiredReboot()
        {
            // The view matches the OS bitness, so a 64-bit OS is read through its 64-bit registry
            // view even from a 32-bit process.
            var clsidKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32);
            if (clsidKey != null)
            {
                Microsoft.Win32.RegistryKey subKey = clsidKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", false);
                if (subKey != null)
                {
                    // Any value under this name in RunOnce counts, whatever it holds, and the
                    // method then returns true whether or not the user agrees to restart.
                    if (subKey.GetValue("rraReboot120") != null)
                    {
						string Message = null;
						// A Korean UI culture gets the Korean message, and every other culture
						// gets the English one.
						if (System.Globalization.CultureInfo.CurrentCulture.Name == "ko-KR")
						{
							Message = "한컴오피스가 정상적으로 업데이트되지 않았습니다. 컴퓨터를 다시 시작하지 않으면 한컴오피스를 실행할 수 없습니다. 지금 다시 시작하시겠습니까?";
						}
						else
						{
							Message = "Drameza Office was not updated correctly. Drameza Office cannot be run until you restart your computer. Do you want to restart it now?";
						}
                        if (System.Windows.MessageBox.Show(Message, System.Diagnostics.Process.GetCurrentProcess().ProcessName, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            // shutdown.exe with -r -t 0 restarts Windows at once.
                            System.Diagnostics.Process.Start("shutdown.exe", "-r -t 0");
                        }
                        return true;
                    }
                }
            }
            return false;
        }
	}
}
