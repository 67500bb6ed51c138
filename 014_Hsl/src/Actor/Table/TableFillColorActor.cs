/*
 * Reuses FillColorActor for table cells and adds only an empty constructor.
 */
using Talretec.Foundation.Interface;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Table
{
	class TableFillColorActor : Hsl.Actor.Shape.FillColorActor
	{
        public TableFillColorActor() : base()
        {
        }
    }
}
