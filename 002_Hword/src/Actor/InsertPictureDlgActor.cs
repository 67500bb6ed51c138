/*
 * Asks for an image file before the picture dialog and writes the choice into the engine set. The
 * path goes to item 512, and the image's pixel width and height, read by SetImageBounds, go to
 * items 513 and 514. Without an active frame, on a cancelled file dialog or with no file chosen,
 * it returns CANCEL so nothing is inserted.
 */
using System;
using System.Drawing;


namespace Hword.Actor
{

    /// <summary>
    /// 그림끼워넣기 대화상자의 액터
    /// </summary>
    internal class InsertPictureDlgActor : HwordDlgActor
    {
        /// <summary>
        /// 대화상자를 띄우기전에 해야할 일들
        /// </summary>
        /// <param name="engineSet">파싱된 Hword Command를 가진 파라미터셋</param>
        /// <returns>처리결과</returns>
        protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            // 프레임이 없으면 취소한다.
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return (int)HwordResult.CANCEL;

            bool isForeign = false;
            if (this.ActionId == 47742)
            {
                isForeign = false;
            }

            HwordFileDialogManager.HwordFileDialogInfo fileInfo;
            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.Image, "", "", isForeign, out fileInfo, activeFrame.GetWindowHandle())
                && fileInfo == null)
                return (int)HwordResult.CANCEL;


            // Any empty result cancels, for example a FileNames array of length 0. Only after this
            // check is FileName used.
            if (fileInfo == null || fileInfo.FileNames == null || fileInfo.FileNames.Length == 0)
                return (int)HwordResult.CANCEL;

            // Only the single FileName is written, even when FileNames holds several entries.
            engineSet.SetString(512, fileInfo.FileName);

            SetImageBounds(ref engineSet, ref fileInfo);

            HwordAppModule.HwordMarkerProxy marker = activeFrame.Marker;

            return (int)HwordResult.OK;
        }

        /// <summary>
        /// 이미지 사이즈에 대한 파라미터를 설정한다.
        /// </summary>
        /// <param name="engineSet">컨트롤엔진 파라미터셋</param>
        /// <param name="fileInfo">이미지 경로정보 및 파일정보</param>
        protected virtual void SetImageBounds(ref TalretecParameterSetModule.TalretecParameterSet engineSet,
            ref HwordFileDialogManager.HwordFileDialogInfo fileInfo)
        {
            // The image is loaded from disk only to read its pixel size and is disposed right
            // after. Derived actors can override this method to set the bounds differently.
            Image img = Image.FromFile(fileInfo.FileName);
            engineSet.SetFloat(513, 10, img.Width);
            engineSet.SetFloat(514, 10, img.Height);

            img.Dispose();
        }
    }
}
