/*
 * Dialog actor that adds nothing to HwordDlgActor; its constructor is empty.
 */
namespace Hword.Actor.Tool
{
	/// <summary>
	/// 文档授权-恢复授权对话框的Actor
	/// </summary>
	[HwordActorType(HwordActorType.Dlg)]
	internal class DocAuthHistoryDlgActor : HwordDlgActor
	{
		#region 构造函数
		public DocAuthHistoryDlgActor()
		{
		}
		#endregion
	}
}
