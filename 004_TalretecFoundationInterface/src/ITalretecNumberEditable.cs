namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 사용자가 수치값을 편집할 수 있는 컨트롤의 인터페이스를 제공합니다.
    /// </summary>
    public interface ITalretecNumberEditable : ITalretecNumberable, ITalretecCommanding
    {
    }
}
