using System;
using Talretec.Controls;
using Talretec.Frame;
using HslAppModule;

namespace Hsl
{
  /// <summary>
  /// Makes the presentation program's commands: every command of the UxXml command list becomes an
  /// HslCommand, which HslCommandManager then fills with its action number and settings.
  /// </summary>
  public sealed class HslCommandFactory : ICommandFactory
  {
    public Command Create(string commandName)
    {
      return HslCommand.Create(commandName);
    }
  }

  /// <summary>
  /// A command with the engine action it stands for: its action number (-1 for none), the parameter
  /// set and dialog it opens, the update flags of the widgets bound to it, whether focus goes back
  /// to the main view after it ran, and whether the current layout has to allow it.
  /// </summary>
  public sealed class HslCommand : Command
  {
    private HslCommand()
    {
      ActionId = -1;
      UpdateFlag = -1;
      IsCheckLayout = true;
    }

    public int ActionId { get; set; }

    public int ParameterSetId { get; set; }

    public string DlgName { get; set; }

    public int UpdateFlag { get; set; }

    public bool IsFocusToMain { get; set; }

    public bool IsCheckLayout { get; set; }

    public new static HslCommand Create(string commandName)
    {
      HslCommand command = new HslCommand();
      command.Init(commandName);
      return command;
    }

    /// <summary>
    /// Asks the document rights manager whether the command may run on the current frame's
    /// document. drmActionId, when positive, names the action to ask about instead of the
    /// command's own one; a command without an action number is asked about by name.
    /// </summary>
    public bool IsDRMCheckExecute(int drmActionId)
    {
      int actionId = drmActionId > 0 ? drmActionId : ActionId;
      HslFrame frame = HslApp.Instance.Current;
      IntPtr handle = (frame != null && frame.FrameWindow != null) ? frame.FrameWindow.GetWindowHandle(true) : IntPtr.Zero;
      if (actionId > 0)
      {
        return HslDRMManagerProxy.GetInstance().CheckActionExecute(actionId, handle);
      }
      return HslDRMManagerProxy.GetInstance().CheckActionExecute(Name, handle);
    }
  }
}
