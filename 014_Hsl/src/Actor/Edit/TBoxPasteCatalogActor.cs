/*
 * Declares an HslActor subclass with an empty body.
 */
using System.Windows;
using Talretec.Controls;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class TBoxPasteCatalogActor : HslActor
    {
    }
}
