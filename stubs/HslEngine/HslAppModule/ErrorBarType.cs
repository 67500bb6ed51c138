// Stand-in for the presentation engine's managed face (HslAppModule): ErrorBarType.
namespace HslAppModule
{
  public static class ErrorBarType
  {
    public const int NONE = 1;
    public const int FIXVAL = 2;
    public const int PERCENT = 3;
    public const int STDDEVIAT = 4;
    public const int STDERR = 5;
  }
}
