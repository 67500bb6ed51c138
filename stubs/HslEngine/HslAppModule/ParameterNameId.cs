// Stand-in for the presentation engine's managed face (HslAppModule): ParameterNameId.
namespace HslAppModule
{
  public partial class ParameterNameId
  {
  }
}
