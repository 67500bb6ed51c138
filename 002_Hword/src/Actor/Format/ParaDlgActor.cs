/*
 * Backs the paragraph dialog: a converter translates paragraph formatting between the engine's
 * parameter set and the dialog's, and the actor wires it in. ToDlgSet and ToEngineSet each build a
 * fresh set and call three helpers in the same order: alignment, outline, indents, spacing and
 * grid first, then pagination flags, then typography and visibility flags. Most items are copied
 * only when present. Indents unpack a precision bit, a character-unit bit and a signed 16-bit
 * amount. Line spacing folds a rule and an amount into a preset choice, and hidden text is
 * inverted. OnInit subscribes the dialog's ToEngineSet event to a forwarding method.
 */
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Engine;
using Hword.Dlg;
using HwordDefine;
using HwordDefine.DlgDef;

namespace Hword.Actor.Format
{
    /// <summary>
    /// 段落对话框
    /// </summary>
    class ParaDlgActor : HwordDlgActor
    {
        /// <summary>
        /// 对话框初始操作
        /// </summary>
        /// <param name="command">命令执行的入口参数</param>
        /// <returns>初始化成功标志</returns>
        protected override bool OnInit(HwordCommand command)
        {
            // Base initialization comes first and its result is returned unchanged. The ParaDlg
            // cast and subscription follow it regardless of that result.
            bool result = base.OnInit(command);
            ((ParaDlg)Dlg).ToEngineSet += ToEngineSet;
            return result;
        }

        /// <summary>
        /// 引擎参数转换
        /// </summary>
        /// <param name="set">对话框需要转换的参数</param>
        /// <returns>转换后的引擎参数</returns>
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            // Returns null to the dialog when no converter has been created.
            if (ParameterSetConverter != null)
            {
                return ParameterSetConverter.ToEngineSet(dlgSet);
            }
            return null;
        }

        /// <summary>
        /// 提供引擎参数和对话框参数的转化接口
        /// </summary>
        /// <returns>对话框参数转化对象</returns>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Dialog-side sets get id 0, and engine-side sets carry this actor's SetId.
            return new ParaDlgParameterSetConvert(0, SetId);
        }

        /// <summary>
        /// 引擎参数和对话框参数的转化
        /// </summary>
        /// <returns>引擎参数和对话框参数的转化完成返回true</returns>
        private class ParaDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Ids stamped on the new dialog-side and engine-side sets built by ToDlgSet and
            /// ToEngineSet.
            /// </summary>
            private int dlgSetId;
            private int engineSetId;

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="dlgSetId">对话框参数id</param>
            /// <param name="engineSetId">引擎参数id</param>
            public ParaDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// 转换为对话框参数
            /// </summary>
            /// <param name="engineSet"></param>
            /// <returns></returns>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                // All three helpers write into the same new dlgSet. None of them reassigns its ref
                // parameters, so the returned set is the one created above.
                ToDlgSetParagraph(ref engineSet, ref dlgSet);
                ToDlgSetParagraphDevide(ref engineSet, ref dlgSet);
                ToDlgSetParagraphForbidden(ref engineSet, ref dlgSet);
                return dlgSet;
            }

            /// <summary>
            /// 转换为引擎参数
            /// </summary>
            /// <param name="dlgSet"></param>
            /// <returns></returns>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                // Mirrors ToDlgSet: the three helpers fill the same new engineSet in the same
                // order.
                ToEngineSetParagraph(ref engineSet, ref dlgSet);
                ToEngineSetParagraphDevide(ref engineSet, ref dlgSet);
                ToEngineSetParagraphForbidden(ref engineSet, ref dlgSet);
                return engineSet;
            }

            #region 转换为对话框参数

            /// <summary>
            /// 转换段落参数
            /// </summary>
            /// <returns></returns>
            private void ToDlgSetParagraph(ref TalretecParameterSet engineSet, ref TalretecParameterSet dlgSet)
            {
                // Reads each engine paragraph item and writes the dialog counterpart, mostly only
                // when the engine item exists. The outline level and keep-next entries are always
                // written, with -1 marking a missing value. The line-spacing pair is written when
                // either its rule or its amount is present.
                int levelValue;
                int lineLevelValue;
                int resultID;

                if (engineSet.ItemExist(PsID.ID_JC))
                {
                    HwordCoreDef.JCValue align = (HwordCoreDef.JCValue)engineSet.GetInt(PsID.ID_JC);
                    // Engine alignments outside the six handled values leave alignID at -1. In
                    // that case no dialog alignment item is written, and the dialog keeps whatever
                    // default it has.
                    int alignID = -1;
                    switch (align)
                    {
                        case HwordCoreDef.JCValue.JC_LEFT:
                            alignID = (int)ParaDlgActor.alignID.ALIGNMENTLEFT;
                            break;
                        case HwordCoreDef.JCValue.JC_CENTER:
                            alignID = (int)ParaDlgActor.alignID.ALIGNMENTCENTER;
                            break;
                        case HwordCoreDef.JCValue.JC_RIGHT:
                            alignID = (int)ParaDlgActor.alignID.ALIGNMENTRIGHT;
                            break;
                        case HwordCoreDef.JCValue.JC_BOTH:
                            alignID = (int)ParaDlgActor.alignID.ALIGNMENTJUSTIFY;
                            break;
                        case HwordCoreDef.JCValue.JC_DISTRIBUTE:
                            alignID = (int)ParaDlgActor.alignID.ALIGNMENTDISTRIBUTE;
                            break;
                        case HwordCoreDef.JCValue.JC_THAI_DISTRIBUTE:
                            alignID = (int)ParaDlgActor.alignID.ALIGNMENTTHAIDISTRIBUTE;
                            break;
                        default:
                            break;
                    }
                    if (alignID != -1)
                    {
                        dlgSet.SetInt(PsID.PS_CB_ALIGNMENT, TalretecParameterSet.HWORDPARAM,
                                    alignID);
                    }
                }

                // Outline levels shift by one for the dialog. Engine OUTLINELVLMAXCOUNT becomes 0,
                // and engine level n becomes n + 1, so level 0 shows as 1. With no engine item the
                // dialog gets -1, which ToEngineSetParagraph skips.
                levelValue = -1;
                if (engineSet.ItemExist(PsID.ID_OUTLVL))
                {
                    levelValue = engineSet.GetInt(PsID.ID_OUTLVL);
                    if (levelValue == HwordCoreDef.OUTLINELVLMAXCOUNT)
                    {
                        dlgSet.SetInt(PsID.PS_EDIT_LEVEL, TalretecParameterSet.HWORDPARAM, 0);
                    }
                    else
                    {
                        dlgSet.SetInt(PsID.PS_EDIT_LEVEL, TalretecParameterSet.HWORDPARAM,
                                    levelValue + 1);
                    }
                }
                else
                {

                    dlgSet.SetInt(PsID.PS_EDIT_LEVEL, TalretecParameterSet.HWORDPARAM, -1);
                }
                // Keep-next is always written, as -1 when the engine has no ID_PAGERULE item.
                lineLevelValue = -1;
                if (engineSet.ItemExist(PsID.ID_PAGERULE))
                {
                    lineLevelValue = engineSet.GetInt(PsID.ID_PAGERULE);
                }
                dlgSet.SetInt(PsID.PS_CHK_KEEPNEXT, TalretecParameterSet.HWORDPARAM,
                            lineLevelValue);

                // The site-wide IsUserUnitChar property is read once per call and applies to all
                // three indents below. Any nonzero value enables the character-unit path.
                int IsUserUnitChar = 0;
                HwordApp.Instance.EngineSiteProxy.GetProperty((int)Talretec.Office.Engine.SiteProperty.IsUserUnitChar,ref IsUserUnitChar);
                // Each engine indent packs three parts into one int: bit 31, bit 16 (value 65536)
                // and a signed amount in the low 16 bits. Dialog item 20 receives the precision
                // flag, item 23 the unit flag, and PS_EDIT_LEFT_INDENT the amount.
                if (engineSet.ItemExist(PsID.ID_LeftInd))
                {
                    int LeftInd = engineSet.GetInt(PsID.ID_LeftInd);
                    int preciseFlag;
                    // ANDing the int with the unsigned literal widens both to long, so this tests
                    // bit 31. A set bit, meaning a negative int, gives preciseFlag 0 and dialog
                    // item 20 = 0. Otherwise item 20 = 1.
                    if ((LeftInd & 2147483648) != 0)
                    {
                        preciseFlag = 0;
                    }
                    else
                    {
                        preciseFlag = 1;
                    }
                    bool IsPreciseLeftIndent = preciseFlag == 1 ? true : false;
                    if (IsPreciseLeftIndent)
                    {
                        dlgSet.SetInt(20, 5, 1);
                    }
                    else
                    {
                        dlgSet.SetInt(20, 5, 0);
                    }
                    int unitCharFlag;
                    // Bit 16 alone decides the character-unit flag; the sign bit does not affect
                    // it.
                    if ((LeftInd & 65536) == 0)
                    {
                        unitCharFlag = 0;
                    }
                    else
                    {
                        unitCharFlag = 1;
                    }
                    bool IsSpecUnitChar = unitCharFlag == 1 ? true : false;
                    // The low 16 bits are reinterpreted as a signed short. For example, a low half
                    // of 0xFFF6 becomes -10, and the flag bits above are dropped.
                    int TWU = (short)(0xFFFF & LeftInd);
                    // When unit characters are enabled site-wide and either bit 16 is set or the
                    // amount is zero, dialog item 23 is set and the amount doubled. For example,
                    // LeftInd 65539 (65536 + 3) gives item 23 = 1 and 6 in the dialog. Otherwise
                    // item 23 is 0 and the amount is copied as is.
                    if (IsUserUnitChar != 0 && (IsSpecUnitChar || TWU == 0))
                    {
                        dlgSet.SetInt(23, 5, 1);
                        TWU *= 2;
                    }
                    else
                    {
                        dlgSet.SetInt(23, 5, 0);
                    }
                    dlgSet.SetInt(PsID.PS_EDIT_LEFT_INDENT, 5, TWU);
                }

                // The right indent repeats the left-indent decoding, with dialog items 21 and 24
                // taking the places of 20 and 23.
                if (engineSet.ItemExist(PsID.ID_RightInd))
                {
                    int RightInd = engineSet.GetInt(PsID.ID_RightInd);
                    int preciseFlag;
                    if ((RightInd & 2147483648) != 0)
                    {
                        preciseFlag = 0;
                    }
                    else
                    {
                        preciseFlag = 1;
                    }
                    bool IsPreciseRightIndent = preciseFlag == 1 ? true : false;
                    if (IsPreciseRightIndent)
                    {
                        dlgSet.SetInt(21, 5, 1);
                    }
                    else
                    {
                        dlgSet.SetInt(21, 5, 0);
                    }
                    int unitCharFlag;
                    if ((RightInd & 65536) == 0)
                    {
                        unitCharFlag = 0;
                    }
                    else
                    {
                        unitCharFlag = 1;
                    }
                    bool IsSpecUnitChar = unitCharFlag == 1 ? true : false;
                    // As with the left indent, only the signed low 16 bits reach the dialog
                    // amount.
                    int TWU = (short)(0xFFFF & RightInd);
                    if (IsUserUnitChar != 0 && (IsSpecUnitChar || TWU == 0))
                    {
                        dlgSet.SetInt(24, 5, 1);
                        TWU *= 2;
                    }
                    else
                    {
                        dlgSet.SetInt(24, 5, 0);
                    }
                    dlgSet.SetInt(PsID.PS_EDIT_RIGHT_INDENT, 5, TWU);
                }

                // The first-line indent decodes the same way with items 22 and 25, then splits its
                // sign into a type and a magnitude.
                if (engineSet.ItemExist(PsID.ID_FirstInd))
                {
                    int FirstInd = engineSet.GetInt(PsID.ID_FirstInd);
                    int preciseFlag;
                    if ((FirstInd & 2147483648) != 0)
                    {
                        preciseFlag = 0;
                    }
                    else
                    {
                        preciseFlag = 1;
                    }
                    bool IsPreciseFirstIndent = preciseFlag == 1 ? true : false;
                    if (IsPreciseFirstIndent)
                    {
                        dlgSet.SetInt(22, 5, 1);
                    }
                    else
                    {
                        dlgSet.SetInt(22, 5, 0);
                    }
                    int unitCharFlag;
                    if ((FirstInd & 65536) == 0)
                    {
                        unitCharFlag = 0;
                    }
                    else
                    {
                        unitCharFlag = 1;
                    }
                    bool IsSpecUnitChar = unitCharFlag == 1 ? true : false;
                    int TWU = (short)(0xFFFF & FirstInd);
                    if (IsUserUnitChar != 0 && (IsSpecUnitChar || TWU == 0))
                    {
                        dlgSet.SetInt(25, 5, 1);
                        TWU *= 2;
                    }
                    else
                    {
                        dlgSet.SetInt(25, 5, 0);
                    }
                    // A positive amount becomes type 1 with that value, and a negative amount type
                    // 2 with its absolute value; for example, -10 gives type 2 and 10. Zero
                    // becomes type 0 and writes no amount item.
                    if (TWU > 0)
                    {
                        dlgSet.SetInt(PsID.PS_CB_SPECIAL_INDENT_TYPE, 5, 1);
                        dlgSet.SetInt(PsID.PS_EDIT_SPECIAL_INDENT, 5, TWU);
                    }
                    else if (TWU < 0)
                    {
                        dlgSet.SetInt(PsID.PS_CB_SPECIAL_INDENT_TYPE, 5, 2);
                        dlgSet.SetInt(PsID.PS_EDIT_SPECIAL_INDENT, 5, -TWU);
                    }
                    else
                    {
                        dlgSet.SetInt(PsID.PS_CB_SPECIAL_INDENT_TYPE, 5, 0);
                    }
                }

                // Mirror indentation is copied raw when the engine has it.
                if (engineSet.ItemExist(PsID.ID_MirrorInd))
                {
                    int mirrorInd = engineSet.GetInt(PsID.ID_MirrorInd);
                    dlgSet.SetInt(PsID.PS_CHK_INDENT_MIRROR, 5, mirrorInd);

                }

                // Space before: a positive ID_SpaceBeforeLines writes -1 to the dialog, which
                // ToEngineSetParagraph turns back into a lines flag of 1.
                resultID = 0;
                if (engineSet.ItemExist(PsID.ID_SpaceBeforeLines))
                {
                    resultID = engineSet.GetInt(PsID.ID_SpaceBeforeLines);
                    if (resultID > 0)
                    {
                        dlgSet.SetInt(PsID.PS_CHK_BEFOREAUTO, 5, -1);
                    }
                }
                // When that lines item is missing, zero or negative, ID_SpaceBefore is copied
                // instead, if present. If neither item exists, no dialog entry is written.
                if (resultID <= 0 && engineSet.ItemExist(PsID.ID_SpaceBefore))
                {
                    int lines = engineSet.GetInt(PsID.ID_SpaceBefore);
                    dlgSet.SetInt(PsID.PS_CHK_BEFOREAUTO, 5, lines);
                }

                // Space after follows the same two-step choice using ID_SpaceAfterLines and
                // ID_SpaceAfter.
                resultID = 0;
                if (engineSet.ItemExist(PsID.ID_SpaceAfterLines))
                {
                    resultID = engineSet.GetInt(PsID.ID_SpaceAfterLines);
                    if (resultID > 0)
                    {
                        dlgSet.SetInt(PsID.PS_CHK_AFTERAUTO, 5, -1);
                    }
                }
                if (resultID <= 0 && engineSet.ItemExist(PsID.ID_SpaceAfter))
                {
                    int lines = engineSet.GetInt(PsID.ID_SpaceAfter);
                    dlgSet.SetInt(PsID.PS_CHK_AFTERAUTO, 5, lines);
                }


                // ruleID and spaceValue stay -1 when their items are missing. The block below runs
                // if either item exists.
                int ruleID = -1;
                int spaceValue = -1;
                if (engineSet.ItemExist(PsID.ID_RangeRule))
                {
                    ruleID = engineSet.GetInt(PsID.ID_RangeRule);

                }
                if (engineSet.ItemExist(PsID.ID_LineSpace))
                {
                    spaceValue = engineSet.GetInt(PsID.ID_LineSpace);
                }
                if (engineSet.ItemExist(PsID.ID_RangeRule) ||
                    engineSet.ItemExist(PsID.ID_LineSpace))
                {
                    // Rule 0 treats spaceValue as a multiple of 240. 240 gives LINESPACING_1, 360
                    // gives 1.5 and 480 gives double, each with a dialog amount of 0. Any other
                    // non-negative value becomes a custom multiple carrying spaceValue, and a
                    // negative one falls back to at-least.
                    if (ruleID == 0)
                    {
                        // Exact float comparisons work here because 240, 360 and 480 divide by
                        // 240.0 to exactly 1.0, 1.5 and 2.0.
                        float multiple = (float)(spaceValue / 240.0);
                        if (multiple == 1.0f)
                        {
                            dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_1);
                            dlgSet.SetInt(PsID.PS_EDIT_MULTIPLE_VALUE, TalretecParameterSet.HWORDPARAM, 0);
                        }
                        else if (multiple == 1.5f)
                        {
                            dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_15);
                            dlgSet.SetInt(PsID.PS_EDIT_MULTIPLE_VALUE, TalretecParameterSet.HWORDPARAM, 0);
                        }
                        else if (multiple == 2.0f)
                        {
                            dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_2);
                            dlgSet.SetInt(PsID.PS_EDIT_MULTIPLE_VALUE, TalretecParameterSet.HWORDPARAM, 0);
                        }
                        else
                        {
                            if (spaceValue >= 0)
                            {
                                dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_MULTIPLE);
                            }
                            else
                            {
                                dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_ATLEAST);
                            }
                            dlgSet.SetInt(PsID.PS_EDIT_MULTIPLE_VALUE, TalretecParameterSet.HWORDPARAM, spaceValue);
                        }
                    }
                    else if (ruleID == (int)HwordCoreDef.SPLINESPACE.SPLS_ATLEAST)
                    {
                        // An at-least rule copies spaceValue as is, including a negative or
                        // missing (-1) value.
                        dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_ATLEAST);
                        dlgSet.SetInt(PsID.PS_EDIT_MULTIPLE_VALUE, TalretecParameterSet.HWORDPARAM, spaceValue);

                    }
                    else if (ruleID == (int)HwordCoreDef.SPLINESPACE.SPLS_EXACTLY)
                    {
                        // An exact rule with a negative spaceValue is shown as at-least instead,
                        // with the same amount.
                        if (spaceValue >= 0)
                        {
                            dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_EXACT);
                        }
                        else
                        {
                            dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, (int)lineSpacingID.LINESPACING_ATLEAST);
                        }
                        dlgSet.SetInt(PsID.PS_EDIT_MULTIPLE_VALUE, TalretecParameterSet.HWORDPARAM, spaceValue);
                    }

                    // This check overrides any choice made above. A missing rule or spacing item,
                    // or a spacing of exactly -1, sets both dialog entries to -1. For example,
                    // rule 0 with no ID_LineSpace first picks at-least with -1, then ends up here.
                    if (ruleID == -1 || spaceValue == -1)
                    {
                        dlgSet.SetInt(PsID.PS_CB_MULTIPLE_TYPE, TalretecParameterSet.HWORDPARAM, -1);
                        dlgSet.SetInt(PsID.PS_EDIT_MULTIPLE_VALUE, TalretecParameterSet.HWORDPARAM, -1);
                    }
                }

                // Grid snapping and text-grid alignment are copied raw, each only when the engine
                // holds it.
                if (engineSet.ItemExist(PsID.ID_SnapToWrid))
                {
                    int align = engineSet.GetInt(PsID.ID_SnapToWrid);
                    dlgSet.SetInt(PsID.PS_CHK_SAME_WORD_COUNT, TalretecParameterSet.HWORDPARAM, align);
                }
                if (engineSet.ItemExist(PsID.ID_TextGridAlignRule))
                {
                    int align = engineSet.GetInt(PsID.ID_TextGridAlignRule);
                    dlgSet.SetInt(PsID.PS_CB_SAME_MATCH_GRID, TalretecParameterSet.HWORDPARAM, align);
                }

                // Copied unchanged and only when present; the reverse helper does not write this
                // item back.
                if (engineSet.ItemExist(PsID.ID_OverFirstCharFix))//悬挂字重新设置生效
                {
                    int OverFirstCharFix = engineSet.GetInt(PsID.ID_OverFirstCharFix);
                    dlgSet.SetInt(PsID.PS_CHK_OVERFIRSTCHAR_FIX, 5, OverFirstCharFix);
                }
            }

            /// <summary>
            /// 转换段落分页参数
            /// </summary>
            /// <returns></returns>
            private void ToDlgSetParagraphDevide(ref  TalretecParameterSet engineSet,
                                        ref  TalretecParameterSet dlgSet)
            {
                // Six pagination flags, each copied unchanged and only when its engine item
                // exists. SetValue is reused as scratch between them.
                int SetValue = 0;
                if (engineSet.ItemExist(PsID.ID_SplitPage))
                {
                    SetValue = engineSet.GetInt(PsID.ID_SplitPage);
                    dlgSet.SetInt(PsID.PS_CHK_PAGE_SPLIT, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_EndParaNewPage))
                {
                    SetValue = engineSet.GetInt(PsID.ID_EndParaNewPage);
                    dlgSet.SetInt(PsID.PS_CHK_PARANEXTPAGE, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_IsKeepRow))
                {
                    SetValue = engineSet.GetInt(PsID.ID_IsKeepRow);
                    dlgSet.SetInt(PsID.PS_CHK_KEEPLINES, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_MtoNKeep))
                {
                    SetValue = engineSet.GetInt(PsID.ID_MtoNKeep);
                    dlgSet.SetInt(PsID.PS_CHK_PARAKEEP, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_IsRowGirdAligned))
                {
                    SetValue = engineSet.GetInt(PsID.ID_IsRowGirdAligned);
                    dlgSet.SetInt(PsID.PS_CHK_LINESMATCHGRID, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_SuppressLineNumbers))
                {
                    SetValue = engineSet.GetInt(PsID.ID_SuppressLineNumbers);
                    dlgSet.SetInt(PsID.PS_CHK_NOTLINENUMBER, 5, SetValue);
                }
            }

            /// <summary>
            /// 转换段落分页参数
            /// </summary>
            /// <returns></returns>
            private void ToDlgSetParagraphForbidden(ref TalretecParameterSet engineSet,
                                            ref  TalretecParameterSet dlgSet)
            {
                // Copies the remaining typography flags when present. Only the hidden flag is
                // transformed.
                int SetValue = 0;
                if (engineSet.ItemExist(PsID.ID_HasChgMark))
                {
                    SetValue = engineSet.GetInt(PsID.ID_HasChgMark);
                    dlgSet.SetInt(PsID.PS_CHK_DEC_CHANGE, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_Hidden))
                {
                    SetValue = engineSet.GetInt(PsID.ID_Hidden);
                    // Hidden is inverted for the dialog: any nonzero engine value gives 0, and 0
                    // gives 1. ToEngineSetParagraphForbidden inverts it again, so engine value 2
                    // returns as 1 after a round trip.
                    dlgSet.SetInt(PsID.PS_CHK_NOTSHOWTEXT, 5, SetValue != 0 ? 0 : 1);
                }

                if (engineSet.ItemExist(PsID.ID_IsKinsokuInsert))
                {
                    SetValue = engineSet.GetInt(PsID.ID_IsKinsokuInsert);
                    dlgSet.SetInt(PsID.PS_CHK_ALLOW_DECORATE_KINSOKU, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_IsIndividualTextRange))
                {
                    SetValue = engineSet.GetInt(PsID.ID_IsIndividualTextRange);
                    dlgSet.SetInt(PsID.PS_CHK_ALLOW_CP_PROOFING, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_OverwriteYoon))
                {
                    SetValue = engineSet.GetInt(PsID.ID_OverwriteYoon);
                    dlgSet.SetInt(PsID.PS_CHK_ALLOW_DECORATE_JOONG, 5, SetValue);
                }

                if (engineSet.ItemExist(PsID.ID_UseOverfirstchar))
                {
                    SetValue = engineSet.GetInt(PsID.ID_UseOverfirstchar);
                    dlgSet.SetInt(PsID.PS_CHK_ALLOW_DECORATE_OVERFIRSTCHAR, 5, SetValue);
                }
            }

            #endregion

            #region 转换为引擎参数

            /// <summary>
            /// 转换段落参数
            /// </summary>
            /// <param name="engineSet">引擎参数</param>
            /// <param name="dlgSet">对话框参数</param>
            private void ToEngineSetParagraph(ref  TalretecParameterSet engineSet,
                                        ref  TalretecParameterSet dlgSet)
            {
                // Writes engine items back from the dialog. Some dialog items are read without
                // presence checks (outline level, keep-next, both spacings, the line-spacing
                // pair), so the matching engine items are always written.
                int resultID;
                int multipleValue;
                int multipleType;

                // Alignment is written only when the dialog has it. An unknown dialog value
                // becomes JC_LEFT, whereas ToDlgSetParagraph drops unknown engine values.
                if (dlgSet.ItemExist(PsID.PS_CB_ALIGNMENT))
                {
                    int value = dlgSet.GetInt(PsID.PS_CB_ALIGNMENT);
                    HwordCoreDef.JCValue align = HwordCoreDef.JCValue.JC_LEFT;
                    switch (value)
                    {
                        case (int)ParaDlgActor.alignID.ALIGNMENTLEFT:
                            align = HwordCoreDef.JCValue.JC_LEFT;
                            break;
                        case (int)ParaDlgActor.alignID.ALIGNMENTCENTER:
                            align = HwordCoreDef.JCValue.JC_CENTER;
                            break;
                        case (int)ParaDlgActor.alignID.ALIGNMENTRIGHT:
                            align = HwordCoreDef.JCValue.JC_RIGHT;
                            break;
                        case (int)ParaDlgActor.alignID.ALIGNMENTJUSTIFY:
                            align = HwordCoreDef.JCValue.JC_BOTH;
                            break;
                        case (int)ParaDlgActor.alignID.ALIGNMENTDISTRIBUTE:
                            align = HwordCoreDef.JCValue.JC_DISTRIBUTE;
                            break;
                        case (int)ParaDlgActor.alignID.ALIGNMENTTHAIDISTRIBUTE:
                            align = HwordCoreDef.JCValue.JC_THAI_DISTRIBUTE;
                            break;
                        default:
                            align = HwordCoreDef.JCValue.JC_LEFT;
                            break;
                    }
                    engineSet.SetInt(PsID.ID_JC, TalretecParameterSet.HWORDPARAM, (int)align);
                }

                // A dialog level of -1 writes no outline level. 0 maps back to OUTLINELVLMAXCOUNT
                // and n to n - 1, which undoes the shift in ToDlgSetParagraph.
                resultID = dlgSet.GetInt(PsID.PS_EDIT_LEVEL);
                if (resultID != -1)
                {
                    if (resultID == 0)
                    {
                        engineSet.SetInt(PsID.ID_OUTLVL, TalretecParameterSet.HWORDPARAM,
                                    HwordCoreDef.OUTLINELVLMAXCOUNT);
                    }
                    else
                    {
                        engineSet.SetInt(PsID.ID_OUTLVL, TalretecParameterSet.HWORDPARAM,
                                    resultID - 1);
                    }
                }

                // Keep-next is always written, including the -1 that ToDlgSetParagraph produces
                // for a missing ID_PAGERULE.
                resultID = dlgSet.GetInt(PsID.PS_CHK_KEEPNEXT);
                engineSet.SetInt(PsID.ID_PAGERULE, TalretecParameterSet.HWORDPARAM,
                            resultID);


                // Runs if either the amount or item 23 exists. When item 23 is set, the amount is
                // halved and bit 16 added; otherwise only its low 16 bits are stored. For example,
                // 6 with item 23 set gives 65536 | 3 = 65539, the value decoded earlier.
                if (dlgSet.ItemExist(PsID.PS_EDIT_LEFT_INDENT) ||
                   dlgSet.ItemExist(23))
                {
                    int ind = dlgSet.GetInt(PsID.PS_EDIT_LEFT_INDENT);
                    bool IsPreciseLeftIndent = dlgSet.GetInt(23) == 0 ? false : true;
                    if (IsPreciseLeftIndent)
                    {
                        // Casting to short then ushort keeps only the low 16 bits, so a negative
                        // amount keeps its two's-complement pattern without spilling into bit 16.
                        // Integer division truncates, so an odd amount such as 7 becomes 3.
                        int indent = 65536 | (ushort)(short)(ind / 2);
                        engineSet.SetInt(PsID.ID_LeftInd, TalretecParameterSet.HWORDPARAM,
                                      indent);

                    }
                    else
                    {
                        // Without the unit flag, -10 becomes 65526 (0xFFF6), matching the short
                        // that ToDlgSetParagraph decoded.
                        int indent = (ushort)(short)ind;
                        engineSet.SetInt(PsID.ID_LeftInd, TalretecParameterSet.HWORDPARAM,
                                      indent);
                    }
                }

                // The right indent follows the same encoding, using dialog item 24 as its unit
                // flag.
                if (dlgSet.ItemExist(PsID.PS_EDIT_RIGHT_INDENT) ||
                  dlgSet.ItemExist(24))
                {
                    int ind = dlgSet.GetInt(PsID.PS_EDIT_RIGHT_INDENT);
                    bool IsPreciseRightIndent = dlgSet.GetInt(24) == 0 ? false : true;
                    if (IsPreciseRightIndent)
                    {
                        int indent = 65536 | (ushort)(short)(ind / 2);
                        engineSet.SetInt(PsID.ID_RightInd, TalretecParameterSet.HWORDPARAM,
                                      indent);

                    }
                    else
                    {
                        int indent = (ushort)(short)ind;
                        engineSet.SetInt(PsID.ID_RightInd, TalretecParameterSet.HWORDPARAM,
                                      indent);
                    }
                }

                // && binds tighter than ||, so this runs when both the amount and the type exist,
                // or when item 25 exists on its own.
                if (dlgSet.ItemExist(PsID.PS_EDIT_SPECIAL_INDENT) &&
                   dlgSet.ItemExist(PsID.PS_CB_SPECIAL_INDENT_TYPE) ||
                   dlgSet.ItemExist(25))
                {
                    int typeValue = dlgSet.GetInt(PsID.PS_CB_SPECIAL_INDENT_TYPE);
                    int ind = dlgSet.GetInt(PsID.PS_EDIT_SPECIAL_INDENT);
                    // Type 0 or a zero amount clears the first-line indent to 0.
                    if (typeValue == 0 || ind == 0)
                    {
                        engineSet.SetInt(PsID.ID_FirstInd, TalretecParameterSet.HWORDPARAM, 0);
                    }
                    else
                    {
                        // Type 2 is negated to restore the sign that ToDlgSetParagraph split off;
                        // type 2 with 10 becomes -10. The value is then encoded with item 25, as
                        // for the other indents.
                        if (typeValue == 2)
                        {
                            ind *= -1;
                        }
                        bool IsPreciseFirstIndent = dlgSet.GetInt(25) == 0 ? false : true;
                        if (IsPreciseFirstIndent)
                        {
                            int indent = 65536 | (ushort)(short)(ind / 2);
                            engineSet.SetInt(PsID.ID_FirstInd, TalretecParameterSet.HWORDPARAM,
                                          indent);

                        }
                        else
                        {
                            int indent = (ushort)(short)ind;
                            engineSet.SetInt(PsID.ID_FirstInd, TalretecParameterSet.HWORDPARAM,
                                          indent);
                        }
                    }
                }

                resultID = 0;
                // Mirror indentation is written back only when the dialog holds it.
                if (dlgSet.ItemExist(PsID.PS_CHK_INDENT_MIRROR))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_INDENT_MIRROR);
                    engineSet.SetInt(PsID.ID_MirrorInd, TalretecParameterSet.HWORDPARAM, resultID);

                }

                // Space before: a non-negative dialog value is written with lines flag 0. A
                // negative value, such as the -1 from ToDlgSetParagraph, becomes amount 0 with
                // lines flag 1. Both engine items are always written.
                multipleValue = dlgSet.GetInt(PsID.PS_CHK_BEFOREAUTO);
                if (multipleValue >= 0)
                {
                    engineSet.SetInt(PsID.ID_SpaceBefore, TalretecParameterSet.HWORDPARAM,
                                multipleValue);
                    engineSet.SetInt(PsID.ID_SpaceBeforeLines, TalretecParameterSet.HWORDPARAM,
                                0);
                }
                else
                {
                    engineSet.SetInt(PsID.ID_SpaceBefore, TalretecParameterSet.HWORDPARAM,
                                0);

                    engineSet.SetInt(PsID.ID_SpaceBeforeLines, TalretecParameterSet.HWORDPARAM,
                                1);

                }

                // Space after uses the same rule, writing ID_SpaceAfter and ID_SpaceAfterLines.
                multipleValue = dlgSet.GetInt(PsID.PS_CHK_AFTERAUTO);
                if (multipleValue >= 0)
                {
                    engineSet.SetInt(PsID.ID_SpaceAfter, TalretecParameterSet.HWORDPARAM,
                                multipleValue);
                    engineSet.SetInt(PsID.ID_SpaceAfterLines, TalretecParameterSet.HWORDPARAM,
                                0);
                }
                else
                {
                    engineSet.SetInt(PsID.ID_SpaceAfter, TalretecParameterSet.HWORDPARAM,
                                0);

                    engineSet.SetInt(PsID.ID_SpaceAfterLines, TalretecParameterSet.HWORDPARAM,
                                1);

                }

                // Each dialog spacing type maps to a rule and an amount. The presets 1, 1.5 and 2
                // write the fixed amounts 240, 360 and 480, the inverse of the divide-by-240 in
                // ToDlgSetParagraph.
                multipleType = dlgSet.GetInt(PsID.PS_CB_MULTIPLE_TYPE);
                multipleValue = dlgSet.GetInt(PsID.PS_EDIT_MULTIPLE_VALUE);

                if (multipleType == (int)lineSpacingID.LINESPACING_ATLEAST)
                {
                    engineSet.SetInt(PsID.ID_LineSpace, TalretecParameterSet.HWORDPARAM,
                                multipleValue);
                    engineSet.SetInt(PsID.ID_RangeRule, TalretecParameterSet.HWORDPARAM,
                                (int)HwordCoreDef.SPLINESPACE.SPLS_ATLEAST);
                }
                else if (multipleType == (int)lineSpacingID.LINESPACING_EXACT)
                {
                    engineSet.SetInt(PsID.ID_LineSpace, TalretecParameterSet.HWORDPARAM,
                            multipleValue);
                    engineSet.SetInt(PsID.ID_RangeRule, TalretecParameterSet.HWORDPARAM,
                                (int)HwordCoreDef.SPLINESPACE.SPLS_EXACTLY);
                }
                else if (multipleType == (int)lineSpacingID.LINESPACING_MULTIPLE)
                {

                    engineSet.SetInt(PsID.ID_LineSpace, TalretecParameterSet.HWORDPARAM,
                                multipleValue);
                    engineSet.SetInt(PsID.ID_RangeRule, TalretecParameterSet.HWORDPARAM,
                                (int)HwordCoreDef.SPLINESPACE.SPLS_MULTIPLE);
                }
                else if (multipleType == (int)lineSpacingID.LINESPACING_1)
                {
                    engineSet.SetInt(PsID.ID_LineSpace, TalretecParameterSet.HWORDPARAM,
                                240);
                    engineSet.SetInt(PsID.ID_RangeRule, TalretecParameterSet.HWORDPARAM,
                                (int)HwordCoreDef.SPLINESPACE.SPLS_MULTIPLE);
                }
                else if (multipleType == (int)lineSpacingID.LINESPACING_15)
                {
                    engineSet.SetInt(PsID.ID_LineSpace, TalretecParameterSet.HWORDPARAM,
                                360);
                    engineSet.SetInt(PsID.ID_RangeRule, TalretecParameterSet.HWORDPARAM,
                                (int)HwordCoreDef.SPLINESPACE.SPLS_MULTIPLE);
                }
                else if (multipleType == (int)lineSpacingID.LINESPACING_2)
                {
                    engineSet.SetInt(PsID.ID_LineSpace, TalretecParameterSet.HWORDPARAM,
                                480);
                    engineSet.SetInt(PsID.ID_RangeRule, TalretecParameterSet.HWORDPARAM,
                                (int)HwordCoreDef.SPLINESPACE.SPLS_MULTIPLE);
                }
                else
                {
                    // Any type not handled above, including the -1 written for missing spacing,
                    // becomes a multiple rule with the dialog amount.
                    engineSet.SetInt(PsID.ID_LineSpace, TalretecParameterSet.HWORDPARAM,
                                multipleValue);
                    engineSet.SetInt(PsID.ID_RangeRule, TalretecParameterSet.HWORDPARAM,
                                (int)HwordCoreDef.SPLINESPACE.SPLS_MULTIPLE);
                }

                // Grid snapping and text-grid alignment go back raw, each only when present in the
                // dialog.
                if (dlgSet.ItemExist(PsID.PS_CHK_SAME_WORD_COUNT))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_SAME_WORD_COUNT);
                    engineSet.SetInt(PsID.ID_SnapToWrid, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }
                if (dlgSet.ItemExist(PsID.PS_CB_SAME_MATCH_GRID))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CB_SAME_MATCH_GRID);
                    engineSet.SetInt(PsID.ID_TextGridAlignRule, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }
            }

            /// <summary>
            /// 转换段落分页参数
            /// </summary>
            /// <param name="engineSet">引擎参数</param>
            /// <param name="dlgSet">对话框参数</param>
            private void ToEngineSetParagraphDevide(ref  TalretecParameterSet engineSet,
                                        ref  TalretecParameterSet dlgSet)
            {
                // Reverses ToDlgSetParagraphDevide: each of the six pagination flags is copied
                // back unchanged when the dialog holds it.
                int resultID = 0;

                if (dlgSet.ItemExist(PsID.PS_CHK_PAGE_SPLIT))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_PAGE_SPLIT);
                    engineSet.SetInt(PsID.ID_SplitPage, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_PARANEXTPAGE))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_PARANEXTPAGE);
                    engineSet.SetInt(PsID.ID_EndParaNewPage, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_KEEPLINES))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_KEEPLINES);
                    engineSet.SetInt(PsID.ID_IsKeepRow, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_PARAKEEP))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_PARAKEEP);
                    engineSet.SetInt(PsID.ID_MtoNKeep, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_LINESMATCHGRID))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_LINESMATCHGRID);
                    engineSet.SetInt(PsID.ID_IsRowGirdAligned, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }
                if (dlgSet.ItemExist(PsID.PS_CHK_NOTLINENUMBER))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_NOTLINENUMBER);
                    engineSet.SetInt(PsID.ID_SuppressLineNumbers, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

            }

            /// <summary>
            /// 转换段落分页参数
            /// </summary>
            /// <param name="engineSet">引擎参数</param>
            /// <param name="dlgSet">对话框参数</param>
            private void ToEngineSetParagraphForbidden(ref  TalretecParameterSet engineSet,
                                            ref  TalretecParameterSet dlgSet)
            {
                // Reverses ToDlgSetParagraphForbidden, copying each flag that the dialog holds.
                int resultID = 0;

                if (dlgSet.ItemExist(PsID.PS_CHK_DEC_CHANGE))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_DEC_CHANGE);
                    engineSet.SetInt(PsID.ID_HasChgMark, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                // The hidden flag is inverted again: a nonzero dialog value writes 0, and 0 writes
                // 1.
                if (dlgSet.ItemExist(PsID.PS_CHK_NOTSHOWTEXT))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_NOTSHOWTEXT);
                    engineSet.SetInt(PsID.ID_Hidden, TalretecParameterSet.HWORDPARAM,
                                resultID != 0 ? 0 : 1);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_ALLOW_DECORATE_KINSOKU))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_ALLOW_DECORATE_KINSOKU);
                    engineSet.SetInt(PsID.ID_IsKinsokuInsert, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_ALLOW_CP_PROOFING))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_ALLOW_CP_PROOFING);
                    engineSet.SetInt(PsID.ID_IsIndividualTextRange, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_ALLOW_DECORATE_JOONG))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_ALLOW_DECORATE_JOONG);
                    engineSet.SetInt(PsID.ID_OverwriteYoon, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }

                if (dlgSet.ItemExist(PsID.PS_CHK_ALLOW_DECORATE_OVERFIRSTCHAR))
                {
                    resultID = dlgSet.GetInt(PsID.PS_CHK_ALLOW_DECORATE_OVERFIRSTCHAR);
                    engineSet.SetInt(PsID.ID_UseOverfirstchar, TalretecParameterSet.HWORDPARAM,
                                resultID);
                }
            }

            #endregion
        }

        /// <summary>
        /// 段落对齐方式
        /// </summary>
        public enum alignID
        {
            /// <summary>
            /// 左对齐
            /// </summary>
            ALIGNMENTLEFT = 0,
            /// <summary>
            /// 居中
            /// </summary>
            ALIGNMENTCENTER,
            /// <summary>
            /// 右对齐
            /// </summary>
            ALIGNMENTRIGHT,
            /// <summary>
            /// 两端对齐
            /// </summary>
            ALIGNMENTJUSTIFY,
            /// <summary>
            /// 分散对齐
            /// </summary>
            ALIGNMENTDISTRIBUTE,
            /// <summary>
            /// 泰文分散对齐
            /// </summary>
            ALIGNMENTTHAIDISTRIBUTE
        }

        /// <summary>
        /// 间距类型
        /// </summary>
        public enum lineSpacingID
        {
            /// <summary>
            /// 最小值
            /// </summary>
            LINESPACING_ATLEAST = 0,
            /// <summary>
            /// 固定值
            /// </summary>
            LINESPACING_EXACT,
            /// <summary>
            /// 多倍
            /// </summary>
            LINESPACING_MULTIPLE,
            /// <summary>
            /// 单倍
            /// </summary>
            LINESPACING_1,
            /// <summary>
            /// 1.5倍
            /// </summary>
            LINESPACING_15,
            /// <summary>
            /// 双倍
            /// </summary>
            LINESPACING_2
        }
    }
}
