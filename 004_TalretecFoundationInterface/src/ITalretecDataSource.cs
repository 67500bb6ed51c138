namespace Talretec.Foundation.Interface
{
    using System.Collections.Specialized;

    /// <summary>
    /// 프레임워크 데이터 소스의 기본 기능을 제공합니다.
    /// </summary>
    public interface ITalretecDataSource : ITalretecItems, System.Collections.IEnumerable, INotifyCollectionChanged
    {
        /// <summary>
        /// 데이터 소스의 명칭을 지정합니다.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 데이터 소스의 이미지 경로를 지정합니다.(ImageSource는 U 및 G 이미지를 하나로 제공됩니다. XXXX.U.png 는 XXXX 만 넘겨주시면 됩니다.)
        /// </summary>
        string ImageSource { get; set; }

        /// <summary>
        /// 데이터 소스 목록 중 아이템의 폭의 비율을 정의합니다.
        /// </summary>
        int ItemWidth { get; set; }

        /// <summary>
        /// 데이터 소스 목록 중 아이템의 높이의 비율을 정의합니다.
        /// </summary>
        int ItemHeight { get; set; }

        /// <summary>
        /// 데이터 소스를 이용하는 영역의 Reference Count 값을 지정합니다.
        /// </summary>
        int RefCount { get; set; }

        /// <summary>
        /// 데이터 소스가 가지는 아이템들을 해지합니다.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Convenience overload that adds an item from its caption alone, next to the ITalretecData
        /// overload inherited from ITalretecItems.
        /// </summary>
        void Add(string caption);
    }
}
