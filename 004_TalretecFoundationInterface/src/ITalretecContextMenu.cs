namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 프레임워크의 컨텍스트 메뉴의 기본 기능을 제공합니다.
    /// </summary>
    public interface ITalretecContextMenu : ITalretecView
    {
        /// <summary>
        /// 컨텍스트 메뉴가 열려 있는지 여부를 나타냅니다.
        /// </summary>
        bool IsOpen { get; set; }
    }
}
