/*
 * Binds a color picker to the table outline color property and adds nothing more.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
	class TableBorderColorListActor : Hsl.Actor.HslColorPickerActor
	{
        public TableBorderColorListActor() : base(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_OUTLINE_COLOR)
        {            
        }
    }
}
