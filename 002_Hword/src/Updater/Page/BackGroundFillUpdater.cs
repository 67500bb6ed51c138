/*
 * Drives the page background fill dialog. BackgroundFillTabUpdater selects the tab that matches
 * the current fill type. The other classes bind the none-color, color-button and color-picker base
 * updaters to one of three parameter types: HWDParaBackground for the fill color and its empty
 * option, HWDParaBackgroundPattern for the pattern foreground, and HWDParaBackgroundPattern2 for
 * the pattern background.
 */
using Talretec.Controls;
using static HwordDefine.HwordCoreDef;
using TalretecParameterSetModule;
using HwordAppModule;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;

namespace Hword.Updater.Page
{
    class BackgroundFillTabUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            Tab tab = widget as Tab;
            if (tab == null)
                return;
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
                return;
            TalretecParameterSet paraSet = helper.GetParameterSet(HwordAppModule.ParameterType.HWDParaBackgroundFill, -1, -1);
            if (paraSet == null)
                return;
            // Stays at tab 0 when the set has no fill type item or the type is not mapped below.
            int seleVal = 0;
            if (paraSet.ItemExist((int)BackgroundNodeItemDef.BNI_FILLTYPE))
            {
                // Maps fill types to tab positions: background 0, solid 1, shade 2, pattern 3, and
                // texture or picture 4. For example, FILL_PICTURE selects tab 4.
                switch ((FillType)paraSet.GetInt((int)BackgroundNodeItemDef.BNI_FILLTYPE))
                {
                    case FillType.FILL_BACKGROUND:
                        seleVal = 0;
                        break;
                    case FillType.FILL_SOLID:
                        seleVal = 1;
                        break;
                    case FillType.FILL_SHADE:
                        seleVal = 2;
                        break;
                    case FillType.FILL_PATTERN:
                        seleVal = 3;
                        break;
                    case FillType.FILL_TEXTURE:
                    case FillType.FILL_PICTURE:
                        seleVal = 4;
                        break;
                    default:
                        break;
                }
            }

            // The selection is changed only while IsEventLock is set, and the lock is cleared
            // right after, so these three lines belong together.
            tab.IsEventLock = true;
            tab.SelectedIndex = seleVal;
            tab.IsEventLock = false;
        }
    }

    class BackgroundFillEmptyUpdater : HwordNoneColorUpdater
    {
        public BackgroundFillEmptyUpdater()
            : base(HwordAppModule.ParameterType.HWDParaBackground)
        {
        }
    }

    /// <summary>
    /// The color button and picker share HWDParaBackground with the empty option above, so all
    /// three act on one parameter set.
    /// </summary>
    class BackgroundFillColorUpdater : HwordColorButtonWSUpdater
    {
        public BackgroundFillColorUpdater()
            : base(HwordAppModule.ParameterType.HWDParaBackground)
        {
        }
    }

    class BackgroundFillColorListUpdater : HwordColorPickerUpdater
    {
        public BackgroundFillColorListUpdater()
            : base(HwordAppModule.ParameterType.HWDParaBackground)
        {
        }
    }

    /// <summary>
    /// The pattern foreground color uses HWDParaBackgroundPattern for both its button and its
    /// picker.
    /// </summary>
    class BackgroundFillPatternForegroundColorUpdater : HwordColorButtonWSUpdater
    {
        public BackgroundFillPatternForegroundColorUpdater()
            : base(HwordAppModule.ParameterType.HWDParaBackgroundPattern)
        {
        }
    }

    class BackgroundFillPatternForegroundColorListUpdater : HwordColorPickerUpdater
    {
        public BackgroundFillPatternForegroundColorListUpdater()
            : base(HwordAppModule.ParameterType.HWDParaBackgroundPattern)
        {
        }
    }

    /// <summary>
    /// The pattern background color uses HWDParaBackgroundPattern2. Swapping it with the foreground
    /// type would swap the two pattern colors.
    /// </summary>
    class BackgroundFillPatternBackgroundColorUpdater : HwordColorButtonWSUpdater
    {
        public BackgroundFillPatternBackgroundColorUpdater()
            : base(HwordAppModule.ParameterType.HWDParaBackgroundPattern2)
        {
        }
    }

    class BackgroundFillPatternBackgroundColorListUpdater : HwordColorPickerUpdater
    {
        public BackgroundFillPatternBackgroundColorListUpdater()
            : base(HwordAppModule.ParameterType.HWDParaBackgroundPattern2)
        {
        }
    }
}
