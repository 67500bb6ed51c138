/*
 * Declares an empty subclass, so all behaviour comes from HyperlinkDlgActor.
 */
namespace Hsl.Actor.Insert
{
    class EditHyperlinkActor : HyperlinkDlgActor
    {
    }
}
