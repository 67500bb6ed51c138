/*
 * Drives the vertical-position and anchor-option controls of a shape layout UI from the current
 * selection. Each updater gets the UI helper from HwordFrame.GetUIHelper and reads the
 * AnchorHeight parameter set. It turns that data into a list index, a numeric value or a check
 * state, and disposes the set before returning. Most updaters are disabled while
 * ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText reports in-line wrapping. The absolute (position
 * type 0) and relative (position type 1) radio, spin and combo classes share one enable rule keyed
 * on PID_HEIGHT_RELATIVE and PID_HEIGHT_POSTION. DonCareMaker resets a widget subtree, and the
 * soft-edge updater reads either the Shape set or the AnchorHeight set depending on the selection
 * type.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Updater;
using Hword.Util;
using HwordApp;
using HwordAppModule;
using HwordDefine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// Selection list driven by PID_HEIGHT_ANCHOR. It is enabled under the opposite
    /// PID_HEIGHT_RELATIVE condition from the absolute and relative position updaters below.
    /// </summary>
    internal class VerticalFitnessRelativeToUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// The id argument is not used. A disabled control always gets -1, so no entry shows as
        /// selected. Otherwise the anchor enum is mapped to a list position.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            if (!OnIsEnabled())
                return -1;

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            // nValue stays -1 when the anchor item is absent. When the item is present but its
            // value is not one of the seven listed anchors, the default branch leaves the raw enum
            // integer in nValue. For example, ANCHOR_PARAGRAPH is returned as its own numeric
            // value, not -1.
            int nValue = -1;
            if (parameter.ItemExist(ParameterID.PID_HEIGHT_ANCHOR))
            {
                nValue = parameter.GetInt(ParameterID.PID_HEIGHT_ANCHOR);
                // This list has no paragraph entry, so ANCHOR_LINE maps to 2 and
                // ANCHOR_MARGIN_OUTSIDE to 6. The absolute combo below inserts paragraph at 2 and
                // shifts the rest by one.
                switch ((HwordDefine.HwordCoreDef.AnchorValue)nValue)
                {
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                        nValue = 0;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_PAGE:
                        nValue = 1;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_LINE:
                        nValue = 2;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_TOP:
                        nValue = 3;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_BOTTOM:
                        nValue = 4;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE:
                        nValue = 5;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE:
                        nValue = 6;
                        break;
                    default:
                        break;
                }
            }
            // Each call fetches its own parameter set and disposes it before returning. Nothing is
            // cached between calls, so every refresh reflects the current selection.
            parameter.Dispose();
            parameter = null;

            return nValue;
        }
        /// <summary>
        /// In-line wrapping disables the control outright. Otherwise it is enabled exactly when
        /// PID_HEIGHT_RELATIVE reads anything but -1.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            bool bEnabled = false;
            int nLocked = parameter.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            if (nLocked != -1)
            {
                bEnabled = true;
            }

            parameter.Dispose();
            parameter = null;

            return bEnabled;
        }
    }

    /// <summary>
    /// Radio for the absolute vertical mode, marked by the 绝对 comment. It returns index 0
    /// (selected) or -1 (unselected).
    /// </summary>
    internal class VerticalAbsolutePositionRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            //选中
            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            int nSelectedIndex = -1;

            int nLocked = parameter.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            // Both conditions must hold. Any PID_HEIGHT_RELATIVE value other than -1, a missing
            // position item, or a position type other than 0 leaves nSelectedIndex at -1.
            if (nLocked == -1 && parameter.ItemExist(ParameterID.PID_HEIGHT_POSTION))
            {
                int nType = parameter.GetInt(ParameterID.PID_HEIGHT_POSTION);
                switch (nType)
                {
                    case 0://绝对
                        nSelectedIndex = 0;
                        break;
                    default:
                        break;
                }
            }

            parameter.Dispose();
            parameter = null;

            return nSelectedIndex;
        }
        /// <summary>
        /// Unlike the absolute spin and combo, the radio stays enabled whatever the position type,
        /// so the user can switch into absolute mode. Only in-line wrapping disables it.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Numeric spin for the absolute vertical offset. It uses the same enable rule as the absolute
    /// combo.
    /// </summary>
    internal class VerticalAbsolutePositionSpinUpdater : HwordNumberEditableUpdater
    {
        /// <summary>
        /// The returned key tells the caller whether a value exists. (false, 0) means nothing to
        /// show, and (true, x) carries the offset x.
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // The dictionary holds at most one pair per key, and nothing is ever removed from it.
            // Last() therefore yields the (true, value) pair once it has been added, and (false,
            // 0) on every early return or when the offset item is missing.
            Dictionary<bool, float> keyValuePairs = new Dictionary<bool, float>();
            keyValuePairs.Add(false, 0);

            if (!OnIsEnable())
            {
                return keyValuePairs.Last();
            }

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();

            if (ui == null)
            {
                return keyValuePairs.Last();
            }

            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            // The stored PID_ANCHOR_VT_TWIPS value goes through
            // HwordUnitConverter.ConvertTwipToEmu before it is reported. A missing item still
            // disposes the set and returns (false, 0).
            if (parameter.ItemExist(ParameterID.PID_ANCHOR_VT_TWIPS))
            {
                float fHeight = parameter.GetFloat(ParameterID.PID_ANCHOR_VT_TWIPS);
                keyValuePairs.Add(true, HwordUnitConverter.ConvertTwipToEmu(fHeight));
            }
            parameter.Dispose();
            parameter = null;

            return keyValuePairs.Last();
        }
        /// <summary>
        /// Enabled only outside in-line wrapping, with PID_HEIGHT_RELATIVE at -1 and
        /// PID_HEIGHT_POSTION at 0. OnGetValue calls this first, so a disabled spin always reports
        /// (false, 0).
        /// </summary>
        protected override bool OnIsEnable()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            bool bEnabled = false;

            int nLocked = parameter.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            if (nLocked == -1 && parameter.ItemExist(ParameterID.PID_HEIGHT_POSTION))
            {
                int nType = parameter.GetInt(ParameterID.PID_HEIGHT_POSTION);
                if (nType == 0)//绝对
                {
                    bEnabled = true;
                }
            }

            parameter.Dispose();
            parameter = null;
            return bEnabled;
        }
    }

    internal class VerticalAbsolutePositionComboUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (!OnIsEnabled())
                return -1;

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameterV = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            // Same fallbacks as the other anchor lists. The result is -1 without the anchor item,
            // and the raw enum integer for an anchor outside the eight cases.
            int nValue = -1;
            if (parameterV.ItemExist(ParameterID.PID_HEIGHT_ANCHOR))
            {
                nValue = parameterV.GetInt(ParameterID.PID_HEIGHT_ANCHOR);
                switch ((HwordDefine.HwordCoreDef.AnchorValue)nValue)
                {
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                        nValue = 0;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_PAGE:
                        nValue = 1;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_PARAGRAPH:
                        nValue = 2;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_LINE:
                        nValue = 3;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_TOP:
                        nValue = 4;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_BOTTOM:
                        nValue = 5;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE:
                        nValue = 6;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE:
                        nValue = 7;
                        break;
                    default:
                        break;
                }
            }

            parameterV.Dispose();
            parameterV = null;

            return nValue;
        }
        /// <summary>
        /// Same rule as the absolute spin's OnIsEnable. OnGetSelectedIndex checks it before any
        /// mapping, so a disabled combo returns -1.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameterV = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            bool bEnabled = false;

            int nLocked = parameterV.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            if (nLocked == -1 && parameterV.ItemExist(ParameterID.PID_HEIGHT_POSTION))
            {
                int nType = parameterV.GetInt(ParameterID.PID_HEIGHT_POSTION);//绝对
                if (nType == 0)
                {
                    bEnabled = true;
                }
            }

            parameterV.Dispose();
            parameterV = null;

            return bEnabled;
        }
    }

    /// <summary>
    /// Radio for the relative vertical mode. It returns 0 only when PID_HEIGHT_RELATIVE is -1 and
    /// PID_HEIGHT_POSTION is 1; otherwise it returns -1.
    /// </summary>
    internal class VerticalRelativePositionRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            //选中
            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            int nSelectedIndex = -1;
            int nLocked = parameter.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            if (nLocked == -1 && parameter.ItemExist(ParameterID.PID_HEIGHT_POSTION))
            {
                int nType = parameter.GetInt(ParameterID.PID_HEIGHT_POSTION);
                switch (nType)
                {
                    case 1://相对
                        nSelectedIndex = 0;
                        break;
                    default:
                        break;
                }
            }

            parameter.Dispose();
            parameter = null;

            return nSelectedIndex;
        }
        /// <summary>
        /// Like the absolute radio, it stays enabled regardless of position type so the mode can be
        /// switched. Only in-line wrapping disables it.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Spin for the relative vertical value. It follows the same (false, 0) / (true, value)
    /// contract as the absolute spin.
    /// </summary>
    internal class VerticalRelativePositionSpinUpdater : HwordNumberEditableUpdater
    {
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            Dictionary<bool, float> keyValuePairs = new Dictionary<bool, float>();
            keyValuePairs.Add(false, 0);

            if (!OnIsEnable())
            {
                return keyValuePairs.Last();
            }

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();

            if (ui == null)
            {
                return keyValuePairs.Last();
            }

            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            if (parameter.ItemExist(ParameterID.PID_ANCHOR_VT_TWIPS))
            {
                float fHeight = parameter.GetFloat(ParameterID.PID_ANCHOR_VT_TWIPS);
                // No unit conversion is applied here; the stored number is scaled by 100. For
                // example, 0.25 is shown as 25 and 12 as 1200.
                keyValuePairs.Add(true, fHeight * 100);
            }
            parameter.Dispose();
            parameter = null;
            return keyValuePairs.Last();
        }
        /// <summary>
        /// Enabled only outside in-line wrapping, with PID_HEIGHT_RELATIVE at -1 and
        /// PID_HEIGHT_POSTION at 1, the 相对 type.
        /// </summary>
        protected override bool OnIsEnable()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameter = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            bool bEnabled = false;

            int nLocked = parameter.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            if (nLocked == -1 && parameter.ItemExist(ParameterID.PID_HEIGHT_POSTION))
            {
                int nType = parameter.GetInt(ParameterID.PID_HEIGHT_POSTION);
                if (nType == 1)//相对
                {
                    bEnabled = true;
                }
            }

            parameter.Dispose();
            parameter = null;
            return bEnabled;
        }
    }

    /// <summary>
    /// Reference list for the relative value, with six entries: margin 0, page 1, margin top 2,
    /// bottom 3, inside 4, outside 5. ANCHOR_LINE and ANCHOR_PARAGRAPH are not listed, so they pass
    /// through as their raw enum integers.
    /// </summary>
    internal class VerticalRelativePositionComboUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (!OnIsEnabled())
                return -1;

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameterV = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            int nValue = -1;
            if (parameterV.ItemExist(ParameterID.PID_HEIGHT_ANCHOR))
            {
                nValue = parameterV.GetInt(ParameterID.PID_HEIGHT_ANCHOR);
                switch ((HwordDefine.HwordCoreDef.AnchorValue)nValue)
                {
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                        nValue = 0;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_PAGE:
                        nValue = 1;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_TOP:
                        nValue = 2;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_BOTTOM:
                        nValue = 3;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE:
                        nValue = 4;
                        break;
                    case HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE:
                        nValue = 5;
                        break;
                    default:
                        break;
                }
            }

            parameterV.Dispose();
            parameterV = null;

            return nValue;
        }
        /// <summary>
        /// Mirrors the absolute combo's rule but requires position type 1. A disabled combo
        /// therefore returns -1 from OnGetSelectedIndex.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            HwordAppModule.HwordUIHelper ui = HwordFrame.GetUIHelper();
            TalretecParameterSetModule.TalretecParameterSet parameterV = ui.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            bool bEnabled = false;

            int nLocked = parameterV.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            if (nLocked == -1 && parameterV.ItemExist(ParameterID.PID_HEIGHT_POSTION))
            {
                int nType = parameterV.GetInt(ParameterID.PID_HEIGHT_POSTION);//相对
                if (nType == 1)
                {
                    bEnabled = true;
                }
            }

            parameterV.Dispose();
            parameterV = null;

            return bEnabled;
        }
    }

    /// <summary>
    /// 随文字移动
    /// </summary>
    internal class MoveObjectWithTextUpdater : HwordUpdater
    {
        /// <summary>
        /// Widgets that are not checkable are skipped before base.OnUpdate runs. widget.IsEnabled
        /// is read after base.OnUpdate, and a disabled widget keeps whatever check state it already
        /// had.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecCheckable pITalretecCheckable))
            {
                return;
            }
            base.OnUpdate(widget, flag);
            if (!widget.IsEnabled)
            {
                return;
            }

            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSetModule.TalretecParameterSet parameter = uiHelper.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            // The defaults are chosen so that a missing item cannot satisfy the check below. A
            // missing relative item gives 0 instead of -1, and a missing type or anchor gives -1.
            int nLock = 0;
            if (parameter.ItemExist(ParameterID.PID_HEIGHT_RELATIVE))
            {
                nLock = parameter.GetInt(ParameterID.PID_HEIGHT_RELATIVE);
            }

            int nType = -1;
            if (parameter.ItemExist(ParameterID.PID_HEIGHT_POSTION))
            {
                nType = parameter.GetInt(ParameterID.PID_HEIGHT_POSTION);
            }

            int nValue = -1;
            if (parameter.ItemExist(ParameterID.PID_HEIGHT_ANCHOR))
            {
                nValue = parameter.GetInt(ParameterID.PID_HEIGHT_ANCHOR);
            }

            // Checked only for one combination: relative value -1, position type 0, and anchor
            // ANCHOR_LINE. This is the state the absolute radio and combo display as absolute mode
            // relative to line. Any other combination, including missing items, unchecks the box.
            if (nLock == -1 && nType == 0 && nValue == (int)HwordDefine.HwordCoreDef.AnchorValue.ANCHOR_LINE)
            {
                pITalretecCheckable.IsChecked = true;
            }
            else
            {
                pITalretecCheckable.IsChecked = false;
            }

            parameter.Dispose();
            parameter = null;
        }
    }

    /// <summary>
    /// 重叠
    /// </summary>
    internal class AllowOverlapUpdater : HwordUpdater
    {
        /// <summary>
        /// Disabled during in-line wrapping, otherwise always enabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does not call base.OnUpdate or look at the enable state; it mirrors PID_OVERLAP straight
        /// into the check box. Value 1 checks it, while 0, any other number or a missing item
        /// unchecks it.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecCheckable pITalretecCheckable))
            {
                return;
            }

            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSetModule.TalretecParameterSet parameter = uiHelper.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            int nValue = 0;
            if (parameter.ItemExist(ParameterID.PID_OVERLAP))
            {
                nValue = parameter.GetInt(ParameterID.PID_OVERLAP);
            }

            if (nValue == 1)
            {
                pITalretecCheckable.IsChecked = true;
            }
            else
            {
                pITalretecCheckable.IsChecked = false;
            }

            parameter.Dispose();
            parameter = null;
        }
    }

    /// <summary>
    /// 锁定标记
    /// </summary>
    internal class LockAnchorUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same pattern as the overlap updater, using PID_LOCK_ANCHOR. Only a stored 1 checks the
        /// box; every other value and a missing item uncheck it.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecCheckable pITalretecCheckable))
            {
                return;
            }

            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSetModule.TalretecParameterSet parameter = uiHelper.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            int nValue = 0;
            if (parameter.ItemExist(ParameterID.PID_LOCK_ANCHOR))
            {
                nValue = parameter.GetInt(ParameterID.PID_LOCK_ANCHOR);
            }

            if (nValue == 1)
            {
                pITalretecCheckable.IsChecked = true;
            }
            else
            {
                pITalretecCheckable.IsChecked = false;
            }


            parameter.Dispose();
            parameter = null;
        }
    }

    /// <summary>
    /// 兼容标记
    /// </summary>
    internal class LayoutInTableCellUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The document's compatibility mode is tested before the shape's anchor set is fetched. In
        /// the two early-exit cases the box is forced checked and disabled through the
        /// ITalretecCommanding cast, and no anchor data is read.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecCheckable pITalretecCheckable))
            {
                return;
            }

            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            // These are document-level properties obtained through the marker's status manager
            // proxy. They do not depend on the current selection.
            TalretecParameterSetModule.TalretecParameterSet docVariables = HwordApp.Marker.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet();
            if (!docVariables.ItemExist(HwordPropertyID.PID_COMPATIBILITYMODE))
            {
                pITalretecCheckable.IsChecked = true;
                (pITalretecCheckable as ITalretecCommanding).IsEnabled = false;
                return;
            }
            HwordDefine.HwordCoreDef.CompatibilityMode cm = (HwordDefine.HwordCoreDef.CompatibilityMode)docVariables.GetUInt(HwordPropertyID.PID_COMPATIBILITYMODE);
            // The comparison uses the enum's numeric order. Any mode declared with a larger value
            // than COMPATIBILITY_MODE_WORD_2010 forces the box checked and disabled, while that
            // mode or a lower one falls through to the shape's own PID_LAYOUT_IN_CELL value.
            if (cm > HwordDefine.HwordCoreDef.CompatibilityMode.COMPATIBILITY_MODE_WORD_2010)
            {
                pITalretecCheckable.IsChecked = true;
                (pITalretecCheckable as ITalretecCommanding).IsEnabled = false;
                return;
            }

            TalretecParameterSetModule.TalretecParameterSet parameter = uiHelper.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            // Only a stored 1 checks the box. Zero, other values or a missing item leave it
            // unchecked.
            int nValue = 0;
            if (parameter.ItemExist(ParameterID.PID_LAYOUT_IN_CELL))
            {
                nValue = parameter.GetInt(ParameterID.PID_LAYOUT_IN_CELL);
            }

            if (nValue == 1)
            {
                pITalretecCheckable.IsChecked = true;
            }
            else
            {
                pITalretecCheckable.IsChecked = false;
            }

            parameter.Dispose();
            parameter = null;
        }
    }

    /// <summary>
    /// Recursively puts a widget subtree into a "don't care" state. Numeric widgets get IsDontCare
    /// set, and color buttons lose their ColorInfo.
    /// </summary>
    internal class DonCareMaker
    {
        /// <summary>
        /// A Label returns immediately, so nothing under it is visited. Children are processed
        /// before the widget's own flags. IWidgetCollection is tested before Zone, so a widget
        /// implementing both is walked once through the collection's Children. The numeric and
        /// color checks are not in else branches, so a container that is also numberable or a
        /// ColorButton is reset as well.
        /// </summary>
        public static void Set(Widget widget)
        {
            if (widget is Label)
            {
                return;
            }
            if (widget is IWidgetCollection pCollection)
            {
                foreach (Widget pWidget in pCollection.Children)
                {
                    Set(pWidget);
                }
            }
            else if (widget is Zone pZone)
            {
                foreach (Widget pWidget in pZone.Children)
                {
                    Set(pWidget);
                }
            }

            if (widget is ITalretecNumberable number)
            {
                number.IsDontCare = true;
            }

            if (widget is ColorButton pColor)
            {
                pColor.ColorInfo = null;
            }
        }
    }

    /// <summary>
    /// 羽化
    /// </summary>
    internal class ShapeSoftEdgeSizeUpdater : HwordUpdater
    {
        private TalretecParameterSetModule.TalretecParameterSet GetParameterSet()
        {
            return null;
        }

        /// <summary>
        /// The edit is disabled first, so every early return leaves it disabled: no helper, no
        /// Shape set, or no soft-edge options. After that, the source of the value depends on the
        /// selection type.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }
            if (!(widget is ITalretecNumberEditable pEdit))
            {
                return;
            }
            pEdit.IsEnabled = false;
            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            HwordFrame fr = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy marker = fr.Marker;
            // Object selections read soft-edge data from the Shape parameter set. Every other
            // selection type falls through to the AnchorHeight set.
            HwordAppModule.SelectionType type = marker.GetSelectionType();

            //图形
            if (type == HwordAppModule.SelectionType.Object)
            {
                TalretecParameterSetModule.TalretecParameterSet shape = uiHelper.GetParameterSet(HwordAppModule.ParameterType.Shape, -1, -1);
                if (shape == null)
                {
                    pEdit.IsDontCare = true;
                    return;
                }

                // The options item alone enables the edit. If it lacks the radius item, the edit
                // is enabled but shown as don't care.
                if (shape.ItemExist(ParameterID.PID_SHAPE_SOFTEDGE_OPTIONS))
                {
                    TalretecParameterSet softEg = shape.GetItemSet(ParameterID.PID_SHAPE_SOFTEDGE_OPTIONS);
                    pEdit.IsEnabled = true;
                    if (softEg.ItemExist(ParameterID.PID_SHAPE_SOFTEDGE_RADIUSINEMU))
                    {
                        pEdit.Value = softEg.GetFloat(ParameterID.PID_SHAPE_SOFTEDGE_RADIUSINEMU);
                    }
                    else
                    {
                        pEdit.IsDontCare = true;
                    }
                    // The nested options set is disposed before its parent shape set.
                    softEg.Dispose();
                    softEg = null;
                    shape.Dispose();
                    return;
                }
                pEdit.IsDontCare = true;
                shape.Dispose();
                return;
            }

            pEdit.IsEnabled = false;
            TalretecParameterSetModule.TalretecParameterSet parameter = uiHelper.GetParameterSet(HwordAppModule.ParameterType.AnchorHeight, -1, -1);

            // For non-object selections, only a positive PID_SHAPE_SOFTEDGE_XSELECTED enables the
            // edit. For example, 2 enables it, while 0 or a missing item keeps it disabled. The
            // value is filled from PID_SHAPE_SOFTEDGE, or marked don't care, in either case.
            int nValue = 0;
            if (parameter.ItemExist(ParameterID.PID_SHAPE_SOFTEDGE_XSELECTED))
            {
                nValue = parameter.GetInt(ParameterID.PID_SHAPE_SOFTEDGE_XSELECTED);
                if (nValue > 0)
                    pEdit.IsEnabled = true;
            }
            if (parameter.ItemExist(ParameterID.PID_SHAPE_SOFTEDGE))
            {
                float fValue = parameter.GetFloat(ParameterID.PID_SHAPE_SOFTEDGE);
                pEdit.Value = fValue;
            }
            else
            {
                pEdit.IsDontCare = true;
            }

            parameter.Dispose();
            parameter = null;
        }
    }
}
