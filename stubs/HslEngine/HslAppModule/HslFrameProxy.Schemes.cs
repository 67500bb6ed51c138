// Stand-in for the engine's theme colour and font schemes: a colour scheme for each default theme and a small table of font schemes, none of the user's, and the document's own (its theme's colours until a scheme is picked, its theme fonts); the Format tab's theme colour and font galleries list them and a pick gives the document that scheme (kept in memory only).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The scheme kinds the UI helper counts (the galleries' groups): the built-in schemes 0, the user's 1, the document's own 2 (colour schemes only).</summary>
    internal const int SchemeDefault = 0, SchemeUser = 1, SchemeCurrent = 2;
    /// <summary>The theme font gallery's action (command ThemeFontLinear): the image manager draws and names its items.</summary>
    internal const int ActionThemeFontGallery = 33955;
    /// <summary>The actions a colour-scheme item runs (ThemeColorListActor and the colour set menu's ApplyColorSet commands) and a font-scheme item's (ThemeFontListActor, ApplyFont).</summary>
    internal static readonly int[] ActionsApplyColorScheme = { 33988, 33989, 33990, 33991, 33992, 33993, 33994, 33995, 33996, 33997 };
    internal static readonly int[] ActionsApplyFontScheme = { 33964, 33965, 33966, 33967, 33968, 33969, 33970 };
    /// <summary>The item of a scheme set that holds its name (ParameterSetUtil's), beside one ARGB item per colour at the colour's ColorSchemeStyle number.</summary>
    internal const int SchemeNameItem = 1000;

    /// <summary>
    /// The default themes' colour schemes, in DefaultThemes' order and named as they: dark 1,
    /// light 1, dark 2, light 2, accents 1 to 6, hyperlink and followed hyperlink (ColorSchemeStyle's order).
    /// </summary>
    private static readonly uint[][] DefaultColorSchemes =
    {
      new uint[] { 0xFF000000, 0xFFFFFFFF, 0xFF44546A, 0xFFE7E6E6, 0xFF4472C4, 0xFFED7D31, 0xFFA5A5A5, 0xFFFFC000, 0xFF5B9BD5, 0xFF70AD47, 0xFF0563C1, 0xFF954F72 },
      new uint[] { 0xFF000000, 0xFFFFFFFF, 0xFF1F3864, 0xFFDEEBF7, 0xFF2E75B6, 0xFF5B9BD5, 0xFF9DC3E6, 0xFF1F4E79, 0xFF4472C4, 0xFF8FAADC, 0xFF0563C1, 0xFF954F72 },
      new uint[] { 0xFF000000, 0xFFFFFFFF, 0xFF375623, 0xFFE2EFDA, 0xFF548235, 0xFF70AD47, 0xFFA9D08E, 0xFF385723, 0xFF92D050, 0xFFC5E0B4, 0xFF0563C1, 0xFF954F72 },
      new uint[] { 0xFF000000, 0xFFFFFFFF, 0xFF843C0C, 0xFFFBE5D6, 0xFFC55A11, 0xFFED7D31, 0xFFF4B183, 0xFF833C0B, 0xFFFFC000, 0xFFF8CBAD, 0xFF0563C1, 0xFF954F72 },
      new uint[] { 0xFF000000, 0xFFFFFFFF, 0xFF3A3838, 0xFFEDEDED, 0xFF595959, 0xFF7F7F7F, 0xFFA5A5A5, 0xFF404040, 0xFFBFBFBF, 0xFFD9D9D9, 0xFF0563C1, 0xFF954F72 },
    };

    /// <summary>The built-in font schemes: name, heading (major) font and body (minor) font; the first is the default themes' (DefaultThemeFonts).</summary>
    internal static readonly string[][] DefaultFontSchemes =
    {
      new[] { "Office", "Calibri Light", "Calibri" },
      new[] { "Arial", "Arial", "Arial" },
      new[] { "Times New Roman", "Times New Roman", "Times New Roman" },
      new[] { "Verdana", "Verdana", "Verdana" },
    };

    /// <summary>The default colour scheme the document was given, -1 for its theme's own.</summary>
    private int m_ColorScheme = -1;
    private bool m_IsColorSchemeChanged = true;
    private bool m_IsFontSchemeChanged = true;

    /// <summary>The document's colour scheme, an index into DefaultColorSchemes.</summary>
    private int DocumentColorScheme { get { return m_ColorScheme >= 0 ? m_ColorScheme : Math.Max(0, Array.IndexOf(DefaultThemes, m_ThemeName)); } }

    /// <summary>Colour schemes of a kind: the default table, none of the user's, the document's one.</summary>
    internal int GetColorSchemeCount(int type)
    {
      switch (type)
      {
        case SchemeDefault: return DefaultColorSchemes.Length;
        case SchemeCurrent: return m_IsAttached ? 1 : 0;
        default: return 0;
      }
    }

    /// <summary>The colour scheme at index of a kind as a scheme set (its colours and name), null when there is none.</summary>
    internal TalretecParameterSet GetColorSchemeSet(int type, int index)
    {
      if (index < 0 || index >= GetColorSchemeCount(type))
        return null;
      int scheme = type == SchemeCurrent ? DocumentColorScheme : index;
      TalretecParameterSet set = new TalretecParameterSet(0);
      for (int style = 0; style < DefaultColorSchemes[scheme].Length; style++)
        set.SetUInt(style, DefaultColorSchemes[scheme][style]);
      set.SetString(SchemeNameItem, DefaultThemes[scheme]);
      return set;
    }

    /// <summary>Where the colour gallery shows the document's scheme: its group (the document's, the first) and item.</summary>
    internal bool GetThemeColorIndex(ref int group, ref int index)
    {
      if (!m_IsAttached)
        return false;
      group = 0;
      index = 0;
      return true;
    }

    /// <summary>Font schemes of a kind: the built-in table, none of the user's.</summary>
    internal int GetFontSchemeCount(int type) { return type == SchemeDefault ? DefaultFontSchemes.Length : 0; }

    /// <summary>Where the font gallery shows the document's theme fonts: the built-in group and the scheme with those fonts; false when none has them.</summary>
    internal bool GetThemeFontIndex(ref int group, ref int index)
    {
      int scheme = Array.FindIndex(DefaultFontSchemes, fonts => fonts[1] == m_ThemeFonts[0] && fonts[2] == m_ThemeFonts[1]);
      if (!m_IsAttached || scheme < 0)
        return false;
      group = GroupTypes(new[] { SchemeUser, SchemeDefault }, GetFontSchemeCount).IndexOf(SchemeDefault);
      index = scheme;
      return true;
    }

    /// <summary>Whether the document's colour scheme (or font scheme) changed since last asked, so its gallery is filled again.</summary>
    internal bool ReloadColorScheme() { bool isChanged = m_IsColorSchemeChanged; m_IsColorSchemeChanged = false; return isChanged; }
    internal bool ReloadFontScheme() { bool isChanged = m_IsFontSchemeChanged; m_IsFontSchemeChanged = false; return isChanged; }

    /// <summary>The kinds that have schemes, in the order a gallery adds their groups (ThemeColorLinearUpdater: the document's, the user's, the built-in; ThemeFontLinearUpdater: the user's, the built-in): a group's place is its index there.</summary>
    private static List<int> GroupTypes(int[] order, Func<int, int> count) { return order.Where(type => count(type) > 0).ToList(); }

    /// <summary>Gives the document the colour scheme of the set (a colour gallery item's group at 28672 and index at 28673).</summary>
    internal bool ApplyColorScheme(TalretecParameterSet set)
    {
      List<int> groups = GroupTypes(new[] { SchemeCurrent, SchemeUser, SchemeDefault }, GetColorSchemeCount);
      int group = set != null && set.ItemExist(28672) ? set.GetUInt(28672) : -1, index = set != null && set.ItemExist(28673) ? set.GetUInt(28673) : -1;
      if (group < 0 || group >= groups.Count || index < 0 || index >= GetColorSchemeCount(groups[group]))
        return false;
      if (groups[group] == SchemeDefault && index != DocumentColorScheme)
      {
        m_ColorScheme = index;
        m_IsColorSchemeChanged = true;
        m_IsModified = true;
      }
      return true;
    }

    /// <summary>Gives the document's theme the heading and body fonts of the font scheme of the set (a font gallery item's group at 28672 and index at 28673).</summary>
    internal bool ApplyFontScheme(TalretecParameterSet set)
    {
      int group = set != null && set.ItemExist(28672) ? set.GetUInt(28672) : -1, index = set != null && set.ItemExist(28673) ? set.GetUInt(28673) : -1;
      if (GetFontSchemeName(group, index) == null)
        return false;
      m_ThemeFonts = new[] { DefaultFontSchemes[index][1], DefaultFontSchemes[index][2] };
      m_IsFontSchemeChanged = true;
      m_IsModified = true;
      return true;
    }

    /// <summary>A font gallery item's caption: the scheme's name; null for no scheme.</summary>
    internal string GetFontSchemeName(int group, int index)
    {
      List<int> groups = GroupTypes(new[] { SchemeUser, SchemeDefault }, GetFontSchemeCount);
      return group >= 0 && group < groups.Count && index >= 0 && index < GetFontSchemeCount(groups[group]) ? DefaultFontSchemes[index][0] : null;
    }

    /// <summary>A font gallery item's picture: the scheme's heading and body fonts, each named in itself, on a blank image, as a GDI bitmap handle; zero for no scheme.</summary>
    internal IntPtr DrawFontSchemeItem(int group, int index, int imageWidth, int imageHeight)
    {
      if (GetFontSchemeName(group, index) == null || imageWidth <= 0 || imageHeight <= 0)
        return IntPtr.Zero;
      using (Bitmap bitmap = new Bitmap(imageWidth, imageHeight))
      using (Graphics graphics = Graphics.FromImage(bitmap))
      {
        graphics.Clear(Color.White);
        graphics.DrawRectangle(Pens.Gray, 0, 0, imageWidth - 1, imageHeight - 1);
        for (int line = 0; line < 2; line++)
        {
          using (Font font = new Font(DefaultFontSchemes[index][line + 1], Math.Max(6f, Math.Min(imageHeight / 3.5f, 14f)), line == 0 ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
            graphics.DrawString(DefaultFontSchemes[index][line + 1], font, Brushes.Black, new RectangleF(4, line * imageHeight / 2f, imageWidth - 8, imageHeight / 2f));
        }
        return bitmap.GetHbitmap();
      }
    }
  }
}
