/*
 * Sets a button's image from the ID that the current frame's HslUIHelper returns from
 * GetLasterSlideMasterLayoutObject. That ID is mapped to a PNG name, the image is loaded through
 * HslApp.ImageManager, and it is assigned to the widget if the widget is a Button. A missing
 * frame, a missing helper or a null image ends the update without changing anything.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Master
{
    /// <summary>
    /// 플레이스홀더 만들기 컨트롤 제어 프로세스
    /// </summary>
    class CreatePlaceholderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper() as HslAppModule.HslUIHelper;
            if (uiHelper == null)
                return;

            string imageFileName;
            int iconID = uiHelper.GetLasterSlideMasterLayoutObject();

            // Each listed ID picks its own file; for example, 34133 gives
            // lg_createchartplaceholder.png. Any other value, including an unlisted one, falls
            // back to lg_createplaceholder.png.
            switch (iconID)
            {
            case 34058:
                imageFileName = "lg_createcontentsplaceholder.png";	//Icon_SMBTNContext
                break;
            case 34059:
                imageFileName = "lg_createvertcontentsplaceholder.png";	//Icon_VSMBTNContext
                break;
            case 34060:
                imageFileName = "lg_createbodyplaceholder.png";	//Icon_SMBTNBody
                break;
            case 34061:
                imageFileName = "lg_createvertbodyplaceholder.png";	//Icon_VSMBTNBody
                break;
            case 34062:
                imageFileName = "lg_createtableplaceholder.png";
                break;
            case 34063:
                imageFileName = "lg_createpictureplaceholder.png";
                break;
            case 34064:
                imageFileName = "lg_createmediaplaceholder.png";
                break;
            case 34065:
                imageFileName = "lg_createclipartplaceholder.png";
                break;
            case 34133:
                imageFileName = "lg_createchartplaceholder.png";
                break;
            default:
                imageFileName = "lg_createplaceholder.png";	//기본편집삽입
                break;
            }

            // A null result leaves the button's current image in place.
            Image image = HslApp.ImageManager.GetImage(imageFileName);
            if (null == image)
                return;

            Button btnWdg = widget as Button;
            if (btnWdg != null)
            {
                btnWdg.Image = image;
            }
            else
            {
                // 버튼이 아니면, 생성한 이미지 파괴.
                if (image != null)
                    image.Dispose();
            }
        }
    }
}
