namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslTextBulletManager.
  /// </summary>
  public class HslTextBulletManager
  {
  }
}
