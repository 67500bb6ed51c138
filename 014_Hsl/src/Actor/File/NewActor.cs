/*
 * Declares an actor class with no members of its own, relying entirely on HslActor.
 */
using System.Windows;

using Talretec.Foundation.UI;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hsl.Define;
using Hsl.Dlg;

namespace Hsl.Actor.File
{
    class NewActor : HslActor
    {
    }
}
