/*
 * Reuses FillColorListActor for table fills, with an empty constructor and no other members.
 */
using Hsl.Define;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class TableFillBackgroundColorListActor : Hsl.Actor.Shape.FillColorListActor
	{
        public TableFillBackgroundColorListActor() : base()
        {
        }
    }
}
