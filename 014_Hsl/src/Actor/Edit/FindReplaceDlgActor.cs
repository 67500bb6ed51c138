/*
 * Reuses FindDlgActor as is, inheriting its dialog wiring and search handlers.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.Edit
{
    internal class FindReplaceDlgActor : FindDlgActor
    {
    }
}
