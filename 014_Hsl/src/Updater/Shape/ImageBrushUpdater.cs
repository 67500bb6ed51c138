/*
 * Fills the image-brush controls from item 0xA006 of the brush parameters: opacity,
 * rotate-with-shape, and either the stretch or the tile layout. The stored tile type decides which
 * layout is shown. If it is absent, both layout panels are hidden. A value of 1 shows the stretch
 * insets. Any other value shows the tile alignment buttons, offsets, scales and symmetry combo.
 * Stretch insets and scales are multiplied by 100 for display, while tile offsets are shown as
 * stored. At the end the outer set goes to SetRecentBrush and the inner set is disposed.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using System;
using System.Collections.Generic;
using static Talretec.Foundation.Interface.AttrType;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 图形 - 最近使用的颜色 - 图片。
    /// </summary>
    internal class ImageBrushUpdater : BrushUpdater
    {
        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
            {
                return;
            }
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            // The source depends on the inherited isTextTab flag: the text-whole parameter set, or
            // whatever the overridable GetParameterSet returns.
            TalretecParameterSet imageBrushSet = null;
            if (isTextTab)
            {
                imageBrushSet = helper.GetParameterSet(HslAppModule.ParameterType.TextWhole, -1, -1);
            }
            else
            {
                imageBrushSet = GetParameterSet();
            }
            if (imageBrushSet == null)
            {
                return;
            }
            // Without the 0xA006 item nothing is updated and SetRecentBrush is not called.
            if (!imageBrushSet.ItemExist(0xA006))
            {
                imageBrushSet = null;
                return;
            }
            var brushSet = imageBrushSet.GetItemSet(0xA006);
            if (brushSet == null)
            {
                imageBrushSet = null;
                return;
            }

            // Opacity is read through two nested sets (0xA00E, then 0xA002, then the value at
            // 0xA001). If any level is missing, brushAlpha stays 0, so the controls show 0 rather
            // than a don't-care state. A stored 0.8 shows as 80.
            Single brushAlpha = 0;
            if (brushSet.ItemExist(0xA00E))
            {
                var opacitySet = brushSet.GetItemSet(0xA00E);
                if (opacitySet != null)
                {
                    if (opacitySet.ItemExist(0xA002))
                    {
                        var alphaSet = opacitySet.GetItemSet(0xA002);
                        if (alphaSet != null)
                        {
                            if (alphaSet.ItemExist(0xA001))
                            {
                                brushAlpha = alphaSet.GetFloat(0xA001) * 100;
                            }
                            alphaSet.Dispose();
                            alphaSet = null;
                        }
                    }
                    opacitySet.Dispose();
                    opacitySet = null;
                }
            }

            // Unlike the hatch updater, the slider and spin are set independently, so either one
            // may be present alone.
            ITalretecNumberEditable brushAlphaSlider = widget.Find("IDC_ImageAlphaSlider", true) as ITalretecNumberEditable;
            if (brushAlphaSlider != null)
            {
                brushAlphaSlider.Value = brushAlpha;
            }
            ITalretecNumberEditable brushAlphaSpin = widget.Find("IDC_ImageAlphaSpin", true) as ITalretecNumberEditable;
            if (brushAlphaSpin != null)
            {
                brushAlphaSpin.Value = brushAlpha;
            }

            // Skipped on the text tab or when 0xA00D is absent, which leaves the check unchanged.
            // Any nonzero stored value checks it.
            if (!isTextTab && brushSet.ItemExist(0xA00D))
            {
                Check brushRotateWithShape = widget.Find("IDC_ImageBrushRotateWithShape", true) as Check;
                if (brushRotateWithShape != null)
                {
                    var rotateWithShape = brushSet.GetInt(0xA00D);
                    brushRotateWithShape.IsChecked = rotateWithShape == 0 ? false : true;
                    // The check can be changed only when GetSelectedChartForm returns -1, meaning
                    // no chart form is selected.
                    brushRotateWithShape.IsEnabled = helper.GetSelectedChartForm() == -1;
                }
            }

            // The value -1 stands for an absent tile type and selects the branch that hides both
            // layout panels.
            Int32 tileType = -1;
            if (brushSet.ItemExist(0xA006))
            {
                tileType = brushSet.GetInt(0xA006);
            }
            Check tileStyle = widget.Find("IDC_ImageBrushTileStyle", true) as Check;
            if (tileStyle != null)
            {
                // With no tile type, the children of both panels are hidden and the tile check is
                // cleared.
                if (tileType == -1)
                {
                    var stretchWidgetSet = widget.Find("IDC_StretchWidgetSet", true) as Talretec.Controls.Panels.Linear;
                    if (stretchWidgetSet != null)
                    {
                        foreach (Widget item in stretchWidgetSet.Children)
                        {
                            item.Visibility = Visibility.Hidden;
                        }
                    }
                    var tileWidgetSet = widget.Find("IDC_TileWidgetSet", true) as Talretec.Controls.Panels.Linear;
                    if (tileWidgetSet != null)
                    {
                        foreach (Widget item in tileWidgetSet.Children)
                        {
                            item.Visibility = Visibility.Hidden;
                        }
                    }
                    tileStyle.IsChecked = false;
                }
                else if (tileType == 1)
                {
                    // Tile type 1 shows the stretch layout with the tile check cleared.
                    tileStyle.IsChecked = false;
                    // All visibility changes for this case sit inside this test, so without item
                    // 0xA00C the panels keep whatever visibility they already had.
                    if (brushSet.ItemExist(0xA00C))
                    {
                        // Each inset is updated only when its own item exists: 0xA001 feeds left,
                        // 0xA003 right, 0xA002 top and 0xA004 bottom. A stored 0.1 shows as 10.
                        var stretchRect = brushSet.GetItemSet(0xA00C);
                        if (stretchRect.ItemExist(0xA001))
                        {
                            Single left = stretchRect.GetFloat(0xA001) * 100;
                            Spin stretchLeft = widget.Find("IDC_StretchLeft", true) as Spin;
                            if (stretchLeft != null)
                            {
                                stretchLeft.Value = left;
                            }
                        }
                        if (stretchRect.ItemExist(0xA003))
                        {
                            Single right = stretchRect.GetFloat(0xA003) * 100;
                            Spin stretchRight = widget.Find("IDC_StretchRight", true) as Spin;
                            if (stretchRight != null)
                            {
                                stretchRight.Value = right;
                            }
                        }
                        if (stretchRect.ItemExist(0xA002))
                        {
                            Single top = stretchRect.GetFloat(0xA002) * 100;
                            Spin stretchTop = widget.Find("IDC_StretchTop", true) as Spin;
                            if (stretchTop != null)
                            {
                                stretchTop.Value = top;
                            }
                        }
                        if (stretchRect.ItemExist(0xA004))
                        {
                            Single bottom = stretchRect.GetFloat(0xA004) * 100;
                            Spin stretchBottom = widget.Find("IDC_StretchBottom", true) as Spin;
                            if (stretchBottom != null)
                            {
                                stretchBottom.Value = bottom;
                            }
                        }

                        var tileWidgetSet = widget.Find("IDC_TileWidgetSet", true) as Talretec.Controls.Panels.Linear;
                        if (tileWidgetSet != null)
                        {
                            foreach (Widget item in tileWidgetSet.Children)
                            {
                                item.Visibility = Visibility.Hidden;
                            }
                        }
                        var stretchWidgetSet = widget.Find("IDC_StretchWidgetSet", true) as Talretec.Controls.Panels.Linear;
                        if (stretchWidgetSet != null)
                        {
                            // On the text tab the stretch controls stay hidden even in stretch
                            // mode.
                            var visibleHide = Visibility.Visible;
                            if (isTextTab)
                            {
                                visibleHide = Visibility.Hidden;
                            }
                            foreach (Widget item in stretchWidgetSet.Children)
                            {
                                item.Visibility = visibleHide;
                            }
                        }
                        stretchRect.Dispose();
                        stretchRect = null;
                    }
                }
                else
                {
                    // Every other tile type, including 0, 2, 3, 4 and any unexpected value, shows
                    // the tile layout with the tile check set.
                    tileStyle.IsChecked = true;
                    Int32 tileButtonSelected = 0;
                    // The alignment buttons are touched only when 0xA00B exists. The loop then
                    // checks only the button whose index equals the stored value, so a value
                    // outside 0 to 8 leaves all nine unchecked.
                    if (brushSet.ItemExist(0xA00B))
                    {
                        tileButtonSelected = brushSet.GetInt(0xA00B);
                        Dictionary<Int32, String> btnDic = new Dictionary<int, string>() {
                        {0,  "IDC_TileLeftTop"},
                        {1,  "IDC_TileTop"},
                        {2,  "IDC_TileRightTop"},
                        {3,  "IDC_TileLeft"},
                        {4,  "IDC_TileCenter"},
                        {5,  "IDC_TileRight"},
                        {6,  "IDC_TileLeftBottom"},
                        {7,  "IDC_TileBottom"},
                        {8,  "IDC_TileRightBottom"},
                    };

                        // Indices run from 0 to Count - 1, which matches the dictionary's keys, so
                        // each lookup succeeds. A button that cannot be found is skipped.
                        for (Int32 i = 0; i < btnDic.Count; i++)
                        {
                            if (btnDic.TryGetValue(i, out String name))
                            {
                                if (widget.Find(name, true) is Button btn)
                                {
                                    if (tileButtonSelected == i)
                                    {
                                        btn.IsChecked = true;
                                    }
                                    else
                                    {
                                        btn.IsChecked = false;
                                    }
                                }
                            }
                        }
                    }

                    // Offsets are shown unscaled, while the two scales below are multiplied by
                    // 100, so a stored scale of 1.5 shows as 150.
                    if (brushSet.ItemExist(0xA007))
                    {
                        Single offsetX = brushSet.GetFloat(0xA007);
                        Spin tileOffsetX = widget.Find("IDC_TileOffsetX", true) as Spin;
                        if (tileOffsetX != null)
                        {
                            tileOffsetX.Value = offsetX;
                        }
                    }
                    if (brushSet.ItemExist(0xA008))
                    {
                        Single offsetY = brushSet.GetFloat(0xA008);
                        Spin tileOffsetY = widget.Find("IDC_TileOffsetY", true) as Spin;
                        if (tileOffsetY != null)
                        {
                            tileOffsetY.Value = offsetY;
                        }
                    }
                    if (brushSet.ItemExist(0xA009))
                    {
                        Single scaleX = brushSet.GetFloat(0xA009);
                        Spin tileScaleX = widget.Find("IDC_TileScaleX", true) as Spin;
                        if (tileScaleX != null)
                        {
                            tileScaleX.Value = scaleX * 100;
                        }
                    }
                    if (brushSet.ItemExist(0xA00A))
                    {
                        Single scaleY = brushSet.GetFloat(0xA00A);
                        Spin tileScaleY = widget.Find("IDC_TileScaleY", true) as Spin;
                        if (tileScaleY != null)
                        {
                            tileScaleY.Value = scaleY * 100;
                        }
                    }

                    Combo combo = widget.Find("IDC_TileSymmetry", true) as Combo;
                    if (combo != null)
                    {
                        // Maps the tile type to a combo index: 0 to 0, 2 to 2, 3 to 1 and 4 to 3.
                        // Any other value falls back to index 0. For example, a stored tile type
                        // of 3 selects the second entry.
                        Int32 index = 0;
                        switch (tileType)
                        {
                            case 0:
                                index = 0;
                                break;
                            case 2:
                                index = 2;
                                break;
                            case 3:
                                index = 1;
                                break;
                            case 4:
                                index = 3;
                                break;
                        }
                        combo.SelectedIndex = index;
                    }

                    // The stretch children are hidden and the tile children shown whatever
                    // isTextTab is, unlike the stretch case.
                    var stretchWidgetSet = widget.Find("IDC_StretchWidgetSet", true) as Talretec.Controls.Panels.Linear;
                    if (stretchWidgetSet != null)
                    {
                        foreach (Widget item in stretchWidgetSet.Children)
                        {
                            item.Visibility = Visibility.Hidden;
                        }
                    }
                    var tileWidgetSet = widget.Find("IDC_TileWidgetSet", true) as Talretec.Controls.Panels.Linear;
                    if (tileWidgetSet != null)
                    {
                        foreach (Widget item in tileWidgetSet.Children)
                        {
                            item.Visibility = Visibility.Visible;
                        }
                    }
                }
            }

            // Every path after brushSet is obtained reaches this call, so the recent brush is
            // recorded for every tile type.
            SetRecentBrush(imageBrushSet);

            brushSet.Dispose();
            brushSet = null;
            imageBrushSet = null;
        }
    }
}
