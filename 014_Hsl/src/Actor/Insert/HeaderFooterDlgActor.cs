/*
 * Converts header and footer settings between a flat dialog parameter set and an engine set that
 * nests three subsets under engine items 16384, 16385 and 16386, named slideSet, handoutSet and
 * noteSet here. ToDlgSet flattens the subsets into dialog item ranges and ToEngineSet rebuilds
 * them, so both methods must keep the same index pairs. The converter also carries one flag,
 * initActionData, from ToDlgSet to ToEngineSet on the same instance, so its value depends on
 * ToDlgSet having run first. OnInit gives the dialog a date and time helper the first time the
 * actor initialises.
 */
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Hsl.Dlg;

namespace Hsl.Actor.Insert
{
    class HeaderFooterDlgActor : HslDlgActor
    {
        private class HeaderFooterDlgParameterSetConverter : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;
            /// <summary>
            /// Starts at 0 and becomes 1 when ToDlgSet sees engine item 16392 equal to 1; nothing
            /// resets it, so once set it stays 1 for every later ToEngineSet on this instance.
            /// </summary>
            private int initActionData;
            public HeaderFooterDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            /// <summary>
            /// Each item is copied only when present in its source, with one exception per subset:
            /// item 16385 missing from an existing subset writes 0 to its dialog item. A null
            /// subset leaves its whole dialog range unset, and the top-level engine set feeds
            /// dialog items 0 and 14.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // Only the exact value 1 sets the flag; a missing item or any other value leaves
                // it as it was.
                if (engineSet.ItemExist(16392) && engineSet.GetUInt(16392) == 1)
                    initActionData = 1;

                TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = new TalretecParameterSetModule.TalretecParameterSet(this.dlgSetId);
                // Engine item 16391 goes only toward the dialog; ToEngineSet writes nothing back
                // from dialog item 0.
                if (engineSet.ItemExist(16391))
                {
                    talretecParameterSet.SetUInt(0, 6, engineSet.GetUInt(16391));
                }
                // The three subsets are fetched up front and each null result is handled as an
                // absent subset.
                TalretecParameterSetModule.TalretecParameterSet slideSet = engineSet.GetItemSet(16384);
                TalretecParameterSetModule.TalretecParameterSet handoutSet = engineSet.GetItemSet(16385);
                TalretecParameterSetModule.TalretecParameterSet noteSet = engineSet.GetItemSet(16386);
                // Slide items 16384 to 16388 map to dialog items 4 to 8, and 16389, 16392, 16393
                // and 16394 map to 10, 11, 12 and 13; for example 16387 lands in dialog item 7.
                if (slideSet != null)
                {
                    if (slideSet.ItemExist(16384))
                    {
                        talretecParameterSet.SetUInt(4, 6, slideSet.GetUInt(16384));
                    }
                    // With no item 16385, dialog item 5 is still written, as 0, so the dialog can
                    // read it whenever slideSet exists.
                    if (slideSet.ItemExist(16385))
                    {
                        talretecParameterSet.SetUInt(5, 8, slideSet.GetUInt(16385));
                    }
                    else
						talretecParameterSet.SetUInt(5, 8, 0);
						
                    if (slideSet.ItemExist(16387))
                    {
                        talretecParameterSet.SetUInt(7, 6, slideSet.GetUInt(16387));
                    }
                    if (slideSet.ItemExist(16386))
                    {
                        talretecParameterSet.SetUInt(6, 6, slideSet.GetUInt(16386));
                    }
                    if (slideSet.ItemExist(16388))
                    {
                        talretecParameterSet.SetUInt(8, 6, slideSet.GetUInt(16388));
                    }
                    if (slideSet.ItemExist(16389))
                    {
                        talretecParameterSet.SetString(10, slideSet.GetString(16389));
                    }
                    // The slide subset has no 16390 or 16391 mapping, unlike the handout and note
                    // subsets, so those items are neither shown nor written back for slides.
                    if (slideSet.ItemExist(16392))
                    {
                        talretecParameterSet.SetUInt(11, 6, slideSet.GetUInt(16392));
                    }
                    if (slideSet.ItemExist(16393))
                    {
                        talretecParameterSet.SetUInt(12, 6, slideSet.GetUInt(16393));
                    }
                    if (slideSet.ItemExist(16394))
                    {
                        talretecParameterSet.SetString(13, slideSet.GetString(16394));
                    }
                }
                // Handout items map by offset: 16384 + k goes to dialog item 15 + k for k up to 4
                // and to 16 + k from k = 5, skipping 20, so 16389 lands in 21 and 16394 in 26.
                if (handoutSet != null)
                {
                    if (handoutSet.ItemExist(16384))
                    {
                        talretecParameterSet.SetUInt(15, 6, handoutSet.GetUInt(16384));
                    }
                    // Dialog item 16 defaults to 0 when handoutSet lacks 16385, as in the slide
                    // range.
                    if (handoutSet.ItemExist(16385))
                    {
                        talretecParameterSet.SetUInt(16, 8, handoutSet.GetUInt(16385));
                    }
                    else
						talretecParameterSet.SetUInt(16, 8, 0);
						
                    if (handoutSet.ItemExist(16387))
                    {
                        talretecParameterSet.SetUInt(18, 6, handoutSet.GetUInt(16387));
                    }
                    if (handoutSet.ItemExist(16386))
                    {
                        talretecParameterSet.SetUInt(17, 6, handoutSet.GetUInt(16386));
                    }
                    if (handoutSet.ItemExist(16388))
                    {
                        talretecParameterSet.SetUInt(19, 6, handoutSet.GetUInt(16388));
                    }
                    if (handoutSet.ItemExist(16389))
                    {
                        talretecParameterSet.SetString(21, handoutSet.GetString(16389));
                    }
                    if (handoutSet.ItemExist(16390))
                    {
                        talretecParameterSet.SetUInt(22, 6, handoutSet.GetUInt(16390));
                    }
                    if (handoutSet.ItemExist(16391))
                    {
                        talretecParameterSet.SetString(23, handoutSet.GetString(16391));
                    }
                    if (handoutSet.ItemExist(16392))
                    {
                        talretecParameterSet.SetUInt(24, 6, handoutSet.GetUInt(16392));
                    }
                    if (handoutSet.ItemExist(16393))
                    {
                        talretecParameterSet.SetUInt(25, 6, handoutSet.GetUInt(16393));
                    }
                    if (handoutSet.ItemExist(16394))
                    {
                        talretecParameterSet.SetString(26, handoutSet.GetString(16394));
                    }
                }
                // Note items follow the handout layout shifted by 12: 16384 + k goes to 27 + k for
                // k up to 4 and to 28 + k from k = 5, skipping 32, so 16394 lands in 38.
                if (noteSet != null)
                {
                    if (noteSet.ItemExist(16384))
                    {
                        talretecParameterSet.SetUInt(27, 6, noteSet.GetUInt(16384));
                    }
                    // Dialog item 28 defaults to 0 when noteSet lacks 16385.
                    if (noteSet.ItemExist(16385))
                    {
                        talretecParameterSet.SetUInt(28, 8, noteSet.GetUInt(16385));
                    }
                    else
                        talretecParameterSet.SetUInt(28, 8, 0);
                    if (noteSet.ItemExist(16387))
                    {
                        talretecParameterSet.SetUInt(30, 6, noteSet.GetUInt(16387));
                    }
                    if (noteSet.ItemExist(16386))
                    {
                        talretecParameterSet.SetUInt(29, 6, noteSet.GetUInt(16386));
                    }
                    if (noteSet.ItemExist(16388))
                    {
                        talretecParameterSet.SetUInt(31, 6, noteSet.GetUInt(16388));
                    }
                    if (noteSet.ItemExist(16389))
                    {
                        talretecParameterSet.SetString(33, noteSet.GetString(16389));
                    }
                    if (noteSet.ItemExist(16390))
                    {
                        talretecParameterSet.SetUInt(34, 6, noteSet.GetUInt(16390));
                    }
                    if (noteSet.ItemExist(16391))
                    {
                        talretecParameterSet.SetString(35, noteSet.GetString(16391));
                    }
                    if (noteSet.ItemExist(16392))
                    {
                        talretecParameterSet.SetUInt(36, 6, noteSet.GetUInt(16392));
                    }
                    if (noteSet.ItemExist(16393))
                    {
                        talretecParameterSet.SetUInt(37, 6, noteSet.GetUInt(16393));
                    }
                    if (noteSet.ItemExist(16394))
                    {
                        talretecParameterSet.SetString(38, noteSet.GetString(16394));
                    }
                }
                // Engine item 16387 of the top-level set pairs with dialog item 14 in both
                // directions.
                if (engineSet.ItemExist(16387))
                {
                    talretecParameterSet.SetUInt(14, 6, engineSet.GetUInt(16387));
                }
                return talretecParameterSet;
            }
            /// <summary>
            /// Builds a new engine set with engineSetId and attaches all three subsets on every
            /// call, even when no dialog item reached one. Dialog items are copied only when
            /// present; the 0 defaults of ToDlgSet do not apply here.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = new TalretecParameterSetModule.TalretecParameterSet(this.engineSetId);
                // The flag is written first and unconditionally, so engine item 16392 is 0 unless
                // an earlier ToDlgSet on this converter saw it equal to 1.
                talretecParameterSet.SetUInt(16392, 6, initActionData);
                // All three subsets use set id 639, and their item ids match the ones ToDlgSet
                // reads.
                TalretecParameterSetModule.TalretecParameterSet slideSet = new TalretecParameterSetModule.TalretecParameterSet(639);
                TalretecParameterSetModule.TalretecParameterSet handoutSet = new TalretecParameterSetModule.TalretecParameterSet(639);
                TalretecParameterSetModule.TalretecParameterSet noteSet = new TalretecParameterSetModule.TalretecParameterSet(639);
                if (dlgSet.ItemExist(4))
                {
                    slideSet.SetUInt(16384, 6, dlgSet.GetUInt(4));
                }
                if (dlgSet.ItemExist(5))
                {
                    slideSet.SetUInt(16385, 8, dlgSet.GetUInt(5));
                }
                if (dlgSet.ItemExist(6))
                {
                    slideSet.SetUInt(16386, 6, dlgSet.GetUInt(6));
                }
                if (dlgSet.ItemExist(7))
                {
                    slideSet.SetUInt(16387, 6, dlgSet.GetUInt(7));
                }
                if (dlgSet.ItemExist(8))
                {
                    slideSet.SetUInt(16388, 6, dlgSet.GetUInt(8));
                }
                if (dlgSet.ItemExist(10))
                {
                    slideSet.SetString(16389, dlgSet.GetString(10));
                }
                if (dlgSet.ItemExist(11))
                {
                    slideSet.SetUInt(16392, 6, dlgSet.GetUInt(11));
                }
                if (dlgSet.ItemExist(12))
                {
                    slideSet.SetUInt(16393, 6, dlgSet.GetUInt(12));
                }
                if (dlgSet.ItemExist(13))
                {
                    slideSet.SetString(16394, dlgSet.GetString(13));
                }
                // The slide subset is attached after its items are filled; handoutSet and noteSet
                // follow the same order below.
                talretecParameterSet.SetItemSet(16384, slideSet);
                if (dlgSet.ItemExist(15))
                {
                    handoutSet.SetUInt(16384, 6, dlgSet.GetUInt(15));
                }
                if (dlgSet.ItemExist(16))
                {
                    handoutSet.SetUInt(16385, 8, dlgSet.GetUInt(16));
                }
                if (dlgSet.ItemExist(17))
                {
                    handoutSet.SetUInt(16386, 6, dlgSet.GetUInt(17));
                }
                if (dlgSet.ItemExist(18))
                {
                    handoutSet.SetUInt(16387, 6, dlgSet.GetUInt(18));
                }
                if (dlgSet.ItemExist(19))
                {
                    handoutSet.SetUInt(16388, 6, dlgSet.GetUInt(19));
                }
                if (dlgSet.ItemExist(21))
                {
                    handoutSet.SetString(16389, dlgSet.GetString(21));
                }
                if (dlgSet.ItemExist(22))
                {
                    handoutSet.SetUInt(16390, 6, dlgSet.GetUInt(22));
                }
                if (dlgSet.ItemExist(23))
                {
                    handoutSet.SetString(16391, dlgSet.GetString(23));
                }
                if (dlgSet.ItemExist(24))
                {
                    handoutSet.SetUInt(16392, 6, dlgSet.GetUInt(24));
                }
                if (dlgSet.ItemExist(25))
                {
                    handoutSet.SetUInt(16393, 6, dlgSet.GetUInt(25));
                }
                if (dlgSet.ItemExist(26))
                {
                    handoutSet.SetString(16394, dlgSet.GetString(26));
                }
                talretecParameterSet.SetItemSet(16385, handoutSet);
                if (dlgSet.ItemExist(27))
                {
                    noteSet.SetUInt(16384, 6, dlgSet.GetUInt(27));
                }
                if (dlgSet.ItemExist(28))
                {
                    noteSet.SetUInt(16385, 8, dlgSet.GetUInt(28));
                }
                if (dlgSet.ItemExist(29))
                {
                    noteSet.SetUInt(16386, 6, dlgSet.GetUInt(29));
                }
                if (dlgSet.ItemExist(30))
                {
                    noteSet.SetUInt(16387, 6, dlgSet.GetUInt(30));
                }
                if (dlgSet.ItemExist(31))
                {
                    noteSet.SetUInt(16388, 6, dlgSet.GetUInt(31));
                }
                if (dlgSet.ItemExist(33))
                {
                    noteSet.SetString(16389, dlgSet.GetString(33));
                }
                if (dlgSet.ItemExist(34))
                {
                    noteSet.SetUInt(16390, 6, dlgSet.GetUInt(34));
                }
                if (dlgSet.ItemExist(35))
                {
                    noteSet.SetString(16391, dlgSet.GetString(35));
                }
                if (dlgSet.ItemExist(36))
                {
                    noteSet.SetUInt(16392, 6, dlgSet.GetUInt(36));
                }
                if (dlgSet.ItemExist(37))
                {
                    noteSet.SetUInt(16393, 6, dlgSet.GetUInt(37));
                }
                if (dlgSet.ItemExist(38))
                {
                    noteSet.SetString(16394, dlgSet.GetString(38));
                }
                talretecParameterSet.SetItemSet(16386, noteSet);
                // Dialog item 14 returns to engine item 16387, completing the round trip begun in
                // ToDlgSet.
                if (dlgSet.ItemExist(14))
                {
                    talretecParameterSet.SetUInt(16387, 6, dlgSet.GetUInt(14));
                }
                // Dialog item 39 goes to engine item 16389 only; ToDlgSet never fills it, so it
                // reaches the engine only when the dialog itself sets it.
                if (dlgSet.ItemExist(39))
                {
                    talretecParameterSet.SetUInt(16389, 6, dlgSet.GetUInt(39));
                }
                return talretecParameterSet;
            }
        }
        /// <summary>
        /// The dialog set id is 0 and the engine set id is the actor's SetId; a new converter
        /// starts with initActionData at 0.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new HeaderFooterDlgParameterSetConverter(0, base.SetId);
        }
        /// <summary>
        /// hadInit is taken before base.OnInit runs, so the helper is assigned only when the actor
        /// was not initialised on entry, and later calls keep the existing one. A false result from
        /// base.OnInit stops the method before the dialog is touched.
        /// </summary>
        protected override bool OnInit(HslCommand command)
        {
            bool hadInit = IsInit;

            if (!base.OnInit(command))
            {
                return false;
            }

            // Dlg is cast to HeaderFooterDlg, so it must be that type here; any other type throws
            // InvalidCastException.
            if (hadInit == false)
            {
                ((HeaderFooterDlg)Dlg).DateTimeDlgUtilSite = new HslDateTimeDlgUtil();
                if (((HeaderFooterDlg)Dlg).DateTimeDlgUtilSite == null)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
