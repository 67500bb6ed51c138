/*
 * Creates a share link for the current document in the space and opens it in a browser. If the
 * document is not found in the space, the user is asked to upload it, and on OK it is saved there.
 * The node is then shared, and when a link comes back, the current document is closed before the
 * link is opened.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hsl.Actor.Frame
{
    // 기존 문서 공유 링크 생성 Actor
    class TalretecSpaceDocShareDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (TalretecSpaceDocShareUtil.IsUsable() == false)
                return false;

            var nodeId = string.Empty;
            var docPath = HslApp.Instance.Current.GetDocumentPath();
            
            // 스페이스에서 현재 문서가 공유되어 있는지 확인
            if (!TalretecSpaceDocShareUtil.IsExistTalretecSpace(docPath, ref nodeId))
            {
                var res = MessageBox.Show(HslApp.ControlEngine,
                    HslApp.ControlEngine.StringManager.GetString("IDS_NeedToUploadFileMessage"),
                    HslApp.ControlEngine.StringManager.AppName,
                    MessageBox.ButtonStyle.OkCancel,
                    MessageBox.IconStyle.Information);
                if (res != MessageBox.Result.Ok)
                    return false;

                var ret = TalretecSpaceDocShareUtil.DocSave(HslApp.ControlEngine, docPath);
                if (!ret)
                    return false;

                // After saving, the path is read again and looked up a second time. If the node is
                // still not found, nothing is shared.
                docPath = HslApp.Instance.Current.GetDocumentPath();
                if (!TalretecSpaceDocShareUtil.IsExistTalretecSpace(docPath, ref nodeId))
                    return false;
            }

            string shareUrl = string.Empty;
            if (!TalretecSpaceDocShareUtil.DocShare(HslApp.ControlEngine, nodeId, ref shareUrl))
                return false;

            // 웹브라우저에서 오픈
            if (!string.IsNullOrEmpty(shareUrl) &&
                HslApp.ControlEngine.ActorManager.Run("CloseDocument", null))
                System.Diagnostics.Process.Start(shareUrl);

            // Returns true even when no link came back or closing the document failed; in those
            // cases no browser is opened.
            return true;
        }
    }
}
