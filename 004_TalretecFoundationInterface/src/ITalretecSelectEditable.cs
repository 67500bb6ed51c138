namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 프레임워크의 선택 가능한 리스트에 관한 기능을 제공합니다.
    /// </summary>
    public interface ITalretecSelectEditable : ITalretecSelectable, ITalretecCommanding
    {
        /// <summary>
        /// 프레임워크 선택 가능한 리스트에 사용되는 데이터 객체들의 집합을 가져옵니다.
        /// </summary>
        ITalretecDataSource GetItemsSource();

        /// <summary>
        /// 프레임워크 선택 가능한 리스트에 사용되는 데이터 객체들의 집합을 설정합니다.
        /// </summary>
        void SetItemsSource(ITalretecDataSource dataSource);

        /// <summary>
        /// 프레임워크 선택 가능한 리스트에 사용되는 특정 인덱스의 데이터 객체를 가져옵니다.
        /// </summary>
        /// <returns> ITalretecData 인스턴스를 생성하여 반환합니다. </returns>
        ITalretecData GetItemAt(int index);
    }
}
