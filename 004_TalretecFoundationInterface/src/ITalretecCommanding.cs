namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// 커맨드 호출을 처리할 수 있는 인터페이스를 제공합니다.
    /// </summary>
    public interface ITalretecCommanding
    {
        /// <summary>
        /// 묶여있는 커맨드 네임을 지정합니다.
        /// </summary>
        object BindTag { get; set; }

        /// <summary>
        /// 컨트롤의 활성화 상태를 지정합니다.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Commanding 이벤트를 발생시키지 않는 플래그를 정의합니다.
        /// </summary>
        bool IsEventLock { get; set; }

        /// <summary>
        /// 컨트롤에 대한 입력 이벤트를 처리합니다.
        /// </summary>
        event EventHandler Commanding;

        /// <summary>
        /// 부가기능의 기능 구현 시 커맨드에 대한 바인딩 이벤트를 처리합니다.
        /// </summary>
        event EventHandler BindCommanding;
    }
}
