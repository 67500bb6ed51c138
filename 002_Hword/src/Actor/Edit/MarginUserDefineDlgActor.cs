namespace Hword.Actor.Edit
{
	/// <summary>
	/// 사용자 여백 지정 대화상자 액터
	/// </summary>
	class MarginUserDefineDlgActor : HwordDlgActor
	{
	}
}
