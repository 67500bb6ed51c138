/*
 * Converts parameters between the dialog set and the engine action set through a nested converter
 * that copies each item only when it exists in the source, and OnCreateParameterSetConverter
 * builds that converter with dialog set id 0 and the actor's SetId as engine set id.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hsl.Define;

namespace Hsl.Actor.Insert
{
    class DateTimeTextActor : HslDlgActor
	{
        private class DateTimeDlgParameterSetConverter : IParameterSetConverter
        {
            private int dlgSetId;

            private int engineSetId;
            public DateTimeDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            /// <summary>
            /// Only engine items 16384 and 16387 reach the dialog, as dialog items 0 and 5;
            /// anything missing from engineSet stays unset rather than defaulted.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet talretecParameterSet = new TalretecParameterSet(this.dlgSetId);
                if (engineSet.ItemExist(16384))
                {
                    talretecParameterSet.SetUInt(0, 4, engineSet.GetUInt(16384));
                }
                if (engineSet.ItemExist(16387))
                {
                    talretecParameterSet.SetUInt(5, 6, engineSet.GetUInt(16387));
                }
                return talretecParameterSet;
            }
            /// <summary>
            /// Dialog items 0, 1, 2 and 5 map to engine items 16384, 16385, 16386 and 16387, so
            /// items 1 and 2 go to the engine but ToDlgSet never fills them.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet talretecParameterSet = new TalretecParameterSet(this.engineSetId);
                if (dlgSet.ItemExist(0))
                {
                    talretecParameterSet.SetInt(16384, 4, dlgSet.GetInt(0));
                }
                if (dlgSet.ItemExist(1))
                {
                    talretecParameterSet.SetInt(16385, 4, dlgSet.GetInt(1));
                }
                if (dlgSet.ItemExist(2))
                {
                    talretecParameterSet.SetInt(16386, 4, dlgSet.GetInt(2));
                }
                if (dlgSet.ItemExist(5))
                {
                    // Item 5 is read as unsigned and cast to int; in an unchecked context a value
                    // above int.MaxValue becomes negative.
                    talretecParameterSet.SetInt(16387, 6, (int)dlgSet.GetUInt(5));
                }
                return talretecParameterSet;
            }
        }
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new DateTimeTextActor.DateTimeDlgParameterSetConverter(0, base.SetId);
        }
    }
}
