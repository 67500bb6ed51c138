/*
 * Gives the font and paragraph dialog's code one spelling of each widget id, for looking widgets
 * up in the layout by name. Each value repeats its constant's name exactly. The value, not the
 * constant's name, is what must match the layout, so renaming a constant alone changes nothing in
 * the layout match, while editing a string breaks it.
 */
namespace Hsl.Control
{
  /// <summary>
  /// Ids of the widgets of the font and paragraph dialog (FontParaDlg), as its UxXml names them.
  /// </summary>
  public static class ControlId
  {
    public const string IDC_SmallCapitalization = "IDC_SmallCapitalization";
    public const string IDC_AllCapitalization = "IDC_AllCapitalization";
    public const string IDC_Kerning = "IDC_Kerning";
    /// <summary>
    /// IDC_KerningCheck and IDC_Kerning are separate ids, so the check and the value are two
    /// widgets.
    /// </summary>
    public const string IDC_KerningCheck = "IDC_KerningCheck";
    public const string IDC_Emboss = "IDC_Emboss";
    public const string IDC_Shadow = "IDC_Shadow";
    public const string IDC_DoubleStrikeout = "IDC_DoubleStrikeout";
    public const string IDC_Strikeout = "IDC_Strikeout";
    public const string IDC_Subscript = "IDC_Subscript";
    public const string IDC_Superscript = "IDC_Superscript";
    public const string IDC_NormalizeHeight = "IDC_NormalizeHeight";
    public const string IDC_LineSpaceValue = "IDC_LineSpaceValue";
    public const string IDC_FirstLineValue = "IDC_FirstLineValue";
    public const string IDC_Bold = "IDC_Bold";
    public const string IDC_Italic = "IDC_Italic";
    public const string IDC_Underline = "IDC_Underline";
    public const string IDC_FontColor = "IDC_FontColor";
    /// <summary>
    /// IDC_UnderlineColorButton is an id apart from IDC_UnderlineColor, just as IDC_FontColorButton
    /// is apart from IDC_FontColor, so each pair names two widgets.
    /// </summary>
    public const string IDC_UnderlineColorButton = "IDC_UnderlineColorButton";
    public const string IDC_FontStyleTab = "IDC_FontStyleTab";
    public const string IDC_PreviewFont = "IDC_PreviewFont";
    public const string IDC_Size = "IDC_Size";
    public const string IDC_UnderlineColor = "IDC_UnderlineColor";
    /// <summary>
    /// The Korean and English entries each have a label id of their own; IDC_ComplexScript has no
    /// label id here.
    /// </summary>
    public const string IDC_Korean = "IDC_Korean";
    public const string IDC_English = "IDC_English";
    public const string IDC_KoreanLabel = "IDC_KoreanLabel";
    public const string IDC_EnglishLabel = "IDC_EnglishLabel";
    public const string IDC_ComplexScript = "IDC_ComplexScript";
    public const string IDC_UnderlineStyle = "IDC_UnderlineStyle";
    public const string IDC_TextFront = "IDC_TextFront";
    public const string IDC_Spacing = "IDC_Spacing";
    public const string IDC_TextDirection = "IDC_TextDirection";
    public const string IDC_LineSpace = "IDC_LineSpace";
    public const string IDC_ParaTop = "IDC_ParaTop";
    public const string IDC_ParaBot = "IDC_ParaBot";
    public const string IDC_FirstLine = "IDC_FirstLine";
    public const string IDC_Hyphenation = "IDC_Hyphenation";
    public const string IDC_HangingPunctuation = "IDC_HangingPunctuation";
    public const string IDC_WordCutAllow = "IDC_WordCutAllow";
    public const string IDC_Default = "IDC_Default";
    /// <summary>
    /// The Para ids from here to IDC_Parabottomcenter mix upper-case and lower-case letters after
    /// Para, and each string must keep its spelling exactly as it stands to match its widget.
    /// </summary>
    public const string IDC_Paraleft = "IDC_Paraleft";
    public const string IDC_Paracenter = "IDC_Paracenter";
    public const string IDC_Pararight = "IDC_Pararight";
    public const string IDC_Paraboth = "IDC_Paraboth";
    public const string IDC_Paradistribution = "IDC_Paradistribution";
    public const string IDC_ParaFitTop = "IDC_ParaFitTop";
    public const string IDC_Paramiddle = "IDC_Paramiddle";
    public const string IDC_Parabottom = "IDC_Parabottom";
    public const string IDC_Paratopcenter = "IDC_Paratopcenter";
    public const string IDC_Paramiddlecenter = "IDC_Paramiddlecenter";
    public const string IDC_Parabottomcenter = "IDC_Parabottomcenter";
    public const string IDC_FontColorButton = "IDC_FontColorButton";
  }
}
