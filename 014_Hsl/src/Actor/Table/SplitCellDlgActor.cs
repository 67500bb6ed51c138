/*
 * Builds a converter between set 0 and SetId that pairs item 0 with 28675 and item 2 with 28676
 * (both with 7), and item 1 with 28672 and item 3 with 28673 (both with 3).
 */
using Talretec.Office.Dlg;

namespace Hsl.Actor.Table
{
    class SplitCellDlgActor : Hsl.Actor.HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var converter = new ParameterSetConverter(0, SetId);

            converter.Add(0, 7, 28675, 7);
            converter.Add(2, 7, 28676, 7);
            converter.Add(1, 3, 28672, 3);
            converter.Add(3, 3, 28673, 3);

            return converter;
        }
    }
}
