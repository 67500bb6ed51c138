/*
 * Dialog actor that adds nothing to HwordDlgActor; its constructor is empty.
 */
namespace Hword.Actor.Tool
{
	/// <summary>
	/// 文档授权-授权登记对话框的Actor
	/// </summary>
	[HwordActorType(HwordActorType.Dlg)]
	internal class DocAuthRegisterDlgActor : HwordDlgActor
	{
		#region 构造函数
		public DocAuthRegisterDlgActor()
		{
		}
		#endregion
	}
}
