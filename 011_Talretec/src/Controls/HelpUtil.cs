/*
 * Opens help for the application. It first tries a web URL through the system shell, after a
 * browser check and an internet connection check shown in a progress dialog. If that fails it
 * falls back to a local compiled HTML help file, and it shows a warning when neither works.
 * Framework options can turn off all help or only the web step. The same web path opens the user
 * feedback page, and InternetCheckProgressEngineSite performs the connection check and records its
 * outcome.
 */
using System.IO;
using System.Text;
using ImageResource = Talretec.Controls.Image;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using System;


namespace Talretec.Controls
{
	public static class HelpUtil
	{
		/// <summary>
		/// Only a relativeHelp starting with '/' selects a topic; an empty one, or one without the
		/// slash, opens the app's general help. For "/a/b.htm" the web URL becomes "{help
		/// url}#t=a/b.htm", while the local file is opened with "::/a/b.htm".
		/// </summary>
		public static void DoDlgHelp(Engine engine, string relativeHelp, string appName = null, string resourceAppDir = null)
		{
			if (string.IsNullOrEmpty(relativeHelp))
			{
				DoHelp(engine, appName, resourceAppDir);
				return;
			}

			if (relativeHelp[0] != '/')
			{
				DoHelp(engine, appName, resourceAppDir);
				return;
			}

			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("{0}#t={1}", engine.PathManager.GetHelpUrl(appName), relativeHelp.Substring(1));

			DoHelp(engine, builder.ToString(), engine.PathManager.GetHelpPathName(appName, resourceAppDir), relativeHelp, appName, resourceAppDir);
		}

		public static void DoHelp(Engine engine, string appName = null, string resourceAppDir = null)
		{
			DoHelp(engine, engine.PathManager.GetHelpUrl(appName), engine.PathManager.GetHelpPathName(appName, resourceAppDir), null, appName, resourceAppDir);
		}

		/// <summary>
		/// No local help path is passed, so if web help is disabled or fails, the warning is shown.
		/// </summary>
		public static void DoMainHelp(Engine engine)
		{
			DoHelp(engine, engine.PathManager.HelpMainUrl, null, null);
		}

		/// <summary>
		/// "DisableHelp" stops everything silently, while "DisableWebHelp" skips only the web
		/// attempt. The warning appears only when the local file also cannot be used.
		/// </summary>
		private static void DoHelp(Engine engine, string url, string pathName, string relativeHelp, string appName = null, string resourceAppdir = null)
		{
			if (engine.Framework.IsOption("DisableHelp"))
			{
				return;
			}

			if (engine.Framework.IsOption("DisableWebHelp") == false)
			{
				if (DoWebHelp(engine, url))
				{
					return;
				}
			}

			if (DoHtmlHelp(engine.PathManager, pathName, relativeHelp, appName, resourceAppdir))
			{
				return;
			}

			engine.Framework.WarningMessageUsingKey("IDS_I_SPELL_HELP_OPENERROR");
		}

		private static bool DoWebHelp(Engine engine, string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return false;
			}

			if (IsSupportWebHelp() == false)
			{
				return false;
			}

			if (CheckEnableWeb(engine, url, "IDS_InternetCheck", "IDS_InternetCheckTitle") != EnableWebState.Success)
			{
				return false;
			}

			// ShellExecute reports success with a value greater than 32; lower values are error
			// codes.
			IntPtr result = NativeMethods.ShellExecute(IntPtr.Zero, "open", url, null, null, ShowCommands.SW_SHOW);
			return 32 < result.ToInt32();
		}

		/// <summary>
		/// Requires pathName to name an existing file. The string passed to HtmlHelpW is built
		/// again from PathManager: the plain help file when there is no topic, or "file::topic"
		/// using resourceAppDir otherwise. HtmlHelpW's result is not examined, so true is returned
		/// once it is called.
		/// </summary>
		private static bool DoHtmlHelp(PathManager pathManager, string pathName, string relativeHelp, string appName = null, string resourceAppDir = null)
		{
			if (string.IsNullOrEmpty(pathName))
			{
				return false;
			}

			if (File.Exists(pathName) == false)
			{
				return false;
			}

			StringBuilder builder = new StringBuilder();
			if (string.IsNullOrEmpty(relativeHelp))
			{
				builder.AppendFormat("{0}", pathManager.GetHelpPathName(appName, null));
			}
			else
			{
				builder.AppendFormat("{0}::{1}", pathManager.GetHelpPathName(appName, resourceAppDir), relativeHelp);
			}

			NativeMethods.HtmlHelpW(IntPtr.Zero, builder.ToString(), HTMLHelpCommand.HH_DISPLAY_TOPIC, IntPtr.Zero);
			return true;
		}


		/// <summary>
		/// Uses the two-call pattern of AssocQueryString. With a null buffer it returns S_FALSE (1)
		/// and sets charCount to the needed length; a second call then fills a buffer of that size
		/// and returns S_OK (0). Any other result returns false.
		/// </summary>
		private static bool IsSupportWebHelp()
		{
			uint charCount = 0;
			if (NativeMethods.AssocQueryString(
					ASSOCF.ASSOCF_NONE, 
					ASSOCSTR.ASSOCSTR_EXECUTABLE, 
					"http", "open", 
					null, ref charCount) != 0x01)
			{
				return false;
			}

			StringBuilder builder = new StringBuilder((int)charCount);
			if (NativeMethods.AssocQueryString(
					ASSOCF.ASSOCF_NONE, 
					ASSOCSTR.ASSOCSTR_EXECUTABLE, 
					"http", "open", 
					builder, ref charCount) != 0)
			{
				return false;
			}

			string executePath = builder.ToString();
			if (Path.GetFileNameWithoutExtension(executePath) == "iexplore")
			{
				if (System.Diagnostics.FileVersionInfo.GetVersionInfo(executePath).FileMajorPart < 8) // IE8 미만
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Returns Cancel for a null engine without showing anything. Otherwise the site's result,
		/// which starts at Success, is read after ProgressDlgUsingKey returns.
		/// </summary>
		public static EnableWebState CheckEnableWeb(Engine engine, string url, string messageKey, string titleKey, bool isDelayShow = false)
		{
			if (engine == null)
			{
				return EnableWebState.Cancel;
			}

			InternetCheckProgressEngineSite site = new InternetCheckProgressEngineSite(engine, url, messageKey, titleKey);
			engine.Framework.ProgressDlgUsingKey(-1, messageKey, titleKey, -1, site, isDelayShow);
			return site.EnableWebResult;
		}

		
		public static bool DoUserFeedback(Engine engine, string versionNum)
		{
			if (engine == null)
			{
				return false;
			}

			// The "UserFeedbackTestServer" option switches to the test server URL. The request
			// then goes through the same browser and connection checks as web help, so any failing
			// check also returns false.
			string url = string.Empty;
			if (engine.Framework.IsOption("UserFeedbackTestServer"))
			{
				url = engine.PathManager.UserFeedbackTestServerUrl;
			}
			else
			{
				url = engine.PathManager.UserFeedbackServerUrl;
			}

			string requestStr = GetUserFeedbackUrl(url, versionNum, engine.PathManager.AppName);
			return DoWebHelp(engine, requestStr);
		}

		/// <summary>
		/// Builds "{url}?prdtNm={version}&amp;osNm={OS product name} ({OS version
		/// string})&amp;csCtgrCd={code}". The code depends on productName, and any name not in the
		/// switch gets the default code.
		/// </summary>
		private static string GetUserFeedbackUrl(string url, string versionNum, string productName )
		{
			System.OperatingSystem osInfo = System.Environment.OSVersion;
			//1. 버전 
			string versionStr = string.Format("prdtNm={0}", versionNum);
			//2. 운영체제
			string osVersionStr = string.Format("osNm={0} ({1})", GetOSProductName(), osInfo.VersionString);
			//3. 청구유형코드
			string cSCtgrCdStr = string.Empty;
			switch (productName)
			{
				case "Hwp":
					{
						cSCtgrCdStr = "001001005";
					}
					break;

				case "HCell":
					{
						cSCtgrCdStr = "001001006";
					}
					break;

				case "HShow":
					{
						cSCtgrCdStr = "001001007";
					}
					break;
				case "Hword":
					{
						cSCtgrCdStr = "001001009";
					}
					break;
				case "Hpdf":
					{
						cSCtgrCdStr = "001001010";
					}
					break;
				default:
					{
						cSCtgrCdStr = "001001001";
					}
					break;
			}
			string cSCtgrCd = string.Format("csCtgrCd={0}", cSCtgrCdStr);

			string resultStr = string.Format("{0}?{1}&{2}&{3}", url, versionStr, osVersionStr, cSCtgrCd);

			//UTF8로 인코딩
			byte[] cp949 = Encoding.Default.GetBytes(resultStr);
			resultStr = Encoding.UTF8.GetString(cp949);

			return resultStr;
		}

		/// <summary>
		/// Returns an empty string when the key cannot be opened or has no ProductName value.
		/// </summary>
		private static string GetOSProductName()
		{
			string OSProductName = string.Empty;
			Registry registry = new Registry(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", false, Registry.RootKeyType.LocalMachine);
			if (registry.IsValid())
			{    
				if (registry.GetValue("ProductName") != null)
				{
					OSProductName = registry.GetValue("ProductName").ToString();
				}
			}
			return OSProductName;
		}
	}


	/// <summary>
	/// isCanceled and disposed are accessed only under thisLock, and Dispose clears its references
	/// under the same lock. This lets Run test both flags and make its dialog call without Engine
	/// being cleared in between.
	/// </summary>
	internal class InternetCheckProgressEngineSite : ProgressDlg.IProgressEngineSite, IDisposable
	{
		object thisLock = new object();

		private bool isCanceled;
		private bool disposed;

		/// <summary>
		/// Id is not assigned in this class; the value set from outside is passed back in the
		/// ProgressDlgUsingKey calls from Cancel and Run.
		/// </summary>
		public int Id { get; set; }
		public bool IsCanceled
		{
			get
			{
				lock (thisLock)
				{
					return isCanceled;
				}
			}
			set
			{
				lock (thisLock)
				{
					isCanceled = value;
				}
			}
		}

		private Engine Engine { get; set; }
		private string Url { get; set; }
		private string Message { get; set; }
		private string Title { get; set; }
		/// <summary>
		/// Starts as Success; Run sets Fail and Cancel sets Cancel, and whichever runs last decides
		/// what CheckEnableWeb returns.
		/// </summary>
		public EnableWebState EnableWebResult { get; set; }


		public InternetCheckProgressEngineSite(Engine engine, string url, string message, string title)
		{
			Engine = engine;
			Url = url;
			Message = message;
			Title = title;
			EnableWebResult = EnableWebState.Success;
			IsCanceled = false;
		}

		public bool Disposed
		{
			get
			{
				lock (thisLock)
				{
					return disposed;
				}
			}
			set
			{
				lock (thisLock)
				{
					disposed = value;
				}
			}
		}
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (Disposed)
			{
				return;
			}

			//Dispose 시 boolean type이 원자성을 지키지 않는 bug 발생함, lock
			lock (thisLock)
			{

				//리소스 해제 구현
				if (disposing)
				{
					//Managed
					Engine = null;
					Url = null;
					Message = null;
					Title = null;
				}
			}
			Disposed = true;
		}

		bool ProgressDlg.IProgressEngineSite.IsSupportCancel()
		{
			return true;
		}
		void ProgressDlg.IProgressEngineSite.Cancel()
		{
			IsCanceled = true;
			EnableWebResult = EnableWebState.Cancel;

			Engine.Framework.ProgressDlgUsingKey(Id, Message, Title, -2);
		}

		IntPtr  ProgressDlg.IProgressEngineSite.Run()
		{
			// A successful connection check leaves EnableWebResult at Success and makes no dialog
			// call; the return value is always IntPtr.Zero.
			int isConnect = 1;
			var result = NativeMethods.InternetCheckConnection(Url, isConnect, 0);
			if(result == false)
			{
				EnableWebResult = EnableWebState.Fail;

				lock (thisLock)
				{
					if (IsCanceled == false && Disposed == false)
					{
						//isCancled 체크도 하고, 인터넷 체크의 결과 보다 progressDialog가 닫히는 시간이 더 빠를 경우 이미 Dispose가 호출되어User Exception이 발생 할 수 있음
						Engine.Framework.ProgressDlgUsingKey(Id, Message, Title, -2);
					}
				}
			}

			return IntPtr.Zero;
		}
		void ProgressDlg.IProgressEngineSite.Complete(IntPtr param)
		{
		}
	}
}
