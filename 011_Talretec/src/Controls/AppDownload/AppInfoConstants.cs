/*
 * Holds process-wide settings for the launcher and download code: registry paths, index-aligned
 * app tables, and static helpers that read the registry. RegGetString underlies every registry
 * lookup here. SetInstallPath fills the static InstallPath that GetInstallPath and
 * GetAppdataCommonPath later read, so it must run first or they return null. PrepareIntAddinSetup
 * chains GetCurrentProductInfo, which collects product, project and update host from the update
 * registry key, into GetIntAddinDownloadURL, which builds the add-in setup URL from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

using Talretec.Controls.Manager;

using Microsoft.Win32;

namespace Talretec.Controls.AppDownload
{
    using Registry = Microsoft.Win32.Registry;
    public class AppInfoConstants
    {
        public static string IntAddinIndex;

        public static readonly string HKLM_UPDATE = @"SOFTWARE\TALRETEC\Shared\TalretecUpdate";
        /// <summary>
        /// GetCurrentProductInfo opens this 32-bit view path first and falls back to HKLM_UPDATE
        /// only when it is absent.
        /// </summary>
        public static readonly string HKLM_UPDATE_6432NODE = @"SOFTWARE\Wow6432Node\TALRETEC\Shared\TalretecUpdate";
        public static readonly string regTalretecUpdate = @"Software\TALRETEC\Shared\TalretecUpdate";
        public static readonly string regInstallPath = $@"Software\TALRETEC\Shared\Install Information\HOffice120";
        public static readonly string regNetfficePath = regInstallPath;
        public static readonly string regNetfficeInstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\DramezaSpace.exe";
        /// <summary>
        /// Default command of the HTTP class under HKEY_CLASSES_ROOT; GetBrowserPath reads it only
        /// when the per-user choice cannot be resolved.
        /// </summary>
        public static readonly string regBrowserInstallPath = @"Http\Shell\Open\command";
        /// <summary>
        /// Its Progid value names the class whose shell\open\command GetBrowserPath reads first.
        /// </summary>
        public static readonly string regBrowserUserChoicePath = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice";

        public static string MalangMalangDramezaSpaceUrl = @"https://docs.vendor.example";
        public static readonly string MalangMalngTalretecTTUrl = @"https://typing.vendor.example";
        public static readonly string MalangMalngPlatfomUrl = @"https://platform.vendor.example";
        public static readonly string StudioPath = @"TalretecUtils\Studio";

        public static bool IsNetfficeInstalled = false;
        /// <summary>
        /// Stays null until SetInstallPath finds the registry value; the install path getters and
        /// GetAppdataCommonPath return null until then.
        /// </summary>
        public static string InstallPath = null;

        //------------------ For App Download C#--------------------------------//
        public static readonly string[] EssentialAppsArray = { "Hwp", "Hword", "HCell", "HShow", "Hpdf" };
        /// <summary>
        /// This array and the other Essential arrays are index-aligned with EssentialAppsArray:
        /// slot 1, for example, is Hword, Doc.exe, tag 104 and a null download URL, so entries must
        /// be added or moved in all of them together.
        /// </summary>
        public static readonly string[] EssentialAppsPath = { @"Hwp.exe", @"Doc.exe", @"Table.exe", @"Brief.exe", @"Hpdf.exe" };
        public static readonly int[] EssentialAppsTag = { 100, 104, 101, 102, 103 };
        /// <summary>
        /// Allocated with five null slots and not filled here; they take their values at run time,
        /// one per EssentialAppsArray index.
        /// </summary>
        public static string[] EssentialAppsName = new string[5];
        public static string[] EssentialShortCutName = new string[5];
        public static string[] EssentialAppsToolTip = new string[5];
        /// <summary>
        /// Only the last slot, Hpdf, downloads through the internal add-in setup.
        /// </summary>
        public static readonly string[] EssentialAppsDownloadURL = { null, null, null, null, IntAddinSetup };
        public static string[] EssentialIsDownloading = new string[5];
        public static List<string> ExcludeApps = new List<string>() { "MalangMalangPlatfom" };


        public static string HConfigPath { get { return @"TalretecUtils\HConfig.exe"; } }

        public static int UpdateDefaultPort { get { return 49478; } }
        public static string UpdateDefaultServer { get { return "update.vendor.example"; } }
        /// <summary>
        /// With the usual temp path ending in a separator, this gives something like
        /// "...\Temp\\DramezaStudio\", with a doubled backslash.
        /// </summary>
        public static string AppDownloadDir { get { return Path.GetTempPath() + "\\" + "DramezaStudio" + "\\"; } }

        /// <summary>
        /// The Tools arrays follow the same index alignment with eight slots; no tag 204 is listed,
        /// so slot 4 carries tag 205 and tags cannot be computed from the slot index.
        /// </summary>
        public static readonly string[] ToolsAppsArray = { "HConfig", "TalretecDic", "TalretecFinder", "TalretecPrivacy", "HOCR", "MalangMalangPlatfom", "DramezaSpace", "TalretecTT" };

        public static readonly string[] ToolsAppsPath = { @"TalretecUtils\HConfig\HConfig.exe", @"TalretecDic.exe", @"TalretecFinder.exe",
            @"TalretecPrivacy.exe", @"Hocr.exe", @"MalangMalangPlatfom.exe", @"DramezaSpace.exe", @"MalangMalangTalretecTT.exe" };

        public static readonly int[] ToolsAppsTag = { 200, 201, 202, 203, 205, 206, 207, 208 };
        public static string[] ToolsAppsName = new string[8];
        public static string[] ToolsShortCutName = new string[8];
        public static string[] ToolsAppsToolTip = new string[8];
        /// <summary>
        /// The add-in tools (tags 201, 202, 203 and 205) download through the internal add-in setup.
        /// </summary>
        public static readonly string[] ToolsAppsDownloadURL = { null, IntAddinSetup, IntAddinSetup, IntAddinSetup, IntAddinSetup, null, null, null };
        public static string[] ToolsIsDownloading = new string[8];
        /// <summary>
        /// Being const, it is already set when the static URL arrays above are built; it is also
        /// the file name, plus ".exe", that GetIntAddinDownloadURL requests.
        /// </summary>
        public const string IntAddinSetup = @"HOffice120_InternalAddin120";
        /// <summary>
        /// Holds tag values, not array indexes: 103 is the Hpdf tag, and 201, 202, 203 and 205 are
        /// the Tools tags whose download URL is IntAddinSetup.
        /// </summary>
        public static int[] IntAddinAppsIndex = { 103, 201, 202, 203, 205 };
        /// <summary>
        /// Also tag values; every entry appears in ToolsAppsTag, and 206 to 208 are repeated in
        /// OnlieServiceExceptAppsIndex.
        /// </summary>
        public static int[] TalroToExceptAppsIndex = { 201, 202, 203, 205, 206, 207, 208 };
        public static int[] OnlieServiceExceptAppsIndex = { 206, 207, 208 };

        public static int WaitTimeout { get { return 300000; } }

        /// <summary>
        /// Reads one value as text from subKey under key and writes retValue only on success. It
        /// returns false and leaves retValue unchanged when key or subKey is null, when the subkey
        /// or value is missing, or when the registry throws. A null name reads the key's default
        /// value.
        /// </summary>
        public static bool RegGetString(RegistryKey key, string subKey, string name, ref string retValue)
        {
            RegistryKey hKey = null;

            if (key == null)
            {
                return false;
            }

            if (subKey == null)
            {
                return false;
            }
            try
            {
                hKey = key.OpenSubKey(subKey);

                if (hKey != null)
                {
                    object val = hKey.GetValue(name);
                    if (val == null)
                        return false;

                    // Non-string registry data such as a DWORD is turned into text here, so 1
                    // comes back as "1".
                    string value = val.ToString();

                    if (value != null)
                    {
                        retValue = value;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[RegGetString] [Constants.cs] " + ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the subkey writable and stores Value as a REG_SZ string; a missing subkey is not
        /// created, so the call returns false instead.
        /// </summary>
        public static bool RegSetString(RegistryKey key, string subKey, string name, string Value)
        {
            RegistryKey hKey = null;

            if (key == null)
            {
                return false;
            }

            if (subKey == null)
            {
                return false;
            }

            try
            {
                hKey = key.OpenSubKey(subKey, true);
                if (hKey != null)
                {
                    hKey.SetValue(name, Value, RegistryValueKind.String);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[RegGetString] [Constants.cs] " + ex.ToString());
                return false;
            }

            return true;
        }

        #region For Install DOCS.

        /// <summary>
        /// Leaves InstallPath unchanged when the HKLM value "path" cannot be read, so an earlier
        /// value survives a failed call.
        /// </summary>
        public static void SetInstallPath()
        {
            string path = "";
            if (RegGetString(Registry.LocalMachine, regInstallPath, "path", ref path))
            {
                InstallPath = path;
            }
        }

        public static string GetInstallPath()
        {
            if (InstallPath != null)
                return InstallPath;
            else
                return null;
        }

        /// <summary>
        /// A null extraPath gives null; for any other text, with or without "120", the result is
        /// the current InstallPath.
        /// </summary>
        public static string GetInstallPath(string extraPath)
        {
            if (extraPath == null)
            {
                return null;
            }
            else if (extraPath.Contains("120"))
            {
                if (InstallPath != null)
                    return InstallPath;
                else
                    return null;
            }
            else
            {
                if (GetInstallPath() != null)
                    return GetInstallPath();
                else
                    return null;
            }
        }

        #endregion

        #region For ThemeInfo or OptionInfo
        public static string GetBinThemeInfoPath()
        {
            // The file name is appended straight to PathManager.ExeDir, with no separator added.
            return $"{PathManager.ExeDir}ThemeInfo.xml";
        }
        public static string GetBinOptionInfoPath()
        {
            return $"{PathManager.ExeDir}OptionInfo.xml";
        }

        #endregion
        #region For App Download C#

        /// <summary>
        /// Returns "\TALRETEC\User\Common\120" once InstallPath is set, and null before that.
        /// </summary>
        public static string GetAppdataCommonPath()
        {
            var path = "";
            if (InstallPath != null)
            {
                path += "120";
            }
            if (path == "")
            {
                return null;
            }
            return @"\TALRETEC\User\Common\" + path;
        }

        /// <summary>
        /// Finds the executable of the default web browser, first through the per-user https
        /// association and then through the HTTP class command. It returns null if neither
        /// resolves.
        /// </summary>
        public static string GetBrowserPath()
        {
            string path = "";
            string browser = "";
            if (RegGetString(Registry.CurrentUser, regBrowserUserChoicePath, "Progid", ref path))
            {
                // A null value name reads the default value of that command key.
                if (RegGetString(Registry.ClassesRoot, path + "\\shell\\open\\command", null, ref browser))
                {
                    // Example: a command of "c:\apps\browser.exe" --single %1, with the quotes, is
                    // uppercased, cut after the last .EXE and stripped of quotes, giving
                    // C:\APPS\BROWSER.EXE.
                    string upper = browser.ToUpper();
                    browser = upper.Substring(0, upper.LastIndexOf(".EXE") + 4);
                    browser = browser.Replace("\"", "");
                }
                else
                {
                    browser = null;
                }
            }
            else
            {
                browser = null;
            }

            // Reached when either registry step fails, since each failure sets browser back to
            // null.
            if (browser == null)
            {
                if (RegGetString(Registry.ClassesRoot, regBrowserInstallPath, null, ref browser))
                {
                    string upper = browser.ToUpper();
                    browser = upper.Substring(0, upper.LastIndexOf(".EXE") + 4);
                    browser = browser.Replace("\"", "");
                }
                else
                {
                    browser = null;
                }
            }

            return browser;
        }

        /// <summary>
        /// Fills only the ref values it finds and leaves the others untouched; if neither update
        /// key exists it returns with all three unchanged.
        /// </summary>
        public static void GetCurrentProductInfo(ref string product, ref string project, ref string tcp)
        {
            RegistryKey hKey = null;

            hKey = Registry.LocalMachine.OpenSubKey(HKLM_UPDATE_6432NODE);
            if (hKey == null)
            {
                hKey = Registry.LocalMachine.OpenSubKey(HKLM_UPDATE);
                if (hKey == null)
                {
                    return;
                }
            }
            // Subkeys are visited in turn, so a later matching product subkey overwrites the
            // product and project taken from an earlier one.
            string[] names = hKey.GetSubKeyNames();
            foreach (string name in names)
            {
                // This subkey is skipped even though its name contains "2022" and would otherwise
                // pass the product check below.
                if (name == "TalretecUtils_2022") continue;
                // The _protocol subkey carries the update host in the Path value of its tcp child,
                // not product data.
                if (name == "_protocol")
                {
                    try
                    {

                        RegistryKey secHKey = hKey.OpenSubKey(name + @"\" + "tcp");
                        if (secHKey != null)
                        {
                            object val = secHKey.GetValue("Path");
                            if (val != null)
                            {
                                tcp = val.ToString();
                            }
                        }
                    }
                    catch (Exception ex) { ex.ToString(); }

                }
                else //_protocol Not Exist
                {
                    try
                    {
                        RegistryKey secHKey = hKey.OpenSubKey(name);
                        // A subkey that cannot be opened yields null here, and the resulting
                        // exception is caught below, which skips that subkey.
                        object id = secHKey.GetValue("UpdateVersion");

                        if (id != null)
                        {
                            // Only subkeys whose UpdateVersion is "120" and whose name contains
                            // "2022" supply product and project, and only when both values exist.
                            if (id.ToString() == "120" && name.Contains("2022"))
                            {
                                object prod = secHKey.GetValue("Product");
                                object proj = secHKey.GetValue("Project");
                                if (prod != null && proj != null)
                                {
                                    product = prod.ToString();
                                    project = proj.ToString();
                                    secHKey.Close();
                                }
                            }

                        }
                    }
                    catch (Exception ex) { ex.ToString(); }
                }
            }
            hKey.Close();
        }

        /// <summary>
        /// Leaves downloadUrl unchanged when tcp is null or empty. Otherwise the URL is a base
        /// chosen by host, then product, project and IntAddinSetup + ".exe"; e.g. product P and
        /// project Q give .../update/P/Q/HOffice120_InternalAddin120.exe.
        /// </summary>
        public static void GetIntAddinDownloadURL(ref string downloadUrl, string product, string project, string tcp)
        {
            string devTcp = "http://cdn9.vendor.example/update/";
            string releaseTcp = "https://cdn.vendor.example/update/";

            if (tcp == null || tcp == "")
            {
                return;
            }
            else
            {
                // Only an exact match with this host selects the http development base; any other
                // host uses the https release base.
                if (tcp == "update9.vendor.example")  //개발 PC
                {
                    downloadUrl = devTcp + product + @"/" + project + @"/" + IntAddinSetup + @".exe";
                }
                else
                {
                    downloadUrl = releaseTcp + product + @"/" + project + @"/" + IntAddinSetup + @".exe";
                }
            }
        }

        /// <summary>
        /// Returns null when no _protocol host was found; a product or project still null appears
        /// as an empty path segment in the URL.
        /// </summary>
        public static string PrepareIntAddinSetup()
        {
            string product = null;
            string project = null;
            string tcp = null;
            string downloadUrl = null;

            GetCurrentProductInfo(ref product, ref project, ref tcp);  //레지스트리 값확인.
            GetIntAddinDownloadURL(ref downloadUrl, product, project, tcp);

            return downloadUrl;
        }

        public static bool IsIntAddinDownloading()
        {
            return false;
        }
        #endregion
    }
}
