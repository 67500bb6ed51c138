/*
 * Serializes a Theme model into a DrawingML theme element, and a ThemeOverride into a
 * themeOverride element. Create captures the shared XmlWriter, prefixes, Relationships,
 * ImageSaveManager and dpi. Write then walks theme, themeElements (colour, font and format
 * schemes) and objectDefaults, emitting child elements in schema order. Shape properties, brushes,
 * pens, effects, colours and styles are handed to other writers, which get this writer and prefix,
 * and dpi where they take it, so all output goes into one element stack. Every StartElement here
 * is matched by an EndElement in the same method, so each method leaves the writer at the nesting
 * depth it found.
 */
using Talretec.IO;

using Talretec.Base.Type;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
  public sealed class ThemeWriter
  {
    /// <summary>
    /// Output sink shared with every sub-writer; all elements for the theme are appended to it in
    /// call order.
    /// </summary>
    private readonly Talretec.IO.XmlWriter writer;
    private readonly string drawingMLPrefix;
    private readonly string relationPrefix;
    private readonly Relationships relationships;
    private readonly ImageSaveManager imageSaveManager;
    /// <summary>
    /// Not checked like the reference arguments; it is only forwarded to the brush, pen, effect and
    /// shape-property writers.
    /// </summary>
    private readonly int dpi;

    private Talretec.IO.XmlWriter Writer { get { return this.writer; } }
    private string DrawingMLPrefix { get { return this.drawingMLPrefix; } }
    private string RelationPrefix { get { return this.relationPrefix; } }
    private Relationships Relationships { get { return this.relationships; } }
    private ImageSaveManager ImageSaveManager { get { return this.imageSaveManager; } }
    private int Dpi { get { return this.dpi; } }

    /// <summary>
    /// Private, so instances come only through Create. Each reference argument is checked with
    /// Debug.AssertThrow and E_INVALIDARG; dpi is stored without a check.
    /// </summary>
    private ThemeWriter(Talretec.IO.XmlWriter writer
                      , string drawingMLPrefix
                      , string relationPrefix
                      , Relationships relationships
                      , ImageSaveManager imageSaveManager
                      , int dpi)
    {
      Debug.AssertThrow(writer != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(drawingMLPrefix != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(relationPrefix != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(relationships != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(imageSaveManager != null, ErrorCode.E_INVALIDARG);

      this.writer = writer;
      this.drawingMLPrefix = drawingMLPrefix;
      this.relationPrefix = relationPrefix;
      this.relationships = relationships;
      this.imageSaveManager = imageSaveManager;
      this.dpi = dpi;
    }

    /// <summary>
    /// The only public way to build a ThemeWriter; it forwards its arguments unchanged to the
    /// constructor.
    /// </summary>
    public static ThemeWriter Create(Talretec.IO.XmlWriter writer
                                   , string drawingMLPrefix
                                   , string relationPrefix
                                   , Relationships relationships
                                   , ImageSaveManager imageSaveManager
                                   , int dpi)
    {
      return new ThemeWriter(writer
                           , drawingMLPrefix
                           , relationPrefix
                           , relationships
                           , imageSaveManager
                           , dpi);
    }

    /// <summary>
    /// The name attribute is omitted when Name is null. The colour, format and font schemes must
    /// all be non-null, because WriteThemeElements checks them. ObjectDefaults may be null, in
    /// which case no objectDefaults element appears.
    /// </summary>
    public void Write(Theme theme)
    {
      Debug.AssertThrow(theme != null, ErrorCode.E_INVALIDARG);

      Writer.StartElement(DrawingMLPrefix, "theme");
      {
        if (theme.Name != null)
          Writer.Attrib("name", theme.Name);

        //theme Element
        WriteThemeElements(theme.ColorScheme
                         , theme.FormatScheme
                         , theme.FontScheme);
        // objectDefaults must follow themeElements inside theme; swapping these calls would put
        // the elements out of schema order.
        WriteObjectDefaults(theme.ObjectDefaults);
      }
      Writer.EndElement();
    }

    /// <summary>
    /// Unlike Write, every part here is optional: each scheme writer returns without output for a
    /// null scheme, so an override holding only a colour scheme yields a themeOverride containing
    /// just clrScheme. The order is colour, font, format, the same as in themeElements.
    /// </summary>
    public void WriteThemeOverride(ThemeOverride themeOverride)
    {
      Debug.AssertThrow(themeOverride != null, ErrorCode.E_INVALIDARG);

      Writer.StartElement(DrawingMLPrefix, "themeOverride");
      {
        WriteColorScheme(themeOverride.ColorScheme);
        WriteFontScheme(themeOverride.FontScheme);
        WriteFormatScheme(themeOverride.FormatScheme);
      }
      Writer.EndElement();
    }

    /// <summary>
    /// A null objectDefaults writes nothing. Entries go out as spDef, lnDef, txDef, which is the
    /// schema order and differs from the eDefaultType declaration order (lnDef, spDef, txDef).
    /// Element names are the enum member names, via TypeConverter. An entry the indexer returns as
    /// null is skipped, but the objectDefaults wrapper is still written and may end up empty.
    /// </summary>
    private void WriteObjectDefaults(ObjectDefaults objectDefaults)
    {
      if (objectDefaults == null)
        return;

      Writer.StartElement(DrawingMLPrefix, "objectDefaults");
      WriteDefaultShapeDefinition(objectDefaults[eDefaultType.spDef]
                                , TypeConverter.ToString(eDefaultType.spDef));

      WriteDefaultShapeDefinition(objectDefaults[eDefaultType.lnDef]
                                , TypeConverter.ToString(eDefaultType.lnDef));

      WriteDefaultShapeDefinition(objectDefaults[eDefaultType.txDef]
                                , TypeConverter.ToString(eDefaultType.txDef));
      Writer.EndElement();
    }

    /// <summary>
    /// Writes one default shape definition as spPr, then empty bodyPr and lstStyle, then style. A
    /// null definition writes nothing at all, not even the wrapper element.
    /// </summary>
    private void WriteDefaultShapeDefinition(DefaultShapeDefinition def
                                           , string elementName)
    {
      Debug.AssertThrow(elementName != null, ErrorCode.E_INVALIDARG);

      if (def == null)
        return;

      Writer.StartElement(DrawingMLPrefix, elementName);
      {
        //spPr
        ShapePropertyWriter shapePropertyWriter = ShapePropertyWriter.Create(Writer
                                                                           , DrawingMLPrefix
                                                                           , DrawingMLPrefix
                                                                           , RelationPrefix
                                                                           , Relationships
                                                                           , ImageSaveManager
                                                                           , Dpi);
        // A fresh ShapePropertyWriter is built for each definition. It works against the same
        // Relationships and ImageSaveManager as the brush and effect writers of this theme.
        shapePropertyWriter.Write(def.ShapeProperty);

        //bodyPr
        Writer.StartElement(DrawingMLPrefix, "bodyPr");
        // Written empty because only ShapeProperty and Style are read from the definition; the
        // schema requires bodyPr and lstStyle between spPr and the optional style.
        Writer.EndElement();

        //lstStyle
        Writer.StartElement(DrawingMLPrefix, "lstStyle");
        Writer.EndElement();

        //style
        StyleWriter.Write(Writer, DrawingMLPrefix, DrawingMLPrefix, def.Style);
      }
      Writer.EndElement();
    }

    private void WriteThemeElements(ColorScheme colorScheme
                                  , FormatScheme formatScheme
                                  , FontScheme fontScheme)
    {
      // A full theme requires all three schemes; a null fails here with E_INVALIDARG, before
      // themeElements is opened.
      Debug.AssertThrow(colorScheme != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(formatScheme != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(fontScheme != null, ErrorCode.E_INVALIDARG);

      // Children go clrScheme, fontScheme, fmtScheme, as the schema sequence requires; that is why
      // the call order differs from the parameter order.
      Writer.StartElement(DrawingMLPrefix, "themeElements");
      {
        // clrScheme
        WriteColorScheme(colorScheme);

        // fontScheme
        WriteFontScheme(fontScheme);

        // fmtScheme
        WriteFormatScheme(formatScheme);
      }
      Writer.EndElement();
    }

    /// <summary>
    /// A null scheme writes nothing, which WriteThemeOverride relies on. The name attribute is
    /// written unconditionally, unlike the theme and format scheme names.
    /// </summary>
    private void WriteColorScheme(ColorScheme colorScheme)
    {
      if (colorScheme == null)
        return;

      Writer.StartElement(DrawingMLPrefix, "clrScheme");
      {
        Writer.Attrib("name", colorScheme.Name);

        // The twelve slots dk1, lt1, dk2, lt2, accent1 to accent6, hlink and folHlink are written
        // in this fixed schema order, each as an element named after its enum member. bg1, bg2,
        // tx1, tx2 and phClr are never emitted here. All twelve must be present, since
        // WriteSchemeColor rejects null.
        WriteSchemeColor(colorScheme[eColorSchemeType.dk1]
                       , TypeConverter.ToString(eColorSchemeType.dk1));
        WriteSchemeColor(colorScheme[eColorSchemeType.lt1]
                       , TypeConverter.ToString(eColorSchemeType.lt1));

        WriteSchemeColor(colorScheme[eColorSchemeType.dk2]
                       , TypeConverter.ToString(eColorSchemeType.dk2));
        WriteSchemeColor(colorScheme[eColorSchemeType.lt2]
                       , TypeConverter.ToString(eColorSchemeType.lt2));

        WriteSchemeColor(colorScheme[eColorSchemeType.accent1]
                       , TypeConverter.ToString(eColorSchemeType.accent1));
        WriteSchemeColor(colorScheme[eColorSchemeType.accent2]
                       , TypeConverter.ToString(eColorSchemeType.accent2));
        WriteSchemeColor(colorScheme[eColorSchemeType.accent3]
                       , TypeConverter.ToString(eColorSchemeType.accent3));
        WriteSchemeColor(colorScheme[eColorSchemeType.accent4]
                       , TypeConverter.ToString(eColorSchemeType.accent4));
        WriteSchemeColor(colorScheme[eColorSchemeType.accent5]
                       , TypeConverter.ToString(eColorSchemeType.accent5));
        WriteSchemeColor(colorScheme[eColorSchemeType.accent6]
                       , TypeConverter.ToString(eColorSchemeType.accent6));
        
        WriteSchemeColor(colorScheme[eColorSchemeType.hlink]
                       , TypeConverter.ToString(eColorSchemeType.hlink));
        WriteSchemeColor(colorScheme[eColorSchemeType.folHlink]
                       , TypeConverter.ToString(eColorSchemeType.folHlink));
      }
      Writer.EndElement();
    }

    /// <summary>
    /// Wraps one colour in an element named for its slot, for example accent1 around whatever
    /// ColorWriter produces for the colour.
    /// </summary>
    private void WriteSchemeColor(Color color
                                , string elementName)
    {
      Debug.AssertThrow(color != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(elementName != null, ErrorCode.E_INVALIDARG);

      Writer.StartElement(DrawingMLPrefix, elementName);
      {
        ColorWriter.Write(Writer, DrawingMLPrefix, color);
      }
      Writer.EndElement();
    }

    private void WriteFormatScheme(FormatScheme formatScheme)
    {
      if (formatScheme == null)
        return;

      // All twelve style entries are checked with E_FAIL before fmtScheme is opened, so a missing
      // entry fails without leaving a half-written element.
      Debug.AssertThrow(formatScheme.BrushStyles[eFormatSchemeType.subtle] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.BrushStyles[eFormatSchemeType.moderate] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.BrushStyles[eFormatSchemeType.intense] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.PenStyles[eFormatSchemeType.subtle] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.PenStyles[eFormatSchemeType.moderate] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.PenStyles[eFormatSchemeType.intense] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.EffectStyles[eFormatSchemeType.subtle] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.EffectStyles[eFormatSchemeType.moderate] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.EffectStyles[eFormatSchemeType.intense] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.BackgroundStyles[eFormatSchemeType.subtle] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.BackgroundStyles[eFormatSchemeType.moderate] != null, ErrorCode.E_FAIL);
      Debug.AssertThrow(formatScheme.BackgroundStyles[eFormatSchemeType.intense] != null, ErrorCode.E_FAIL);

      Writer.StartElement(DrawingMLPrefix, "fmtScheme");
      {
        if (formatScheme.Name != null)
          Writer.Attrib("name", formatScheme.Name);

        // Each of the four lists holds exactly three entries, in subtle, moderate, intense order.
        Writer.StartElement(DrawingMLPrefix, "fillStyleLst");
        {
          BrushWriter brushWriter = BrushWriter.Create(Writer, DrawingMLPrefix, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
          brushWriter.Write(formatScheme.BrushStyles[eFormatSchemeType.subtle], Dpi);
          brushWriter.Write(formatScheme.BrushStyles[eFormatSchemeType.moderate], Dpi);
          brushWriter.Write(formatScheme.BrushStyles[eFormatSchemeType.intense], Dpi);
        }
        Writer.EndElement();

        Writer.StartElement(DrawingMLPrefix, "lnStyleLst");
        {
          PenWriter penWriter = PenWriter.Create(Writer, DrawingMLPrefix);
          penWriter.Write(formatScheme.PenStyles[eFormatSchemeType.subtle], Dpi);
          penWriter.Write(formatScheme.PenStyles[eFormatSchemeType.moderate], Dpi);
          penWriter.Write(formatScheme.PenStyles[eFormatSchemeType.intense], Dpi);
        }
        Writer.EndElement();

        Writer.StartElement(DrawingMLPrefix, "effectStyleLst");
        {
          WriteEffectStyle(formatScheme.EffectStyles[eFormatSchemeType.subtle]);
          WriteEffectStyle(formatScheme.EffectStyles[eFormatSchemeType.moderate]);
          WriteEffectStyle(formatScheme.EffectStyles[eFormatSchemeType.intense]);
        }
        Writer.EndElement();

        Writer.StartElement(DrawingMLPrefix, "bgFillStyleLst");
        {
          // Background fills use their own BrushWriter but are looked up with the same subtle,
          // moderate and intense keys as the other lists, not the bg members of eFormatSchemeType.
          BrushWriter brushWriter = BrushWriter.Create(Writer, DrawingMLPrefix, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
          brushWriter.Write(formatScheme.BackgroundStyles[eFormatSchemeType.subtle], Dpi);
          brushWriter.Write(formatScheme.BackgroundStyles[eFormatSchemeType.moderate], Dpi);
          brushWriter.Write(formatScheme.BackgroundStyles[eFormatSchemeType.intense], Dpi);
        }
        Writer.EndElement();
      }
      Writer.EndElement();
    }

    /// <summary>
    /// Each effect style gets its own EffectWriter, and Dpi is passed with each WriteEffects call
    /// rather than at creation.
    /// </summary>
    private void WriteEffectStyle(EffectStyle effectStyle)
    {
      Debug.AssertThrow(effectStyle != null, ErrorCode.E_INVALIDARG);

      Writer.StartElement(DrawingMLPrefix, "effectStyle");
      {
        EffectWriter effectWriter = EffectWriter.Create(Writer, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
        effectWriter.WriteEffects(effectStyle.Effects, Dpi);
      }
      Writer.EndElement();
    }

    /// <summary>
    /// A null scheme writes nothing. Major fonts are written before minor fonts, and the name
    /// attribute is written unconditionally.
    /// </summary>
    private void WriteFontScheme(FontScheme fontScheme)
    {
      if (fontScheme == null)
        return;

      Writer.StartElement(DrawingMLPrefix, "fontScheme");
      {
        Writer.Attrib("name", fontScheme.Name);

        WriteFonts(fontScheme.Major, "majorFont");
        WriteFonts(fontScheme.Minor, "minorFont");
      }
      Writer.EndElement();
    }

    /// <summary>
    /// latin, ea and cs are all required, because WriteTextFont rejects null, and they come first.
    /// Each supplemental font follows as an empty font element carrying script and typeface, in
    /// collection order. An empty collection adds no font elements.
    /// </summary>
    private void WriteFonts(Fonts fonts
                          , string elementName)
    {
      Debug.AssertThrow(fonts != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(elementName != null, ErrorCode.E_INVALIDARG);

      Writer.StartElement(DrawingMLPrefix, elementName);
      {
        WriteTextFont(fonts.Latin, "latin");
        WriteTextFont(fonts.Ea, "ea");
        WriteTextFont(fonts.Cs, "cs");

        foreach (SupplementalFont font in fonts.SupplementalFonts)
        {
          Writer.StartElement(DrawingMLPrefix, "font"
                            , IO.Attrib.Create("script", font.Script)
                            , IO.Attrib.Create("typeface", font.Typeface)
                            );
          Writer.EndElement();
        }
      }
      Writer.EndElement();
    }

    /// <summary>
    /// charset, panose and pitchFamily are optional and written only when present; typeface is
    /// always written. Charset and PitchFamily are cast to int, so they appear as decimal numbers:
    /// a charset whose int value is 0 gives charset 0.
    /// </summary>
    private void WriteTextFont(TextFont font
                             , string elementName)
    {
      Debug.AssertThrow(font != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(elementName != null, ErrorCode.E_INVALIDARG);

      Writer.StartElement(DrawingMLPrefix, elementName);
      {
        if (font.Charset.HasValue)
          Writer.Attrib("charset", TypeConverter.ToString((int)font.Charset.Value));

        if (font.Panose != null)
          Writer.Attrib("panose", TypeConverter.ToString(font.Panose.Value));
        
        if (font.PitchFamily.HasValue)
          Writer.Attrib("pitchFamily", TypeConverter.ToString((int)font.PitchFamily.Value));

        Writer.Attrib("typeface", font.Typeface);
      }
      Writer.EndElement();
    }
  }
}
