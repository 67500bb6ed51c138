/*
 * Two startup helpers. The first turns on multicore JIT profiling by reflection, so nothing fails
 * at load or run time where System.Runtime.ProfileOptimization is absent, and it writes one
 * profile per application name under the roaming application data folder. The second checks for a
 * RunOnce value in the local machine registry. If the value is present, it offers the user a
 * restart and returns true, whatever the user answers.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Talretec.Static
{
    public static class StartupOptimization
    {
        public static void ActivateMultiCoreJit(string appName)
        {
            // Passing false makes Type.GetType return null instead of throwing when the type
            // cannot be found, and the whole method then does nothing.
            Type profileOptimization = Type.GetType("System.Runtime.ProfileOptimization", false);
            if (profileOptimization != null)
            {
                MethodInfo setProfileRoot = profileOptimization.GetMethod("SetProfileRoot",
                    BindingFlags.Static | BindingFlags.Public,
                    null,
                    new Type[] { typeof(string) },
                    null);

                MethodInfo startProfile = profileOptimization.GetMethod("StartProfile",
                    BindingFlags.Static | BindingFlags.Public,
                    null,
                    new Type[] { typeof(string) },
                    null);

                // Both methods must resolve. If either is missing, profiling is skipped without
                // any notice.
                if (setProfileRoot != null && startProfile != null)
                {
                    try
                    {
                        // The root is ApplicationData\Talretec\ProfileOptimization, created on
                        // first use so the profile has a folder to live in.
                        string targetDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec"), "ProfileOptimization");
                        if (!Directory.Exists(targetDir))
                        {
                            Directory.CreateDirectory(targetDir);
                        }

                        // call ProfileOptimization.SetProfileRoot(targetDir);
                        setProfileRoot.Invoke(null, new object[] { targetDir });

                        // call ProfileOptimization.StartProfile("Startup.profile");
                        System.Text.StringBuilder builder = new System.Text.StringBuilder();
                        // For example, appName "Editor" gives "Startup.Editor.profile", so each
                        // application keeps its own profile in the shared root.
                        builder.AppendFormat("Startup.{0}.profile", appName);

                        startProfile.Invoke(null, new object[] { builder.ToString() });
                    }
                    catch (Exception)
                    {
                        // Eat any unexpected exceptions, don't let this prevent startup
                    }
                }
            }
        }
    }

    public class CommonUtil
    {
        public static bool IsRequiredReboot()
        {
            // On a 64-bit OS this opens the 32-bit registry view, so the RunOnce key seen here is
            // the one under WOW6432Node.
            RegistryKey regView = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, (Environment.Is64BitOperatingSystem ? RegistryView.Registry32 : RegistryView.Registry64));
            if (regView != null)
            {
                RegistryKey regKey = regView.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", false);
                if (regKey != null)
                {
                    // Only whether this value exists matters. Its content is never read.
                    object _delOldVerRegVal = regKey.GetValue("rraReboot120");
                    if (_delOldVerRegVal != null)
                    {
                        string message = null;
                        // The Korean text is shown only for the exact culture name ko-KR. Every
                        // other culture gets the English text.
                        if (CultureInfo.CurrentCulture.Name == "ko-KR")
                            message = @"한컴오피스가 정상적으로 업데이트되지 않았습니다. 컴퓨터를 다시 시작하지 않으면 한컴오피스를 실행할 수 없습니다. 지금 다시 시작하시겠습니까?";
                        else
                            message = @"Drameza Office was not updated correctly. Drameza Office cannot be run until you restart your computer. Do you want to restart it now?";

                        if (MessageBox.Show(message, Process.GetCurrentProcess().ProcessName, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            // A Yes answer starts shutdown.exe with -r -t 0, which restarts the
                            // machine at once.
                            Process.Start("shutdown.exe", "-r -t 0");
                        }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
