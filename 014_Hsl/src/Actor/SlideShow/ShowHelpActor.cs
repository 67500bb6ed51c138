/*
 * Adds no members; all dialog handling is inherited from HslDlgActor.
 */
using Hsl.Dlg;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;


namespace Hsl.Actor.SlideShow
{
    class ShowHelpActor : Hsl.Actor.HslDlgActor
    {
    }
}
