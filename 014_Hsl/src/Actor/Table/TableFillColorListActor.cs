/*
 * Reuses FillColorListActor for tables and adds only an empty constructor.
 */
using Hsl.Define;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
	class TableFillColorListActor : Hsl.Actor.Shape.FillColorListActor
	{
        public TableFillColorListActor() : base()
        {
        }
    }
}
