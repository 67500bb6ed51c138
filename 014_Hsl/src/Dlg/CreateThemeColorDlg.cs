/*
 * Edits a theme colour scheme in a dialog. On open it loads the scheme from the parameter set into
 * a working copy and a snapshot. It shows the working copy in twelve colour pickers, their paired
 * colour buttons and two preview widgets, and on OK writes it and the name field back to the set.
 * Each picker change writes its colour into the working scheme, updates the paired button, enables
 * the reset button and redraws the previews. Reset rebuilds the working scheme from the snapshot.
 * The configuration submenu lists saved user and default schemes, built on first opening, and
 * choosing one replaces the working scheme.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Hsl.Controls.Widget;
using System.Windows;
using Image = Talretec.Controls.Image;

namespace Hsl.Dlg
{
    /// <summary>
    /// 테마 색 만들기 대화상자
    /// </summary>
    internal sealed class CreateThemeColorDlg : ParameterSetDlg
    {
        /// <summary>
        /// Each member's name is used as a control name through ToString, and its integer value is
        /// used as a key into the parameter set. None = -1 makes IDC_UserCustom equal 0 and the
        /// rest count up from there, so inserting or reordering members changes the keys used with
        /// Set.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_UserCustom,
            IDC_ColorConfiguration,
            IDC_ColorConfigurationLinear,
            IDC_TextBackGroundDark1Button,
            IDC_TextBackGroundBright1Button,
            IDC_TextBackGroundDark2Button,
            IDC_TextBackGroundBright2Button,
            IDC_Emphasis1Button,
            IDC_Emphasis2Button,
            IDC_Emphasis3Button,
            IDC_Emphasis4Button,
            IDC_Emphasis5Button,
            IDC_Emphasis6Button,
            IDC_HyperlinkButton,
            IDC_OpenHyperlinkButton,
            IDC_TextBackGroundDark1,
            IDC_TextBackGroundBright1,
            IDC_TextBackGroundDark2,
            IDC_TextBackGroundBright2,
            IDC_Emphasis1,
            IDC_Emphasis2,
            IDC_Emphasis3,
            IDC_Emphasis4,
            IDC_Emphasis5,
            IDC_Emphasis6,
            IDC_Hyperlink,
            IDC_OpenHyperlink,
            IDC_PreviewColorSchemeDark,
            IDC_PreviewColorSchemeBright,
            IDC_Origin,
            IDC_ColorScheme,
            //테마 색 구성의 데이터 리스트
            IDC_UserColorSchemes,
            IDC_DefaultColorSchemes,
        }

        public enum SetId
        {
            /* user에서 사용하는 parameterset */
            Main,
        }


        #region private변수
        /// <summary>
        /// Working scheme: the pickers edit it, the previews draw it and OnOK serializes it. Every
        /// place that replaces it disposes the old instance first.
        /// </summary>
        private ColorScheme m_ColorScheme = null;
        /// <summary>
        /// Snapshot built from the working scheme when the dialog opens; ResetButton_Commanding
        /// rebuilds the working scheme from it.
        /// </summary>
        private ColorScheme m_OriginColorScheme = null;
        /// <summary>
        /// Schemes behind the user list rows, kept in the same order as the rows so a row's
        /// SelectedIndex indexes straight into this list.
        /// </summary>
        private List<ColorScheme> m_UserColorSchemes = new List<ColorScheme>();
        /// <summary>
        /// Same as m_UserColorSchemes, for the default schemes list.
        /// </summary>
        private List<ColorScheme> m_DefaultColorSchemes = new List<ColorScheme>();
        #endregion


        /// <summary>
        /// The base class receives the name of the layout file that defines the controls looked up
        /// by ItemId names below.
        /// </summary>
        public CreateThemeColorDlg(Engine engine) :
            base(engine, "hshow_theme_color_dlg.xml")
        {
        }


        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Must run before InitCtrl, which reads m_ColorScheme through GetColorScheme.
            this.InitColorScheme();        // ColorScheme 초기화
            // Subscribes the handlers once; calling it again would add a second subscription to
            // each event.
            this.InitCommanding();         // Commanding 초기화
            this.InitCtrl();               // 컨트롤 초기화
            
            DrawPreview();

            // The name field is filled from the stored IDC_UserCustom value and fully selected, so
            // typing replaces the whole name.
            Edit editCtrl = Find(ItemId.IDC_UserCustom.ToString(), true) as Edit;
            if (editCtrl != null)
            {
                editCtrl.Text = this.Set.GetString((int)ItemId.IDC_UserCustom);
                editCtrl.Focus();
                editCtrl.SelectAll();
            }

            // Runs after InitCtrl and DrawPreview, so the reset button starts disabled whatever
            // those steps did to it; nothing has changed yet.
            EnableOriginCtrl(false);
        }

        protected override void OnOK()
        {
            // The results are written into Set after base.OnOK has run.
            base.OnOK();

            // The working scheme, including every picker edit, is converted and stored under
            // IDC_ColorScheme.
            TalretecParameterSetModule.TalretecParameterSet colorScheme = ParameterSetUtil.ToColorSchemeParameterSet(m_ColorScheme);
            this.Set.SetItemSet((int)ItemId.IDC_ColorScheme, colorScheme);

            // The name is taken from the edit control's current text, not from m_ColorScheme.Name.
            Edit editCtrl = Find(ItemId.IDC_UserCustom.ToString(), true) as Edit;
            if (editCtrl != null)
            {
                this.Set.SetString((int)ItemId.IDC_UserCustom, editCtrl.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Only the two owned schemes are disposed; the schemes held in the two lists are only
            // cleared.
            if (m_ColorScheme != null)
            {
                m_ColorScheme.Dispose();
                m_ColorScheme = null;
            }
            if (m_OriginColorScheme != null)
            {
                m_OriginColorScheme.Dispose();
                m_OriginColorScheme = null;

            }
            if (m_UserColorSchemes != null)
            {
                m_UserColorSchemes.Clear();
            }
            if (m_DefaultColorSchemes != null)
            {
                m_DefaultColorSchemes.Clear();
            }
        }

        private void ColorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker colorPicker = sender as ColorPicker;
            if(colorPicker == null)
            {
                return;
            }

            // The picker's Id selects the style slot, for example IDC_Emphasis3 maps to Accent3,
            // and that slot in m_ColorScheme gets the new colour.
            ColorSchemeStyle colorStyle = GetColorSchemeStyle(colorPicker.Id);
            SetColorSchemeData(colorStyle, colorPicker.CurrentColor);

            // The paired button id comes from the same picker Id, e.g. IDC_Emphasis3 gives
            // IDC_Emphasis3Button; an empty result means no button to update.
            string buttonID = GetButtonID(colorPicker.Id);
            if (!string.IsNullOrEmpty(buttonID))
            {
                SetButtonColorInfo(buttonID, colorPicker.CurrentColor);
            }

            // Any edit makes the scheme differ from the snapshot, so reset becomes available.
            EnableOriginCtrl(true);
            DrawPreview();
        }

        private void ResetButton_Commanding(object sender, EventArgs e)
        {
            if (m_ColorScheme != null)
            {
                m_ColorScheme.Dispose();
                m_ColorScheme = null;
            }

            // 기본으로 리셋
            m_ColorScheme = new ColorScheme(m_OriginColorScheme);
            // The name comes from the stored IDC_UserCustom value, not from the edit control's
            // current text.
            m_ColorScheme.Name = this.Set.GetString((int)ItemId.IDC_UserCustom);

            // Pushes the restored scheme back into every picker and button, then disables reset
            // because the scheme matches the snapshot again.
            this.InitCtrl();
            EnableOriginCtrl(false);
            DrawPreview();
        }

        private void ColorConfigurationButton_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            Linear linear = Find(ItemId.IDC_ColorConfigurationLinear.ToString(), true) as Linear;
            if (linear == null)
            {
                return;
            }

            // The expanders are built only while the container is empty, so reopening the submenu
            // does not add them twice. If both AddExpander calls return false, the container stays
            // empty and the next opening tries again.
            if (linear.Count == 0)
            {
                this.AddExpander(linear, (int)ItemId.IDC_UserColorSchemes);
                this.AddExpander(linear, (int)ItemId.IDC_DefaultColorSchemes);
            }
        }

        /// <summary>
        /// Handles a row click in either scheme list. The two lists are told apart by their Id,
        /// which AddExpander set to the localized caption, so this compares it with the same two
        /// localized strings.
        /// </summary>
        void ConfigureationList_Commanding(object sender, EventArgs e)
        {
            List item = sender as List;
            if(item == null)
            {
                return;
            }

            // No selected row means there is nothing to load.
            if(item.SelectedIndex == -1 )
            {
                // 아무것도 선택당고 있지 않으면 바로 return
                return;
            }

            //테마색구성  항목의 각 리스트 따로 검색하도록 수정
            string userColorName = Engine.StringManager.GetString("IDS_UserDesignFile", false);
            string defaultColorName = Engine.StringManager.GetString("IDS_DefaultDesignFile", false);

            // SelectedIndex matches the backing list index because AddExpander adds a row and its
            // scheme together, skipping null entries for both.
            if (string.Compare(item.Id, userColorName) == 0)
            {
                // 해제
                if(m_ColorScheme != null)
                {
                    m_ColorScheme.Dispose();
                }

                m_ColorScheme = new ColorScheme(m_UserColorSchemes[item.SelectedIndex]);
            }
            else if(string.Compare(item.Id, defaultColorName) == 0)
            {
                if (m_ColorScheme != null)
                {
                    m_ColorScheme.Dispose();
                }

                m_ColorScheme = new ColorScheme(m_DefaultColorSchemes[item.SelectedIndex]);
            }

            // The chosen scheme keeps the dialog's stored name, not the name it was saved under.
            m_ColorScheme.Name = this.Set.GetString((int)ItemId.IDC_UserCustom);

            this.InitCtrl();
            // A loaded scheme is treated as differing from the snapshot, so reset is enabled.
            this.EnableOriginCtrl(true);
            DrawPreview();
        }

        /// <summary>
        /// 컨트롤 초기화
        /// </summary>
        private void InitCtrl()
        {
            // All twelve editable slots are refreshed from the current working scheme; the order
            // has no effect since each picker is independent.
            this.InitColorPicker(ItemId.IDC_TextBackGroundDark1.ToString());
            this.InitColorPicker(ItemId.IDC_TextBackGroundBright1.ToString());
            this.InitColorPicker(ItemId.IDC_TextBackGroundDark2.ToString());
            this.InitColorPicker(ItemId.IDC_TextBackGroundBright2.ToString());

            this.InitColorPicker(ItemId.IDC_Emphasis1.ToString());
            this.InitColorPicker(ItemId.IDC_Emphasis2.ToString());
            this.InitColorPicker(ItemId.IDC_Emphasis3.ToString());
            this.InitColorPicker(ItemId.IDC_Emphasis4.ToString());
            this.InitColorPicker(ItemId.IDC_Emphasis5.ToString());
            this.InitColorPicker(ItemId.IDC_Emphasis6.ToString());

            this.InitColorPicker(ItemId.IDC_Hyperlink.ToString());
            this.InitColorPicker(ItemId.IDC_OpenHyperlink.ToString());
        }

        /// <summary>
        /// Looks up the picker by name and does nothing if it is not in the layout. Otherwise it
        /// gives the picker the working scheme and palette, selects the colour for this picker's
        /// style, and copies that colour to the paired button.
        /// </summary>
        private void InitColorPicker(string id)
        {
            ColorPicker colorPicker = Find(id, true) as ColorPicker;
            if (colorPicker != null)
            {
                this.SetColorSchemeColorPicker(colorPicker, GetColorScheme());

                // The picker's current colour is built from its style slot and the working scheme.
                ColorInfo originColorInfo = new ColorInfo(this.GetColorSchemeStyle(id), GetColorScheme());
                colorPicker.CurrentColor = originColorInfo;

                string buttonID = GetButtonID(colorPicker.Id);
                // An empty button id only happens for ids outside the twelve picker names.
                if (string.IsNullOrEmpty(buttonID))
                {
                    return;
                }
                SetButtonColorInfo(buttonID, colorPicker.CurrentColor);
            }
        }

        private void InitColorScheme()
        {
            // Reads the scheme that the caller stored under IDC_ColorScheme and converts it into
            // the working scheme.
            var value = Set.GetItemSet((int)ItemId.IDC_ColorScheme);

            m_ColorScheme = ParameterSetUtil.ToColorScheme(value);

            // Disposes any earlier snapshot before building a new one.
            if (m_OriginColorScheme != null)
            {
                m_OriginColorScheme.Dispose();
                m_OriginColorScheme = null;
            }

            // The snapshot is a separate ColorScheme instance made from the freshly loaded working
            // scheme.
            m_OriginColorScheme = new ColorScheme(m_ColorScheme);
        }

        private ColorScheme GetColorScheme()
        {
            return m_ColorScheme;
        }

        private void SetColorScheme(ColorScheme coloScheme)
        {
            this.m_ColorScheme = coloScheme;
        }

        /// <summary>
        /// 커멘드 초기화
        /// </summary>
        private void InitCommanding()
        {
            // All twelve pickers share one handler, which tells them apart by the sender's Id.
            ColorPicker colorPicker = null;

            colorPicker = Find(ItemId.IDC_TextBackGroundDark1.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_TextBackGroundBright1.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_TextBackGroundDark2.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_TextBackGroundBright2.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_Emphasis1.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_Emphasis2.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_Emphasis3.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_Emphasis4.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_Emphasis5.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_Emphasis6.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_Hyperlink.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            colorPicker = Find(ItemId.IDC_OpenHyperlink.ToString(), true) as ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            // The IDC_Origin button is the reset button; its click restores the snapshot.
            Button resetButton = Find(ItemId.IDC_Origin.ToString(), true) as Button;
            if(resetButton != null)
            {
                resetButton.Commanding += new EventHandler(ResetButton_Commanding);
            }

            Button colorConfiguration = Find(ItemId.IDC_ColorConfiguration.ToString(), true) as Button;
            if(colorConfiguration != null)
            {              
                // The scheme lists are built only when the submenu opens, not when the dialog
                // starts.
                colorConfiguration.SubmenuOpened += new RoutedEventHandler(ColorConfigurationButton_SubmenuOpened);
            }

        }

        /// <summary>
        /// Both previews hold a reference to m_ColorScheme, so this must run again after the field
        /// is replaced with a new instance, or they would keep the old one.
        /// </summary>
        private void DrawPreview()
        {  
            HslPreviewThemeColorSchemeWidget darkPreview = Find(ItemId.IDC_PreviewColorSchemeDark.ToString(), true) as HslPreviewThemeColorSchemeWidget;            
            if(darkPreview != null)
            {
                // Only the dark preview sets IsDark; the bright preview keeps its existing value.
                darkPreview.IsDark = true;
                darkPreview.ColorSchemeRef = m_ColorScheme;
                darkPreview.InvalidateVisual();
            }

            HslPreviewThemeColorSchemeWidget brightPreview = Find(ItemId.IDC_PreviewColorSchemeBright.ToString(), true) as HslPreviewThemeColorSchemeWidget;
            if (brightPreview != null)
            {
                brightPreview.ColorSchemeRef = m_ColorScheme;
                brightPreview.InvalidateVisual();
            }
        }

        /// <summary>
        /// Enables or disables the IDC_Origin reset button; a layout without that button is
        /// skipped.
        /// </summary>
        private void EnableOriginCtrl(bool isEnable)
        {
            Button button = Find(ItemId.IDC_Origin.ToString(), true) as Button;
            if (button != null)
            {
                button.IsEnabled = isEnable;
            }
        }

        /// <summary>
        /// Shows the colour on the ColorButton with the given id, if the layout contains it.
        /// </summary>
        private void SetButtonColorInfo(string buttonID, ColorInfo colorInfo)
        {
            ColorButton colorButton = Find(buttonID, true) as ColorButton;
            if(colorButton == null)
            {
                return;
            }

            colorButton.ColorInfo = colorInfo;
        }

        /// <summary>
        /// Maps each of the twelve picker names to the name of its paired colour button. Any other
        /// id gives an empty string, which callers check before use.
        /// </summary>
        private string GetButtonID(string pickerID)
        {
            switch(pickerID)
            {
                case "IDC_TextBackGroundDark1":
                    return ItemId.IDC_TextBackGroundDark1Button.ToString();

                case "IDC_TextBackGroundBright1":
                    return ItemId.IDC_TextBackGroundBright1Button.ToString();

                case "IDC_TextBackGroundDark2":
                    return ItemId.IDC_TextBackGroundDark2Button.ToString();

                case "IDC_TextBackGroundBright2":
                    return ItemId.IDC_TextBackGroundBright2Button.ToString();

                case "IDC_Emphasis1":
                    return ItemId.IDC_Emphasis1Button.ToString();

                case "IDC_Emphasis2":
                    return ItemId.IDC_Emphasis2Button.ToString();

                case "IDC_Emphasis3":
                    return ItemId.IDC_Emphasis3Button.ToString();

                case "IDC_Emphasis4":
                    return ItemId.IDC_Emphasis4Button.ToString();

                case "IDC_Emphasis5":
                    return ItemId.IDC_Emphasis5Button.ToString();

                case "IDC_Emphasis6":
                    return ItemId.IDC_Emphasis6Button.ToString();

                case "IDC_Hyperlink":
                    return ItemId.IDC_HyperlinkButton.ToString();

                case "IDC_OpenHyperlink":
                    return ItemId.IDC_OpenHyperlinkButton.ToString();

                default:
                    return "";         
            }
            
        }

        // Widget ID에 따른 ColorSchemeStyle 반환
        private ColorSchemeStyle GetColorSchemeStyle(string pickerID)
        {
            switch (pickerID)
            {
                case "IDC_TextBackGroundDark1":
                    return ColorSchemeStyle.Dark1;

                case "IDC_TextBackGroundBright1":
                    return ColorSchemeStyle.Light1;

                case "IDC_TextBackGroundDark2":
                    return ColorSchemeStyle.Dark2;

                case "IDC_TextBackGroundBright2":
                    return ColorSchemeStyle.Light2;

                case "IDC_Emphasis1":
                    return ColorSchemeStyle.Accent1;

                case "IDC_Emphasis2":
                    return ColorSchemeStyle.Accent2;

                case "IDC_Emphasis3":
                    return ColorSchemeStyle.Accent3;

                case "IDC_Emphasis4":
                    return ColorSchemeStyle.Accent4;

                case "IDC_Emphasis5":
                    return ColorSchemeStyle.Accent5;

                case "IDC_Emphasis6":
                    return ColorSchemeStyle.Accent6;

                case "IDC_Hyperlink":
                    return ColorSchemeStyle.Hyperlink;

                case "IDC_OpenHyperlink":
                    return ColorSchemeStyle.FollowedHyperlink;

                default:
                    return (ColorSchemeStyle)(-1);

            }
        }

        /// <summary>
        /// Changes m_ColorScheme itself; the snapshot is a separate instance, which is why reset
        /// can restore the loaded colours.
        /// </summary>
        private void SetColorSchemeData(ColorSchemeStyle style, ColorInfo colorInfo)
        {
            // The colour's ARGB value goes into the slot for this style.
            m_ColorScheme.SetAt(style, colorInfo.ArgbValue);
        }

        private void SetColorSchemeColorPicker(ColorPicker colorPicker, ColorScheme colorScheme)
        {
            if(colorPicker == null)
            {
                return;
            }

            // The picker shows colours from the working scheme passed in by InitColorPicker.
            colorPicker.ColorScheme = colorScheme;

            // The palette lists ten theme slots: Light1, Dark1, Light2, Dark2, then Accent1 to
            // Accent6; the two hyperlink styles are not in it.
            ColorInfo[] standardColors = 
            {
                new ColorInfo(ColorSchemeStyle.Light1),
                new ColorInfo(ColorSchemeStyle.Dark1),
                new ColorInfo(ColorSchemeStyle.Light2),
                new ColorInfo(ColorSchemeStyle.Dark2),
                new ColorInfo(ColorSchemeStyle.Accent1),
                new ColorInfo(ColorSchemeStyle.Accent2),
                new ColorInfo(ColorSchemeStyle.Accent3),
                new ColorInfo(ColorSchemeStyle.Accent4),
                new ColorInfo(ColorSchemeStyle.Accent5),
                new ColorInfo(ColorSchemeStyle.Accent6),
            };

            colorPicker.SetDefaultPaletteColors(standardColors, null);
        }

        // 색깔 이름을 추가할 때 사용하는 구획
        private bool AddExpander(Linear linear, int id)
        {
            if(!this.Set.ItemExist(id))
            {
                return false;
            }

            var value = Set.GetItemArray(id);
            if (value == null)
            {
                return false;
            }

            int count = value.GetCount();
            if (count == 0)
            {
                return false;
            }

            // The caption is set only for the two list ids; the list Id below copies it.
            Expander expander = Expander.Create(Engine);

            // 추가 해줘야할 배치구획
            switch ((int)id)
            {
                case (int)ItemId.IDC_UserColorSchemes:
                    expander.Caption = Engine.StringManager.GetString("IDS_UserDesignFile", false);
                    break;
                case (int)ItemId.IDC_DefaultColorSchemes:
                    expander.Caption = Engine.StringManager.GetString("IDS_DefaultDesignFile", false);
                    break;
            }
            
            List list = List.Create(HslApp.ControlEngine, null);
            // The list Id equals the localized caption, which ConfigureationList_Commanding
            // compares against to choose the backing list.
            list.Id = expander.Caption;
            list.ColCount = 2;
            list.IsFixColCount = true;
            list.Style = ListItemStyle.TextOnly;
            list.ItemSizeStyle = ItemSizeStyle.Normal;
            list.ContainerType = ContainerType.None;
            list.Commanding += new EventHandler(ConfigureationList_Commanding);
            // Null entries are skipped for both the row and the backing list. For example, entries
            // [A, null, B] give rows A and B and a backing list [A, B], so selecting row 1 loads
            // B.
            for (int i = 0; i < count; i++)
            {
                Data data = new Data();

                TalretecParameterSet talretecParameter = value.GetItemSet(i);
                if (talretecParameter != null)
                {                   
                    ColorScheme colorScheme = ParameterSetUtil.ToColorScheme(talretecParameter);
                    switch (id)
                    {
                        case (int)ItemId.IDC_UserColorSchemes:
                            m_UserColorSchemes.Add(colorScheme);
                            break;
                        case (int)ItemId.IDC_DefaultColorSchemes:
                            m_DefaultColorSchemes.Add(colorScheme);
                            break;
                    }
                    
                    // The row shows the scheme's name and a generated picture of its colours.
                    data.Caption = colorScheme.Name;
                    data.Image = GetColorSchemeImage(colorScheme);

                    list.Add(data);
                } 

            }

            expander.Child = list;
            linear.Add(expander);

            return true;
        }

        // 색 구성을 보여주는 이미지 받아오기
        private Image GetColorSchemeImage(ColorScheme colorScheme)
        {
            // Wraps the bitmap from HslColorSchemeImage.GetBitmap in a control Image bound to this
            // dialog's engine.
            return new Talretec.Controls.Image(Engine, HslColorSchemeImage.GetBitmap(Engine.StringManager, colorScheme));
        }
    }
}
