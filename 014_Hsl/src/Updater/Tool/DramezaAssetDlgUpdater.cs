using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Tool
{
    /// <summary>
    /// 한글 서식창-설정대화상자표시
    /// </summary>
    internal class DramezaAssetDlgUpdater : HslUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Determines whether [is visible] [the specified widget].
        /// </summary>
        /// <param name="widget">The widget.</param>
        public bool IsVisible(Widget widget)
        {
            
           // Hidden when either the online service is disabled or the TalroTo option is set; only
           // then is false returned.
           if (widget.Engine.Framework.IsOption("DisableOnlineService")
                || widget.Engine.Framework.IsOption("TalroTo"))
                return false;
           return true;
        }

        /// <summary>
        /// The visibility decided here is also copied to the sibling IDC_OnlineService, so both
        /// controls always show or hide together.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            if (IsVisible(widget))
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
            // The sibling is searched for in the parent only, not recursively; when it is absent
            // only this widget changes.
            ITalretecView onlineService = widget.Parent.Find("IDC_OnlineService", false);
            if (onlineService != null)
                onlineService.Visibility = widget.Visibility;
        }
    }

    /// <summary>
    /// 오피스톡 작업공간 보기상자 Updater
    /// </summary>
    class OfficeTalkWorkspaceUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility Members
        /// <summary>
        /// 한글에서는 화상통합회의 지원을 하지 않는다.
        /// </summary>
        /// <param name="widget"></param>
        public bool IsVisible(Widget widget)
        {
            // Always false, so OnVisible always hides the widget and the Show branch is never
            // reached.
            return false;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                return;
            }

            widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }

        #endregion
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            // Disabled whenever the frame runs as an OLE server; a null framework leaves the base
            // result in place.
            if (HslApp.Framework != null && HslApp.Framework.IsOleServerMode())
                return false;

            return true;


        }
    }

    /// <summary>
    /// 한글(문서인증 등록) 
    /// </summary>
    internal class DocAuthRegisterDlgUpdater : HslUpdater
    {

    }
    /// <summary>
    /// 한글(문서인증 갱신) 
    /// </summary>
    internal class DocAuthUpdateDlgUpdater : HslUpdater
    {
    }
    /// <summary>
    /// 한글(문서인증 이력) 
    /// </summary>
    internal class DocAuthHistoryDlgUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 사전 환경설정
    /// </summary>
    internal class RunHcmSetUIUpdater : HslUpdater
    {
        /// <summary>
        /// 사전(hcm) 버튼 활성 여부 확인
        /// </summary>
        public bool IsVisible(Widget widget)
        {          
            // A null widget counts as hidden, so the null check in OnVisible and this one agree.
            if (widget == null)
                return false;


            // Hidden only when LightSize and TalroTo are both set; either option alone keeps the
            // button visible.
            if (widget.Engine.Framework.IsOption("LightSize") &&
                       widget.Engine.Framework.IsOption("TalroTo"))
                return false;

   
            return true;
        }

        /// <summary>
        /// Unlike the other updaters here, base.OnVisible is not called before the visibility is
        /// set.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (widget == null)
                return;
            if (!IsVisible(widget))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                return;
            }
            widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;


        }
    }

    /// <summary>
    /// 매크로실행
    /// </summary>
    class MacroRunnerDlgUpdater : HslUpdater
    {

    }

    /// <summary>
    /// VBA편집기 오픈대화상자
    /// </summary>
    class VBAEditorDlgUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 문서보안 설정 대화상자 표시
    /// </summary>
    class DocSecurityDlgUpdater : HslUpdater
    {
    }

    
}
