namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// 프레임워크의 대화상자의 기본 기능을 제공합니다.
    /// </summary>
    public interface ITalretecDialog : ITalretecView
    {
        /// <summary>
        /// 대화상자가 최초로 초기화 되었을 때 발생되는 이벤트를 정의합니다.
        /// </summary>
        event EventHandler Initialized;

        /// <summary>
        /// 대화상자를 표시합니다.
        /// </summary>
        void Show();

        /// <summary>
        /// 대화상자를 모달로 표시합니다.
        /// </summary>
        /// <returns>대화상자의 결과를 반환합니다.</returns>
        bool? ShowDialog();

        /// <summary>
        /// 대화상자를 닫습니다.
        /// </summary>
        void Close();

        /// <summary>
        /// 대화상자를 감춥니다.
        /// </summary>
        void Hide();
    }
}
