using Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;
using TalretecBaseModule;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 선택하여 붙이기
	/// </summary>
	class PasteSpecialOriginalActor : HwordActor
	{
		#region - OnExecute

		/// <summary>
		/// 선택하여 붙이기 수행
		/// </summary>
		/// <param name="set">액션 파라미터 셋</param>
		/// <returns>명령 수행 성공 여부</returns>
		protected override bool OnExecute(TalretecParameterSet set)
		{
            // The step is set before pasting so the smart tag treats this paste as undoable.
            HwordSmartTagManager.Inst.RunSmartTagActor = HwordSmartTagManager.SmartTagActorStep.Undo;
			// 최초 지정한 붙이기 형식
			set.SetUInt(513, 9, (int)HwordSmartTagManager.Inst.OriginalPasteMimeType);
			HwordSmartTagManager.Inst.CurrentPasteMimeType = HwordSmartTagManager.Inst.OriginalPasteMimeType;
			if (base.OnExecute(set) == true)
			{
                // The tag is repositioned only after a successful paste.
                HwordSmartTagManager.Inst.UpdateSmartTagPos(HwordFrameManager.Instance.ActiveFrame.GetWindowHandle(), true);
				return true;
			}
			return false;
		}

		#endregion
	}
}
