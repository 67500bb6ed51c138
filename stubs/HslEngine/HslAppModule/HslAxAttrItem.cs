// Stand-in for the engine's ActiveX property item (HslAppModule.HslAxAttrItem): one named
// property of an embedded control, its kind and its value kept in memory (number, float, enum
// index with its named entries, bool, text, colour, picture path or font).
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace HslAppModule
{
  public partial class HslAxAttrItem : IDisposable
  {
    private readonly List<KeyValuePair<string, int>> m_EnumEntries = new List<KeyValuePair<string, int>>();

    public HslAxAttrItem(string name, HslAxAttrItemType type)
    {
      Name = name;
      ItemType = type;
    }

    public string Name { get; private set; }
    public HslAxAttrItemType ItemType { get; private set; }

    private int m_Number;
    private double m_Float;
    private int m_Enum;
    private bool m_Bool;
    private string m_Text = string.Empty;
    private Color m_Color = Colors.Black;
    private string m_PictureText = string.Empty;
    private HslAxFontDesc m_Font = new HslAxFontDesc("Arial", 10f);

    public HslAxAttrItem Clone()
    {
      HslAxAttrItem copy = (HslAxAttrItem)MemberwiseClone();
      return copy;
    }

    public string GetName() { return Name; }
    public HslAxAttrItemType GetItemType() { return ItemType; }

    public int GetNumber() { return m_Number; }
    public void SetNumber(int value) { m_Number = value; }
    public double GetFloat() { return m_Float; }
    public void SetFloat(double value) { m_Float = value; }
    public bool GetBool() { return m_Bool; }
    public void SetBool(bool value) { m_Bool = value; }
    public string GetText() { return m_Text; }
    public void SetText(string value) { m_Text = value ?? string.Empty; }
    public Color GetColor() { return m_Color; }
    public void SetColor(Color value) { m_Color = value; }

    /// <summary>Value of the chosen enum entry.</summary>
    public int GetEnum() { return m_Enum; }
    public void SetEnum(int value) { m_Enum = value; }
    public void AddEnumEntry(string text, int value) { m_EnumEntries.Add(new KeyValuePair<string, int>(text, value)); }
    public int GetEnumCount() { return m_EnumEntries.Count; }
    public string GetEnumString(int index) { return index >= 0 && index < m_EnumEntries.Count ? m_EnumEntries[index].Key : null; }
    public int GetEnumValue(int index) { return index >= 0 && index < m_EnumEntries.Count ? m_EnumEntries[index].Value : -1; }

    /// <summary>Sets the picture property to the file path (empty clears it); false for a path that does not exist.</summary>
    public bool ApplyPicture(string path)
    {
      if (!string.IsNullOrEmpty(path) && !System.IO.File.Exists(path))
        return false;
      m_PictureText = path ?? string.Empty;
      return true;
    }
    public string GetPictureText() { return m_PictureText; }

    /// <summary>The stand-in has no font chooser to show, so the font stays as it is.</summary>
    public bool ApplyChooseFont(IntPtr hOwner) { return false; }
    /// <summary>A copy of the font; the caller disposes it.</summary>
    public HslAxFontDesc GetFontDesc() { return new HslAxFontDesc(m_Font.Name, m_Font.Size); }
    public void SetFont(HslAxFontDesc font) { if (font != null) m_Font = new HslAxFontDesc(font.Name, font.Size); }
    public string GetFontName() { return m_Font.Name; }

    public void Dispose() { }
  }

  /// <summary>Font of an ActiveX font property: face name and size in points.</summary>
  public sealed class HslAxFontDesc : IDisposable
  {
    public HslAxFontDesc(string name, float size)
    {
      Name = name;
      Size = size;
    }

    public string Name { get; private set; }
    public float Size { get; private set; }

    public void Dispose() { }
  }
}
