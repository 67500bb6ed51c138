namespace Hword.Actor
{
    /// <summary>
    /// 언어 Dlg 호출 Actor
    /// </summary>
    class ShowLanguageDlgActor : HwordDlgActor
    {
    }
}
