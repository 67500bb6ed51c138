/*
 * Edits the macro security level through a dialog. When the dialog set is refreshed, the level is
 * read from the engine, kept only if it lies in 0–3, and written to dialog item 0. The dialog
 * reports changes through its SecurityLevel event, which calls SetSecurityLevel. OnExecute writes
 * the held level back to the engine before the base execution runs.
 */
using System;

namespace Hword.Actor.Tool
{
	/// <summary>
	/// 宏安全对话框的执行Actor
	/// </summary>
	[HwordActorType(HwordActorType.Dlg, HwordCommand = "MacroProtectionSettingDlg")]
    internal class MacroProtectionSettingDlgActor : HwordDlgActor
	{
		/// <summary>
		/// Holds the level between the dialog event and OnExecute; it starts at the per-time
		/// default.
		/// </summary>
		private int SelectedSecurityLevel = (int)HwordDefine.Script.HwordScriptSecurityLevel.WdscpPerformSecurityEachTime;

		protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
		{
			var converter = new Talretec.Office.Dlg.ParameterSetConverter(0, this.SetId);
			return converter;
		}

		protected override bool OnInit(HwordCommand command)
		{
			bool ret = base.OnInit(command);

			(this.Dlg as Hword.Dlg.MacroProtectionSettingDlg).SecurityLevel += new Action<int>(SetSecurityLevel);

			return ret;
		}

		protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
		{
			// 获取上一次保存的值
			SelectedSecurityLevel = HwordApp.Instance.EngineSiteProxy.GetSecurityLevel();

			// Example: an engine value of 5 or -1 is replaced by the per-time default.
			if ((SelectedSecurityLevel < 0) || (SelectedSecurityLevel > 3))
			{
				SelectedSecurityLevel = (int)HwordDefine.Script.HwordScriptSecurityLevel.WdscpPerformSecurityEachTime;
			}

			// The level is written before base.OnUpdateDlgSet runs, so the base sees the checked
			// value.
			dlgSet.SetInt(0, 9, SelectedSecurityLevel);

			base.OnUpdateDlgSet(dlgSet);
		}

		/// <summary>
		/// Called by the dialog's SecurityLevel event; it only records the value, and nothing
		/// reaches the engine until OnExecute.
		/// </summary>
		public void SetSecurityLevel(int level)
		{
			SelectedSecurityLevel = level;
		}

		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			// 保存当前值到引擎
			HwordApp.Instance.EngineSiteProxy.SetSecurityLevel(SelectedSecurityLevel);

			// The engine is updated first, whatever the base execution later returns.
			return base.OnExecute(set);
		}
	}
}
