// Stand-in for the engine's document themes: a small built-in table of default themes, the theme the frame's document keeps (a new theme brings its colour scheme and fonts), and the Format tab's theme lists over them; the document's fonts, its theme's and its slides'.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The default themes the stand-in ships, by name; a new or opened document has the first.</summary>
    internal static readonly string[] DefaultThemes = { "Office", "Blue", "Green", "Orange", "Gray" };
    /// <summary>The theme lists' action (command ThemeCurrentList and the other theme lists): the image manager draws and names their items.</summary>
    internal const int ActionThemeGallery = 33974;

    /// <summary>The default themes' font scheme: the heading (major) and body (minor) fonts.</summary>
    internal static readonly string[] DefaultThemeFonts = { "Calibri Light", "Calibri" };

    private string m_ThemeName = DefaultThemes[0];
    private bool m_IsThemeChanged;
    /// <summary>The document's theme fonts (DefaultThemeFonts, as the font changer leaves them).</summary>
    private string[] m_ThemeFonts = (string[])DefaultThemeFonts.Clone();

    /// <summary>A new or opened document starts on the first default theme and its fonts; the theme lists are filled again.</summary>
    private void ResetTheme()
    {
      m_ThemeName = DefaultThemes[0];
      m_ThemeFonts = (string[])DefaultThemeFonts.Clone();
      m_IsThemeChanged = true;
      m_ColorScheme = -1;
      m_IsColorSchemeChanged = m_IsFontSchemeChanged = true;
    }

    /// <summary>
    /// The fonts the document uses, once each: its theme's heading and body fonts, then the
    /// typefaces its slides' text names (a:latin, a:ea, a:cs, a:sym), leaving out the references to
    /// the theme's fonts (+mj-lt and the like); none without a document.
    /// </summary>
    internal List<string> GetDocumentFonts()
    {
      List<string> fonts = new List<string>();
      foreach (string font in m_IsAttached ? m_ThemeFonts.Concat(SlideTypefaces().Select(typeface => typeface.Value)) : Enumerable.Empty<string>())
      {
        if (font.Length > 0 && !font.StartsWith("+") && !fonts.Contains(font))
          fonts.Add(font);
      }
      return fonts;
    }

    /// <summary>The font changer's replace: the theme's fonts and the slides' typefaces named font take newFont; false for a font the document does not use.</summary>
    internal bool ReplaceFont(string font, string newFont)
    {
      if (string.IsNullOrEmpty(newFont) || !GetDocumentFonts().Contains(font))
        return false;
      for (int i = 0; i < m_ThemeFonts.Length; i++)
      {
        if (m_ThemeFonts[i] == font)
          m_ThemeFonts[i] = newFont;
      }
      foreach (XAttribute typeface in SlideTypefaces().Where(typeface => typeface.Value == font))
        typeface.Value = newFont;
      m_IsModified = true;
      return true;
    }

    /// <summary>The typeface attributes of the slides' text, slide by slide.</summary>
    private List<XAttribute> SlideTypefaces()
    {
      XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
      XName[] fonts = { a + "latin", a + "ea", a + "cs", a + "sym" };
      return m_Pages.Where(m_SlideXml.ContainsKey).SelectMany(guid => m_SlideXml[guid].Descendants()).Where(font => fonts.Contains(font.Name)).Select(font => font.Attribute("typeface")).Where(typeface => typeface != null).ToList();
    }

    /// <summary>Themes of a type (ThemeType: current 0, user 1, default 2): the document's own, no user themes, the default table.</summary>
    internal int GetThemeCount(int type)
    {
      switch (type)
      {
        case (int)ThemeType.CurrentTheme: return m_IsAttached ? 1 : 0;
        case (int)ThemeType.DefaultTheme: return DefaultThemes.Length;
        default: return 0;
      }
    }

    /// <summary>
    /// The theme at index of a gallery group: group 0 is the document's theme; there are no user
    /// themes, so group 1 (where the user group would stand) and group 2 are the default themes.
    /// Null when there is no such theme.
    /// </summary>
    internal string GetThemeName(int group, int index)
    {
      if (group == 0)
        return index == 0 && m_IsAttached ? m_ThemeName : null;
      return (group == 1 || group == 2) && index >= 0 && index < DefaultThemes.Length ? DefaultThemes[index] : null;
    }

    /// <summary>Gives the document the theme of the set (its gallery group at 28672 and index at 28673, the theme item's set).</summary>
    internal bool ApplyTheme(TalretecParameterSet set)
    {
      string name = set != null && set.ItemExist(28672) && set.ItemExist(28673) ? GetThemeName(set.GetUInt(28672), set.GetUInt(28673)) : null;
      if (name == null)
        return false;
      if (name != m_ThemeName)
      {
        m_ThemeName = name;
        m_ThemeFonts = (string[])DefaultThemeFonts.Clone();
        m_IsModified = true;
        m_IsThemeChanged = true;
        m_ColorScheme = -1;
        m_IsColorSchemeChanged = m_IsFontSchemeChanged = true;
      }
      return true;
    }

    /// <summary>Whether the document's theme changed since last asked, so the theme lists are filled again.</summary>
    internal bool ReloadTheme()
    {
      bool isChanged = m_IsThemeChanged;
      m_IsThemeChanged = false;
      return isChanged;
    }

    /// <summary>A theme list item's picture: the theme's name written on a blank image, as a GDI bitmap handle; zero for no theme.</summary>
    internal IntPtr DrawThemeItem(int group, int index, int imageWidth, int imageHeight)
    {
      string name = GetThemeName(group, index);
      if (name == null || imageWidth <= 0 || imageHeight <= 0)
        return IntPtr.Zero;
      using (Bitmap bitmap = new Bitmap(imageWidth, imageHeight))
      using (Graphics graphics = Graphics.FromImage(bitmap))
      using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, Math.Min(imageHeight / 4f, 14f)), GraphicsUnit.Pixel))
      using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
      {
        graphics.Clear(Color.White);
        graphics.DrawRectangle(Pens.Gray, 0, 0, imageWidth - 1, imageHeight - 1);
        graphics.DrawString(name, font, Brushes.Black, new RectangleF(0, 0, imageWidth, imageHeight), format);
        return bitmap.GetHbitmap();
      }
    }
  }
}
