// Stand-in for the presentation engine's managed face (HslAppModule): AudioPlayType.
namespace HslAppModule
{
  public enum AudioPlayType
  {
    HSL_AUDIOPLAY_NONE = 0,
    HSL_AUDIOPLAY_PREVSLIDESOUND = 1,
    HSL_AUDIOPLAY_OTHERSOUND = 2,
    HSL_AUDIOPLAY_SOUND = 3,
  }
}
