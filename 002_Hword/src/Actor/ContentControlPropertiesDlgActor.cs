/*
 * Supplies a converter that pairs dialog item 0 with engine item 513 in both directions, and
 * everything else comes from HwordDlgActor.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;


namespace Hword.Actor
{

    class ContentControlPropertiesDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var converter = new ParameterSetConverter(0, SetId);

            converter.Add(0, 1, 513, 1, false, ParameterSetConverter.ConvertDir.BothDir);
            
            return converter;
        }
    }
}
