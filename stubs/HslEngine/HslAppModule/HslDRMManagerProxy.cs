// Stand-in for the engine's document rights (DRM) manager: which actions a distribution-protected document allows; no document here carries rights, so every action is allowed.
using System;

namespace HslAppModule
{
  public partial class HslDRMManagerProxy
  {
    private static readonly HslDRMManagerProxy s_Instance = new HslDRMManagerProxy();

    public static HslDRMManagerProxy GetInstance()
    {
      return s_Instance;
    }

    /// <summary>Whether the action may be shown enabled in the frame window hwnd.</summary>
    public bool CheckActionEnable(int actionId, IntPtr hwnd) { return true; }
    public bool CheckActionEnable(string commandName, IntPtr hwnd) { return true; }

    /// <summary>Whether the action may run in the frame window hwnd.</summary>
    public bool CheckActionExecute(int actionId, IntPtr hwnd) { return true; }
    public bool CheckActionExecute(string commandName, IntPtr hwnd) { return true; }
  }
}
