/*
 * Sets the state of picture-formatting controls from the current frame's UI helper. Many classes
 * here only inherit their base updater, and a few report fixed values such as no selection. The
 * recolor, brightness and contrast list updaters each read a selection pair from the UI helper and
 * map their own control id to a group. They return the item index only when the groups match, so
 * only the list for the active group shows a selection. The art-effect header updater unchecks
 * five effect buttons and then checks the one that matches the UI helper's current effect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Picture
{
    class OriginPictureUpdater : HslUpdater
    {
    }

    class PictureObjectPropertyDlgUpdater : HslUpdater
    {
    }

    class PictureBorderStyleListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Returns -1 for every id, including null, so this list never reports a selected border
        /// style.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }

    class PictureBorderStyleNoneUpdater : HslCheckableUpdater
    {
    }

    //发光
    class PictureGlowListUpdater : Shape.ShapeGlowListUpdater
    {
        /// <summary>
        /// Reports AI_SET_PICTURE_GLOW as this list's action id; all other glow list behaviour
        /// comes from ShapeGlowListUpdater.
        /// </summary>
        protected override int OnGetActionId()
        {
            return (int)HsetCode.AI_SET_PICTURE_GLOW;
        }
    }

    /// <summary>
    /// These option-dialog updaters reuse the matching shape updaters unchanged for pictures.
    /// </summary>
    class PictureShadowOptionDlgUpdater : Shape.ShapeShadowOptionDlgUpdater
    {
    }

    class PictureReflectionOptionDlgUpdater : Shape.ShapeReflectionOptionDlgUpdater
    {
    }

    class PictureGlowOptionDlgUpdater : Shape.ShapeGlowOptionDlgUpdater
    {
    }

    class PictureSoftEdgeOptionDlgUpdater : Shape.ShapeSoftEdgeOptionDlgUpdater
    {
    }

    class PictureBevelOptionDlgUpdater : Shape.ShapeBevelOptionDlgUpdater
    {
    }

    class PictureRotation3DOptionDlgUpdater : Shape.ShapeRotation3DOptionDlgUpdater
    {
    }

    //压缩对话框更新器

    class PictureCompressDlgUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 颜色下拉列表
    /// </summary>
    class PictureRecolorListUpdater : HslListOwnerDrawUpdater
    {
        /// <summary>
        /// Sets the inherited image size to 45 by 45 for the owner-drawn items.
        /// </summary>
        public PictureRecolorListUpdater()
        {
            this.ImageWidth = 45;
            this.ImageHeight = 45;
        }

        protected override void OnInitList(List list)
        {
            // A null list is skipped; otherwise the list starts with no item selected (index -1).
            if (list == null)
            {
                return;
            }

            list.SelectedIndex = -1;
        }

        /// <summary>
        /// The 14 duotone entries line up with the caption keys built in OnGetDrawItemCaption:
        /// IDS_Effect_Duotone01 through IDS_Effect_Duotone14. A null or unknown id gives
        /// UpdaterHelper.InvalidatedInt.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            if (id == null)
            {
                return UpdaterHelper.InvalidatedInt;
            }

            switch (id)
            {
                case "IDC_Default":
                    return 3;
                case "IDC_Duotone":
                    return 14;
                default:
                    return UpdaterHelper.InvalidatedInt;
            }
        }

        /// <summary>
        /// Maps a list id to the ColorType group that OnGetSelectedIndex compares with the UI
        /// helper's selection.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
            {
                return UpdaterHelper.InvalidatedInt;
            }

            switch (id)
            {
                case "IDC_Default":
                    return (int)ColorType.CT_Default;
                case "IDC_Duotone":
                    return (int)ColorType.CT_Duotone;
                default:
                    return UpdaterHelper.InvalidatedInt;
            }
        }

        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return UpdaterHelper.InvalidatedInt;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return UpdaterHelper.InvalidatedInt;
            }

            // GetImageEffectIndex holds the selected group in Key and the selected item in Value.
            var indexInfo = uiHelper.GetImageEffectIndex();
            int selectedGroupIndex = indexInfo.Key;
            int selectedItemIndex = indexInfo.Value;
            int currentGroupIndex = OnGetGroupIndex(id);

            // Example: a selection of (CT_Duotone, 5) gives 5 for IDC_Duotone and InvalidatedInt
            // for IDC_Default, so only one of the two lists highlights an item.
            if (selectedGroupIndex == currentGroupIndex)
            {
                return selectedItemIndex;
            }

            return UpdaterHelper.InvalidatedInt;
        }

        protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            switch (groupIndex)
            {
                case (int)ColorType.CT_Default:
                    // Default-group item indexes are matched against ParamValueRecolorType values;
                    // any index that matches none of the three gets the IDS_None caption.
                    if (itemIndex == (int)ParamValueRecolorType.RecolorGrayscale)
                    {
                        return HslApp.StringManager.GetString("IDS_PictureGrayscale");
                    }
                    else if (itemIndex == (int)ParamValueRecolorType.RecolorBlackOrWhite)
                    {
                        return HslApp.StringManager.GetString("IDS_PictureBlackOrWhite");
                    }
                    else if (itemIndex == (int)ParamValueRecolorType.RecolorSephia)
                    {
                        return HslApp.StringManager.GetString("IDS_PictureSephia");
                    }
                    else
                    {
                        return HslApp.StringManager.GetString("IDS_None");
                    }
                case (int)ColorType.CT_Duotone:
                    // Duotone keys use the 1-based index padded to two digits: itemIndex 0 gives
                    // IDS_Effect_Duotone01 and itemIndex 13 gives IDS_Effect_Duotone14.
                    return HslApp.StringManager.GetString(string.Format(@"IDS_Effect_Duotone{0}", (itemIndex + 1).ToString(@"D2")));
                default:
                    // Any other group falls back to the same duotone key pattern.
                    return HslApp.StringManager.GetString(string.Format(@"IDS_Effect_Duotone{0}", (itemIndex + 1).ToString(@"D2")));
            }
        }
    }
    /// <summary>
    /// 重新着色按钮更新器
    /// </summary>
    class RecolorNoneUpdater : HslCheckableUpdater
    {
    }

    class PictureOtherColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// Passes PT_Unknown to the color picker base.
        /// </summary>
        public PictureOtherColorListUpdater()
            : base(ParameterType.PT_Unknown)
        {

        }

        /// <summary>
        /// 获取颜色信息对象
        /// </summary>
        /// <returns>颜色信息对象</returns>
        protected override ColorInfo OnGetColorInfo()
        {
            // Always returns null, so this updater supplies no current color to the picker.
            return null;
        }
    }

    class RepaintTransparentUpdater : HslCheckableUpdater
    {
    }

    class PictureBrightnessListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // In this pair the item index is in Key and the group is in Value, which is the
            // reverse of the recolor list's layout.
            var indexInfo = uiHelper.GetPictrueBrightnessIndex();
            int selectedItemIndex = indexInfo.Key;
            int selectedGroupIndex = indexInfo.Value;

            int currentGroupIndex = -1;

            // IDC_Light maps to group 0 and IDC_Dark to group 1. Any other id keeps -1, which
            // matches only when the reported group is also -1. Example: a pair (2, 1) yields 2 for
            // IDC_Dark and -1 for IDC_Light.
            if (id.Equals("IDC_Light"))
            {
                currentGroupIndex = 0;
            }

            else if (id.Equals("IDC_Dark"))
            {
                currentGroupIndex = 1;
            }

            if (selectedGroupIndex == currentGroupIndex)
            {
                return selectedItemIndex;
            }

            return -1;
        }
    }

    class PictureContrastListUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // Same pair layout as the brightness list: item in Key, group in Value.
            var indexInfo = uiHelper.GetPictrueContrastIndex();
            int selectedItemIndex = indexInfo.Key;
            int selectedGroupIndex = indexInfo.Value;


            int currentGroupIndex = -1;

            // IDC_High is group 0 and IDC_Low is group 1; other ids keep -1.
            if (id.Equals("IDC_High"))
            {
                currentGroupIndex = 0;
            }

            else if (id.Equals("IDC_Low"))
            {
                currentGroupIndex = 1;
            }

            if (selectedGroupIndex == currentGroupIndex)
            {
                return selectedItemIndex;
            }

            return -1;
        }
    }

    class BrightnessNoneUpdater : HslCheckableUpdater
    {
    }

    class ContrastNoneUpdater : HslCheckableUpdater
    {
    }

    class PictureEffectOptionDlgUpdater : HslUpdater
    {
    }

    class PictureArtEffectZoneHeaderUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Only a Panel header is handled; any other widget is left as it is.
            if (!(widget is Panel))
            {
                return;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            int selectedEffectIndex = uiHelper.GetPictrueArtEffectIndex();

            string[] effects = { "IDC_Effect1", "IDC_Effect2",
                "IDC_Effect3", "IDC_Effect4", "IDC_Effect5"};

            // All five buttons are cleared before the current one is checked, so at most one stays
            // checked. Each id must resolve to an ITalretecCheckable, or this throws.
            foreach(string item in effects)
            {
                var checkable = widget.Find(item, true) as ITalretecCheckable;
                checkable.IsChecked = false;
            }

            int index = -1;

            // Maps the EffectLibrary value to a button position: None to IDC_Effect1, Marker to
            // IDC_Effect2, ChalkSketch to IDC_Effect3, GlowDiffused to IDC_Effect4, PencilSketch
            // to IDC_Effect5. Any other value leaves index at -1, so all five buttons stay
            // unchecked.
            switch (selectedEffectIndex)
            {
                case (int)EffectLibrary.Library_None:
                    index = 0;
                    break;
                case (int)EffectLibrary.Library_Marker:
                    index = 1;
                    break;
                case (int)EffectLibrary.Library_ChalkSketch:
                    index = 2;
                    break;
                case (int)EffectLibrary.Library_GlowDiffused:
                    index = 3;
                    break;
                case (int)EffectLibrary.Library_PencilSketch:
                    index = 4;
                    break;
                default:
                    break;
            }

            // The range test keeps the -1 case from indexing the array.
            if (index >= 0 && index < effects.Length)
            {
                var checkable = widget.Find(effects[index], true) as ITalretecCheckable;
                checkable.IsChecked = true;
            }
        }
    }
}
