// Stand-in for the presentation engine's managed face (HslAppModule): HslTextFontHelper.
namespace HslAppModule
{
  public partial class HslTextFontHelper
  {
    /// <summary>The frame whose document's fonts the helper lists.</summary>
    internal HslFrameProxy Frame;
    /// <summary>The usual point sizes of the font size lists.</summary>
    internal static readonly int[] DefaultFontSizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 40, 44, 48, 54, 60, 66, 72, 80, 88, 96 };
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetComplexFonts() { return InstalledFonts(); }
    public System.Collections.Generic.List<int> GetDefaultFontSizes() { return new System.Collections.Generic.List<int>(DefaultFontSizes); }
    /// <summary>The fonts the presentation uses (its theme's, then its slides'), which the font changer can replace.</summary>
    public System.Collections.Generic.List<string> GetDocumentFontTypeFaces() { return Frame != null ? Frame.GetDocumentFonts() : new System.Collections.Generic.List<string>(); }
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetEastAsianFonts() { return InstalledFonts(); }
    public string GetFaceName(int faceCode) { return StandInState.Get<string>(this, "FaceName", faceCode); }
    public int GetFontImageIndex(string text, bool @value) { return StandInState.Get<int>(this, "FontImageIndex", text, @value); }
    public string GetFontSchemeTypeface(string fontName, string p1, bool p2) { return StandInState.Get<string>(this, "FontSchemeTypeface", fontName, p1, p2); }
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetLatinFonts() { return InstalledFonts(); }
    public int GetRegisterLanguageFontTypeface(string typeFace) { return StandInState.Get<int>(this, "RegisterLanguageFontTypeface", typeFace); }
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetSystemFontTypeFaces() { return InstalledFonts(); }
    /// <summary>The installed fonts a font can be replaced with: all but currentFont itself.</summary>
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetSystemFontTypeFaces(string currentFont) { var fonts = InstalledFonts(); fonts.RemoveAll(font => font.Key == currentFont); return fonts; }
    public bool IsFontSchemeTypeface(string fontName) { return StandInState.Get<bool>(this, "FontSchemeTypeface", fontName); }
    public bool IsSafeFont(string text) { return StandInState.Get<bool>(this, "SafeFont", text); }

    /// <summary>The font lists of the font dialog's scripts: this machine's fonts by name, each one present.</summary>
    private static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> InstalledFonts()
    {
      var fonts = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>>();
      foreach (TalretecOfficeModule.FontListInfo.Font font in TalretecOfficeModule.FontListInfo.Installed.GetFonts("All"))
        fonts.Add(new System.Collections.Generic.KeyValuePair<string, bool>(font.Name, true));
      return fonts;
    }
  }
}
