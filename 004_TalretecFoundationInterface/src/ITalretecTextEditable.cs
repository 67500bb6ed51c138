namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 사용자가 문자열 값을 편집할 수 있는 컨트롤의 인터페이스를 제공합니다.
    /// </summary>
    public interface ITalretecTextEditable : ITalretecTextable, ITalretecCommanding
    {
        bool IsNumeric { get; set; }

        bool IsEditable { get; set; }

        string SelectedText { get; set; }

        int SelectionStart { get; }

        int SelectionLength { get; }

        int MaxLength { get; }

        void Select(int start, int length);

        void SelectAll();
    }
}
