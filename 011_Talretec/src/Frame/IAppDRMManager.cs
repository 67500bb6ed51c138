using Talretec.Controls;
using Talretec.Controls.Views;

namespace Talretec.Frame
{
    /// <summary>
    /// A program's document-rights check, asked by CommandManager before a command runs, before
    /// its widget is shown enabled, and before a file is inserted.
    /// </summary>
    public interface IAppDRMManager
    {
        bool CheckExecute(Command command, FrameWindow currentFrame);

        bool CheckEnable(Command command, int flag, FrameWindow currentFrame);

        bool CheckInsertEnabled(string filename);
    }
}
