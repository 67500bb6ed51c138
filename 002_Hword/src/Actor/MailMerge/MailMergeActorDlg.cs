/*
 * Connects the mail-merge dialogs to the engine. Most actors only build a ParameterSetConverter
 * that pairs dialog item ids with engine item ids in the Forth_Back direction.
 * EditRecipientListDlgActor also hooks the recipient dialog's sort button. Its sort opens a sort
 * dialog filled with the column names and the stored query. It then saves up to three sort keys on
 * the marker, rebuilds a SELECT … ORDER BY query and refreshes the list from fresh defaults. Two
 * frame actors run engine actions directly: one inserts a merge field chosen by a menu tag, and
 * one jumps to a record number typed into an edit box.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;
using System.Windows;

namespace Hword.Actor.MailMerge
{
	// 选择开头问候语对话框Actor
	class JapaneseGreetingsDlgActor : HwordDlgActor
	{
		/// <summary>
		/// Pairs dialog item 0, a string edit, with engine item 512. The two greeting actors below
		/// use the same single-string mapping.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0, 1 /* DT_STR */, 512 /* UIT_EDIT */, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	} 

	// 插入开头问候语对话框Actor
	class JapaneseOpeningGreetingsDlgActor : HwordDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0, 1 /* DT_STR */, 512 /* UIT_EDIT */, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}

	// 插入结尾问候语对话框Actor
	class JapaneseClosingGreetingsDlgActor : HwordDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0, 1 /* DT_STR */, 512 /* UIT_EDIT */, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}

	// 编辑收件人列表对话框Actor
	class EditRecipientListDlgActor : HwordDlgActor
	{
		/// <summary>
		/// Holds the data source query. OnGetDefault loads it from engine item 515, and ExecuteSort
		/// replaces it with the rebuilt query. While it is null, the sort dialog gets no prior sort
		/// string and ExecuteSort stops after saving the sort keys on the marker.
		/// </summary>
		private string m_query;

		private EditRecipientListDlg recipientListDlg;
		/// <summary>
		/// Base initialisation runs first so that this.Dlg exists. This.Dlg must be an
		/// EditRecipientListDlg, because the cached reference is used for the subscription here and
		/// later by Refresh.
		/// </summary>
		protected override bool OnInit(HwordCommand command)
		{
			bool bRet = base.OnInit(command);

			recipientListDlg = (this.Dlg as EditRecipientListDlg);
			recipientListDlg.onSort += OnSort;
			return bRet;
		}

		/// <summary>
		/// Runs on the dialog's sort event. It returns quietly if the sort dialog can't be created
		/// or the marker has no column names. After an OK it applies the sort in three steps, in
		/// order: ExecuteSort stores the keys and query, the marker re-sorts the records, and
		/// Refresh reloads the list.
		/// </summary>
		private void OnSort(object sender, RoutedEventArgs e)
		{
			DlgFactory factory = new DlgFactory(HwordApp.ControlEngine);
			ParameterSetDlg sortDlg = factory.Create("SortRecordsDlg");
			if (sortDlg == null) return;

			var colNames = HwordApp.Marker.GetAllMailMergeColumnNames();
			if (colNames == null) return;

			// Item 0 carries every column name as the option list. Item 1 carries the current
			// query as the starting sort setting.
			TalretecParameterSet set = new TalretecParameterSet(158);

			TalretecParameterArray paramArray = new TalretecParameterArray(colNames.Length);

			int i = 0;
			foreach (var colName in colNames)
			{
				paramArray.SetString(i, colName);
				i++;
			}
			set.SetItemArray(0, paramArray);//OptionList
			if (m_query != null)
				set.SetString(1, m_query);//SortSet

			sortDlg.Set = set;
			// Only a true result applies the sort. False or null (cancelled or closed) leaves the
			// order and m_query unchanged.
			var result = sortDlg.ShowDialog();
			if (result == true)
			{
				ExecuteSort(sortDlg.Set);
				HwordApp.Marker.SortMailMergeRecords();
				Refresh();
			}
		}

		/// <summary>
		/// Reads the three sort levels from the sort dialog's set. A missing column item stays an
		/// empty string. A missing direction item stays ascending, and a present one means
		/// ascending only when it equals exactly 1.
		/// </summary>
		private void ExecuteSort(TalretecParameterSet set)
		{
			var markerProxy = HwordApp.Marker;
			if (null == markerProxy) return;

			bool bAsc = true;
			bool bTowardsAsc = true;
			bool bMostAsc = true;
			string order = "";
			string towardsOrder = "";
			string mostOrder = "";			

			if(set.ItemExist(2))
				order = set.GetString(2);//OrderId
			if (set.ItemExist(3))
				bAsc = set.GetInt(3) == 1;//AscendingOrderId
			if (set.ItemExist(5))
				towardsOrder = set.GetString(5);//TowardsOrderId
			if (set.ItemExist(6))
				bTowardsAsc = set.GetInt(6) == 1;//TowardsAscendingOrderId
			if (set.ItemExist(8))
				mostOrder = set.GetString(8);//MostOrderId
			if (set.ItemExist(9))
				bMostAsc = set.GetInt(9) == 1;//MostAscendingOrderId

			// All three levels are passed to the marker as levels 0, 1 and 2, even when their
			// column names are empty.
			markerProxy.SetMailMergeOrderInfo(order, bAsc, 0);
			markerProxy.SetMailMergeOrderInfo(towardsOrder, bTowardsAsc, 1);
			markerProxy.SetMailMergeOrderInfo(mostOrder, bMostAsc, 2);

			if (m_query == null)
				return;
			// Cuts off any existing ORDER BY clause, matched in upper case as written. For
			// example, "SELECT * FROM `Customers` ORDER BY `Name` ASC" becomes "SELECT * FROM
			// `Customers` ".
			String strCMD = m_query;
			int pos = m_query.IndexOf("ORDER BY");
			if (pos != -1)
				strCMD = m_query.Substring(0, pos);

			// The table name is the text between the first two backticks. With no backtick, p is 0
			// and q is -1. With only one backtick, q is -1. In both cases tableName stays empty.
			string tableName = "";
			int p = strCMD.IndexOf("`") + 1;
			int q = strCMD.IndexOf("`", p);
			if (p != -1 && q != -1 && (p < q))
				tableName = strCMD.Substring(p, q - p);

			// A query is built only when a primary column exists. The second key is added only
			// after the first, and the third only after the second. For example, Name descending
			// and City ascending give "SELECT * FROM `Customers` ORDER BY `Name` DESC ,`City` ASC
			// ".
			string strResult = "";
			if (0 < order.Length)
			{
				string asc = "ASC";
				if (bAsc == false)
					asc = "DESC";
				strResult = "SELECT * FROM ";
				strResult += ("`" + QuoteName(tableName) + "` ");
				strResult += ("ORDER BY ");
				strResult += ("`" + QuoteName(order) + "` " + asc + " ");
				if (0 < towardsOrder.Length)
				{
					string towardsAsc = "ASC";
					if (bTowardsAsc == false)
						towardsAsc = "DESC";
					strResult += ",`" + QuoteName(towardsOrder) + "` " + towardsAsc + " ";
					if (0 < mostOrder.Length)
					{
						string mostAsc = "ASC";
						if (bMostAsc == false)
							mostAsc = "DESC";
						strResult += ",`" + QuoteName(mostOrder) + "` " + mostAsc + " ";
					}
				}
				markerProxy.SetMailMergeQuery(strResult);
			}
			// With no primary column, this stores an empty string and sends nothing to the marker.
			// The next sort then passes that empty string to the sort dialog as its prior setting.
			m_query = strResult;
		}

		/// <summary>
		/// Doubles every backtick so that a name stays inside its quoted identifier, so a`b becomes
		/// a``b. A null name gives an empty string.
		/// </summary>
		private static string QuoteName(string name)
		{
			return name == null ? "" : name.Replace("`", "``");
		}

		/// <summary>
		/// Re-reads the engine defaults, which also reloads m_query from item 515. It then copies
		/// the original and current column-name arrays (512, 513) into dialog items 0 and 1. An
		/// array that is missing is simply left out of the data sent to the dialog.
		/// </summary>
		private void Refresh()
		{
			TalretecParameterSet origin = new TalretecParameterSet(158);
			OnGetDefault(ref origin);

			TalretecParameterSet sendData = new TalretecParameterSet(158);
			if (origin.ItemExist(512))//Origin_Column_NameArrayId
			{
				var paramArray = origin.GetItemArray(512);//Origin_Column_NameArrayId
				sendData.SetItemArray(0, paramArray);
			}
			if (origin.ItemExist(513))//Current_Column_NameArrayId
			{
				var paramArray = origin.GetItemArray(513);//Current_Column_NameArrayId
				sendData.SetItemArray(1, paramArray);
			}
			recipientListDlg.Refresh(sendData);
		}
		/// <summary>
		/// The query is taken from item 515 only when base loading succeeds. On failure, the old
		/// m_query is kept.
		/// </summary>
		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			bool bRet = base.OnGetDefault(ref set);
			if (!bRet)
				return false;

			if (set.ItemExist(515))//DataSourceId
				m_query = set.GetString(515);//DataSourceId

			return true;
		}  
		/// <summary>
		/// Pairs four dialog items with engine items 512–515: two string arrays, an unsigned
		/// selected index and a string.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0 /* Origin_Column_Name */, 32769 /* DT_ARRAY_STR */, 512/* UIT_ARRAY_STR*/, 32769 /* DT_ARRAY_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1 /* Current_Column_Name */, 32769 /* DT_ARRAY_STR */, 513 /* UIT_ARRAY_STR*/, 32769 /* DT_ARRAY_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(2 /* Current_Selected_Index */, 5 /* DT_UINT */, 514 /* UIT_LIST */, 5/* DT_UINT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(3 /* IsHaveFromHeader */, 1 /* DT_STR */, 515 /* UIT_EDIT*/, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}

	// 插入通讯录对话框Actor
	class AddressBlockDlgActor : HwordDlgActor
	{
		/// <summary>
		/// Pairs five dialog items with engine properties 512–516, four typed 9 and the last typed
		/// 8.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0 /* AddressBlock */, 9 /* DT_UIT */, 512 /* UIT_Property */, 9/* DT_UIT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1 /* ChineseAddressBlock */, 9 /* DT_UIT */, 513 /* UIT_Property */, 9/* DT_UIT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(2 /* JapaneseAddressBlock */, 9 /* DT_UIT */, 514 /* UIT_Property */, 9/* DT_UIT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(3 /* WesternAddressBlock*/, 9 /* DT_UIT */, 515 /* UIT_Property */, 9/* DT_UIT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(4 /* IsInsertCountryRegion*/, 8 /* DT_BOOL */, 516 /* UIT_Property */, 8/* DT_BOOL */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}

	// 插入问候语对话框Actor
	class GreetingLineDlgActor : HwordDlgActor
	{
		/// <summary>
		/// The dialog ids and engine ids don't follow the same order: dialog item 1 goes to engine
		/// 515, and items 2 and 3 go to 513 and 514.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0 /* GreetingLine_Text */, 1 /* DT_STR */, 512/*UIT_EDIT_GreetingLine*/, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1 /* GreetingLine_Name */, 6 /* DT_ENUM */, 515 /* UIT_LIST*/, 6 /* DT_ENUM */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(2 /* IsInsertComma */, 1 /* DT_STR */, 513 /* UIT_EDIT_IsInsertComma*/, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(3 /* IsInsertColon */, 1 /* DT_STR */, 514 /* UIT_EDIT_IsInsertColon */, 1/* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	} 

	//判断域选项
	class MatchFieldDlgActor : HwordDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0 /* match_field */, 32769 /* DT_ARRAY_STR */, 512 /* UIT_Option_DoMatch */, 32769 /* DT_ARRAY_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}

	//插入域名
	class InsertMergeFieldActor : HwordFrameActor
	{
		/// <summary>
		/// Needs an active frame and a MenuItemBase sender. The item's Tag must hold a boxed int,
		/// because it is unboxed without a check. The id goes into engine item 512 of a set with id
		/// 161. That set is disposed right after the action runs, and the action's result is
		/// returned.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{

			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return false;

			MenuItemBase item = args.Sender as MenuItemBase;
			if (item == null)
				return false;

			int id = (int)item.Tag;

			var set = new TalretecParameterSet(161);
			set.SetInt(512, 8, id);

			var result = frame.ExecuteSetAction(41255, set);
			set.Dispose(); set = null;
			return result;

		}
	}
	//制定某条记录
	class MoveRecordActor : HwordFrameActor
	{
		/// <summary>
		/// The edit box holds a 1-based record number. For example, with 5 records, "3" sends index
		/// 2. Inputs "0", "6", an empty box or non-numeric text return false before any action
		/// runs.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
			if (pFrame == null)
				return false;

			Talretec.Controls.Widgets.Edit edit = args.Sender as Talretec.Controls.Widgets.Edit;
			if (edit == null || edit.Text.Length == 0)
				return false;

			int index;
			if (!int.TryParse(edit.Text, out index))
				return false;
			int count = (int)HwordApp.Marker.GetMailMergeRecordCount();
			if (index < 1 || index > count)
				return false;

			TalretecParameterSet set = new TalretecParameterSet(168);
			set.SetInt(512, 4 /* DT_INT */, index - 1);
			int nOper = 41253;
			bool bRet = false;

			bRet = pFrame.ExecuteSetAction(nOper, set);
			set.Dispose();
			set = null;

			return true;
		}
	}
	//合并到新文档
	class MergeNewDocumentDlgActor : HwordDlgActor
	{
		/// <summary>
		/// Pairs two integer radio groups, dialog items 0 and 1, with engine items 513 and 514. The
		/// print actor below uses the same layout.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0 /* RadioButton_Result*/, 4 /* DT_INT */, 513  /* UIT_RadioList*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1 /* RadioButton_Records*/, 4 /* DT_INT */, 514  /* UIT_RadioList*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}

	//合并到打印机
	class MergePrintDlgActor : HwordDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0 /* RadioButton_Result*/, 4 /* DT_INT */, 513  /* UIT_RadioList*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1 /* RadioButton_Records*/, 4 /* DT_INT */, 514  /* UIT_RadioList*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}

	//发送电子邮件
	class MergeSendEmailDlgActor:HwordDlgActor
	{
		/// <summary>
		/// Pairs five dialog items with engine items 513–517: two radio groups, a string edit list
		/// and two integer list selections.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0 /* RadioButton_Result*/, 4 /* DT_INT */, 513 /* UIT_RadioList*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1 /* IsAttachDocument */, 1 /* DT_STR */, 514 /* UIT_EditList*/, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(2 /* RadioButton_Records*/, 4 /* DT_INT */, 515 /* UIT_RadioList*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(3 /* ChoiceColumnIndex */, 4 /* DT_INT */, 516 /* UIT_List*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(4 /* SendFormatIndex */, 4 /* DT_INT */, 517 /* UIT_List*/, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
	}
}
