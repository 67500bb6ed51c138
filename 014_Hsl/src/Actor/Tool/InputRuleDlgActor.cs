using Talretec.Controls;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 입력 설정 대화상자(Hsl.Define.HslActionType.ACTION_SHOW_INPUTRULE_DLG)에 대한 액터
    /// </summary>
	internal class InputRuleDlgActor : ConfigDlgActor
	{
		public InputRuleDlgActor() : base()
		{
			// Turns on the kinsoku (line-break rule) part of the shared configuration dialog.
			IsKinsoku = true;
		}
	}
}
