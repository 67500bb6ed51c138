/*
 * Defines the color-button actors for shape fill, shape outline, text fill and text outline zone
 * headers, plus two gradient preset list actors that add nothing to their base. All four header
 * actors pass HSL_PROPERTY_NONE and the name "FillEmpty" to the base, including the outline ones.
 * Only the text-fill header replaces how a picked color becomes a parameter set.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Shape
{
  //-----------------------------------------------------------------
  /// <summary>채우기 Header Color Widget에 대한 Actor</summary>
  class FillZoneHeaderColorActor : HslColorButtonActor
  {
    public FillZoneHeaderColorActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE, "FillEmpty") { }
  }

  //-----------------------------------------------------------------
  /// <summary>테두리 Header Color Widget에 대한 Actor</summary>
  class OutlineZoneHeaderColorActor : HslColorButtonActor
  {
    public OutlineZoneHeaderColorActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE, "FillEmpty") { }
  }

  //-----------------------------------------------------------------
  /// <summary>Font의 Fill Header Color Widget에 대한 Actor</summary>
  class TextFillZoneHeaderColorActor : HslColorButtonActor
  {
    public TextFillZoneHeaderColorActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE, "FillEmpty") { }

    //-----------------------------------------------------------------
    protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
    {
      // Converts the picked color with the text-brush helper, using this actor's SetId and 16384.
      // The other header actors keep the base conversion.
      return ParameterSetUtil.ToTextBrushParameterSet(colorInfo, SetId, 16384);
    }
  }

  //-----------------------------------------------------------------
  /// <summary>Font의 Outline Header Color Widget에 대한 Actor</summary>
  class TextOutlineZoneHeaderColorActor : HslColorButtonActor
  {
    public TextOutlineZoneHeaderColorActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE, "FillEmpty") { } 
  }

  //-----------------------------------------------------------------
  /// <summary>채우기 gradient ListControl에 대한 Actor</summary>
  class GradientPresetListActor : HslSelectEditableActor
  {
    public GradientPresetListActor() : base() { }
  }

  //-----------------------------------------------------------------
  /// <summary>테두리 gradient ListControl에 대한 Actor</summary>
  class OutlineGradientPresetListActor : HslSelectEditableActor
  {
    public OutlineGradientPresetListActor() : base() { }
  }

}
