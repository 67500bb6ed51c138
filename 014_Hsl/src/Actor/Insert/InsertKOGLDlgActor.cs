/*
 * Builds a two-way mapping between five dialog items and five engine items; the actor has no other
 * override.
 */
using Talretec.Office.Dlg;

namespace Hsl.Actor.Insert
{
    internal class InsertKOGLDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            // 기관 이름
            converter.Add(0, 6,
                28672,
                6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // 자료형태
            converter.Add(1, 6,
                28673,
                6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // 키워드
            converter.Add(2, 6,
                28674,
                6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // 저작물명
            converter.Add(3, 6,
                28675,
                6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // 이용조건 URL
            converter.Add(4, 6,
                28676, 6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // Items 0 to 4 pair one-to-one with consecutive engine items 28672 to 28676, unlike
            // InsertCCLDlgActor, which skips 28674. Every pair uses the value 6 on both sides.
            return converter;
        } // OnCreateParameterSetConverter()
    } // class InsertKOGLDlgActor
} // namespace Hsl.Actor.Insert
