/*
 * Sets up hyphenation: a dialog actor maps four dialog items to engine items 512 to 515, and two
 * plain actors write a fixed value into item 512 of the incoming set before the base execution
 * runs.
 */
using TalretecParameterSetModule;
using Hword.Dlg;
using Talretec.Office.Dlg;
using HwordDefine;

namespace Hword.Actor.Page
{
    class HyphenationDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            // Dialog ids are paired out of order: 0 with 512, 3 with 513, 2 with 514 and 1 with
            // 515.
            converter.Add(0, 5, 512,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(3, 4, 513,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 4, 514,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(1, 5, 515,
                5, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            return converter;
        }
    }

    class HyphenationNoneActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            // Item 512 is written before base.OnExecute, so the base run sees 0 here and 1 in
            // HyphenationAutoActor.
            set.SetInt(512, 2, 0);

            return base.OnExecute(set);
        }
    }

    class HyphenationAutoActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            set.SetInt(512, 2, 1);

            return base.OnExecute(set);
        }
    }
}
