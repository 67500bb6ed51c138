using Talretec.Controls;
using Talretec.Controls.Views;
using HwordAppModule;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 글자, 문단, 구역, 펜, 브러쉬 중 현재 위치한 모양을 표준으로 삼아 그 속성을 복사합니다.
	/// </summary>
	class CopyPropertyActor : HwordFrameActor
	{
		#region - Run

		/// <summary>
		/// 편집 -> 모양 복사
		/// <para>글자, 문단, 구역, 펜, 브러쉬 중 현재 위치한 모양을 표준으로 삼아 그 속성을 복사합니다. </para>
		/// </summary>
		/// <param name="args">명령이 실행될 때 전달되는 이벤트 인자</param>
		/// <returns>명령 수행 성공 여부</returns>
		protected override bool OnRun(RunEventArgs args)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
			{
				return false;
			}

			// A check-type command always overrides ActionId with 53805 before running.
			if (args.CommandType == CommandType.Done_IsCheck)
			{ 
				ActionId = 53805;
			}

			// Any other command type runs whatever ActionId the actor already holds.
			return frame.ExecuteAction(ActionId);
		}
		#endregion
	}
}
