/*
 * A chart placeholder picker dialog built from its XML layout. It has six chart-type lists, and
 * each list is one group. A command on a list stores that list's group number and selected index
 * in the parameter set. A double click stores the same values and then confirms the dialog through
 * OnOK. Any list not found in the layout gets no handlers, so its group cannot be chosen.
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
    /// 챠트 placeholder 삽입 다이얼로그
    /// </summary>
    internal sealed class InsertChartPlaceholderDlg : ParameterSetDlg
    {
        #region Enum

        /// <summary> 설정에서 사용되는 ID </summary>
        public enum ItemId
        {
            /// <summary>
            /// Starting at -1 makes IDC_GroupIndex 0 and IDC_ItemIndex 1. These are the keys that
            /// SetItemSet casts to uint.
            /// </summary>
            None = -1,
            /// <summary> 챠트 종류 그룹 인덱스 </summary>
            IDC_GroupIndex,
            /// <summary> 챠트 종류 아이템 인덱스 </summary>
            IDC_ItemIndex,
		}

		/// <summary> IDs of parameter set. </summary>
		public enum SetId
		{
            /// <summary>기본 값들의 정의</summary>
            Main = 0,
        }

		#endregion

        public InsertChartPlaceholderDlg(Engine engine) : base(engine, @"hshow_insert_chart_placeholder_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            var list = this.Find("IDC_HorizBarChart", true) as List;
            if (list != null)
            {
                list.Commanding += horizBarList_Commanding;
                list.ItemDoubleClick += horizBarList_ItemDoubleClick;
            }
            list = this.Find("IDC_VertBarChart", true) as List;
            if (list != null)
            {
                list.Commanding += vertBarList_Commanding;
                list.ItemDoubleClick += vertBarList_ItemDoubleClick;
            }
            list = this.Find("IDC_LineChart", true) as List;
            if (list != null)
            {
                list.Commanding += lineList_Commanding;
                list.ItemDoubleClick += lineList_ItemDoubleClick;
            }
            list = this.Find("IDC_PieChart", true) as List;
            if (list != null)
            {
                list.Commanding += pieList_Commanding;
                list.ItemDoubleClick += pieList_ItemDoubleClick;
            }
            list = this.Find("IDC_ScatterChart", true) as List;
            if (list != null)
            {
                list.Commanding += scatterList_Commanding;
                list.ItemDoubleClick += scatterList_ItemDoubleClick;
            }
            list = this.Find("IDC_EtcChart", true) as List;
            if (list != null)
            {
                list.Commanding += etcList_Commanding;
                list.ItemDoubleClick += etcList_ItemDoubleClick;
            }

        }

        /// <summary>
        /// Writes both values into the shared parameter set under the ItemId keys. For example,
        /// picking the third pie entry stores group 3 and item 2. A later selection overwrites the
        /// earlier one.
        /// </summary>
        private void SetItemSet(int groupIndex, int itemIndex)
        {
            Set.SetUInt((uint)ItemId.IDC_GroupIndex, 6, groupIndex);
            Set.SetUInt((uint)ItemId.IDC_ItemIndex,  6, itemIndex);
        }

        /// <summary>
        /// A single selection only records the choice and leaves the dialog open.
        /// </summary>
        void horizBarList_Commanding(object sender, EventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(0, list.SelectedIndex);
        }

        /// <summary>
        /// The choice is stored before OnOK, so the confirmed result carries this selection.
        /// </summary>
        void horizBarList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(0, list.SelectedIndex);
            OnOK();
        }

        /// <summary>
        /// Same pattern as the horizontal bar handlers, with group 1.
        /// </summary>
        void vertBarList_Commanding(object sender, EventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(1, list.SelectedIndex);
        }

        void vertBarList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(1, list.SelectedIndex);
            OnOK();
        }

        /// <summary>
        /// Same pattern, with group 2 for line charts.
        /// </summary>
        void lineList_Commanding(object sender, EventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(2, list.SelectedIndex);
        }

        void lineList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(2, list.SelectedIndex);
            OnOK();
        }

        /// <summary>
        /// Same pattern, with group 3 for pie charts.
        /// </summary>
        void pieList_Commanding(object sender, EventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(3, list.SelectedIndex);
        }

        void pieList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(3, list.SelectedIndex);
            OnOK();
        }

        /// <summary>
        /// Same pattern, with group 4 for scatter charts.
        /// </summary>
        void scatterList_Commanding(object sender, EventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(4, list.SelectedIndex);
        }

        void scatterList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(4, list.SelectedIndex);
            OnOK();
        }

        /// <summary>
        /// Same pattern, with group 5 for the remaining chart types.
        /// </summary>
        void etcList_Commanding(object sender, EventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(5, list.SelectedIndex);
        }

        /// <summary>
        /// Records group 5 and the clicked index, then confirms.
        /// </summary>
        void etcList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = sender as List;
            if (list == null) return;
            SetItemSet(5, list.SelectedIndex);
            OnOK();
        }
    }
}
