namespace Talretec.Foundation.Interface
{
    using System.Collections.Generic;

    /// <summary>
    /// 프레임워크의 복수 선택 가능한 리스트에 관한 기능을 제공합니다.
    /// </summary>
    public interface ITalretecMultiSelectEditable : ITalretecSelectEditable, ITalretecSelectable, ITalretecCommanding
    {
        /// <summary>
        /// 선택된 인덱스들을 배열로 반환합니다.
        /// </summary>
        IList<int> SelectedIndexes { get; set; }

        /// <summary>
        /// 선택 비활성화된 인덱스들을 배열로 설정합니다.
        /// </summary>
        IList<int> DisableIndexes { set; }

        /// <summary>
        /// Commanding이 발생할 인덱스를 지정합니다.
        /// </summary>
        int ExecuteIndex { get; set; }
    }
}
