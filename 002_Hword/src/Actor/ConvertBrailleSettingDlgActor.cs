/*
 * Supplies the braille conversion dialog with a converter that carries five options between the
 * dialog parameter set and the engine parameter set. Each option has the same item name and the
 * same type code on both sides.
 */
using Talretec.Frame;

using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    class ConvertBrailleSettingDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog side is identified by the braille settings class id and the engine side
            // by the actor's SetId. Each Add that follows pairs a dialog item with the engine item
            // of the same name.
            ParameterSetConverter converter =
                new ParameterSetConverter((int)HwordDlgSetId.HIDP_HWP_CLASS_CONVERTBRAILLESETTING, SetId);

            // The type code is given twice, for the dialog side and the engine side, and here the
            // two always match, so no value changes type on the way through.
            converter.Add((int)HwordDlgSetId.HIDP_HWP_CONVERTBRAILLESETTING_LANGUAGEOPTION, (int)TalretecParameterInfo.BL, (int)HwordEngineSetId.HIDP_HWP_CONVERTBRAILLESETTING_LANGUAGEOPTION, (int)TalretecParameterInfo.BL);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_CONVERTBRAILLESETTING_RAMBLEOPTION, (int)TalretecParameterInfo.TW, (int)HwordEngineSetId.HIDP_HWP_CONVERTBRAILLESETTING_RAMBLEOPTION, (int)TalretecParameterInfo.TW);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_CONVERTBRAILLESETTING_DEGREEOPTION, (int)TalretecParameterInfo.WI, (int)HwordEngineSetId.HIDP_HWP_CONVERTBRAILLESETTING_DEGREEOPTION, (int)TalretecParameterInfo.WI);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_CONVERTBRAILLESETTING_DEFAULTOPTION, (int)TalretecParameterInfo.BL, (int)HwordEngineSetId.HIDP_HWP_CONVERTBRAILLESETTING_DEFAULTOPTION, (int)TalretecParameterInfo.BL);
            converter.Add((int)HwordDlgSetId.HIDP_HWP_CONVERTBRAILLESETTING_CELLSONLINE, (int)TalretecParameterInfo.WI, (int)HwordEngineSetId.HIDP_HWP_CONVERTBRAILLESETTING_CELLSONLINE, (int)TalretecParameterInfo.WI);

            return converter;
        }
    }
}
