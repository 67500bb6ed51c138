/*
 * Translates table property values between the engine's parameter set and the property dialog's
 * set. ToDlgSet copies each engine item that exists into a dialog slot, and ToEngineSet copies
 * each existing dialog slot back. The two methods must stay mirror images: changing a slot on one
 * side needs the same change on the other. A few values shift by one between the sides, and some
 * engine values are cleared or defaulted from another slot: the position option, the page split
 * flag or the spacing type. The actor plugs the converter in through
 * OnCreateParameterSetConverter; its other overrides only call the base.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
namespace Hword.Actor.Table
{
    class TableObjectPropertyDlgActor : HwordDlgActor
    {
        class TableObjectPropertyDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId;
            int engineSetId;
            TableObjectPropertyDlgActor actor;

            public TableObjectPropertyDlgParameterSetConvert(int dlgSetId, int engineSetId, TableObjectPropertyDlgActor actor)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.actor = actor;
            }
            /// <summary>
            /// A missing engine item leaves its dialog slot unset rather than filled with a
            /// default. The second argument is 10 for every float and 5 for most integers, but 4
            /// for the slots of 554 and 557; ToEngineSet uses the same value for each pair.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                // Engine 522 and 523 go to dialog slots 0 and 1, and 512 to 514 go to slots 2 to 4
                // unchanged.
                if (engineSet.ItemExist(522))
                {
                    int value = engineSet.GetInt(522);
                    dlgSet.SetInt(0, 5, value);
                }
                if (engineSet.ItemExist(523))
                {
                    float value = engineSet.GetFloat(523);
                    dlgSet.SetFloat(1, 10, value);
                }
                if (engineSet.ItemExist(512))
                {
                    int value = engineSet.GetInt(512);
                    dlgSet.SetInt(2, 5, value);
                }
                if (engineSet.ItemExist(513))
                {
                    int value = engineSet.GetInt(513);
                    dlgSet.SetInt(3, 5, value);
                }
                if (engineSet.ItemExist(514))
                {
                    int value = engineSet.GetInt(514);
                    dlgSet.SetInt(4, 5, value);
                }
                // Engine 553 to 565 fill dialog slots 38 to 50, with the shifts and crossings
                // noted below.
                if (engineSet.ItemExist(553))
                {
                    int value = engineSet.GetInt(553);
                    dlgSet.SetInt(38, 5, value);
                }
                if (engineSet.ItemExist(554))
                {
                    int value = engineSet.GetInt(554);
                    dlgSet.SetInt(39, 4, value);
                }
                // Stored one lower in the dialog, so engine 3 shows as 2; ToEngineSet adds the one
                // back.
                if (engineSet.ItemExist(555))
                {
                    int value = engineSet.GetInt(555);
                    dlgSet.SetInt(40, 5, value - 1);
                }
                // Lowered by one only when positive, so 0 and negative values pass as is. On the
                // way back, -1 becomes 6 and any other value gains one.
                if (engineSet.ItemExist(556))
                {
                    int value = engineSet.GetInt(556);
                    if (value > 0)
                    {
                        value--;
                    }
                    dlgSet.SetInt(41, 5, value);
                }
                if (engineSet.ItemExist(557))
                {
                    int value = engineSet.GetInt(557);
                    dlgSet.SetInt(42, 4, value);
                }
                // Same minus-one shift as 555: engine 1 shows as 0.
                if (engineSet.ItemExist(558))
                {
                    int value = engineSet.GetInt(558);
                    dlgSet.SetInt(43, 5, value - 1);
                }
                if (engineSet.ItemExist(559))
                {
                    int value = engineSet.GetInt(559);
                    dlgSet.SetInt(44, 5, value);
                }
                // Engines 560, 562, 561 and 563 fill slots 45 to 48 in that order, so 561 and 562
                // are crossed; ToEngineSet crosses them back the same way.
                if (engineSet.ItemExist(560))
                {
                    float value = engineSet.GetFloat(560);
                    dlgSet.SetFloat(45, 10, value);
                }
                if (engineSet.ItemExist(562))
                {
                    float value = engineSet.GetFloat(562);
                    dlgSet.SetFloat(46, 10, value);
                }
                if (engineSet.ItemExist(561))
                {
                    float value = engineSet.GetFloat(561);
                    dlgSet.SetFloat(47, 10, value);
                }
                if (engineSet.ItemExist(563))
                {
                    float value = engineSet.GetFloat(563);
                    dlgSet.SetFloat(48, 10, value);
                }
                if (engineSet.ItemExist(564))
                {
                    int value = engineSet.GetInt(564);
                    dlgSet.SetInt(49, 5, value);
                }
                if (engineSet.ItemExist(565))
                {
                    int value = engineSet.GetInt(565);
                    dlgSet.SetInt(50, 5, value);
                }
                // Engines 515, 516, 517 and 518 land in slots 6, 8, 7 and 9, so 516 and 517 are
                // crossed; the reverse method undoes this.
                if (engineSet.ItemExist(517))
                {
                    float value = engineSet.GetFloat(517);
                    dlgSet.SetFloat(7, 10, value);
                }
                if (engineSet.ItemExist(515))
                {
                    float value = engineSet.GetFloat(515);
                    dlgSet.SetFloat(6, 10, value);
                }
                if (engineSet.ItemExist(518))
                {
                    float value = engineSet.GetFloat(518);
                    dlgSet.SetFloat(9, 10, value);
                }
                if (engineSet.ItemExist(516))
                {
                    float value = engineSet.GetFloat(516);
                    dlgSet.SetFloat(8, 10, value);
                }
                // Engines 519 to 521 fill slots 10 to 12; slot 12 is the position option that
                // ToEngineSet uses to decide slot 3.
                if (engineSet.ItemExist(519))
                {
                    int value = engineSet.GetInt(519);
                    dlgSet.SetInt(10, 5, value);
                }
                if (engineSet.ItemExist(520))
                {
                    int value = engineSet.GetInt(520);
                    dlgSet.SetInt(11, 5, value);
                }
                if (engineSet.ItemExist(521))
                {
                    int value = engineSet.GetInt(521);
                    dlgSet.SetInt(12, 5, value);
                }
                // Engines 526 and 527 fill slots 14 and 15; slot 14 is the page split flag that
                // controls 528 on the way back.
                if (engineSet.ItemExist(526))
                {
                    int value = engineSet.GetInt(526);
                    dlgSet.SetInt(14, 5, value);
                }
                if (engineSet.ItemExist(527))
                {
                    float value = engineSet.GetFloat(527);
                    dlgSet.SetFloat(15, 10, value);
                }
                // Lowered by one unless zero, so engine values 0 and 1 both show as 0.
                if (engineSet.ItemExist(528))
                {
                    int value = engineSet.GetInt(528);
                    if (value != 0)
                    {
                        value--;
                    }
                    dlgSet.SetInt(16, 5, value);
                }
                // Engines 529 to 531 fill slots 17 to 19 unchanged; ToEngineSet returns 17 and 18
                // to 529 and 530 but does not read slot 19.
                if (engineSet.ItemExist(529))
                {
                    int value = engineSet.GetInt(529);
                    dlgSet.SetInt(17, 5, value);
                }
                if (engineSet.ItemExist(531))
                {
                    int value = engineSet.GetInt(531);
                    dlgSet.SetInt(19, 5, value);
                }
                if (engineSet.ItemExist(530))
                {
                    int value = engineSet.GetInt(530);
                    dlgSet.SetInt(18, 5, value);
                }
                // Engine 537 is the spacing type in slot 22, and 538 its amount in slot 23.
                if (engineSet.ItemExist(537))
                {
                    int value = engineSet.GetInt(537);
                    dlgSet.SetInt(22, 5, value);
                }
                if (engineSet.ItemExist(538))
                {
                    float value = engineSet.GetFloat(538);
                    dlgSet.SetFloat(23, 10, value);
                }
                if (engineSet.ItemExist(540))
                {
                    int value = engineSet.GetInt(540);
                    dlgSet.SetInt(26, 5, value);
                }
                if (engineSet.ItemExist(541))
                {
                    float value = engineSet.GetFloat(541);
                    dlgSet.SetFloat(27, 10, value);
                }
                // Engines 543 to 546 fill slots 28 to 31 unchanged.
                if (engineSet.ItemExist(543))
                {
                    int value = engineSet.GetInt(543);
                    dlgSet.SetInt(28, 5, value);
                }
                if (engineSet.ItemExist(544))
                {
                    int value = engineSet.GetInt(544);
                    dlgSet.SetInt(29, 5, value);
                }
                if (engineSet.ItemExist(545))
                {
                    int value = engineSet.GetInt(545);
                    dlgSet.SetInt(30, 5, value);
                }
                if (engineSet.ItemExist(546))
                {
                    int value = engineSet.GetInt(546);
                    dlgSet.SetInt(31, 5, value);
                }
                // Engines 547, 549, 548 and 550 land in slots 32 to 35, so 548 and 549 are crossed
                // here and again in ToEngineSet.
                if (engineSet.ItemExist(547))
                {
                    float value = engineSet.GetFloat(547);
                    dlgSet.SetFloat(32, 10, value);
                }
                if (engineSet.ItemExist(549))
                {
                    float value = engineSet.GetFloat(549);
                    dlgSet.SetFloat(33, 10, value);
                }
                if (engineSet.ItemExist(548))
                {
                    float value = engineSet.GetFloat(548);
                    dlgSet.SetFloat(34, 10, value);
                }
                if (engineSet.ItemExist(550))
                {
                    float value = engineSet.GetFloat(550);
                    dlgSet.SetFloat(35, 10, value);
                }
                // Strings 551 and 552 are copied as they are; only the way back rewrites line
                // breaks in slot 37.
                if (engineSet.ItemExist(551))
                {
                    string value = engineSet.GetString(551);
                    dlgSet.SetString(36, value);
                }
                if (engineSet.ItemExist(552))
                {
                    string value = engineSet.GetString(552);
                    dlgSet.SetString(37, value);
                }
                return dlgSet;
            }
            /// <summary>
            /// The new engine set uses the id given at construction; a dialog slot that does not
            /// exist writes no engine item.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                if (dlgSet.ItemExist(0))
                {
                    int value = dlgSet.GetInt(0);
                    engineSet.SetInt(522, 5, value);
                }
                if (dlgSet.ItemExist(1))
                {
                    float value = dlgSet.GetFloat(1);
                    engineSet.SetFloat(523, 10, value);
                }
                if (dlgSet.ItemExist(2))
                {
                    int value = dlgSet.GetInt(2);
                    engineSet.SetInt(512, 5, value);
                }
                // The value in slot 3 is sent as 0 when it does not match the alignment. Position
                // option 0 needs alignment 0, and option 1 needs alignment 2. Example: option 1
                // with alignment 2 keeps the value, while option 1 with alignment 0 sends 0. Other
                // options always keep it.
                if (dlgSet.ItemExist(3))
                {
                    int tableAlignment = dlgSet.GetInt(2);
                    int positionOption = dlgSet.GetInt(12);
                    int value = dlgSet.GetInt(3);
                    if (positionOption == 0 && tableAlignment != 0)
                    {
                        value = 0;
                    }
                    else if (positionOption == 1 && tableAlignment != 2)
                    {
                        value = 0;
                    }
                    engineSet.SetInt(513, 5, value);
                }
                if (dlgSet.ItemExist(4))
                {
                    int value = dlgSet.GetInt(4);
                    engineSet.SetInt(514, 5, value);
                }

                // A dialog value of -1 is sent as 6; other values pass unchanged.
                if (dlgSet.ItemExist(38))
                {
                    int value = dlgSet.GetInt(38);
                    if (value == -1)
                    {
                        value = 6;
                    }
                    engineSet.SetInt(553, 5, value);
                }

                // Type 4 here and in slot 42 matches the type used for these items in ToDlgSet.
                if (dlgSet.ItemExist(39))
                {
                    int value = dlgSet.GetInt(39);
                    engineSet.SetInt(554, 4, value);
                }
                // Adds back the one removed in ToDlgSet, so dialog 2 becomes engine 3.
                if (dlgSet.ItemExist(40))
                {
                    int value = dlgSet.GetInt(40);
                    engineSet.SetInt(555, 5, value + 1);
                }
                // Dialog 0 becomes 1, dialog 4 becomes 5, and -1 becomes 6.
                if (dlgSet.ItemExist(41))
                {
                    int value = dlgSet.GetInt(41);
                    if (value != -1)
                    {
                        value++;
                    }
                    else
                    {
                        value = 6;
                    }
                    engineSet.SetInt(556, 5, value);
                }
                if (dlgSet.ItemExist(42))
                {
                    int value = dlgSet.GetInt(42);
                    engineSet.SetInt(557, 4, value);
                }
                if (dlgSet.ItemExist(43))
                {
                    // Same plus-one shift as slot 40: dialog 0 becomes engine 1.
                    int value = dlgSet.GetInt(43);
                    engineSet.SetInt(558, 5, value + 1);
                }
                if (dlgSet.ItemExist(44))
                {
                    int value = dlgSet.GetInt(44);
                    engineSet.SetInt(559, 5, value);
                }
                if (dlgSet.ItemExist(45))
                {
                    float value = dlgSet.GetFloat(45);
                    engineSet.SetFloat(560, 10, value);
                }
                // Slots 46 and 47 go back to 562 and 561, reversing the crossing made in ToDlgSet.
                if (dlgSet.ItemExist(46))
                {
                    float value = dlgSet.GetFloat(46);
                    engineSet.SetFloat(562, 10, value);
                }
                if (dlgSet.ItemExist(47))
                {
                    float value = dlgSet.GetFloat(47);
                    engineSet.SetFloat(561, 10, value);
                }
                if (dlgSet.ItemExist(48))
                {
                    float value = dlgSet.GetFloat(48);
                    engineSet.SetFloat(563, 10, value);
                }
                if (dlgSet.ItemExist(49))
                {
                    int value = dlgSet.GetInt(49);
                    engineSet.SetInt(564, 5, value);
                }
                if (dlgSet.ItemExist(50))
                {
                    int value = dlgSet.GetInt(50);
                    engineSet.SetInt(565, 5, value);
                }
                // Slots 7, 6, 9 and 8 go back to 517, 515, 518 and 516, undoing the crossing of
                // 516 and 517.
                if (dlgSet.ItemExist(7))
                {
                    float value = dlgSet.GetFloat(7);
                    engineSet.SetFloat(517, 10, value);
                }
                if (dlgSet.ItemExist(6))
                {
                    float value = dlgSet.GetFloat(6);
                    engineSet.SetFloat(515, 10, value);
                }
                if (dlgSet.ItemExist(9))
                {
                    float value = dlgSet.GetFloat(9);
                    engineSet.SetFloat(518, 10, value);
                }
                if (dlgSet.ItemExist(8))
                {
                    float value = dlgSet.GetFloat(8);
                    engineSet.SetFloat(516, 10, value);
                }
                if (dlgSet.ItemExist(10))
                {
                    int value = dlgSet.GetInt(10);
                    engineSet.SetInt(519, 5, value);
                }
                if (dlgSet.ItemExist(11))
                {
                    int value = dlgSet.GetInt(11);
                    engineSet.SetInt(520, 5, value);
                }
                if (dlgSet.ItemExist(12))
                {
                    int value = dlgSet.GetInt(12);
                    engineSet.SetInt(521, 5, value);
                }
                // Stays 0 when slot 14 is missing, which also forces 528 to 0 below; this block
                // must run before the slot-16 block.
                int pageSplit = 0;
                if (dlgSet.ItemExist(14))
                {
                    pageSplit = dlgSet.GetInt(14);
                    engineSet.SetInt(526, 5, pageSplit);
                }
                if (dlgSet.ItemExist(15))
                {
                    float value = dlgSet.GetFloat(15);
                    engineSet.SetFloat(527, 10, value);
                }
                // Page split 0 sends 0; otherwise the value gains one, so dialog 2 becomes 3,
                // mirroring the decrement in ToDlgSet.
                if (dlgSet.ItemExist(16))
                {
                    int value = dlgSet.GetInt(16);
                    if (pageSplit == 0)
                    {
                        value = 0;
                    }
                    else
                    {
                        value++;
                    }
                    engineSet.SetInt(528, 5, value);
                }
                // Slot 19 is not carried back, so engine item 531 is not written from here.
                if (dlgSet.ItemExist(17))
                {
                    int value = dlgSet.GetInt(17);
                    engineSet.SetInt(529, 5, value);
                }
                if (dlgSet.ItemExist(18))
                {
                    int value = dlgSet.GetInt(18);
                    engineSet.SetInt(530, 5, value);
                }
                if (dlgSet.ItemExist(22))
                {
                    int value = dlgSet.GetInt(22);
                    engineSet.SetInt(537, 5, value);
                }
                // Read from the engine set being built, so it holds slot 22's value only when that
                // slot existed; the block above must stay first.
                int spacingType = engineSet.GetInt(537);
                // Spacing type 0 sends 0 for 538 whatever slot 23 holds; any other type passes
                // slot 23 through.
                if (dlgSet.ItemExist(23))
                {
                    if (spacingType == 0)
                    {
                        engineSet.SetFloat(538, 10, 0f);
                    }
                    else
                    {
                        float value = dlgSet.GetFloat(23);
                        engineSet.SetFloat(538, 10, value);
                    }
                }
                if (dlgSet.ItemExist(26))
                {
                    int value = dlgSet.GetInt(26);
                    engineSet.SetInt(540, 5, value);
                }
                if (dlgSet.ItemExist(27))
                {
                    float value = dlgSet.GetFloat(27);
                    engineSet.SetFloat(541, 10, value);
                }
                if (dlgSet.ItemExist(28))
                {
                    int value = dlgSet.GetInt(28);
                    engineSet.SetInt(543, 5, value);
                }
                if (dlgSet.ItemExist(29))
                {
                    int value = dlgSet.GetInt(29);
                    engineSet.SetInt(544, 5, value);
                }
                if (dlgSet.ItemExist(30))
                {
                    int value = dlgSet.GetInt(30);
                    engineSet.SetInt(545, 5, value);
                }
                if (dlgSet.ItemExist(31))
                {
                    int value = dlgSet.GetInt(31);
                    engineSet.SetInt(546, 5, value);
                }
                if (dlgSet.ItemExist(32))
                {
                    float value = dlgSet.GetFloat(32);
                    engineSet.SetFloat(547, 10, value);
                }
                if (dlgSet.ItemExist(33))
                {
                    float value = dlgSet.GetFloat(33);
                    engineSet.SetFloat(549, 10, value);
                }
                // Slots 33 and 34 go back to 549 and 548, undoing the crossing.
                if (dlgSet.ItemExist(34))
                {
                    float value = dlgSet.GetFloat(34);
                    engineSet.SetFloat(548, 10, value);
                }
                if (dlgSet.ItemExist(35))
                {
                    float value = dlgSet.GetFloat(35);
                    engineSet.SetFloat(550, 10, value);
                }
                if (dlgSet.ItemExist(36))
                {
                    string value = dlgSet.GetString(36);
                    engineSet.SetString(551, value);
                }
                // CR LF pairs in slot 37 become single line feeds before reaching 552: "a\r\nb"
                // becomes "a\nb". Text without CR LF passes unchanged.
                if (dlgSet.ItemExist(37))
                {
                    string value = dlgSet.GetString(37);
                    string crlf = "\r\n";
                    string lf = "\n";
                    if (value.IndexOf(crlf, 0) != -1)
                    {
                        value = value.Replace(crlf, lf);
                    }
                    engineSet.SetString(552, value);
                }
                return engineSet;
            }
        }
        /// <summary>
        /// Dialog set id 0 and SetId for the engine side, the same pattern as the other dialog
        /// actors here; the actor passes itself to the converter.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TableObjectPropertyDlgParameterSetConvert(0, SetId, this);
        }

        /// <summary>
        /// These overrides only forward to the base class and add no behaviour of their own.
        /// </summary>
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            return base.OnPopup(ref engineSet);
        }

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            base.OnUpdateDlgSet(dlgSet);
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            base.OnUpdateEngineSet(engineSet);
        }
        protected override bool OnInit(HwordCommand command)
        {
            return base.OnInit(command);
        }
    }
}
