/*
 * Maps four dialog items to engine items in both directions; OnCreateParameterSetConverter is the
 * actor's only override.
 */
using Talretec.Office.Dlg;

namespace Hsl.Actor.Insert
{
    internal class InsertCCLDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            // 아티클 URL
            converter.Add(0, 6, 28672,
                6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // 이슈(아티클명)
            converter.Add(1, 6, 28673,
                6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // 이미지 URL
            converter.Add(2, 6,
                28675, 6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // 저작자 URL
            converter.Add(3, 6,
                28676, 6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // Dialog items 0–3 pair with engine items 28672, 28673, 28675 and 28676. Engine item
            // 28674 gets no dialog item, and all four pairs use the value 6 on both sides.
            return converter;
        } // OnCreateParameterSetConverter()
    } // class InsertCCLDlgActor
} // namespace Hsl.Actor.Insert
