// Stand-in for the presentation engine's managed face (HslAppModule): ChartParameterConverter.
namespace HslAppModule
{
  public static class ChartParameterConverter
  {
    public enum ChartParameterDLbls
    {
      ORIGINAL_DLBLS_CHARTTYPE = 0,
      ORIGINAL_DLBLS_NUMFMT_FORMATCODE = 1,
      ORIGINAL_DLBLS_NUMFMT_FORMATLINK = 2,
      ORIGINAL_DLBLS_POS = 3,
      ORIGINAL_DLBLS_SEPERATOR = 4,
      ORIGINAL_DLBLS_SHOWBUBBLESIZE = 5,
      ORIGINAL_DLBLS_SHOWCATNAME = 6,
      ORIGINAL_DLBLS_SHOWPERCENTAGE = 7,
      ORIGINAL_DLBLS_SHOWSERNAME = 8,
      ORIGINAL_DLBLS_SHOWVAL = 9,
    }
    public enum PositionType
    {
      Bottom = 0,
      BottomLeft = 1,
      BottomRight = 2,
      Center = 3,
      Left = 4,
      Right = 5,
      Top = 6,
      TopLeft = 7,
      TopRight = 8,
    }
    public enum ControlType
    {
      ControlType_Bar = 0,
      ControlType_Bubble = 1,
      ControlType_CylinderBar = 2,
      ControlType_CylinderCol = 3,
      ControlType_Doughnut = 4,
      ControlType_Line = 5,
      ControlType_Pie = 6,
      ControlType_Pie3D = 7,
      ControlType_Radar = 8,
      ControlType_RadarFilled = 9,
      ControlType_StockHLC = 10,
      ControlType_StockOHLC = 11,
      ControlType_XYScatter = 12,
      ControlType_ofPie = 13,
    }
    public enum ChartParameterBarColumn
    {
      ORIGINAL_BARCOLUMN_CHARTTYPE = 0,
      ORIGINAL_BARCOLUMN_SHOWNEGATIVE = 1,
    }
  }
}
