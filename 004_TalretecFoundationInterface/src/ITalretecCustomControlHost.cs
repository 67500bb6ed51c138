namespace Talretec.Foundation.Interface
{
    using System.Windows;

    /// <summary>
    /// 사용자 정의 컨트롤을 담을 수 있는 위젯의 기능을 제공합니다.
    /// </summary>
    public interface ITalretecCustomControlHost : ITalretecWidget, ITalretecView
    {
        /// <summary>
        /// 사용자 정의 컨트롤을 연결합니다.
        /// </summary>
        /// <param name="control">연결할 컨트롤을 지정합니다.</param>
        void Attach(FrameworkElement control);

        /// <summary>
        /// 연결된 사용자 정의 컨트롤을 분리합니다.
        /// </summary>
        void Detach();
    }
}
