/*
 * Rebuilds the recent-file list so that it holds only entries that still exist: the list is read,
 * the manager's copy is cleared, and each surviving entry is added back. Entries of other apps are
 * kept unchecked unless UseOtherAppRecentFileList is set. Web paths containing a fixed marker are
 * checked through NetfficeUtilProxy, and all other paths with File.Exists; a missing local file
 * also loses its shortcut in the recent folder.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Util;
using TalretecOfficeModule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using Hsl;
using System.Text;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hsl.Actor.File
{
    class DeleteNonFileActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            List<RecentFileData> list = args.Engine.RecentManager.GetRecentFileListInfos();
            // The list is reversed before re-adding, so entries go back starting from the last one
            // returned.
            list.Reverse();
            args.Engine.RecentManager.ClearRecentFileList();
            bool useOtherApp = args.Engine.FrameSite.UseOtherAppRecentFileList;
            foreach (RecentFileData item in list)
            {
                if (!useOtherApp && item.AppName != args.Engine.PathManager.AppName)
                    args.Engine.RecentManager.AddRecentFileList(item);
                else
                {
                    if (Talretec.Util.PathUtil.IsWebPath(item.PathName) && item.PathName.Contains("netffice"))
                    {
                        NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
                        // Skipping here drops the entry, because the manager's list was already
                        // cleared; a web path without the marker takes the local branch below
                        // instead.
                        if (!netfficeUtil.IsUsable()) continue;
                        if (!netfficeUtil.InitProtocolModule()) continue;

                        if (netfficeUtil.IsSessionValid() == 1)
                        {
                            // Example: if the text after the drive root URL is "/7/docs/a.txt",
                            // the split gives "7" as the index, and removing root length plus 1
                            // plus 2 leaves "docs/a.txt".
                            int driveUrlLength = netfficeUtil.GetNetfficeDriveRootItem().GetUrlPath().Length;
                            string driveIdxString = item.PathName.Remove(0, driveUrlLength).Split('/')[1];
                            string filePath = item.PathName.Remove(0, driveUrlLength + driveIdxString.Length + 2);

                            if (netfficeUtil.FileExists(driveIdxString, filePath) == 1)
                                args.Engine.RecentManager.AddRecentFileList(item);
                        }
                    }
                    else
                    {
                        if (System.IO.File.Exists(item.PathName))
                            args.Engine.RecentManager.AddRecentFileList(item);
                        else
                        {
                            StringBuilder sbUri = new StringBuilder();
                            // AppDataRecentDir is joined directly to the file name, so a.txt gives
                            // a.txt.lnk in that folder.
                            sbUri.AppendFormat("{0}{1}.lnk", args.Engine.PathManager.AppDataRecentDir, Path.GetFileName(item.PathName));
                            string pathName = sbUri.ToString();

                            if (System.IO.File.Exists(pathName))
                                System.IO.File.Delete(pathName);
                        }
                    }
                }
            }

            list.Clear();
            list = null;
            return true;
        }
    }
}
