/*
 * Launches the external TalretecFinder.exe from the executable directory, passing a flag, the UI
 * culture and the current frame's window handle on its command line. When InternalAddin reports
 * the finder as not present, it requests a download of the IDS_FileFinderDlg add-in and fails this
 * run. It also fails when the file itself is not found.
 */
using System;
using System.Diagnostics;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Util;
using System.IO;
using TalretecOfficeModule;

namespace Hword.Actor
{
    class FileFinderDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            string dicAppPath = PathManager.ExeDir + @"TalretecFinder.exe";
            if (string.IsNullOrEmpty(dicAppPath))
                return false;

            if (!InternalAddin.TalretecExistInternalAddin(dicAppPath))
            {
                bool retDown = InternalAddin.TalretecDownloadInternalAddin("IDS_FileFinderDlg");
                return false;
            }

            if (File.Exists(dicAppPath))
            {
                Process dicProcess = new Process();
                dicProcess.StartInfo.FileName = dicAppPath;
                dicProcess.StartInfo.UseShellExecute = false;
                String arguments = " /IsCalledWord";
                String cultureName = HwordApp.PathManager.CultureName;
                if (!string.IsNullOrEmpty(cultureName))
                {
                    arguments += string.Format(" /{0}", cultureName);
                }
                // Arguments are slash-prefixed tokens joined with spaces. For example, culture
                // ko-KR and a handle value of 1234 give " /IsCalledWord /ko-KR /1234", and an
                // empty culture drops the middle token.
                string handle = HwordApp.FrameManager.CurrentFrame.GetWindowHandle(true).ToString();
                arguments += string.Format(" /{0}", handle);

                dicProcess.StartInfo.Arguments = arguments;

                return dicProcess.Start();
            }

            return false;
        }
    }
}
