/*
 * A diagram placeholder picker with one layout list. Selecting an entry stores group 0 and the
 * entry's index in the parameter set, and a double click also confirms the dialog through OnOK. If
 * the list is not found in the layout, no handlers are attached.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Office.Dlg;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Hsl.Dlg
{
    /// <summary>
    /// 다이어그램 placeholder 삽입 다이얼로그
    /// </summary>
    internal sealed class InsertDiagramPlaceholderDlg : ParameterSetDlg
    {
        #region Enum

        /// <summary> 설정에서 사용되는 ID </summary>
        public enum ItemId
        {
            /// <summary>
            /// Starting at -1 makes IDC_GroupIndex 0 and IDC_ItemIndex 1, the keys used in
            /// SetItemSet.
            /// </summary>
            None = -1,
            /// <summary> 다이어그램 종류 그룹 인덱스 </summary>
            IDC_GroupIndex,
            /// <summary> 다이어그램 종류 아이템 인덱스 </summary>
            IDC_ItemIndex,
        }

        /// <summary> IDs of parameter set. </summary>
        public enum SetId
        {
            /// <summary> 기본 값들의 정의 </summary>
            Main = 0,
        }

        #endregion

        public InsertDiagramPlaceholderDlg(Engine engine) : base(engine, @"hshow_insert_diagram_placeholder_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // There is only one list here, so every selection uses group 0.
            var list = this.Find("IDC_DiagramLayout", true) as List;
            if (list != null)
            {
                list.Commanding += LayoutList_Commanding;
                list.ItemDoubleClick += LayoutList_ItemDoubleClick;
            }
        }

        /// <summary>
        /// Uses the same key layout as the chart dialog, so a consumer can read group and item the
        /// same way from both dialogs.
        /// </summary>
        private void SetItemSet(int groupIndex, int itemIndex)
        {
            Set.SetUInt((uint)ItemId.IDC_GroupIndex, 6, groupIndex);
            Set.SetUInt((uint)ItemId.IDC_ItemIndex, 6, itemIndex);
        }

        void LayoutList_Commanding(object sender, EventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(0, list.SelectedIndex);
        }

        /// <summary>
        /// The choice is stored before OnOK, so confirming by double click returns the clicked
        /// layout.
        /// </summary>
        void LayoutList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(0, list.SelectedIndex);
            OnOK();
        }
    }
}
