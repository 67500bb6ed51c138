/*
 * Adds nothing to FillEmptyActor apart from an empty constructor.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class TableFillBackgroundEmptyActor : Hsl.Actor.Shape.FillEmptyActor
    {
    public TableFillBackgroundEmptyActor():base()
    {
        }
    }
}
