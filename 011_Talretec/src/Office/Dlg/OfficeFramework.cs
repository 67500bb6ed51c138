using System;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Framework of the office programs. Each program derives its own to resolve its resources and
    /// route external commands. The engine proxies are handed it as their framework site (the
    /// engine asks it to run the command of an action id, or its default / modify / execute steps)
    /// and the engine's file dialogs as their string site.
    /// </summary>
    public class OfficeFramework : Talretec.Controls.Framework, TalretecOfficeModule.IOfficeFrameworkSiteCli, TalretecBaseModule.IStringSiteCli
    {
        public OfficeFramework()
            : base()
        {
        }

        /// <summary>
        /// Runs the command bound to the action id; false when there is none.
        /// </summary>
        public virtual bool Run(int actionId, IntPtr? marker)
        {
            Talretec.Controls.Command command = Engine == null || Engine.FrameSite == null ? null : Engine.FrameSite.GetCommand(actionId);
            return command != null && Engine.ActorManager.Run(command, marker);
        }

        /// <summary>
        /// Fills the action's default values into the set; a program whose actors have such a
        /// step overrides this. The plain framework has none.
        /// </summary>
        public virtual bool GetDefault(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            return false;
        }

        /// <summary>
        /// Lets the user change the set (the action's dialog); the dialog result, 0 when nothing
        /// was shown.
        /// </summary>
        public virtual int Modify(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            return (int)ParameterSetDlg.DialogResults.Cancel;
        }

        /// <summary>
        /// Carries the action out with the set; the plain framework runs the action's command.
        /// </summary>
        public virtual bool Execute(int actionId, TalretecParameterSet engineSet, IntPtr? marker)
        {
            return Run(actionId, marker);
        }
    }
}
