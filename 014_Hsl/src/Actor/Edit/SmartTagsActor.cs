/*
 * Declares four HslActor subclasses, none of which add members or overrides.
 */
using Talretec.Controls;
using HslAppModule;
using TalretecParameterSetModule;
using System.Windows.Interop;

namespace Hsl.Actor.Edit
{
    internal class SmartTagOriginalActor : HslActor
    {
    }

    internal class SmarttagCurrentThemeActor : HslActor
    {
    }

    internal class SmarttagTextOnlyActor : HslActor
    {
    }

    internal class SmarttagPasteImageActor : HslActor
    {
    }
}
