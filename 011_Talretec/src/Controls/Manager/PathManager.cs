/*
 * Resolves the files, folders, resources and web addresses the office front end needs from a few
 * names set once through Init: the app, product and version names, the UxXml layout set, the skin
 * and the culture. Most members are getters that format these names onto ExeDir, which the getter
 * ends with a backslash, or onto the per-user folder under ApplicationData, so a changed name
 * shows up on the next read. Layout files come in pairs, a file path under ExeDir and a manifest
 * resource name inside an assembly, often in both a default and a current UxXml variant. Web
 * addresses and culture choice are read lazily through the engine's framework options and app
 * info, so Init must supply the engine before those getters run.
 */
using System;
using System.Windows;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using System.Windows.Media;
using System.Globalization;
using Talretec.Util;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Collections.Generic;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Holds its names in instance properties, while ExeDir and the ApplicationData folders are
    /// static, so they can be used before any instance exists, as GetRealCultureName and
    /// GetOptionInfoPath do.
    /// </summary>
    public sealed class PathManager: IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool); every later call returns at once, so disposing twice does
        /// nothing more.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            // Only the true path clears the engine and names below; with false only the flag is
            // set.
            this.Dispose(true);     //true: 안에 있는 관리객체들까지 할당제거. false: 안에 있는 관리객체들은 하위에서 할당제거 해줌.
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)  //위임된 소멸
            {
                // Releases the engine and the names; VersionName, CommonResourcePrefix, onlineUrl,
                // the ad and asset URL caches and the static ExeDir cache keep their values.
                this.Engine = null;

                UxXmlName   = null;
                AppName     = null;
                SkinName    = null;
                CultureName = null;
                ProductName = null;
                // Goes through the HelpMainUrl setter, so this clears the helpUrl backing field.
                HelpMainUrl = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// Must run before any getter that uses Engine, AppName, UxXmlName or SkinName. Null or
        /// empty arguments fall back to defaults, except cultureName, which is stored as given, and
        /// helpMainUrl, which when empty leaves HelpMainUrl to load lazily from app info.
        /// </summary>
        public void Init(Engine engine, String productName, String versionName, String appName, String uxXmlName = null, String skinName = null, String cultureName = null, String helpMainUrl = null)
        {
            this.Engine = engine;

            if (String.IsNullOrEmpty(productName))
                ProductName = "hoffice";
            else
                ProductName = productName;

            if (String.IsNullOrEmpty(versionName))
                VersionName = "120";
            else
                VersionName = versionName;

            if (String.IsNullOrEmpty(appName))
            {
                // With no app name given, the main module's file name decides it: three known
                // executable names map to fixed app names, for example Doc.exe gives Hword, and
                // any other module name is used as it stands, extension included.
                String moduleName = Process.GetCurrentProcess().MainModule.ModuleName;
                if (moduleName == "Doc.exe")
                    AppName = "Hword";
                else if (moduleName == "Brief.exe")
                    AppName = "HShow";
                else if (moduleName == "Table.exe")
                    AppName = "HCell";
                else
                    AppName = moduleName;
            }
            else
                AppName = appName;

            if (String.IsNullOrEmpty(uxXmlName))
                UxXmlName = DefaultUxXmlName;
            else
                UxXmlName = uxXmlName;

            // Only filled while still empty, so a prefix assigned before Init survives it; Init
            // has no parameter for it.
            if (String.IsNullOrEmpty(CommonResourcePrefix))
                CommonResourcePrefix = "Talretec.Office";

            // Assigning through the SkinName setter also resets SkinDir to None, so the skin
            // folder is searched again on next use.
            if (String.IsNullOrEmpty(skinName))
                SkinName = DefaultSkinName;
            else
                SkinName = skinName;

            // Stored unchecked, even when null; GetRealCultureName is the static helper here that
            // picks a culture for which a string pack dll exists.
            CultureName = cultureName;

            if (!String.IsNullOrEmpty(helpMainUrl))
                HelpMainUrl = helpMainUrl;
        }

        private static string exeDir = null;
        /// <summary>
        /// Computed once and cached in a static field shared by all instances. The executing
        /// assembly's folder is preferred and the app domain base folder is the fallback; the
        /// trailing backslash lets the path formats here append names directly, as in "{0}UxXml".
        /// </summary>
        public static string ExeDir
        {
            get { 
                if (exeDir != null)
                    return exeDir;

                exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (String.IsNullOrEmpty(exeDir))
                    exeDir = AppDomain.CurrentDomain.BaseDirectory; 

                // A folder read as ...\Bin is stored as ...\Bin\ here.
                if (exeDir[exeDir.Length - 1] != '\\')
                    exeDir += "\\";

                return exeDir;
            }
            set
            {
                // Empty or missing folders are ignored and the previous value stays. An accepted
                // value is stored as given with no backslash added, and the getter returns it
                // unchanged from then on, so it should already end with one.
                if (String.IsNullOrEmpty(value) || !Directory.Exists(value))
                    return;
                   
                exeDir = value;
            }

        }

        /// <summary>
        /// Its Framework supplies the option strings and app info that the URL getters read, so
        /// Init must set it before any of them run.
        /// </summary>
        Engine Engine { get; set; }
        public String ExeVersionName
        {
            get 
            {
                // Loads lazily from the entry assembly's file version. While no entry assembly
                // file is found the field stays empty and the lookup is retried on each read; once
                // version info is read its FileVersion is kept, even if null, and no further
                // lookup happens.
                if (exeVersionName == String.Empty)
                {
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null && !String.IsNullOrEmpty(assembly.Location) &&
                        File.Exists(assembly.Location))
                    {
                        FileVersionInfo fi = FileVersionInfo.GetVersionInfo(assembly.Location);
                        if (fi != null)
                            exeVersionName = fi.FileVersion;
                    }
                }

                return exeVersionName;
            }
        }
        String exeVersionName = String.Empty;
        public String ProductName { get; private set; }              //hoffice
        public String VersionName { get; private set; }              //100
        public String AppName { get; private set; }                  //Hpdf(Hwp, Hpdf, Hshow, Hword, Hcell, xxx) 

        
        /// <summary>
        /// Also the fallback for an empty uxXmlName in Init; every Default* path uses it whatever
        /// the current UxXmlName is.
        /// </summary>
        public static readonly String DefaultUxXmlName = "Drameza2016";
        public String UxXmlName { get; set; }                               //Drameza2016
        /// <summary>
        /// Used by Init when no skin is given, and fixed into the touch, cursor and default skin
        /// paths whatever SkinName is.
        /// </summary>
        public static readonly String DefaultSkinName = "Drameza2016";

        private String skinName;
        public String SkinName                                              //Drameza2016
        { 
            get { return skinName; } 
            set 
            {
                skinName = value;
                SkinDir = DirType.None;//변경된다면 없는 상태로 만든다. //기존폴더도 바뀌 었는지 다시 찾도록
            }
        }

        private DirType skinDir;
        /// <summary>
        /// While the field is None, a read searches the skin folders under ExeDir first, then the
        /// user's versioned skin folder under ApplicationData, comparing each folder name with
        /// SkinName case-sensitively, so a name present in both resolves to ExeDir. The found value
        /// is returned but not stored, so each read repeats the search until a value is assigned;
        /// with no match the result stays None.
        /// </summary>
        public DirType SkinDir
        {
            get
            {
                if (skinDir == DirType.None)
                {
                    IList<String> directoryNames = GetSkinNames();

                    foreach (String directoryName in directoryNames)
                    {
                        // GetFileNameWithoutExtension reduces each entry to its last segment, so a
                        // full path and a bare folder name compare alike; it also drops anything
                        // after a final dot, so a folder named a.b compares as a.
                        if (Path.GetFileNameWithoutExtension(directoryName).Equals(this.SkinName)) //스킨의 폴더명과 선택한 스킨이 같다면
                            return DirType.ExeDir;
                    }

                    IList<String> skinNames = GetAppDataUserSkinNames();
                    foreach (String skinName in skinNames)
                    {
                        if (Path.GetFileNameWithoutExtension(skinName).Equals(this.SkinName))
                            return DirType.AppDataDir;
                    }

                }

                // A value other than None set through the setter is returned here without checking
                // the disk.
                return skinDir;
            }
            set { skinDir = value; }
        }


        public String CultureName { get; set; }                             //ko-KR 

        private String helpUrl;
        /// <summary>
        /// A value given to Init or the setter wins; otherwise the HelpUrl app info is read on each
        /// access until it returns something non-empty, which is then kept.
        /// </summary>
        public String HelpMainUrl
        {
            get 
            {
                if (String.IsNullOrEmpty(helpUrl))
                {
                    String temp = this.Engine.Framework.GetAppInfo("HelpUrl");
                    if (!String.IsNullOrEmpty(temp))
                        helpUrl = temp;
                }
                return helpUrl;
            }
            set { helpUrl = value; }
        }

        private String onlineUrl;
        /// <summary>
        /// Same lazy pattern as HelpMainUrl, using the OnlineUrl app info; Init does not set this
        /// one.
        /// </summary>
        public String OnlineUrl
        {
            get
            {
                if (string.IsNullOrEmpty(onlineUrl))
                {
                    var temp = Engine.Framework.GetAppInfo("OnlineUrl");
                    if (string.IsNullOrEmpty(temp) == false)
                        onlineUrl = temp;
                }

                return onlineUrl;
            }

            set { onlineUrl = value; }
        }


        #region 웹에 대한 도메인
        /// <summary>
        /// Appends /plans directly, so NetfficeServerUrl is expected to come without a trailing
        /// slash.
        /// </summary>
        public String DramezaDocsSubscriptionUrl
        {
            get { return NetfficeServerUrl + "/plans"; }
        }

        #region 문서 서비스
        public String NetfficeServerUrl
        {
            get
            {
                // A non-empty NetfficeTestServer option overrides the fixed address. It is read
                // again on each access and nothing is cached, so a changed option takes effect at
                // once.
                if (!string.IsNullOrEmpty(this.Engine.Framework.GetOptionString("NetfficeTestServer")))
                    return this.Engine.Framework.GetOptionString("NetfficeTestServer");

                return "https://docs.example";
            }
        }
        #endregion

        #region 오픈컴퓨팅
        public String HosiServerUrl
        {
            get
            {
                // Same override rule as NetfficeServerUrl, with the HosiServerUrl option.
                if (!string.IsNullOrEmpty(this.Engine.Framework.GetOptionString("HosiServerUrl")))
                    return this.Engine.Framework.GetOptionString("HosiServerUrl");

                return "https://opencloud.example";
            }
        }

        #endregion

        /// <summary>
        /// These three are fixed addresses with no option override.
        /// </summary>
        public String DropboxServerUrl
        {
            get { return "https://www.dropbox.com/home"; }
        }

        public String GoogleDriveServerUrl
        {
            get { return "https://drive.google.com/drive"; }
        }

        public String YandexDiskServerUrl
        {
            get { return "https://disk.yandex.com/client/disk"; }
        }

        #region Drameza Asset Server

        string dramezaAssetServerUrl = string.Empty;
        /// <summary>
        /// A non-empty DramezaAssetTestServer option is cached in the field after one trailing
        /// slash is trimmed, so a value ending in /assets/ is kept ending in /assets. When the
        /// option is empty the fixed address is returned uncached and the option is read again next
        /// time.
        /// </summary>
        public string DramezaAssetServerUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(dramezaAssetServerUrl))
                    return dramezaAssetServerUrl;

                dramezaAssetServerUrl = Engine.Framework.GetOptionString("DramezaAssetTestServer");
                if (!string.IsNullOrEmpty(dramezaAssetServerUrl))
                {
                    int idxSlash = dramezaAssetServerUrl.LastIndexOf("/");
                    // LastIndexOf finds the final slash, and it equals Length - 1 only when the
                    // string ends in one, so only that single slash is removed; a value ending in
                    // two slashes keeps one.
                    if (idxSlash == dramezaAssetServerUrl.Length - 1)
                        dramezaAssetServerUrl = dramezaAssetServerUrl.Substring(0, idxSlash);

                    return dramezaAssetServerUrl;
                }

                return @"https://resources.example";
            }
        }

        #endregion

        /// <summary>
        /// Caches for the three test ad URL getters below; empty means not yet read or not
        /// configured.
        /// </summary>
        string dlgAdTestUrl = string.Empty;
        string toolBoxAdTestUrl = string.Empty;
        string launcherAdTestUrl = string.Empty;
        /// <summary>
        /// Test URLs apply only while the EnableAd option is on: each listed ad type belongs to the
        /// launcher, tool box or dialog group and takes that group's test URL. When the option is
        /// off, the type is in no group, or that group's test URL is empty, the fixed banner
        /// address is built instead. The appName argument does not affect the result.
        /// </summary>
        public string GetAdUrl(WebViewAD.AdType adType, string appName)
        {
            var adTestUrl = string.Empty;
            if (Engine.Framework.IsOption("EnableAd"))
            {
                switch (adType)
                {
                    case WebViewAD.AdType.LauncherAdHwp:
                    case WebViewAD.AdType.LauncherAdHword:
                    case WebViewAD.AdType.LauncherAdHcell:
                    case WebViewAD.AdType.LauncherAdHshow:
                    case WebViewAD.AdType.LauncherAdHpdf:
                        {
                            adTestUrl = LauncherAdTestUrl;
                            break;
                        }
                    case WebViewAD.AdType.ToolBoxAdHwp:
                    case WebViewAD.AdType.PreviewAdHwp:
                    case WebViewAD.AdType.ToolBoxAdHword:
                    case WebViewAD.AdType.ToolBoxAdHcell:
                    case WebViewAD.AdType.ToolBoxAdHshow:
                    case WebViewAD.AdType.ToolBoxAdHpdf:
                    case WebViewAD.AdType.PreviewAdHword:
                    case WebViewAD.AdType.PreviewAdHcell:
                    case WebViewAD.AdType.PreviewAdHshow:
                        {
                            adTestUrl = ToolBoxAdTestUrl;
                            break;
                        }
                    case WebViewAD.AdType.PrintDlgAdHwp:
                    case WebViewAD.AdType.PageSetupDlgAdHwp:
                    case WebViewAD.AdType.PrintDlgAdHword:
                    case WebViewAD.AdType.PrintDlgAdHcell:
                    case WebViewAD.AdType.PrintDlgAdHshow:
                    case WebViewAD.AdType.PrintDlgAdHpdf:
                    case WebViewAD.AdType.PageSetupDlgAdHword:
                    case WebViewAD.AdType.PageSetupDlgAdHcell:
                    case WebViewAD.AdType.PageSetupDlgAdHshow:
                        {
                            adTestUrl = DlgAdTestUrl;
                            break;
                        }
                }
            }

            if (adTestUrl == string.Empty)
            {
                // The enum's underlying number becomes the zone, so an AdType whose value is 12
                // yields zone=12; renumbering the enum changes the zones requested.
                var zone = (int)adType;
                adTestUrl = string.Format(@"https://ads.example/banner?zone={0}&output=html", zone.ToString());
            }

            return adTestUrl;
        }

        public string DlgAdTestUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(dlgAdTestUrl))
                    return dlgAdTestUrl;

                // This works like DramezaAssetServerUrl: the option is cached once it is
                // non-empty, and one trailing slash is trimmed. An empty option yields
                // string.Empty, which GetAdUrl treats as "no test URL".
                dlgAdTestUrl = Engine.Framework.GetOptionString("DlgAdTestUrl");
                if (!string.IsNullOrEmpty(dlgAdTestUrl))
                {
                    int idxSlash = dlgAdTestUrl.LastIndexOf("/");
                    if (idxSlash == dlgAdTestUrl.Length - 1)
                        dlgAdTestUrl = dlgAdTestUrl.Substring(0, idxSlash);

                    return dlgAdTestUrl;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Same caching and slash trimming as DlgAdTestUrl, with the ToolBoxAdTestUrl option.
        /// </summary>
        public string ToolBoxAdTestUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(toolBoxAdTestUrl))
                    return toolBoxAdTestUrl;

                toolBoxAdTestUrl = Engine.Framework.GetOptionString("ToolBoxAdTestUrl");
                if (!string.IsNullOrEmpty(toolBoxAdTestUrl))
                {
                    int idxSlash = toolBoxAdTestUrl.LastIndexOf("/");
                    if (idxSlash == toolBoxAdTestUrl.Length - 1)
                        toolBoxAdTestUrl = toolBoxAdTestUrl.Substring(0, idxSlash);

                    return toolBoxAdTestUrl;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Same caching and slash trimming as DlgAdTestUrl, with the LauncherAdTestUrl option.
        /// </summary>
        public string LauncherAdTestUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(launcherAdTestUrl))
                    return launcherAdTestUrl;

                launcherAdTestUrl = Engine.Framework.GetOptionString("LauncherAdTestUrl");
                if (!string.IsNullOrEmpty(launcherAdTestUrl))
                {
                    int idxSlash = launcherAdTestUrl.LastIndexOf("/");
                    if (idxSlash == launcherAdTestUrl.Length - 1)
                        launcherAdTestUrl = launcherAdTestUrl.Substring(0, idxSlash);

                    return launcherAdTestUrl;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Read from app info on every access with no caching; an empty value is returned as null.
        /// </summary>
        public String HomePageUrl
        {
            get
            {
                String homepageUrl = this.Engine.Framework.GetAppInfo("HomepageUrl");

                if (!String.IsNullOrEmpty(homepageUrl))
                    return homepageUrl;

                return null;
            }
        }

        /// <summary>
        /// Joined with no separator, so the HomepageUrl app info must end with a slash. When
        /// HomePageUrl is null, string concatenation treats it as empty and only the relative
        /// cs_center path comes back.
        /// </summary>
        public String UserFeedbackServerUrl
            { get { return HomePageUrl + "cs_center/supportMain.do"; } }
        /// <summary>
        /// Fixed address that does not use HomePageUrl.
        /// </summary>
        public String UserFeedbackTestServerUrl
            { get { return "https://test-site.example/cs_center/supportMain.do"; } }

        #region 말랑말랑 도메인

        public String MalangMalangMainUrl
        {
            get { return "https://contents.example"; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Exact, case-sensitive comparisons; a null CultureName makes both IsKoKR and IsEnUS
        /// false.
        /// </summary>
        public Boolean IsKoKR()
        {
            if (this.CultureName == "ko-KR")
                return true;
            return false;
        }

        public Boolean IsEnUS()
        {
            if (this.CultureName == "en-US")
                return true;
            return false;
        }

        /// <summary>
        /// Only the two listed culture names count as right-to-left; any other name, or null, falls
        /// to the default and gives false.
        /// </summary>
        public static bool IsRtlCulture(string cultureName)
        {
            switch (cultureName)
            {
                case "ar-SA": return true;//아랍어
                case "fa-IR": return true;//이란 페르시안
                default: return false;
            }
        }
        // 지원하는 언어 팩을 감안하여 정확한 CultureName을 리턴한다.
        public static string GetRealCultureName(string cultureName, ThemeInfo themeInfo, string appName, string versionName)
        {
            // Despite its name this is the default optionInfo.xml beside the executable, used by
            // FindResource as the copy source when the user's option file is missing.
            String uxXmlPath    = string.Format( "{0}optionInfo.xml", ExeDir );
            String realCultureName = String.Empty;

            // Each candidate needs its string pack dll beside the executable, for example
            // Hword.String.ko-KR.dll for app Hword and culture ko-KR. A caller-supplied culture is
            // the only candidate when given; the theme's culture and then the current thread
            // culture are tried only when cultureName is null.
            if (cultureName != null && File.Exists(String.Format(@"{0}{1}.String.{2}.dll", ExeDir, appName, cultureName)))
                realCultureName = cultureName;
            else if (cultureName == null && File.Exists(String.Format(@"{0}{1}.String.{2}.dll", ExeDir, appName, themeInfo.CultureName)))
                realCultureName = themeInfo.CultureName;
            else if (cultureName == null && File.Exists(String.Format(@"{0}{1}.String.{2}.dll", ExeDir, appName, CultureInfo.CurrentCulture.Name)))
                realCultureName = CultureInfo.CurrentCulture.Name;

            if (realCultureName == String.Empty)       // 여기까지 진입했다면 Default값으로 설정하여 치명적인 오류가 발생하는 것을 막는다
            {
                // FindResource picks one of the installed packs, but it returns null when there is
                // none, so the result of GetRealCultureName can be null as well as a culture name
                // or an empty string.
                realCultureName = PathManager.FindResource(appName, PathManager.GetOptionInfoPath(versionName), uxXmlPath);
            }
            return realCultureName;
        }

        /// <summary>
        /// Scans ExeDir for string pack dlls of appName and keeps at most the first two culture
        /// names, in the order Directory.GetFiles returns them. With none found it returns null
        /// before touching the option file; otherwise it may copy the default option file into
        /// place, creating its folder, and then reads it to choose between the two.
        /// </summary>
        public static string FindResource(string appName, string optionInfoPath, string defaultOptionInfoPath)
        {
            String res = String.Empty;
            List<String> cultureNames = new List<String>();
            // Group 1 captures the text between .String. and .dll, so Hword.String.en-US.dll gives
            // en-US.
            Regex regex = new Regex("^" + appName + "\\.String\\.(.+)\\.dll$");
            String[] fileEntries = Directory.GetFiles(PathManager.ExeDir, "*.dll");
            foreach (String fileName in fileEntries)
            {
                String fileOnlyName = Path.GetFileName(fileName);
                if (regex.IsMatch(fileOnlyName))
                {
                    MatchCollection matchs = regex.Matches(fileOnlyName);
                    cultureNames.Add(matchs[0].Groups[1].ToString());
                    // Stops after two matches, since the choice below only uses the first name and
                    // one fallback.
                    if (cultureNames.Count == 2)
                        break;
                }
            }
            if (cultureNames.Count == 0)
                return null;
            //optionInfoPath 파일이 없는 경우 default값으로 변경 후 찾는다
            if (!File.Exists(optionInfoPath) && File.Exists(defaultOptionInfoPath))
            {
                string imageMapInfoDir = Path.GetDirectoryName(optionInfoPath);
                if (!Directory.Exists(imageMapInfoDir))
                    Directory.CreateDirectory(imageMapInfoDir);

                // The target was found missing just above, so File.Copy is called without the
                // overwrite flag.
                File.Copy(defaultOptionInfoPath, optionInfoPath);
            }

            IniManager iniManager = new IniManager(optionInfoPath, false);
            // When the option file's Common/OptionInfo/TalroTo value is "1", an en-US pack is
            // passed over in favour of the other one found. Otherwise a ko-KR pack is passed over.
            // If the only pack found is the one passed over, the result stays an empty string
            // rather than null.
            if (iniManager.GetValue("Common", "OptionInfo", "TalroTo", "value", false) == "1")      // 우선 옵션정보파일을 찾아 한글/영문인지 확인
            {
                // With packs found in the order ko-KR then en-US: when TalroTo is 1 the first
                // entry is not en-US, so ko-KR is returned; otherwise ko-KR is passed over and
                // en-US is returned.
                if (cultureNames[0] != "en-US")
                    res = cultureNames[0];
                else if (cultureNames[0] == "en-US" && cultureNames.Count >= 2)
                    res = cultureNames[1];
            }
            else
            {
                if (cultureNames[0] != "ko-KR")
                    res = cultureNames[0];
                else if (cultureNames[0] == "ko-KR" && cultureNames.Count >= 2)
                    res = cultureNames[1];
            }
            return res;
        }

        /// <summary>
        /// HelpMainUrl is followed directly by product and version with no separator, and the rest
        /// is joined with backslashes. With ProductName p, VersionName 120, CultureName en-US and
        /// no appName, the result is HelpMainUrl followed by p120\en-US\&lt;AppName&gt;\index.htm.
        /// </summary>
        public String GetHelpUrl(String appName = null)
        {
            return String.Format("{0}{1}\\{2}\\{3}\\index.htm"
                , HelpMainUrl
                , ProductName + VersionName
                , CultureName
                , String.IsNullOrEmpty(appName) ? AppName : appName);
        }

        // resourceAppDir 값이 Engine의 ResourceAppDir -> 어셈블리 별로 분할된 Help를 지원한다
        public String GetHelpPathName(String appName = null, String resourceAppDir = null)
        {
            // Tries <dir>Help\<culture>\<app>.chm with CultureName first, then with en-US, and
            // returns an empty string if neither file exists. The default dir is ResourceAppDir,
            // which already ends with a backslash; a supplied resourceAppDir needs one too.
            StringBuilder helpPathName = new StringBuilder();

            helpPathName.AppendFormat("{0}Help\\{1}\\{2}.chm", resourceAppDir == null ? ResourceAppDir : resourceAppDir, CultureName, String.IsNullOrEmpty(appName) ? AppName : appName);
            if (File.Exists(helpPathName.ToString()))
                return helpPathName.ToString();

            // The builder is cleared and reused; the second path differs only in its culture
            // folder.
            helpPathName.Remove(0, helpPathName.Length);
            helpPathName.AppendFormat("{0}Help\\{1}\\{2}.chm", resourceAppDir == null ? ResourceAppDir : resourceAppDir, "en-US", String.IsNullOrEmpty(appName) ? AppName : appName);
            if (File.Exists(helpPathName.ToString()))
                return helpPathName.ToString();

            return "";
        }

        /// <summary>
        /// Init fills this only when empty; every common resource name is derived from it through
        /// CommonUxXmlAssemblyName.
        /// </summary>
        public String CommonResourcePrefix { get; set; }                          //Talretec.Office
        public String CommonUxXmlAssemblyName                                    //Drameza.Office.UxXml
        {
            // This name already ends in .UxXml and the common resource formats add .UxXml again,
            // so common resource names also contain UxXml.UxXml, just like the app ones.
            get { return String.Format("{0}.UxXml", CommonResourcePrefix); }    
        }

        public String CommonUxXmlAssemblyPath                                     //.\Drameza.Office.UxXml.dll
        {
            get { return String.Format(@"{0}{1}.dll", ExeDir, CommonUxXmlAssemblyName); }    
        }

        public String AppUxXmlAssemblyPath                                        //.\Hnh.UxXml.dll
        {
            // Its file name matches the AppName.UxXml prefix that starts each App*ResourceName
            // value.
            get { return String.Format(@"{0}{1}.UxXml.dll", ExeDir, AppName); }    
        }

        #region 기본 참조경로 프레임
        public String FrameUxXmlFilePath                                        //.\UxXml\Drameza2016\Hnh\Hnh_frame.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_frame.xml", ExeDir, UxXmlName, AppName); }
        }
        public String FrameUxXmlResourceName                                    //Hnh.UxXml.UxXml.Drameza2016.Hnh.Hnh_frame.xml
        {
            // Resource names take AppName twice, once as given for the assembly and folder, and
            // once lower-cased for the file name. For AppName "Hword" and UxXmlName "Drameza2016"
            // this gives "Hword.UxXml.UxXml.Drameza2016.Hword.hword_frame.xml". The file paths
            // keep the original case.
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_frame.xml", AppName, UxXmlName, AppName.ToLower()); }
        }

        /// <summary>
        /// The file stem ends in _shortcuts, as in ShortcutUxXmlResourceName and
        /// DefaultShortCutFilePath.
        /// </summary>
        public String ShortcutUxXmlFilePath                                     //.\UxXml\Drameza2016\Hnh\Hnh_shortcut.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_shortcuts.xml", ExeDir, UxXmlName, AppName); }
        }
        public String ShortcutUxXmlResourceName                                 //Hnh.UxXml.UxXml.Drameza2016.Hnh.Hnh_shortcut.xml
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_shortcuts.xml", AppName, UxXmlName, AppName.ToLower()); }
        }
        #endregion

        #region 기본 참조경로 Command
        /// <summary>
        /// Same file as ShortcutUxXmlFilePath but under DefaultUxXmlName, so it stays fixed when
        /// UxXmlName changes.
        /// </summary>
        public String DefaultShortCutFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_shortcuts.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultShortcutUxXmlResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_shortcuts.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }

        /// <summary>
        /// Common files sit in a Common folder under the layout set and have fixed lower-case
        /// names, each with a twin carrying a _delay suffix. The Default variants use
        /// DefaultUxXmlName, the plain ones UxXmlName.
        /// </summary>
        public String DefaultCommonCommandFilePath                              //.\UxXml\Drameza2010\Common\common_commands.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_commands.xml", ExeDir, DefaultUxXmlName); }
        }

        public String DefaultCommonDelayCommandFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_commands_delay.xml", ExeDir, DefaultUxXmlName); }
        }

        public String DefaultCommonCommandResourceName                          //Drameza.Office.UxXml.Drameza2010.Common.common_commands.xml
        {
            // With prefix P the common assembly is P.UxXml, so this gives
            // P.UxXml.UxXml.<DefaultUxXmlName>.Common.common_commands.xml.
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_commands.xml", CommonUxXmlAssemblyName, DefaultUxXmlName); }
        }

        public String DefaultCommonDelayCommandResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_commands_delay.xml", CommonUxXmlAssemblyName, DefaultUxXmlName); }
        }

        public String CommonCommandFilePath                                     //.\UxXml\Drameza2016\Common\common_commands.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_commands.xml", ExeDir, UxXmlName); }
        }

        public String CommonDelayCommandFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_commands_delay.xml", ExeDir, UxXmlName); }
        }

        public String CommonCommandResourceName                                 //Drameza.Office.UxXml.Drameza2016.Common.common_commands.xml
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_commands.xml", CommonUxXmlAssemblyName, UxXmlName); }
        }

        public String CommonDelayCommandResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_commands_delay.xml", CommonUxXmlAssemblyName, UxXmlName); }
        }

        /// <summary>
        /// App command files sit in a folder named after AppName and repeat it in the file stem,
        /// e.g. UxXml\&lt;set&gt;\Hword\Hword_commands.xml.
        /// </summary>
        public String DefaultAppCommandFilePath                                 //.\UxXml\Drameza2010\Hwp\Hwp_commands.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultAppDelayCommandFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands_delay.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultAppCommandResourceName                             //Hnh.UxXml.UxXml.Drameza2010.Hwp.Hwp_commands.xml
        {
            // Only the third AppName slot is lower-cased: Hword gives
            // Hword.UxXml.UxXml.<set>.Hword.hword_commands.xml.
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_commands.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }

        public String DefaultAppDelayCommandResourceName                        
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_commands_delay.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }

        /// <summary>
        /// The command property file has no _delay twin in either layout set.
        /// </summary>
        public String DefaultAppCommandPropertyFilePath                         //.\UxXml\Drameza2010\Hwp\Hwp_commands_property.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands_property.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultAppCommandPropertyResourceName                     //Hnh.UxXml.UxXml.Drameza2010.Hwp.Hwp_commands_property.xml
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_commands_property.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }

        public String AppCommandFilePath                                        //.\UxXml\Drameza2016\Hwp\Hwp_commands.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands.xml", ExeDir, UxXmlName, AppName); }
        }

        public String AppDelayCommandFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands_delay.xml", ExeDir, UxXmlName, AppName); }
        }

        public String AppCommandResourceName                                    //Hnh.UxXml.UxXml.Drameza2016.Hnh.Hnh_commands.xml
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_commands.xml", AppName, UxXmlName, AppName.ToLower()); }
        }

        public String AppDelayCommandResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_commands_delay.xml", AppName, UxXmlName, AppName.ToLower()); }
        }

        public String AppCommandPropertyFilePath                                //.\UxXml\Drameza2016\Hnh\Hnh_commands_property.xml
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands_property.xml", ExeDir, UxXmlName, AppName); }
        }

        public String AppCommandPropertyResourceName                            //Hnh.UxXml.UxXml.Drameza2016.Hnh.Hnh_commands_property.xml
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_commands_property.xml", AppName, UxXmlName, AppName.ToLower()); }
        }
        #endregion


        #region 기본 참조경로 Data
        /// <summary>
        /// Mirrors the command region with data_sources in place of commands: common and app files,
        /// _delay twins, default and current layout sets, each as a file path and a resource name.
        /// </summary>
        public String DefaultCommonDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_data_sources.xml", ExeDir, DefaultUxXmlName); }
        }

        public String DefaultCommonDelayDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_data_sources_delay.xml", ExeDir, DefaultUxXmlName); }
        }

        public String DefaultCommonDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_data_sources.xml", CommonUxXmlAssemblyName, DefaultUxXmlName); }
        }

        public String DefaultCommonDelayDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_data_sources_delay.xml", CommonUxXmlAssemblyName, DefaultUxXmlName); }
        }

        public String CommonDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_data_sources.xml", ExeDir, UxXmlName); }
        }

        public String CommonDelayDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_data_sources_delay.xml", ExeDir, UxXmlName); }
        }

        public String CommonDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_data_sources.xml", CommonUxXmlAssemblyName, UxXmlName); }
        }

        public String CommonDelayDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_data_sources_delay.xml", CommonUxXmlAssemblyName, UxXmlName); }
        }

        public String DefaultAppDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_data_sources.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultAppDelayDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_data_sources_delay.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultAppDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_data_sources.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }

        public String DefaultAppDelayDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_data_sources_delay.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }

        public String AppDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_data_sources.xml", ExeDir, UxXmlName, AppName); }
        }

        public String AppDelayDataSourceFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_data_sources_delay.xml", ExeDir, UxXmlName, AppName); }
        }

        public String AppDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_data_sources.xml", AppName, UxXmlName, AppName.ToLower()); }
        }

        public String AppDelayDataSourceResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_data_sources_delay.xml", AppName, UxXmlName, AppName.ToLower()); }
        }
        #endregion


        #region 기본 참조경로 Context
        /// <summary>
        /// Same scheme with context_menus and no _delay twins; these formats use escaped
        /// backslashes instead of verbatim strings and give the same kind of paths.
        /// </summary>
        public String DefaultCommonContextMenuFilePath
        {
            get { return String.Format("{0}UxXml\\{1}\\Common\\common_context_menus.xml", ExeDir, DefaultUxXmlName); }
        }       

        public String DefaultCommonContextMenuResourceName
        {
            get { return String.Format("{0}.UxXml.{1}.Common.common_context_menus.xml", CommonUxXmlAssemblyName, DefaultUxXmlName); }
        }        

        public String CommonContextMenuFilePath
        {
            get { return String.Format("{0}UxXml\\{1}\\Common\\common_context_menus.xml", ExeDir, UxXmlName); }
        }     

        public String CommonContextMenuResourceName
        {
            get { return String.Format("{0}.UxXml.{1}.Common.common_context_menus.xml", CommonUxXmlAssemblyName, UxXmlName); }
        }        

        public String DefaultAppContextMenuFilePath
        {
            get { return String.Format("{0}UxXml\\{1}\\{2}\\{2}_context_menus.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultAppContextMenuResourceName
        {
            get { return String.Format("{0}.UxXml.UxXml.{1}.{0}.{2}_context_menus.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }

        public String AppContextMenuFilePath
        {
            get { return String.Format("{0}UxXml\\{1}\\{2}\\{2}_context_menus.xml", ExeDir, UxXmlName, AppName); }
        }

        public String AppContextMenuResourceName
        {
            get { return String.Format("{0}.UxXml.UxXml.{1}.{0}.{2}_context_menus.xml", AppName, UxXmlName, AppName.ToLower()); }
        }
        #endregion


        #region 기본 참조경로 SmartTag
        /// <summary>
        /// Same scheme again for smarttags, also without _delay twins.
        /// </summary>
        public String DefaultCommonSmartTagFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_smarttags.xml", ExeDir, DefaultUxXmlName); }
        }

        public String DefaultCommonSmartTagResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_smarttags.xml", CommonUxXmlAssemblyName, DefaultUxXmlName); }
        }

        public String DefaultAppSmartTagFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_smarttags.xml", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String DefaultAppSmartTagResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_smarttags.xml", AppName, DefaultUxXmlName, AppName.ToLower()); }
        }                

        public String CommonSmartTagFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\common_smarttags.xml", ExeDir, UxXmlName); }
        }

        public String CommonSmartTagResourceName
        {
            get { return String.Format(@"{0}.UxXml.{1}.Common.common_smarttags.xml", CommonUxXmlAssemblyName, UxXmlName); }
        }       

        public String AppSmartTagFilePath
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\{2}_smarttags.xml", ExeDir, UxXmlName, AppName); }
        }

        public String AppSmartTagResourceName
        {
            get { return String.Format(@"{0}.UxXml.UxXml.{1}.{0}.{2}_smarttags.xml", AppName, UxXmlName, AppName.ToLower()); }
        }
        #endregion


        #region 기본 참조경로 Skin
        public String DefaultSkinXamlPath                                   //.\Skin\Drameza2016\skin.xaml
        {
            get { return String.Format(@"{0}Skin\{1}\skin.xaml", ExeDir, DefaultSkinName); }
        } 

        /// <summary>
        /// Always under the default skin folder, whatever SkinName is.
        /// </summary>
        public String TouchXamlPath
        {
            get { return String.Format(@"{0}Skin\{1}\touch.xaml", ExeDir, DefaultSkinName); }
        }    

        /// <summary>
        /// Follows SkinDir: a user skin lives under the versioned ApplicationData skin folder,
        /// while ExeDir and None both fall to the folder beside the executable. Reading this
        /// triggers the SkinDir search when it is None.
        /// </summary>
        public String SkinXamlPath                                          //.\Skin\Drameza2016\skin.xaml
        { 
            get
            {
                if (SkinDir == DirType.AppDataDir)
                {
                    return String.Format(@"{0}Skin\{1}\{2}\skin.xaml", AppDataUserDir, VersionName, SkinName);
                }
                else
                {
                   return String.Format(@"{0}Skin\{1}\skin.xaml", ExeDir, SkinName);
                }
            }
        }


        public String AppSkinXamlPath                                       //.\Skin\Drameza2016\Hnh_skin.xaml
        {
            get
            {
                if (SkinDir == DirType.AppDataDir)
                {
                    // The app skin file uses AppName lower-cased, e.g. hword_skin.xaml.
                    return String.Format(@"{0}Skin\{1}\{2}\{3}_skin.xaml", AppDataUserDir, VersionName, SkinName, AppName.ToLower());
                }
                else
                {
                   return String.Format(@"{0}Skin\{1}\{2}_skin.xaml", ExeDir, SkinName, AppName.ToLower());
                }
            }
        }

        /// <summary>
        /// For skins outside the user folder this returns a fixed component reference into a UI
        /// library assembly rather than a path under ExeDir, so SkinName only matters in the
        /// user-skin case.
        /// </summary>
        public String SkinXamlUri
        {
            get
            {
                if (SkinDir == DirType.AppDataDir)
                {
                    return String.Format(@"{0}Skin\{1}\{2}\skin.xaml", AppDataUserDir, VersionName, SkinName);
                }
                else
                {
                    return String.Format(@"Talretec.Foundation.UI;component\Themes\Skin\skin.xaml");
                }
            }
        }

        public String DefaultAppSkinXamlPath                                //.\Skin\Drameza2016\Hnh_skin.xaml
        {
            get { return String.Format(@"{0}Skin\{1}\{2}_skin.xaml", ExeDir, DefaultSkinName, AppName.ToLower()); }
        }

        /// <summary>
        /// Always the component resource, with AppName in its given case, unlike the lower-cased
        /// file name of AppSkinXamlPath.
        /// </summary>
        public String AppSkinXamlUri
        {
            get { return String.Format(@"Talretec.Foundation.UI;component\Themes\Skin\{0}_skin.xaml", AppName); }
        }

        public String DefaultSkinImagePath                                  //형식$ .\Skin\Drameza2016\Image 
        {
            get { return String.Format(@"{0}Skin\{1}\Image", ExeDir, DefaultSkinName); }
        }

        public String SkinImagePath                                         //.\Skin\Drameza2016\Image
        { 
            get 
            {
                if (SkinDir == DirType.AppDataDir)
                {
                    return String.Format(@"{0}Skin\{1}\{2}\Image", AppDataUserDir, VersionName, SkinName);
                }
                else
                {
                   return String.Format(@"{0}Skin\{1}\Image", ExeDir, SkinName);
                }
            }
        }

        /// <summary>
        /// The versioned user skin root with a trailing backslash, not a folder for one skin.
        /// </summary>
        public String SkinToolBoxImagePath
        {
            get
            {
                return String.Format(@"{0}Skin\{1}\", AppDataUserDir, VersionName);
            }
        }

        /// <summary>
        /// Cursor folder under the default skin, ending with a backslash; CursorDir below is a
        /// different folder under Resource\Common.
        /// </summary>
        public String SkinCursorPath                                        //.\Skin\Drameza2016\Cursor
        {
            get { return String.Format(@"{0}Skin\{1}\Cursor\", ExeDir, DefaultSkinName); }
        }
        #endregion


        #region 옵션 설정(정보)
        /// <summary>
        /// Collects layout set names from two sources without duplicates: folders under
        /// ExeDir\UxXml that contain a subfolder for AppName, then sets embedded in frameAssembly.
        /// A resource counts when its name contains AppName.UxXml. and ends in .xml; for
        /// Hword.UxXml.UxXml.S.Hword.hword_frame.xml, splitting on dots puts S at index 3 and Hword
        /// at index 4, so S is added.
        /// </summary>
        public IList<String> GetValidUxXmlDirectoryNames(Assembly frameAssembly)        //사용가능한 UxXml폴더명 모두 가져오기 - 리소스에 있는 UxXml과, 사용자경로에 있는 UxXml과 들어가있는 하위 폴더들 검사
        {
            IList<String> result = new List<String>();
            IList<String> directoryNames = PathUtil.GetDirectoryNames(ExeDir + "UxXml");
            foreach (String directoryName in directoryNames)
            {
                // UxXmlDir is the same ExeDir\UxXml\ folder listed above, so each listed name is
                // checked for an AppName subfolder.
                if (Directory.Exists(this.UxXmlDir + directoryName + "\\" + this.AppName) && !result.Contains(directoryName))
                    result.Add(directoryName);
            }

            if(frameAssembly != null)
            {
                Regex regex = new Regex(String.Format(@"{0}\.UxXml\.(.+)\.xml$", this.AppName));
                String[] resourceNames = frameAssembly.GetManifestResourceNames();
                if (resourceNames != null && resourceNames.Length > 0)
                {
                    String[] splits = null;
                    foreach (String resourceName in resourceNames)
                    {
                        if (!regex.IsMatch(resourceName))
                            continue;

                        splits = resourceName.Split('.');
                        if (splits != null)
                        {
                            // The fifth segment must equal AppName exactly, so resources whose
                            // fifth segment names another app are left out.
                            if (!result.Contains(splits[3]) && this.AppName == splits[4])
                                result.Add(splits[3]);
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Names come from the Skin folder under ExeDir; SkinDir compares them against SkinName.
        /// </summary>
        public IList<String> GetSkinNames()                                //사용가능한 Skin폴더명 모두 가져오기
        {
            return PathUtil.GetDirectoryNames(ExeDir + "Skin");
        }

        public IList<String> GetAppDataUserSkinNames()
        {
            return PathUtil.GetDirectoryNames(GetUserSkinFileDir());
        }

        /// <summary>
        /// The versioned user skin root that GetAppDataUserSkinNames lists, the same folder the
        /// user branch of SkinXamlPath uses.
        /// </summary>
        public string GetUserSkinFileDir()
        {
           return string.Format(@"{0}\Skin\{1}", AppDataUserDir, VersionName);
        }

        public string GetUserSkinFilePath(string skinName)
        {
            return string.Format(@"{0}\Skin\{1}\{2}\skin.xaml", AppDataUserDir,VersionName, skinName);
        }

        /// <summary>
        /// Builds the path from the given name without consulting SkinDir, so it always points
        /// beside the executable; GetUserSkinFilePath is the ApplicationData counterpart.
        /// </summary>
        public String GetSkinFilePath(String skinName)                      //입력된 스킨이름으로 해당 Skin xaml파일리소스 절대경로 만들기  
        {
            return String.Format(@"{0}Skin\{1}\skin.xaml", ExeDir, skinName);
        }

        public String GetSkinFileDir(String skinName)
        {
            return String.Format(@"{0}Skin\{1}", ExeDir, skinName);
        }

        public String DefaultOptionInfoPath                               //.\optionInfo.xml                                   
        {
            get { return String.Format(@"{0}optionInfo.xml", ExeDir); }
        }

        /// <summary>
        /// Per user and per VersionName; FindResource copies DefaultOptionInfoPath here when this
        /// file is missing.
        /// </summary>
        public String OptionInfoPath                                       //.\Common\optionInfo.xml
        {
            get 
            {
                //5.0에서는 옵션정보를 별도 버전폴더에만 저장하도록 변경
                return String.Format(@"{0}Common\{1}\optionInfo.xml", AppDataUserDir, VersionName);                
            }
        }

        public String CustomInfoName
        {
            get { return String.Format("{0}.Custom.common_custom_info.xml",CommonUxXmlAssemblyName); }
        }
        /// <summary>
        /// A WPF pack URI into the common UxXml assembly, naming the same xml that CustomInfoName
        /// gives in manifest resource form.
        /// </summary>
        public String CustomInfoPath
        {
            get
            {
                return String.Format(@"pack://application:,,,/{0};component/Custom/common_custom_info.xml", CommonUxXmlAssemblyName);
            }
        }

        public static String GetOptionInfoPath(String versionName)
        {
            // This static form builds AppDataDir\Talretec\User\Common\<version>\optionInfo.xml.
            // That is the same file as OptionInfoPath for the same version, but it can be used
            // before any instance is initialised.
            return String.Format(@"{0}\Talretec\User\Common\{1}\optionInfo.xml", AppDataDir, versionName);
        }

        public String RecentInfoPath                                        //.\Talretec\Office\Common\100\recentInfo.xml
        { 
            // Kept in the user Common folder for VersionName, next to optionInfo.xml and
            // dialog.xml.
            get { return String.Format(@"{0}Common\{1}\" + "recentInfo.xml", AppDataUserDir, VersionName); } 
        }

        public String ContentsInfoPath                                        //.\Talretec\Office\Common\100\contentsInfo.xml
        {
            get { return String.Format(@"{0}Common\{1}\" + "contentsInfo.xml", AppDataUserDir, VersionName); }
        }

        /// <summary>
        /// Static so it can be used before Init; the default theme file sits beside the executable.
        /// </summary>
        public static String GetDefaultThemeInfoPath()                               
        { 
            return String.Format(@"{0}"+ "themeInfo.xml", ExeDir); 
        }

        /// <summary>
        /// The versioned user copy; the version is a parameter because no instance supplies
        /// VersionName here.
        /// </summary>
        public static String GetThemeInfoPath(String versionName)
        {
            return String.Format(@"{0}Common\{1}\themeInfo.xml", AppDataUserDir, versionName);
        }

        public String DialogPath
        {
            get { return String.Format(@"{0}Common\{1}\dialog.xml", AppDataUserDir, VersionName); }
        }
        #endregion


        #region 기본 참조경로 폴더
        /// <summary>
        /// The folder getters in this region end with a backslash so names can be appended
        /// directly.
        /// </summary>
        public String UxXmlDir                                              //.\UxXml\
        {
            get { return String.Format(@"{0}UxXml\", ExeDir); }
        }

        public String ResourceDir                                           //.\Resource
        {
            get { return String.Format(@"{0}Resource\", ExeDir); }
        }
        public String CommonResourceDir                                      //.\Common
        {
            get { return String.Format(@"{0}Common\", ResourceDir); }
        }
        /// <summary>
        /// The default folder GetHelpPathName looks under for Help\&lt;culture&gt;\&lt;app&gt;.chm.
        /// </summary>
        public String ResourceAppDir                                         //.\Resource\Hnh, Hpdf
        {
            get { return String.Format(@"{0}Resource\{1}\", ExeDir, AppName); }
        }

        public String CursorDir                                              //.\Common\Cursor
        {
            get { return String.Format(@"{0}Cursor\", CommonResourceDir); }
        }



        #endregion

        #region 기본참조경로 UxXml 폴더
        public String DefaultCommonUxXmlDir
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\", ExeDir, DefaultUxXmlName); }
        }

        public String CommonUxXmlDir
        {
            get { return String.Format(@"{0}UxXml\{1}\Common\", ExeDir, UxXmlName); }
        }

        public String DefaultAppUxXmlDir
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\", ExeDir, DefaultUxXmlName, AppName); }
        }

        public String AppUxXmlDir
        {
            get { return String.Format(@"{0}UxXml\{1}\{2}\", ExeDir, UxXmlName, AppName); }
        }

        /// <summary>
        /// AppName is prefixed straight onto imageMap.map, e.g. HwordimageMap.map.
        /// </summary>
        public String ImageMapPath                                        //app의 imagemap 정보가 들어갈 경로. ex) RecordOnline.dll의 HrcOnlineimageMap.map
        {
            get { return String.Format(@"{0}Common\{1}\{2}imageMap.map", AppDataUserDir, VersionName, AppName); }
        }


        #endregion



        #region 사용자 설정 참조경로 UxXml
        /// <summary>
        /// True only when the user's versioned layout folder for this app exists.
        /// </summary>
        public Boolean ExistUserUxXml(String uxXmlName)
        {
            Boolean isExist = false;
            if (Directory.Exists(GetUserUxXmlDir(uxXmlName)))
                isExist = true;
            return isExist;
        }

        /// <summary>
        /// Unlike the layout paths under ExeDir, user layouts add a VersionName level:
        /// UxXml\&lt;version&gt;\&lt;set&gt;\&lt;app&gt; under AppDataUserDir.
        /// </summary>
        public String GetUserUxXmlDir(String uxXmlName)                     //.\UxXml\Drameza2010\Hwp
        {
            return String.Format(@"{0}UxXml\{1}\{2}\{3}", AppDataUserDir, VersionName, uxXmlName, AppName);
        }

        /// <summary>
        /// Points into the folder GetUserUxXmlDir names, with AppName repeated in the file stem.
        /// </summary>
        public String GetUserFrameUxXmlPath(String uxXmlName)               //.\UxXml\Drameza2010\Hwp\Hwp_frame.xml
        {
            return String.Format(@"{0}\UxXml\{1}\{2}\{3}\{3}_frame.xml", AppDataUserDir, VersionName, uxXmlName, AppName);
        }

        public String GetUserShortcutUxXmlPath(String uxXmlName)           //.\UxXml\Drameza2010\Hwp\Hwp_shortcuts.xml
        {
            return String.Format(@"{0}\UxXml\{1}\{2}\{3}\{3}_shortcuts.xml", AppDataUserDir, VersionName, uxXmlName, AppName);
        }

        /// <summary>
        /// These three take the layout set as a parameter but read from ExeDir, not from the user
        /// folder.
        /// </summary>
        public String GetCommonCommandFilePath(String uxXmlName)           //.\UxXml\Drameza2016\Common\common_commands.xml
        {
            return String.Format(@"{0}UxXml\{1}\Common\common_commands.xml", ExeDir, uxXmlName);
        }

        public String GetAppCommandFilePath(String uxXmlName)              //.\UxXml\Drameza2016\Hnh\Hnh_commands.xml
        {
            return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands.xml", ExeDir, uxXmlName, AppName);
        }
        public String GetAppCommandPropertyFilePath(String uxXmlName)      //.\UxXml\Drameza2016\Hwp\Hwp_commands_property.xml
        {
            return String.Format(@"{0}UxXml\{1}\{2}\{2}_commands_property.xml", ExeDir, uxXmlName, AppName);
        }
        #endregion


        #region 리소스 패스
        /// <summary>
        /// Same name pattern that GetRealCultureName and GetExistCultureName test for; with a null
        /// CultureName the culture slot is left empty.
        /// </summary>
        public String StringResourcePath 
        {
            get { return String.Format(@"{0}{1}.String.{2}.dll", ExeDir, AppName, CultureName); }   //Hnh.String.ko-KR
        }

        public String ControlStringResourcePath
        {
            get { return String.Format(@"{0}Talretec.Foundation.UI.{1}.dll", ExeDir, CultureName); }   //Talretec.Foundation.UI.ko-KR
        }

        public String StringResourceUri
        {
            get { return String.Format(@"{0}.String.{1};component/{1}/{0}_strings.xaml", AppName, CultureName); } //Hnh.String.ko-KR;component/ko-KR/Hnh_strings.xaml
        }

        
        /// <summary>
        /// Dialog and tooltip strings use the same assembly and culture folder as
        /// StringResourceUri, differing only in the file suffix.
        /// </summary>
        public String DlgStringResourceUri
        {
            get { return String.Format(@"{0}.String.{1};component/{1}/{0}_strings_dlg.xaml", AppName, CultureName);} 
        }

        public String ToolTipStringResourceUri
        {
            get { return String.Format(@"{0}.String.{1};component/{1}/{0}_strings_tooltip.xaml", AppName, CultureName); }
        }

        #endregion

        #region Culture정보
        /// <summary>
        /// Same scan and pattern as FindResource, but keeps every match in Directory.GetFiles order
        /// and touches no option file.
        /// </summary>
        public List<String> GetExistCultureName()
        {
            List<String> cultureNames = new List<String>();
            Regex regex = new Regex("^" + AppName + "\\.String\\.(.+)\\.dll$");
            String[] fileEntries = Directory.GetFiles(ExeDir, "*.dll");      
            foreach (String fileName in fileEntries)
            {
                String fileOnlyName = Path.GetFileName(fileName);
                if (regex.IsMatch(fileOnlyName))
                {
                    MatchCollection matchs = regex.Matches(fileOnlyName);
                    cultureNames.Add(matchs[0].Groups[1].ToString());
                }
            }
            return cultureNames;
        }
        #endregion                

        #region AppData영역
        /// <summary>
        /// A sibling of ExeDir reached through ..\ with the path left unnormalised; BinDir and
        /// BinDebugDir work the same way.
        /// </summary>
        public static String SharedDataDir                                 //.\Talretec\Shared
        {
            get { return String.Format(@"{0}..\Shared", ExeDir); }
        }

        public String BinDir                                                //.\Talretec\Bin
        {
            get { return String.Format(@"{0}..\Bin\", ExeDir); }
        }

        public String BinDebugDir                                                //.\Talretec\BinDebug
        {
            get { return String.Format(@"{0}..\BinDebug\", ExeDir); }
        }

        /// <summary>
        /// DoNotVerify returns the roaming application data path even if the folder does not exist
        /// yet, and creates nothing.
        /// </summary>
        public static String AppDataDir                                    //어플리케이션 데이터 폴더
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify); }
        }

        public static String AppDataTalretecDir                                 //APPDATA + \\Roaming\\Talretec\\
        {
            get
            {
                return String.Format(@"{0}\Talretec\", AppDataDir);
            }
        }

        public String AppDataOfficeDir                                     //.\Talretec\Office\
        {
            get { return String.Format(@"{0}Office\", AppDataTalretecDir); }
        }

        public String AppDataRecentDir                                     //.\Talretec\Office\Recent
        {
            get
            {
                return String.Format(@"{0}Recent\", AppDataOfficeDir);
            }
        }

        /// <summary>
        /// Root of the per-user data; most per-user paths here build on it, and it ends with a
        /// backslash.
        /// </summary>
        public static String AppDataUserDir                                //.\Talretec\User\
        {
            get { return String.Format(@"{0}User\", AppDataTalretecDir); }
        }        

        //일단 공유하여야 하는 데이터를 모으다.
        public static String AppDataUserCommonDir                            //.\Talretec\User\Common\
        {
            get { return String.Format(@"{0}Common\", AppDataUserDir); }
        }

        /// <summary>
        /// Static, so the version folder is fixed at 120 rather than VersionName; that is also
        /// Init's default version.
        /// </summary>
        public static String AppDataUserCommonVerDir                         //.\Talretec\User\Common\120\
        {
            get { return String.Format(@"{0}{1}\", AppDataUserCommonDir, "120"); }
        }

        public static String AppDataUserFontsDir                             //.\Talretec\User\Fonts\
        {
            get { return String.Format(@"{0}Fonts\", AppDataUserDir); }
        }        

        /// <summary>
        /// Uses the same fixed version as AppDataUserCommonVerDir, appended directly to Shared.
        /// </summary>
        public static String AppDataUserSharedDir                          //.\Talretec\User\Shared120\
        {
            get { return String.Format(@"{0}Shared{1}\", AppDataUserDir, "120"); }
        }

        public String AppDataUserAppDir                                    //.\Talretec\User\앱이름\
        {
            get { return String.Format(@"{0}{1}\", AppDataUserDir, AppName); }
        }

        /// <summary>
        /// A registry key path without a hive; only AppName varies in it.
        /// </summary>
        public String AppThesaurusListRegistryDir                           //레지스트리에 있는 어학사전 리스트
        {
            get { return String.Format(@"Software\TALRETEC\{0}\8.0\Dics\HanTH", AppName); }
        }

        /// <summary>
        /// These config and backup paths carry no trailing backslash, unlike the AppData directory
        /// getters above.
        /// </summary>
        public String ConfigsPath                                            //.\Talretec\User\Common\100\Config 사용자 정보 저장 폴더
        {
            get { return String.Format(@"{0}Common\{1}\Configs", AppDataUserDir, VersionName); }
        }

        public String CommonConfigInfoPath                                   //.\Talretec\User\Common\100\Config\Common 사용자 정보 저장 폴더 (컨트롤 정보)
        {
            get { return String.Format(@"{0}Common\{1}\Configs\Common", AppDataUserDir, VersionName); }
        }

        public String AppConfigInfoPath                                      //.\Talretec\User\Common\100\Config\Hcell 사용자 정보 저장 폴더 (Hcell, Hshow, Hpdf, Hnh 관련)
        {
            get { return String.Format(@"{0}Common\{1}\Configs\{2}", AppDataUserDir, VersionName, AppName); }
        }

        public String BackUpDirPath
        {
            get { return String.Format(@"{0}Common\{1}\backup", AppDataUserDir, VersionName); }
        }

        /// <summary>
        /// Creates the folder on read if it is missing, so each access may touch the disk; the
        /// returned path has no trailing backslash.
        /// </summary>
        public String AddinRootDir
        {
            get
            {
                string addinRootDir = string.Format("{0}Addin", AppDataUserDir);
                if (!Directory.Exists(addinRootDir))
                    Directory.CreateDirectory(addinRootDir);

                return addinRootDir;
            }
        }
        #endregion

    }
}
