/*
 * Builds and serves the launcher's two app lists and decides, for each app, whether it can be run,
 * downloaded or installed and whether it is shown. It also starts the matching action. The office
 * and utility data sources are built lazily from parallel constant arrays. AppServiceStart reads
 * the option flags before AppsInit uses them to set each app's state and visibility. Downloads go
 * into a static queue shared by all instances and are handled one at a time on a thread-pool
 * thread. That thread runs each downloaded setup, and the setup's exit refreshes every app's
 * state. AppData properties are changed through the WPF dispatcher where the code may run off the
 * UI thread.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml;
using Talretec.Controls.AppDownload;
using Microsoft.Win32;
using Application = System.Windows.Application;

namespace Talretec.Controls.Manager
{
    using Registry = Microsoft.Win32.Registry;
    public class LauncherManager : IDisposable
    {
        /// <summary>
        /// True while a queue worker is running. QueueDownload and the worker read and write it
        /// under the DownloadWaiting lock, so at most one worker is started at a time.
        /// </summary>
        public static bool IsDowning = false;
        /// <summary>
        /// Queue of AppInfo entries. DownloadWaitingData holds the matching AppData at the same
        /// index, and both lists are only changed together under a lock on this list.
        /// </summary>
        public static ArrayList DownloadWaiting = new ArrayList();
        private static ArrayList DownloadWaitingData = new ArrayList();
        private Engine Engine { get; set; }
        public AppTag CurrentAppTag { get; set; }
        private DataSource officeApps;
        private DataSource utilityApps;
        bool disposed;
        /// <summary>
        /// Tag text of the entry the worker is handling, or null between entries.
        /// ProcessDownloadEach compares it with the app's tag.
        /// </summary>
        public static string DownloadIndex = null;
        /// <summary>
        /// Fixed table of started processes. RunProcess reuses the first empty or exited slot.
        /// </summary>
        Process[] ProcessList = new Process[20];
        int processNum = 0;
        private bool IsTalroTo = false;
        private bool IsOnlineServiceDisable = false;
        private bool IsLightSize = false;
        private bool IsIntAddinActive = false;
        private bool IsNetffice = false;

        public LauncherManager(Engine engine)
        {
            Engine = engine;
        }
        /// <summary>
        /// Set by AppServiceStart so that its setup runs only once per instance.
        /// </summary>
        bool isInit = false;

        public void Init()
        {
            CurrentAppTag = GetAppTag(Engine.PathManager.AppName);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                Engine = null;

                // The cached sources are disposed and cleared, so a later Get call would build new
                // ones.
                if (officeApps != null)
                {
                    officeApps.Dispose();
                    officeApps = null;
                }
                if (utilityApps != null)
                {
                    utilityApps.Dispose();
                    utilityApps = null;
                }

            }

            this.disposed = true;
        }

        void UnregisterEvent()
        {

        }

        /// <summary>
        /// Built once. The four essential-app constant arrays are read with the same index i, so
        /// their lengths and order must match. RefCount is raised once on creation.
        /// </summary>
        private void CreateOfficeDataSource()
        {
            if (officeApps == null)
            {
                officeApps = new DataSource(Engine);

                officeApps.RefCount = officeApps.RefCount + 1;

                for (int i = 0; i < AppInfoConstants.EssentialAppsArray.Count(); i++)
                {
                    AppData data = new AppData(Engine, AppInfoConstants.EssentialAppsArray[i], (AppTag)AppInfoConstants.EssentialAppsTag[i], null, null, null, null);
                    data.ExecutePath = GetExecutePath(AppInfoConstants.EssentialAppsPath[i]);
                    data.DownloadPath = AppInfoConstants.EssentialAppsDownloadURL[i];
                    officeApps.Add(data);
                }
            }
        }

        private void CreateUtilityDataSource()
        {
            if (utilityApps == null)
            {
                utilityApps = new DataSource(Engine);

                utilityApps.RefCount = utilityApps.RefCount + 1;

                // Names listed in ExcludeApps are skipped, so the utility source can hold fewer
                // entries than ToolsAppsArray.
                for (int i = 0; i < AppInfoConstants.ToolsAppsArray.Count(); i++)
                {
                    if (AppInfoConstants.ExcludeApps == null || !AppInfoConstants.ExcludeApps.Contains(AppInfoConstants.ToolsAppsArray[i]))
                    {
                        AppData data = new AppData(Engine, AppInfoConstants.ToolsAppsArray[i], (AppTag)AppInfoConstants.ToolsAppsTag[i], null, null, null, null);
                        data.ExecutePath = GetExecutePath(AppInfoConstants.ToolsAppsPath[i]);
                        data.DownloadPath = AppInfoConstants.ToolsAppsDownloadURL[i];
                        utilityApps.Add(data);
                    }
                }
            }
        }

        public DataSource GetOfficeDataSource()
        {
            CreateOfficeDataSource();
            return officeApps;
        }

        public DataSource GetUtilityDataSource()
        {
            CreateUtilityDataSource();
            return utilityApps;
        }

        /// <summary>
        /// Both sources are created on demand, and the office source is searched first. A tag
        /// present in both resolves to the office entry, and null means neither source has it.
        /// </summary>
        public AppData GetAppData(AppTag type)
        {
            AppData data = null;

            data = GetOfficeDataSource().GetData(type) as AppData;
            if (data == null)
            {
                data = GetUtilityDataSource().GetData(type) as AppData;
            }
            return data;
        }

        /// <summary>
        /// The match is exact and case-sensitive. Any other name, including null, gives
        /// AppTag.None.
        /// </summary>
        public AppTag GetAppTag(string appName)
        {
            switch (appName)
            {
                case "Hwp":
                    return AppTag.Hwp;
                case "Hword":
                    return AppTag.Hword;
                case "HShow":
                    return AppTag.HShow;
                case "HCell":
                    return AppTag.HCell;
                case "Hpdf":
                    return AppTag.Hpdf;
            }

            return AppTag.None;
        }

        /// <summary>
        /// Each case marks the launcher as the running source before starting the named actor.
        /// Unknown types do nothing.
        /// </summary>
        public void RunBodyPanel(Native.LauncherBodyType type)
        {
            switch (type)
            {
                case Native.LauncherBodyType.NewDocument:
                    Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Launcher);
                    Engine.ActorManager.Run("LauncherNewDocument", null);
                    break;

                case Native.LauncherBodyType.ContentDownload:
                    Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Launcher);
                    Engine.ActorManager.Run("LauncherContentsDownload", null);
                    break;

                case Native.LauncherBodyType.ViewAllApps:
                    Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Launcher);
                    Engine.ActorManager.Run("LauncherViewAllApps", null);
                    break;
            }
        }

        /// <summary>
        /// The order matters. Install paths are resolved before the option flags are read, and
        /// GetDataFromOptionInfo sets IsIntAddinActive, IsTalroTo and IsOnlineServiceDisable, which
        /// AppsInit uses to decide visibility.
        /// </summary>
        public void AppServiceStart()
        {
            if (isInit == true)
                return;

            AppInfoConstants.SetInstallPath();

            SetInstallPath();

            GetDataFromOptionInfo();

            AppsInit(this.GetOfficeDataSource(), AppType.Essential);
            AppsInit(this.GetUtilityDataSource(), AppType.Utility);

            isInit = true;
        }

        /// <summary>
        /// Dispatches on the state last set by SetInstallationType or by the download worker. Other
        /// types and non-AppData inputs are ignored.
        /// </summary>
        public void ExecuteAppWithType(object data)
        {
            AppData abData = data as AppData;
            if (abData == null)
            {
                return;
            }

            if (abData.InstallationType == InstallationType.Execute)
                ExecuteApp(abData);
            else if (abData.InstallationType == InstallationType.Download)
                DownloadApp(abData);
            else if (abData.InstallationType == InstallationType.Install)
                InstallApp(abData);
        }

        /// <summary>
        /// Queues the download without recomputing the installation type, unlike the object
        /// overload.
        /// </summary>
        public void DownloadApp(AppData data)
        {
            QueueDownload(data, false);
        }

        // Both download entry points queue here: one entry per update URL, and the first queued
        // entry starts the download thread.
        private void QueueDownload(AppData data, bool setInstallationType)
        {
            AppInfo info = new AppInfo();
            // The add-in setup gets its URL from PrepareIntAddinSetup instead of the app's stored
            // download path.
            if (data.DownloadName == AppInfoConstants.IntAddinSetup)
            {
                info.UpdateURL = AppInfoConstants.PrepareIntAddinSetup();
            }
            else
            {
                info.UpdateURL = data.DownloadPath;
            }
            info.Product = data.DownloadName;
            info.DownloadIndex = data.Tag.ToString();

            lock (DownloadWaiting)
            {
                bool isExist = false;
                // An entry is not added when its URL is already queued. This includes the entry
                // being downloaded, which stays at the head of the queue until it finishes.
                foreach (var w in DownloadWaiting)
                {
                    if (((AppInfo)w).UpdateURL == info.UpdateURL)
                    {
                        isExist = true;
                    }
                }

                if (!isExist)
                {
                    if (data.DownloadName == AppInfoConstants.IntAddinSetup)
                    {
                        AppInfoConstants.IntAddinIndex = data.Tag.ToString();
                    }
                    DownloadWaiting.Add(info);
                    DownloadWaitingData.Add(data);
                    if (setInstallationType)
                    {
                        SetInstallationType(data);
                    }
                    // Only an entry added while no worker runs starts one. The worker reads the
                    // queue head itself, so the data argument only needs to be a non-null AppData.
                    if (!IsDowning)
                    {
                        IsDowning = true;
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessDownloadThread), data);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the setup named after DownloadName from the download folder. No working directory
        /// is passed, so RunProcess hooks the exit and the app lists are refreshed when the setup
        /// ends.
        /// </summary>
        public void InstallApp(AppData data)
        {
            RunProcess(AppInfoConstants.AppDownloadDir + data.DownloadName + "_Setup.exe", null, null, false);
        }

        public void ExecuteApp(AppTag appTag)
        {
            ExecuteApp(GetAppData(appTag));
        }

        /// <summary>
        /// Takes a non-null ExecutePath, kills the updater, derives a working directory and an
        /// optional URL argument, starts the process through the shell, and logs the run.
        /// </summary>
        public void ExecuteApp(object data)
        {
            AppData abData = data as AppData;
            if (abData == null || abData.ExecutePath == null)
            {
                return;
            }

            string targetapp = null;
            // Any running updater process is killed before the app is started.
            UpdateProcessClose();
            // The working directory is the executable's folder including its trailing backslash:
            // "C:\Apps\Tool.exe" gives "C:\Apps\". A path without a backslash gives an empty
            // string, which RunProcess treats as no working directory.
            targetapp = abData.ExecutePath.Substring(0, abData.ExecutePath.LastIndexOf('\\') + 1);

            string url = "";
            AppTag type = (AppTag)abData.Tag;
            // Browser-backed entries get a URL as their command-line argument. The first entry
            // gets it only when IsNetfficeInstalled is false; GetExecutePath set that flag while
            // building the sources and then pointed ExecutePath at the browser.
            if (type == AppTag.DramezaSpace && !AppInfoConstants.IsNetfficeInstalled)
            {
                url = AppInfoConstants.MalangMalangDramezaSpaceUrl;
            }
            if (type == AppTag.TalretecTT)
            {
                url = AppInfoConstants.MalangMalngTalretecTTUrl;
            }
            if (type == AppTag.MalangMalangPlatfom)
            {
                url = AppInfoConstants.MalangMalngPlatfomUrl;
            }


            RunProcess(abData.ExecutePath, targetapp, url, true);

            // The usage log records the executable's file name, plus the URL when one was passed.
            var temp = Path.GetFileName(abData.ExecutePath);
            if (!string.IsNullOrEmpty(temp))
            {
                if (string.IsNullOrEmpty(url))
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.Launcher_AppExecuted, temp);
                else
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.Launcher_AppExecuted, temp, url);
            }
        }

        /// <summary>
        /// Queues the download and recomputes the app's installation type on the UI thread when a
        /// new entry is added.
        /// </summary>
        public void DownloadApp(object data)
        {
            AppData abData = data as AppData;
            if (abData == null)
            {
                return;
            }

            QueueDownload(abData, true);
        }

        /// <summary>
        /// Looks for the setup by AppName, whereas InstallApp uses DownloadName. Nothing happens
        /// when the file is missing.
        /// </summary>
        public void IntallApp(object data)
        {
            AppData abData = data as AppData;
            if (abData == null)
            {
                return;
            }

            if (File.Exists(AppInfoConstants.AppDownloadDir + abData.AppName + "_Setup.exe"))
            {
                RunProcess(AppInfoConstants.AppDownloadDir + abData.AppName + "_Setup.exe", null, null, false);
            }
        }

        /// <summary>
        /// Decides the state synchronously on the UI thread. An existing ExecutePath gives Execute.
        /// Otherwise, if there is a download path, the result is Install when the setup file is
        /// already in the download folder and Download when it is not. Without a download path the
        /// app stays Execute but disabled. A null ExecutePath only disables the app and keeps its
        /// previous type.
        /// </summary>
        public void SetInstallationType(object data)
        {
            AppData abData = data as AppData;
            if (abData == null)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (abData.ExecutePath == null)
                {
                    abData.IsEnabled = false;
                    return;
                }

                if (File.Exists(abData.ExecutePath))
                {
                    abData.InstallationType = InstallationType.Execute;
                    abData.IsEnabled = true;
                }
                else if (abData.DownloadPath != null)
                {
                    if (File.Exists(AppInfoConstants.AppDownloadDir + abData.DownloadName + "_Setup.exe"))
                    {
                        abData.InstallationType = InstallationType.Install;
                        abData.IsEnabled = true;
                    }
                    else
                    {
                        abData.InstallationType = InstallationType.Download;
                        abData.IsEnabled = true;
                    }
                }
                else
                {
                    abData.InstallationType = InstallationType.Execute;
                    abData.IsEnabled = false;
                }
            });
        }

        /// <summary>
        /// Finds a slot by walking the table. It stops at the first empty slot, or at the first
        /// exited or unreadable process, which it closes and reuses. With slots 0 and 1 running and
        /// slot 2 empty, the new process goes into slot 2; if slot 0 had exited, slot 0 would be
        /// reused.
        /// </summary>
        void RunProcess(string FileName, string WorkingDirectory, string Argument, bool UseShellExecute)
        {
            int i = 0;

            // 현재 Process 삭제
            foreach (Process iprePro in ProcessList)
            {
                if (iprePro == null)
                {
                    break;
                }
                try
                {
                    if (iprePro.HasExited)
                    {
                        ProcessList[i].Close();
                        break;
                    }

                }
                catch (Exception p)
                {
                    ProcessList[i].Close();
                    break;
                }
                i++;
            }
            processNum = i;

            // 현재 Process 생성
            ProcessList[processNum] = new Process();

            // 실행하는 방법
            ProcessStartInfo procInfo = new ProcessStartInfo();
            if (!string.IsNullOrEmpty(FileName))
            {
                procInfo.FileName = FileName;
                // Add-in setup files always get the one-click arguments, replacing any argument
                // that was passed in.
                if (FileName.Contains(AppInfoConstants.IntAddinSetup))
                    Argument = @"/OneClick /NoCancel";
            }
            else
            {
                return;
            }
            // 작업 경로
            if (!string.IsNullOrEmpty(WorkingDirectory))
            {
                procInfo.WorkingDirectory = WorkingDirectory;
            }
            else
            {
                // 프로세스가 종료될 때 윈도우로 이벤트 전달 기능 활성화
                ProcessList[processNum].EnableRaisingEvents = true;
                // Without a working directory the call is treated as a setup run. Exited is
                // enabled so that DownloadedProcess_Exited refreshes the app lists when the
                // process ends.
                ProcessList[processNum].Exited += new EventHandler(DownloadedProcess_Exited);
            }

            // 작업 인자
            if (!string.IsNullOrEmpty(Argument))
            {
                procInfo.Arguments = Argument;
            }

            // UseShellExecute is set only when requested; otherwise the ProcessStartInfo default
            // is kept.
            if (UseShellExecute)
            {
                procInfo.UseShellExecute = true;
            }

            ProcessList[processNum].StartInfo = procInfo;
            // A Win32Exception from Start is caught and ignored, so the caller is never told that
            // the process did not start.
            try
            {
                ProcessList[processNum].Start();
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                if (e.NativeErrorCode == 1223)
                    e.ToString();
            }
        }

        /// <summary>
        /// Recomputes every app's state and visibility after a setup process ends. It then closes
        /// each table entry whose process has exited or can no longer be queried. The closed
        /// objects stay in their slots, and RunProcess later reuses them through its exception
        /// path.
        /// </summary>
        private void DownloadedProcess_Exited(object sender, EventArgs e)
        {
            int i = 0;

            AppsInit(this.GetOfficeDataSource(), AppType.Essential);
            AppsInit(this.GetUtilityDataSource(), AppType.Utility);

            // 종료된 Process 정리
            foreach (Process iprePro in ProcessList)
            {
                if (iprePro != null)
                {

                    try
                    {
                        if (iprePro.HasExited)
                        {
                            ProcessList[i].Close();
                        }
                    }
                    catch (Exception p)
                    {
                        ProcessList[i].Close();
                    }
                }
                i++;
            }
        }

        void UpdateProcessClose()
        {
            // Kills every process with the fixed updater name. The kill pass is repeated ten
            // times, and an exception only ends the current pass, so a process that is already
            // gone does not stop later attempts. Nothing waits for the processes to exit.
            Process[] updateProcess = Process.GetProcessesByName("TalretecUpdateProcess2022");
            if (updateProcess.Length < 1)
            {
                return;
            }

            for (int i = 0; i < 10; i++)
            {
                try
                {
                    foreach (Process prc in updateProcess)
                    {
                        prc.Kill();
                    }
                }
                catch (Exception e) { }
            }
        }

        private void LogWrite(string message)
        {
        }

        /// <summary>
        /// Works off the queue until it is empty, handling one entry at a time outside the lock.
        /// </summary>
        void ProcessDownloadThread(object data)
        {
            AppData appData = data as AppData;
            if (appData == null)
            {
                return;
            }

            while (true)
            {
                AppInfo TargetInfo;
                lock (DownloadWaiting)
                {
                    // IsDowning is cleared under the same lock that QueueDownload uses. A newly
                    // added entry is therefore either seen by this loop or starts a new worker.
                    if (DownloadWaiting.Count == 0)
                    {
                        IsDowning = false;
                        break;
                    }
                    // The head is only read here and is removed after processing, so
                    // QueueDownload's URL check still sees the entry in progress.
                    TargetInfo = ((AppInfo)DownloadWaiting[0]);
                    appData = (AppData)DownloadWaitingData[0];
                }
                bool processSuccess = false;
                DownloadIndex = TargetInfo.DownloadIndex;

                //Each Process Download
                processSuccess = ProcessDownloadEach(appData, TargetInfo);

                // Progress is reset to 0 after every entry, whether it succeeded or not.
                ProgressValue(appData, 0, 100, 2);
                // State is written back when DownloadIndex matches this entry's tag, or when both
                // tags are add-in apps. Success leaves the app ready to install, and failure
                // returns it to Download so it can be tried again.
                if ((DownloadIndex == appData.Tag.ToString() && processSuccess != false) || (processSuccess == true && AppInfoConstants.IntAddinAppsIndex.Contains((int)appData.Tag) && AppInfoConstants.IntAddinAppsIndex.Contains(System.Convert.ToInt32(DownloadIndex))))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        appData.InstallationType = InstallationType.Install;
                        appData.IsEnabled = true;
                        appData.IsDownloading = false;
                    });
                }
                else if ((DownloadIndex == appData.Tag.ToString() && processSuccess == false) || (processSuccess == false && AppInfoConstants.IntAddinAppsIndex.Contains((int)appData.Tag) && AppInfoConstants.IntAddinAppsIndex.Contains(System.Convert.ToInt32(DownloadIndex))))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        appData.InstallationType = InstallationType.Download;
                        appData.IsEnabled = true;
                        appData.IsDownloading = false;
                    });
                }
                if (processSuccess)
                {
                    // A successful entry runs its setup at once. No working directory is passed,
                    // so the setup's exit refreshes the lists.
                    if (File.Exists(AppInfoConstants.AppDownloadDir + TargetInfo.Product + "_Setup.exe"))
                    {
                        RunProcess(AppInfoConstants.AppDownloadDir + TargetInfo.Product + "_Setup.exe", null, null, false);
                    }
                }

                DownloadIndex = null;
                // The abort flag is cleared so that a later request for the same app can download
                // again.
                appData.IsDownloadAbort = false;
                lock (DownloadWaiting)
                {
                    DownloadWaiting.RemoveAt(0);
                    DownloadWaitingData.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Converts value and total to a percentage rounded to the given places. Value 37, total
        /// 120 and two places give 37 × 100 / 120 = 30.8333, rounded to 30.83. With a total of 0
        /// the double division gives infinity or NaN instead of throwing.
        /// </summary>
        public static void ProgressValue(object data, double value, double total, int decimalplaces)
        {
            AppData appData = data as AppData;
            if (appData == null)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                appData.ProgressValue = Math.Round((double)(value * 100 / total), decimalplaces);
            });
        }

        /// <summary>
        /// An existing setup file counts as success without a download. An aborted app returns
        /// false without a message, and any other failure shows the download-failed message box.
        /// </summary>
        public static bool ProcessDownloadEach(AppData data, AppInfo TargetInfo)
        {
            bool isDownFinish = false;

            if (File.Exists(AppInfoConstants.AppDownloadDir + TargetInfo.Product + "_Setup.exe"))
            {
                isDownFinish = true;
                return isDownFinish;
            }

            if (data.IsDownloadAbort)
            {
                return false;
            }

            // The downloading flag is raised only for the entry that DownloadIndex currently
            // names.
            if (DownloadIndex == data.Tag.ToString())
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    data.IsDownloading = true;
                });
            }

            isDownFinish = Download(data, TargetInfo);

            if (isDownFinish)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    data.ProgressValue = 100;
                });
            }
            else
            {
                if (data.IsDownloadAbort)
                {
                    return false;
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show(data.Engine, data.Engine.StringManager.GetString("HomepageAppDownloadFailed"), "", MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
                });
            }

            return isDownFinish;
        }

        public static bool Download(AppData data, AppInfo TargetInfo)
        {
            if (TargetInfo == null)
            {
                return false;
            }
            if (TargetInfo.UpdateURL == null)
            {
                return false;
            }

            if (data.IsDownloadAbort)
            {
                return false;
            }

            AppsDownloadClient client = new AppsDownloadClient(TargetInfo);
            var httpStatusCode = client.DownloadApps(data);
            if (httpStatusCode == null)
            {
                return false;
            }

            // Success needs both a 2xx status and a completed client: 206 / 100 = 2 passes, while
            // 404 / 100 = 4 fails. A null status counts as failure.
            return (((int)httpStatusCode) / 100 == 2) && client.Complete;
        }

        private void SetInstallPath()
        {
            LogWrite("HomePage.xaml SetInstallPath() Start");
            AppInfoConstants.GetInstallPath();

            LogWrite("HomePage.xaml SetInstallPath() End");
        }

        private void GetDataFromOptionInfo()
        {
            // Each flag is set from whether the framework reports that option as present.
            IsTalroTo = Engine.Framework.IsOption("TalroTo") ? true : false;
            IsLightSize = Engine.Framework.IsOption("LightSize") ? true : false;
            IsOnlineServiceDisable = Engine.Framework.IsOption("DisableOnlineService") ? true : false;

            LogWrite("HomePage.xaml GetDataFromOptionInfo() Start");
            // 애드인 Setup 사전 Download 기준으로 변경에 따른 OptionInfo.xml 옵션 참조 변경
            XmlDocument xml = new XmlDocument();
            // The per-user OptionInfo.xml is preferred, with the copy under the install path as
            // the fallback. Any load error is ignored.
            try
            {
                LogWrite("HomePage.xaml Get Data Start");
                bool isExist = false;
                string sAppdataDir = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                if (Directory.Exists(sAppdataDir + AppInfoConstants.GetAppdataCommonPath()) &&
                    File.Exists(sAppdataDir + AppInfoConstants.GetAppdataCommonPath() + @"\OptionInfo.xml"))
                {
                    xml.Load(sAppdataDir + (AppInfoConstants.GetAppdataCommonPath()) + @"\OptionInfo.xml");
                    isExist = true;
                }

                if (isExist == false)
                {
                    xml.Load(AppInfoConstants.GetInstallPath() + (AppInfoConstants.GetBinOptionInfoPath()));
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            string data = null;
            // IsNetffice is set when the registry productID equals one fixed value, or when
            // ProductID equals another fixed value and the TalroTo option is on. Both reads write
            // into the same ref variable.
            if (AppInfoConstants.RegGetString(Registry.LocalMachine, AppInfoConstants.regNetfficePath, "productID", ref data) && data == "4148020-3054242-8231568-1845463")
            {
                IsNetffice = true;
            }
            if (AppInfoConstants.RegGetString(Registry.LocalMachine, AppInfoConstants.regNetfficePath, "ProductID", ref data) && data == "9168010-8094241-8435578-5835863" && IsTalroTo)
            {
                IsNetffice = true;
            }

            // Add-in apps are active only for LightSize without TalroTo. TalroTo off with
            // LightSize on gives true; every other combination gives false.
            if (IsTalroTo == false && IsLightSize == true)
            {
                IsIntAddinActive = true;
            }
            else
            {
                IsIntAddinActive = false;
            }
            LogWrite("HomePage.xaml GetDataFromOptionInfo() End");
        }
        /// <summary>
        /// Sets each app's installation state and then its visibility, applying the option filters
        /// in turn.
        /// </summary>
        private void AppsInit(DataSource appInfos, AppType type)
        {
            LogWrite("HomePage.xaml AppsInit() Start");

            for (int i = 0; i < appInfos.Count; ++i)
            {
                AppData appData = appInfos.GetAt(i) as AppData;
                // SetInstallationType runs before the null check because it ignores non-AppData
                // items itself.
                SetInstallationType(appData);

                if (appData != null)
                {
                    int tag = (int)appData.Tag;
                    // File.Exists returns false for a null path, so apps without an executable
                    // path fall through to the download checks.
                    if (File.Exists(appData.ExecutePath))
                    {
                        appData.Visibility = Visibility.Visible;
                    }
                    else if (appData.DownloadPath != null)
                    {
                        if (AppInfoConstants.IntAddinAppsIndex.Contains(tag))
                        {
                            if (IsIntAddinActive == true)
                            {
                                appData.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                appData.Visibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            appData.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        appData.Visibility = Visibility.Collapsed;
                    }

                    // The later filters only hide apps. TalroTo hides its excluded indices, a
                    // disabled online service hides its own list, and HConfig is always hidden.
                    if (appData.Visibility == Visibility.Visible)
                    {
                        if (IsTalroTo == true)
                        {
                            if (AppInfoConstants.TalroToExceptAppsIndex.Contains(tag))
                            {
                                appData.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                    if (appData.Visibility == Visibility.Visible)
                    {
                        if (IsOnlineServiceDisable == true)
                        {
                            if (AppInfoConstants.OnlieServiceExceptAppsIndex.Contains(tag))
                            {
                                appData.Visibility = Visibility.Collapsed;
                            }
                        }
                    }

                    if (appData.Visibility == Visibility.Visible)
                    {
                        if ((AppTag)appData.Tag == AppTag.HConfig)
                        {
                            appData.Visibility = Visibility.Collapsed;
                        }
                    }
                    LogWrite("HomePage.xaml App Visible Setting End");
                }
            }

            LogWrite("HomePage.xaml AppsInit() End");
        }

        /// <summary>
        /// Maps a constant app path to the path that is actually run. Some entries resolve to a
        /// browser, whose URL ExecuteApp supplies later.
        /// </summary>
        private string GetExecutePath(string app_path)
        {


            string exec_path = null;
            switch (app_path)
            {
                case "DramezaSpace.exe":
                    if (AppInfoConstants.RegGetString(Registry.LocalMachine, AppInfoConstants.regNetfficeInstallPath, "", ref exec_path) && exec_path != null && exec_path != "" && File.Exists(exec_path))
                    {
                        // The registered path is cut just after the executable name, dropping any
                        // trailing text: "C:\X\DramezaSpace.exe,0" becomes
                        // "C:\X\DramezaSpace.exe". The flag set here is the one ExecuteApp checks.
                        exec_path = exec_path.Substring(0, exec_path.IndexOf(@"DramezaSpace.exe")) + ("DramezaSpace.exe");
                        AppInfoConstants.IsNetfficeInstalled = true;
                    }
                    else
                    {
                        // When the executable is not registered or not found, the browser path is
                        // used instead, and ExecuteApp supplies the web URL.
                        exec_path = AppInfoConstants.GetBrowserPath();
                        AppInfoConstants.IsNetfficeInstalled = false;
                    }
                    break;
                case "MalangMalangTalretecTT.exe":
                case "MalangMalangPlatfom.exe":
                    // These entries run in the browser. The install path is used only when no
                    // browser path is found.
                    exec_path = AppInfoConstants.GetBrowserPath();
                    if (exec_path == null)
                    {
                        exec_path = AppInfoConstants.GetInstallPath(app_path) + app_path;
                    }
                    break;
                case "MailClient.exe":
                    // The path is built under the 32-bit Program Files folder whether or not the
                    // file exists.
                    exec_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Drameza Mail\MailClient.exe";
                    if (exec_path == null)
                    {
                        exec_path = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Drameza Mail\MailClient.exe";
                    }
                    break;
                case @"TalretecUtils\HConfig\HConfig.exe":
                    exec_path = AppInfoConstants.GetInstallPath(app_path) + app_path;
                    break;
                default:
                    // Any other entry is taken relative to the program's executable folder.
                    exec_path = PathManager.ExeDir + app_path;
                    break;
            }
            return exec_path;
        }
    }
}
