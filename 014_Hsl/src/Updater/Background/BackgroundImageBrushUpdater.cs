/*
 * Fills the background fill panel's widgets from the current frame's shape and background-image
 * parameter sets. Each updater reads nested sets by numeric item keys and pushes the values into
 * controls found by id. Every method reaches its state through HslApp.Instance.Current and returns
 * quietly, or reports disabled or -1, when the frame, the helper or a needed set is missing. The
 * image brush updater reads alpha, tile and stretch settings, chooses which widget group is
 * visible and then records the brush as recent. The recolor panel, brightness, contrast and
 * watermark updaters all read the background image effect set from the frame's property cache,
 * while many classes only subclass a base updater and add no members.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using HslAppModule;
using TalretecParameterSetModule;
using Hsl.Updater.Shape;

namespace Hsl.Updater.Background
{
    //背景图片填充项
    class BackgroundImageBrushUpdater : BrushUpdater
    {
        /// <summary>
        /// Descends from the shape set to item 40962 (picSet) and then to its item 40966
        /// (fillPropSet). A missing level stops the update before any widget changes and before
        /// SetRecentBrush at the end.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) //背景填充的UI更新。
        {
            if (widget == null)
            {
                return;
            }
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            // The arguments -1, -1 are passed as they stand; item 40962 of the returned set holds
            // the picture fill read below.
            TalretecParameterSet imageSet = helper.GetParameterSet(ParameterType.Shape, -1, -1);
            if (imageSet == null)
            {
                return;
            }
            TalretecParameterSet picSet = imageSet.GetItemSet(40962);
            if (picSet == null)
            {
                return;
            }
            // ItemExist is checked before GetItemSet, so a picture set without item 40966 leaves
            // the whole panel untouched.
            if (!picSet.ItemExist(40966))
            {
                return;
            }
            TalretecParameterSet fillPropSet = picSet.GetItemSet(40966);
            if (fillPropSet == null)
            {
                return;
            }
            // Alpha stays 0 unless every level down to brush item 40961 exists, and the controls
            // are still set in that case. The stored fraction is scaled by 100, so 0.25 shows as
            // 25 on both the slider and the spin.
            float alpha = 0;
            if (fillPropSet.ItemExist(40974))
            {
                TalretecParameterSet transSet = fillPropSet.GetItemSet(40974);
                if (transSet != null && transSet.ItemExist(40962))
                {
                    TalretecParameterSet brushSet = transSet.GetItemSet(40962);
                    if (brushSet != null && brushSet.ItemExist(40961))
                    {
                        alpha = brushSet.GetFloat(40961) * 100;
                    }
                }
            }
            {
                // Each Find below casts widget to View and uses the cast result at once, so this
                // path relies on the widget being a View.
                ITalretecNumberEditable slider = (widget as Talretec.Controls.Views.View).Find("IDC_ImageAlphaSlider", true) as ITalretecNumberEditable;
                if (slider != null)
                {
                    slider.Value = alpha;
                }
                ITalretecNumberEditable spin = (widget as Talretec.Controls.Views.View).Find("IDC_ImageAlphaSpin", true) as ITalretecNumberEditable;
                if (spin != null)
                {
                    spin.Value = alpha;
                }
            }
            // Item 40966 of fillPropSet selects the layout. When it is absent the value stays -1,
            // which collapses both widget groups and clears the tile check. The value 1 takes the
            // final else branch, and any other value is treated as tiling.
            int iStyleIndex = -1;
            if (fillPropSet.ItemExist(40966))
            {
                iStyleIndex = fillPropSet.GetInt(40966);
            }
            // All layout handling hangs on this tile check box. Without it no spins, buttons or
            // visibilities change, though SetRecentBrush still runs.
            Check bTileUI = (widget as Talretec.Controls.Views.View).Find("IDC_ImageBrushTileStyle", true) as Check;
            if (bTileUI != null)
            {
                int iTileStyle = 0;
                // These locals only carry values on their way to the spins; nothing reads them
                // after the branches.
                float scaleX = 0, scaleY = 0, offsetX = 0, offsetY = 0, left = 0, right = 0, top = 0, bottom = 0;
                if (iStyleIndex == -1) //拉伸
                {
                    // Both groups are collapsed here, so with no style item neither tile nor
                    // stretch controls are shown.
                    Linear stretchWidgetList = (widget as Talretec.Controls.Views.View).Find("IDC_StretchWidgetSet", true) as Linear;
                    if (stretchWidgetList != null)
                    {
                        foreach (Widget child in stretchWidgetList.Children)
                        {
                            child.Visibility = AttrType.Visibility.Collapsed;
                        }
                    }
                    Linear tileWidgetList = (widget as Talretec.Controls.Views.View).Find("IDC_TileWidgetSet", true) as Linear;
                    if (tileWidgetList != null)
                    {
                        foreach (Widget child in tileWidgetList.Children)
                        {
                            child.Visibility = AttrType.Visibility.Collapsed;
                        }
                    }
                    bTileUI.IsChecked = false;
                }
                else if (iStyleIndex != 1) //平铺
                {
                    bTileUI.IsChecked = true;
                    // Tile alignment buttons are touched only when item 40971 exists; otherwise
                    // they keep their previous checked state.
                    if (fillPropSet.ItemExist(40971))
                    {
                        iTileStyle = fillPropSet.GetInt(40971);
                        // Indices 0-8 map row by row onto a 3x3 grid of alignment buttons, and
                        // only the button equal to iTileStyle is checked. For example, 4 checks
                        // only IDC_TileCenter, while a value outside 0-8 clears all nine. The
                        // dictionary is rebuilt on every pass, but its content is the same each
                        // time.
                        for (int i = 0; i < 9; i++)
                        {
                            Dictionary<int, string> listTileID = new Dictionary<int, string>() { { 0, "IDC_TileLeftTop" }, { 1, "IDC_TileTop" }, { 2, "IDC_TileRightTop" }, { 3, "IDC_TileLeft" }, 
                            { 4, "IDC_TileCenter" }, { 5, "IDC_TileRight" }, { 6, "IDC_TileLeftBottom" }, { 7, "IDC_TileBottom" }, { 8, "IDC_TileRightBottom" } };
                            string tileAlignString;
                            if (listTileID.TryGetValue(i, out tileAlignString))
                            {
                                Button tileBtn = (widget as Talretec.Controls.Views.View).Find(tileAlignString, true) as Button;
                                if (tileBtn != null)
                                {
                                    if (iTileStyle == i)
                                    {
                                        tileBtn.IsChecked = true;
                                    }
                                    else
                                    {
                                        tileBtn.IsChecked = false;
                                    }
                                }
                            }
                        }
                    }
                    // Offsets are shown as stored. The scales below are stored as fractions and
                    // shown ×100, so 1.5 becomes 150.
                    if (fillPropSet.ItemExist(40967))
                    {
                        offsetX = fillPropSet.GetFloat(40967);
                        Spin spinOffsetX = (widget as Talretec.Controls.Views.View).Find("IDC_TileOffsetX", true) as Spin;
                        if (spinOffsetX != null)
                        {
                            spinOffsetX.Value = offsetX;
                        }
                    }
                    if (fillPropSet.ItemExist(40968))
                    {
                        offsetY = fillPropSet.GetFloat(40968);
                        Spin spinOffsetY = (widget as Talretec.Controls.Views.View).Find("IDC_TileOffsetY", true) as Spin;
                        if (spinOffsetY != null)
                        {
                            spinOffsetY.Value = offsetY;
                        }
                    }
                    if (fillPropSet.ItemExist(40969))
                    {
                        scaleX = fillPropSet.GetFloat(40969);
                        Spin spinScaleX = (widget as Talretec.Controls.Views.View).Find("IDC_TileScaleX", true) as Spin;
                        if (spinScaleX != null)
                        {
                            spinScaleX.Value = scaleX * 100;
                        }
                    }
                    if (fillPropSet.ItemExist(40970))
                    {
                        scaleY = fillPropSet.GetFloat(40970);
                        Spin spinScaleY = (widget as Talretec.Controls.Views.View).Find("IDC_TileScaleY", true) as Spin;
                        if (spinScaleY != null)
                        {
                            spinScaleY.Value = scaleY * 100;
                        }
                    }
                    // The stored style number is remapped to the combo order: 0 to 0, 2 to 2, 3 to
                    // 1 and 4 to 3. Any other value, such as 5, falls to index 0, and style 1
                    // never reaches here because it takes the else branch.
                    Combo cbxMirror = (widget as Talretec.Controls.Views.View).Find("IDC_TileSymmetry", true) as Combo;
                    if (cbxMirror != null)
                    {
                        int iCmbIdx = 0;
                        switch (iStyleIndex)
                        {
                            case 0:
                                iCmbIdx = 0;
                                break;
                            case 2: // 翻转
                                iCmbIdx = 2;
                                break;
                            case 3: // 镜像
                                iCmbIdx = 1;
                                break;
                            case 4: // 翻转和镜像
                                iCmbIdx = 3;
                                break;
                            default:
                                break;
                        }
                        cbxMirror.SelectedIndex = iCmbIdx;
                    }
                    // Stretch controls are collapsed before tile controls are made visible, so
                    // only the tile group shows in this branch.
                    Linear stretchWidgetList = (widget as Talretec.Controls.Views.View).Find("IDC_StretchWidgetSet", true) as Linear;
                    if (stretchWidgetList != null)
                    {
                        foreach (Widget child in stretchWidgetList.Children)
                        {
                            child.Visibility = AttrType.Visibility.Collapsed;
                        }
                    }
                    Linear tileWidgetList = (widget as Talretec.Controls.Views.View).Find("IDC_TileWidgetSet", true) as Linear;
                    if (tileWidgetList != null)
                    {
                        foreach (Widget child in tileWidgetList.Children)
                        {
                            child.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                }
                else
                {
                    bTileUI.IsChecked = false;
                    // Stretch margins come from sub-set 40972. If it is missing, neither the spins
                    // nor the group visibilities change in this branch, and only the tile check is
                    // cleared.
                    if (fillPropSet.ItemExist(40972))
                    {
                        TalretecParameterSet pTileSet = fillPropSet.GetItemSet(40972);
                        // Keys map as 40961 left, 40962 top, 40963 right and 40964 bottom. Each is
                        // a fraction scaled by 100, so 0.1 shows as 10.
                        if (pTileSet.ItemExist(40961))
                        {
                            left = pTileSet.GetFloat(40961) * 100;
                            Spin spinLeft = (widget as Talretec.Controls.Views.View).Find("IDC_StretchLeft", true) as Spin;
                            if (spinLeft != null)
                            {
                                spinLeft.Value = left;
                            }
                        }
                        if (pTileSet.ItemExist(40963))
                        {
                            right = pTileSet.GetFloat(40963) * 100;
                            Spin spinRight = (widget as Talretec.Controls.Views.View).Find("IDC_StretchRight", true) as Spin;
                            if (spinRight != null)
                            {
                                spinRight.Value = right;
                            }
                        }
                        if (pTileSet.ItemExist(40962))
                        {
                            top = pTileSet.GetFloat(40962) * 100;
                            Spin spinTop = (widget as Talretec.Controls.Views.View).Find("IDC_StretchTop", true) as Spin;
                            if (spinTop != null)
                            {
                                spinTop.Value = top;
                            }
                        }
                        if (pTileSet.ItemExist(40964))
                        {
                            bottom = pTileSet.GetFloat(40964) * 100;
                            Spin spinBottom = (widget as Talretec.Controls.Views.View).Find("IDC_StretchBottom", true) as Spin;
                            if (spinBottom != null)
                            {
                                spinBottom.Value = bottom;
                            }
                        }

                        // Tile controls are collapsed first and then the stretch group is shown,
                        // the mirror of the tiling branch.
                        Linear tileWidgetList = (widget as Talretec.Controls.Views.View).Find("IDC_TileWidgetSet", true) as Linear;
                        if (tileWidgetList != null)
                        {
                            foreach (Widget child in tileWidgetList.Children)
                            {
                                child.Visibility = AttrType.Visibility.Collapsed;
                            }
                        }
                        Linear stretchWidgetList = (widget as Talretec.Controls.Views.View).Find("IDC_StretchWidgetSet", true) as Linear;
                        if (stretchWidgetList != null)
                        {
                            foreach (Widget child in stretchWidgetList.Children)
                            {
                                child.Visibility = AttrType.Visibility.Visible;
                            }
                        }
                    }
                }
            }
            // Reached whenever picSet and its item 40966 were found, whatever happened to the
            // widgets above.
            helper.SetRecentBrush(picSet, false);
        }
    }

    /// <summary>
    /// Reuses the shape fill texture list updater unchanged for the background panel.
    /// </summary>
    class BackgroundFillTextureListUpdater : Hsl.Updater.Shape.FillTextureListUpdater
    {
        public BackgroundFillTextureListUpdater()
        {

        }
    }

    class BackgroundFillPictureDlgUpdater : HslUpdater
    {
        public BackgroundFillPictureDlgUpdater()
        {

        }
    }

    /// <summary>
    /// Reuses the clipart insert dialog updater unchanged for background fill.
    /// </summary>
    class BackgroundFillInsertClipartDlgUpdater : Hsl.Updater.Insert.InsertClipartDlgUpdater
    {
        public BackgroundFillInsertClipartDlgUpdater()
        {

        }
    }

    class BackgroundFillInsertPictureClipboardUpdater : HslUpdater
    {
        public BackgroundFillInsertPictureClipboardUpdater()
        {

        }

        /// <summary>
        /// Base enablement is checked first, so a false from the base wins. Otherwise action 40969
        /// of the current frame decides, and no frame means disabled.
        /// </summary>
        protected override bool OnIsEnabled() //是否可用更新
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            return frame.IsEnabledAction(40969, true);
        }
    }

    class BackgroundFillImageTransparencyUpdater : HslUpdater
    {
        public BackgroundFillImageTransparencyUpdater()
        {

        }
    }

    class BackgroundImageTileWidgetSetUpdater : HslUpdater
    {
        public BackgroundImageTileWidgetSetUpdater()
        {

        }
    }

    class BackgroundImageStretchWidgetSetUpdater : HslUpdater
    {
        public BackgroundImageStretchWidgetSetUpdater()
        {

        }
    }

    class BackgroundPictureRecolorPanelUpdater : HslUpdater
    {
        public BackgroundPictureRecolorPanelUpdater()
        {

        }

        /// <summary>
        /// Returns the frame's background image effect set, or null when there is no frame or no
        /// set. OnUpdate below reads the effect type from it.
        /// </summary>
        protected TalretecParameterSet GetParameterSet() //获取当前图片属性集
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            TalretecParameterSet effectSet = frame.PropertyCache.GetBackgroundImageEffectSet();
            if (effectSet == null)
            {
                return null;
            }
            return effectSet;
        }

        /// <summary>
        /// Same pattern as the clipboard updater, keyed on action 34121.
        /// </summary>
        protected override bool OnIsEnabled() //是否可用更新
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            return frame.IsEnabledAction(34121, true);
        }

        /// <summary>
        /// Checks one recolor button per effect type: 1 None, 2 Grayscale, 4 BlackOrWhite, and 3
        /// either Sepia or Duotone. Type 0, used when the set or its item 40961 is missing, checks
        /// none of them.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) //特效渲染的UI更新。
        {
            if (widget == null)
            {
                return;
            }
            // Only a Panel is updated. The first four ids are expected to be present, since their
            // Find results are used without a check, whereas IDC_RecolorDuotone is looked up first
            // before use.
            Panel panel = widget as Panel;
            if (panel == null)
            {
                return;
            }
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            int iImageEffectType = 0;
            TalretecParameterSet effectSet = GetParameterSet();
            if (effectSet != null && effectSet.ItemExist(40961))
            {
                iImageEffectType = effectSet.GetUInt(40961);
            }
            (((panel as Talretec.Controls.Views.View).Find("IDC_None", true) as Button) as MenuItemBase).IsChecked = iImageEffectType == 1;
            (((panel as Talretec.Controls.Views.View).Find("IDC_Grayscale", true) as Button) as MenuItemBase).IsChecked = iImageEffectType == 2;
            (((panel as Talretec.Controls.Views.View).Find("IDC_BlackOrWhite", true) as Button) as MenuItemBase).IsChecked = iImageEffectType == 4;
            // For type 3, sub-set 40965 is asked whether it is sepia. If that item is missing the
            // flag stays false, so type 3 then shows as Duotone.
            bool bSepiaEffect = false;
            if (iImageEffectType == 3 && effectSet != null && effectSet.ItemExist(40965))
            {
                TalretecParameterSet imageSet = effectSet.GetItemSet(40965);
                bSepiaEffect = helper.IsSepia(imageSet);
            }
            (((panel as Talretec.Controls.Views.View).Find("IDC_Sepia", true) as Button) as MenuItemBase).IsChecked = iImageEffectType == 3 && bSepiaEffect;
            if ((panel as Talretec.Controls.Views.View).Find("IDC_RecolorDuotone", true) != null)
            {
                (((panel as Talretec.Controls.Views.View).Find("IDC_RecolorDuotone", true) as Button) as MenuItemBase).IsChecked = iImageEffectType == 3 && !bSepiaEffect;
            }
        }
    }

    class BackgroundPictureRecolorUpdater : HslUpdater
    {
        public BackgroundPictureRecolorUpdater()
        {

        }
    }

    class BackgroundPictureRecolorListUpdater : HslListOwnerDrawUpdater
    {
        /// <summary>
        /// Item images in both list sections are drawn at 45 by 45.
        /// </summary>
        public BackgroundPictureRecolorListUpdater()
        {
            ImageWidth = 45;
            ImageHeight = 45;
        }

        protected override void OnInitList(Talretec.Controls.Widgets.List list)
        {
            if (list == null)
            {
                return;
            }
            // Clears any selection when the list is built; the shown selection comes from
            // OnGetSelectedIndex.
            list.SelectedIndex = -1;
        }

        /// <summary>
        /// There are two list sections: IDC_Default with 3 items and IDC_Duotone with 14. Any other
        /// id returns -1.
        /// </summary>
        protected override int OnGetItemCount(string id) //获取元素数量
        {
            if (id == null)
            {
                return -1;
            }
            switch (id)
            {
                case "IDC_Default":
                    return 3;
                case "IDC_Duotone":
                    return 14;
            }
            return -1;
        }

        /// <summary>
        /// These group numbers are compared with the group half of the pair that
        /// GetImageEffectIndex returns.
        /// </summary>
        protected override int OnGetGroupIndex(string id) //获取组序号
        {
            if (id == null)
            {
                return -1;
            }
            switch (id)
            {
                case "IDC_Default":
                    return 0;
                case "IDC_Duotone":
                    return 1;
            }
            return -1;
        }

        protected override int OnGetSelectedIndex(string id) //获取选中序号
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }
            // The helper reports one (group, item) pair for the whole panel, and only the list
            // whose group matches gets the item index. For example, (1, 5) selects item 5 in
            // IDC_Duotone and nothing in IDC_Default. An unknown id has group -1, so it matches
            // only a pair whose group is also -1.
            KeyValuePair<int, int> pairIndex = helper.GetImageEffectIndex();
            int iGroupIndex = pairIndex.Key;
            int iItemIndex = pairIndex.Value;
            int iGroupID = OnGetGroupIndex(id); //获取组序号
            if (iGroupIndex == iGroupID)
            {
                return iItemIndex;
            }
            else
            {
                return -1;
            }
        }
    }

    class BackgroundPictureRepaintPresetListUpdater : Hsl.Updater.Picture.PictureEffectPresetListUpdater
    {
        /// <summary>
        /// Returns 21 for every id, whatever the base class would count.
        /// </summary>
        protected override int OnGetItemCount(string id) //获取元素数量
        {
            return 21;
        }

        public BackgroundPictureRepaintPresetListUpdater()
        {
        }
    }

    class BackgroundPictureLuminancePresetListUpdater : Hsl.Updater.Picture.PictureEffectPresetListUpdater
    {
        /// <summary>
        /// Returns 25 for every id.
        /// </summary>
        protected override int OnGetItemCount(string id) //获取元素数量
        {
            return 25;
        }

        public BackgroundPictureLuminancePresetListUpdater()
        {

        }
    }

    class BackgroundPictureEffectPresetButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Enabled only when the base allows it and the frame's image manager reports a background
        /// image.
        /// </summary>
        protected override bool OnIsEnabled() //是否可用更新
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            HslUIImageManager helper = frame.GetUIImageManager();
            if (helper == null)
            {
                return false;
            }
            return helper.ContainsBackgroundImage();
        }

        public BackgroundPictureEffectPresetButtonUpdater()
        {

        }
    }

    class BackgroundPictureBrightnessUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Returns a (valid, value) pair. No frame or effect set gives (false, 0), and a missing
        /// correction set 40967 gives (true, 0), so brightness reads as zero. A correction set
        /// lacking item 40961 gives (false, 0).
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue() //获取编辑数值
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return new KeyValuePair<bool, float>(false, 0);
            }
            TalretecParameterSet effectSet = frame.PropertyCache.GetBackgroundImageEffectSet();
            if (effectSet == null)
            {
                return new KeyValuePair<bool, float>(false, 0);
            }
            if (!effectSet.ItemExist(40967))
            {
                return new KeyValuePair<bool, float>(true, 0);
            }
            TalretecParameterSet correctionSet = effectSet.GetItemSet(40967);
            if (correctionSet == null)
            {
                return new KeyValuePair<bool, float>(true, 0);
            }
            if (!correctionSet.ItemExist(40961))
            {
                return new KeyValuePair<bool, float>(false, 0);
            }
            // The stored fraction is scaled by 100, so 0.3 shows as 30.
            float brightNness = correctionSet.GetFloat(40961) * 100;
            return new KeyValuePair<bool, float>(true, brightNness);
        }

        public BackgroundPictureBrightnessUpdater()
        {

        }
    }

    class BackgroundPictureContrastUpdater : HslNumberEditableUpdater
    {
        /// <summary>
        /// Follows the same rules as the brightness updater but reads item 40962 of the correction
        /// set, so -0.5 shows as -50.
        /// </summary>
        protected override KeyValuePair<bool, float> OnGetValue() //获取编辑数值
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return new KeyValuePair<bool, float>(false, 0);
            }
            TalretecParameterSet effectSet = frame.PropertyCache.GetBackgroundImageEffectSet();
            if (effectSet == null)
            {
                return new KeyValuePair<bool, float>(false, 0);
            }
            if (!effectSet.ItemExist(40967))
            {
                return new KeyValuePair<bool, float>(true, 0);
            }
            TalretecParameterSet correctionSet = effectSet.GetItemSet(40967);
            if (correctionSet == null)
            {
                return new KeyValuePair<bool, float>(true, 0);
            }
            if (!correctionSet.ItemExist(40962))
            {
                return new KeyValuePair<bool, float>(false, 0);
            }
            float brightNness = correctionSet.GetFloat(40962) * 100;
            return new KeyValuePair<bool, float>(true, brightNness);
        }

        public BackgroundPictureContrastUpdater()
        {

        }
    }

    class BackgroundWatermarkEffectUpdater : HslUpdater
    {
        /// <summary>
        /// Every early exit clears the check, so a stale checked state never survives when any
        /// value is missing.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Check check = widget as Check;
            if (check == null)
            {
                return;
            }

            // 获取当前的 HslFrame
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // 取得背景图片的特效参数集
            double brightness = 0;
            double contrast = 0;

            TalretecParameterSet effectSet = frame.PropertyCache.GetBackgroundImageEffectSet();
            if (effectSet == null)
            {
                // 如果没有当前控件的图片特效
                check.IsChecked = false;
                return;
            }

            // 取得特效（亮度、对比度）的参数集
            if (!effectSet.ItemExist(40967))
            {
                check.IsChecked = false;
                return;
            }

            TalretecParameterSet correctionSet = effectSet.GetItemSet(40967);
            if (correctionSet == null)
            {
                check.IsChecked = false;
                return;
            }

            // 取得亮度和对比度值
            if (!correctionSet.ItemExist(40961))
            {
                check.IsChecked = false;
                return;
            }
            if (!correctionSet.ItemExist(40962))
            {
                check.IsChecked = false;
                return;
            }

            // GetFloat values widen to double, so a stored 0.7 arrives as about 0.699999988; the
            // tolerances in the test below absorb that gap.
            brightness = correctionSet.GetFloat(40961);
            contrast = correctionSet.GetFloat(40962);

            // 判断是否符合水印特效的参数（亮度0.7，对比度-0.5）
            if (Math.Abs(brightness - 0.7) < 0.0001 && Math.Abs(contrast - (-0.5)) < 0.001)
            {
                // Reached only when both bounds hold, for example brightness 0.70005 with contrast
                // -0.5005. A brightness of 0.7002 would fail the tighter brightness bound.
                check.IsChecked = true;
            }
            else
            {
                check.IsChecked = false;
            }
        }
    }

    // -------------------------------------------------------------------------
    // 背景填充 - 纯色填充 - 自动颜色设置
    // -------------------------------------------------------------------------
    class BackgroundColorAutoUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Adds nothing to HslCheckableUpdater.
        /// </summary>
        public BackgroundColorAutoUpdater()
        {

        }
    }

    // 背景填充 - 渐变填充 - 渐变预设
    class BackgroundFillGradientPresetListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Always returns -1, so no gradient preset is shown as selected, whatever the id.
        /// </summary>
        protected override int OnGetSelectedIndex(String id) //获取选中序号
        {
            return -1;
        }

        public BackgroundFillGradientPresetListUpdater()
        {
        }
    }
}
