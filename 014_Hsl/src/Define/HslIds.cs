namespace Hsl.Define
{
  /// <summary>Ids of the groups of the master layout galleries, as their UxXml names them.</summary>
  public static class HslUIDefine
  {
    public const string IDC_Body = "IDC_Body";
    public const string IDC_Contents = "IDC_Contents";
    public const string IDC_BodyContents = "IDC_BodyContents";
    public const string IDC_Etc = "IDC_Etc";
  }

  /// <summary>Item ids of the scene (slide object) parameter sets: media play options, chart and table sizes, layout slide options, picture compression and background removal.</summary>
  public static class DefTalretec
  {
    public const int HSCENE_PLAYONCLICK = 1;
    public const int HSCENE_PLAYBYDEFAULT = 2;
    public const uint HSCENE_DIAGRAM2LAYOUT = 3;
    public const uint HSCENE_CHARTROW = 4;
    public const uint HSCENE_CHARTCOL = 5;
    public const int HSCENE_MEDIAVIDEOFILE = 6;
    public const uint HSCENE_TABLEROW = 7;
    public const uint HSCENE_TABLECOL = 8;
    public const uint HSCENE_LAYOUTSLIDECOUNTER = 9;
    public const uint HSCENE_LAYOUTSLIDEALLSLIDE = 10;
    public const uint HSCENE_LAYOUTSLIDENONPLCHILD = 11;
    public const uint HSCENE_LAYOUTNONSOURCE = 12;
    public const uint HSCENE_LAYOUTALLLAYOUT = 13;
    public const uint HSCENE_PICTURECOMPRESSSIZE = 14;
    public const uint HSCENE_PICTURECOMPRESSDPI96 = 15;
    public const uint HSCENE_PICTURECOMPRESSDPI150 = 16;
    public const uint HSCENE_PICTURECOMPRESSDPI220 = 17;
    public const uint HSCENE_PICTURECOMPRESSDISCARD = 18;
    public const uint HSCENE_PICTURECOMPRESSDELETECROP = 19;
    public const uint HSCENE_PICTURECOMPRESSOPTIMIZEONCOMPOSITION = 20;
    public const uint HSCENE_PICTURECOMPRESSIMAGEEFFECTS = 21;
    public const uint HSCENE_PICTURECOMPRESSINKDATA = 22;
    public const uint HSCENE_PICTURERESET = 23;
    public const uint HSCENE_BACKGROUNDREMOVALMARKTHICKNESS = 24;
  }

  /// <summary>Set ids of the design and format actions that apply a theme font, fit text, margins, fill and highlight.</summary>
  public static class EN_ITEM_SET_ID
  {
    public const int Theme_ThemeFont = 1;
    public const int Shape_Format_FitText_AutoFit = 2;
    public const int Shape_Format_Size_Margin_All_Left = 3;
    public const int Shape_Format_Size_Margin_All_Top = 4;
    public const int Shape_Format_Size_Margin_All_Right = 5;
    public const int Shape_Format_Size_Margin_All_Bottom = 6;
    public const int Shape_Format_Fill_None = 7;
    public const int Text_Format_Highlight = 8;
    public const int Shape_Format_Fill_None_Color = 9;
  }

  /// <summary>Item ids inside the EN_ITEM_SET_ID sets.</summary>
  public static class EN_ITEM_VALUE_ID
  {
    public const int VALUE_BASEINFO = 1;
    public const int VALUE_BOOL = 2;
    public const int VALUE_THEMECOLOR = 3;
    public const int VALUE_THEMEFONT = 4;
    public const int VALUE_THEMEFONT_HEADING_CHINESE = 5;
    public const int VALUE_THEMEFONT_BODY_CHINESE = 6;
    public const int VALUE_THEMEFONT_HEADING_LATIN = 7;
    public const int VALUE_THEMEFONT_BODY_LATIN = 8;
    public const int VALUE_THEMEFONT_HEADING_JAPANESE = 9;
    public const int VALUE_THEMEFONT_BODY_JAPANESE = 10;
    public const int VALUE_FITTEXT = 11;
    public const int VALUE_OBJECTSCALE = 12;
    public const int VALUE_FILLTYPEINFO = 13;
  }

  /// <summary>Results the memo actions report back.</summary>
  public static class HslActionReturnType
  {
    public const int ACTION_RETURN_SUCCESS = 0;
    public const int ACTION_RETURN_FAIL = 1;
  }

  /// <summary>Action ids with which a dropped file is inserted (movie, sound, picture).</summary>
  public static class HslCmdActionID
  {
    public const int ID_ObjectMovie = 1;
    public const int ID_ObjectSound = 2;
    public const int ID_InsertPictureWith_Dialog = 3;
  }

  /// <summary>Item ids of the picture insertion and file open parameter sets.</summary>
  public static class HslParameterItemID
  {
    public const int PIID_InsertMultiPictureOpiton_RepeatCount = 1;
    public const int PIID_InsertMultiPictureOpiton_Direction = 2;
    public const int PIID_ParameterSetExDataWithOption = 3;
    public const int PIID_CommonFileOpen_PathName = 4;
    public const int PIID_WMFConvert = 5;
    public const int PIID_FileType = 6;
    public const int PIID_Box_MultiData = 7;
    public const int PIID_SelPreview = 8;
    public const int PIID_CommonFileOpen_Filter = 9;
  }

  /// <summary>Set ids of the picture insertion and file open actions.</summary>
  public static class HslParameterSetID
  {
    public const int PSID_InsertPictureWith_Dialog = 1;
    public const int PSID_InsertPicture = 2;
    public const int PSID_InsertMultiPictureOption = 3;
    public const int PSID_CommonFileOpen = 4;
    public const int PSID_FileOpen = 5;
  }

  /// <summary>Yes/no values of the master layout items.</summary>
  public static class NormalYN
  {
    public const uint YES = 1;
    public const uint NO = 0;
  }

  /// <summary>Positions of the repeat choices in the combo box of the animation effect dialog.</summary>
  public static class RepeatIndex
  {
    public const int None = 0;
    public const int Two = 2;
    public const int Three = 3;
    public const int Four = 4;
    public const int Five = 5;
    public const int Ten = 10;
    public const int NextClick = 6;
    public const int Loop = 7;
  }

  /// <summary>Repeat counts the animation effect dialog stores for the RepeatIndex choices.</summary>
  public static class RepeatValue
  {
    public const int Two = 2;
    public const int Three = 3;
    public const int Four = 4;
    public const int Five = 5;
    public const int Ten = 10;
  }

  /// <summary>Variant type codes (VARENUM) of the scene parameter items.</summary>
  public static class WTYPE
  {
    public const uint VT_I4 = 3;
    public const uint VT_R4 = 4;
    public const uint VT_DATE = 7;
    public const uint VT_BSTR = 8;
    public const uint VT_BOOL = 11;
  }
}
