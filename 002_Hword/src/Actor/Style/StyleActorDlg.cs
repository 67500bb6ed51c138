/*
 * Connects the style dialogs and style toggles to the engine. Creating a style, with or without a
 * dialog, loads the engine's stored properties for the base style. Only the paragraph and
 * character subsets (517, 518) are passed through GetDifference against those properties before
 * they go out. Rename and the with-name properties actor find the current style in the same way.
 * They read engine property 112, fall back to 113, and map the result to the local list index with
 * GetLocalStyleIndex. Successful changes refresh the front-end style presets through the UI
 * helper, and two checkbox actors write their state straight to engine properties.
 */
using System;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hword.Dlg;

namespace Hword.Actor.Style
{
	// 样式新建
	class StyleAddDlgActor : HwordDlgActor
	{
		/// <summary>
		/// Pairs dialog items 0–3 with engine items 512–515. Item 3 is a nested parameter set.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(1 /* PreViewUpdateStyleProperties */, 4 /* DT_INT */, 513 /* ParaStylePropertiesSetId_StyleIndex */, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(0 /* UpdateStyleProperties */, 4 /* DT_INT */, 512 /* StylePropertiesSetId_StyleIndex */, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(2 /* UpdateNewStyleName */, 1 /* DT_STR */, 514 /* ParaStylePropertiesSetId_StyleName */, 1 /* DT_STR */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(3 /* StyleItemSet */, 32768 /* DT_PSET */, 515 /* ParaStylePropertiesSetId_ParaPropertiesSet */, 32768 /* DT_PSET */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}
		/// <summary>
		/// Subscribes only after base initialisation succeeds. The ToEngineSet handler lets the
		/// dialog convert its own set with this actor's converter.
		/// </summary>
		protected override bool OnInit(HwordCommand command)
		{
			if ( !base.OnInit( command ) ) return false;
			(this.Dlg as Hword.Dlg.StyleAddDlg).ExecuteModify += StyleAddDlgActor_Modify;
			(this.Dlg as Hword.Dlg.StyleAddDlg).ToEngineSet += this.ToEngineSet;
			return true;
		}
		/// <summary>
		/// Reads the base style index from engine item 515 of the nested set in dialog item 3. Item
		/// 4 is written only when that index is above -1. If action 54757 can't be created, item 4
		/// receives an empty set.
		/// </summary>
		protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
		{
			var dlgItemSet = dlgSet.GetItemSet( 3 /* StyleItemSet */ );
			var styleItemSet = new TalretecParameterSet(135);
			var index = dlgItemSet.GetInt( 515 );
			if (index > -1)
			{
				var styleProperties = new TalretecParameterSet(135);
				styleProperties.SetInt(512 /* StylePropertiesSetId_StyleIndex */, 4 /* DT_INT */, index);
				var sendAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(54757);
				if (sendAction != null)
				{
					sendAction.GetDefault(styleProperties);

					// style paragraph properties
					{
						// The dialog's 517 subset is cloned, run through GetDifference against the
						// engine's 517 subset and stored under 517. The temporary sets are then
						// disposed. Block 518 below repeats this for the character subset.
						var paraDlgItemSet = dlgItemSet.GetItemSet( 517 );
						var dlgParaItemSet = new TalretecParameterSet(1);
						paraDlgItemSet.Clone( dlgParaItemSet );
						var engineParaItemSet = styleProperties.GetItemSet(517);
						dlgParaItemSet.GetDifference( engineParaItemSet );
						styleItemSet.SetItemSet( 517, dlgParaItemSet );

						engineParaItemSet.Dispose();
						dlgParaItemSet.Dispose();
						paraDlgItemSet.Dispose();
					}

					{
						var strDlgItemSet = dlgItemSet.GetItemSet( 518 );
						var dlgStrItemSet = new TalretecParameterSet(2);
						strDlgItemSet.Clone( dlgStrItemSet );
						var engineStrItemSet = styleProperties.GetItemSet(518);
						dlgStrItemSet.GetDifference( engineStrItemSet );
						styleItemSet.SetItemSet( 518, dlgStrItemSet );

						engineStrItemSet.Dispose();
						dlgStrItemSet.Dispose();
						strDlgItemSet.Dispose();
					}

					sendAction.Dispose();
				}
				dlgSet.SetItemSet( 4, styleItemSet );
				styleProperties.Dispose();
			}
			styleItemSet.Dispose();
			dlgItemSet.Dispose();
		}

		/// <summary>
		/// Closes the add dialog and opens StylePropertiesDlg on the same set. FromId 5 is set to 0
		/// to mark where the dialog came from. On OK the set goes through the static ToEngineSet
		/// converter into OnExecute, and the properties dialog is disposed either way.
		/// </summary>
		private void StyleAddDlgActor_Modify(object sender, RoutedEventArgs e)
		{
			this.Dlg.Close();

			var dlgFactory = new DlgFactory(HwordApp.ControlEngine);
			var styleProperties = dlgFactory.Create("StylePropertiesDlg");
			styleProperties.Set = this.Dlg.Set;	// 传入上一个对话框的构建出的参数集
			styleProperties.Set.SetUInt(5 /* FromId */, 6 /* DT_UINT */, (uint)0);	// 用以区分此窗口来自段落AddStyle
			var result = styleProperties.ShowDialog();
			if (result == true)
			{
				var engineParmSet = ParameterSetConverter.ToEngineSet( styleProperties.Set );
				OnExecute(engineParmSet);
			}
			styleProperties.Dispose();
		}

		/// <summary>
		/// Returns null when no converter has been created.
		/// </summary>
		private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
		{
			if (this.ParameterSetConverter != null) return this.ParameterSetConverter.ToEngineSet( dlgSet );
			return null;
		}
	}

	// 样式新建直接应用段落样式
	class DirectAddStyleActor : HwordFrameActor
	{
		/// <summary>
		/// Creates a style without a dialog. An empty next default name shows the error toast and
		/// returns false. The engine's defaults for action 54755 supply a nested set under 515,
		/// whose own 515 is the base style index. The output set gets the new name, AutoAssignName
		/// 2 and that index.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (null == args) return false;

			var uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null) return false;

			//获取新样式名称
			var defName = Hword.Dlg.StyleDlgUtil.GetNextDefaultStyleName();
			if (defName.Equals(""))
			{
				this.Toast = HwordApp.StringManager.GetString("IDS_ErrorAddStyle");
				return false;
			}

			//获取PropertiesSet
			var parmSet = new TalretecParameterSet(134);
			var actionId = 54755;
			var action = HwordFrameManager.Instance.ActiveFrame.CreateAction(actionId);
			if (action == null) return false;
			action.GetDefault(parmSet);

			// 新建样式返回set
			var parmSetOut = new TalretecParameterSet(135);//ParaStylePropertiesSet;
			var paraPropertiesSet = parmSet.GetItemSet(515);//ParaPropertiesSetId
			var styleIndex = paraPropertiesSet.GetInt(515);//StyleIndex
			parmSetOut.SetString(513, defName);//Name
			parmSetOut.SetInt(514, 9, 2);//AutoAssignName
			parmSetOut.SetInt(515, 4, styleIndex);//StyleIndex

			// For a base style index of -1 or less, item 515 is removed here. It is then set again
			// below to parmSetOut, which carries only the name and index.
			if (styleIndex > -1)
			{
				var stylePropertiesSet = new TalretecParameterSet(135);//StylePropertiesSet
				stylePropertiesSet.SetInt(512, 4, styleIndex);//StylePropertiesSetId

				//从引擎获取PropertiesSet
				var styleActionId = 54757;
				var styleAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(styleActionId);
				if (styleAction != null)
				{
					styleAction.GetDefault(stylePropertiesSet);

					// 段落样式
					var prSet = paraPropertiesSet.GetItemSet(517);
					var sprSet = stylePropertiesSet.GetItemSet(517);
					prSet.GetDifference(sprSet);
					parmSetOut.SetItemSet(517, prSet);
					sprSet.Dispose(); sprSet = null;
					prSet.Dispose(); prSet = null;

					//字符样式
					var psSet = paraPropertiesSet.GetItemSet(518);
					var spsSet = stylePropertiesSet.GetItemSet(518);
					psSet.GetDifference(spsSet);
					parmSetOut.SetItemSet(518, psSet);
					spsSet.Dispose(); spsSet = null;
					psSet.Dispose(); psSet = null;
					styleAction.Dispose(); styleAction = null;
				}
				stylePropertiesSet.Dispose(); stylePropertiesSet = null;
			}
			else
				parmSet.RemoveItem(515);

			//设置参数集
			parmSet.SetString(514, defName);
			parmSet.SetInt(512, 9, 1);
			parmSet.SetItemSet(515, parmSetOut);
			parmSetOut.Dispose(); parmSetOut = null;

			// The toast is cleared first, so a failure never leaves the success text behind. On
			// success, %s in the string resource becomes {0}, so "Created %s" with Style1 gives
			// "Created Style1".
			bool bRet = action.Execute(parmSet);
			this.Toast = null;
			if (bRet)
			{
				uiHelper.SetUpdateStylePreset(true, true);
				uiHelper.SetUpdateStylePreset(true, false);

				string strToast = HwordApp.StringManager.GetString("IDS_DirectAddStyle");
				strToast = strToast.Replace("%s", "{0}");
				this.Toast = string.Format(strToast, defName);
			}
			else
			{
				this.Toast = HwordApp.StringManager.GetString("IDS_ErrorAddStyle");
			}

			paraPropertiesSet.Dispose(); paraPropertiesSet = null;
			parmSet.Dispose(); parmSet = null;
			action.Dispose();

			return bRet;
		}
	}

	// 样式新建-修改段落样式 带参数
	class StylePropertiesWithNameActor : StylePropertiesDlgActor
	{
		/// <summary>
		/// Run finds the selected style before the base dialog runs. A value above -1 from engine
		/// property 112 marks a non-paragraph style; otherwise property 113 is read as a paragraph
		/// style. A result of -1 returns false, and any other index is mapped to the local list and
		/// stored in styleIndex for base.Run.
		/// </summary>
		public StylePropertiesWithNameActor()
		{
			editMode = true;
		}

		public override bool Run(RunEventArgs args)
		{
			var uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null) return false;

			int nIndex = -1;
			bool bPara = true;//默认段落样式
			HwordApp.Instance.EngineSiteProxy.GetProperty(112u, ref nIndex);
			
			if (nIndex > -1)
			{
				bPara = false;
			}
			else
			{
				HwordApp.Instance.EngineSiteProxy.GetProperty(113u, ref nIndex);
			}

			if (nIndex == -1)
				return false;

			//转换获得当前样式列表下的styleId
			styleIndex = uiHelper.GetLocalStyleIndex(nIndex, bPara);

			return base.Run(args);
		}
	}

	// 样式重命名
	class StyleRenameDlgActor : HwordDlgActor
	{
		protected string displayStyleName { get; set; }
		public StyleRenameDlgActor()
		{
			displayStyleName = "";
		}
		/// <summary>
		/// Uses the same 112-then-113 lookup as Run above. The display name is saved before the -1
		/// check, and the local index goes into engine item 512 before base loading.
		/// </summary>
		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			var uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null) return false;

			int nIndex = -1;
			bool bPara = true;//默认段落样式
			HwordApp.Instance.EngineSiteProxy.GetProperty(112u, ref nIndex);
			if (nIndex > -1)
			{
				bPara = false;
			}
			else
			{
				HwordApp.Instance.EngineSiteProxy.GetProperty(113u, ref nIndex);
			}

			if (nIndex == -1)
				return false;

			//转换获得当前样式列表下的styleId
			var selectIndex = uiHelper.GetLocalStyleIndex(nIndex, bPara);
			displayStyleName = uiHelper.GetDisplayStyleName(selectIndex);

			if (selectIndex == -1)
				return false;

			set.SetInt(512, 4, selectIndex);//DT_INT

			return base.OnGetDefault(ref set);
		}
		
		/// <summary>
		/// Item 1 carries the style name as a string into engine item 514.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0, 4 /* DT_INT */, 512 /* StylePropertiesSetId_StyleIndex */, 4 /* DT_INT */, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1, 1, 514, 1, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}

		/// <summary>
		/// Relies on OnGetDefault having set displayStyleName first; otherwise the constructor's
		/// empty string is shown.
		/// </summary>
		protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
		{
			//用样式名称参数给非枚举控件赋值
			dlgSet.SetString(1, displayStyleName);
		}

		/// <summary>
		/// A missing UI helper returns false before the dialog runs. The paragraph and character
		/// presets are refreshed only after a successful rename.
		/// </summary>
		public override bool Run(RunEventArgs args)
		{
			var uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null) return false;
			bool bRet = base.Run(args);
			if (bRet)
			{
				//前台样式框刷新
				uiHelper.SetUpdateStylePreset(true, true);
				uiHelper.SetUpdateStylePreset(true, false);
			}
			return bRet;
		}
	}

	class ShowPreviewStyleActor : HwordFrameActor
	{
		/// <summary>
		/// IsChecked is nullable, and reading its Value requires it to be set. The box's state goes
		/// to engine property 114, then the paragraph preset is refreshed.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;
			var square = args.Sender as Check;
			if (square == null)
				return false;
			HwordApp.Instance.EngineSiteProxy.SetProperty(114u, square.IsChecked.Value);
			var uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null) return false;

			//前台样式框刷新
			uiHelper.SetUpdateStylePreset(true, true);
			return true;
		}
	}

	class DisabledLinkedStylesActor : HwordFrameActor
	{
		/// <summary>
		/// Writes the inverse of the box's state, so a checked box stores false in property 115.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;
			var square = args.Sender as Check;
			if (square == null)
				return false;
			HwordApp.Instance.EngineSiteProxy.SetProperty(115u, !square.IsChecked.Value);
			return true;
		}
	}

	class StyleWSOptionActor: HwordDlgActor
	{
		/// <summary>
		/// Pairs dialog items 0–8 with engine items 512–527, all typed 9. The engine ids are not in
		/// the same order as the dialog ids.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
			converter.Add(0, 9 /* UIT */, 512 /* CommonOption */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(1, 9 /* UIT */, 514 /* ChangeStyleOption */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(2, 9 /* UIT */, 515 /* Name */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(3, 9 /* UIT */, 526 /* Structure */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(4, 9 /* UIT */, 521 /* IndexTypeChange */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(5, 9 /* UIT */, 520 /* SelectIndexTypeChange */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(6, 9 /* UIT */, 522 /* UpgradeLevel */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(7, 9 /* UIT */, 517 /* FocusText */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			converter.Add(8, 9 /* UIT */, 527 /* ControlStyle */, 9, false, ParameterSetConverter.ConvertDir.Forth_Back);
			return converter;
		}

		/// <summary>
		/// After a successful execute, the preset with a true second argument is always refreshed.
		/// The one with a false second argument is refreshed only when the dialog's
		/// changeHeadingFlag is set.
		/// </summary>
		protected override bool OnExecute(TalretecParameterSet set)
		{
			if (this.Action == null) return false;
			bool bRet = this.Action.Execute(set);
			if (bRet)
			{
				//前台样式框刷新
				var uiHelper = HwordFrame.GetUIHelper();
				if (uiHelper == null) return false;
				uiHelper.SetUpdateStylePreset(true, true);

				//Something has change about Style in engine
				if ((this.Dlg as Hword.Dlg.WSStyleOptionDlg).changeHeadingFlag)
					uiHelper.SetUpdateStylePreset(true, false);
			}
			return bRet;
		}
	}

}
