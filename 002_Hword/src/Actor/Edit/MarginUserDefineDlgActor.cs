namespace Hword.Actor.Edit
{
	/// <summary>
	/// 사용자 여백 지정 대화상자 액터
	/// Custom margins: page setup (set 358) on its margins tab, as Page Margin opens it.
	/// </summary>
	class MarginUserDefineDlgActor : Page.PageMarginDlgActor
	{
	}
}
