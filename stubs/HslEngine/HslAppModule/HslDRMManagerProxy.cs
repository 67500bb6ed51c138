// Stand-in for the presentation engine's managed face (HslAppModule): HslDRMManagerProxy.
namespace HslAppModule
{
  public partial class HslDRMManagerProxy
  {
    public static object GetInstance() { return StandInState.Get<object>(typeof(HslDRMManagerProxy), "Instance"); }
  }
}
