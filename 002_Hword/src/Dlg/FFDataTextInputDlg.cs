/*
 * Edits the settings of a text-input form field that live in the inherited parameter Set: Type,
 * DefaultText, MaxLen, Form, BookmarkName, EnabledTextInput and CalcOnExit. OnInitDialog runs
 * InitComponent, which copies Set items into controls found by name and hooks the type combo, the
 * max-length spin and the help button. Changing the type combo re-labels and re-enables the
 * dependent controls and rebuilds the format combo from an HwordApp data source picked by the type
 * index. OnOK reads the controls back, writing or removing Set items, and can stop before
 * base.OnOK when the default text is longer than the allowed length.
 */
namespace Hword.Dlg
{
    #region 引用命名空间
    using System;
    using System.Text;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;
    using Talretec.Foundation.Interface;
    #endregion

    /// <summary>
    /// The type combo's SelectedIndex (0 no stored type, 1 number, 2 date, 3 current date, 4
    /// current time, 5 calculated) is the key that InitComponent, OnOK and every update helper
    /// switch on, so those switches must keep the same index order.
    /// </summary>
    public class FFDataTextInputDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        #region 构造函数
        //  构造函数
        public FFDataTextInputDlg(Engine engine)
            : base(engine, "hword_ffdata_textinput_dlg.xml")
        {
        }
        #endregion

        #region 结构,枚举定义
        //  IDC控件ID列表
        public enum ItemId
        {
            None = -1,
            /// <summary>
            /// IDC_Type takes 0 implicitly after None = -1, and the explicit 1 on
            /// IDC_DefaultValueLabel continues that run, so IDC_Ok ends at 11; the code below looks
            /// controls up by name strings, not by these values.
            /// </summary>
            IDC_Type,
            IDC_DefaultValueLabel = 1,
            IDC_DefaultValue,
            IDC_MaxLength,
            IDC_TypeFormLabel,
            IDC_TypeForm,
            IDC_MacroStart,
            IDC_MacroEnd,
            IDC_BookmarkName,
            IDC_CalcOnExit,
            IDC_HelpText,
            IDC_Ok
        };

        // 属性集列表
        public enum SetId
        {
            Main = 0,
        };
        #endregion

        #region 变量定义
        /// <summary>
        /// 文字输入框类型
        /// </summary>
        public static string TYPE_NUMBER = "number";
        /// <summary>
        /// With TYPE_NUMBER, these are the values stored in the Set's Type item; InitComponent maps
        /// them to combo indices 1 to 5 in this order and OnOK maps the indices back.
        /// </summary>
        public static string TYPE_DATE = "date";
        public static string TYPE_CURRENTDATE = "currentDate";
        public static string TYPE_CURRENTTIME = "currentTime";
        public static string TYPE_CALCULATED = "calculated";

        /// <summary>
        /// 格式类型 ： 普通文字
        /// </summary>
        public static string TYPE_NORMAL_UPPERCASE = "UPPERCASE";
        /// <summary>
        /// With UPPERCASE above, these six strings are the plain-text Form values;
        /// setFormatTypeNormal writes them by combo positions 0 to 5 and
        /// initSelectedIndexFormNormatText reads them back by the same positions.
        /// </summary>
        public static string TYPE_NORMAL_LOWERCASE = "LOWERCASE";
        public static string TYPE_NORMAL_FIRSTCAPITAL = "FIRST CAPITAL";
        public static string TYPE_NORMAL_TITLECASE = "TITLE CASE";
        public static string TYPE_NORMAL_123 = "1, 2, 3 …";
        public static string TYPE_NORMAL_123_2 = "１, ２, ３ …";

        /// <summary>
        /// 最大长度
        /// </summary>
        public static int MAX_LENGTH = 32767;
        #endregion

        #region 函数
        /// <summary>
        /// 初始化对话框
        /// </summary>
        protected override void OnInitDialog()
        {
            // InitComponent runs only after the base class's own initialisation, and it relies on
            // Set and Find from that base class.
            base.OnInitDialog();
            InitComponent();
        }

        /// <summary>
        /// 初始化可视组件对象
        /// </summary>
        private void InitComponent()
        {
            // 文字输入框类型
            Combo typeCombo = this.Find("IDC_Type", true) as Combo;
            // Stays 0 when the stored Type matches none of the five constants under exact,
            // case-sensitive comparison, so an unknown Type shows as index 0, which OnOK then
            // treats as no Type and removes.
            int type_idx = 0;
            if (typeCombo != null)
            {
                if (Set.ItemExist((int)TextInputData.ItemId.Type))
                {
                    string type = Set.GetString((int)TextInputData.ItemId.Type);
                    if (type.Equals(TYPE_NUMBER))
                    {
                        type_idx = 1;
                    }
                    else if (type.Equals(TYPE_DATE))
                    {
                        type_idx = 2;
                    }
                    else if (type.Equals(TYPE_CURRENTDATE))
                    {
                        type_idx = 3;
                    }
                    else if (type.Equals(TYPE_CURRENTTIME))
                    {
                        type_idx = 4;
                    }
                    else if (type.Equals(TYPE_CALCULATED))
                    {
                        type_idx = 5;
                    }
                    // Example: a stored "date" selects index 2, and "currentTime" selects 4; a
                    // missing Type item selects 0 below.
                    typeCombo.SelectedIndex = type_idx;
                }
                else
                {
                    typeCombo.SelectedIndex = 0;
                }

                // The handler is attached after SelectedIndex is assigned; the label and field
                // updates it would make are called directly below instead.
                typeCombo.Commanding += formCombo_Commanding;
            }

            // 默认值 Label 和  Edit 变更
            changeDefaultTextLabel();
            // updatedDefaultValueControls empties the default-value Edit, so it has to run before
            // the stored DefaultText is loaded below, or the loaded text would be wiped; for type
            // 5 it first puts "=" there, which a stored DefaultText then replaces.
            updatedDefaultValueControls();

            // 文本输入框默认值 
            if (Set.ItemExist((int)TextInputData.ItemId.DefaultText))
            {
                Edit defaultEdit = this.Find("IDC_DefaultValue", true) as Edit;
                if (defaultEdit != null)
                {
                    string defaultValue = Set.GetString((int)TextInputData.ItemId.DefaultText);
                    defaultEdit.Text = defaultValue;
                }
            }

            // 最大可输入次数
            if (Set.ItemExist((int)TextInputData.ItemId.MaxLen))
            {
                Spin maxLenSpin = this.Find("IDC_MaxLength", true) as Spin;
                if (maxLenSpin != null)
                {
                    // A MaxLen below 1 means no limit, and the spin then shows the IDS_Limitless
                    // state text; e.g. a stored 0 shows it and a stored 10 hides it.
                    int maxLen = Set.GetInt((int)TextInputData.ItemId.MaxLen);
                    maxLenSpin.Value = maxLen;

                    maxLenSpin.StateText = Engine.StringManager.GetString("IDS_Limitless");
                    if (maxLen < 1)
                    {
                        maxLenSpin.VisibleStateText = true;
                    }
                    else
                    {
                        maxLenSpin.VisibleStateText = false;
                    }

                    // Attached only when the Set already holds MaxLen, so only in that case does
                    // spinning keep the Limitless text in step with the value.
                    maxLenSpin.Commanding += maxLenSpin_Commanding;
                }

                updateMaxLengthSpin();
            }


            changeTypeTextLabel();
            // Runs after the type combo is set, so the format combo is filled from the data source
            // for that type and the stored Form is selected in it.
            updateTypeFormCombo();

            // 文字输入形式
            if (Set.ItemExist((int)TextInputData.ItemId.Form))
            {
                Combo typeFormCombo = this.Find("IDC_TypeForm", true) as Combo;
                if (typeFormCombo != null)
                {
                    string formType = Set.GetString((int)TextInputData.ItemId.Form);
                }
            }

            // 书签名
            if (Set.ItemExist((int)TextInputData.ItemId.BookmarkName))
            {
                Edit bmNameEdit = this.Find("IDC_BookmarkName", true) as Edit;
                if (bmNameEdit != null)
                {
                    string bmName = Set.GetString((int)TextInputData.ItemId.BookmarkName);
                    bmNameEdit.Text = bmName;
                }

            }

            // 启用文字输入权限
            if (Set.ItemExist((int)TextInputData.ItemId.EnabledTextInput))
            {
                Check isEnabledCheck = this.Find("IDC_EnabledTextInput", true) as Check;
                int isEnabled = Set.GetInt((int)TextInputData.ItemId.EnabledTextInput);
                // Any non-zero stored value counts as checked.
                isEnabledCheck.IsChecked = isEnabled == 0 ? false : true;
            }

            // 退出后计算
            if (Set.ItemExist((int)TextInputData.ItemId.CalcOnExit))
            {
                Check calcOnExitCheck = this.Find("IDC_CalcOnExit", true) as Check;
                int calcOnExit = Set.GetInt((int)TextInputData.ItemId.CalcOnExit);
                calcOnExitCheck.IsChecked = calcOnExit == 0 ? false : true;
                calcOnExitCheck.Visibility = AttrType.Visibility.Collapse; // 目前不支持退出后自动计算
            }

            Button helpTextBtn = this.Find("IDC_HelpText", true) as Button;
            if (helpTextBtn != null)
            {
                helpTextBtn.Commanding += helpTextButton_Commanding;
            }
        }

        /// <summary>
        /// 对话框关闭时回调，取得各个设置属性
        /// </summary>
        protected override void OnOK()
        {
            // 文字输入框类型
            Combo typeCombo = this.Find("IDC_Type", true) as Combo;
            // Left null for index 0 and for an out-of-range index, so no Type is written; index 0
            // instead removes any stored Type.
            string type = null;
            if (typeCombo != null)
            {
                switch (typeCombo.SelectedIndex)
                {
                    case 0:
                        if (Set.ItemExist((int)TextInputData.ItemId.Type))
                        {
                            Set.RemoveItem((int)TextInputData.ItemId.Type);
                        }
                        // Plain text stores its Form as one of the TYPE_NORMAL_* strings, picked
                        // by combo position, not by a data-source caption.
                        setFormatTypeNormal();
                        break;
                    case 1:
                        type = TYPE_NUMBER;
                        // Each non-plain type reads the same data source that updateTypeFormCombo
                        // used to fill the format combo for that index, so the selected position
                        // maps to the right caption; types 3 and 5 share the Date and Number
                        // sources with types 2 and 1.
                        setFormatTypeByDataSource("IDD_TextInput_Form_Number");
                        break;
                    case 2:
                        type = TYPE_DATE;
                        setFormatTypeByDataSource("IDD_TextInput_Form_Date");
                        break;
                    case 3:
                        type = TYPE_CURRENTDATE;
                        setFormatTypeByDataSource("IDD_TextInput_Form_Date");
                        break;
                    case 4:
                        type = TYPE_CURRENTTIME;
                        setFormatTypeByDataSource("IDD_TextInput_Form_Time");
                        break;
                    case 5:
                        type = TYPE_CALCULATED;
                        setFormatTypeByDataSource("IDD_TextInput_Form_Number");
                        break;
                    // An index of -1 or above 5 writes neither Type nor Form and leaves both as
                    // they were.
                    default:
                        break;
                }

                if (type != null)
                {
                    Set.SetString((int)TextInputData.ItemId.Type, type);
                }

            }

            // 默认值
            Edit defaultEdit = this.Find("IDC_DefaultValue", true) as Edit;
            if (defaultEdit != null)
            {
                string defaultText = defaultEdit.Text;
                // An empty Edit removes DefaultText rather than storing an empty string.
                if (defaultText != null && defaultText.Length > 0)
                {
                    Set.SetString((int)TextInputData.ItemId.DefaultText, defaultText);
                }
                else
                {
                    if (Set.ItemExist((int)TextInputData.ItemId.DefaultText))
                    {
                        Set.RemoveItem((int)TextInputData.ItemId.DefaultText);
                    }
                }
            }


            // 最大可输入次数
            Spin maxLenSpin = this.Find("IDC_MaxLength", true) as Spin;
            if (maxLenSpin != null)
            {
                int maxLen = (int)maxLenSpin.Value;
                // Only a positive limit is written. A value of 0 or less removes any earlier MaxLen
                // from the Set.
                if (maxLen > 0)
                {
                    Set.SetInt((int)TextInputData.ItemId.MaxLen, (uint)PropertyType.Int, maxLen);
                }
                else if (Set.ItemExist((int)TextInputData.ItemId.MaxLen))
                {
                    Set.RemoveItem((int)TextInputData.ItemId.MaxLen);
                }
                // 可输入次数为0 时，和不限次数一样，不能保存为0次
            }

            // By this point Type, Form, DefaultText and MaxLen are already written to the Set, so
            // a return here keeps those writes but skips BookmarkName, EnabledTextInput,
            // CalcOnExit and base.OnOK.
            if (defaultEdit != null && maxLenSpin != null)
            {
                string defaultText = defaultEdit.Text;
                int maxLen = (int)maxLenSpin.Value;
                // With a positive limit, text longer than the limit raises the alert, which is
                // given the text length capped at MAX_LENGTH: limit 5 with 8 characters alerts
                // with 8, and limit 5 with 40000 characters alerts with 32767.
                if (maxLen > 0 && defaultText.Length > maxLen)
                {
                    int gap = defaultText.Length;
                    if (defaultText.Length > MAX_LENGTH)
                    {
                        gap = MAX_LENGTH;
                    }

                    string message = StringFormatConverter.ToCSharpFormat(Engine.StringManager.GetString("IDS_AlertMaxLength"), gap);

                    HwordApp.Framework.InfoMessage(message);

                    return;
                }
                else if (maxLen <= 0 && defaultText.Length > MAX_LENGTH)
                {
                    string message = StringFormatConverter.ToCSharpFormat(Engine.StringManager.GetString("IDS_AlertMaxLength"), MAX_LENGTH);

                    HwordApp.Framework.InfoMessage(message);

                    return;
                }
            }


            // 书签名
            Edit bmNameEdit = this.Find("IDC_BookmarkName", true) as Edit;
            if (bmNameEdit != null)
            {
                string bmname = bmNameEdit.Text;
                // Written even when the Edit is empty, unlike DefaultText.
                Set.SetString((int)TextInputData.ItemId.BookmarkName, bmname);
            }


            bool isEnabled = false;
            // 启用文字输入权限
            Check isEnabledCheck = this.Find("IDC_EnabledTextInput", true) as Check;
            if (isEnabledCheck != null)
            {

                // An indeterminate box (IsChecked null) writes nothing and keeps any stored value;
                // otherwise the state is stored as 1 or 0.
                if (isEnabledCheck.IsChecked.HasValue)
                {
                    isEnabled = (bool)isEnabledCheck.IsChecked;
                    Set.SetUInt((int)TextInputData.ItemId.EnabledTextInput, (uint)PropertyType.UInt, isEnabled ? 1 : 0);
                }

            }


            bool calcOnExit = false;
            // 退出后计算
            Check calcOnExitCheck = this.Find("IDC_CalcOnExit", true) as Check;
            if (calcOnExitCheck != null)
            {

                // Same rule as EnabledTextInput; the box is collapsed when loaded from the Set,
                // yet its state is still written here.
                if (calcOnExitCheck.IsChecked.HasValue)
                {
                    calcOnExit = (bool)calcOnExitCheck.IsChecked;
                    Set.SetUInt((int)TextInputData.ItemId.CalcOnExit, (uint)PropertyType.UInt, calcOnExit ? 1 : 0);
                }

            }


            // Reached only when both length checks pass.
            base.OnOK();
        }

        //  输入框类型 Combox ；   commading 事件调用回调函数
        // 文字输入框类型 Combox也会选中
        private void formCombo_Commanding(object sender, EventArgs e)
        {
            // Every dependent control follows the new type: updatedDefaultValueControls clears any
            // default text the user typed, and updateTypeFormCombo reselects the Form stored in
            // the Set, since a Form chosen in this session is only written on OK.
            changeTypeTextLabel();

            changeDefaultTextLabel();

            updatedDefaultValueControls();

            updateEnabledCheck();

            updateTypeFormCombo();

        }

        // 输入框长度 Spin  commading 事件调用回调函数
        private void maxLenSpin_Commanding(object sender, EventArgs e)
        {

            // Re-checked on every spin command, so stepping from 1 down to 0 shows the Limitless
            // text and stepping back to 1 hides it.
            updateMaxLengthSpin();
        }

        // 输入提示文字 Button  commading 事件调用回调函数
        private void helpTextButton_Commanding(object sender, EventArgs e)
        {
            // The help dialog gets the same Engine and Set as this dialog, and it is disposed as
            // soon as ShowDialog returns, whatever the result.
            FFDataHelpTextDlg fdhtDlg = new FFDataHelpTextDlg(Engine, Set);
            bool? ret = fdhtDlg.ShowDialog();

            fdhtDlg.Dispose();
        }


        // 控制左下角格式类型Label显示
        // 文字输入框类型选择为当前日期，Label为日期格式
        // 文字输入框类型选择为当前时间，Label为时间格式
        // 其他类型时隐藏Label
        private void changeTypeTextLabel()
        {
            // Falls back to index 0, which hides the label, when the type combo is not found.
            int typeCombo_iNdex = 0;

            Combo typeCombo_temp = this.Find("IDC_Type", true) as Combo;
            if (typeCombo_temp != null)
            {
                typeCombo_iNdex = typeCombo_temp.SelectedIndex;
            }

            Label textFormLabel = this.Find("IDC_TypeFormLabel", true) as Label;
            string textFormString = Engine.StringManager.GetString("IDS_TextForm");

            if (textFormLabel != null)
            {
                // Shown only for current date (3) and current time (4), the same indices for which
                // updateTypeFormCombo shows the format combo; the caption is still assigned when
                // hidden, and an out-of-range index keeps IDS_TextForm and leaves the visibility
                // unchanged.
                switch (typeCombo_iNdex)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 5:
                        textFormLabel.Visibility = AttrType.Visibility.Hide;
                        break;
                    case 3:
                        textFormString = Engine.StringManager.GetString("IDS_DateForm");
                        textFormLabel.Visibility = AttrType.Visibility.Show;
                        break;
                    case 4:
                        textFormString = Engine.StringManager.GetString("IDS_TimeForm");
                        textFormLabel.Visibility = AttrType.Visibility.Show;
                        break;
                    default:
                        break;
                }
                textFormLabel.Caption = textFormString;
            }
        }


        // 文字输入类型为文字，格式类型为格式
        // 文字输入类型为数字，格式类型为数字
        // 文字输入类型为日期，格式类型为日期
        // 文字输入类型为当前日期，格式类型为日期
        // 文字输入类型为当前时间，格式类型为时间
        // 文字输入类型为计算，格式类型为数字

        // 控制默认值Label显示
        //  文字输入类型为 文字时候 为默认值
        // 为数字时候，为默认值
        // 为日期时候，为默认值
        // 为时间时候，为默认时间
        // 为计算时候，为公式
        private void changeDefaultTextLabel()
        {
            int typeCombo_iNdex = 0;

            Combo typeCombo_temp = this.Find("IDC_Type", true) as Combo;
            if (typeCombo_temp != null)
            {
                typeCombo_iNdex = typeCombo_temp.SelectedIndex;
            }

            Label defaultTextLabel = this.Find("IDC_DefaultValueLabel", true) as Label;
            string defaultText = Engine.StringManager.GetString("IDS_DefaultText");

            if (defaultTextLabel != null)
            {
                // Date (2) and current date (3) share one caption; an out-of-range index keeps
                // IDS_DefaultText.
                switch (typeCombo_iNdex)
                {
                    case 0:
                        defaultText = Engine.StringManager.GetString("IDS_DefaultText");
                        break;
                    case 1:
                        defaultText = Engine.StringManager.GetString("IDS_DefaultNumber");
                        break;
                    case 2:
                    case 3:
                        defaultText = Engine.StringManager.GetString("IDS_DefaultDate");
                        break;
                    case 4:
                        defaultText = Engine.StringManager.GetString("IDS_DefaultTime");
                        break;
                    case 5:
                        defaultText = Engine.StringManager.GetString("IDS_DefaultFormula");
                        break;
                    default:
                        break;
                }
                defaultTextLabel.Caption = defaultText;
            }
        }


        // 文字输入框类型 指定默认值输入格式   默认值Label 和 Edit（指定为默认值时） 关联后 变更

        private void updatedDefaultValueControls()
        {
            int typeCombo_iNdex = 0;

            Combo typeCombo_temp = this.Find("IDC_Type", true) as Combo;
            if (typeCombo_temp != null)
            {
                typeCombo_iNdex = typeCombo_temp.SelectedIndex;
            }

            Edit defaultEdit = this.Find("IDC_DefaultValue", true) as Edit;
            Label defaultTextLabel = this.Find("IDC_DefaultValueLabel", true) as Label;

            if (defaultEdit != null)
            {
                // The Edit is cleared before the switch for every index, including out-of-range
                // ones, so any type change discards the typed default.
                defaultEdit.Text = "";
            }

            switch (typeCombo_iNdex)
            {
                case 0:
                case 1:
                case 2:
                    if (defaultEdit != null)
                    {
                        defaultEdit.IsEnabled = true;

                    }
                    if (defaultTextLabel != null)
                    {
                        defaultTextLabel.IsEnabled = true;
                    }
                    break;
                // Current date and current time take no default, so both the label and the Edit
                // are disabled; OnOK then reads the empty Edit and removes DefaultText.
                case 3:
                case 4:
                    if (defaultEdit != null)
                    {
                        defaultEdit.IsEnabled = false;

                    }
                    if (defaultTextLabel != null)
                    {
                        defaultTextLabel.IsEnabled = false;
                    }
                    break;
                case 5:
                    if (defaultEdit != null)
                    {
                        defaultEdit.IsEnabled = true;
                        // The calculated type starts the Edit with "=", and unless it is changed
                        // OnOK stores that non-empty text as DefaultText.
                        defaultEdit.Text = "=";

                    }
                    if (defaultTextLabel != null)
                    {
                        defaultTextLabel.IsEnabled = true;
                    }
                    break;
                default:
                    break;
            }
        }

        // 最大可输入次数 小于1时 spin 控件右边显示 不限次数 visibleStateText 显示不限次数 
        //最大可输入次数 大于或等于1时，visibleStateText 不显示 不限次数
        private void updateMaxLengthSpin()
        {
            Spin maxLenSpin = this.Find("IDC_MaxLength", true) as Spin;

            if (maxLenSpin != null)
            {
                // Uses the same below-1 rule as OnOK, where a value of 0 or less removes MaxLen.
                if (maxLenSpin.Value < 1)
                {
                    maxLenSpin.VisibleStateText = true;
                }
                else
                {
                    maxLenSpin.VisibleStateText = false;
                }
            }
        }

        //  格式类型字符输入集合 计算
        private void updateTypeFormCombo()
        {

            Combo typeCombo = this.Find("IDC_Type", true) as Combo;
            int type_iNdex = 0;

            if (typeCombo != null)
            {
                type_iNdex = typeCombo.SelectedIndex;
            }


            Combo typeFormCombo = this.Find("IDC_TypeForm", true) as Combo;
            if (typeFormCombo != null)
            {
                // Hidden for types 0, 1, 2 and 5, yet the combo is still filled for those types,
                // and OnOK still reads its selection.
                if (type_iNdex == 0 || type_iNdex == 1 || type_iNdex == 2 || type_iNdex == 5)
                {
                    typeFormCombo.Visibility = AttrType.Visibility.Hide;
                }
                else
                {
                    typeFormCombo.Visibility = AttrType.Visibility.Show;
                }


                // An out-of-range index also falls back to IDD_TextInput_Form_NormatText, the
                // source used for index 0.
                string formDataSourceId = "IDD_TextInput_Form_NormatText";

                switch (type_iNdex)
                {
                    case 0:
                        formDataSourceId = "IDD_TextInput_Form_NormatText";
                        break;
                    case 1:
                        formDataSourceId = "IDD_TextInput_Form_Number";
                        break;
                    case 2:
                    case 3:
                        formDataSourceId = "IDD_TextInput_Form_Date";
                        break;
                    case 4:
                        formDataSourceId = "IDD_TextInput_Form_Time";
                        break;
                    case 5:
                        formDataSourceId = "IDD_TextInput_Form_Number";
                        break;
                    default:
                        break;
                }

                // The combo is cleared and refilled on every call so its items follow the current
                // type, each built from a source entry's Caption in source order; a missing data
                // source leaves it empty.
                typeFormCombo.Clear();
                DataSource dataSource = HwordApp.DataSourceManager.GetAt(formDataSourceId);
                if (dataSource != null)
                {
                    for (int i = 0; i < dataSource.Count; i++)
                    {
                        Data data = new Data(dataSource.GetAt(i).Caption);
                        typeFormCombo.Add(data);
                    }
                }

                // The selection comes back from the stored Form: by fixed positions for index 0,
                // and by caption match in the same data source for the other types.
                switch (type_iNdex)
                {
                    case 0:
                        initSelectedIndexFormNormatText();
                        break;
                    case 1:
                        initSelectedIndexFormatByDataRource("IDD_TextInput_Form_Number");
                        break;
                    case 2:
                    case 3:
                        initSelectedIndexFormatByDataRource("IDD_TextInput_Form_Date");
                        break;
                    case 4:
                        initSelectedIndexFormatByDataRource("IDD_TextInput_Form_Time");
                        break;
                    case 5:
                        initSelectedIndexFormatByDataRource("IDD_TextInput_Form_Number");
                        break;
                    default:
                        break;
                }

            }


        }

        /// <summary>
        /// Compares the stored Form with the six TYPE_NORMAL_* strings exactly and
        /// case-sensitively, e.g. "LOWERCASE" selects 1 and an unknown string selects -1, clearing
        /// the selection; without a Form item nothing changes, and the positions must match the
        /// order of the NormatText items.
        /// </summary>
        private void initSelectedIndexFormNormatText()
        {
            if (Set.ItemExist((int)TextInputData.ItemId.Form))
            {
                string form = Set.GetString((int)TextInputData.ItemId.Form);
                int selectedIndex = -1;
                if (form.Equals(TYPE_NORMAL_UPPERCASE))
                {
                    selectedIndex = 0;
                }
                else if (form.Equals(TYPE_NORMAL_LOWERCASE))
                {
                    selectedIndex = 1;
                }
                else if (form.Equals(TYPE_NORMAL_FIRSTCAPITAL))
                {
                    selectedIndex = 2;
                }
                else if (form.Equals(TYPE_NORMAL_TITLECASE))
                {
                    selectedIndex = 3;
                }
                else if (form.Equals(TYPE_NORMAL_123))
                {
                    selectedIndex = 4;
                }
                else if (form.Equals(TYPE_NORMAL_123_2))
                {
                    selectedIndex = 5;
                }

                Combo typeFormCombo = this.Find("IDC_TypeForm", true) as Combo;
                if (typeFormCombo != null)
                {
                    typeFormCombo.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Selects the position of the first caption equal to the stored Form, or -1 if none
        /// matches; e.g. a date Form kept in the Set while the type is now number is not found and
        /// leaves no selection.
        /// </summary>
        private void initSelectedIndexFormatByDataRource(string dataSourceId)
        {
            if (Set.ItemExist((int)TextInputData.ItemId.Form))
            {
                string form = Set.GetString((int)TextInputData.ItemId.Form);
                int selectedIndex = -1;
                DataSource dataSource = HwordApp.DataSourceManager.GetAt(dataSourceId);
                if (dataSource != null)
                {
                    for (int i = 0; i < dataSource.Count; i++)
                    {
                        if (form.Equals(dataSource.GetAt(i).Caption))
                        {
                            selectedIndex = i;
                            break;
                        }
                    }
                }


                Combo typeFormCombo = this.Find("IDC_TypeForm", true) as Combo;
                if (typeFormCombo != null)
                {
                    typeFormCombo.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Inverse of initSelectedIndexFormNormatText: positions 0 to 5 become the six
        /// TYPE_NORMAL_* strings, and with no selection (-1) the Form in the Set is left unchanged.
        /// </summary>
        private void setFormatTypeNormal()
        {
            Combo typeFormCombo = this.Find("IDC_TypeForm", true) as Combo;
            if (typeFormCombo != null)
            {
                string form = null;
                switch (typeFormCombo.SelectedIndex)
                {
                    case 0:
                        form = TYPE_NORMAL_UPPERCASE;
                        break;
                    case 1:
                        form = TYPE_NORMAL_LOWERCASE;
                        break;
                    case 2:
                        form = TYPE_NORMAL_FIRSTCAPITAL;
                        break;
                    case 3:
                        form = TYPE_NORMAL_TITLECASE;
                        break;
                    case 4:
                        form = TYPE_NORMAL_123;
                        break;
                    case 5:
                        form = TYPE_NORMAL_123_2;
                        break;
                    default:
                        break;
                }

                if (form != null)
                {
                    Set.SetString((int)TextInputData.ItemId.Form, form);
                }

            }
        }

        /// <summary>
        /// Stores the caption at the combo's selected position, read from the named data source; a
        /// -1 selection or a missing source leaves Form unchanged.
        /// </summary>
        private void setFormatTypeByDataSource(string dataSourceId)
        {
            Combo typeFormCombo = this.Find("IDC_TypeForm", true) as Combo;
            if (typeFormCombo != null)
            {
                string form = null;
                int selectedIndex = typeFormCombo.SelectedIndex;
                if (selectedIndex >= 0)
                {
                    DataSource dataSource = HwordApp.DataSourceManager.GetAt(dataSourceId);
                    if (dataSource != null)
                    {
                        // The combo position is used directly as the source index, so the combo
                        // must hold exactly the source's items in order, as updateTypeFormCombo
                        // builds them for the same index.
                        form = dataSource.GetAt(selectedIndex).Caption;
                    }
                }


                if (form != null)
                {
                    Set.SetString((int)TextInputData.ItemId.Form, form);
                }

            }
        }

        /// <summary>
        /// Called only from the type combo handler, not during initialisation, so the
        /// EnabledTextInput loaded from the Set holds until the type changes; indices 0 to 2 force
        /// the box enabled and checked, and 3 to 5 force it disabled and unchecked, which OnOK then
        /// saves as 0.
        /// </summary>
        private void updateEnabledCheck()
        {
            Combo typeCombo = this.Find("IDC_Type", true) as Combo;
            Check enabledCheck = this.Find("IDC_EnabledTextInput", true) as Check;

            if (typeCombo == null || enabledCheck == null)
            {
                return;
            }

            int index = typeCombo.SelectedIndex;
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    enabledCheck.IsEnabled = true;
                    enabledCheck.IsChecked = true;
                    break;
                case 3:
                case 4:
                case 5:
                    enabledCheck.IsEnabled = false;
                    enabledCheck.IsChecked = false;
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
