/*
 * Maps slide formatting commands to numeric engine action ids and dialog parameters. The theme,
 * color, font, effect and background list actors read the current frame's view type, and in normal
 * view the slide master or selected page count, to pick an action id. They return -1 when there is
 * no frame or the view has no case. The slide size actors put a preset type, width and height into
 * the default parameter set, and OnModify compares that preset with the slide size read from the
 * frame's marker before deferring to the base. PageSetupDlgActor converts between slide size types
 * and dialog list indices in both directions.
 */
using Talretec.Controls.Views;
using TalretecParameterSetModule;
using Hsl.Define;
namespace Hsl.Actor.Format
{
    /// <summary>
    /// Shared base for the three theme lists: it fixes the parameter type, picks the action id from
    /// the view and reports itself as asynchronous, so the subclasses only choose a group index.
    /// </summary>
    class ThemeListBaseActor : HslSelectEditableActor
    {
        public ThemeListBaseActor()
        {
            ParameterType = HslAppModule.ParameterType.ThemeIcon;
        }

        /// <summary>
        /// Returns -1 when there is no current frame or the view is not normal, notes or notes
        /// master. Both index arguments are ignored, so every item maps to the same action for a
        /// given view.
        /// </summary>
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var actionId = 0;
            switch (frame.GetWorkPageSlideType())
            {
                case HslDef.HslSlideType.HslSlidePage: // 普通视图
                    // Selected pages are checked before masters: two selected pages and three
                    // masters give 33980, not 33978. Only a single selected page with a single
                    // master reaches 33979.
                    if (frame.GetSelectPageCount() > 1)
                    {
                        actionId = 33980;
                    }
                    else if (frame.GetSlideMasterCount() > 1)
                    {
                        actionId = 33978;
                    }
                    else
                    {
                        actionId = 33979;
                    }
                    break;
                // Notes and notes master share one id. Layout, master and handout master views
                // fall to the default and return -1, unlike in the color, font and effect actors.
                case HslDef.HslSlideType.HslSlideNote: // 备注视图
                case HslDef.HslSlideType.HslNoteMaster: // 备注母版视图
                    actionId = 33976;
                    break;
                default:
                    return -1;
            }
            return actionId;
        }

        /// <summary>
        /// All three theme list subclasses inherit this asynchronous flag.
        /// </summary>
        protected override bool OnIsAsync()
        {
            return true;
        }
    }

    class ThemeCurrentListActor : ThemeListBaseActor
    {
        /// <summary>
        /// Items of this list are always in group 0, whatever the id.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }
    }

    class ThemeUserListActor : ThemeListBaseActor
    {
        /// <summary>
        /// Items of this list are always in group 1, whatever the id.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return 1;
        }
    }

    class ThemeDefaultListActor : ThemeListBaseActor
    {
        /// <summary>
        /// Uses group 2 only when the UI helper counts at least one theme in group 2. A missing
        /// frame, a missing helper or a zero count all fall back to group 1, the same group the
        /// user list uses.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return 1;
            }

            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return 1;
            }

            return helper.GetThemeCount(2) > 0 ? 2 : 1;
        }
    }

    class ThemeColorListActor : HslSelectEditableActor
    {
        public ThemeColorListActor()
        {
            ParameterType = HslAppModule.ParameterType.ColorIcon;
        }

        /// <summary>
        /// The group is the numeric id itself: "3" gives 3, and an empty or non-numeric id gives
        /// -1. int.TryParse also accepts a sign and surrounding spaces, so "-2" gives -2.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            var index = 0;

            if (!int.TryParse(id, out index))
            {
                return -1;
            }

            return index;
        }

        /// <summary>
        /// Unlike the theme lists, layout, master and handout master views get ids here. In normal
        /// view only the slide master count matters: two masters give 33989, and one gives 33988.
        /// </summary>
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var actionId = 0;
            switch (frame.GetWorkPageSlideType())
            {
                case HslDef.HslSlideType.HslSlidePage: // 普通视图
                    if (frame.GetSlideMasterCount() > 1)
                    {
                        actionId = 33989;
                    }
                    else
                    {
                        actionId = 33988;
                    }
                    break;
                case HslDef.HslSlideType.HslSlideLayout: // 版式母版视图
                case HslDef.HslSlideType.HslSlideMaster: // 母版视图
                    actionId = 33991;
                    break;
                case HslDef.HslSlideType.HslSlideNote: // 备注视图
                    actionId = 33994;
                    break;
                case HslDef.HslSlideType.HslNoteMaster: // 备注母版视图
                    actionId = 33996;
                    break;
                case HslDef.HslSlideType.HslHandoutMaster: // 讲义母版视图
                    actionId = 33997;
                    break;
                default:
                    return -1;
            }
            return actionId;
        }
    }

    /// <summary>
    /// Same view-to-action shape as the color list, but with its own ids and the default value of
    /// ParameterType instead of an icon type.
    /// </summary>
    class ThemeFontListActor : HslSelectEditableActor
    {
        public ThemeFontListActor()
        {
            ParameterType = default(HslAppModule.ParameterType);
        }
        /// <summary>
        /// Parses the group exactly as the color list does: "0" gives 0, and "x" gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            var index = 0;

            if (!int.TryParse(id, out index))
            {
                return -1;
            }

            return index;
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var actionId = 0;
            switch (frame.GetWorkPageSlideType())
            {
                // As in the color list, the selected page count plays no part here, only whether
                // there is more than one slide master.
                case HslDef.HslSlideType.HslSlidePage: // 普通视图
                    if (frame.GetSlideMasterCount() > 1)
                    {
                        actionId = 33965;
                    }
                    else
                    {
                        actionId = 33964;
                    }
                    break;
                case HslDef.HslSlideType.HslSlideLayout: // 版式母版视图
                case HslDef.HslSlideType.HslSlideMaster: // 母版视图
                    actionId = 33966;
                    break;
                case HslDef.HslSlideType.HslSlideNote: // 备注视图
                    actionId = 33968;
                    break;
                case HslDef.HslSlideType.HslNoteMaster: // 备注母版视图
                    actionId = 33969;
                    break;
                case HslDef.HslSlideType.HslHandoutMaster: // 讲义母版视图
                    actionId = 33970;
                    break;
                default:
                    return -1;
            }

            return actionId;
        }
    }

    /// <summary>
    /// Keeps the inherited OnGetGroupIndex and changes only the parameter type and the per-view
    /// action ids.
    /// </summary>
    class ThemeEffectListActor : HslSelectEditableActor
    {
        public ThemeEffectListActor()
        {
            ParameterType = default(HslAppModule.ParameterType);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var actionId = 0;
            switch (frame.GetWorkPageSlideType())
            {
                case HslDef.HslSlideType.HslSlidePage: // 普通视图
                    if (frame.GetSlideMasterCount() > 1)
                    {
                        actionId = 33957;
                    }
                    else
                    {
                        actionId = 33956;
                    }
                    break;
                case HslDef.HslSlideType.HslSlideLayout: // 版式母版视图
                case HslDef.HslSlideType.HslSlideMaster: // 母版视图
                    actionId = 33958;
                    break;
                case HslDef.HslSlideType.HslSlideNote: // 备注视图
                    actionId = 33960;
                    break;
                case HslDef.HslSlideType.HslNoteMaster: // 备注母版视图
                    actionId = 33961;
                    break;
                case HslDef.HslSlideType.HslHandoutMaster: // 讲义母版视图
                    actionId = 33962;
                    break;
                default:
                    return -1;
            }
            return actionId;
        }
    }

    /// <summary>
    /// Background list: the only list actor here that gives master and layout views separate ids.
    /// </summary>
    class ThemeBackgroundListActor : HslSelectEditableActor
    {
        public ThemeBackgroundListActor()
        {
            ParameterType = HslAppModule.ParameterType.BkgrndIcon;
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var actionId = 0;
            switch (frame.GetWorkPageSlideType())
            {
                case HslDef.HslSlideType.HslSlidePage: // 普通视图
                    if (frame.GetSlideMasterCount() > 1)
                    {
                        actionId = 34080;
                    }
                    else
                    {
                        actionId = 34076;
                    }
                    break;
                // Master and layout views are split here (34081 and 34082), while the color, font
                // and effect actors share one id for both.
                case HslDef.HslSlideType.HslSlideMaster: // 母版视图
                    actionId = 34081;
                    break;
                case HslDef.HslSlideType.HslSlideLayout: // 版式母版视图
                    actionId = 34082;
                    break;
                case HslDef.HslSlideType.HslSlideNote: // 备注视图
                    actionId = 34233;
                    break;
                case HslDef.HslSlideType.HslNoteMaster: // 备注母版视图
                    actionId = 34232;
                    break;
                case HslDef.HslSlideType.HslHandoutMaster: // 讲义母版视图
                    actionId = 34231;
                    break;
                default:
                    return -1;
            }
            return actionId;
        }
    }

    /// <summary>
    /// Shows the workspace item registered under IDC_ObjectProperty.
    /// </summary>
    class BackgroundDlgActor : HslWorkspaceViewActor
    {
        public BackgroundDlgActor()
        {
            WorkspaceId = "IDC_ObjectProperty";
        }

        /// <summary>
        /// The selection is cleared before the base call, so the marker has nothing selected when
        /// the base shows the item. With no frame or no marker, the base call still runs.
        /// </summary>
        protected override void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            var frame = HslApp.Instance.Current;
            if (frame != null)
            {
                var marker = frame.GetMarker();
                marker?.UnselectAll(true);
            }

            base.OnVisibleWorkSpaceItem(workspaceitem);
        }

    }

    /// <summary>
    /// Adds nothing to HslActor, so all behaviour comes from the base class.
    /// </summary>
    class OriginSlideBackgroundActor : HslActor
    {
        public OriginSlideBackgroundActor()
        {

        }


    }

    /// <summary>
    /// Adds nothing to HslActor, so all behaviour comes from the base class.
    /// </summary>
    class HideBackgroundGraphicsActor : HslActor
    {
        public HideBackgroundGraphicsActor()
        {

        }
    }

    /// <summary>
    /// Applies a fixed slide size preset. The preset travels in the default parameter set, and
    /// OnModify checks it against the size the marker reports for the current slides.
    /// </summary>
    class SlideSizeBaseActor : HslDlgActor
    {
        /// <summary>
        /// Preset type, written to key 28672 by OnGetDefault.
        /// </summary>
        protected int SizeType { get; set; }

        protected int SizeWidth { get; set; }

        protected int SizeHeight { get; set; }

        /// <summary>
        /// With no arguments the preset is 9144000 by 6858000, a 4:3 ratio, with SizeType 0.
        /// </summary>
        public SlideSizeBaseActor()
        {
            SizeType = 0;
            SizeWidth = 9144000;
            SizeHeight = 6858000;
        }

        public SlideSizeBaseActor(int type, int width, int height)
        {
            SizeType = type;
            SizeWidth = width;
            SizeHeight = height;
        }


        /// <summary>
        /// If the base fails to fill the set, false is returned and no preset key is written. Keys
        /// 28672 to 28674 written here are the ones OnModify reads back as the menu values.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            //执行默认方法，填充默认设置
            if (!base.OnGetDefault(ref set))
            {
                return false;
            }
            //设置默认值
            set.SetUInt(28672, 6, SizeType);
            set.SetUInt(28673, 8, SizeWidth);
            set.SetUInt(28674, 8, SizeHeight);

            return true;
        }


        /// <summary>
        /// Returns 0 when there is no frame, no marker, or the current size cannot be read. It
        /// returns 1 without calling the base in two cases below, and otherwise the base decides.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSet set)
        {
            var appFrame = HslApp.Instance.Current;
            if (appFrame == null)
            {
                return 0;
            }

            var marker = appFrame.GetMarker();

            if (marker == null)

            {
                return 0;
            }

            // The marker fills a fresh set, which is read with the same three keys the preset uses
            // and disposed before the comparison.
            TalretecParameterSet engineSet = new TalretecParameterSet(12368);

            if (!marker.GetSlideSize(engineSet))
            {
                return 0;
            }

            var type = engineSet.GetUInt(28672);
            var width = engineSet.GetUInt(28673);
            var height = engineSet.GetUInt(28674);
            engineSet.Dispose();

            var menuType = set.GetUInt(28672);
            var menuWidth = set.GetUInt(28673);
            var menuHeight = set.GetUInt(28674);
            // Going from exactly the 4:3 preset to exactly the 12192000 by 6858000 custom size
            // returns 1, even though the ratios differ (1.333 against 1.778).
            if (IsScreen43(type, width, height) && IsWideScreen(menuType, menuWidth, menuHeight))
            {
                return 1;
            }

            //宽高比一致时，无需弹框提醒
            var ratio = (float) width / (float) height;
            // For example, a 16:9 slide of 9144000 by 5143500 and the 12192000 by 6858000 preset
            // both reduce to 16/9, so switching between them returns 1 here.
            var menuRatio = (float) menuWidth / (float) menuHeight;
            if (ratio == menuRatio)
            {
                return 1;
            }

            return base.OnModify(ref set);
        }

        /// <summary>
        /// Registers one dialog-to-set mapping, from dialog slot 0 to key 28675. Type, width and
        /// height come from OnGetDefault, not from the dialog.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            Talretec.Office.Dlg.ParameterSetConverter dlgConvert = new Talretec.Office.Dlg.ParameterSetConverter(0, SetId);
            dlgConvert.Add(0, 6, 28675, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            return dlgConvert;
        }

        /// <summary>
        /// True only for the exact 4:3 preset: a screen4x3 type with any other dimensions fails.
        /// </summary>
        private bool IsScreen43(int type, int width, int height)
        {
            if (type == (int) HslDef.ST_SlideSizeType.ST_SlideSizeType_screen4x3
                && width == 9144000
                && height == 6858000)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for the custom type at exactly 12192000 by 6858000, the values
        /// SlideSizeWideScreenActor uses.
        /// </summary>
        private bool IsWideScreen(int type, int width, int height)
        {
            if (type == (int) HslDef.ST_SlideSizeType.ST_SlideSizeType_custom
                && width == 12192000
                && height == 6858000)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Preset whose type and dimensions are exactly the ones IsScreen43 checks.
    /// </summary>
    class SlideSize43Actor : SlideSizeBaseActor
    {
        public SlideSize43Actor() : base((int) HslDef.ST_SlideSizeType.ST_SlideSizeType_screen4x3, 9144000, 6858000)
        {
        }
    }

    /// <summary>
    /// 9144000 by 5143500 is 16:9, with the same width as the 4:3 preset.
    /// </summary>
    class SlideSize169Actor : SlideSizeBaseActor
    {
        public SlideSize169Actor() : base((int) HslDef.ST_SlideSizeType.ST_SlideSizeType_screen16x9, 9144000, 5143500)
        {
        }
    }

    /// <summary>
    /// Widescreen is stored as the custom type, keeping the 4:3 height while the width grows to
    /// 12192000.
    /// </summary>
    class SlideSizeWideScreenActor : SlideSizeBaseActor
    {
        public SlideSizeWideScreenActor() : base((int) HslDef.ST_SlideSizeType.ST_SlideSizeType_custom, 12192000, 6858000)
        {
        }

    }

    //页面设置参数转换
    class PageSetupDlgActor : HslDlgActor
    {
        public PageSetupDlgActor()
        {
        }

        /// <summary>
        /// Slot 0 arrives holding a size type and leaves holding a dialog list index, worked out
        /// with the width and height in slots 1 and 2. For example, custom at 12192000 by 6858000
        /// becomes 3.
        /// </summary>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            int type = dlgSet.GetUInt(0);
            int width = dlgSet.GetUInt(1);
            int height = dlgSet.GetUInt(2);
            dlgSet.SetUInt(0, 6, GetDlgPageType((HslDef.ST_SlideSizeType)type, width, height));
        }

        /// <summary>
        /// Reverses OnUpdateDlgSet on key 28672, turning the chosen list index back into a size
        /// type.
        /// </summary>
        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            int pageIndex = engineSet.GetUInt(28672);
            engineSet.SetUInt(28672, 6, (int)GetPageType(pageIndex));
        }

        /// <summary>
        /// Indices 3 and 13 and any unknown index all become custom, so only the width and height
        /// tell widescreen apart from other custom sizes.
        /// </summary>
        private HslDef.ST_SlideSizeType GetPageType(int index)
        {
            switch (index)
            {
                case 0:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_screen4x3;
                case 1:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_screen16x9;
                case 2:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_screen16x10;
                case 3:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_custom;
                case 4:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_letter;
                case 5:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_ledger;
                case 6:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_A3;
                case 7:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_A4;
                case 8:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_B4ISO;
                case 9:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_B5ISO;
                case 10:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_35mm;
                case 11:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_overhead;
                case 12:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_banner;
                case 13:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_custom;
                default:
                    return HslDef.ST_SlideSizeType.ST_SlideSizeType_custom;
            }
        }

        /// <summary>
        /// Custom sizes are split by dimensions: 12192000 by 6858000 in either orientation gives 3.
        /// Any other custom size gives 13, as does any type without a case.
        /// </summary>
        private int GetDlgPageType(HslDef.ST_SlideSizeType type, int width, int height)
        {
            switch (type)
            {
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_screen4x3:
                    return 0;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_screen16x9:
                    return 1;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_screen16x10:
                    return 2;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_letter:
                    return 4;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_ledger:
                    return 5;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_A3:
                    return 6;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_A4:
                    return 7;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_B4ISO:
                    return 8;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_B5ISO:
                    return 9;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_35mm:
                    return 10;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_overhead:
                    return 11;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_banner:
                    return 12;
                case HslDef.ST_SlideSizeType.ST_SlideSizeType_custom:
                    if ((width == 12192000 && height == 6858000) ||
                        (width == 6858000 && height == 12192000))
                    {
                        return 3;
                    }
                    else
                    {
                        return 13;
                    }
                default:
                    return 13;
            }
        }

        /// <summary>
        /// Maps dialog slots 0 to 6 onto keys 28672 to 28678 in order, all in the dialog-to-set
        /// direction. Slots 0 to 2 land on the keys the slide size actors use for type, width and
        /// height.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {

            Talretec.Office.Dlg.ParameterSetConverter dlgConvert = new Talretec.Office.Dlg.ParameterSetConverter(0, SetId);
            dlgConvert.Add(0, 6, 28672, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            dlgConvert.Add(1, 8, 28673, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            dlgConvert.Add(2, 8, 28674, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            dlgConvert.Add(3, 6, 28675, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            dlgConvert.Add(4, 6, 28676, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            dlgConvert.Add(5, 8, 28677, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            dlgConvert.Add(6, 6, 28678, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToSet);
            return dlgConvert;
        }

    }
}
