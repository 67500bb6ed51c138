/*
 * Drives the macro-runner dialog. OnInit refuses to start when the engine reports macro visibility
 * 0; otherwise it initializes the base and hooks the dialog's callbacks to private handlers here.
 * Each handler fetches the VBA macro manager proxy when the field is still null. GetVBAList lists
 * the macros of the active frame through that proxy, and GetScriptType reports the VBA script
 * type. OnExecute blocks running when the engine's macro security is 3 or higher. In that case it
 * shows a message and offers the security dialog instead.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Hword.Actor.Tool
{
	internal class MacroRunnerDlgActor : HwordDlgActor
	{
		/// <summary>
		/// Cached manager proxy, assigned in OnInit. Handlers re-fetch it when it is null, so a
		/// callback arriving before that assignment still finds it.
		/// </summary>
		private HwordAppModule.HwordVBAMacroMgrProxy vbaMgrProxy = null;

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            var converter =
                new Talretec.Office.Dlg.ParameterSetConverter(0, this.SetId);
            // One mapping pairs dialog item 0 with engine item 512, both type code 1, and is
            // copied in both directions.
            converter.Add(0, 1,
                512, 1,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
            return converter;
        }

		protected override bool OnInit(HwordCommand command)
		{
            int visible = HwordApp.Instance.EngineSiteProxy.GetMacroVisibility();

            // Returning here skips base.OnInit, so none of the dialog callbacks are hooked.
            if (visible == 0)
			{
				return false;
			}
			
			// The base initialization runs before the callbacks are attached, so this.Dlg is read
			// only after it.
			bool ret = base.OnInit(command);

			vbaMgrProxy = HwordApp.Instance.VBAMacroMgrProxy;

			(this.Dlg as Hword.Dlg.MacroRunnerDlg).GetScriptType += new Func<int>(GetScriptType);
			(this.Dlg as Hword.Dlg.MacroRunnerDlg).IsMacroName += new Func<string, bool>(IsMacroName);
			(this.Dlg as Hword.Dlg.MacroRunnerDlg).GetVBAList += new Func<List<string>, bool>(GetVBAList);
			(this.Dlg as Hword.Dlg.MacroRunnerDlg).DeleteMacro += new Func<string, bool>(DeleteMacro);
			(this.Dlg as Hword.Dlg.MacroRunnerDlg).SendScriptEditorDeleteMacro += new Func<bool>(SendScriptEditorDeleteMacro);
			(this.Dlg as Hword.Dlg.MacroRunnerDlg).RunMacroEdit += new Func<string, bool>(RunMacroEdit);
			(this.Dlg as Hword.Dlg.MacroRunnerDlg).NewMacro += new Func<string, bool>(NewMacro);

			return ret;
		}

		private bool NewMacro(string name)
		{
			if (vbaMgrProxy == null)
			{
				vbaMgrProxy = HwordApp.Instance.VBAMacroMgrProxy;
			}

			return false;
		}

		private bool RunMacroEdit(string macroName)
		{
			return false;
		}

		private bool SendScriptEditorDeleteMacro()
		{
			if (vbaMgrProxy == null)
			{
				vbaMgrProxy = HwordApp.Instance.VBAMacroMgrProxy;
			}

			return false;
		}

		private bool DeleteMacro(string name)
		{
			if (vbaMgrProxy == null)
			{
				vbaMgrProxy = HwordApp.Instance.VBAMacroMgrProxy;
			}

			return false;
		}

		private bool GetVBAList(List<string> names)
		{
			if (vbaMgrProxy == null)
			{
				vbaMgrProxy = HwordApp.Instance.VBAMacroMgrProxy;
			}

            // The list is filled for the active frame; the caller's names list is passed through
            // to the proxy.
            var frame = HwordFrameManager.Instance.ActiveFrame;
			return vbaMgrProxy.GetVBAList(frame.FrameProxy, names);
		}

		private bool IsMacroName(string name)
		{
			if (vbaMgrProxy == null)
			{
				vbaMgrProxy = HwordApp.Instance.VBAMacroMgrProxy;
			}

			return false;
		}

		public int GetScriptType()
		{
			if (vbaMgrProxy == null)
			{
				vbaMgrProxy = HwordApp.Instance.VBAMacroMgrProxy;
			}

            return (int)HwordDefine.Script.HwordScriptType.WdmdScriptVBA;
		}

        #region HwordDlgActor成员

        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            int securityLevel = HwordApp.Instance.EngineProxy.GetMacroSecurity();
            // Example: a security level of 3 shows the very-high warning and stops, while level 2
            // falls through to base execution.
            if (3 <= securityLevel)
            {
                string message = HwordApp.StringManager.GetString("IDS_MACRO_PLAY_WANNING_VERYHIGH");
                if ((int)System.Windows.MessageBoxResult.OK ==
                    HwordApp.Framework.ShowMessageBox(message, null,
                        (int)System.Windows.MessageBoxButton.OK | (int)System.Windows.MessageBoxImage.Information))
                {
                    // The security dialog opens only when the message box returns OK. Either way
                    // false is returned and the macro does not run.
                    HwordApp.ActorManager.Run("MacroProtectionSettingDlg");
                }
                return false;
            }

            return base.OnExecute(set);
        }

        /// <summary>
        /// Adds nothing to the base update of the engine set.
        /// </summary>
        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            base.OnUpdateEngineSet(engineSet);
        }

        #endregion

	}
}
