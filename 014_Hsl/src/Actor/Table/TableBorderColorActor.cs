/*
 * Binds a color button to the table outline color property, passing an empty second argument.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class TableBorderColorActor : Hsl.Actor.HslColorButtonActor
    {
        public TableBorderColorActor() : base(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_OUTLINE_COLOR, "")
        {
        }
    }
}
