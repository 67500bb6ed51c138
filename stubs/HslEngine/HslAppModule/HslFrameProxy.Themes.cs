// Stand-in for the engine's document themes: a small built-in table of default themes, the theme the frame's document keeps, and the Format tab's theme lists over them.
using System;
using System.Drawing;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The default themes the stand-in ships, by name; a new or opened document has the first.</summary>
    internal static readonly string[] DefaultThemes = { "Office", "Blue", "Green", "Orange", "Gray" };
    /// <summary>The theme lists' action (command ThemeCurrentList and the other theme lists): the image manager draws and names their items.</summary>
    internal const int ActionThemeGallery = 33974;

    private string m_ThemeName = DefaultThemes[0];
    private bool m_IsThemeChanged;

    /// <summary>A new or opened document starts on the first default theme; the theme lists are filled again.</summary>
    private void ResetTheme()
    {
      m_ThemeName = DefaultThemes[0];
      m_IsThemeChanged = true;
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
        m_IsModified = true;
        m_IsThemeChanged = true;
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
