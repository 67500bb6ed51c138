/*
 * Runs the envelope-and-label dialog: widgets are bound to items in the inherited parameter set
 * (Set), keyed by ItemId, and missing values are filled from the engine site's stored properties.
 * OnInitDialog runs InitComponent, which wires handlers and seeds the addresses and envelope size,
 * then ChangeActiveTab, which adjusts the document button and label controls for the tab that
 * ID_ActivePage names. The Option button opens a child EnvelopeOptionDlg or LabelOptionDlg on a
 * fresh set, copies the items that are present across, and copies accepted results back into Set.
 * Print and Document both record a ResultType, drop an omitted return address, write the return
 * address and label choice back to site properties, then close with OnOK.
 */
namespace Hword.Dlg
{
	using System;
	using TalretecFoundationInterfaceModule;
	using TalretecParameterSetModule;
	using Talretec.Office.Dlg;

	/// <summary>
	/// Keeps all of its dialog state in Set; the constructor hands the layout file name to
	/// ParameterSetDlg and does no control lookup itself.
	/// </summary>
	internal sealed class EnvelopeAndLabelDlg : ParameterSetDlg
	{
		#region public enum

		/// <summary>
		/// Only one set, Main, is declared.
		/// </summary>
		public enum SetId
		{
			Main,
		}

		/// <summary>
		/// Members after None count up from 0, so ID_ActivePage is 0 and ID_ResultType is 1, and
		/// each value is cast to int and used as the key in Set. Inserting or reordering members
		/// shifts the key of every later item.
		/// </summary>
		public enum ItemId
		{
			None = -1,

			//信封标签主参数
			ID_ActivePage,				//当前显示的标签页
			ID_ResultType,				//运行结果类型

			//信封
			ID_EnvelopeReceiveAddress,	//收件人地址
			ID_EnvelopeReturnAddress,	//寄件人地址
			ID_EnvelopePageWidth,		//信封页面宽度
			ID_EnvelopePageHeight,		//信封页面高度
			ID_EnvelopePageRightMargin,	//信封页面右边距
			ID_EnvelopePageBottomMargin,//信封页面下边距
			ID_EnvelopeReceiveFrameWidth,//收件框宽度
			ID_EnvelopeReceiveFrameHeight,//收件框高度
			ID_EnvelopeReceiveLeftSpacing,//收件框左边距
			ID_EnvelopeReceiveTopSpacing,//收件框上边距
			/// <summary>
			/// Still copied to and from the envelope option dialog in ShowEnvelopeOptionDlg,
			/// together with ID_EnvelopeReturnRunFormat.
			/// </summary>
			ID_EnvelopeReceiveRunFormat,//收件人文本格式-废弃，这里为了下次渲染打开老文稿不出错，为兼容性使用
			ID_EnvelopeReturnFrameWidth,//回信框宽度
			ID_EnvelopeReturnFrameHeight,//回信框高度
			ID_EnvelopeReturnLeftSpacing,//回信框左边距
			ID_EnvelopeReturnTopSpacing,//回信框上边距
			ID_EnvelopeReturnRunFormat,	//寄件人文本格式-废弃，这里为了下次渲染打开老文稿不出错，为兼容性使用

			//标签
			ID_LableReceiveAddress,		//标签内容-收件人地址
			ID_LableSingleRow,			//标签打印范围-单张/行
			ID_LableSingleCol,			//标签打印范围-单张/列
			ID_LablePpageWidth,			//纸张宽度
			ID_LablePpageHeight,		//纸张高度
			ID_LablePpageTopMargin,		//纸张页边距上
			ID_LablePpageLeftMargin,	//纸张页边距左
			ID_LablePpagePortrait,		//纸张方向-横向/纵向
			ID_LableWidth,				//标签宽度
			ID_LableHeight,				//标签高度
			ID_LableHorizontalPitch,	//横向间距
			ID_LableVerticalPitch,		//纵向间距
			ID_LableRowCount,			//行数
			ID_LableColCount,			//列数
			ID_LableCategoryName,		//类别
			ID_LableItemName,			//标签名
		}

		/// <summary>
		/// Compared against the UInt stored under ID_ActivePage. ChangeActiveTab and
		/// OptionButton_Commanding test only for ENVELOPE_TAB, so any other value takes the label
		/// path there; SaveLabelItem requires exactly LABEL_TAB.
		/// </summary>
		public enum ActiveTab : int
		{
			ENVELOPE_TAB = 0,
			LABEL_TAB = 1,
		}

		/// <summary>
		/// Written into ID_ResultType by the Print and Document handlers just before OnOK, so the
		/// choice is left in Set when the dialog closes.
		/// </summary>
		public enum ResultType : int
		{
			RESULT_PRINT = 0,
			RESULT_DOCUMENT = 1
		}

		#endregion
		/// <summary>
		/// Fallback page size used by InitComponent when Set has no size and the site property for
		/// it returns 0.
		/// </summary>
		private const int defaultEnvelopeWidth = 9360;
		private const int defaultEnvelopeHeight = 5221;
		/// <summary>
		/// Hold whichever address is not currently shown in the single label address edit;
		/// ChangeActiveTab loads them and UseReturnAddress_Commanding swaps them in and out of the
		/// box.
		/// </summary>
		private String receiveAddress;
		private String returnAddress;

		#region Controls

		private Talretec.Controls.Widgets.Edit envelopeReceiveAddress;
		private Talretec.Controls.Widgets.Edit envelopeReturnAddress;
		private Talretec.Controls.Widgets.Check useReturnAddress;
		private Talretec.Controls.Widgets.Edit lableReceiveAddress;
		private Talretec.Controls.Widgets.Radio labelFullPage;
		private Talretec.Controls.Widgets.Button documentButton;

		#endregion

		/// <summary>
		/// Guards Dispose so that a second call returns before touching the events or the base
		/// again.
		/// </summary>
		private bool disposed;

		public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;
		public event Func<TalretecParameterSet, TalretecParameterSet> ToDlgSet;

		/// <summary>
		/// No widgets exist to find yet; lookup and binding wait for OnInitDialog.
		/// </summary>
		public EnvelopeAndLabelDlg(Talretec.Controls.Engine engine)
			: base(engine, "hword_envelope_and_label_dlg.xml")
		{		
		}

		//离开模块前,必须调用
		protected override void Dispose(bool disposing)
		{
			// A repeated Dispose returns here, so cleanup and base.Dispose run at most once.
			if (this.disposed)
			{
				return;
			}
			// The events are dropped only on explicit disposal, not on the finalizer path where
			// disposing is false.
			if (disposing)
			{
				this.UnregisterEvent();
			}
			base.Dispose(disposing);
			disposed = true;
		}

		//取消向框架注册的接口
		private void UnregisterEvent()
		{
			ToEngineSet.Dispose();
			ToDlgSet.Dispose();
		}

		/// <summary>
		/// InitComponent must run before ChangeActiveTab, because ChangeActiveTab uses
		/// documentButton, useReturnAddress and lableReceiveAddress, which InitComponent assigns.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			this.InitComponent();
			this.ChangeActiveTab();
		}

		/// <summary>
		/// Looks up each widget by its layout ID and skips wiring for any that is not found, then
		/// seeds addresses and the envelope size into Set. It ends by calling
		/// ShowLabelOptionDlg(false), which reads the current label selection without showing a
		/// dialog and copies the label sizes into Set.
		/// </summary>
		private void InitComponent()
		{
			//信封和标签的页类型Tab
			Talretec.Controls.Widgets.Tab tab = this.Find("IDC_TAB_ActivePage") as Talretec.Controls.Widgets.Tab;
			if (tab != null)
			{
				tab.Commanding += new EventHandler(ActivePageTab_Commanding);
				// The selected tab is kept in ID_ActivePage as UINT32; the Commanding handler
				// reruns ChangeActiveTab on every switch.
				Binder.BindSelect(tab, this.Set, (int)ItemId.ID_ActivePage, (int)TalretecRegUInt.UINT32);
			}

			//信封

			//收件人地址
			this.envelopeReceiveAddress = this.Find("IDC_EDIT_DeliveryAddress") as Talretec.Controls.Widgets.Edit;
			if (this.envelopeReceiveAddress != null)
			{
				Binder.BindEdit(this.envelopeReceiveAddress, this.Set, (int)ItemId.ID_EnvelopeReceiveAddress);
			}

			//寄件人地址
			this.envelopeReturnAddress = this.Find("IDC_EDIT_ReturnAddress") as Talretec.Controls.Widgets.Edit;
			if (this.envelopeReturnAddress != null)
			{
				Binder.BindEdit(this.envelopeReturnAddress, this.Set, (int)ItemId.ID_EnvelopeReturnAddress);
			}

			//省略寄件人地址
			Talretec.Controls.Widgets.Check omitReturn = this.Find("IDC_CHECK_Omit") as Talretec.Controls.Widgets.Check;
			if (omitReturn != null)
			{
				omitReturn.Commanding +=new EventHandler(DisableReturnAddress_Commanding);
			}

			// A stored receive address means existing envelope data is being reopened: the stored
			// addresses are shown, and a missing return address is read as omitted, so the Omit
			// box is checked. This pairs with the Print and Document handlers, which remove the
			// return address when it is omitted. With no receive address stored, the return edit
			// is prefilled from the site's mail-merge return address instead.
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveAddress))
			{
				this.envelopeReceiveAddress.Text = this.Set.GetString((int)ItemId.ID_EnvelopeReceiveAddress);
				if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnAddress))
				{
					this.envelopeReturnAddress.Text = this.Set.GetString((int)ItemId.ID_EnvelopeReturnAddress);
				}
				else
				{
					omitReturn.IsChecked = true;
				}
			}
			else
			{
				//设置默认的回信地址读取帐户信息中的通讯地址
				this.envelopeReturnAddress.Text = HwordApp.Instance.EngineSiteProxy.GetProperty(Hword.Office.Site.IDH_VAL_MAIL_MERGE_RETURNADDRESS);
			}

			//页面宽度
			if (!this.Set.ItemExist((int)ItemId.ID_EnvelopePageWidth))
			{
				// Reached only when Set has no width, so a stored width always wins. A site value
				// of 0 counts as unset: 0 gives 9360, and 8000 stays 8000.
				int width = 0;
				HwordApp.Instance.EngineSiteProxy.GetProperty(Hword.Office.Site.IDH_VAL_ENVELOPES_PRINT_WIDTH, ref width);
				this.Set.SetInt((int)ItemId.ID_EnvelopePageWidth, (int)TalretecRegInt.INT32, width == 0 ? defaultEnvelopeWidth : width);
			}

			//页面高度
			if (!this.Set.ItemExist((int)ItemId.ID_EnvelopePageHeight))
			{
				// Same rule as the width: used only when Set has no height, with a site value of 0
				// replaced by 5221.
				int height = 0;
				HwordApp.Instance.EngineSiteProxy.GetProperty(Hword.Office.Site.IDH_VAL_ENVELOPES_PRINT_HIGH, ref height);
				this.Set.SetInt((int)ItemId.ID_EnvelopePageHeight, (int)TalretecRegInt.INT32, height == 0 ? defaultEnvelopeHeight : height);
			}

			// A site template flag of -1 is rewritten as 0; any other value is left alone, and the
			// flag is not read again in this class.
			int showTemplateFlag = 0;
			HwordApp.Instance.EngineSiteProxy.GetProperty(Hword.Office.Site.IDH_VAL_ENVELOPES_TEMPLATE, ref showTemplateFlag);
			if (showTemplateFlag == -1)
			{
				HwordApp.Instance.EngineSiteProxy.SetProperty(Hword.Office.Site.IDH_VAL_ENVELOPES_TEMPLATE, 0);
			}

			//是否使用回信文本框
			this.useReturnAddress = this.Find("IDC_CHECK_ReturnAddress") as Talretec.Controls.Widgets.Check;
			// The handler for this box swaps the label address text between the receive and return
			// addresses.
			if (this.useReturnAddress != null)
			{
				this.useReturnAddress.Commanding +=new EventHandler(UseReturnAddress_Commanding);
			}

			//标签

			//标签的收件人地址
			this.lableReceiveAddress = this.Find("IDC_EDIT_Address") as Talretec.Controls.Widgets.Edit;
			if (this.lableReceiveAddress != null)
			{
				// The label address box is bound to its own item, separate from the envelope's
				// receive address, while UseReturnAddress_Commanding rewrites its Text.
				Binder.BindEdit(this.lableReceiveAddress, this.Set, (int)ItemId.ID_LableReceiveAddress);
			}

			//标签的页和列选择
			this.labelFullPage = this.Find("IDC_RADIO_FullPage") as Talretec.Controls.Widgets.Radio;
			if (this.labelFullPage != null)
			{
				// Both radios share this handler, and it reads only labelFullPage, so either click
				// updates the row/column panel and document button in the same way.
				this.labelFullPage.Commanding += new EventHandler(LabelFullPage_Commanding);
			}
			Talretec.Controls.Widgets.Radio labelSinglePage = this.Find("IDC_RADIO_Single") as Talretec.Controls.Widgets.Radio;
			if (labelSinglePage != null)
			{
				labelSinglePage.Commanding += new EventHandler(LabelFullPage_Commanding);
			}

			//底部按钮
			Talretec.Controls.Widgets.Button print = this.Find("IDC_Print") as Talretec.Controls.Widgets.Button;
			if (print != null)
			{
				print.Commanding += new EventHandler(PrintButton_Commanding);
			}

			this.documentButton = this.Find("IDC_Document") as Talretec.Controls.Widgets.Button;
			if (this.documentButton != null)
			{
				this.documentButton.Commanding += new EventHandler(DocumentButton_Commanding);
			}

			// The Option button opens the envelope or label settings dialog, depending on the
			// active tab.
			Talretec.Controls.Widgets.Button option = this.Find("IDC_Option") as Talretec.Controls.Widgets.Button;
			if (option != null)
			{
				option.Commanding += new EventHandler(OptionButton_Commanding);
			}

			//点击标签页选项卡的时候只能修改标签页选项卡才显示的选项内容
			ShowLabelOptionDlg(false);
		}

		/// <summary>
		/// On the envelope tab it enables the document button and picks its caption. On any other
		/// tab it captures both addresses into fields, captions the button for a new document, and
		/// reapplies the label control state.
		/// </summary>
		private void ChangeActiveTab()
		{
			//切换页类型选项卡之后激活相应类型的界面控件
			int activeTab = this.Set.GetUInt((int)ItemId.ID_ActivePage);
			if (activeTab == (int)ActiveTab.ENVELOPE_TAB)
			{
				//信封页面设置为可用
				this.documentButton.IsEnabled = true;
				//切换构件上的字样
				if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveAddress))
				{
					// A stored receive address means there is existing envelope data to change, so
					// the button offers to change it rather than add it.
					this.documentButton.Caption = HwordApp.StringManager.GetString("IDS_MAILMERGE_CHANGE_DOCUMENT");
				}
				else
				{
					this.documentButton.Caption = HwordApp.StringManager.GetString("IDS_MAILMERGE_ADD_TO_DOCUMENT");
				}
			}
			else
			{
				if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveAddress))
				{
					this.receiveAddress = this.Set.GetString((int)ItemId.ID_EnvelopeReceiveAddress);
				}

				if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnAddress))
				{
					this.returnAddress = this.Set.GetString((int)ItemId.ID_EnvelopeReturnAddress);
				}
				else
				{
					// With no stored return address, the label side starts from the site's default
					// return address, as InitComponent does for the envelope.
					this.returnAddress = HwordApp.Instance.EngineSiteProxy.GetProperty(Hword.Office.Site.IDH_VAL_MAIL_MERGE_RETURNADDRESS);
				}
				//切换构件上的字样
				this.documentButton.Caption = HwordApp.StringManager.GetString("IDS_New");

				//初始化界面
				this.UseReturnAddress_Commanding(null, null);
				// LabelFullPage_Commanding ignores its arguments, so null is accepted. It
				// overrides the document button's enabled state from the full-page radio: the
				// button is enabled only when Full Page is checked.
				this.LabelFullPage_Commanding(null, null);
			}
		}

		#region 保存信件地址配置
		/// <summary>
		/// Picks a candidate return address and, if it is non-empty and differs from the site
		/// default, asks yes/no whether to make it the default. For example, a default of "A" and a
		/// candidate of "B" prompts, and Yes stores "B"; a candidate of "A" or "" prompts nothing.
		/// </summary>
		private void SaveReturnAddress()
		{
			//信封
			String oldReturn = string.Empty;
			// The button handlers remove an omitted envelope return address before calling this,
			// so an omitted address leaves oldReturn empty and skips the prompt.
			if (this.Set.GetUInt((int)ItemId.ID_ActivePage) == (int)ActiveTab.ENVELOPE_TAB)
			{
				if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnAddress))
				{
					oldReturn = this.Set.GetString((int)ItemId.ID_EnvelopeReturnAddress);
				}
			}
			else
			{
				//标签
				bool? bUseReturn = this.useReturnAddress.IsChecked;
				if (bUseReturn == true)
				{
					oldReturn = this.Set.GetString((int)ItemId.ID_LableReceiveAddress);
				}
			}

			//获取配置的默认的回信地址
			if (!string.IsNullOrEmpty(oldReturn))
			{
				string defaultReturn = HwordApp.Instance.EngineSiteProxy.GetProperty(Hword.Office.Site.IDH_VAL_MAIL_MERGE_RETURNADDRESS);
				if (!string.Equals(defaultReturn, oldReturn))
				{
					string showText = HwordApp.StringManager.GetString("IDS_MAILMERGE_DEFAULT_ADDRESS");
					if (HwordApp.Framework.ShowMessageBox(showText
						, null
						, (int)(Talretec.Controls.Framework.MB_YESNO | Talretec.Controls.Framework.MB_ICONQUESTION)) == (int)Talretec.Controls.Framework.IDYES)
					{
						//更修改配置数据
						HwordApp.Instance.EngineSiteProxy.SetProperty(Hword.Office.Site.IDH_VAL_MAIL_MERGE_RETURNADDRESS, oldReturn);
					}
				}
			}
		}

		/// <summary>
		/// 保存标签配置数据
		/// </summary>
		private void SaveLabelItem()
		{
			// Acts only when ID_ActivePage equals LABEL_TAB. Category and item name are each
			// written to site properties only if present in Set.
			int activeTab = this.Set.GetUInt((int)ItemId.ID_ActivePage);
			if (activeTab == (int)ActiveTab.LABEL_TAB)
			{
				if(this.Set.ItemExist((int)ItemId.ID_LableCategoryName))
				{
					HwordApp.Instance.EngineSiteProxy.SetProperty(Hword.Office.Site.IDH_VAL_LABELS_CCLASS, this.Set.GetString((int)ItemId.ID_LableCategoryName));
				}
				if (this.Set.ItemExist((int)ItemId.ID_LableItemName))
				{
					HwordApp.Instance.EngineSiteProxy.SetProperty(Hword.Office.Site.IDH_VAL_LABELS_CTYLE, this.Set.GetString((int)ItemId.ID_LableItemName));
				}
			}
		}
		#endregion

		#region 界面命令相关

		/// <summary>
		/// Switching tabs refreshes the button caption and label controls.
		/// </summary>
		private void ActivePageTab_Commanding(object sender, EventArgs e)
		{
			this.ChangeActiveTab();
		}

		private void PrintButton_Commanding(object sender, EventArgs e)
		{
			// The result type is set before OnOK so that it is in Set when the dialog closes.
			this.Set.SetUInt((int)ItemId.ID_ResultType, (int)TalretecRegUInt.UINT32, (int)ResultType.RESULT_PRINT);
			// The return edit is disabled exactly when Omit is checked (see
			// DisableReturnAddress_Commanding). Removing the item lets InitComponent recognise the
			// omission when the data is reopened.
			if (!this.envelopeReturnAddress.IsEnabled)
			{
				//如果省略寄件人，移除相关的设置数据
				this.Set.RemoveItem((int)ItemId.ID_EnvelopeReturnAddress);
			}

			// Must run after the removal above; otherwise an omitted return address could still
			// trigger the make-default prompt.
			this.SaveReturnAddress();
			this.SaveLabelItem();
			OnOK();
		}

		private void DocumentButton_Commanding(object sender, EventArgs e)
		{
			// Same sequence as PrintButton_Commanding; only the stored ResultType differs.
			this.Set.SetUInt((int)ItemId.ID_ResultType, (int)TalretecRegUInt.UINT32, (int)ResultType.RESULT_DOCUMENT);
			if (!this.envelopeReturnAddress.IsEnabled)
			{
				//如果省略寄件人，移除相关的设置数据
				this.Set.RemoveItem((int)ItemId.ID_EnvelopeReturnAddress);
			}

			this.SaveReturnAddress();
			this.SaveLabelItem();
			OnOK();
		}
		#endregion

		#region 打开参数对话框
		//打开信封设置参数对话框
		private void ShowEnvelopeOptionDlg()
		{
			// Builds a fresh set under the child dialog's own ItemId keys, copying each item that
			// Set holds: sizes and margins as INT32, frame and spacing values as FIXED16_16, and
			// run formats as nested sets. Only page width and height, the four spacings and the
			// run formats are read back on OK; frame sizes and margins edited in the child do not
			// reach Set.
			DlgFactory factory = new DlgFactory(HwordApp.ControlEngine);
			ParameterSetDlg dlgEnvelopeOption = factory.Create("EnvelopeOptionDlg");

			TalretecParameterSet set = new TalretecParameterSet(0);
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopePageWidth))
			{
				set.SetInt((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageWidth, (int)TalretecRegInt.INT32, this.Set.GetInt((int)ItemId.ID_EnvelopePageWidth));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopePageHeight))
			{
				set.SetInt((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageHeight, (int)TalretecRegInt.INT32, this.Set.GetInt((int)ItemId.ID_EnvelopePageHeight));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopePageRightMargin))
			{
				set.SetInt((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageRightMargin, (int)TalretecRegInt.INT32, this.Set.GetInt((int)ItemId.ID_EnvelopePageRightMargin));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopePageBottomMargin))
			{
				set.SetInt((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageBottomMargin, (int)TalretecRegInt.INT32, this.Set.GetInt((int)ItemId.ID_EnvelopePageBottomMargin));
			}

			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveFrameWidth))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveFrameWidth, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveFrameWidth));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveFrameHeight))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveFrameHeight, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveFrameHeight));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveLeftSpacing))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveLeftSpacing, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveLeftSpacing));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveTopSpacing))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveTopSpacing, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveTopSpacing));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveRunFormat))
			{
				TalretecParameterSet runSet = this.Set.GetItemSet((int)ItemId.ID_EnvelopeReceiveRunFormat);
				set.SetItemSet((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveRunFormat, runSet);
				runSet.Dispose();
				runSet = null;
			}

			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnFrameWidth))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnFrameWidth, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReturnFrameWidth));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnFrameHeight))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnFrameHeight, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReturnFrameHeight));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnLeftSpacing))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnLeftSpacing, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReturnLeftSpacing));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnTopSpacing))
			{
				set.SetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnTopSpacing, (int)TalretecRegFloat.FIXED16_16, this.Set.GetFloat((int)ItemId.ID_EnvelopeReturnTopSpacing));
			}
			if (this.Set.ItemExist((int)ItemId.ID_EnvelopeReturnRunFormat))
			{
				TalretecParameterSet runSet = this.Set.GetItemSet((int)ItemId.ID_EnvelopeReturnRunFormat);
				set.SetItemSet((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnRunFormat, runSet);
				runSet.Dispose();
				runSet = null;
			}
			
			dlgEnvelopeOption.Set = set;
			// ShowDialog returns a nullable bool; only true applies results, so Cancel leaves Set
			// unchanged.
			if (dlgEnvelopeOption != null && dlgEnvelopeOption.ShowDialog() == true)
			{
				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageWidth))
				{
					// Width, and height below, also go to site properties, so a later
					// InitComponent with no stored size starts from them instead of the constants.
					int width = dlgEnvelopeOption.Set.GetInt((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageWidth);
					this.Set.SetInt((int)ItemId.ID_EnvelopePageWidth, (int)TalretecRegInt.INT32, width);
					//同时设置应用全局参数
					HwordApp.Instance.EngineSiteProxy.SetProperty(Hword.Office.Site.IDH_VAL_ENVELOPES_PRINT_WIDTH, width);
				}
				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageHeight))
				{
					int height = dlgEnvelopeOption.Set.GetInt((int)EnvelopeOptionDlg.ItemId.ID_EnvelopePageHeight);
					this.Set.SetInt((int)ItemId.ID_EnvelopePageHeight, (int)TalretecRegInt.INT32, height);
					HwordApp.Instance.EngineSiteProxy.SetProperty(Hword.Office.Site.IDH_VAL_ENVELOPES_PRINT_HIGH, height);
				}

				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveLeftSpacing))
				{
					this.Set.SetFloat((int)ItemId.ID_EnvelopeReceiveLeftSpacing, (int)TalretecRegFloat.FIXED16_16, dlgEnvelopeOption.Set.GetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveLeftSpacing));
				}
				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveTopSpacing))
				{
					this.Set.SetFloat((int)ItemId.ID_EnvelopeReceiveTopSpacing, (int)TalretecRegFloat.FIXED16_16, dlgEnvelopeOption.Set.GetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveTopSpacing));
				}
				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveRunFormat))
				{
					TalretecParameterSet runSet = dlgEnvelopeOption.Set.GetItemSet((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveRunFormat);
					this.Set.SetItemSet((int)ItemId.ID_EnvelopeReceiveRunFormat, dlgEnvelopeOption.Set.GetItemSet((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReceiveRunFormat));
					runSet.Dispose();
					runSet = null;
				}

				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnLeftSpacing))
				{
					this.Set.SetFloat((int)ItemId.ID_EnvelopeReturnLeftSpacing, (int)TalretecRegFloat.FIXED16_16, dlgEnvelopeOption.Set.GetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnLeftSpacing));
				}
				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnTopSpacing))
				{
					this.Set.SetFloat((int)ItemId.ID_EnvelopeReturnTopSpacing, (int)TalretecRegFloat.FIXED16_16, dlgEnvelopeOption.Set.GetFloat((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnTopSpacing));
				}
				if (dlgEnvelopeOption.Set.ItemExist((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnRunFormat))
				{
					TalretecParameterSet runSet = dlgEnvelopeOption.Set.GetItemSet((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnRunFormat);
					this.Set.SetItemSet((int)ItemId.ID_EnvelopeReturnRunFormat, dlgEnvelopeOption.Set.GetItemSet((int)EnvelopeOptionDlg.ItemId.ID_EnvelopeReturnRunFormat));
					runSet.Dispose();
					runSet = null;
				}
			}
			// The child dialog is disposed whether it was accepted or cancelled.
			if (dlgEnvelopeOption != null)
			{
				dlgEnvelopeOption.Dispose();
			}
		}

		//初始化标签配置界面
		private void InitLabelControl()
		{
			//选择打印的标签
			Talretec.Controls.Widgets.Spin spinRow = this.Find("IDC_SPIN_Row") as Talretec.Controls.Widgets.Spin;
			// Each spin runs from 1 to the stored count and restarts at 1. A row count of 10 gives
			// 1..10; a missing count gives 1..1.
			if (spinRow != null)
			{
				spinRow.Min = 1;
				if (this.Set.ItemExist((int)ItemId.ID_LableRowCount))
				{
					spinRow.Max = this.Set.GetInt((int)ItemId.ID_LableRowCount);
				}
				else
				{
					spinRow.Max = 1;
				}
				spinRow.Cur = 1;
			}

			Talretec.Controls.Widgets.Spin spinCol = this.Find("IDC_SPIN_Col") as Talretec.Controls.Widgets.Spin;
			if (spinCol != null)
			{
				spinCol.Min = 1;
				if (this.Set.ItemExist((int)ItemId.ID_LableColCount))
				{
					spinCol.Max = this.Set.GetInt((int)ItemId.ID_LableColCount);
				}
				else
				{
					spinCol.Max = 1;
				}
				spinCol.Cur = 1;
			}

			//当前选择的产品信息
			Talretec.Controls.Widgets.Label itemNameLab = this.Find("IDC_LABEL_LabelName") as Talretec.Controls.Widgets.Label;
			// The caption becomes "category, item" only when both names exist; otherwise it is
			// left unchanged.
			if (itemNameLab != null && this.Set.ItemExist((int)ItemId.ID_LableCategoryName))
			{
				String category = this.Set.GetString((int)ItemId.ID_LableCategoryName);
				if (this.Set.ItemExist((int)ItemId.ID_LableItemName))
				{
					String item = this.Set.GetString((int)ItemId.ID_LableItemName);
					itemNameLab.Caption = category + ", " + item;
				}
			}
		}

		//打开标签设置参数对话框
		private void ShowLabelOptionDlg(bool isShow)
		{
			DlgFactory factory = new DlgFactory(HwordApp.ControlEngine);
			ParameterSetDlg dlgLabelOption = factory.Create("LabelOptionDlg");
			// If the factory returns no dialog, Set is left untouched.
			if (dlgLabelOption == null) return;
			TalretecParameterSet set = new TalretecParameterSet(0);
			dlgLabelOption.Set = set;
			//直接弹出对话框
			bool isChangePage = false;
			// With isShow, the current category and item seed the child, which is shown modally.
			// Otherwise the child is cast to LabelOptionDlg and asked for the current selection
			// through GetLabelItemInfo without being shown.
			if (isShow)
			{
				if (this.Set.ItemExist((int)ItemId.ID_LableCategoryName))
				{
					set.SetString((int)LabelOptionDlg.ItemId.ID_CategoryName, this.Set.GetString((int)ItemId.ID_LableCategoryName));
				}
				if (this.Set.ItemExist((int)ItemId.ID_LableItemName))
				{
					set.SetString((int)LabelOptionDlg.ItemId.ID_ItemName, this.Set.GetString((int)ItemId.ID_LableItemName));
				}
				isChangePage = dlgLabelOption.ShowDialog() == true;
			}
			else
			{
				//获取已经选择的信息
				isChangePage = ((LabelOptionDlg)dlgLabelOption).GetLabelItemInfo();
			}

			// On success, every item the child returned overwrites the matching label item in Set;
			// absent items keep their old values.
			if (isChangePage == true)
			{
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LablePpageWidth))
				{
					this.Set.SetInt((int)ItemId.ID_LablePpageWidth, (int)TalretecRegInt.INT32, dlgLabelOption.Set.GetInt((int)LabelOptionDlg.ItemId.ID_LablePpageWidth));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LablePpageHeight))
				{
					this.Set.SetInt((int)ItemId.ID_LablePpageHeight, (int)TalretecRegInt.INT32, dlgLabelOption.Set.GetInt((int)LabelOptionDlg.ItemId.ID_LablePpageHeight));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LablePpageTopMargin))
				{
					this.Set.SetInt((int)ItemId.ID_LablePpageTopMargin, (int)TalretecRegInt.INT32, dlgLabelOption.Set.GetInt((int)LabelOptionDlg.ItemId.ID_LablePpageTopMargin));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LablePpageLeftMargin))
				{
					this.Set.SetInt((int)ItemId.ID_LablePpageLeftMargin, (int)TalretecRegInt.INT32, dlgLabelOption.Set.GetInt((int)LabelOptionDlg.ItemId.ID_LablePpageLeftMargin));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LablePpagePortrait))
				{
					this.Set.SetInt((int)ItemId.ID_LablePpagePortrait, 5, dlgLabelOption.Set.GetInt((int)LabelOptionDlg.ItemId.ID_LablePpagePortrait));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LableWidth))
				{
					this.Set.SetFloat((int)ItemId.ID_LableWidth, (int)TalretecRegFloat.FIXED16_16, dlgLabelOption.Set.GetFloat((int)LabelOptionDlg.ItemId.ID_LableWidth));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LableHeight))
				{
					this.Set.SetFloat((int)ItemId.ID_LableHeight, (int)TalretecRegFloat.FIXED16_16, dlgLabelOption.Set.GetFloat((int)LabelOptionDlg.ItemId.ID_LableHeight));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LableHorizontalPitch))
				{
					this.Set.SetFloat((int)ItemId.ID_LableHorizontalPitch, (int)TalretecRegFloat.FIXED16_16, dlgLabelOption.Set.GetFloat((int)LabelOptionDlg.ItemId.ID_LableHorizontalPitch));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LableVerticalPitch))
				{
					this.Set.SetFloat((int)ItemId.ID_LableVerticalPitch, (int)TalretecRegFloat.FIXED16_16, dlgLabelOption.Set.GetFloat((int)LabelOptionDlg.ItemId.ID_LableVerticalPitch));
				}

				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LableRowCount))
				{
					this.Set.SetInt((int)ItemId.ID_LableRowCount, (int)TalretecRegInt.INT32, dlgLabelOption.Set.GetInt((int)LabelOptionDlg.ItemId.ID_LableRowCount));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_LableColCount))
				{
					this.Set.SetInt((int)ItemId.ID_LableColCount, 5, dlgLabelOption.Set.GetInt((int)LabelOptionDlg.ItemId.ID_LableColCount));
				}

				// The names and counts are copied before InitLabelControl, which reads them to set
				// the spin ranges and the caption.
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_CategoryName))
				{
					this.Set.SetString((int)ItemId.ID_LableCategoryName, dlgLabelOption.Set.GetString((int)LabelOptionDlg.ItemId.ID_CategoryName));
				}
				if (dlgLabelOption.Set.ItemExist((int)LabelOptionDlg.ItemId.ID_ItemName))
				{
					this.Set.SetString((int)ItemId.ID_LableItemName, dlgLabelOption.Set.GetString((int)LabelOptionDlg.ItemId.ID_ItemName));
				}

				//切换类型之后，需要初始化界面对应的部分
				InitLabelControl();
			}
			// The child is disposed on both paths, whether or not anything was copied.
			if (dlgLabelOption != null)
			{
				dlgLabelOption.Dispose();
			}
		}

		private void OptionButton_Commanding(object sender, EventArgs e)
		{
			// Tab 0 opens the envelope options; any other value opens the label options with the
			// dialog shown.
			int activeTab = this.Set.GetUInt((int)ItemId.ID_ActivePage);
			if (activeTab == (int)ActiveTab.ENVELOPE_TAB)
			{
				//信封
				ShowEnvelopeOptionDlg();
			}
			else
			{
				//标签
				ShowLabelOptionDlg(true);
			}
		}

		#endregion

		#region 信封页面交互
		/// <summary>
		/// 是否省略寄件人地址
		/// </summary>
		private void DisableReturnAddress_Commanding(object sender, EventArgs e)
		{
			// The return edit's enabled state is the inverse of the Omit box. Print and Document
			// read IsEnabled to decide whether to remove the return address.
			if (sender is Talretec.Controls.Widgets.Check)
			{
				this.envelopeReturnAddress.IsEnabled = !(sender as Talretec.Controls.Widgets.Check).IsChecked.Value;
			}
		}
		#endregion

		#region 标签页面交互
		/// <summary>
		/// 是否回信地址的文本转移到信封文本
		/// </summary>
		private void UseReturnAddress_Commanding(object sender, EventArgs e)
		{
			// Checked: the box's current text is saved as receiveAddress and returnAddress is
			// shown. Unchecked: the reverse. With "R" shown and returnAddress "S", checking stores
			// "R" and shows "S", and unchecking stores "S" and shows "R". A sender that is not a
			// Check, such as null, changes nothing.
			if (sender is Talretec.Controls.Widgets.Check)
			{
				bool? bCheck = (sender as Talretec.Controls.Widgets.Check).IsChecked;
				if (bCheck == true)
				{
					//从信封参数类型切换到标签选项卡
					this.receiveAddress = this.lableReceiveAddress.Text;
					this.lableReceiveAddress.Text = this.returnAddress;
				}
				else
				{
					//从标签参数类型切换到信封选项卡
					this.returnAddress = this.lableReceiveAddress.Text;
					this.lableReceiveAddress.Text = this.receiveAddress;
				}
			}
		}

		/// <summary>
		/// 单张页和整页之间的切换处理
		/// </summary>
		private void LabelFullPage_Commanding(object sender, EventArgs e)
		{
			// If the row/column panel is not found, neither it nor the document button is changed.
			Talretec.Controls.Panels.Linear rowCol = this.Find("IDC_Linear_RowCol") as Talretec.Controls.Panels.Linear;
			if (rowCol != null)
			{
				// Full Page checked disables the row/column panel and enables the document button;
				// Single reverses both. A null IsChecked matches neither comparison, so both are
				// disabled.
				rowCol.IsEnabled = (this.labelFullPage.IsChecked == false);
				this.documentButton.IsEnabled = (this.labelFullPage.IsChecked == true);
			}
		}
		#endregion
	}

}
