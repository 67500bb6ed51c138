/*
 * Inherits all of InsertClipartDlgActor's behavior and adds no members.
 */
namespace Hsl.Actor.Insert
{
    class TextFillClipartDlgActor : InsertClipartDlgActor
	{
    }
}
