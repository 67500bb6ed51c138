using Talretec.Static;

namespace Hcl
{
    internal sealed partial class HclAppMain
    {
        /// <summary>
        /// The engine start, once per process: the frame engine, the spreadsheet engine on its
        /// framework (in the automation mode the command line asks for), the splash hooks that
        /// dialogs use while the splash shows, and the engine's post-init.
        /// </summary>
        private bool InitApp(HclCommandParser commandParser)
        {
            if (isInitApp == true)
                return true;

            if (InitFrameEngine() == false)
                return false;
            UpdateSplashProgress(30);

            if (HclApp.Instance.CreateAppEngine() == false)
                return false;
            UpdateSplashProgress(40);

            automationMode = commandParser.IsXlMode ? HCLAUTO_MODE.HCLAUTO_EXCEL_MODE : HCLAUTO_MODE.HCLAUTO_HCELL_MODE;
            HclApp.Instance.InitAppEngine(commandParser.ShellCommand == CommandParser.ShellCommandType.appEmbedded, (int)automationMode);
            UpdateSplashProgress(50);

            HclApp.Framework.SettingAppSplashDelegate(new Talretec.Controls.Framework.AppSplashHideDelegate(HideSplash),
                new Talretec.Controls.Framework.AppSplashRestoreDelegate(RestoreSplash));

            if (HclApp.Instance.PostInitAppEngine() == false)
                return false;

            HclApp.Instance.RegisterDRMModule();
            UpdateSplashProgress(60);

            isInitApp = true;
            return true;
        }
    }
}
