using Talretec.Static;

namespace Hword
{
    public sealed partial class HwordAppMain
    {
        /// <summary>
        /// Brings up the framework and the engine once: frame engine (framework, commands, frame
        /// description), the engine's native instance, the shell command's pre-steps, then the
        /// engine's own initialisation. Later calls return at once.
        /// </summary>
        private bool InitApp(CommandParser commandParser)
        {
            if (IsInitApp)
            {
                return true;
            }
            if (!InitFrameEngine())
            {
                return false;
            }
            UpdateSplashProgress(30.0);
            unhandledExceptionMessage = HwordApp.StringManager.GetString("IDS_UnhandledException");
            bool embedded = commandParser.ShellCommand == CommandParser.ShellCommandType.appEmbedded;
            if (!HwordApp.Instance.CreateNativeInstance(embedded))
            {
                return false;
            }
            HwordApp.Instance.PreProcessShellCommand(commandParser);
            UpdateSplashProgress(40.0);
            HwordApp.Instance.InitAppEngine();
            UpdateSplashProgress(50.0);
            if (!HwordApp.Instance.PostInitAppEngine())
            {
                return false;
            }
            HwordApp.Instance.RegisterDRMModule();
            UpdateSplashProgress(60.0);
            IsInitApp = true;
            return true;
        }
    }
}
