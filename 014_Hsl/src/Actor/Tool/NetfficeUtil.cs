/*
 * Static helpers for Netffice login and logout, the drive save and open dialogs, and a web
 * reachability check, all driven through the shared control engine. Save and open both build a
 * NetfficeFileDlg and stop if it is unusable. They then add string-resource filters, show the
 * dialog and pass a non-empty chosen path to HslFileManager, and the dialog is disposed on every
 * path. Logout needs a usable proxy and an initialized protocol module before it signs out.
 */
using System.IO;
using System.Net.Mail;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Hsl.Dlg;
using System.Security.Cryptography;
using Hsl.Define;
using Talretec.Controls;
using TalretecParameterSetModule;
using TalretecOfficeModule;

namespace Hsl.Actor.Tool
{
	/// <summary>
	/// 네트피스와 관련된 공통 유틸 클래스들의 모음
	/// </summary>
	internal class NetfficeUtil
	{
		/// <summary>
		/// 네트피스 서버에서 로그인을 수행하고 세션 정보가 모두 유효한지를 반환한다.
		/// </summary>
		public static bool LoginNetffice()
		{
			if (Talretec.Office.Util.NetfficeUtil.Login(HslApp.ControlEngine, true))
				return true;
			return false;
		}

		/// <summary>
		/// 네트피스 서버에서 로그아웃을 수행한다.
		/// </summary>
		public static void LogoutNetffice()
		{
			var proxy = new NetfficeUtilProxy();
			if (proxy.IsUsable() == false)
				return;

			// If the protocol module fails to initialize, neither the space config logout nor the
			// proxy logout runs. Otherwise the space config is signed out first, then the proxy.
			if (proxy.InitProtocolModule() == false)
				return;

			TalretecSpaceConfigUtil.Logout(HslApp.ControlEngine);
			proxy.NetfficeLogout();
		}

		/// <summary>
		/// 네트피스 드라이브의 저장 대화상자를 띄운다.
		/// </summary>
		/// <param name="engineSet"></param>
		public static void ShowNetfficeSaveDlg(TalretecParameterSet engineSet)
		{
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return;

			string fileName;
			// With no path in the set, a new name is made from the current document. Otherwise
			// only the file-name part is kept, e.g. "C:\a\deck.pptx" becomes "deck.pptx".
			if (engineSet.ItemExist(HslDef.FileItem.FILE_ITEM_PATH) == false)
			{
                fileName = Hsl.Actor.File.SaveActorUtil.MakeNewFileName(frame, frame.GetDocumentPath(), frame.IsReadOnlyFile());
			}
			else
			{
				fileName = System.IO.Path.GetFileName(engineSet.GetString(HslDef.FileItem.FILE_ITEM_PATH));
			}

			// For a document with an empty path, the password dialog is shown before the drive
			// dialog when the save-password option is on.
			if (frame.GetDocumentPath() == string.Empty &&
				HslApp.Instance.AppProxy.IsSavePasswordOption())
			{
				HslApp.ActorManager.Run("DocPasswordDlg", null);
			}

			var fileDlg = new NetfficeFileDlg(HslApp.ControlEngine, CommonNetfficeFileDlg.NetfficeDlgType.SAVE);
			if (fileDlg.IsUsable() == false)
			{
				fileDlg.Dispose();
				return;
			}

			var pptFilter = HslApp.ControlEngine.StringManager.GetString("IDS_SaveFileFilter");

			fileDlg.AddFilter(pptFilter);
			fileDlg.SetDefaultFileName(fileName);

			var bRet = fileDlg.ShowDialog();
			if (bRet == true)
			{
				string strPathName = fileDlg.GetPathName();

				if (string.IsNullOrEmpty(strPathName) == false)
					HslFileManager.Instance.SaveDocument(frame, strPathName, true);
			}
			fileDlg.Dispose();
		}

		/// <summary>
		/// 네트피스 드라이브의 열기 대화상자를 띄운다.
		/// </summary>
		public static void ShowNetfficeOpenDlg()
		{
			var fileDlg = new NetfficeFileDlg(HslApp.ControlEngine, CommonNetfficeFileDlg.NetfficeDlgType.OPEN);
			if (fileDlg.IsUsable() == false)
			{
				fileDlg.Dispose();
				return;
			}

			var allFilter = HslApp.ControlEngine.StringManager.GetString("IDS_AllFileFilter");
			var openFilter = HslApp.ControlEngine.StringManager.GetString("IDS_OpenFileFilter");

			fileDlg.AddFilter(allFilter);
			fileDlg.AddFilter(openFilter);
			fileDlg.SetDefaultExt(".pptx");

			var bRet = fileDlg.ShowDialog();
			if (bRet == true)
			{
				string strPathName = fileDlg.GetPathName();
				if (string.IsNullOrEmpty(strPathName) == false)
					HslFileManager.Instance.OpenDocument(strPathName, true);
			}
			fileDlg.Dispose();
		}

		public static bool CheckEnableWeb()
		{
			var proxy = new NetfficeUtilProxy();
			string noticeAddress = proxy.GetNetfficeDriveUrl();
			EnableWebState state =
				HelpUtil.CheckEnableWeb(HslApp.ControlEngine, noticeAddress, "IDS_InternetCheck", "IDS_AppName");
			// A failed check shows a network warning and returns false, and a cancel returns false
			// silently. Any other state counts as reachable.
			if (state == EnableWebState.Fail)
			{
				string noServerString =
					HslApp.ControlEngine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED");
				HslApp.ControlEngine.Framework.WarningMessage(noServerString,
					HslApp.ControlEngine.StringManager.AppName);
				return false;
			}

			if (state == EnableWebState.Cancel)
				return false;

			return true;
		}
	}
}
