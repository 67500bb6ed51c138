/*
 * Property dialog for a content control. On init it binds the title edit to the title item of the
 * parameter set. It then reveals the one group box of extra settings that matches the control's
 * type, read from item 512 when present and otherwise taken as rich text. The rich-text and
 * CheckBox types, and any value without a case, reveal no group.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;


namespace Hword
{
    namespace Dlg
    {
        internal sealed class ContentControlPropertiesDlg : ParameterSetDlg
        {
            public enum SetId
            {
                Main = 0,
            }
            /// <summary>
            /// Item keys of the parameter set, named like the layout controls they go with. The
            /// values are the keys used in the set.
            /// </summary>
            public enum ItemId
            {
                IDC_EDIT_Title = 0,
                IDC_EDIT_Tag = 1,
                IDC_CHECK_RemoveContentControl = 2,
                IDC_CHECK_NotDeleteContentControl = 3,
                IDC_CHECK_NotEditContent = 4,
                IDC_PlainTextAttribute = 5,
                IDC_CHECK_CarriageReturn = 6,
                IDC_DocumentBlockProperties = 7,
                IDC_COMBO_DocumentBlockProperties = 8,
                IDC_COMBO_Category = 9,
                IDC_FormField_CheckBoxs = 10,
                IDC_EDIT_SelectSymbol = 11,
                IDC_BUTTON_SelectSymbol = 12,
                IDC_EDIT_UnSelectSymbol = 13,
                IDC_BUTTON_UnSelectSymbol = 14,
                IDC_DropDonwListProperties = 15,
                IDS_DisplayName = 16,
                IDC_DatePickerProperty = 17,
                IDC_EDIT_DateDisplayFollow = 18,
                IDC_Language = 19,
                IDC_CalendarType = 20,
                IDC_SaveXMLContent = 21,
                IDC_RepeatedSectionProperty = 22,
                IDC_CHECK_AddAndRemoveZone = 23,
                IDC_EDIT_AddAndRemoveZone = 24,

            }

            public ContentControlPropertiesDlg(Engine engine) 
                : base(engine, "hword_content_control_properties_dlg.xml")
            { 
            }

            /// <summary>
            /// InitComponent runs after base.OnInitDialog, since it looks up controls with Find and
            /// reads Set.
            /// </summary>
            protected override void OnInitDialog()
            {
                base.OnInitDialog();

                InitComponent();
            }

            private void InitComponent()
            {
                ITalretecTextEditable edit_Title = this.Find("IDC_EDIT_Title") as ITalretecTextEditable;
                // A layout without the title edit is skipped silently.
                if (edit_Title != null)
                {
                    Talretec.Office.Dlg.Binder.BindEdit(edit_Title, Set,(uint)ItemId.IDC_EDIT_Title);
                }

                // This default applies when item 512 is absent, so a set without a type behaves
                // like a rich-text control and shows no extra group.
                int contentType = (int)ContentControlTypeId.NP_ContentControlType_RichTextControl;
                if (Set.ItemExist(512))
                {
                    contentType = Set.GetInt(512);
                }
                
                
                // Each case only makes its own group visible. Nothing here hides a group.
                switch (contentType)
                {
                    // Rich text has no extra group box in this dialog.
                    case (int)ContentControlTypeId.NP_ContentControlType_RichTextControl:
                        break;
                    case (int)ContentControlTypeId.NP_ContentControlType_PlainTextControl:
                        {
                            GroupBox PlainText = (this.Find("IDC_PlainTextAttribute") as GroupBox);
                            // A missing group box is skipped without error, and the same holds for
                            // every case below.
                            if (PlainText != null)
                            {
                                PlainText.Visibility = TalretecVisibility.Visible; 
                            }
                            
                        }                       
                        break;
                    // NP_ContentControlType_CheckBox and NP_ContentControlType_CheckBoxControl are
                    // separate values. Only the latter shows the check box group.
                    case (int)ContentControlTypeId.NP_ContentControlType_CheckBox:
                        break;
                    case (int)ContentControlTypeId.NP_ContentControlType_DocPartControl:
                        {
                            GroupBox DocPart = (this.Find("IDC_DocumentBlockProperties") as GroupBox);
                            if (DocPart != null)
                            {
                                DocPart.Visibility = TalretecVisibility.Visible; 
                            }  
                        }
                        break;
                    case (int)ContentControlTypeId.NP_ContentControlType_CheckBoxControl:
                        {
                            GroupBox CheckBoxs = (this.Find("IDC_FormField_CheckBoxs") as GroupBox);
                            if (CheckBoxs != null)
                            {
                                CheckBoxs.Visibility = TalretecVisibility.Visible; 
                            }  
                        }
                        break;
                    // Combo box and drop-down list controls share the same list-properties group.
                    case (int)ContentControlTypeId.NP_ContentControlType_ComboBoxControl:
                    case (int)ContentControlTypeId.NP_ContentControlType_DropDownListControl:
                        {
                            GroupBox DropDonwListProperties = (this.Find("IDC_DropDonwListProperties") as GroupBox);
                            if (DropDonwListProperties != null)
                            {
                                DropDonwListProperties.Visibility = TalretecVisibility.Visible; 
                            }  
                        }
                        break;
                    case (int)ContentControlTypeId.NP_ContentControlType_DatePickerControl:
                        {
                            GroupBox DatePickerProperty = (this.Find("IDC_DatePickerProperty") as GroupBox);
                            if (DatePickerProperty != null)
                            {
                                DatePickerProperty.Visibility = TalretecVisibility.Visible; 
                            }  
                        }
                        break;
                    case (int)ContentControlTypeId.NP_ContentControlType_RepeatedSectionControl:
                        {
                            GroupBox RepeatedSectionProperty = (this.Find("IDC_RepeatedSectionProperty") as GroupBox);
                            if (RepeatedSectionProperty != null)
                            {
                                RepeatedSectionProperty.Visibility = TalretecVisibility.Visible; 
                            }  
                        }
                        break;
                    // Any other type value leaves every group as it was.
                    default:
                        break;
                }
            }


        }
    }
}
