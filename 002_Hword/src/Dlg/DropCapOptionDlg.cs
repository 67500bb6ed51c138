/*
 * Runs a drop cap dialog whose layout loads from an XML file and whose values live in a parameter
 * set. InitComponent binds two spins to set items and wires three buttons as a single-choice group
 * kept in checkableList. Clicking any grouped button checks only that button, writes 1 or 0 for
 * every grouped item into the set, and then calls UpdateEnable. UpdateEnable disables the options
 * group box while the None button is checked. OnInitDialog must bind before it calls UpdateEnable,
 * because UpdateEnable reads the checked state that binding sets.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
	public class DropCapOptionDlg : Talretec.Office.Dlg.ParameterSetDlg
	{
		public enum ItemId
		{
			None = -1,
			IDC_BUTTON_None,
			IDC_BUTTON_Body,
			IDC_BUTTON_Margin,
			IDC_SPIN_LinesToDrop,
			IDC_SPIN_FromText,
			IDC_FromText,
			IDC_LinesToDrop,
		}


		public enum SetId
		{
			Main,
		}


		/// <summary>
		/// Holds the grouped buttons in binding order so Checkable_Commanding can walk them and
		/// keep exactly one checked.
		/// </summary>
		private IList<ITalretecCheckable> checkableList;

		/// <summary>
		/// Stops the cleanup and base disposal from running a second time if Dispose is called
		/// again.
		/// </summary>
		private bool disposed;

		public DropCapOptionDlg(Engine engine)
			: base(engine, "hword_dropcap_dlg.xml")
		{
			checkableList = new List<ITalretecCheckable>();
		}


		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			InitComponent();
			// Reads the None button's IsChecked, which BindGroupButton has just loaded from the
			// set.
			UpdateEnable();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				checkableList.Clear();
			}

			base.Dispose(disposing);

			disposed = true;
		}


		protected override void OnInitFocus()
		{
			base.OnInitFocus();

			Button ctNone = Find("IDC_BUTTON_None", true) as Button;
			// The three checks run in order, so if more than one item holds 1, the later Focus
			// call wins: Margin over Body, and Body over None.
			if (ctNone != null && Set.ItemExist((int)ItemId.IDC_BUTTON_None) && Set.GetInt((int)ItemId.IDC_BUTTON_None) == 1)
			{
				ctNone.Focus();
			}

			Button ctBody = Find("IDC_BUTTON_Body", true) as Button;
			if (ctBody != null && Set.ItemExist((int)ItemId.IDC_BUTTON_Body) && Set.GetInt((int)ItemId.IDC_BUTTON_Body) == 1)
			{
				ctBody.Focus();
			}

			Button ctMargin = Find("IDC_BUTTON_Margin", true) as Button;
			if (ctMargin != null && Set.ItemExist((int)ItemId.IDC_BUTTON_Margin) && Set.GetInt((int)ItemId.IDC_BUTTON_Margin) == 1)
			{
				ctMargin.Focus();
			}
		}



		private void InitComponent()
		{
			// 드롭 캡으로 표시할 줄 수 스핀
			Spin ctLinesToDrop = Find("IDC_SPIN_LinesToDrop", true) as Spin;
			if (ctLinesToDrop != null)
			{
				Binder.BindNumberEdit(ctLinesToDrop, Set, (int)ItemId.IDC_SPIN_LinesToDrop, 2);
			}

			// 본문에서 떨어진 거리 스핀
			Spin ctFromText = Find("IDC_SPIN_FromText", true) as Spin;
			if (ctFromText != null)
			{
				// The range is set before binding, so the spin has its 0 to 31676 limits from the
				// moment it is bound.
				ctFromText.Min = 0;
				ctFromText.Max = 31676;
				Binder.BindNumberEdit(ctFromText, Set, (int)ItemId.IDC_SPIN_FromText, 10);
			}


			// 드롭 캡 종류 : 없음
			Button btnNone = Find("IDC_BUTTON_None", true) as Button;
			if (btnNone != null)
			{
				BindGroupButton(btnNone, Set, (int)ItemId.IDC_BUTTON_None);
			}


			// 드롭 캡 종류 : 본문
			Button btnBody = Find("IDC_BUTTON_Body", true) as Button;
			if (btnBody != null)
			{
				BindGroupButton(btnBody, Set, (int)ItemId.IDC_BUTTON_Body);
			}


			// 드롭 캡 종류 : 여백
			Button btnMargin = Find("IDC_BUTTON_Margin", true) as Button;
			if (btnMargin != null)
			{
				BindGroupButton(btnMargin, Set, (int)ItemId.IDC_BUTTON_Margin);
			}
		}


		/// <summary>
		/// 옵션 그룹 활성화 설정.
		/// </summary>
		private void UpdateEnable()
		{
			// 없음 옵션을 체크 했을 경우
			Button none = Find("IDC_BUTTON_None", true) as Button;
			if (none != null)
			{
				// If the None button is not found, the group box keeps whatever enabled state it
				// already has.
				if (none.IsChecked == true)
				{
					GroupBox ctOptions = Find("IDC_GroupBox_Options", true) as GroupBox;
					ctOptions.IsEnabled = false;
				}
				else
				{
					GroupBox ctOptions = Find("IDC_GroupBox_Options", true) as GroupBox;
					ctOptions.IsEnabled = true;
				}
			}
		}

		/// <summary>
		/// 그룹화 되는 버튼을 바인딩 합니다.
		/// </summary>
		/// <param name="checkable">그룹화 되는 버튼</param>
		/// <param name="dlgSet">TalretecParameterSetModule.TalretecParameterSet</param>
		/// <param name="itemId">파라메타셋 데이터 값</param>
		private void BindGroupButton(ITalretecCheckable checkable, TalretecParameterSet dlgSet, int itemId)
		{
			// With no set, the button is not initialized, not wired and not added to
			// checkableList, so clicks never reach the group logic.
			if (dlgSet == null)
				return;

			// A missing item leaves the button's checked state as the layout defined it, but the
			// button is still wired and grouped.
			if (dlgSet.ItemExist(itemId))
			{
				checkable.IsChecked = (dlgSet.GetInt(itemId) == 1 ? true : false);
			}

			checkable.Commanding += new EventHandler(Checkable_Commanding);
			// The item id kept in BindTag lets the click handler tell which button fired and write
			// each button back to its own set item.
			checkable.BindTag = itemId;

			checkableList.Add(checkable);
		}

		private void Checkable_Commanding(object sender, EventArgs e)
		{
			// Read before the list check; a sender that is not an ITalretecCheckable throws here.
			int itemId = (int)(sender as ITalretecCheckable).BindTag;
			if (checkableList == null || checkableList.Count == 0)
				return;

			// For example, clicking Body (item 1) writes None=0, Body=1 and Margin=0 into the set,
			// since only the tag that matches the sender's id is checked.
			foreach (var chk in checkableList)
			{
				int tag = (int)chk.BindTag;

				chk.IsChecked = (tag == itemId ? true : false);
				Set.SetInt(tag, 2, (chk.IsChecked == true ? 1 : 0));
			}

			// Runs after the set is updated so the group box follows the newly chosen button.
			UpdateEnable();
		}
	}
}
