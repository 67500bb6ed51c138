/*
 * Actors that collect input for inserting tables, charts, diagrams, list items, OLE objects, video
 * and audio, and pass it to the engine as parameter sets. Dialog actors do this in one of two
 * ways: they supply a converter that maps dialog item indexes to engine item ids, or they override
 * OnPopup and fill the engine set themselves. List actors turn a selected group and item index
 * into a new set. Frame actors build a set and run it on the current frame through
 * ExecuteSetAction. InsertVideoDlgActor returns 1 only once its engine set holds a file, while
 * InsertOLEDlgActor executes its action directly and returns 0 on every path.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecBaseModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace Hsl.Actor.Insert
{
	/// <summary>
	/// The converter maps dialog items 0 and 1 to engine items 28672 and 28673 as unsigned values
	/// in both directions; InsertTableRowColActor writes its row and column counts to these same
	/// ids.
	/// </summary>
	class InsertTableDlgActor : HslDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter msConverter = new ParameterSetConverter(0,SetId);
			msConverter.Add(0, ConvertType.UIntValue, 28672, ConvertType.UIntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);
			msConverter.Add(1, ConvertType.UIntValue, 28673, ConvertType.UIntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);
			return msConverter;
		}
	}

	class InsertTableRowColActor : HslFrameActor
	{
		/// <summary>
		/// Rejects a sender that is not a RowCol, and a selection where both counts are zero; a
		/// selection with only one zero count still goes on to the engine.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			RowCol rowCol = args.Sender as RowCol;
			if (null == rowCol)
			{
				return false;
			}

			if (0 == rowCol.RowCount && 0 == rowCol.ColCount)
			{
				return false;
			}

			TalretecParameterSet paramSet = new TalretecParameterSet(SetId);

			// The row count goes to 28672 and the column count to 28673, matching items 0 and 1 of
			// the table dialog converter.
			paramSet.SetUInt(28672, 7, rowCol.RowCount);
			paramSet.SetUInt(28673, 7, rowCol.ColCount);

			HslFrame frame = HslApp.Instance.Current;
			if (null == frame)
			{
				return false;
			}

			frame.ExecuteSetAction(ActionId, paramSet);

			// The set is disposed only after the frame has executed the action with it.
			paramSet.Dispose();
			paramSet = null;

			return true;
		}
	}

	class InsertChartListActor : HslSelectEditableActor
	{

		/// <summary>
		/// Maps each chart control id to a fixed group index from 0 to 5 and returns -1 for any
		/// other id; for example "IDC_PieChart" gives 3, which OnGetParameterSet then writes to
		/// item 28672.
		/// </summary>
		protected override int OnGetGroupIndex(string id)
		{
			if ("IDC_HorizBarChart" == id) return 0;
			if ("IDC_VertBarChart" == id) return 1;
			if ("IDC_LineChart" == id) return 2;
			if ("IDC_PieChart" == id) return 3;
			if ("IDC_ScatterChart" == id) return 4;
			if ("IDC_EtcChart" == id) return 5;
			return -1;
		}
		protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			// An item index of -1 yields no set at all.
			if (-1 == itemIndex)
			{
				return null;
			}

			// The group index goes to 28672 and the item index to 28673, both in a new set 12289.
			TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet(12289);
			paramSet.SetUInt(28672, 9, groupIndex);
			paramSet.SetUInt(28673, 9, itemIndex);

			return paramSet;
		}
	}

	/// <summary>
	/// Has no OnGetGroupIndex override, and its parameter set carries only the item index, in
	/// 28673; the group index is ignored.
	/// </summary>
	class InsertDiagramListActor : HslSelectEditableActor
	{
		protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			if (-1 == itemIndex)
			{
				return null;
			}

			TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet(12289);
			paramSet.SetUInt(28673, 8, itemIndex);
			return paramSet;
		}
		/// <summary>
		/// 다이어그램 삽입 후 텍스틀을 입력할 수 있는 상태로 만든다
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			// The follow-up actor is started by name and is skipped whenever the base run reports
			// failure.
			bool bResult = base.OnRun(args);
			if (bResult)
			{
				HslApp.ActorManager.Run("DiagramTextEdit", null);
			}
			return bResult;
		}
	}

	class InsertWordshopListActor : HslSelectEditableActor
	{
		protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			if (-1 == itemIndex)
			{
				return null;
			}

			TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet(12289);
			// Same shape as the diagram list, except that the item index is stored under 16384
			// instead of 28673.
			paramSet.SetUInt(16384, 8, itemIndex);
			return paramSet;
		}
	}

	class InsertOLEDlgActor : HslDlgActor
	{
		/// <summary>
		/// Builds its own engine set from the action defaults, shows the OLE dialog, and executes
		/// the action itself, then returns 0 on every path, including after a successful insert.
		/// </summary>
		protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
		{
			InsertOLEDlg ioDlg = new InsertOLEDlg(HslApp.FrameManager.CurrentFrame.GetWindowHandle(true));

			TalretecAction action = HslApp.Instance.Current.CreateAction(Hsl.Define.HslAID.HSLAID_INSERT_OLE);
			// The incoming engineSet is replaced by a new set that action.GetDefault fills.
			engineSet = new TalretecParameterSet(0);
			action.GetDefault(engineSet);

			if (engineSet.ItemExist(28681))
			{
				//primitive ole set temporarily holding class id array for exclusion
				TalretecParameterArray exIds = new TalretecParameterArray(0);
				exIds = engineSet.GetItemArray(28681);
				System.Collections.Generic.List<Guid> exList = new System.Collections.Generic.List<Guid>();
				String guid = String.Empty;
				// Every string in array 28681 is parsed into a Guid, so each entry must be in a
				// form the Guid constructor accepts; the resulting list becomes the dialog's class
				// id exclusion list.
				for (int index = 0; index < exIds.GetCount(); index++)
				{
					guid = exIds.GetString(index);
					exList.Add(new Guid(guid));
				}
				ioDlg.SetClassIdExclude(exList);
			}

			if (ioDlg.ShowDialog())
			{
				// A selection whose file path fails DrawUtil.IsImageFilterEnabled shows the
				// security error and stops; a null selection falls through to the else branch,
				// which also stops.
				if (null != ioDlg.SelectedOLEInfo && !DrawUtil.IsImageFilterEnabled(ioDlg.SelectedOLEInfo.FilePath))
				{
					HslApp.Framework.ErrorMessageUsingKey("IDS_TALRETEC_BASE_ERROR_PREVENT_BY_SECURITY");
					action.Dispose();
					ioDlg.Dispose();
					return 0;
				}
				else
				{
					if (null == ioDlg.SelectedOLEInfo)
					{
						action.Dispose();
						ioDlg.Dispose();
						return 0;
					}
					else
					{
						// 28677 is removed first so that it ends up holding an icon path only when
						// the DrawAspect check below sets it again.
						engineSet.RemoveItem(28677);

						// Guid.ToString() with no format gives the hyphenated form without braces,
						// so the format string adds the surrounding braces.
						String guid = String.Format("{{{0}}}", ioDlg.SelectedOLEInfo.GUID.ToString());
						engineSet.SetString(28675, guid);
						engineSet.SetUInt(28673, 6, ioDlg.SelectedOLEInfo.SelectedType);
						engineSet.SetInt(28676, 4, ioDlg.SelectedOLEInfo.DrawAspect);
						engineSet.SetString(28674, ioDlg.SelectedOLEInfo.FilePath);

						// The icon path, IconMM, width and height are written only when DrawAspect
						// equals 4.
						if (ioDlg.SelectedOLEInfo.DrawAspect == 4)
						{
							engineSet.SetString(28677, ioDlg.SelectedOLEInfo.IconPath);
							engineSet.SetInt(28678, 4, ioDlg.SelectedOLEInfo.IconMM);
							engineSet.SetInt(28679, 4, ioDlg.SelectedOLEInfo.IconWidth);
							engineSet.SetInt(28680, 4, ioDlg.SelectedOLEInfo.IconHeight);
						}

						action.Execute(engineSet);
					}
				}
			}
			// Reached after a cancelled dialog or a successful execute; the error branches above
			// dispose both objects themselves.
			action.Dispose();
			ioDlg.Dispose();
			return 0;
		}
	}
	class InsertVideoDlgActor : HslDlgActor
	{
		/// <summary>
		/// ActionId picks the file dialog type: 33376 and 33431 open video, 33377 and 33432 open
		/// audio, and any other id returns 0. InsertAudioDlgActor and InsertFlashDlgActor inherit
		/// this method unchanged.
		/// </summary>
		protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
		{
			HslFileDialogManager.Type type = HslFileDialogManager.Type.OpenVideo;
			switch (ActionId)
			{
				case 33376:
				case 33431:
					type = HslFileDialogManager.Type.OpenVideo;
					break;
				case 33377:
				case 33432:
					type = HslFileDialogManager.Type.OpenAudio;
					break;
				default: return 0;
			}

			HslFileDialogManager.HslFileDialogInfo info = null;
			// Stops with 0 when the dialog reports failure, when info is null, or when no file
			// name was chosen.
			if (!HslFileDialogManager.Instance.OnPopupDialog(type, "", out info, true))
			{
				return 0;
			}
			if (null == info)
			{
				return 0;
			}

			if (String.IsNullOrEmpty(info.FileName))
			{
				return 0;
			}

			// The single file name goes into a one-element array under 28672 of a nested set
			// 12292, and that nested set is stored under engineSet item 28672; 28674 is set to 1.
			TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(12292);
			TalretecParameterSetModule.TalretecParameterArray arr = new TalretecParameterSetModule.TalretecParameterArray(1);

			arr.SetString(0, info.FileName);

			dlgSet.SetItemArray(28672, arr);
			engineSet.SetItemSet(28672, dlgSet);
			engineSet.SetUInt(28674, 6, 1);

			if (type == HslFileDialogManager.Type.OpenFlash)
			{
				engineSet.SetUInt(28673, 6, 1);
			}
			else
			{
				// 28673 carries the dialog's IsIncludeDocument choice as 1 or 0.
				engineSet.SetUInt(28673, 6, info.IsIncludeDocument ? 1 : 0);
			}
			

			// The local array and nested set are disposed only after they have been stored in
			// engineSet.
			arr.Dispose();
			dlgSet.Dispose();

			return 1;
		}
	}

	/// <summary>
	/// Uses its own converter: ToDlgSet returns an empty dialog set and ignores the engine values,
	/// while ToEngineSet wraps dialog string item 0 in the same 12292 file-list shape that
	/// InsertVideoDlgActor builds.
	/// </summary>
	class WebVideoActor : HslDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			return new WebVideoDlgParameterSetConvert(0, SetId);
		}
		private class WebVideoDlgParameterSetConvert : IParameterSetConverter
		{
			/// <summary>
			/// Ids given at construction: the dialog set id is 0 and the engine set id is the
			/// actor's SetId.
			/// </summary>
			private int dlgSetId;
			private int engineSetId;

			public WebVideoDlgParameterSetConvert(int dlgSetId, int engineSetId)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
			}

			public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
			{
				return new TalretecParameterSet(dlgSetId);
			}

			public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
			{
				TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
				TalretecParameterSetModule.TalretecParameterSet fileListSet = new TalretecParameterSetModule.TalretecParameterSet(12292);
				TalretecParameterSetModule.TalretecParameterArray strArry = new TalretecParameterSetModule.TalretecParameterArray(1);

				strArry.SetString(0, dlgSet.GetString(0));

				fileListSet.SetItemArray(28672, strArry);
				set.SetItemSet(28672, fileListSet);

				return set;
			}
		}
	}

	/// <summary>
	/// Adds nothing but a constructor, so all behavior comes from HslActor.
	/// </summary>
	class VideoEditorActor : HslActor
	{
		public VideoEditorActor() : base()
		{

		}
	}

	class InsertAudioDlgActor : InsertVideoDlgActor { }
	class AudioRecoderDlgActor : HslDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			return new AudioRecoderDlgParameterSetConvert(0, SetId);
		}

		/// <summary>
		/// ToDlgSet returns an empty dialog set; ToEngineSet copies dialog string items 6 and 5
		/// into engine items 28673 and 28672, in that order.
		/// </summary>
		private class AudioRecoderDlgParameterSetConvert : IParameterSetConverter
		{
			private int dlgSetId;
			private int engineSetId;

			public AudioRecoderDlgParameterSetConvert(int dlgSetId, int engineSetId)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
			}

			public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
			{
				return new TalretecParameterSet(dlgSetId);
			}

			public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
			{
				TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
				set.SetString(28673, dlgSet.GetString(6));
				set.SetString(28672, dlgSet.GetString(5));
				return set;
			}
		}
	}

	class InsertFlashDlgActor : InsertVideoDlgActor { }
}
