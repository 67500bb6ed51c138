/*
 * Gives the font, paragraph and combined font/paragraph dialogs one shared converter between the
 * engine's nested parameter sets and the dialog's flat set. ToDlgSet reads the text, page layout,
 * line spacing, theme font and bullet sub-sets from the engine set and writes them as numbered
 * dialog items. On the way it turns some engine encodings, such as a signed indent, a percentage
 * spacing and an inverted flag, into other dialog forms. ToEngineSet rebuilds fresh sub-sets from
 * those items and reverses the encodings, and OnUpdateEngineSet trims one of two exclusive text
 * items. The derived actors differ only in the tab number they pass to the constructor.
 */
using System.Text;

using System.Windows;

using TalretecParameterSetModule;

using Talretec.Controls;
using Talretec.Office.Dlg;

using Hsl.Define;
using Hsl.Dlg;

/////////////////////////////////////////////////////////////////////////////

namespace Hsl.Actor.Format
{
    class FontParaBaseActor : HslDlgActor
    {
        /// <summary>
        /// Tab number that ToDlgSet writes into dialog item 0. It is static, so the nested
        /// converter reads it without an actor reference, and each constructor call replaces the
        /// value for all instances.
        /// </summary>
        static private int m_tabNumber { get; set; }

        public FontParaBaseActor(int tabNumber)
        {
            m_tabNumber = tabNumber;
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new FontDlgParameterSetConvert(0, SetId);
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // Works on the text sub-set in place; when that sub-set is absent there is nothing to
            // trim.
            TalretecParameterSet _itemSet_para = engineSet.GetItemSet(16385);
            if (_itemSet_para == null) return;

            // When either of items 16390 and 16391 is nonzero, the other is dropped, and 16390 is
            // tested first. With both set to 1, 16391 is removed and the second test then fails;
            // with 16390 = 0 and 16391 = 2, the second test removes 16390.
            if (_itemSet_para.ItemExist(16390) && _itemSet_para.GetUInt(16390) != 0)
            {
                _itemSet_para.RemoveItem(16391);
            }

            if (_itemSet_para.ItemExist(16391) && _itemSet_para.GetUInt(16391) != 0)
            {
                _itemSet_para.RemoveItem(16390);
            }
        }

        private class FontDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public FontDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Builds the dialog set in this order: helper font parameters, theme font, bullet, tab
            /// number, text items, character spacing, sub-set 16389, then page layout and line
            /// spacing from sub-set 16384. A source item is copied only when it exists and has a
            /// valid type. Several dialog items get a fixed default when the engine item is absent.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                // Without a current frame or UI helper, an empty dialog set is returned before
                // engineSet is read, so even the tab number is not written.
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null) return new TalretecParameterSet(this.dlgSetId);
                HslAppModule.HslUIHelper helper = frame.GetUIHelper();
                if (helper == null) return new TalretecParameterSet(this.dlgSetId);

                TalretecParameterSet dlgSet = new TalretecParameterSet(this.dlgSetId);
                // Dialog item 26 receives the helper's HTEXTEDIT_FONT_PARA set, fetched with both
                // index arguments at -1; ToEngineSet never reads item 26 back.
                TalretecParameterSet text_Font_Set = helper.GetParameterSet(HslAppModule.ParameterType.HTEXTEDIT_FONT_PARA, -1, -1);
                dlgSet.SetItemSet(26, text_Font_Set);

                if (engineSet.ItemExist(16386))
                {
                    TalretecParameterSet themeFont = engineSet.GetItemSet(16386);
                    dlgSet.SetItemSet(27, themeFont);
                }

                if (engineSet.ItemExist(16387))
                {
                    TalretecParameterSet bullet = engineSet.GetItemSet(16387);
                    dlgSet.SetItemSet(28, bullet);
                    if (bullet != null)
                    {
                        // textProp is read from the bullet sub-set, but the existence test is made
                        // on engineSet's own item 16384, so item 29 is filled only when the engine
                        // set also carries that item.
                        if (engineSet.ItemExist(16384))
                        {
                            TalretecParameterSet textProp = bullet.GetItemSet(16384);
                            if (textProp != null)
                            {
                                dlgSet.SetItemSet(29, textProp);
                            }
                        }
                    }
                }

                //paraset의 항목을 가져와서 dlgSet으로 옮긴다
                TalretecParameterSet _paraSet = engineSet.GetItemSet(16385);

                dlgSet.SetUInt(0, 6, m_tabNumber);

                // Holds the size from item 16395, replaced by 16421 when that is present. It stays
                // 0 when the text sub-set or both items are missing, and that turns off the
                // width-based conversions of character and line spacing below.
                float width = 0.0f;
                if (_paraSet != null)
                {
                    TalretecParameterSet _defautSet = _paraSet.GetItemSet(16414);

                    if (_paraSet.ItemExist(16403) && _paraSet.GetItemType(16403) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetString(2, _paraSet.GetString(16403));

                    if (_paraSet.ItemExist(16402) && _paraSet.GetItemType(16402) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetString(3, _paraSet.GetString(16402));

                    if (_paraSet.ItemExist(16404) && _paraSet.GetItemType(16404) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetString(4, _paraSet.GetString(16404));

                    if (_paraSet.ItemExist(16395) && _paraSet.GetItemType(16395) != ItemType.ITEM_TYPE_INVALID)
                    {
                        width = _paraSet.GetFloat(16395);
                        dlgSet.SetFloat(1, 10, width);
                    }

                    // Item 16421 replaces width for the later conversions but is not copied to the
                    // dialog; dialog item 1 keeps the 16395 value.
                    if (_paraSet.ItemExist(16421) && _paraSet.GetItemType(16421) != ItemType.ITEM_TYPE_INVALID)
                        width = _paraSet.GetFloat(16421);

                    if (_paraSet.ItemExist(16413) && _paraSet.GetItemType(16413) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetFloat(7, 10, _paraSet.GetFloat(16413));

                    if (_paraSet.ItemExist(16385) && _paraSet.GetItemType(16385) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(8, 5, _paraSet.GetInt(16385));

                    if (_paraSet.ItemExist(16386) && _paraSet.GetItemType(16386) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(9, 5, _paraSet.GetInt(16386));

                    if (_paraSet.ItemExist(16388) && _paraSet.GetItemType(16388) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetUInt(10, 9, _paraSet.GetUInt(16388));

                    if (_paraSet.ItemExist(16394) && _paraSet.GetItemType(16394) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(11, 5, _paraSet.GetInt(16394));

                    if (_paraSet.ItemExist(16392) && _paraSet.GetItemType(16392) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(12, 5, _paraSet.GetInt(16392));

                    if (_paraSet.ItemExist(16389) && _paraSet.GetItemType(16389) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(13, 5, _paraSet.GetInt(16389));

                    if (_paraSet.ItemExist(16390) && _paraSet.GetItemType(16390) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(15, 5, _paraSet.GetInt(16390));

                    if (_paraSet.ItemExist(16391) && _paraSet.GetItemType(16391) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(16, 5, _paraSet.GetInt(16391));

                    if (_paraSet.ItemExist(16417) && _paraSet.GetItemType(16417) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetUInt(23, 9, _paraSet.GetInt(16417));

                    if (_paraSet.ItemExist(16418) && _paraSet.GetItemType(16418) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(25, 5, _paraSet.GetInt(16418));

                    if (_defautSet != null)
                    {
                        // Character spacing uses unit item 16384 and value item 16385 of sub-set
                        // 16414. When either item is missing the dialog gets 0; when both exist
                        // but one has an invalid type, item 5 is left unset.
                        if (_defautSet.ItemExist(16385) && _defautSet.ItemExist(16384))
                        {
                            if (_defautSet.GetItemType(16385) != ItemType.ITEM_TYPE_INVALID && _defautSet.GetItemType(16384) != ItemType.ITEM_TYPE_INVALID)
                            {
                                int nCharSpaceUnit = _defautSet.GetUInt(16384);
                                float fCharSpaceValue = _defautSet.GetFloat(16385);
                                // Unit 0 with a nonzero value in -80..80 and a known width is
                                // turned into value / 100 * width, then moved 0.05 further from
                                // zero. Value 10 with width 12 gives 1.2 + 0.05 = 1.25, and value
                                // -20 with width 10 gives -2.05. Any other unit or range passes
                                // the value through unchanged.
                                if (nCharSpaceUnit == 0 && fCharSpaceValue >= -80 && fCharSpaceValue <= 80 && fCharSpaceValue != 0.0 && width > 0)
                                {
                                    fCharSpaceValue = (float)(fCharSpaceValue / 100.0 * width);
                                    if (fCharSpaceValue < 0) fCharSpaceValue -= (float)0.05;
                                    else fCharSpaceValue += (float)0.05;
                                }
                                dlgSet.SetFloat(5, 10, fCharSpaceValue);
                            }
                        }
                        else dlgSet.SetFloat(5, 10, 0.0f);
                    }
                    // Item 16399 goes to dialog item 31, which ToEngineSet does not read back.
                    if (_paraSet.ItemExist(16399) && _paraSet.GetItemType(16399) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetString(31, _paraSet.GetString(16399));
                }

                TalretecParameterSet _lineSpa = engineSet.GetItemSet(16389);
                // spaVal keeps item 16405, also copied to dialog item 57, because the mode-0
                // line-spacing conversion further down subtracts it.
                int spaVal = 0;

                if (_lineSpa != null)
                {
                    if (_lineSpa.ItemExist(16385))
                        dlgSet.SetInt(55, 5, _lineSpa.GetInt(16385));
                    if (_lineSpa.ItemExist(16400))
                        dlgSet.SetInt(56, 5, _lineSpa.GetInt(16400));
                    if (_lineSpa.ItemExist(16405))
                    {
                        spaVal = _lineSpa.GetUInt(16405);
                        dlgSet.SetUInt(57, 9, spaVal);
                    }
                }

                // In the page sub-set, missing items 16388, 16387, 16395, 16394 and 16397 give
                // fixed dialog defaults of 0, 0, 1, 1 and 1. An item that is present but has an
                // invalid type leaves its dialog item unset.
                TalretecParameterSet _pageSet = engineSet.GetItemSet(16384);

                if (_pageSet != null)
                {
                    if (_pageSet.ItemExist(16385) && _pageSet.GetItemType(16385) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetInt(54, 5, _pageSet.GetInt(16385));

                    if (_pageSet.ItemExist(16388))
                    {
                        if (_pageSet.GetItemType(16388) != ItemType.ITEM_TYPE_INVALID)
                            dlgSet.SetFloat(48, 10, _pageSet.GetFloat(16388));
                    }
                    else dlgSet.SetFloat(48, 10, 0.0f);

                    if (_pageSet.ItemExist(16387))
                    {
                        if (_pageSet.GetItemType(16387) != ItemType.ITEM_TYPE_INVALID)
                        {
                            float fIndent = _pageSet.GetFloat(16387);
                            // The signed indent is split into a kind and a magnitude. A positive
                            // value gives kind 1, a negative one gives kind 2 with the sign
                            // dropped (-5 becomes kind 2 and value 5), and zero gives kind 0.
                            // ToEngineSet negates item 50 again when item 49 is 2.
                            if (fIndent > 0)
                                dlgSet.SetUInt(49, 9, 1);
                            else if (fIndent < 0)
                            {
                                dlgSet.SetUInt(49, 9, 2);
                                fIndent *= -1;
                            }
                            else
                                dlgSet.SetUInt(49, 9, 0);
                            dlgSet.SetFloat(50, 10, fIndent);
                        }
                    }
                    else dlgSet.SetUInt(49, 9, 0);

                    if (_pageSet.ItemExist(16395))
                    {
                        if (_pageSet.GetItemType(16395) != ItemType.ITEM_TYPE_INVALID)
                            dlgSet.SetUInt(51, 9, _pageSet.GetUInt(16395));
                    }
                    else dlgSet.SetUInt(51, 9, 1);

                    if (_pageSet.ItemExist(16393) && _pageSet.GetItemType(16393) != ItemType.ITEM_TYPE_INVALID)
                        dlgSet.SetUInt(53, 9, _pageSet.GetUInt(16393));

                    if (_pageSet.ItemExist(16394))
                    {
                        if (_pageSet.GetItemType(16394) != ItemType.ITEM_TYPE_INVALID)
                            dlgSet.SetUInt(52, 9, _pageSet.GetUInt(16394));
                    }
                    else dlgSet.SetUInt(52, 9, 1);

                    if (_pageSet.ItemExist(16397))
                    {
                        if (_pageSet.GetItemType(16397) != ItemType.ITEM_TYPE_INVALID)
                        {
                            // The flag is inverted: engine 1 becomes dialog 0, and any other value
                            // becomes 1. ToEngineSet writes 0 for dialog 1 and 1 otherwise, so an
                            // engine value of 1 or 0 survives a round trip unchanged.
                            if (_pageSet.GetUInt(16397) == 1)
                                dlgSet.SetUInt(43, 6, 0);
                            else dlgSet.SetUInt(43, 6, 1);
                        }
                    }
                    else dlgSet.SetUInt(43, 6, 1);

                    TalretecParameterSet _lineSpaceSet = _pageSet.GetItemSet(16390);
                    if (_lineSpaceSet != null)
                    {
                        TalretecParameterSet _userSpa = _lineSpaceSet.GetItemSet(16389);
                        // An item with an invalid type leaves the mode at -1, which matches
                        // neither mode branch below; a missing mode or missing value counts as 0
                        // instead.
                        int nLineMode = -1;
                        float fLineSpace = -1.0f;
                        if (_userSpa != null)
                        {
                            if (_userSpa.ItemExist(16384))
                            {
                                if (_userSpa.GetItemType(16384) != ItemType.ITEM_TYPE_INVALID)
                                {
                                    nLineMode = _userSpa.GetUInt(16384);
                                    dlgSet.SetUInt(44, 9, nLineMode);
                                }
                            }
                            else
                            {
                                nLineMode = 0;
                                dlgSet.SetUInt(44, 9, nLineMode);
                            }

                            if (_userSpa.ItemExist(16385))
                            {
                                if (_userSpa.GetItemType(16385) != ItemType.ITEM_TYPE_INVALID)
                                    fLineSpace = _userSpa.GetFloat(16385);
                            }
                            else fLineSpace = 0.0f;

                            // Only values at or above HTEXTEDIT_MINLINEGAP reach the dialog. In
                            // mode 0 the part above the gap is reduced by spaVal thousandths and
                            // divided by 100. With gap G, value G + 1.5 and spaVal 500, this gives
                            // (1500 - 500) / 1000 + G = G + 1.0, and item 45 gets 0.01. Mode 1
                            // copies the value as is; any other mode writes nothing.
                            if (fLineSpace >= HslDef.HTEXTEDIT_MINLINEGAP)
                            {
                                if (nLineMode == 0)
                                {
                                    if (spaVal != 0)
                                    {
                                        fLineSpace = (fLineSpace - HslDef.HTEXTEDIT_MINLINEGAP) * 1000;
                                        fLineSpace -= spaVal;
                                        fLineSpace = fLineSpace / 1000 + HslDef.HTEXTEDIT_MINLINEGAP;
                                    }
                                    float fValue = (fLineSpace - HslDef.HTEXTEDIT_MINLINEGAP) / 100;
                                    dlgSet.SetFloat(45, 10, fValue);
                                }
                                else if (nLineMode == 1)
                                    dlgSet.SetFloat(45, 10, fLineSpace);
                            }
                        }

                        // Value item 16385 and unit item 16387 of the line-spacing sub-set go to
                        // dialog items 46 and 58; a missing value item gives 0.
                        if (_lineSpaceSet.ItemExist(16385))
                        {
                            if (_lineSpaceSet.GetItemType(16385) != ItemType.ITEM_TYPE_INVALID)
                            {
                                float fOrgramLine = _lineSpaceSet.GetFloat(16385);
                                if (_lineSpaceSet.ItemExist(16387))
                                {
                                    int nlineUnit = _lineSpaceSet.GetUInt(16387);
                                    dlgSet.SetUInt(58, 9, nlineUnit);
                                    // Unit 1 with a known width is converted as 2460 * width /
                                    // 2048 * value / 100, and the unit is rewritten to 0, so width
                                    // 10 and value 2 give about 0.24. Unit 1 with no width keeps
                                    // unit 1 but writes no value.
                                    if (nlineUnit == 1)
                                    {
                                        if (width > 0)
                                        {
                                            fOrgramLine = 2460 * width / 2048 * fOrgramLine;
                                            dlgSet.SetFloat(46, 10, fOrgramLine / 100);
                                            dlgSet.SetUInt(58, 9, 0);
                                        }
                                    }
                                    else dlgSet.SetFloat(46, 10, fOrgramLine);
                                }
                                else dlgSet.SetFloat(46, 10, fOrgramLine);
                            }
                        }
                        else dlgSet.SetFloat(46, 10, 0.0f);

                        // Same conversion as above, applied to value item 16386, unit item 16388
                        // and dialog items 47 and 59.
                        if (_lineSpaceSet.ItemExist(16386))
                        {
                            if (_lineSpaceSet.GetItemType(16386) != ItemType.ITEM_TYPE_INVALID)
                            {
                                float fOrgramLine = _lineSpaceSet.GetFloat(16386);
                                if (_lineSpaceSet.ItemExist(16388))
                                {
                                    int nlineUnit = _lineSpaceSet.GetUInt(16388);
                                    dlgSet.SetUInt(59, 9, nlineUnit);
                                    if (nlineUnit == 1)
                                    {
                                        if (width > 0)
                                        {
                                            fOrgramLine = 2460 * width / 2048 * fOrgramLine;
                                            dlgSet.SetFloat(47, 10, fOrgramLine / 100);
                                            dlgSet.SetUInt(59, 9, 0);
                                        }
                                    }
                                    else dlgSet.SetFloat(47, 10, fOrgramLine);
                                }
                                else dlgSet.SetFloat(47, 10, fOrgramLine);
                            }
                        }
                        else dlgSet.SetFloat(47, 10, 0.0f);
                    }
                }

                return dlgSet;
            }

            /// <summary>
            /// Builds a new engine set from fresh sub-sets, so any item the dialog does not carry
            /// is absent from the result. The text (16385), page (16384) and 16389 sub-sets are
            /// always attached, even when empty. The theme-font and bullet sub-sets are attached
            /// only when dialog items 27 and 29 exist.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(this.engineSetId);

                if (dlgSet.ItemExist(27))
                {
                    TalretecParameterSet Set = dlgSet.GetItemSet(27);
                    engineSet.SetItemSet(16386, Set);
                }

                // Only the text-property part in item 29 is sent back, wrapped under 16384 in a
                // new set with id 643 and stored as 16387; the full bullet set in item 28 is not
                // read.
                if (dlgSet.ItemExist(29))
                {
                    TalretecParameterSet Set = dlgSet.GetItemSet(29);

                    TalretecParameterSet nSet = new TalretecParameterSet(643);
                    nSet.SetItemSet(16384, Set);
                    engineSet.SetItemSet(16387, nSet);
                }

                TalretecParameterSet _textSet = new TalretecParameterSet(619);
                TalretecParameterSet _spacingSet = new TalretecParameterSet(645);


                if (dlgSet.ItemExist(2))
                    _textSet.SetString(16403, dlgSet.GetString(2));
                if (dlgSet.ItemExist(3))
                    _textSet.SetString(16402, dlgSet.GetString(3));
                if (dlgSet.ItemExist(4))
                    _textSet.SetString(16404, dlgSet.GetString(4));

                if (dlgSet.ItemExist(1))
                    _textSet.SetFloat(16395, 10, dlgSet.GetFloat(1));

                if (dlgSet.ItemExist(7))
                    _textSet.SetFloat(16413, 10, dlgSet.GetFloat(7));

                if (dlgSet.ItemExist(8))
                    _textSet.SetInt(16385, 5, dlgSet.GetInt(8));
                if (dlgSet.ItemExist(9))
                    _textSet.SetInt(16386, 5, dlgSet.GetInt(9));

                if (dlgSet.ItemExist(10))
                    _textSet.SetUInt(16388, 9, dlgSet.GetUInt(10));
                if (dlgSet.ItemExist(11))
                    _textSet.SetInt(16394, 5, dlgSet.GetInt(11));
                // Dialog item 30 has no counterpart in ToDlgSet; it is only written into engine
                // item 16415 here.
                if (dlgSet.ItemExist(30))
                    _textSet.SetInt(16415, 5, dlgSet.GetInt(30));

                if (dlgSet.ItemExist(12))
                    _textSet.SetInt(16392, 5, dlgSet.GetInt(12));

                if (dlgSet.ItemExist(13))
                    _textSet.SetInt(16389, 5, dlgSet.GetInt(13));

                if (dlgSet.ItemExist(15))
                    _textSet.SetInt(16390, 5, dlgSet.GetInt(15));

                if (dlgSet.ItemExist(16))
                    _textSet.SetInt(16391, 5, dlgSet.GetInt(16));

                if (dlgSet.ItemExist(23))
                    _textSet.SetUInt(16417, 9, dlgSet.GetUInt(23));
                if (dlgSet.ItemExist(25))
                    _textSet.SetInt(16418, 5, dlgSet.GetInt(25));

                //문자 간격 (%)
                if (dlgSet.ItemExist(5))
                {
                    _spacingSet.SetUInt(16384, 9, 1);/* 백분율 */
                    _spacingSet.SetFloat(16385, 10, dlgSet.GetFloat(5));

                }

                // The dialog spacing is tagged with unit 1 whatever unit ToDlgSet read. When item
                // 5 is absent, the attached spacing sub-set is empty.
                _textSet.SetItemSet(16414, _spacingSet);
                engineSet.SetItemSet(16385, _textSet);

                TalretecParameterSet _pageSet = new TalretecParameterSet(624);

                if (dlgSet.ItemExist(54))
                    _pageSet.SetInt(16385, 5, dlgSet.GetInt(54));
                if (dlgSet.ItemExist(48))
                    _pageSet.SetFloat(16388, 10, dlgSet.GetFloat(48));

                // The indent is written only when magnitude item 50 exists; a missing kind item
                // counts as 0, so the value keeps its sign.
                if (dlgSet.ItemExist(50))
                {
                    float fIndent = dlgSet.GetFloat(50);
                    int nIndentType = 0;
                    if (dlgSet.ItemExist(49))
                        nIndentType = dlgSet.GetUInt(49);
                    if (nIndentType == 2)
                        fIndent *= -1;
                    _pageSet.SetFloat(16387, 10, fIndent);
                }

                if (dlgSet.ItemExist(51))
                    _pageSet.SetUInt(16395, 9, dlgSet.GetUInt(51));

                if (dlgSet.ItemExist(53))
                    _pageSet.SetUInt(16393, 9, dlgSet.GetUInt(53));

                if (dlgSet.ItemExist(52))
                    _pageSet.SetUInt(16394, 9, dlgSet.GetUInt(52));

                if (dlgSet.ItemExist(43) && dlgSet.GetUInt(43) == 1)
                    _pageSet.SetUInt(16397, 6, 0);
                else _pageSet.SetUInt(16397, 6, 1);

                TalretecParameterSet _lineSpaSet = new TalretecParameterSet(618);
                TalretecParameterSet _basicApillic = new TalretecParameterSet(645);

                // When item 44 is absent the mode stays 0, so item 45 then goes through the mode-0
                // conversion.
                int nApillySaveValue = 0;

                if (dlgSet.ItemExist(44))
                {
                    nApillySaveValue = dlgSet.GetUInt(44);
                    _basicApillic.SetUInt(16384, 9, nApillySaveValue);
                }

                if (dlgSet.ItemExist(45))
                {
                    if (nApillySaveValue == 0)
                    {
                        float fLineThicknessLatin = dlgSet.GetFloat(45);
                        int nSpaceLevel = dlgSet.GetUInt(57);
                        // Reverses the mode-0 conversion of ToDlgSet. Dialog 0.01 with gap G and
                        // item 57 = 500 gives 0.01 * 100 + G = G + 1.0, then (1000 + 500) / 1000 +
                        // G = G + 1.5, which is the original engine value.
                        float fValue = (float)(fLineThicknessLatin * 100 + HslDef.HTEXTEDIT_MINLINEGAP);

                        if (nSpaceLevel != 0)
                        {
                            fValue = (fValue - HslDef.HTEXTEDIT_MINLINEGAP) * 1000;
                            fValue += nSpaceLevel;
                            fValue = fValue / 1000 + HslDef.HTEXTEDIT_MINLINEGAP;
                        }

                        _basicApillic.SetFloat(16385, 10, fValue);
                    }
                    else _basicApillic.SetFloat(16385, 10, dlgSet.GetFloat(45));
                }
                // The mode/value sub-set is attached even when items 44 and 45 are both absent.
                _lineSpaSet.SetItemSet(16389, _basicApillic);

                if (dlgSet.ItemExist(46))
                {
                    // The unit defaults to 0, and the value goes back as given, with no inverse of
                    // the unit-1 conversion. ToDlgSet already rewrote the unit to 0 when it
                    // converted, so the pair still matches.
                    int UnitValue = 0;
                    if (dlgSet.ItemExist(58))
                        UnitValue = dlgSet.GetUInt(58);

                    _lineSpaSet.SetUInt(16387, 9, UnitValue);
                    _lineSpaSet.SetFloat(16385, 10, dlgSet.GetFloat(46));
                }
                if (dlgSet.ItemExist(47))
                {
                    int UnitValue = 0;
                    if (dlgSet.ItemExist(59))
                        UnitValue = dlgSet.GetUInt(59);

                    _lineSpaSet.SetUInt(16388, 9, UnitValue);
                    _lineSpaSet.SetFloat(16386, 10, dlgSet.GetFloat(47));
                }

                // This sub-set gets only dialog items 55 and 56; item 57 is used up by the
                // line-spacing calculation and is not written back as 16405.
                TalretecParameterSet _lineSpa = new TalretecParameterSet(629);

                if (dlgSet.ItemExist(55))
                    _lineSpa.SetInt(16385, 5, dlgSet.GetInt(55));
                if (dlgSet.ItemExist(56))
                    _lineSpa.SetInt(16400, 5, dlgSet.GetInt(56));

                _pageSet.SetItemSet(16390, _lineSpaSet);
                engineSet.SetItemSet(16384, _pageSet);
                engineSet.SetItemSet(16389, _lineSpa);

                return engineSet;
            }
        }
    }

    class FontParaDlgActor : FontParaBaseActor
    {
        public FontParaDlgActor() : base(0)
        {
        }
    }

    class FontDlgActor : FontParaBaseActor
    {
        public FontDlgActor() : base(0)
        {
        }
    }

    /// <summary>
    /// ParaDlgActor is the only variant that passes tab number 1; the other two pass 0.
    /// </summary>
    class ParaDlgActor : FontParaBaseActor
    {
        public ParaDlgActor() : base(1)
        {
        }
    }
}
