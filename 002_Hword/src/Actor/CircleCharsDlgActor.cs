/*
 * Maps three circle-character dialog items onto engine items in both directions and corrects the
 * shape value in the dialog set.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;


namespace Hword.Actor
{
    class CircleCharsDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            var converter = new ParameterSetConverter(0, SetId);

            // Dialog item 6 pairs with engine item 513, item 3 with 512, and item 4 with 514.
            converter.Add(6, 5, 513, 5, false, ParameterSetConverter.ConvertDir.BothDir);
            converter.Add(3, 1, 512, 1, false, ParameterSetConverter.ConvertDir.BothDir);
            converter.Add(4, 5, 514, 5, false, ParameterSetConverter.ConvertDir.BothDir);

            return converter;
        }

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            int ID_SHAPE = 6;

            // A shape value of 0 becomes 1, while an absent item or any other value stays as it
            // is.
            if (dlgSet.ItemExist(ID_SHAPE) && dlgSet.GetInt(ID_SHAPE) == 0)
                dlgSet.SetInt(ID_SHAPE, 4, 1);
        }
    }
}
