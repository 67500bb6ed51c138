// Stand-in for the presentation engine's managed face (HslAppModule): TranslateState.
namespace HslAppModule
{
  public static class TranslateState
  {
    public const int NotInitialized = 1;
    public const int EndingTranslate = 2;
    public const int ResultChange = 3;
  }
}
