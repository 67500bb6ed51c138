// Stand-in for the engine's callback interface through which it scrolls a managed view (implemented by 014's scroll views).
namespace HslAppModule
{
  public interface IHslViewScrollSiteCli
  {
  }
}
