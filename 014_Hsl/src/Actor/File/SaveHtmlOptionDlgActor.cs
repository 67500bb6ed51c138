/*
 * Connects a dialog to engine parameters through a hand-written converter instead of the
 * table-based ParameterSetConverter. ToDlgSet copies four scalar items, plus an array from a
 * nested engine set, into a new dialog set. ToEngineSet copies three of those items back into a
 * new engine set.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using System.Windows;
using Hsl.Dlg;

namespace Hsl.Actor.File
{
    // 웹 문서 옵션
    internal class SaveHtmlOptionDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new SaveHtmlOptionDlgParameterSetConvert(0, SetId);
        } // OnCreateParameterSetConverter()

        private class SaveHtmlOptionDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// These are the ids given to the fresh sets that ToDlgSet and ToEngineSet create.
            /// </summary>
            private int dlgSetId = 0;
            private int engineSetId = 0;

            public SaveHtmlOptionDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            } // SaveHtmlOptionDlgParameterSetConvert(int dlgSetId, int engineSetId)

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(this.dlgSetId);

                // Each item is copied only if present, so a missing engine item stays absent from
                // the dialog set instead of taking a default.
                if (engineSet.ItemExist(28672))
                {
                    dlgSet.SetUInt(0, 6, engineSet.GetUInt(28672));
                }

                if (engineSet.ItemExist(28674))
                {
                    dlgSet.SetString(1, engineSet.GetString(28674));
                }

                if (engineSet.ItemExist(28675))
                {
                    dlgSet.SetUInt(2, 8, engineSet.GetUInt(28675));
                }

                if (engineSet.ItemExist(28679))
                {
                    dlgSet.SetUInt(3, 8, engineSet.GetUInt(28679));
                }

                // 단어 치환 리스트
                TalretecParameterSetModule.TalretecParameterSet confSet = engineSet.GetItemSet(28678);

                // The array comes from item 16384 of nested set 28678 and goes to dialog item 5.
                // If either the set or the array is missing, item 5 is left unset.
                if (confSet != null)
                {
                    TalretecParameterSetModule.TalretecParameterArray array = confSet.GetItemArray(16384);

                    if (array != null)
                    {
                        dlgSet.SetItemArray(5, array);
                    }
                }

                return dlgSet;
            } // ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)

            /// <summary>
            /// Only dialog items 0, 1 and 2 are written back, so items 3 and 5 travel from engine
            /// to dialog only. The result is a new set, not the one passed to ToDlgSet.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(this.engineSetId);

                if (dlgSet.ItemExist(0))
                {
                    engineSet.SetUInt(28672, 6, dlgSet.GetUInt(0));
                }

                if (dlgSet.ItemExist(1))
                {
                    engineSet.SetString(28674, dlgSet.GetString(1));
                }

                if (dlgSet.ItemExist(2))
                {
                    engineSet.SetUInt(28675, 8, dlgSet.GetUInt(2));
                }

                return engineSet;
            } // ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        };
    }; // class SaveHtmlOptionDlgActor : HslDlgActor
}; // namespace Hsl.Actor.File
