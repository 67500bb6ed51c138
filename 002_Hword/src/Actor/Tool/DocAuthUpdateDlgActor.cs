/*
 * Dialog actor that adds nothing to HwordDlgActor; its constructor is empty.
 */
namespace Hword.Actor.Tool
{
	/// <summary>
	/// 文档授权-更改授权对话框的Actor
	/// </summary>
	[HwordActorType(HwordActorType.Dlg)]
	internal class DocAuthUpdateDlgActor : HwordDlgActor
	{
		#region 构造函数
		public DocAuthUpdateDlgActor()
		{
		}
		#endregion
	}
}
