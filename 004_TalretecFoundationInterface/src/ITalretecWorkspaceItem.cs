namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// 프레임워크의 워크스페이스(API 문서 편집창) 및 인터페이스 창(항목들이 나열되어 출력되는 화면)의 기능을 구현합니다.
    /// </summary>
    public interface ITalretecWorkspaceItem : ITalretecView
    {
        /// <summary>
        /// 워크스페이스 항목이 최초로 초기화 되었을 때 발생되는 이벤트를 정의합니다.
        /// </summary>
        event EventHandler Initialized;

        /// <summary>
        /// 워크스페이스 항목이 갱신될 때 발생되는 이벤트를 정의합니다.(어플리케이션 레벨 이벤트를 받아 통지합니다.)
        /// </summary>
        event EventHandler Updated;
    }
}
