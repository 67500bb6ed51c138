/*
 * Runs the paste action. It first checks init, the action, the command's enabled state and DRM.
 * When the action takes parameters it fills a set with defaults, executes, and then shows the
 * paste smart tag for the MIME type the engine left in that set.
 */
using Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;
using Talretec.Controls.Views;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 붙이기
	/// </summary>
	class PasteActor : HwordActor
	{
		#region - Run

		/// <summary>
		/// 붙이기 액션 수행
		/// </summary>
		/// <param name="args">명령 발생 이벤트</param>
		/// <returns>명령 수행 성공 여부</returns>
		public override bool Run(RunEventArgs args)
		{
			if (Init(args.Command as HwordCommand) == false)
			{
				return false;
			}

			if(Action == null)
			{
				return false;
			}

			if (args.Command.IsEnabled == false)
			{
				return false;
			}

			if (HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null) == false)
			{
				return false;
			}

			// 초기화
			TalretecParameterSet engineSet = null;

			// A set is built only when the action is registered as taking parameters. Otherwise
			// Execute gets null and the smart tag step below is skipped.
			if ((Action != null) && (HwordActionManager.GetInstance().HasParam(this.ActionId)))
			{
				// 1. 값 얻기
				engineSet = new TalretecParameterSet(Action.GetSetId());
				if (GetDefault(ref engineSet) == false)
				{
					if (engineSet != null)
						engineSet.Dispose();
					return false;
				}
			}

			// 2. 실행
			bool retResult = Execute(engineSet);
			if (retResult == false)
			{
				return false;
			}

			HwordDefine.MIME_TYPE nPasteMIMEType = HwordDefine.MIME_TYPE.DOCX;
			if (engineSet != null && engineSet.ItemExist(513))
			{
				nPasteMIMEType = (HwordDefine.MIME_TYPE)engineSet.GetUInt(513);
				HwordSmartTagManager.Inst.Show(HwordFrameManager.Instance.ActiveFrame.GetWindowHandle(), nPasteMIMEType);
			}
			if (engineSet != null)
				engineSet.Dispose();
			
			return retResult;
		}

		#endregion
	}
}
