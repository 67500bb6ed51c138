/*
 * Updaters that refresh the state of formatting widgets from the current document: font size,
 * underline, text and shading colors, highlight, text effects, bullet and numbering galleries,
 * numbering levels and paragraph buttons. Each class overrides one or more hooks of its base
 * updater (OnUpdate, OnIsEnabled, OnIsChecked, OnGetColorInfo, OnInit, OnGetItemCount,
 * OnGetSelectedIndex). Each reads state from the active frame's UI helper or marker, from app or
 * engine properties, and writes checked, enabled, visibility, selection, color or flip state back
 * onto the widget. The numbering galleries share a template in NumberingListOwnerDrawUpdater:
 * OnInit fills currentCount, libraryCount and currentIndex through virtual hooks, and the
 * item-count and selection hooks later read those fields, so they depend on OnInit having run.
 * Several button updaters call base.OnUpdate first and then mirror the marker's right-to-left
 * state into the button's IsFlip.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System;
using Hword.Util;
using TalretecParameterSetModule;
using HwordDefine;

namespace Hword.Updater.Format
{
    /// <summary>
    /// Shows the current font size in a SpinCombo. The engine reports the size in twips, and the
    /// updater converts it into the combo's own logical unit before display.
    /// </summary>
    class FontSizeComboUpdater : HwordUpdater
    {
        /// <summary>
        /// Size bounds in twips. FontSizeCombo_Loaded converts them with the same BaseUnit and
        /// Ratio as the displayed value.
        /// </summary>
        private const double MIN_TWIP_SIZE = 1;
        private const double MAX_TWIP_SIZE = 1638;
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            SpinCombo spinCombo = widget as SpinCombo;
            if (spinCombo == null)
                return;

            HwordAppModule.HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return;

            // Min and Max are not set here but in the Loaded handler, using the BaseUnit and Ratio
            // the combo has at load time.
            spinCombo.Loaded += new System.Windows.RoutedEventHandler(FontSizeCombo_Loaded);
            double size = helper.GetCurrentFontSize();
            // A reported size of 0 puts the combo into its don't-care state and returns early, so
            // Cur keeps its previous value.
            if (size == 0)
            {
                spinCombo.IsDontCare = true;
                return;
            }
            // Twip-to-logical conversion uses the combo's BaseUnit and Ratio, so Cur, Min and Max
            // are all expressed in the same unit.
            size = UnitTypeConverter.ToLogical(size, UnitType.Twip, spinCombo.BaseUnit, spinCombo.Ratio);
            spinCombo.Cur = size;
        }

        void FontSizeCombo_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            SpinCombo spincombo = sender as SpinCombo;
            if (spincombo != null)
            {
                double BaseUnit = spincombo.BaseUnit;
                int nRatio = spincombo.Ratio;
                // Both bounds pass through the same converter as Cur in OnUpdate, so a typed value
                // is range-checked in the unit the user sees.
                spincombo.Min = UnitTypeConverter.ToLogical(MIN_TWIP_SIZE, UnitType.Twip, BaseUnit, nRatio);
                spincombo.Max = UnitTypeConverter.ToLogical(MAX_TWIP_SIZE, UnitType.Twip, BaseUnit, nRatio);
            }
        }
        public FontSizeComboUpdater()
        {
            
        }
    }

    /// <summary>
    /// Drives an underline split button. The toggle part shows whether any underline style other
    /// than UL_UNDER is active, and the embedded IDC_Underline list shows which style it is.
    /// </summary>
    class UnderlineUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
                return;

            HwordAppModule.UnderLineType type = helper.GetCurrentUnderlineIndex();
            // The button is unchecked when the type is UL_UNDER or the raw value -1, and checked
            // for every other type.
            bool bChecked = (type == HwordAppModule.UnderLineType.UL_UNDER || (int)type == -1) ? false : true;
            button.IsChecked = bChecked;
            ITalretecSelectEditable selectEditable = button.Find("IDC_Underline", false) as ITalretecSelectEditable;
            if (selectEditable != null)
            {
                // List index mapping: UL_UNDER or -1 selects item 0, any other type selects
                // (int)type - 1. For example, a type whose integer value is 3 selects list item 2.
                selectEditable.SelectedIndex = type == HwordAppModule.UnderLineType.UL_UNDER || (int)type == -1 ? 0 : (int)type - 1;
            }
        }


    }

    /// <summary>
    /// Color button for the text color, bound to the PROPERTY_TEXT_COLOR frame property through the
    /// base constructor.
    /// </summary>
    class TextColorUpdater : HwordColorButtonUpdater
    {
        public TextColorUpdater() : base(HwordDefine.Default.FrameProperty.PROPERTY_TEXT_COLOR)
        {
        }
        /// <summary>
        /// A null set and a set that ToColorInfo cannot convert both fall back to
        /// ToColorInfo((uint)0). No branch of this method returns null directly, unlike
        /// TextShadingUpdater.
        /// </summary>
        protected override ColorInfo OnGetColorInfo(TalretecParameterSet set)
        {
            if (set == null)
                return HwordParameterSetUtil.ToColorInfo((uint)0);

            ColorInfo info = HwordParameterSetUtil.ToColorInfo(set);
            if (info == null)
                info = HwordParameterSetUtil.ToColorInfo((uint)0);
            return info;
        }
    }

    /// <summary>
    /// Check state for the automatic text color entry, computed from the character shape parameters
    /// of the current selection.
    /// </summary>
    class TextColorAutoUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            HwordAppModule.HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return false;

            // The -1, -1 arguments are passed through unchanged to request the character shape
            // parameter set.
            TalretecParameterSet set = helper.GetParameterSet(HwordAppModule.ParameterType.ParameterType_CharShape, -1, -1);
            bool bIsAuto = false;
            if (set != null)
            {
                // Item 0 of the top-level set takes precedence. Only when it is absent is item 0
                // of the nested set at item 523 read. Both are compared with 12, and the entry is
                // checked only on a match.
                if (set.ItemExist(0))
                {
                    bIsAuto = set.GetUInt(0) == 12 ? true : false;
                }
                else if (set.ItemExist(523))
                {
                    TalretecParameterSet subset = set.GetItemSet(523);
                    bIsAuto = subset.GetUInt(0) == 12 ? true : false;
                    // The nested set is disposed right after its single value is read, so it must
                    // not be used past this point.
                    subset.Dispose();
                    subset = null;
                }
            }
            return bIsAuto;
        }
    }

    /// <summary>
    /// Check state of the "no text fill" button, set from the helper's text fill type index.
    /// </summary>
    class TextFillEmptyUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
                return;

            Button fillEmpty = widget as Button;
            if (fillEmpty == null)
                return;
           
            int type = helper.GetTextFillTypeIndex();
            if (type == 0)
            {
                fillEmpty.IsChecked = true;//禁用状态下可以看到是清除的效果图，需要设为选中状态
            }
            else
            {
                fillEmpty.IsChecked = false;
            }
        }
    }

    /// <summary>
    /// All color picker behavior lives in HwordColorPickerUpdater. This class only selects the
    /// character shape parameter type.
    /// </summary>
    class TextColorListUpdater : HwordColorPickerUpdater
    {
        public TextColorListUpdater()
            : base(HwordAppModule.ParameterType.ParameterType_CharShape)
        { 
        
        }
    }

    /// <summary>
    /// Color button bound to the PROPERTY_SHADE_COLOR frame property.
    /// </summary>
    class TextShadingUpdater : HwordColorButtonUpdater
    {
        public TextShadingUpdater() : base(HwordDefine.Default.FrameProperty.PROPERTY_SHADE_COLOR)
        {
        }
        /// <summary>
        /// Unlike TextColorUpdater there is no fallback color: a null set yields null, and a set
        /// that does not convert yields whatever ToColorInfo returns.
        /// </summary>
        protected override ColorInfo OnGetColorInfo(TalretecParameterSet set)
        {
            if (set != null)
                return HwordParameterSetUtil.ToColorInfo(set);
            return null;
        }
    }

    class TextShadingEmptyUpdater : HwordCheckableUpdater
    {
        /// <summary>
        /// The "no shading" entry is checked when the shade property is missing, is not a
        /// TalretecParameterSet, or does not convert to a ColorInfo. Only a convertible set
        /// unchecks it.
        /// </summary>
        protected override bool OnIsChecked()
        {
            object property = HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_SHADE_COLOR);
            if (property == null)
                return true;

            TalretecParameterSet set = property as TalretecParameterSet;
            if (set == null)
                return true;

            ColorInfo info = HwordParameterSetUtil.ToColorInfo(set);
            if (info == null)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Refreshes the shading color picker with the current shade color and its recent-color list.
    /// </summary>
    class TextShadingColorListUpdater : HwordUpdater
    {
        /// <summary>
        /// Recent colors are keyed by the picker Id, falling back to its command name when the Id
        /// is empty. When both are empty, RecentColors is left untouched.
        /// </summary>
        protected virtual void UpdateRecentColor(ColorPicker colorPicker)
        {
            string strId = colorPicker.Id;
            if (strId.Length == 0)
            {
                strId = colorPicker.CommandRef.Name;
            }
            if (strId.Length != 0)
                colorPicker.RecentColors = HwordApp.RecentManager.GetColors(HwordApp.PathManager.AppName, strId);
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            ColorPicker picker = widget as ColorPicker;
            if (picker == null)
                return;

            object property = HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_SHADE_COLOR);
            // set is null when the property is missing or of another type, and that null is passed
            // straight to ToColorInfo.
            TalretecParameterSet set = property as TalretecParameterSet;

            picker.CurrentColor = HwordParameterSetUtil.ToColorInfo(set);
            // Recent colors are refreshed after CurrentColor, on every update.
            UpdateRecentColor(picker);
        }
    }

    /// <summary>
    /// Highlight (marker) color button. It is usable only when the selection is a grid, a row, or
    /// an inline shape.
    /// </summary>
    class TextMarkerColorUpdater : HwordFrameUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecCheckable iTalretecCheckable = widget as ITalretecCheckable;
            if (iTalretecCheckable == null)
            {
                return;
            }

            HwordAppModule.HwordMarkerProxy markproxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            // For any other selection the control is only disabled. Its checked state and color
            // keep whatever they were last set to.
            if (markproxy.GetSelectionType() != HwordAppModule.SelectionType.SelectionType_GRID &&
                markproxy.GetSelectionType() != HwordAppModule.SelectionType.SelectionType_ROW &&
                !markproxy.IsInlineShape())
            {
                iTalretecCheckable.IsEnabled = false;
            }
            else
            {
                iTalretecCheckable.IsEnabled = true;
                // When enabled, checked mirrors whether the marker is in highlight mouse mode.
                iTalretecCheckable.IsChecked = HwordFrameManager.Instance.ActiveFrame.Marker.IsHightLightMouseMode();
                ColorButton button = widget as ColorButton;
                if (button == null)
                    return;

                int nColor = 0;
                // The engine returns a palette index, not a color. IndexToColorInt converts it to
                // a packed color value.
                HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordAppModule.PropCode.PropCode_DoDoColor, ref nColor);
                ColorInfo pColor = null;
                // A negative index leaves pColor null, so the button is assigned a null ColorInfo.
                if (nColor >= 0)
                {
                    pColor = HwordParameterSetUtil.ToColorInfo(IndexToColorInt(nColor));
                }

                button.ColorInfo = pColor;
            }
        }


        /// <summary>
        /// Maps palette indexes 0 to 14 to fixed color values. Any other index keeps the initial
        /// value, so index 20, for example, returns the same value as index 0.
        /// </summary>
        static private uint IndexToColorInt(int colorIndex)
        {
            // 底色对应的颜色；
            uint COLORREF = (uint)0xFFFF; // 黄色
            switch (colorIndex)
            {
                case 0:
                    COLORREF = (uint)0xFFFF; //黄色
                    break;
                case 1:
                    COLORREF = (uint)0xFF00; // 绿色
                    break;
                case 2:
                    COLORREF = (uint)0xFFFF00; // 青色
                    break;
                case 3:
                    COLORREF = (uint)0xFF00FF; // 紫色
                    break;
                case 4:
                    COLORREF = (uint)0xFF0000;
                    break;
                case 5:
                    COLORREF = (uint)0xFF;
                    break;
                case 6:
                    COLORREF = (uint)0x800000;
                    break;
                case 7:
                    COLORREF = (uint)0x808000;
                    break;
                case 8:
                    COLORREF = (uint)0x8000; // 深绿
                    break;
                case 9:
                    COLORREF = (uint)0x800080; // 深紫
                    break;
                case 10:
                    COLORREF = (uint)0x80;
                    break;
                case 11:
                    COLORREF = (uint)0x8080;
                    break;
                case 12:
                    COLORREF = (uint)0x808080; // 深灰
                    break;
                case 13:
                    COLORREF = (uint)0xC0C0C0; // 灰色
                    break;
                case 14:
                    COLORREF = (uint)0x000000; // 黑色
                    break;
            }
            return COLORREF;
        }

    }

    class TextMarkerColorListUpdater: HwordSelectEditableUpdater
    {
        public TextMarkerColorListUpdater() { }

        /// <summary>
        /// Returns -1 when there is no marker, which is the same value the marker uses when no
        /// highlight is set.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            if (HwordApp.Marker == null)
                return -1;

            return HwordApp.Marker.GetCharShapeHighlightIndex();
        }
    }

    /// <summary>
    /// Checks the "no highlight" button exactly when the marker's highlight index is -1, matching
    /// the list's empty selection.
    /// </summary>
    class TextMarkerColorNoneUpdater : HwordFrameUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button btn = widget as Button;
            if (btn == null)
                return;

            if(HwordApp.Marker == null)
                return;

            int nIndex = HwordApp.Marker.GetCharShapeHighlightIndex();
            if (nIndex == -1)
            {
                btn.IsChecked = true;
            }
            else
            {
                btn.IsChecked = false;
            }
        }
    }

    /// <summary>
    /// Text effect gallery with 50 by 50 images and a fixed count of 20 items for every list id.
    /// </summary>
    class TextEffectUIUpdater : HwordListOwnerDrawUpdater
    {
        public TextEffectUIUpdater()
        {
            this.ImageWidth = 50;
            this.ImageHeight = 50;
        }
        protected override int OnGetItemCount(string id)
        {
            return 20;
        }
    }

    /// <summary>
    /// Template for bullet, paragraph numbering and outline galleries. Each has an IDC_Recent
    /// history list (group 0) and a library list (group 1). The three fields hold -1 until OnInit
    /// gets past its early-exit checks.
    /// </summary>
    class NumberingListOwnerDrawUpdater : HwordListOwnerDrawUpdater
    {
        protected int currentIndex = -1;
        protected int currentCount = -1;
        protected int libraryCount = -1;

        protected override void OnInit(Widget widget)
        {
            // OnInit returns early, leaving the fields unchanged, if the image size is zero or if
            // a subclass has not overridden the type hooks, whose base versions return -1.
            if(ImageWidth == 0 || ImageHeight == 0)
                return;

            int np = GetNumberingHistoryType();
            if (np == -1)
                return;

            int nlibrary = GetNumberingLibraryType();
            if (nlibrary == -1)
                return;

            // The fields are reset before the queries, so a missing or empty library yields a
            // count of 0 instead of -1 or a stale value.
            currentIndex = -1;
            currentCount = 0;
            libraryCount = 0;

            ValueType[] types;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            // The first query fetches the history library into currentCount, and the second
            // fetches the main library into libraryCount. Only the array lengths are kept.
            types = frame.Marker.GetNumberingLibrary(np);
            if (types != null && types.Length != 0)
                currentCount = types.Length;

            types = frame.Marker.GetNumberingLibrary(nlibrary);
            if (types != null && types.Length != 0)
                libraryCount = types.Length;

            int defaultSelectValue = GetDefaultBulletValue();
            int defaultSelectId = GetDefaultSelectValue();
            int nBullet = defaultSelectValue;
            int nSel = defaultSelectId;
            // The two defaults seed nBullet and nSel, which are passed by ref so the marker can
            // overwrite them. The return value says whether numbering is active and feeds
            // SetLibraryIndex.
            bool isNumbering = frame.Marker.GetCurrentNumberingLibraryIndex(ref nBullet, ref nSel);

            // The recent list only switches its own visibility and that of the group title, found
            // two levels up; currentIndex stays -1 on this path. Both are visible only when
            // currentCount is above 0.
            if (widget.Id == "IDC_Recent") //记录视图的可见性
            {
                if (widget.Parent != null && widget.Parent.Parent != null)
                {
                    ITalretecView title = widget.Parent.Parent.Find(GetGroupTitleId(), true);
                    AttrType.Visibility visibility = currentCount > 0 ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
                    if (title != null)
                        title.Visibility = visibility;
                    widget.Visibility = visibility;
                }
            }
            else
            {
                // Library lists take their selection from the subclass rule in SetLibraryIndex.
                currentIndex = SetLibraryIndex(isNumbering, nBullet, nSel);
            }
        }


        /// <summary>
        /// Base hook versions return -1 or null, so this class on its own stops at the early exits
        /// in OnInit. Subclasses override them.
        /// </summary>
        protected virtual int GetNumberingHistoryType()
        {
            return -1;
        }
        protected virtual int GetNumberingLibraryType()
        {
            return -1;
        }
        protected virtual int GetDefaultBulletValue()
        {
            return -1;
        }
        protected virtual int GetDefaultSelectValue()
        {
            return -1;
        }
        protected virtual int SetLibraryIndex(bool isNumbering, int bullet, int curSel)
        {
            return -1;
        }

        protected virtual string GetGroupTitleId()
        {
            return null;
        }

        protected override int OnGetGroupIndex(string id)
        {
            // The recent list is group 0, and every other id is group 1.
            return id == "IDC_Recent" ? 0 : 1;
        }

        protected override int OnGetItemCount(string id)
        {
            // A count still at -1, meaning OnInit has not reset it, is reported as 0 items.
            if (id == "IDC_Recent")
            {
                if (currentCount != -1)
                    return currentCount;
            }
            else
            {
                if (libraryCount != -1)
                    return libraryCount;
            }
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // The recent list never shows a selection. For library lists currentIndex is returned
            // as is, with -1 meaning no selection.
            if (id == "IDC_Recent")
            {
                return -1;
            }

            return currentIndex != -1 ? currentIndex : -1;
        }
    }

    /// <summary>
    /// Bullet gallery: history library type 1, main library type 0, 38 by 38 images.
    /// </summary>
    class BulletUIUpdater : NumberingListOwnerDrawUpdater
    {
        public BulletUIUpdater()
        {
            this.ImageWidth = 38;
            this.ImageHeight = 38;
        }
        protected override int GetNumberingHistoryType()
        {
            return 1;
        }

        protected override int GetNumberingLibraryType()
        {
            return 0;
        }

        /// <summary>
        /// With no numbering active the first item is selected. With a nonzero bullet value there
        /// is no selection. Otherwise curSel is used. For example, isNumbering true, bullet 0,
        /// curSel 4 selects item 4.
        /// </summary>
        protected override int SetLibraryIndex(bool isNumbering, int bullet, int curSel)
        {
            if (isNumbering == false)
                return 0;

            if (bullet == 0)
                return -1;

            return curSel;

        }

        protected override string GetGroupTitleId()
        {
            return "IDC_BulletHistory";
        }
    }

    /// <summary>
    /// Paragraph numbering gallery: history library type 3, main library type 2, 55 by 55 images.
    /// </summary>
    class ParaNumberUIUpdater : NumberingListOwnerDrawUpdater
    {
        public ParaNumberUIUpdater()
        {
            this.ImageWidth = 55;
            this.ImageHeight = 55;
        }
        protected override int GetNumberingHistoryType()
        {
            return 3;
        }

        protected override int GetNumberingLibraryType()
        {
            return 2;
        }

        /// <summary>
        /// The opposite test from BulletUIUpdater: a nonzero bullet value gives no selection. For
        /// example, isNumbering true, bullet 0, curSel 2 selects item 2, while bullet 1 gives -1.
        /// </summary>
        protected override int SetLibraryIndex(bool isNumbering, int bullet, int curSel)
        {
            if (isNumbering == false)
                return 0;

            if (bullet != 0)
                return -1;

            return curSel;

        }

        protected override string GetGroupTitleId()
        {
            return "IDC_NumberingHistory";
        }
    }

    /// <summary>
    /// Outline numbering gallery: history library type 5 and main library type 4. Its defaults are
    /// 0, so this subclass seeds GetCurrentNumberingLibraryIndex with 0 rather than -1.
    /// </summary>
    class OutLineNumberUIUpdater : NumberingListOwnerDrawUpdater
    {
        protected override void OnInit(Widget widget)
        {
            //判断控件处于左侧工具箱，还是右键菜单段落符号
            if (widget.Parent == null)
                return;

            if (widget.Parent.Parent == null)
                return;

            // ctrlID is set to 5 under IDC_OutlineToolBox and to 12 under IDC_OutlineMenu, and
            // left unchanged for other grandparents. It is assigned before base.OnInit runs.
            // Without a parent and grandparent, the base initialization is skipped entirely.
            if (widget.Parent.Parent.Id == "IDC_OutlineToolBox")
            {
                ctrlID = 5;
            }
            else if (widget.Parent.Parent.Id == "IDC_OutlineMenu")
            {
                ctrlID = 12;
            }
            base.OnInit(widget);
        }
        public OutLineNumberUIUpdater()
        {
            this.ImageWidth = 55;
            this.ImageHeight = 55;
        }
        protected override int GetNumberingHistoryType()
        {
            return 5;
        }

        protected override int GetNumberingLibraryType()
        {
            return 4;
        }
        protected override int GetDefaultBulletValue()
        {
            return 0;
        }
        protected override int GetDefaultSelectValue()
        {
            return 0;
        }

        /// <summary>
        /// The bullet value is ignored. Active numbering selects curSel, and inactive numbering
        /// selects item 0.
        /// </summary>
        protected override int SetLibraryIndex(bool isNumbering, int bullet, int curSel)
        {
            if (isNumbering == false)
                return 0;

            return curSel;

        }

        protected override string GetGroupTitleId()
        {
            return "IDC_NumberingOutlineCurrent";
        }

        /// <summary>
        /// The recent count is clamped so that only a positive count is reported. The library count
        /// still treats -1 as 0.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            if (id == "IDC_Recent")
            {
                if (currentCount > 0)
                    return currentCount;
                else
                    return 0;
            }
            else
            {
                if (libraryCount != -1)
                    return libraryCount;
            }
            return 0;
        }

        /// <summary>
        /// Unlike the base class, IDC_Recent is not special-cased, so the history list reports
        /// currentIndex too.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            return currentIndex != -1 ? currentIndex : -1;
        }

        protected override bool IsOwnerDrawItemClear()
        {
            return false;
        }
    }

    /// <summary>
    /// Enables level-change buttons only while the selection contains numbering. The paragraph and
    /// outline variants below inherit this unchanged.
    /// </summary>
    class BulletChangeLevelButtonUIUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(HwordApp.Marker == null)
                return;

            if(widget != null)
                widget.IsEnabled = HwordApp.Marker.IsNumberingInSelection();
        }
    }

    class ParaNumberChangeLevelButtonUIUpdater : BulletChangeLevelButtonUIUpdater
    {
    }

    class OutlineNumberChangeLevelButtonUIUpdater : BulletChangeLevelButtonUIUpdater
    {
    }

    /// <summary>
    /// Level picker list with 224 by 29 images. The item count comes from the List widget's
    /// RowCount, and the selected item is the current numbering level.
    /// </summary>
    class BulletLevelChangeUIUpdater : HwordListOwnerDrawUpdater
    {
        private int? rowCount = null;
        private int currentIndex = 0;
        public BulletLevelChangeUIUpdater()
        {
            this.ImageWidth = 224;
            this.ImageHeight = 29;
        }
        protected override void OnInit(Widget widget)
        {
            if(HwordApp.Marker == null)
                return;

            // When the widget is not a List, rowCount stays null and OnGetItemCount reports 0
            // items.
            List list = widget as List;
            if (list != null)
            {
                rowCount = list.RowCount;
            }
            // The marker's level is used directly as the selected row index.
            currentIndex = HwordApp.Marker.GetNumberingLevel();
        }
        protected override int OnGetItemCount(string id)
        {
            if (rowCount == null)
                return 0;

            return (int)rowCount;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            return currentIndex;
        }
    }

    class ParaNumberLevelChangeUIUpdater : BulletLevelChangeUIUpdater
    {

    }

    class OutlineNumberLevelChangeUIUpdater : BulletLevelChangeUIUpdater
    {

    }

    /// <summary>
    /// Bullet toggle: checked when numbering kind 0 is active. The flip state is read through the
    /// active frame's marker, not HwordApp.Marker.
    /// </summary>
    class ToggleBulletUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            if (HwordApp.Marker.IsActivatedNumbering(0))
            {
                button.IsChecked = true;
            }
            else
            {
                button.IsChecked = false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markProxy = frame.Marker;
            button.IsFlip = markProxy.IsRTL();
        }
    }

    /// <summary>
    /// Paragraph numbering toggle: the same pattern as ToggleBulletUpdater, but with numbering kind
    /// 1 and HwordApp.Marker for the flip state.
    /// </summary>
    class ToggleParaNumberUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            if (HwordApp.Marker.IsActivatedNumbering(1))
            {
                button.IsChecked = true;
            }
            else
            {
                button.IsChecked = false;
            }

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    class TextEffectButtonUpdater : HwordUpdater
    {
        /// <summary>
        /// The checks run in order. A null marker, a line shape, or any math range or math-only
        /// selection disables the button before any enabling case is tested. After that, a single
        /// shape with a text box, a grid or row selection, or an inline object enables it, and
        /// everything else disables it.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (markProxy == null)
                return false;

            if (markProxy.IsLineShapeType())
                return false;

            if (markProxy.IsInMathRange() ||
                markProxy.IsOnlyMathSelection())
            {
                return false;
            }

            HwordAppModule.SelectionType selType = markProxy.GetSelectionType();
            if (selType == HwordAppModule.SelectionType.SelectionType_SINGLE_SHAPE &&
                markProxy.HasTextboxInSeletedShape())
                return true;

            if (markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_GRID ||
                markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_ROW)
                return true;

            if (selType == HwordAppModule.SelectionType.SelectionType_OBJECT && markProxy.IsInlineShape())
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Checked when the marker reports that text borders are set.
    /// </summary>
    class TextBorderUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            if (HwordApp.Marker.IsSetTextBorders())
            {
                button.IsChecked = true;
            }
            else
            {
                button.IsChecked = false;
            }
        }
    }

    class FormatStyleButtonUpdater : HwordUpdater
    {
        /// <summary>
        /// Disabled only for a multi-shape selection, and enabled for every other selection type.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (markProxy == null)
                return false;

            if (markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_MULTI_SHAPE)
                return false;

            return true;
        }

    }

    class ParaAndLineSpacingButtonUpdater : HwordUpdater
    {
        /// <summary>
        /// Disabled for single-shape and multi-shape selections.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (markProxy == null)
                return false;

            if (markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_MULTI_SHAPE ||
                markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_SINGLE_SHAPE
                )
                return false;

            return true;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            // The base update runs first, then the button icon is flipped for right-to-left text.
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    class TextLayoutButtonUpdater : HwordUpdater
    {
        /// <summary>
        /// Multi-shape selections are disabled, and so are single shapes without a text box. An
        /// object selection is enabled only when it is an inline shape. All other selection types
        /// are enabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (markProxy == null)
                return false;

            if (markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_MULTI_SHAPE)
                return false;

            if (markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_SINGLE_SHAPE &&
                false == markProxy.HasTextboxInSeletedShape())
            {
                return false;
            }

            if (markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_OBJECT)
            {
                if (markProxy.IsInlineShape())
                    return true;
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same enabling rule as ParaAndLineSpacingButtonUpdater: disabled for
        /// single-shape or multi-shape selections.
        /// </summary>
        private class ParaAlignUpdater : HwordUpdater
        {
            protected override bool OnIsEnabled()
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                HwordAppModule.HwordMarkerProxy markProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
                if (markProxy == null)
                    return false;

                if (markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_MULTI_SHAPE ||
                    markProxy.GetSelectionType() == HwordAppModule.SelectionType.SelectionType_SINGLE_SHAPE)
                    return false;

                return true;
            }

        }
    }

    /// <summary>
    /// After the base update, the button is flipped to match the marker's right-to-left state. The
    /// margin, drop cap and indent updaters below repeat this same pattern.
    /// </summary>
    class RTLIconUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    class RemovePageButton_menuUpdater : HwordUpdater
    {
        /// <summary>
        /// Disabled while the cursor is in a math range or only math is selected.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (markProxy == null)
                return false;

            if (markProxy.IsInMathRange() ||
                markProxy.IsOnlyMathSelection())
            {
                return false;
            }

            return true;
        }
    }

    class DecreaseLeftMarginUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    class IncreaseLeftMarginUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    class DropCapButtonUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    class ParaShapeIndentNegativeUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    class ParaShapeIndentPositiveUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;

            button.IsFlip = HwordApp.Marker.IsRTL();
        }
    }

    /// <summary>
    /// Besides flipping for right-to-left text, the button is shown only when the engine reports a
    /// Thai version and collapsed otherwise.
    /// </summary>
    class ParaThaiDistributionUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);
            Button button = widget as Button;
            if (button == null)
                return;

            if (HwordApp.Marker == null)
                return;
            button.IsFlip = HwordApp.Marker.IsRTL();

            bool bSupport = false;
            // bSupport starts false and is passed by ref for the engine to fill in.
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordAppModule.PropCode.PropCode_IsThaiVersion, ref bSupport);
            if (bSupport)
            {
                button.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                button.Visibility = AttrType.Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// Underline color picker. All picker behavior is in HwordColorPickerUpdater, bound here to the
    /// NewUnderline parameter type.
    /// </summary>
    class UnderlineColorListUpdater : HwordColorPickerUpdater
    {
        public UnderlineColorListUpdater() : base(HwordAppModule.ParameterType.ParameterType_NewUnderline)
        {
        }
    }
}
