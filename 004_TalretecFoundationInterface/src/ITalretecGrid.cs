namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 프레임워크의 그리드/테이블의 구분없이 사용되는 그리드 기능을 제공합니다.
    /// </summary>
    public interface ITalretecGrid : ITalretecPanel
    {
        /// <summary>
        /// 그리드에 특정 위치의 셀에 위젯을 추가합니다.
        /// </summary>
        /// <param name="widget">그리드에 추가할 위젯을 지정합니다.</param>
        /// <param name="rowIndex">컨트롤이 추가될 행의 위치한 인덱스를 지정합니다.</param>
        /// <param name="colIndex">컨트롤이 추가될 열의 위치한 인덱스를 지정합니다.</param>
        /// <param name="colSpan">그리드에는 하나의 위젯이 특정 열을 차지하도록 지원합니다.</param>
        /// <param name="rowSpan">그리드에는 하나의 위젯이 특정 행을 차지하도록 지원합니다.</param>
        /// <param name="index">지정한 행/열에 컨트롤이 겹쳐질 경우, 뒤로 밀어낼 때 사용합니다.</param>
        void Add(ITalretecWidget widget, int rowIndex, int colIndex, int colSpan = 1, int rowSpan = 1, int index = 0);
    }
}
