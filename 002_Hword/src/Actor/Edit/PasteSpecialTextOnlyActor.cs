using Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;
using TalretecBaseModule;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 선택하여 붙이기
	/// </summary>
	class PasteSpecialTextOnlyActor : HwordActor
	{
		#region - OnExecute

		/// <summary>
		/// 선택하여 붙이기 수행
		/// </summary>
		/// <param name="set">액션 파라미터 셋</param>
		/// <returns>명령 수행 성공 여부</returns>
		protected override bool OnExecute(TalretecParameterSet set)
		{
            // The step is marked before pasting, as in the original-format paste.
            HwordSmartTagManager.Inst.RunSmartTagActor = HwordSmartTagManager.SmartTagActorStep.Undo;
			// The current type is recorded as plain text before the base paste runs; the parameter
			// set itself is left unchanged.
			HwordSmartTagManager.Inst.CurrentPasteMimeType = HwordDefine.MIME_TYPE.TEXT_PLAIN;
			if (base.OnExecute(set) == true)
			{
                HwordSmartTagManager.Inst.UpdateSmartTagPos(HwordFrameManager.Instance.ActiveFrame.GetWindowHandle(), true);
				return true;
			}
			return false;
		}

		#endregion
	}
}
