/*
 * Updaters for theme colour swatch buttons. OnUpdate maps the button id to a colour scheme slot
 * and builds a ColorInfo for it. When a background picture set exists, it attaches that set's
 * colour scheme. It then checks the button if its ARGB equals the colour read through
 * GetParameterType, and finally sets the enabled state. The base GetParameterType returns Null, so
 * the base class on its own never checks a button. The fill subclass reads the shape common format
 * and is enabled only when a marker exists and the selection is not a line shape.
 */
using System;
using Talretec.Controls.Widgets;
using HwordAppModule;
using TalretecParameterSetModule;
using Talretec.Office.Util;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 颜色块基类Updater
    /// </summary>
    class ZoneHeaderColorBaseUpdater : HwordUpdater
    {
        /// <summary>
        /// A forced update is the normal update with flag -1.
        /// </summary>
        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, -1);
        }

        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            HwordUIHelper hwordUiHelper = HwordFrame.GetUIHelper();
            if (hwordUiHelper == null)
                return;

            if (widget == null)
                return;

            ColorButton btn = widget as ColorButton;
            // The button id chooses the colour slot, so a button without an id is left untouched.
            if (btn == null || btn.Id == null)
                return;

            // Any unrecognised id keeps the Accent1 default, the same slot as IDC_Effect1.
            ColorSchemeStyle colorStyle = ColorSchemeStyle.Accent1;
            switch (btn.Id)
            {
                case "IDC_Bright":
                    colorStyle = ColorSchemeStyle.Light1;
                    break;
                case "IDC_Dark":
                    colorStyle = ColorSchemeStyle.Dark1;
                    break;
                case "IDC_Effect1":
                    colorStyle = ColorSchemeStyle.Accent1;
                    break;
                case "IDC_Effect2":
                    colorStyle = ColorSchemeStyle.Accent2;
                    break;
                case "IDC_Effect3":
                    colorStyle = ColorSchemeStyle.Accent3;
                    break;
                case "IDC_Effect4":
                    colorStyle = ColorSchemeStyle.Accent4;
                    break;
                case "IDC_Effect5":
                    colorStyle = ColorSchemeStyle.Accent5;
                    break;
                default:
                    break;
            }

            //构造颜色
            ColorInfo colorInfo = new ColorInfo(colorStyle);

            //在有正文皮肤的情况下，使用皮肤上的主题颜色
            TalretecParameterSet bgSkin = hwordUiHelper.GetParameterSet(HwordAppModule.ParameterType.BackgroundPicture, -1, -1);
            // A returned background picture set supplies the colour scheme attached to the new
            // ColorInfo and is disposed straight after.
            if (bgSkin != null)
            {
                ColorScheme colorScheme = ParameterSetUtil.ToColorScheme(bgSkin);
                colorInfo.ColorSchemeRef = (colorScheme);
                bgSkin.Dispose();
                bgSkin = null;
            }

            //构造结束赋给按钮
            btn.ColorInfo = (colorInfo);
            // Checking runs after ColorInfo is assigned because the comparison reads the button's
            // own ColorInfo.
            OnCheckedColorButton(btn);
            // The enabled state comes from OnIsEnabled, which subclasses such as the fill updater
            // override.
            btn.IsEnabled = OnIsEnabled();
        }

        protected virtual void OnCheckedColorButton(ColorButton colorButton)
        {
            ColorInfo refColor = GetColorInfo();
            // The button is unchecked first, so every early return below leaves it unchecked.
            colorButton.IsChecked = (false);

            if (refColor == null)
                return;

            if (colorButton == null || colorButton.Id == null)
                return;

            if (colorButton.ColorInfo == null)
                return;

            // When the button colour is of ARGB type, the reference colour takes the button's
            // scheme reference before the ARGB values are compared.
            if (colorButton.ColorInfo.Type == ColorInfoType.ArgbValue)
            {
                refColor.ColorSchemeRef = colorButton.ColorInfo.ColorSchemeRef;
            }

            //比较颜色近似值
            if (colorButton.ColorInfo.Argb == refColor.Argb)
            {
                // The button is checked only when both ARGB values are equal.
                colorButton.IsChecked = (true);
                return;
            }

            colorButton.IsChecked = (false);
        }

        /// <summary>
        /// Subclasses override this to choose which parameter set supplies the reference colour.
        /// Null disables the comparison.
        /// </summary>
        protected virtual HwordAppModule.ParameterType GetParameterType()
        {
            return HwordAppModule.ParameterType.Null;
        }

        protected virtual ColorInfo GetColorInfo()
        {
            HwordUIHelper hwordUiHelper = HwordFrame.GetUIHelper();
            if (null == hwordUiHelper)
                return null;

            //调用参数集获取参数名返回参数
            HwordAppModule.ParameterType paramType = GetParameterType();

            if (paramType == HwordAppModule.ParameterType.Null)
                return null;

            // GetParameterType is called a second time here, so an override must return the same
            // type on both calls.
            TalretecParameterSet param = hwordUiHelper.GetParameterSet(GetParameterType(), -1, -1);
            if (param == null)
                return null;

            ColorInfo colorInfo = null;

            // A no-fill type returns null, which leaves the button unchecked.
            System.Boolean isNoFill =
                    param.GetUInt((UInt32)HwordAppModule.Parameters.CommonFormatKey.Type) == (UInt32)HwordAppModule.Parameters.FillFormatType.NoFill;

            if (isNoFill)
                return null;

            // The reference colour is built from the parameter set before the set is disposed.
            colorInfo = ParameterSetUtil.ToColorInfo(param);

            param.Dispose();
            param = null;

            return colorInfo;
        }
    }

    /// <summary>
    /// 填充颜色块Updater
    /// </summary>
    class FillZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        /// <summary>
        /// A null marker or a line-shape selection disables the fill swatch.
        /// </summary>
        protected override Boolean OnIsEnabled()
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = hwordFrame.Marker;
            if (markerProxy == null)
            {
                return false;
            }
            if (!markerProxy.IsLineShapeType())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The reference fill colour is read from the shape common format parameter set.
        /// </summary>
        protected override HwordAppModule.ParameterType GetParameterType()
        {
            return HwordAppModule.ParameterType.ShapeCommonFormat;
        }
    }
}
