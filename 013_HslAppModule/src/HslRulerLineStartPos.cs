namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslRulerLineStartPos.
  /// </summary>
  public class HslRulerLineStartPos
  {
    /// <summary>
    /// Start positions of the first line and of the following lines of a paragraph on the ruler.
    /// </summary>
    public float FirstLine;
    public float OtherLine;
  }
}
