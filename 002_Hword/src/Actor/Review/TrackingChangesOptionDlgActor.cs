/*
 * Translates tracking-change option values between the engine's parameter set and the dialog's
 * parameter set, in both directions. HwordDlgActor obtains the converter from
 * OnCreateParameterSetConverter. ToDlgSet fills the dialog from engine items, and ToEngineSet
 * writes the dialog's choices back. Plain integer options are copied item by item between fixed
 * engine and dialog ids. Color options go through paired helpers that turn a per-user flag and a
 * color value into a list index plus a color, and back again.
 */
using System;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Actor.Review
{
    class TrackingChangesOptionDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TrackingChangesOptionDlgParameterSetConvert(0, this.SetId);
        }

        /// <summary>
        /// Built with dialog set id 0 and the actor's SetId as the engine set id. The two ids are
        /// used only to create the sets each direction returns.
        /// </summary>
        private class TrackingChangesOptionDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Passed in place of a per-user item id for a color option that has no per-user entry,
            /// which shifts its list indices down by one.
            /// </summary>
            private const int NoPerUserColor = -1;
            /// <summary>
            /// Color value that both directions compare against to pick the automatic entry in a
            /// color list.
            /// </summary>
            private const uint AutoColor = 0xFF000000;

            private int dlgSetId;
            private int engineSetId;

            public TrackingChangesOptionDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(this.dlgSetId);

                int value = 0;
                // An engine item that is missing becomes 0 in the dialog set rather than being
                // left out.
                if (engineSet.ItemExist(512))
                    value = engineSet.GetInt(512);
                dlgSet.SetInt(0, (int)HwordDefine.FrameParameterType.Int32, value);

                SetDlgColorInfo(engineSet, 514, 513, dlgSet, 1, 2);

                value = 0;
                if (engineSet.ItemExist(515))
                    value = engineSet.GetInt(515);
                dlgSet.SetInt(4, (int)HwordDefine.FrameParameterType.Int32, value);

                SetDlgColorInfo(engineSet, 517, 516, dlgSet, 5, 6);

                SetDlgColorInfo(engineSet, 519, 518, dlgSet, 8, 9);

                value = 0;
                if (engineSet.ItemExist(520))
                    value = engineSet.GetInt(520);
                dlgSet.SetInt(11, (int)HwordDefine.FrameParameterType.Int32, value);

                SetDlgColorInfo(engineSet, NoPerUserColor, 521, dlgSet, 12, 13);

                SetDlgColorInfo(engineSet, 523, 522, dlgSet, 16, 17);

                value = 0;
                if (engineSet.ItemExist(524))
                    value = engineSet.GetInt(524);
                dlgSet.SetInt(19, (int)HwordDefine.FrameParameterType.Int32, value);

                SetDlgColorInfo(engineSet, 526, 525, dlgSet, 20, 21);

                value = 0;
                if (engineSet.ItemExist(527))
                    value = engineSet.GetInt(527);
                dlgSet.SetInt(23, (int)HwordDefine.FrameParameterType.Int32, value);

                value = 0;
                if (engineSet.ItemExist(528))
                    value = engineSet.GetInt(528);
                dlgSet.SetInt(24, (int)HwordDefine.FrameParameterType.Int32, value);

                value = 0;
                if (engineSet.ItemExist(529))
                    value = engineSet.GetInt(529);
                dlgSet.SetInt(25, (int)HwordDefine.FrameParameterType.Int32, value);

                SetDlgColorInfo(engineSet, 531, 530, dlgSet, 26, 27);

                value = 0;
                if (engineSet.ItemExist(532))
                    value = engineSet.GetInt(532);
                dlgSet.SetInt(29, (int)HwordDefine.FrameParameterType.Int32, value);

                value = 0;
                if (engineSet.ItemExist(535))
                    value = engineSet.GetInt(535);
                // This dialog item is typed Int16, while ToEngineSet writes the engine item back
                // as Int32.
                dlgSet.SetInt(30, (int)HwordDefine.FrameParameterType.Int16, value);

                value = 0;
                if (engineSet.ItemExist(533))
                    value = engineSet.GetInt(533);
                dlgSet.SetInt(31, (int)HwordDefine.FrameParameterType.Int32, value);

                value = 0;
                if (engineSet.ItemExist(534))
                    value = engineSet.GetInt(534);
                dlgSet.SetInt(32, (int)HwordDefine.FrameParameterType.Int32, value);

                return dlgSet;
            }

            private void SetDlgColorInfo(TalretecParameterSet engineSet,
                                         int colorPerUserId,
                                         int colorId,
                                         TalretecParameterSet dlgSet,
                                         int colorListItemId,
                                         int colorItemId)
            {
                // Index 0 stands for the per-user choice and is kept when the engine set has an
                // item under colorPerUserId. Otherwise the color value decides: 1 for automatic, 2
                // for a custom color. A missing color item counts as automatic.
                int selectedIndex = 0;
                uint colorValue = AutoColor;
                if (!engineSet.ItemExist(colorPerUserId))
                {
                    if (engineSet.ItemExist(colorId))
                        colorValue = (uint)engineSet.GetInt(colorId);

                    if (colorValue == AutoColor)
                        selectedIndex = 1;   //auto color
                    else
                        selectedIndex = 2;   //custom color
                }

                //no per user color
                if (colorPerUserId == NoPerUserColor)
                {
                    // For an option without per-user color the index moves down one, so automatic
                    // becomes 0 and custom becomes 1.
                    selectedIndex--;
                }

                dlgSet.SetInt(colorListItemId, (int)FrameParameterType.Int32, selectedIndex);
                // The uint color passes through an int cast that keeps its bits.
                dlgSet.SetUInt(colorItemId, (int)FrameParameterType.UInt32, (int)colorValue);
            }

            /// <summary>
            /// Each dialog item is read with GetInt or GetUInt with no existence check, unlike the
            /// engine reads in ToDlgSet.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(this.engineSetId);

                engineSet.SetInt(512, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(0));

                SetEngineColorInfo(dlgSet, 1, 2, engineSet, 514, 513);

                engineSet.SetInt(515, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(4));

                SetEngineColorInfo(dlgSet, 5, 6, engineSet, 517, 516);

                SetEngineColorInfo(dlgSet, 8, 9, engineSet, 519, 518);

                engineSet.SetInt(520, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(11));

                SetEngineColorInfo(dlgSet, 12, 13, engineSet, NoPerUserColor, 521);

                SetEngineColorInfo(dlgSet, 16, 17, engineSet, 523, 522);

                engineSet.SetInt(524, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(19));

                SetEngineColorInfo(dlgSet, 20, 21, engineSet, 526, 525);

                engineSet.SetInt(527, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(23));

                engineSet.SetInt(528, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(24));

                int value = dlgSet.GetInt(25);
                engineSet.SetInt(529, (int)HwordDefine.FrameParameterType.Int32, value);
                dlgSet.SetInt(25, (int)HwordDefine.FrameParameterType.Int32, value);

                SetEngineColorInfo(dlgSet, 26, 27, engineSet, 531, 530);

                engineSet.SetInt(532, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(29));

                engineSet.SetInt(535, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(30));

                engineSet.SetInt(533, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(31));

                engineSet.SetInt(534, (int)HwordDefine.FrameParameterType.Int32, dlgSet.GetInt(32));

                return engineSet;
            }

            private void SetEngineColorInfo(TalretecParameterSet dlgSet,
                                         int colorListItemId,
                                         int colorItemId,
                                         TalretecParameterSet engineSet,
                                         int colorPerUserId,
                                         int colorId)
            {
                // Reverse of SetDlgColorInfo: index 0 on an option with a per-user item writes 1
                // to that item and returns without writing a color.
                int selectedIndex = dlgSet.GetInt(colorListItemId);
                uint colorValue = (uint)dlgSet.GetUInt(colorItemId);
                if (colorPerUserId != NoPerUserColor && selectedIndex == 0)
                {
                    engineSet.SetInt(colorPerUserId, (int)HwordDefine.FrameParameterType.Int32, 1);
                    return;
                }

                // A custom choice whose value equals AutoColor is stored as 0, so reading it back
                // gives index 2 again instead of automatic. For example, dialog index 2 with
                // 0xFF000000 goes out as 0, and ToDlgSet maps 0 back to custom.
                if (selectedIndex == 2 && colorValue == AutoColor)
                {
                    colorValue = 0;
                }

                engineSet.SetInt(colorId, (int)HwordDefine.FrameParameterType.Int32, (int)colorValue);
            }
        }
    }
}
