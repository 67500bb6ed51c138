namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 프레임워크의 선택 가능한 리스트에 관한 기능을 제공합니다.
    /// </summary>
    public interface ITalretecSelectable
    {
        /// <summary>
        /// 선택 항목을 지정합니다.
        /// </summary>
        int SelectedIndex { get; set; }

        /// <summary>
        /// 선택된 항목의 식별자를 지정합니다.
        /// </summary>
        string Id { get; }
    }
}
