/*
 * Maps the base config manager's hooks onto the app proxy's option load and save. Applying and
 * restoring local configs both reload the option properties, while saving and backing up both
 * write them, and deleting does nothing. An autosave change makes the current frame update its
 * interval and reset its autosave; this is skipped when no frame is open.
 */
using Talretec.Office.Controls.Manager;
using TalretecParameterSetModule;

namespace Hsl
{
	internal class HslSpaceConfigManager : TalretecSpaceConfigManager
	{
		// 옵션 설정 정보 불러오기
		public override void OnApplyConfigs()
		{
			HslApp.Instance.AppProxy.LoadOptionProperty();
		}

		// 옵션 설정 정보 저장하기
		public override void OnSaveConfigs()
		{
			HslApp.Instance.AppProxy.SaveOptionProperty();
		}

		public override void OnBackUpLocalConfigs()
		{
			HslApp.Instance.AppProxy.SaveOptionProperty();
		}

		public override void OnDeleteLocalConfigs()
		{
		}

		public override void OnRestoreLocalConfigs()
		{
			HslApp.Instance.AppProxy.LoadOptionProperty();
		}

		public override void OnChangedAutosaveConfigs()
		{
			var frame = HslApp.Instance.Current;
			if (frame == null)
			{
				return;
			}
			frame.AutoSave.UpdateIntervalDramezaSpace();
			frame.AutoSave.ResetAutoSaveDramezaSpace();
		}
	}
}
