/*
 * Supplies a custom converter for an HslDlgActor dialog that sends a string and an item array from
 * the engine set to the dialog, but sends only the string back.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.Edit
{
    internal class SectionRenameDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog set id is fixed at 0 and the engine set id is the actor's SetId, both
            // captured once when the converter is created.
            return new SectionRenameDlgParameterSetConvert(0, SetId);
        }

        /// <summary>
        /// Both conversions build a new set each call, with the id given to the constructor, and
        /// copy only the keys listed.
        /// </summary>
        class SectionRenameDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public SectionRenameDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Engine key 16384 becomes dialog item 0 and the item array at 16385 becomes dialog
            /// item 1; no other engine values reach the dialog.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet set = new TalretecParameterSet(dlgSetId);
                set.SetString(0, engineSet.GetString(16384));

                TalretecParameterArray arr = engineSet.GetItemArray(16385);
                set.SetItemArray(1, arr);

                return set;
            }

            /// <summary>
            /// Only dialog item 0 goes back, to engine key 16384; the array in dialog item 1 is not
            /// returned, so changes to it never reach the engine.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet set = new TalretecParameterSet(engineSetId);
                set.SetString(16384, dlgSet.GetString(0));

                return set;
            }
        }
    }
}
