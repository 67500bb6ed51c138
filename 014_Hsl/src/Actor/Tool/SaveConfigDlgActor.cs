/*
 * Dialog actor for the save settings alone. Its converter maps the save sub-set at engine key
 * 16385 onto dialog keys 0, 1 and 4–13, and back. ToDlgSet returns null for a null engine set and
 * leaves the dialog set empty when the sub-set is missing. ToEngineSet always builds a new sub-set
 * with id 558, fills every key from the dialog set, and stores it under engine key 16385.
 */
using Hsl.Dlg;

namespace Hsl.Actor.Tool
{
    class SaveConfigDlgActor : HslDlgActor
    {
        public SaveConfigDlgActor()
        {
        }

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog set id is fixed at 0, and the engine set id is this actor's SetId.
            return new SaveConfigDlgParameterSetConvert(0, SetId);
        }
        class SaveConfigDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public SaveConfigDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                if (engineSet == null)
                {
                    return null;
                }

                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);//다이얼로그의 셋
                TalretecParameterSetModule.TalretecParameterSet editSet = engineSet.GetItemSet(16385);//에디트라는것을 확인함
                if (editSet != null)
                {//1번부터 12번까지 설정하는 거
                    dlgSet.SetUInt(0, 6, editSet.GetUInt(16389));
                    dlgSet.SetString(1, editSet.GetString(16397));
                    dlgSet.SetUInt(4, 6, editSet.GetUInt(16390));
                    dlgSet.SetUInt(5, 6, editSet.GetUInt(16391));
                    dlgSet.SetUInt(6, 6, editSet.GetUInt(16395));
                    dlgSet.SetUInt(12, 6, editSet.GetUInt(16399));
                    dlgSet.SetUInt(13, 6, editSet.GetUInt(16400));
                    dlgSet.SetUInt(7, 9, editSet.GetUInt(16394));
                    dlgSet.SetUInt(8, 6, editSet.GetUInt(16384));
                    dlgSet.SetUInt(10, 6, editSet.GetUInt(16386));
                    dlgSet.SetUInt(9, 8, editSet.GetUInt(16385));
                    dlgSet.SetUInt(11, 8, editSet.GetUInt(16387));
                }

                return dlgSet;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);

                // A new sub-set with fixed id 558 is stored under engine key 16385 below, whatever
                // the dialog set contains.
                TalretecParameterSetModule.TalretecParameterSet pSetEdit = new TalretecParameterSetModule.TalretecParameterSet(558);

                pSetEdit.SetUInt(16389, 6, dlgSet.GetUInt(0));
                // The backup location at key 1 is kept only while flag key 0 is nonzero; otherwise
                // an empty string is stored, which clears any earlier location.
                if (dlgSet.GetUInt(0) != 0)
                {
                    pSetEdit.SetString(16397, dlgSet.GetString(1));
                }
                else
                {
                    pSetEdit.SetString(16397, "");
                }
                pSetEdit.SetUInt(16390, 6, dlgSet.GetUInt(4));
                pSetEdit.SetUInt(16391, 6, dlgSet.GetUInt(5));
                pSetEdit.SetUInt(16395, 6, dlgSet.GetUInt(6));
                pSetEdit.SetUInt(16399, 6, dlgSet.GetUInt(12));
                pSetEdit.SetUInt(16400, 6, dlgSet.GetUInt(13));
                pSetEdit.SetUInt(16394, 9, dlgSet.GetUInt(7));
                pSetEdit.SetUInt(16384, 6, dlgSet.GetUInt(8));
                pSetEdit.SetUInt(16386, 6, dlgSet.GetUInt(10));
                pSetEdit.SetUInt(16385, 8, dlgSet.GetUInt(9));
                pSetEdit.SetUInt(16387, 8, dlgSet.GetUInt(11));
                
                engineSet.SetItemSet(16385, pSetEdit);

                return engineSet;
            }
        }
    }
}
