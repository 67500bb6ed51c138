/*
 * Builds the parameter-set converter shared by the envelope and label dialog actors, and lets two
 * subclasses preset one dialog item. The base class maps 34 dialog items, 0 to 33, onto set items
 * 512 to 546. Each mapping works in both directions and uses the same type code on both sides. The
 * two subclasses differ only in the value their OnUpdateDlgSet writes to dialog item 0.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecOfficeModule;

namespace Hword.Actor.MailMerge
{
    class EnvelopeAndLabelDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var result = new ParameterSetConverter(0, SetId);

            // Items 0 to 5 map to 512 plus the index, so item 0 goes to 512 and item 5 goes to
            // 517.
            result.Add(0, 6,        512, 6, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(1, 6,        513, 6, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(2, 1,        514, 1, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(3, 1,        515, 1, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(4, 4,        516, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(5, 4,        517, 4, false, ParameterSetConverter.ConvertDir.Both);
            // From item 6 on, the offset becomes 513, so set item 518 is not mapped. Item 6 goes
            // to 519, and item 33 goes to 546.
            result.Add(6, 4,        519, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(7, 4,        520, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(8, 10,       521, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(9, 10,       522, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(10, 10,      523, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(11, 10,      524, 10, false, ParameterSetConverter.ConvertDir.Both);
            // Items 12 and 17 use type code 32768 on both sides, unlike the items around them.
            result.Add(12, 32768,   525, 32768, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(13, 10,      526, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(14, 10,      527, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(15, 10,      528, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(16, 10,      529, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(17, 32768,   530, 32768, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(18, 1,       531, 1, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(19, 4,       532, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(20, 4,       533, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(21, 4,       534, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(22, 4,       535, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(23, 4,       536, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(24, 4,       537, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(25, 6,       538, 6, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(26, 10,      539, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(27, 10,      540, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(28, 10,      541, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(29, 10,      542, 10, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(30, 4,       543, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(31, 4,       544, 4, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(32, 1,       545, 1, false, ParameterSetConverter.ConvertDir.Both);
            result.Add(33, 1,       546, 1, false, ParameterSetConverter.ConvertDir.Both);

            return result;
        }
    }

    class EnvelopesDlgActor : EnvelopeAndLabelDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            // Writes 0 with type code 5 into dialog item 0. LabelTemplateDlgActor writes 1 there,
            // and that is the only difference between the two subclasses.
            dlgSet.SetInt(0, 5, 0);

        }
    }

    class LabelTemplateDlgActor : EnvelopeAndLabelDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            // Writes 1 into dialog item 0, where EnvelopesDlgActor writes 0.
            dlgSet.SetInt(0, 5, 1);

        }
    }
}
