using Hword.Dlg;
using Talretec.Controls;
using TalretecParameterSetModule;


namespace Hword.Actor.Tool
{
    /// <summary>
    /// 도구>인터넷 저장 폴더 환경설정, “인터넷 저장 폴더 환경 설정” 대화상자
    /// </summary>
    class ConfigInternetFolderDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Adds nothing to HwordDlgActor; all behavior comes from the base class.
        /// </summary>
        public ConfigInternetFolderDlgActor()
        {
        }
    }
}
