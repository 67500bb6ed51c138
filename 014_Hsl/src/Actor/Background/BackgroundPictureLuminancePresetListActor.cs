/*
 * Only selects the Picture_Recolor_List parameter type; the rest comes from
 * HslSelectEditableActor.
 */
namespace Hsl.Actor.Background
{
  class BackgroundPictureLuminancePresetListActor:HslSelectEditableActor
  {
    public BackgroundPictureLuminancePresetListActor()
    {
      ParameterType = HslAppModule.ParameterType.Picture_Recolor_List;
    }
  }
}
