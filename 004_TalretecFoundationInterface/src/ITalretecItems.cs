namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 프레임워크에서 제공하는 리스트 기능을 정의합니다.
    /// </summary>
    public interface ITalretecItems
    {
        /// <summary>
        /// 리스트 항목에 인덱싱으로 접근합니다.
        /// </summary>
        /// <param name="index">접근할 항목의 인덱스를 지정합니다.</param>
        /// <returns>ITalretecData 값을 반환합니다.</returns>
        ITalretecData this[int index] { get; set; }

        /// <summary>
        /// 리스트 항목의 총 개수를 가져옵니다.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// 리스트 항목에 데이터를 추가합니다.
        /// </summary>
        /// <param name="value">리스트 항목에 추가될 ITalretecData 값을 지정합니다.</param>
        void Add(ITalretecData value);

        /// <summary>
        /// 리스트 항목의 위치의 인덱스를 가져옵니다.
        /// </summary>
        /// <param name="value">특정 값의 인덱스를 구할 ITalretecData 값을 지정합니다.</param>
        /// <returns>인덱스 값을 반환합니다. 항목이 리스트에 없는 경우에는 -1을 반환합니다.</returns>
        int IndexOf(ITalretecData value);

        /// <summary>
        /// 리스트 항목에 지정된 인덱스에 항목을 삽입합니다.
        /// </summary>
        /// <param name="index">인덱스 위치를 지정합니다.</param>
        /// <param name="value">특정 인덱스에 삽입될 항목의 ITalretecData 값을 지정합니다.</param>
        void Insert(int index, ITalretecData value);

        /// <summary>
        /// 리스트 항목에 특정한 항목을 제거합니다.
        /// </summary>
        /// <param name="value">리스트에서 삭제될 ITalretecData 값을 지정합니다.</param>
        void Remove(ITalretecData value);

        /// <summary>
        /// 리스트 항목에 항목의 지정된 인덱스 값을 삭제합니다.
        /// </summary>
        /// <param name="index">삭제할 ITalretecData 의 인덱스 값을 지정합니다.</param>
        void RemoveAt(int index);

        /// <summary>
        /// 리스트 항목에 지정된 항목이 포함되어 있는지의 여부를 가져옵니다.
        /// </summary>
        /// <param name="value">리스트 항목에 포함여부를 확인할 ITalretecData 값을 지정합니다.</param>
        bool Contain(ITalretecData value);

        /// <summary>
        /// 리스트 항목을 비웁니다.
        /// </summary>
        void Clear();
    }
}
