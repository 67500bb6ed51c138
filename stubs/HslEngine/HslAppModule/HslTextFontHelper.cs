// Stand-in for the presentation engine's managed face (HslAppModule): HslTextFontHelper.
namespace HslAppModule
{
  public partial class HslTextFontHelper
  {
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetComplexFonts() { return InstalledFonts(); }
    public System.Collections.Generic.List<int> GetDefaultFontSizes() { return StandInState.Get<System.Collections.Generic.List<int>>(this, "DefaultFontSizes"); }
    public System.Collections.Generic.List<string> GetDocumentFontTypeFaces() { return StandInState.Get<System.Collections.Generic.List<string>>(this, "DocumentFontTypeFaces"); }
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetEastAsianFonts() { return InstalledFonts(); }
    public string GetFaceName(int faceCode) { return StandInState.Get<string>(this, "FaceName", faceCode); }
    public int GetFontImageIndex(string text, bool @value) { return StandInState.Get<int>(this, "FontImageIndex", text, @value); }
    public string GetFontSchemeTypeface(string fontName, string p1, bool p2) { return StandInState.Get<string>(this, "FontSchemeTypeface", fontName, p1, p2); }
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetLatinFonts() { return InstalledFonts(); }
    public int GetRegisterLanguageFontTypeface(string typeFace) { return StandInState.Get<int>(this, "RegisterLanguageFontTypeface", typeFace); }
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetSystemFontTypeFaces() { return StandInState.Get<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>>>(this, "SystemFontTypeFaces"); }
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>> GetSystemFontTypeFaces(string currentFont) { return StandInState.Get<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, bool>>>(this, "SystemFontTypeFaces", currentFont); }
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
