namespace Hsl.Define.HslID
{
  // Ids of the status bar, user catalog and ink actions and of their parameter sets and items.
  // The status bar's zoom move is the zoom action and set the status bar's zoom dialog runs
  // (53335, set 12318: 28673 the position type, 28674 the zoom, as PresenterView fills it).

  public static class AppID
  {
    public const int ID_U_WORKSPACE_USERCATALOG_VIEW = 1;
    public const int ID_P_STATUSBAR_ZOOM_MOVE = 12318;
  }

  public static class AppSetID
  {
    public const int ID_HF_USERCATALOG_APP = 1;
  }

  public static class CommonSetId
  {
    public const int ID_P_COMP_ID = 1;
    public const int ID_P_STRING = 2;
    public const int ID_P_ZOOM_VALUE = 28674;
  }

  public static class HslOutlineKind
  {
    public const int HSL_OUTLINE_SOLID = 1;
  }

  public static class HwpCtrlActionID
  {
    public const int HWPCTL_ACTION_INK_SET_PROPERTY = 1;
    public const int HWPCTL_ACTION_ZOOM_MOVE = 53335;
  }

  /// <summary>Item type codes, in the numbering of the parameter set.</summary>
  public static class HwpCtrlParameterSetType
  {
    public const int TALRETEC_PARAMETER_INT = (int)TalretecParameterSetModule.TalretecTypeEnum.Int;
    public const int TALRETEC_PARAMETER_UINT = (int)TalretecParameterSetModule.TalretecTypeEnum.UInt;
    public const int TALRETEC_PARAMETER_FLOAT = (int)TalretecParameterSetModule.TalretecTypeEnum.Float;
    public const int TALRETEC_PARAMETER_POINTER = (int)TalretecParameterSetModule.TalretecTypeEnum.Pointer;
  }

  public static class HwpCtrlParameterType
  {
    public const int HWPCTL_PARAMETER_POSTYPE = 28673;
  }

  public static class InkBrushSetId
  {
    public const int ID_P_OUTLINE_KIND = 1;
    public const int ID_HF_INKBRUSH_SOLID = 2;
    public const int ID_P_SOLID_TRANSPARENCY = 3;
    public const int ID_HF_INKBRUSH_COMMON = 4;
    public const int ID_P_OUTLINE_SOLID_SETTING = 5;
  }

  public static class InkPropertySetID
  {
    public const int ID_HF_INKPROPERTY_BRUSH = 1;
    public const int ID_P_INKPROPERTY_BRUSH_PROPERTY = 2;
  }

  public static class InkShapeSetId
  {
    public const int ID_P_INKSHAPE_WIDTH = 1;
    public const int ID_P_INKSHAPE_HEIGHT = 2;
    public const int ID_P_INKSHAPE_WIDTH_RATIO = 3;
    public const int ID_P_INKSHAPE_HEIGHT_RATIO = 4;
  }

  // The status bar's and the view mode's commands, by the bits the command table gives them (HslUpdaterFlag).
  public static class UpdateViewFlag
  {
    public const int VIEW_STATUSBAR = Hsl.Updater.HslUpdaterFlag.StatusBar;
    public const int VIEW_SLIDE_MODE = Hsl.Updater.HslUpdaterFlag.ViewUpdateFlag;
  }

  public static class UserCatalogSetID
  {
    public const int ID_P_USERCATALOG_GROUP = 1;
    public const int ID_P_USERCATALOG_ITEM = 2;
    public const int ID_P_USERCATALOG_RECORD = 3;
  }
}
