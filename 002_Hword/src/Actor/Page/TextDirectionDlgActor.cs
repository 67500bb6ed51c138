/*
 * Translates text direction between the dialog's list index and the engine's TextFlow value, and
 * turns the engine's apply-to item from a list index into a TextDirectionDlg.ApplyTo value. The
 * dialog hook maps TextFlow to an index and the engine hook maps the index back; for the five
 * listed TextFlow values the two switches are inverses of each other.
 */
using HwordDefine;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using Hword.Dlg;

namespace Hword.Actor.Page
{
    class TextDirectionDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 4, 512, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 4, 513, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(3, 32769, 514,
                32769, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(4, 32769, 515, 
                32769, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            return converter;
        }

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            if (dlgSet.ItemExist(0))
            {
                // Any TextFlow not named in the switch falls to index 0, the same index as LR_TB.
                TextFlow data = (TextFlow)dlgSet.GetInt(0);
                int result = 0;

                switch (data)
                {
                    case TextFlow.LR_TB:
                        result = 0;
                        break;
                    case TextFlow.TB_RL:
                        result = 3;
                        break;
                    case TextFlow.BT_LR:
                        result = 1;
                        break;
                    case TextFlow.LR_TB_V:
                        result = 4;
                        break;
                    case TextFlow.TB_RL_V:
                        result = 2;
                        break;
                    default:
                        result = 0;
                        break;
                }

                dlgSet.SetInt(0, 4, result);
            }
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            if (engineSet.ItemExist(512))
            {
                int data = engineSet.GetInt(512);
                TextFlow result = TextFlow.LR_TB;

                // Indexes 0 to 4 map back to the TextFlow that produced them in OnUpdateDlgSet,
                // for example 3 to TB_RL; any other index keeps the LR_TB default set above.
                switch (data)
                {
                    case 0:
                        result = TextFlow.LR_TB;
                        break;
                    case 1:
                        result = TextFlow.BT_LR;
                        break;
                    case 2:
                        result = TextFlow.TB_RL_V;
                        break;
                    case 3:
                        result = TextFlow.TB_RL;
                        break;
                    case 4:
                        result = TextFlow.LR_TB_V;
                        break;
                }

                engineSet.SetInt(512, 4, (int)result);
            }

            if (engineSet.ItemExist(513))
            {
                // Engine item 513 arrives as an index into the array held in engine item 515, and
                // the element at that index replaces it, cast to ApplyTo; for example index 1
                // picks element 1 of the array. Without item 515 the index is left as it is.
                int applyTo = engineSet.GetInt(513);

                if (engineSet.ItemExist(515))
                {
                    TalretecParameterArray itemInfos = engineSet.GetItemArray(515);
                    TextDirectionDlg.ApplyTo result = (TextDirectionDlg.ApplyTo)itemInfos.GetInt(applyTo);

                    engineSet.SetInt(513, 4, (int)result);
                }
            }
        }
    }
}
