namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslTextBulletManager.
  /// </summary>
  public class HslTextBulletManager
  {
    /// <summary>
    /// The bullet gallery's preset characters, after "none" at index 0: the bullet dot, then
    /// Wingdings symbols given by their one-byte codes.
    /// </summary>
    private static readonly int[] s_PresetBullets = new int[] { 8226, 117, 167, 108, 118, 216, 252 };
    private const string SymbolFontFace = "Wingdings";

    /// <summary>
    /// The gallery thumbnail of a character bullet (1 to 7), or -1 when it is no preset. A
    /// Wingdings symbol counts in its one-byte code or its private-use code (0xF0xx).
    /// </summary>
    public int GetBulletThumbnailImageIndex(int bulletType, string bullet)
    {
      if (string.IsNullOrEmpty(bullet))
      {
        return  -1;
      }
      int code = bullet[0];
      if (code >= 0xF020 && code <= 0xF0FF)
      {
        code &= 0xFF;
      }
      int index = System.Array.IndexOf(s_PresetBullets, code);
      return  (index < 0) ? -1 : index + 1;
    }
    /// <summary>
    /// The code the slide engine stores for a bullet character: a one-byte symbol code moves to
    /// the private-use area (0xA7 becomes 0xF0A7); other characters stay as they are.
    /// </summary>
    public int GetSlideWingdingsBulletCodeToUnicode(string bullet)
    {
      if (string.IsNullOrEmpty(bullet))
      {
        return  0;
      }
      int code = bullet[0];
      return  IsSymbolCode(code) ? (code | 0xF000) : code;
    }
    /// <summary>
    /// The font a bullet character is shown in, as an id of the document's font table: Wingdings
    /// for symbol codes, -1 for other characters (they keep the text's font), and -1 without a
    /// document.
    /// </summary>
    public int GetBulletLanguageFontID(HslMarker marker, string bullet)
    {
      if (null == marker || string.IsNullOrEmpty(bullet))
      {
        return  -1;
      }
      int code = bullet[0];
      if (!IsSymbolCode(code) && !(code >= 0xF020 && code <= 0xF0FF))
      {
        return  -1;
      }
      return  marker.RegisterFontFace(SymbolFontFace);
    }
    private static bool IsSymbolCode(int code)
    {
      return  code >= 0x20 && code < 0xFF && System.Array.IndexOf(s_PresetBullets, code) >= 0;
    }
  }
}
