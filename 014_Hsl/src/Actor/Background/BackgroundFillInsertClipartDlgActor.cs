/*
 * Reuses the insert clipart dialog actor unchanged for background fills.
 */
using Hsl.Actor.Insert;

namespace Hsl.Actor.Background
{
  class BackgroundFillInsertClipartDlgActor:InsertClipartDlgActor
  {
  }
}
