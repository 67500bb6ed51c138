/*
 * Declares empty HslActor subclasses for cursor shapes, pointer and spotlight modes, arrow
 * visibility modes and two stamp commands. None adds members, so each behaves exactly like
 * HslActor and differs only by its type.
 */
using Hsl.Define;
using Hsl.Dlg;

namespace Hsl.Actor.SlideShow
{
    class CursorArrowActor : HslActor
    {
    }

    class CursorFingerActor : HslActor
    {
    }

    class CursorBigArrowActor : HslActor
    {
    }

    class CursorCatActor : HslActor
    {
    }

    class CursorStarActor : HslActor
    {
    }

    class CursorBatonActor : HslActor
    {
    }

    class PointerSpotlightActor : HslActor
    {
    }

    class SpotlightZoomInActor : HslActor
    {
    }

    class PointerSpotLaserActor : HslActor
    {
    }

    class PointerLineLaserActor : HslActor
    {
    }

    class AutoArrowModeActor : HslActor
    {
    }

    class ShowArrowModeActor : HslActor
    {
    }
    class HideArrowModeActor : HslActor
    {
    }

    class ShowStamp1Actor : HslActor
    {
    }

    class ShowStamp2Actor : HslActor
    {
    }

}
