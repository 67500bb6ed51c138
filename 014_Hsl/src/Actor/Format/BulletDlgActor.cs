/*
 * Connects the bullet and numbering dialog to the engine's paragraph bullet settings. The actor
 * registers itself as the dialog's site and supplies a converter. The converter's ToDlgSet unpacks
 * the nested engine bullet set into flat dialog items: tab, one style index per tab, size, color,
 * paragraph shape, start number, typeface and code. ToEngineSet reads the tab the dialog reports
 * and rebuilds the nested bullet set from that tab's items. Style indexes are 1-based positions in
 * the static code tables, with 0 meaning none, so both directions share the same tables. The site
 * methods and several converter steps read the current frame and give empty results when it is
 * absent.
 */
using System;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class BulletDlgActor : HslDlgActor, ParagraphNumberDlg_HShow.IBulletDlgSite
    {
        /// <summary>
        /// Preset bullet codes in dialog order. The dialog's bullet style index is position + 1, 0
        /// means no bullet, and Length + 1 (8 here) marks a character outside the presets.
        /// </summary>
        private static int[] BulletStyleCodes = new int[] { 8226, 117, 167, 108, 118, 216, 252 };
        /// <summary>
        /// Preset numbering codes in dialog order. The numbering style index is position + 1, so
        /// code 33 at position 2 is index 3, and 0 means none or no match.
        /// </summary>
        private static int[] NumberingStyleCodes = new int[] { 1, 16, 33, 49, 2, 65, 81, 67, 51, 66, 50, 3, 0, 99, 35, 98, 34, 97, 116 };

        /// <summary>
        /// Index is 1-based. Indexes at or below 0 and indexes past the table length return
        /// null.
        /// </summary>
        public int? GetBulletCode(int index)
        {
            if (0 < index && index <= BulletStyleCodes.Length)
            {
                return BulletStyleCodes[index - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A null or empty typeface falls back to the face code in dialog item 17, which ToDlgSet
        /// fills from the engine's typeface. Otherwise the font helper turns the name into a face
        /// code, and that code is turned back into a face name. Returns an empty string when there
        /// is no current frame or font helper.
        /// </summary>
        public string GetFontName(string typeFace)
        {
            Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return string.Empty;
            }

            HslAppModule.HslTextFontHelper fontHelper = hslFrame.GetTextFontHelper();
            if (fontHelper == null)
            {
                return string.Empty;
            }


            int faceCode = 0;
            if (string.IsNullOrEmpty(typeFace))
            {
                faceCode = this.Dlg.Set.GetUInt(17);
            }
            else
            {
                faceCode = fontHelper.GetRegisterLanguageFontTypeface(typeFace);
            }
            return fontHelper.GetFaceName(faceCode);
        }

        /// <summary>
        /// Uses the same frame and helper checks as the string overload, but the caller already
        /// holds the face code.
        /// </summary>
        public string GetFontName(int faceCode)
        {
            Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return string.Empty;
            }

            HslAppModule.HslTextFontHelper fontHelper = hslFrame.GetTextFontHelper();
            if (fontHelper == null)
            {
                return string.Empty;
            }

            return fontHelper.GetFaceName(faceCode);
        }

        /// <summary>
        /// Returns IntPtr.Zero when there is no current frame or image manager; otherwise the
        /// frame's image manager supplies the pointer for the requested size.
        /// </summary>
        public nint GetBulletImagePtr(int width, int height)
        {
            Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return IntPtr.Zero;
            }

            HslAppModule.HslUIImageManager image = hslFrame.GetUIImageManager();
            if (image == null)
            {
                return IntPtr.Zero;
            }

            return image.GetBulletImagePtr(width, height);
        }

        /// <summary>
        /// Precondition: Dlg must be a ParagraphNumberDlg_HShow, because the as cast yields null
        /// for any other type and the site assignment then throws. The site is set before the
        /// converter is returned.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            (Dlg as ParagraphNumberDlg_HShow).DlgSite = this;
            // Dialog sets are built with id 0; the actor's SetId names the engine set, and
            // ActionId is used only for choosing the opening tab.
            return new BulletDlgParameterSetConverter(0, this.SetId, this.ActionId);
        }

        /// <summary>
        /// Dialog item layout shared by both directions: 0 tab; 1, 5 and 9 the bullet, numbering
        /// and picture style index; 8 start number; 12 size; 13 color; 14 paragraph shape; 15
        /// folded code; 16 raw code; 17 typeface; 18 a font name read back for custom characters.
        /// </summary>
        class BulletDlgParameterSetConverter : IParameterSetConverter
        {
            /// <summary>
            /// Exclusive upper bound for picture bullet codes that map to a dialog index, so codes
            /// 0 to 999 become indexes 1 to 1000.
            /// </summary>
            static int PictureBulletCount = 1000;

            /// <summary>
            /// The two set ids and the action id come from the actor. Only GetTabIndex reads
            /// actionId, where two specific values force the opening tab.
            /// </summary>
            int dlgSetId;
            int engineSetId;
            int actionId;

            /// <summary>
            /// Folds a code in 0xF020 to 0xF0FF down to its low byte by masking with 0x0FFF; e.g.
            /// 0xF0A7 becomes 0xA7 (167). Codes outside that range pass through unchanged.
            /// </summary>
            public static int UnicodeToWingdingsBulletCode(int code)
            {
                if (code >= 0xF020 && code <= 0xF0FF)
                {
                    return code & 0x0FFF;
                }
                return code;
            }

            /// <summary>
            /// Adds the 0xF000 prefix to codes below 0xFF, e.g. 167 becomes 0xF0A7. Codes of 0xFF
            /// and above are returned unchanged.
            /// </summary>
            public static int WingsBulletCodeToUnicode(int code)
            {
                if (code < 0xFF)
                {
                    return code | 0xF000;
                }
                return code;
            }

            public BulletDlgParameterSetConverter(int dlgSetId, int engineSetId, int actionId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.actionId = actionId;
            }

            /// <summary>
            /// Converter를 통해 UI에서 사용하는 Set 구하기
            /// </summary>
            /// <param name="engineSet">어플의 Set</param>
            /// <returns>UI의 Set</returns>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                // Every exit returns this set. When the nested bullet set, the frame, the UI
                // helper or the marker is missing, it comes back with no items.
                TalretecParameterSet dlgSet = new TalretecParameterSet(this.dlgSetId);

                TalretecParameterSet bulletSet = null;
                // The engine set nests the bullet settings under item 16389, and inside that
                // nested set item 16389 again holds the bullet type.
                if (engineSet.ItemExist(16389))
                {
                    bulletSet = engineSet.GetItemSet(16389);
                }

                if (bulletSet != null)
                {
                    Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
                    if (hslFrame == null)
                    {
                        return dlgSet;
                    }

                    HslAppModule.HslUIHelper uiHelper = hslFrame.GetUIHelper();
                    if (uiHelper == null)
                    {
                        return dlgSet;
                    }

                    // A frame without a marker also yields an empty dialog set.
                    if (hslFrame.GetMarker() == null)
                    {
                        return dlgSet;
                    }

                    // Tab index
                    int tabIndex = this.GetTabIndex(bulletSet);
                    dlgSet.SetUInt(0, 2, tabIndex);

                    // Size defaults to 100, and any stored value outside 25 to 400 is reset to 100
                    // (e.g. 500 becomes 100). A bullet type of 0 also forces 100 below.
                    int bulletSize = 100;
                    if (bulletSet.ItemExist(16387))
                    {
                        bulletSize = bulletSet.GetUInt(16387);
                        if (bulletSize < 25 ||
                            bulletSize > 400)
                        {
                            bulletSize = 100;
                        }
                    }

                    // Bullet type
                    int bulletType = -1;
                    if (bulletSet.ItemExist(16389))
                    {
                        bulletType = bulletSet.GetUInt(16389);
                        if (bulletType == 0)
                        {
                            bulletSize = 100;
                        }
                    }

                    dlgSet.SetUInt(12, 7, bulletSize);

                    // Color
                    TalretecParameterSet colorSet = bulletSet.GetItemSet(16386);
                    // The stored color is a text brush set. The helper extracts the color under
                    // item 16384 so the dialog gets a plain color; the engine-side methods wrap it
                    // back into a brush.
                    colorSet = ParameterSetUtil.GetColorFromTextBrush(colorSet, 16384);
                    dlgSet.SetItemSet(13, colorSet);

                    // 문단 모양
                    TalretecParameterSet ps = uiHelper.GetParameterSet(ParameterType.CurrentParaShape, -1, -1);
                    dlgSet.SetItemSet(14, ps);

                    // 글머리 시작 번호
                    int startN = 1;
                    if (bulletSet.ItemExist(16388))
                    {
                        startN = bulletSet.GetInt(16388);
                        // Start numbers outside 1 to 32767, e.g. 0 or 40000, fall back to 1.
                        if (startN < 1 || startN > 32767)
                        {
                            startN = 1;
                        }
                    }
                    dlgSet.SetInt(8, 3, startN);

                    // Wingding or 그림 글머리표이면 typeface를 알려준다.
                    int typeFace = -1;
                    if (bulletSet.ItemExist(16384))
                    {
                        // Item 17 is also the fallback that GetFontName(string) reads when given
                        // no typeface. It stays unset when the engine has no typeface.
                        typeFace = bulletSet.GetUInt(16384);

                        dlgSet.SetInt(17, 7, typeFace);
                    }

                    int bulletCode = 0;
                    if (bulletSet.ItemExist(16385))
                    {
                        bulletCode = bulletSet.GetUInt(16385);
                        // The raw code goes to item 16 only for a nonzero type, while item 15
                        // receives the folded code. For example, raw 0xF0A7 gives item 16 = 0xF0A7
                        // and item 15 = 167.
                        if (bulletType != 0)
                        {
                            dlgSet.SetUInt(16, 7, bulletCode);
                        }

                        bulletCode = UnicodeToWingdingsBulletCode(bulletCode);
                        dlgSet.SetInt(15, 7, bulletCode);
                    }

                    // Each index helper returns 0 unless the type belongs to its own tab, so at
                    // most one of the three indexes is nonzero. The folded code is what gets
                    // matched against the tables, and a missing code item leaves it 0.
                    int bulletIndex = GetBulletStyleIndex(bulletType, bulletCode);
                    int numberingIndex = GetNumberingStyleIndex(bulletType, bulletCode);
                    int pictureBulletStyleIndex = GetPictureBulletStyleIndex(bulletType, bulletCode);

                    dlgSet.SetUInt(1, 2, bulletIndex);
                    dlgSet.SetUInt(5, 2, numberingIndex);
                    dlgSet.SetUInt(9, 2, pictureBulletStyleIndex);
                }

                return dlgSet;
            }

            /// <summary>
            /// Converter를 통해 어플에서 사용하는 Set 구하기
            /// </summary>
            /// <param name="dlgSet">UI의 Set</param>
            /// <returns>어플의 Set</returns>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                // Only the tab reported in dialog item 0 is converted. For any other tab value, no
                // bullet fields are written, but the nested set is still attached under item
                // 16389.
                TalretecParameterSet engineSet = new TalretecParameterSet(this.engineSetId);
                TalretecParameterSet bulletSet;
                if (engineSet.ItemExist(16389))
                {
                    bulletSet = engineSet.GetItemSet(16389);
                }
                else
                {
                    bulletSet = new TalretecParameterSet(16389);
                }

                int activeTab = dlgSet.GetUInt(0);
                if (activeTab == 0)
                {
                    ToBulletDlgEngineSet(bulletSet, dlgSet);
                }
                else if (activeTab == 1)
                {
                    ToNumberingDlgEngineSet(bulletSet, dlgSet);
                }
                else if (activeTab == 2)
                {
                    ToPictureBulletDlgEngineSet(bulletSet, dlgSet);
                }

                engineSet.SetItemSet(16389, bulletSet);
                return engineSet;
            }

            /// <summary>
            /// BulletSet의 글머리표 여부와 문자코드를 참조하여 BulletTabIndex를 구한다.
            /// </summary>
            /// <param name="bulletset">TalretecParameterSet</param>
            /// <returns>BulletTAB index</returns>
            private int GetTabIndex(TalretecParameterSet bulletset)
            {
                // Action 33905 forces tab 0 and action 33906 forces tab 1. Any other action picks
                // the tab from the stored type: 32 gives 1, 48 gives 2, and any other or missing
                // type gives 0. These are the tab numbers ToEngineSet dispatches on.
                int nActiveTab = -1;
                if (actionId == 33905)
                {
                    nActiveTab = 0;
                }
                else if (actionId == 33906)
                {
                    nActiveTab = 1;
                }

                if (nActiveTab < 0)
                {
                    if (bulletset.ItemExist(16389))
                    {
                        switch (bulletset.GetUInt(16389))
                        {
                            case 32:
                                nActiveTab = 1;
                                break;
                            case 48:
                                nActiveTab = 2;
                                break;
                            default:
                                nActiveTab = 0;
                                break;
                        }
                    }
                    else
                    {
                        nActiveTab = 0;
                    }
                }

                return nActiveTab;
            }

            /// <summary>
            /// bulletType과 BulletCode를 이용하여 Style index를 구한다.
            /// </summary>
            /// <param name="bulletType">BulletType</param>
            /// <returns>Style index</returns>
            private int GetBulletStyleIndex(int bulletType, int bulletCode)
            {
                // Type 16 is matched against the bullet table: a code found at position i gives i
                // + 1 (e.g. 117 gives 2), and an unmatched code gives Length + 1 (8), which
                // ToBulletDlgEngineSet treats as a custom character. Every other type gives 0.
                int index = 0;
                if (bulletType == 0)
                {
                    return index;
                }
                else if (bulletType == 16)
                {
                    for (int i = 0; i < BulletStyleCodes.Length; ++i)
                    {
                        if (BulletStyleCodes[i] == bulletCode)
                        {
                            //한글은 '없음' 을 0으로 쓰지만, 웹은 '없음'에 해당하는 index를 배열에 사용
                            //따라서, 최소값을 넘겨줘야 한다
                            return i + 1;
                        }
                    }

                    return BulletStyleCodes.Length + 1;
                }
                return index;
            }

            /// <summary>
            /// Type 32 codes are looked up in the numbering table, e.g. 49 gives 4. An unmatched
            /// code or any other type gives 0, so an unlisted numbering code opens with no
            /// selection.
            /// </summary>
            private int GetNumberingStyleIndex(int bulletType, int bulletCode)
            {
                int index = 0;
                if (bulletType == 0)
                {
                    return index;
                }
                else if (bulletType == 32)
                {
                    for (int i = 0; i < NumberingStyleCodes.Length; ++i)
                    {
                        if (NumberingStyleCodes[i] == bulletCode)
                        {
                            return i + 1;
                        }
                    }
                }
                return index;
            }

            /// <summary>
            /// Type 48 codes 0 to 999 map to code + 1, e.g. code 5 gives index 6;
            /// ToPictureBulletDlgEngineSet subtracts the 1 again. Codes outside that range and all
            /// other types give 0.
            /// </summary>
            private int GetPictureBulletStyleIndex(int bulletType, int bulletCode)
            {
                int nIndex = 0;
                if (bulletType == 0)
                {
                    return nIndex;
                }
                else if (bulletType == 48)
                {
                    if (0 <= bulletCode && bulletCode < PictureBulletCount)
                    {
                        return bulletCode + 1;
                    }
                }

                return nIndex;
            }

            void ToBulletDlgEngineSet(TalretecParameterSet bulletSet, TalretecParameterSet dlgSet)
            {
                // For an index of 0 or below, only type 0 is written and size and color are
                // skipped.
                int selectedIndex = dlgSet.GetUInt(1);

                //EngineSet에게 필요한 정보는 BulletType, Size, Code, TypeFace, color
                //글 머리 없음
                if (selectedIndex <= 0)
                {
                    bulletSet.SetUInt(16389, 5, 0);
                    return;
                }

                const int noBullet = 0xFFFF;

                //Bullet Type
                {
                    // An index past the presets means a custom character: the code is taken from
                    // dialog item 15, and the font from item 18 when it is present. A code that
                    // ToDlgSet folded from the stored private-use form (item 16) gets its prefix back.
                    if (selectedIndex > BulletStyleCodes.Length)
                    {
                        int userCode = dlgSet.GetUInt(15);
                        // This test is true exactly when item 16 lies in 0xF020 to 0xF0FF. For
                        // example, item 16 = 0xF0A7 with item 15 = 167 stores 0xF0A7 as the code.
                        if (UnicodeToWingdingsBulletCode(dlgSet.GetUInt(16)) != dlgSet.GetUInt(16))
                        {
                            userCode = WingsBulletCodeToUnicode(userCode);
                        }
                        bulletSet.SetUInt(16389, 5,
                            16);
                        bulletSet.SetUInt(16385, 7,
                            userCode);
                        // The typeface is written only when item 18 holds a name. Without a frame
                        // or font helper, the method returns here before the size and color below
                        // are written.
                        if (dlgSet.ItemExist(18))
                        {
                            string fontName = dlgSet.GetString(18);
                            if (fontName != null)
                            {
                                Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
                                if (hslFrame == null)
                                {
                                    return;
                                }

                                HslAppModule.HslTextFontHelper fontHelper = hslFrame.GetTextFontHelper();
                                if (fontHelper == null)
                                {
                                    return;
                                }
                                int nFaceCode = fontHelper.GetRegisterLanguageFontTypeface(fontName);
                                bulletSet.SetInt(16384, 5, nFaceCode);
                            }
                        }
                    }
                    else if (selectedIndex >= -1 && 
                        selectedIndex <= BulletStyleCodes.Length)
                    {
                        // selectedIndex is between 1 and the table length here, so the lookup
                        // stays in range; e.g. index 3 selects the third table code.
                        int bulletCode = BulletStyleCodes[selectedIndex - 1];
                        if (bulletCode != noBullet)
                        {
                            bulletSet.SetUInt(16389, 5, 16);

                            // Without a frame or marker, the method returns before the size and
                            // color are written. Otherwise the bullet manager gets the preset code
                            // as a one-character string, picks a font id for it at the marker, and
                            // converts it to the stored code form.
                            Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
                            if (hslFrame == null)
                            {
                                return;
                            }

                            HslAppModule.HslMarker marker = hslFrame.GetMarker();
                            if (marker == null)
                            {
                                return;
                            }

                            char code = (char)bulletCode;

                            HslAppModule.HslTextBulletManager bulletMgr = new HslTextBulletManager();
                            if(bulletMgr == null)
                            {
                                return;
                            }

                            string strCode = code.ToString();
                            int fontID = bulletMgr.GetBulletLanguageFontID(marker, strCode);
                            bulletSet.SetUInt(16384, 5, fontID);
                            bulletCode = bulletMgr.GetSlideWingdingsBulletCodeToUnicode(strCode);
                            bulletSet.SetUInt(16385, 7, bulletCode);
                        }
                    }
                }

                //Bullet Size
                bulletSet.SetUInt(16387, 7,
                    dlgSet.GetUInt(12));

                //글머리 type이 PictureBullet이면 color정보 필요하지 않음
                TalretecParameterSet colorDlgSet = dlgSet.GetItemSet(13);
                // The dialog color is wrapped back into a text brush set and stored under item
                // 16386. This is the inverse of the extraction in ToDlgSet.
                TalretecParameterSet colorSet = ParameterSetUtil.ToTextBrushParameterSet(ParameterSetUtil.ToColorInfo(colorDlgSet), 616, 16384);
                bulletSet.SetItemSet(16386, colorSet);
            }


            /// <summary>
            /// Writes type 32 along with size, start number and color. The code is written only
            /// when the index falls inside the numbering table, so an index past the table leaves
            /// item 16385 unset.
            /// </summary>
            void ToNumberingDlgEngineSet(TalretecParameterSet bulletSet, TalretecParameterSet dlgSet)
            {
                int selectedIndex = dlgSet.GetUInt(5);

                //글 머리 없음
                if (selectedIndex <= 0)
                {
                    bulletSet.SetUInt(16389, 5, 0);
                    return;
                }

                if (selectedIndex > 0 &&
                    selectedIndex <= NumberingStyleCodes.Length)
                {
                    int bulletCode = NumberingStyleCodes[selectedIndex - 1];
                    bulletSet.SetUInt(16385, 7, bulletCode);
                }

                bulletSet.SetUInt(16387, 7, dlgSet.GetUInt(12));
                bulletSet.SetUInt(16388, 5, dlgSet.GetUInt(8));
                bulletSet.SetUInt(16389, 5, 32);

                TalretecParameterSet colorDlgSet = dlgSet.GetItemSet(13);
                TalretecParameterSet colorSet = ParameterSetUtil.ToTextBrushParameterSet(ParameterSetUtil.ToColorInfo(colorDlgSet), 616, 16384);
                bulletSet.SetItemSet(16386, colorSet);
            }

            /// <summary>
            /// The stored code is index - 1, the inverse of GetPictureBulletStyleIndex; e.g. index
            /// 6 stores code 5.
            /// </summary>
            void ToPictureBulletDlgEngineSet(TalretecParameterSet bulletSet, TalretecParameterSet dlgSet)
            {
                int selectedIndex = dlgSet.GetUInt(9);

                //그림 글 머리 없음
                if (selectedIndex <= 0)
                {
                    bulletSet.SetUInt(16389, 5, 0);
                    return;

                }


                bulletSet.SetUInt(16385, 7, selectedIndex - 1);
                bulletSet.SetUInt(16387, 7, dlgSet.GetUInt(12));

                bulletSet.SetUInt(16389, 5, 48);

                // Removing item 16386 means a picture bullet carries no color.
                if (bulletSet.ItemExist(16386))
                {
                    bulletSet.RemoveItem(16386);
                }
            }
        }
    }

    /// <summary>
    /// Both subclasses add no members. They behave exactly as BulletDlgActor, with the opening tab
    /// decided by their action id.
    /// </summary>
    class ParagraphBulletDlgActor : BulletDlgActor
    {
        public ParagraphBulletDlgActor()
        {
        }
    }

    class NumberBulletDlgActor : BulletDlgActor
    {
    }
}
