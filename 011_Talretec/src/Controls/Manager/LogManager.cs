/*
 * Collects usability events as comma-separated lines in memory, writes them at save time to a
 * timestamped file under the roaming application data folder and zips it, and writes separate
 * exception reports that include memory statistics. Recording is gated by IsEnableUsabilityLog and
 * by framework options. Init trims oversized log folders, arms the idle timer and records the
 * start event. When five minutes pass without a RestartUserInputCheckingTimer call, the tick
 * launches the external uploader once and deletes the exception folder. Debug tracing is a
 * separate static path that writes only when a debug folder exists.
 */
using Talretec.Foundation.Interface;
using Talretec.Util;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Windows.Threading;

namespace Talretec.Controls.Manager
{
	public sealed class LogManager
	{
		public enum UsabilityLogType
		{
			None = 0,
			App_Started = 1,
			App_Exited = 2,
			Actor_Executed = 3,
			Workspace_Status_Changed = 4,
			ToolBox_Changed = 5,
			ToolBoxGallery_Executed = 6,
			App_Version = 7,
			FileOpen_Format = 8,
			FileSave_Format = 9,
			Launcher_AppExecuted = 10,
		};

		/// <summary>
		/// Cap on buffered usability lines: once the list holds more than 10000 entries,
		/// AddUsabilityLog drops the oldest before each add, so the list stays at 10001 entries.
		/// </summary>
		private const int MaxLineCount = 10000;				// 최대 줄수
		private const int SendingInterval = 5;				// 사용자 입력 없을 경우 로그를 보내는 시간 단위(in - Minutes)
		/// <summary>
		/// The Remove*Log methods compare this as 10 * 1024 * 1024 = 10,485,760 against the folder
		/// size that PathUtil.GetCapacity reports.
		/// </summary>
		private const int MaxLogSize = 10 /*MB*/;		// 로그폴더에 로그를 기록할 수 있는 최대 공간(10M)

		/// <summary>
		/// Cached per process by the first WriteDebuggingLog call: null means not yet checked, and
		/// a debug folder created after that check is not seen by this process.
		/// </summary>
		private static bool? isExistDebugLogDir = null;
		private static string debugLogFilePath = null;




		/// <summary>
		/// Lower-case app names for which logging is enabled; IsEnableUsabilityLog compares the
		/// lower-cased AppName against each entry.
		/// </summary>
		public readonly string[] TargetAppNames = new string[]{"hwp", "hcell", "hshow", "hword"};

		private Engine Engine { get; set; }
		/// <summary>
		/// Shared buffer for GetFormattedUsabilityLog; it is cleared on each call, so only the
		/// returned string survives that call.
		/// </summary>
		private StringBuilder logFormat = new StringBuilder();
		private List<string> usabilityLogs = new List<string>();
		/// <summary>
		/// Fires once after SendingInterval minutes without a restart; the tick unsubscribes itself
		/// and then calls SendLog.
		/// </summary>
		private DispatcherTimer userInputCheckingTimer;
		/// <summary>
		/// These two flags make RemoveExceptionLog and RemoveUsabilityLog run their size check at
		/// most once per instance.
		/// </summary>
		private bool isExceptionLogRemoved = false;
		private bool isUsabilityLogRemoved = false;
		/// <summary>
		/// Set by the first tick; after that RestartUserInputCheckingTimer does nothing, so each
		/// instance sends at most once.
		/// </summary>
		private bool isLogSended = false;
		/// <summary>
		/// Created by the first AddExcludingCommandName call; while null, no command is excluded.
		/// </summary>
		private List<string> excludingCommandNames = null;

		public LogManager(Engine engine)
		{
			this.Engine = engine;

			// Built with a five-minute interval but not started here;
			// RestartUserInputCheckingTimer starts it.
			this.userInputCheckingTimer = new DispatcherTimer();
			this.userInputCheckingTimer.Interval = new TimeSpan(0, 0, LogManager.SendingInterval, 0);
			this.userInputCheckingTimer.Tick += userInputCheckingTimer_Tick;
		}

		/// <summary>
		/// Trims oversized log folders first, then arms the idle timer and records App_Started with
		/// the entry assembly's file version. The entry is added directly, without the checks
		/// AddUsabilityLog applies, and is skipped when there is no entry assembly or its file is
		/// missing.
		/// </summary>
		public void Init()
		{
			RemoveExceptionLog();
			RemoveUsabilityLog();

            RestartUserInputCheckingTimer();

			Assembly entryAssem = Assembly.GetEntryAssembly();
			if ((entryAssem != null) && string.IsNullOrEmpty(entryAssem.Location) == false && File.Exists(entryAssem.Location) == true)
			{
				FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(entryAssem.Location);
				if (fileVersionInfo != null)
				{
					this.usabilityLogs.Add(GetFormattedUsabilityLog(UsabilityLogType.App_Started, fileVersionInfo.FileVersion));
				}
				else
				{
					// Fallback version text used when no version info object is returned.
					this.usabilityLogs.Add(GetFormattedUsabilityLog(UsabilityLogType.App_Started, "10.0.0.0"));
				}
			}
		}

		/// <summary>
		/// 로그 기록가능여부를 반환합니다.
		/// </summary>
		public bool IsEnableUsabilityLog()
		{
			if (this.TargetAppNames == null) return false;
			// Hosted modes (ActiveX, OLE server or OLE in-place server) disable recording whatever
			// the app name is.
			if (this.Engine.ActiveXMode == true) return false;
			if (this.Engine.Framework != null)
			{
				if (this.Engine.Framework.IsOleServerMode() == true)
					return false;
				if (this.Engine.Framework.IsOleInPlaceServerMode() == true)
					return false;
			}

			// The comparison ignores case through ToLower, so an AppName that differs from a
			// target name only in case still matches.
			string currentAppName = this.Engine.PathManager.AppName.ToLower();
			foreach (var appName in this.TargetAppNames)
			{
				if (currentAppName == appName)
					return true;
			}

			return false;
		}

		/// <summary>
		/// An entry is dropped when the app is not a target, the EnableLog option is off, or it is
		/// an Actor_Executed entry whose command name is on the exclusion list.
		/// </summary>
		public void AddUsabilityLog(UsabilityLogType type, string content, params string[] addedContents)
		{
			if (IsEnableUsabilityLog() == false) return;
			if (this.Engine.Framework.IsOption("EnableLog") == false) return;

			// 제외 대상 명령은 판별합니다.
			if (type == UsabilityLogType.Actor_Executed &&
				this.excludingCommandNames != null &&
				this.excludingCommandNames.Contains(content) == true)
			{
				return;
			}

			// 제한된 최대 라인이 넘어가면 가장 오래된 로그는 제거합니다.
			if (LogManager.MaxLineCount < this.usabilityLogs.Count)
				this.usabilityLogs.RemoveAt(0);

			// Stored pre-formatted as "<time>,<type number>,<content>[,extras]", so later
			// comparisons work on plain strings.
			this.usabilityLogs.Add(GetFormattedUsabilityLog(type, content, addedContents));
		}

		/// <summary>
		/// Does nothing without a framework, with an empty buffer or when EnableLog is off; it does
		/// not call IsEnableUsabilityLog itself.
		/// </summary>
		public void SaveUsabilityLog()
		{
			if (this.Engine.Framework == null) return;
			if (this.usabilityLogs == null || this.usabilityLogs.Count == 0) return;
			if (this.Engine.Framework.IsOption("EnableLog") == false) return;

			string appName = this.Engine.PathManager.AppName;
			if (string.IsNullOrEmpty(appName) == true)
				appName = "temp";

			string logFolderPath = GetUsabilityLogFolderPath(appName);
			string logFileName = appName + "_" + this.Engine.RecentManager.UserGuid + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";
			string logFilePath = logFolderPath + logFileName;
			// The name carries the time only to the second, so a save that hits an existing file
			// of the same name is abandoned, including the App_Exited entry.
			if (PathUtil.ExistsFile(logFilePath) == true)
				return;

			DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(logFilePath));
			try
			{
				if (directoryInfo.Exists == false)
					directoryInfo.Create();

				// App_Exited goes into the buffer itself and the buffer is not cleared, so a later
				// save by the same instance writes this entry again.
				this.usabilityLogs.Add(GetFormattedUsabilityLog(UsabilityLogType.App_Exited, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

				using (StreamWriter sw = new StreamWriter(logFilePath))
				{
					foreach (string content in this.usabilityLogs)
						sw.WriteLine(content);
				}
			}
			catch (Exception ex)
			{
			}

			// Write failures are caught and ignored above; the zip step runs whenever a .log file
			// exists at this path.
			if (File.Exists(logFilePath))
			{
				try
				{
					// 서버 전송 속도 개선을 위해 파일 확장자를 .zip으로 변경하여 파일의 용량을 줄임
					using (ZipFile zip = new ZipFile())
					{
						// The empty directory argument puts the log at the archive root; the
						// archive path is the log path with ".log" replaced by ".zip".
						zip.AddFile(logFilePath, string.Empty);
						zip.Save(logFilePath.Replace(".log", ".zip"));
					}
				}
				catch (Exception ex)
				{
				}

				// This delete sits outside the try, so the plain .log is removed even when zipping
				// threw.
				File.Delete(logFilePath);
			}
		}

		/// <summary>
		/// Duplicates are ignored, so one RemoveExcludingCommandName call re-enables a command
		/// fully.
		/// </summary>
		public void AddExcludingCommandName(string commandName)
		{
			if (this.excludingCommandNames == null)
				this.excludingCommandNames = new List<string>();

			if (this.excludingCommandNames.Contains(commandName) == false)
				this.excludingCommandNames.Add(commandName);
		}

		public void RemoveExcludingCommandName(string commandName)
		{
			if (this.excludingCommandNames != null)
				this.excludingCommandNames.Remove(commandName);
		}

		public void ClearExcludingCommandNames()
		{
			if (this.excludingCommandNames != null)
				this.excludingCommandNames.Clear();
		}

		/// <summary>
		/// Returns the exception folder path when a file was written, or null when logging is
		/// disabled, e is null, or a file with the same-second name already exists.
		/// </summary>
		public string SaveExceptionLog(DispatcherUnhandledExceptionEventArgs e)
		{
			if (IsEnableUsabilityLog() == false) return null;
			if (this.Engine.Framework == null) return null;
			if (this.Engine.Framework.IsOption("EnableExceptionLog") == false) return null;

			if (e == null) return null;

			string appName = this.Engine.PathManager.AppName;
			string guid = this.Engine.RecentManager.UserGuid;
			return SaveExceptionLogInternal(appName, guid, e);
		}

		private static string SaveExceptionLogInternal(string appName, string guid, DispatcherUnhandledExceptionEventArgs e)
		{
			// ... Make file name
			if (string.IsNullOrEmpty(appName) == true)
				appName = "temp";

			string logFolderPath = GetExceptionLogFolderPath(appName);
			string logFileName = appName + "_Exception_" + guid + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";
			string logFilePath = logFolderPath + logFileName;
			if (PathUtil.ExistsFile(logFilePath) == true)
				return null;

			// ... Create sub directory path
			DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(logFilePath));
			// Unlike the usability save, folder creation and writing here are not wrapped in try,
			// so IO errors reach the caller.
			if (d.Exists == false)
				d.Create();

			// ... Make exception string
			string content = "";

			// App version
			Assembly entryAssem = Assembly.GetEntryAssembly();
			// The version header is added only when the entry assembly has a file on disk.
			if ((entryAssem != null) && string.IsNullOrEmpty(entryAssem.Location) == false && File.Exists(entryAssem.Location) == true)
			{
				FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(entryAssem.Location);
				if (fileVersionInfo != null)
				{
					content += string.Format("App version: {0}\r\n\r\n", fileVersionInfo.FileVersion);
				}
			}

			// exceptionException Trace
			content += e.Exception.ToString();

			// ... Collect memory
			int gen0Count = GC.CollectionCount(0);
			int gen1Count = GC.CollectionCount(1);
			int gen2Count = GC.CollectionCount(2);
			// GetTotalMemory(true) runs a collection before returning, and the generation counts
			// above were read before that collection.
			long totalMemory = GC.GetTotalMemory(true);

			Process process = Process.GetCurrentProcess();
			// Byte counts are divided by 1024 to give KB, e.g. 52,428,800 bytes becomes 51,200.
			long workingSize = process.WorkingSet64 / 1024;
			long virtualSize = process.VirtualMemorySize64 / 1024;

			// ... Write log file.
			using (StreamWriter sw = new StreamWriter(logFilePath))
			{
				// 메모리 정보를 기록하여 전송 하도록 한다.
				sw.WriteLine(string.Format(".NET CLR TotalMemory : {0} Bytes", totalMemory));
				sw.WriteLine(string.Format("Gen0 Count : {0}", gen0Count));
				sw.WriteLine(string.Format("Gen1 Count : {0}", gen1Count));
				sw.WriteLine(string.Format("Gen2 Count : {0}", gen2Count));
				sw.WriteLine(string.Format("Virtual Memory Size : {0} KBytes", virtualSize));
				sw.WriteLine(string.Format("Working Set Size : {0} KBytes", workingSize));

				// Exception
				sw.WriteLine("");
				sw.WriteLine(content);
			}

			return logFolderPath;
		}

		/// <summary>
		/// Example: Actor_Executed with content "Open" and extras "a" and "b" gives
		/// "&lt;time&gt;,3,Open,a,b"; with no extras there is no trailing comma. The type is
		/// written as its number and commas inside values are not escaped.
		/// </summary>
		private string GetFormattedUsabilityLog(UsabilityLogType type, string content, params string[] addedContents)
		{
			logFormat.Clear();
			logFormat.AppendFormat(CultureInfo.InvariantCulture, "{0},{1},{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ((int)type).ToString(), content);

			// 추가 로그
			if (addedContents != null && addedContents.Length > 0)
			{
				logFormat.Append(",");
				for (int i = 0; i < addedContents.Length; i++)
				{
					logFormat.Append(addedContents[i]);
					if (i < addedContents.Length - 1)
						logFormat.Append(",");
				}
			}

			return logFormat.ToString();
		}

		/// <summary>
		/// The formatted text carries the current time to the second, so a match needs the last
		/// entry to come from the same second with the same type and contents.
		/// </summary>
		public bool EqualsWithLastLog(UsabilityLogType type, string content, params string[] addedContents)
		{
			if (this.usabilityLogs != null && this.usabilityLogs.Count > 0)
			{
				if (this.usabilityLogs[this.usabilityLogs.Count - 1] == GetFormattedUsabilityLog(type, content, addedContents))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Each call stops and restarts the five-minute countdown; a missing framework or
		/// EnableLogServer being off stops the timer instead, and after the send the call is
		/// ignored.
		/// </summary>
		public void RestartUserInputCheckingTimer()
		{
			if (this.isLogSended == true)
				return;

			if (this.Engine.Framework == null)
			{
				this.userInputCheckingTimer.Stop();
				return;
			}

			// 비정상 종료 로그를 전송하지 않는 옵션이면 타이머 사용하지 않는다.
			if (this.Engine.Framework.IsOption("EnableLogServer") == false)
			{
				this.userInputCheckingTimer.Stop();
				return;
			}

			this.userInputCheckingTimer.Stop();
			this.userInputCheckingTimer.Start();
		}

		/// <summary>
		/// 개발시 디버깅하기 위한 로그를 출력해 주는 함수
		/// 이 함수를 사용하기 위해서는 디버깅용 로그 디렉토리가 존재해야 한다.
		/// </summary>
		public static void WriteDebuggingLog(StackFrame sf, string message = null)
		{
			// The first call decides for the whole process whether the debug folder exists and
			// fixes the target file name.
			if(isExistDebugLogDir == null)
			{
				string debugLogFolPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + @"Talretec\Debug\";

				if(Directory.Exists(debugLogFolPath))
				{
					string moduleName = Assembly.GetEntryAssembly().ManifestModule.Name;
					// Three entry executable names map to other log names; any other module name
					// is used as it is.
					if(moduleName == "Doc.exe")
						moduleName = "Hword";
					else if(moduleName == "Brief.exe")
						moduleName = "HShow";
					else if(moduleName == "Table.exe")
						moduleName = "HCell";

					isExistDebugLogDir = true;
					debugLogFilePath = debugLogFolPath + moduleName + ".log";
				}
				else
					isExistDebugLogDir = false;
			}	

			if(isExistDebugLogDir == true)
			{
				// Each line shows local time, process id, the frame's declaring type and method,
				// and its source file and line; without debug symbols the file comes back null and
				// the line as 0.
				string content = string.Format("[{0}][PID: {1}][{2}::{3}][{4} Ln: {5}]", DateTime.Now.ToString(),
																					Process.GetCurrentProcess().Id.ToString(),
																					sf.GetMethod().DeclaringType.Name,
																					sf.GetMethod().Name,
																					sf.GetFileName(),
																					sf.GetFileLineNumber());
				if(string.IsNullOrEmpty(message) == false)
					content += " " + message;

				// Opens in append mode with UTF-8 on every call, so each message costs one open
				// and close of the file.
				using (StreamWriter sw = new StreamWriter(debugLogFilePath, true, Encoding.UTF8))
				{
					sw.WriteLine(content);
				}
			}
		}

		private void userInputCheckingTimer_Tick(object sender, EventArgs e)
		{
			// Marking sent and unhooking before SendLog means the timer can neither fire again nor
			// be restarted.
			this.isLogSended = true;
			this.userInputCheckingTimer.Stop();
			this.userInputCheckingTimer.Tick -= userInputCheckingTimer_Tick;
			SendLog();
		}

		/// <summary>
		/// 비정상 종료 로그를 전송합니다.
		/// </summary>
		private void SendLog()
		{
			// 로그 기록 대상 앱이 아니면 리턴
			if (IsEnableUsabilityLog() == false) return;

			// 비정상 종료 로그를 전송하지 않는 옵션이면 리턴
			if (this.Engine.Framework.IsOption("EnableLogServer") == false) return;

			// Each precondition returns silently: no network, no uploader executable in BinDir, or
			// a block date still in the future.
			if (NetworkInterface.GetIsNetworkAvailable() == false) return;
			string exeFolder = this.Engine.PathManager.BinDir;
			if (File.Exists(exeFolder + "TalretecLogUploader.exe") == false) return;
			string blockedDateString = this.Engine.Framework.GetOptionString("LogServerBlockedDate");
			if (string.IsNullOrEmpty(blockedDateString) == false)
			{
				// The stored text must match "yyyy/MM/dd HH:mm:ss" exactly or ParseExact throws;
				// once the date has passed, the option is cleared so the check is not repeated.
				DateTime blockedDate = DateTime.ParseExact(blockedDateString, "yyyy/MM/dd HH:mm:ss", CultureInfo.CurrentCulture);
				if (DateTime.Now < blockedDate) return; // 차단날짜보다 작으면 전송 X
				this.Engine.Framework.SetOptionString("LogServerBlockedDate", string.Empty, true);
			}

			string productType = "1201"; // 1201, or 1204 when not for sale
			if (this.Engine.Framework.IsOption("NotForSale"))
				productType = "1204";

			FileVersionInfo fileExeVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
			string versionMajor = fileExeVersionInfo.FileMajorPart.ToString();
			string versionMinor = fileExeVersionInfo.FileMinorPart.ToString();
			string appVersion = (versionMajor + "." + versionMinor);

			string appName = "HUC";
			string serverGuid = this.Engine.RecentManager.UserGuid;
			// Passed without a trailing separator because includeEndingSlash is false.
			string uploadFolderPath = GetUsabilityLogFolderPath(this.Engine.PathManager.AppName, false);
			string logServerUrl = (this.Engine.Framework.GetOptionString("LogUploadUrl"));

			if (Directory.Exists(uploadFolderPath) == true && Directory.GetFiles(uploadFolderPath) != null &&
				string.IsNullOrEmpty(logServerUrl) == false && Uri.IsWellFormedUriString(logServerUrl, UriKind.Absolute) == true)
			{
				// Argument order: user GUID, product type, version and app name, then the quoted
				// URL, upload folder and option file path.
				string argument = String.Format("{0} {1} {2} {3} \"{4}\" \"{5}\" \"{6}\"",
					serverGuid, productType, appVersion, appName, logServerUrl, uploadFolderPath,
					this.Engine.PathManager.OptionInfoPath);

				// Process.Start does not wait, so SendLog returns while the upload may still be
				// running.
				Process.Start(exeFolder + "TalretecLogUploader.exe", argument);
			}

			// The exception folder is deleted once the earlier checks have passed, whether or not
			// the uploader was started.
			uploadFolderPath = GetExceptionLogFolderPath(this.Engine.PathManager.AppName, false);

			if (Directory.Exists(uploadFolderPath) == true)
				Directory.Delete(uploadFolderPath, true);
		}

		/// <summary>
		/// Example: app name "x" gives the roaming data folder plus the Log subfolder and "x\" by
		/// default, and no final backslash when includeEndingSlash is false.
		/// </summary>
		private static string GetUsabilityLogFolderPath(string appName, bool includeEndingSlash = true)
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + @"Talretec\Log\" + appName;
			if(includeEndingSlash)
				path += @"\";

			return path;
		}

		private static string GetExceptionLogFolderPath(string appName, bool includeEndingSlash = true)
		{
			string logFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Talretec\Exception\" + appName;
			if (includeEndingSlash)
				logFolderPath += @"\";

			return logFolderPath;
		}

		private void RemoveExceptionLog()
		{
			if (this.isExceptionLogRemoved == true || this.Engine.Framework == null) return;
			if (this.Engine.Framework.IsOption("EnableExceptionLog") == false) return;
			// The flag is set only after the option checks pass, so a call made while the option
			// is off leaves the check for a later call.
			this.isExceptionLogRemoved = true;

			string folderPath = GetExceptionLogFolderPath(this.Engine.PathManager.AppName);
			// The whole folder is cleared, not just the oldest files, once its reported size
			// passes 10,485,760.
			if (LogManager.MaxLogSize * 1024 * 1024 < PathUtil.GetCapacity(folderPath))
			{
				PathUtil.Clear(folderPath);
			}
		}

		/// <summary>
		/// Same rule as RemoveExceptionLog, applied to the usability folder and gated by EnableLog.
		/// </summary>
		private void RemoveUsabilityLog()
		{
			if (this.isUsabilityLogRemoved == true || this.Engine.Framework == null) return;
			if (this.Engine.Framework.IsOption("EnableLog") == false) return;
			this.isUsabilityLogRemoved = true;

			string folderPath = GetUsabilityLogFolderPath(this.Engine.PathManager.AppName);
			if (LogManager.MaxLogSize * 1024 * 1024 < PathUtil.GetCapacity(folderPath))
			{
				PathUtil.Clear(folderPath);
			}
		}
	}
}
