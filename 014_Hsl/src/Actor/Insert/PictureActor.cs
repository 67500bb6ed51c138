/*
 * Actors that insert pictures chosen from files, from a screenshot list or from a capture of the
 * frame window, and that run OCR on a picture. The picture dialog actor collects file names, and
 * when more than one file is picked it first runs the InsertMultiPictureOptionDlg actor to fill an
 * option set. The two screenshot actors share InsertImage, which saves the image to a temporary
 * PNG, runs the action on the current frame, and then deletes the file.
 */
using TalretecOfficeModule;
using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Talretec.Controls;
using TalretecBaseModule;
using Talretec.Controls.Widgets;
using HslAppModule;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hsl.Actor.Insert
{
	class InsertPictureDlgActor : HslDlgActor
	{
		protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (null == frame)
			{
				return 0;
			}
			// Notification is turned off while the frame is communicating, or for action 47742;
			// the flag is passed on to the file dialog.
			bool bNotify = true;
			if (frame.IsCommunicating())
			{
				bNotify = false;
			}
			if (ActionId == 47742)
			{
				bNotify = false;
			}

			HslFileDialogManager.HslFileDialogInfo info = null;
			if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.Image, "", out info, bNotify))
			{
				if (null == info)
				{
					return 0;
				}
			}

			// With no file names there is nothing to insert, and the method returns 0.
			if (info.FileNames == null || info.FileNames.Length == 0)
			{
				return 0;
			}

			TalretecParameterSet includeSet = new TalretecParameterSet(12331);
			// For several files, the option set's items 28672 and 28673 are zeroed and then edited
			// by the InsertMultiPictureOptionDlg actor; if Modify returns 0 the insert is
			// cancelled, and otherwise the set is stored under engine item 28680.
			if (info.FileNames.Length > 1)
			{
				includeSet.SetUInt(28672, 6, 0);
				includeSet.SetUInt(28673, 6, 0);
				HslCommand command = HslApp.CommandManager.GetCommand("InsertMultiPictureOptionDlg") as HslCommand;
				if (null == command)
				{
					return 0;
				}
				// The option actor is created from the command and initialized on every call,
				// before Modify is used.
				IActor actor = HslApp.ActorManager.Create(command, null);
				if (null == actor)
				{
					includeSet.Dispose();
					return 0;
				}
				IHslActor hslActor = actor as IHslActor;

				if (null == hslActor)
				{
					return 0;
				}
				if(!hslActor.Init(command))
				{
					return 0;
				}

				if (hslActor.Modify(ref includeSet) == 0)
				{
					includeSet.Dispose();
					return 0;
				}

				engineSet.SetItemSet(28680, includeSet);
			}

			TalretecParameterSet insertEngineSet = new TalretecParameterSet(12292);
			// 28675 records whether the picture is included in the document, as 1 or 0.
			insertEngineSet.SetUInt(28675, 6, info.IsIncludeDocument ? 1 : 0);

			// The array is sized to the file count, so three files fill indexes 0 to 2 in
			// selection order.
			TalretecParameterArray arr = new TalretecParameterArray(info.FileNames.Length);
			int i = 0;
			foreach (string fileName in info.FileNames)
			{
				arr.SetString(i++, fileName);
			}
			insertEngineSet.SetItemArray(28672, arr);
			engineSet.SetItemSet(28672, insertEngineSet);
			return 1;
		}
    }

    /// <summary>
    /// Maps dialog items 0 and 1 to 28672 and 28673 as ints; these are the two items
    /// InsertPictureDlgActor zeroes before calling Modify.
    /// </summary>
    class InsertMultiPictureOptionDlgActor : HslDlgActor
    {
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			ParameterSetConverter pSetConverter = new ParameterSetConverter(0, SetId);
			pSetConverter.Add(0, ConvertType.IntValue, 28672, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);
			pSetConverter.Add(1, ConvertType.IntValue, 28673, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);
			return pSetConverter;
		}
	}

	/// <summary>
	/// Only calls the base constructor, so all behavior comes from HslDlgActor.
	/// </summary>
	class MakeAlbumDlgActor : HslDlgActor
	{
		public MakeAlbumDlgActor() : base()
		{
		}
	}

	class ImportCharactersFromPictureDlgActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			if (null == args || null == args.Command || null == args.Command.Name)
				return false;
			// Passes the command name and the SetExpansionMethod type to OcrManager.ExcuteHocr and
			// returns its result.
			return OcrManager.Instance.ExcuteHocr(HslApp.ControlEngine, OcrConversionSettingsDlg.Type.SetExpansionMethod, args.Command.Name);
		}
	}

    class ImportCharactersFromPictureActor : HslFrameActor
    {
		protected override bool OnRun(RunEventArgs args)
		{
			if (null == args || null == args.Command || null == args.Command.Name)
				return false;

			HslFrame frame = HslApp.Instance.Current;
			if (null == frame)
			{
				return false;
			}
			HslMarker marker = frame.GetMarker();
			if (null == marker)
			{
				return false;
			}
			// The bitmap handle from the marker is freed with DeleteObject after the import,
			// whether or not the import succeeded.
			IntPtr hbmp = marker.GetOriginImage();
			bool bImported = OcrManager.Instance.ImportTextFromBitmap(HslApp.ControlEngine, hbmp);
			Talretec.Controls.Native.NativeMethods.DeleteObject(hbmp);
			return bImported;
		}
	}

    class InsertScreenShotListActor : HslFrameActor
    {
		protected override bool OnRun(RunEventArgs args)
		{
			if (null == args)
				return false;

			List sender = args.Sender as List;
			if (null == sender)
				return false;

			// A SelectedIndex of -1 means no list item is selected.
			int nIndex = sender.SelectedIndex;
			if (-1 == nIndex)
				return false;

			Talretec.Controls.Image image = sender.GetItemAt(nIndex).GetImage() as Talretec.Controls.Image;
			if (null == image)
				return false;

			return InsertImage(image, ActionId, SetId);
		}

		/// <summary>
		/// Saves the image as a uniquely named temporary PNG, wraps its path in a 12292 file-list
		/// set under item 28672 of a set built with setId, executes actionId on the current frame,
		/// and deletes the file afterwards.
		/// </summary>
		public static bool InsertImage(Talretec.Controls.Image image, int actionId, int setId)
		{
			if (null == image)
				return false;

			string tempPath = Talretec.Office.Util.PathUtil.GetTempGuidFileName("png");
			if (!image.SavePng(tempPath))
				return false;

			TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet(setId);
			TalretecParameterSetModule.TalretecParameterSet paramSetDetail = new TalretecParameterSetModule.TalretecParameterSet(12292);

			TalretecParameterSetModule.TalretecParameterArray param = new TalretecParameterSetModule.TalretecParameterArray(1);

			param.SetString(0, tempPath);

			paramSetDetail.SetItemArray(28672, param);
			// 28675 is always 1 here, unlike the picture dialog, where it follows the user's
			// choice.
			paramSetDetail.SetUInt(28675, 6, 1);
			paramSet.SetItemSet(28672, paramSetDetail);

			var frame = HslApp.Instance.Current;
			if (null == frame)
				return false;

			frame.ExecuteSetAction(actionId, paramSet);

			paramSet.Dispose();
			paramSet = null;
			// The temporary PNG is deleted only after ExecuteSetAction has returned.
			Talretec.Util.PathUtil.Remove(tempPath);
			return true;
		}
	}

    class InsertScreenShotActor : HslFrameActor
    {
		protected override bool OnRun(RunEventArgs args)
		{
			if (null == args)
				return false;

			var frame = HslApp.Instance.Current;
			if (null == frame)
				return false;

			// Captures the frame window through its native implementation cast to a WPF Window;
			// the captured image is disposed once InsertImage returns.
			Talretec.Controls.Image image = Talretec.Controls.Native.CaptureWindowImpl.GetImage(
				((frame.FrameWindow.GetNativeImpl() as Talretec.Controls.Native.FrameWindowImpl)
				as System.Windows.Window), frame.FrameWindow.Engine);
			if (null != image)
			{
				bool bResult = InsertScreenShotListActor.InsertImage(image, ActionId, SetId);
				image.Dispose();
				return bResult;
			}
			return false;
		}
	}
}
