/*
 * Declares an actor with an empty body, so everything comes from HslActor.
 */
namespace Hsl.Actor.Background
{
  class BackgroundColorAutoActor:HslActor
  {
  }
}
