/*
 * An HslActor subclass without members, so everything comes from HslActor.
 */
using Talretec.Controls;
using HslAppModule;
using TalretecBaseModule;
using TalretecParameterSetModule;
using System.Windows.Interop;

namespace Hsl.Actor.Edit
{
    internal class ConvertHanjaDlgActor : HslActor
    {
    }
}
