/*
 * Declares no members; the class behaves exactly as HslActor does.
 */
using Talretec.Foundation.Interface;
using HslAppModule;
using Talretec.Controls;
using TalretecOfficeModule;

namespace Hsl.Actor.SlideShow
{
    class ViewShowActor : Hsl.Actor.HslActor
    {
    }
}
