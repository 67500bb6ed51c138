/*
 * Opens the document picked in a RecentFileList, choosing the route by where its path lives.
 * Entries flagged IsNetffice go through NetfficeUtilProxy, which logs in when no session matches
 * the drive URL. Other web paths are matched to Dropbox, Google Drive or Yandex Disk by server URL
 * and may trigger a sign-in. Anything else opens as a local file with its read-only state. Web
 * files are checked for existence first, and a warning names the path when they are gone.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Util;
using Hsl.Actor.Tool;
using System.IO;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hsl.Actor.File
{
	class RecentFileListActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			// Any sender that is not a RecentFileList makes the run return false without acting.
			RecentFileList recentFileList = args.Sender as RecentFileList;
			if (recentFileList != null)
			{
				if (recentFileList.SelectedData.IsNetffice)
				{
					bool fileExist = false;
					NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
					if (!netfficeUtil.IsUsable()) return false;
					if (!netfficeUtil.InitProtocolModule()) return false;

					if (netfficeUtil.FindSessionByNetfficeDriveUrl())
						fileExist = Talretec.Office.Util.PathUtil.NetfficeFileExist(recentFileList.CurrentWebFilePath, netfficeUtil);
					else
					{
						if (NetfficeUtil.LoginNetffice())
							fileExist = Talretec.Office.Util.PathUtil.NetfficeFileExist(recentFileList.CurrentWebFilePath, netfficeUtil);
						else
							return false;
					}

					// A missing file still ends with true after the warning; false is kept for
					// setup or login failures.
					if (fileExist)
					{
						HslFileManager.Instance.OpenDocument(recentFileList.CurrentWebFilePath, true);
					}
					else
					{
						string msg = string.Format(HslApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist", ContainerType.MessageBox), recentFileList.CurrentWebFilePath);
						HslApp.ControlEngine.Framework.WarningMessage(msg);
					}
				}
				else if (Talretec.Util.PathUtil.IsWebPath(recentFileList.SelectedData.PathName))
				{
					TalretecCloudServiceUtilProxy cloudServiceUtil;
					CloudServiceType type;

					// A web path matching none of the three server URLs returns false.
					if (recentFileList.SelectedData.PathName.Contains(HslApp.ControlEngine.PathManager.DropboxServerUrl))
						type = CloudServiceType.Dropbox;
					else if (recentFileList.SelectedData.PathName.Contains(HslApp.ControlEngine.PathManager.GoogleDriveServerUrl))
						type = CloudServiceType.GoogleDrive;
					else if (recentFileList.SelectedData.PathName.Contains(HslApp.ControlEngine.PathManager.YandexDiskServerUrl))
						type = CloudServiceType.YandexDisk;
					else
						return false;

					cloudServiceUtil = new TalretecCloudServiceUtilProxy(type);
					if (!cloudServiceUtil.InitProtocolModule()) return false;

					// Sign-in is tried only when no session exists and the internet check passes;
					// FindSession is then asked again, and if there is still no session the run
					// returns false.
					if (!cloudServiceUtil.FindSession() && Talretec.Office.Util.CloudServiceUtil.CheckInternetConnected(HslApp.ControlEngine, cloudServiceUtil))
						Talretec.Office.Util.CloudServiceUtil.SignInCloudService(HslApp.ControlEngine, type);

					// 파일 상태 체크
					bool fileExist = false;
					if (cloudServiceUtil.FindSession())
					{
						fileExist = cloudServiceUtil.IsExistItem(recentFileList.CurrentWebFilePath);
						// The proxy is disposed on both session outcomes, before any document
						// opens.
						cloudServiceUtil.Dispose();
					}
					else
					{
						cloudServiceUtil.Dispose();
						return false;
					}

					if (fileExist)
						HslFileManager.Instance.OpenDocument(recentFileList.CurrentWebFilePath, true);
					else
					{
						string msg = string.Format(HslApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist", ContainerType.MessageBox), recentFileList.CurrentWebFilePath);
						HslApp.ControlEngine.Framework.WarningMessage(msg);
					}
				}
				else
				{
					HslFileManager.Instance.OpenDocument(recentFileList.CurrentFileInfo.FullName, true, recentFileList.CurrentFileInfo.IsReadOnly, false, false);
				}

				return true;
			}
			return false;
		}

	}
}
