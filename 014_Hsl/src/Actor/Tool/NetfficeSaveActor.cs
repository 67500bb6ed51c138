/*
 * Saves the current document to the remote drive in one step. The run fails silently unless args
 * and ArgDic exist, a current frame exists, the proxy is usable and initialised, and a drive
 * session already exists; no login is attempted here. A document whose path contains the server
 * URL is saved in place. Any other document, including one with no path yet, goes through the
 * SaveNetfficeDlg actor. A failed save in either branch reports NetfficeSave_00 through the chat
 * bot command and returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using TalretecOfficeModule;
using Hsl.Actor.File;
using Hsl.Dlg;
using System;
using System.Linq;
using System.Resources;

namespace Hsl.Actor.Tool
{
    class NetfficeSaveActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            #region 确保全部条件都满足

            if (args == null || args.ArgDic == null)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();

            if (!netfficeUtilProxy.IsUsable())
            {
                return false;
            }

            if (!netfficeUtilProxy.InitProtocolModule())
            {
                return false;
            }

            if (netfficeUtilProxy == null)
            {
                return false;
            }

            if (!netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                return false;
            }

            #endregion

            #region 实现一键保存操作

            
            string strPath = frame.GetDocumentPath();
            // string.Contains is an ordinal, case-sensitive match anywhere in the path, so a path
            // that differs from the server URL only in letter case goes to the dialog branch.
            if (!string.IsNullOrEmpty(strPath) && strPath.Contains(HslApp.PathManager.NetfficeServerUrl))
            {
                if (!(HslFileManager.Instance.SaveDocument(frame, strPath, true)))
                {
                    args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "NetfficeSave_00");
                    return false;
                }
            }
            else
            {
                if (!HslApp.ActorManager.Run("SaveNetfficeDlg", null))
                {
                    args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "NetfficeSave_00");
                    return false;
                }
            }

            #endregion

            return true;
        }
    }
}
