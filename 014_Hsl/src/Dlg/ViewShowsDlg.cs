/*
 * Edits an ordered list of presentation files and a check box bound to Set item 5. The files are
 * stored in Set item 6 as an array of parameter sets, each with a name or path in item 8 and a
 * flag in item 9. Initialisation fills the list from Set, binds the check box, wires the list and
 * the Add, Delete, Up and Down buttons, then sets button states and focus. Each button command
 * edits only the list control and then calls EnableButtons; item 6 is rebuilt from the list only
 * in OnOK.
 */
namespace Hsl.Dlg
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
    using System.IO;

	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;
	using TalretecParameterSetModule;

    internal sealed class ViewShowsDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_PresentationFileList             ,
            IDC_Add                              ,
            IDC_Delete                           ,
            IDC_Up                               ,
            IDC_Down                             ,
            IDC_DocumentMergeShow                ,
            IDC_PresentationFileListPathData     ,
            IDC_PresentationFileItem             ,
            IDC_PresentationFileItemPath         ,
            IDC_PresentationFileItemIsExtraFile  ,
        }

        public enum SetId
        {
            Main                                ,
        }

        public ViewShowsDlg( Talretec.Controls.Engine engine )
            : base( engine, @"hshow_view_shows_dlg.xml" )
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitCtrl();
            SetupBinder();
            InitCommanding();


            // Runs after the list has been filled and its first item selected, so Delete, Up, Down
            // and OK start in states that match that selection and count.
            EnableButtons();


            SetFocusCtrl();
        }

        protected override void OnOK()
        {
            DialogButton menuItem = Find( @"IDC_Ok", true ) as DialogButton;
            if ( null == menuItem )
            {
                return;
            }

            // When OnCheckDRMCommand returns false, the method returns before Set is touched and
            // without calling base.OnOK.
            if ( false == OnCheckDRMCommand( menuItem ) )
            {
                return;
            }

            // 保存参数
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;
            if ( null != listCtrl )
            {
                // Item 6 is removed and replaced by a new array sized to the list, so entries
                // deleted in the dialog disappear from Set. A data item that comes back null
                // leaves its slot in the array unset.
                Set.RemoveItem( 6 );
                TalretecParameterArray hpa = new TalretecParameterArray( listCtrl.Count );
                for ( int i = 0; i < listCtrl.Count; i++ )
                {
                    var data = listCtrl.ItemsSource.GetAt( i );
                    if ( null != data )
                    {
                        TalretecParameterSet hps = new TalretecParameterSet( 7 );

                        // 如果文档是额外添加的文档，那么应保存完整的路径
                        if ( null != data.Tag )
                        {
                            // Tag is set only by OnCommandAdd, which stores the full path there,
                            // and the move commands carry it along. Entries loaded from Set have a
                            // null Tag and are saved by caption with item 9 set to 0.
                            hps.SetString( 8,
                                (string)data.Tag );
                            hps.SetUInt( 9, 6, 1 );
                        }
                        else
                        {
                            hps.SetString( 8,
                                data.Caption );
                            hps.SetUInt( 9, 6, 0 );
                        }

                        hpa.SetItemSet( i, hps );
                    }
                }

                // 保存文件列表参数
                Set.SetItemArray( 6 , hpa );
            }

            base.OnOK();
        }

        /// <summary>
        /// Runs when the list raises Commanding, so the button states follow selection changes made
        /// in the list.
        /// </summary>
        private void FileList_Commanding( object sender, EventArgs e )
        {
            EnableButtons();
        }

        private void AddBtn_Commanding( object sender, EventArgs e )
        {
            OnCommandAdd();
            EnableButtons();
        }

        private void DeleteBtn_Commanding( object sender, EventArgs e )
        {
            OnCommandDelete();
            EnableButtons();
        }

        /// <summary>
        /// Shared by the Up and Down buttons, with the button's Id choosing the direction. A sender
        /// that is not a Button returns at once, and an unmatched Id only refreshes the button
        /// states.
        /// </summary>
        private void MoveBtn_Commanding( object sender, EventArgs e )
        {
            Button button = sender as Button;
            if ( null == button )
            {
                return;
            }

            switch ( button.Id )
            {
                case @"IDC_Up":
                    OnCommandMoveUp();
                    break;

                case @"IDC_Down":
                    OnCommandMoveDown();
                    break;
            }
            EnableButtons();
        }

        private void InitCtrl()
        {
            InitPresentationFileList();
        }

        private void SetupBinder()
        {
            ITalretecCheckable control = Find( @"IDC_DocumentMergeShow", true ) as ITalretecCheckable;
            if ( null != control )
            {
                // The check box is bound to Set item 5, and OnOK writes only item 6 itself.
                Talretec.Office.Dlg.Binder.BindCheck( control, Set, 5, false );
            }
        }

        /// <summary>
        /// Up and Down share MoveBtn_Commanding. Each handler is attached only when its control is
        /// found.
        /// </summary>
        private void InitCommanding()
        {
            {
                List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;

                if ( null != listCtrl )
                {
                    listCtrl.Commanding += new EventHandler( this.FileList_Commanding );
                }
            }

            {
                Button menuItem = Find( @"IDC_Add", true ) as Button;

                if ( null != menuItem )
                {
                    menuItem.Commanding += new EventHandler( this.AddBtn_Commanding );
                }
            }

            {
                Button menuItem = Find( @"IDC_Delete", true ) as Button;

                if ( null != menuItem )
                {
                    menuItem.Commanding += new EventHandler( this.DeleteBtn_Commanding );
                }
            }

            {
                Button menuItem = Find( @"IDC_Up", true ) as Button;

                if ( null != menuItem )
                {
                    menuItem.Commanding += new EventHandler( this.MoveBtn_Commanding );
                }
            }

            {
                Button menuItem = Find( @"IDC_Down", true ) as Button;

                if ( null != menuItem )
                {
                    menuItem.Commanding += new EventHandler( this.MoveBtn_Commanding );
                }
            }
        }

        /// <summary>
        /// The rules are applied in order. No selection disables Delete, Up and Down. A selection
        /// at index 0 disables Up, and also Down when the list has at most one item. A selection at
        /// the last index disables Down. More than one selected item disables both Up and Down. For
        /// example, with 3 items and index 2 selected, Delete and Up stay enabled and Down is
        /// disabled.
        /// </summary>
        private void EnableButtons()
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            Button btnReview = Find( @"IDC_Delete", true ) as Button;
            Button btnUp = Find( @"IDC_Up", true ) as Button;
            Button btnDown = Find( @"IDC_Down", true ) as Button;
            DialogButton btnOK = Find( @"IDC_Ok", true ) as DialogButton;

            bool isEnableRemove = true;
            bool isEnableUp = true;
            bool isEnableDown = true;

            if ( -1 == listCtrl.SelectedIndex )
            {
                isEnableRemove = false;
                isEnableUp = false;
                isEnableDown = false;
            }
            else if ( 0 == listCtrl.SelectedIndex )
            {
                isEnableUp = false;
                if ( 1 >= listCtrl.Count )
                {
                    isEnableDown = false;
                }
            }
            else if ( ( listCtrl.Count - 1 ) == listCtrl.SelectedIndex )
            {
                isEnableDown = false;
            }

            if ( listCtrl.SelectedIndexes.Count > 1 )
            {
                isEnableUp = false;
                isEnableDown = false;
            }

            if ( null != btnReview )
            {
                btnReview.IsEnabled = isEnableRemove;
            }
            if ( null != btnUp )
            {
                btnUp.IsEnabled = isEnableUp;
            }
            if ( null != btnDown )
            {
                btnDown.IsEnabled = isEnableDown;
            }
            if ( null != btnOK )
            {
                // OK is enabled only while the list has at least one file.
                if ( listCtrl.Count == 0 )
                {
                    btnOK.IsEnabled = false;
                }
                else
                {
                    btnOK.IsEnabled = true;
                }
            }
        }

        private void SetFocusCtrl()
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            listCtrl.Focus();
        }

        /// <summary>
        /// Each chosen file is shown by its file name but keeps its full path in Tag, which OnOK
        /// saves with flag 1. The new items are appended and become the whole selection: adding two
        /// files to a 3-item list selects indexes 3 and 4. When OnPopupDialog returns false, the
        /// empty index list clears the selection.
        /// </summary>
        private void OnCommandAdd()
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            // 准备更新选择
            List<int> selectedIndexList = new List<int>();

            HslFileDialogManager.HslFileDialogInfo info = null;
            if ( HslFileDialogManager.Instance.OnPopupDialog( HslFileDialogManager.Type.OpenShows,
                                                              string.Empty, out info, true, false,
                                                              GetHandle(),
                                                              null, null, null ) )
            {
                HslFileDialogManager.HslFileDialogInfo dlgInfo = info;

                foreach ( string name in dlgInfo.FileNames )
                {
                    Talretec.Controls.Data data = new Talretec.Controls.Data();
                    data.Caption = Path.GetFileName( name );
                    data.Tag = name;
                    listCtrl.Add( data );

                    selectedIndexList.Add( listCtrl.Count - 1 );
                }
            }

            listCtrl.SelectedIndexes = selectedIndexList;
        }

        // 删除所有选择文档
        private void OnCommandDelete()
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            IList<int> selectedIndexes = listCtrl.SelectedIndexes;
            if ( 0 == selectedIndexes.Count )
            {
                return;
            }

            // The first selected index is kept before removal and reselected afterwards through
            // SelectListIndex, which clamps it to the new last item. For example, deleting indexes
            // 3 and 4 from 5 items leaves 3 items and selects index 2.
            int lastIndex = selectedIndexes[0];

            // Removing from the end of the selection first means that, for indexes in ascending
            // order, each removal leaves the lower indexes still to be removed unchanged.
            for ( int i = selectedIndexes.Count - 1; i >= 0; i-- )
            {
                int index = selectedIndexes[i];
                listCtrl.RemoveAt( index );
            }

            SelectListIndex( lastIndex );
        }

        /// <summary>
        /// Moves the selected items up as one block placed just above the lowest selected index.
        /// Trace with A B C D E and C, D selected (indexes 2 and 3): D then C are removed, so the
        /// moved list is D, C. The lowest index 2 gives an insertion point of 1. The remaining A B
        /// E get D, then C, inserted at 1, giving A C D B E with indexes 1 and 2 selected.
        /// </summary>
        private void OnCommandMoveUp()
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            // 已在顶端则返回
            if ( listCtrl.SelectedIndex <= 0 )
            {
                return;
            }

            // 记录最小的选择索引，用于在交换结束之后选择
            int flagIndex = listCtrl.Count;

            // 记录移动改变的数据
            IList<Talretec.Controls.Data> moveChangedData = new List<Talretec.Controls.Data>();


            // 先从列表移动对象
            IList<int> selectedIndexes = listCtrl.SelectedIndexes;
            for ( int i = selectedIndexes.Count - 1; i >= 0; i-- )
            {
                int index = selectedIndexes[i];

                // 记录移动改变的数据
                Talretec.Foundation.Interface.ITalretecData oriData = listCtrl.GetItemAt( index );
                Talretec.Controls.Data newData = new Talretec.Controls.Data( oriData.Caption );
                newData.Tag = oriData.Tag;
                moveChangedData.Add( newData );

                // 删除原有索引
                listCtrl.RemoveAt( index );


                // Tracks the lowest selected index. The starting value, Count, is larger than any
                // valid index.
                if ( flagIndex > index )
                {
                    flagIndex = index;
                }
            }

            // 获得闪烁索引
            flagIndex--;
            if ( flagIndex < 0 )
            {
                flagIndex = 0;
            }

            // 添加新的，记录新选择的
            List<Talretec.Controls.Data> listCtrlData = new List<Talretec.Controls.Data>();
            // The remaining items are copied into new Data objects carrying Caption and Tag, and
            // UpdatePresentationFileList later clears the control and adds these copies.
            for ( int i = 0; i < listCtrl.Count; i++ )
            {
                Talretec.Foundation.Interface.ITalretecData peekData = listCtrl.GetItemAt( i );

                Talretec.Controls.Data newData = new Talretec.Controls.Data( peekData.Caption );
                newData.Tag = peekData.Tag;
                listCtrlData.Add( newData );
            }

            // 写入新数据
            int dataIndex = flagIndex;
            List<int> selectedIndexList = new List<int>();
            // Inserting each moved item at the same position undoes the reverse order of removal
            // and restores the original order. A selection with gaps is gathered into one block: B
            // and D of A B C D E become B D A C E.
            foreach ( Talretec.Controls.Data data in moveChangedData )
            {
                listCtrlData.Insert( flagIndex, data );
                selectedIndexList.Add( dataIndex );
                dataIndex++;
            }

            UpdatePresentationFileList( listCtrlData );
            listCtrl.SelectedIndexes = selectedIndexList;
        }

        /// <summary>
        /// Moves the selected items down as one block. The insertion point is computed from the
        /// highest selected index, and the block order is restored the same way as in
        /// OnCommandMoveUp.
        /// </summary>
        private void OnCommandMoveDown()
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            // Returns only when nothing is selected. A selection at the bottom is handled by the
            // clamp further down.
            if ( listCtrl.SelectedIndex < 0 )
            {
                return;
            }

            // 记录最大的选择索引
            int flagIndex = -1;

            // 记录移动改变的数据
            IList<Talretec.Controls.Data> moveChangedData = new List<Talretec.Controls.Data>();


            // 先从列表移动对象
            IList<int> selectedIndexes = listCtrl.SelectedIndexes;
            for ( int i = selectedIndexes.Count - 1; i >= 0; i-- )
            {
                int index = selectedIndexes[i];

                // 记录移动改变的数据
                Talretec.Foundation.Interface.ITalretecData oriData = listCtrl.GetItemAt( index );
                Talretec.Controls.Data newData = new Talretec.Controls.Data( oriData.Caption );
                newData.Tag = oriData.Tag;
                moveChangedData.Add( newData );

                // 删除原有索引
                listCtrl.RemoveAt( index );


                if ( flagIndex < index )
                {
                    flagIndex = index;
                }
            }

            // 获得闪烁索引
            flagIndex -= ( selectedIndexes.Count - 1 );
            // The insertion point is the highest index minus the selection count plus 2. Example:
            // with A B C D E and B, C selected, the highest index is 2, so 2 - 2 + 2 = 2. The
            // remaining A D E receive C, then B, at 2, giving A D B C E with indexes 2 and 3
            // selected.
            flagIndex++;
            // Clamping to the remaining count appends the block at the end. Moving only the last
            // of 5 items gives 5, which is clamped to 4.
            if ( flagIndex >= listCtrl.Count )
            {
                flagIndex = listCtrl.Count;
            }

            // 添加新的，记录新选择的
            List<Talretec.Controls.Data> listCtrlData = new List<Talretec.Controls.Data>();
            for ( int i = 0; i < listCtrl.Count; i++ )
            {
                Talretec.Foundation.Interface.ITalretecData peekData = listCtrl.GetItemAt( i );

                Talretec.Controls.Data newData = new Talretec.Controls.Data( peekData.Caption );
                newData.Tag = peekData.Tag;
                listCtrlData.Add( newData );
            }

            // 写入新数据
            int dataIndex = flagIndex;
            List<int> selectedIndexList = new List<int>();
            foreach ( Talretec.Controls.Data data in moveChangedData )
            {
                listCtrlData.Insert( flagIndex, data );
                selectedIndexList.Add( dataIndex );
                dataIndex++;
            }

            UpdatePresentationFileList( listCtrlData );
            listCtrl.SelectedIndexes = selectedIndexList;
        }

        /// <summary>
        /// Fills the list from Set item 6, one entry per non-null parameter set, with item 8 as the
        /// caption. Entries loaded here have a null Tag, so OnOK saves them by caption with flag 0.
        /// </summary>
        private void InitPresentationFileList()
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;

            if ( null == listCtrl )
            {
                return;
            }

            // 读取参数
            listCtrl.Clear();

            if ( false == Set.ItemExist( 6 ) )
            {
                return;
            }

            TalretecParameterArray hpa = Set.GetItemArray( 6 );

            int count = hpa.GetCount();
            for ( int i = 0; i < count; i++ )
            {
                TalretecParameterSet hps = hpa.GetItemSet( i );
                if ( null != hps )
                {
                    Talretec.Controls.Data data = new Talretec.Controls.Data();
                    data.Caption = hps.GetString( 8 );

                    // 不存储路径，reload 后如果多打包列表中的文件名与原文档不同
                    // 总是固定自动更改名字为原文件名，在此基础上还原时会出现错误
                    data.Tag = null;

                    listCtrl.Add( data );
                }
            }

            // Selecting the first item gives the initial button states and focus an item to act
            // on.
            if ( listCtrl.Count > 0 )
            {
                listCtrl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Replaces the control's content with the given items. Callers set SelectedIndexes after
        /// this call.
        /// </summary>
        private void UpdatePresentationFileList( List<Talretec.Controls.Data> dataList )
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;

            if ( null == listCtrl )
            {
                return;
            }

            listCtrl.Clear();

            foreach ( Talretec.Controls.Data data in dataList )
            {
                listCtrl.Add( data );
            }
        }

        /// <summary>
        /// Selects the given index, or the last item when the index is past the end. On an empty
        /// list that last index is -1.
        /// </summary>
        private void SelectListIndex( int index )
        {
            List listCtrl = Find( @"IDC_PresentationFileList", true ) as List;

            if ( null == listCtrl )
            {
                return;
            }

            if ( index < listCtrl.Count )
            {
                listCtrl.SelectedIndex = index;
            }
            else
            {
                listCtrl.SelectedIndex = listCtrl.Count - 1;
            }
        }
    }
}
