/*
 * Replaces the standard dialog popup with an OLE paste-special dialog that lists fixed formats and
 * the formats the clipboard reports. On OK it writes the chosen format and icon details into the
 * engine set, runs the paste-special action on the active frame and shows the paste smart tag. The
 * return value is 0 on every path, including cancel.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Views;
using TalretecParameterSetModule;
using TalretecBaseModule;
using HwordAppModule;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// 선택하여 붙이기 대화상자를 표시하는 액터 클래스입니다.
	/// </summary>
	class PasteSpecialDlgActor : HwordDlgActor
	{
		#region - 대화상자 표시

		/// <summary>
		/// 대화상자를 화면에 표시한다.
		/// </summary>
		/// <param name="engineSet">엔진 ParameterSet의 인스턴스</param>
		/// <returns>DiagResult</returns>
		protected override int OnPopup(ref TalretecParameterSet engineSet)
		{
			PasteSpecialOLEDlg dlgPasteSpecial = new PasteSpecialOLEDlg(HwordApp.FrameManager.CurrentFrame.GetWindowHandle(true));
			
			HwordFrame hwndFrame = HwordFrameManager.Instance.ActiveFrame;
			// The action is created before the dialog opens and is disposed on each exit path
			// below, whether or not the dialog is confirmed.
			TalretecAction aPasteSpecialTool = HwordActionManager.GetInstance().CreateAction(HwordFrameManager.Instance.ActiveFrame.Marker,
				HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(),
				HwordFrameManager.Instance.ActiveFrame.Document,
				53784);

			// The embedded-object entry goes first. Device-independent bitmap, bitmap and Unicode
			// text follow under their string-table captions, then every format the engine reports
			// on the clipboard.
			dlgPasteSpecial.AddFormat(ClipboardFormat.EmbeddedObject, 8u, "%s", true, true);
			string sFormat;
			sFormat = HwordApp.StringManager.GetString("IDS_ClipbordFormat_Dib");
			dlgPasteSpecial.AddFormat(8u, 1u, sFormat, false, false);
			sFormat = HwordApp.StringManager.GetString("IDS_ClipbordFormat_Bitmap");
			dlgPasteSpecial.AddFormat(2u, 16u, sFormat, false, false);
			sFormat = HwordApp.StringManager.GetString("IDS_ClipbordFormat_Unicode");
			dlgPasteSpecial.AddFormat(13u, 1u, sFormat, false, false);

			List<ClipboardData> clipboardDatas = HwordApp.Instance.EngineProxy.GetClipboardDatas();
			foreach (ClipboardData clipboard in clipboardDatas)
			{
				dlgPasteSpecial.AddFormat(clipboard.Cf, clipboard.Tymed, clipboard.Desc, false, false);
			}

			string sTitle;
			sTitle = HwordApp.StringManager.GetString("IDS_PasteSpecialDlg");
			if (!string.IsNullOrEmpty(sTitle))
			{
				dlgPasteSpecial.SetCaption(sTitle);
			}
			if (dlgPasteSpecial.ShowDialog())
			{
				// OK with no selected format returns without executing anything.
				if (dlgPasteSpecial.SelectedOLEInfo == null)
				{
					aPasteSpecialTool.Dispose();
					dlgPasteSpecial.Dispose();
					return 0;
				}

				engineSet.SetInt(518,
												4,
												dlgPasteSpecial.SelectedOLEInfo.ClipboardFormat);
				engineSet.SetInt(521,
												4,
												((OLEInfo)dlgPasteSpecial.SelectedOLEInfo).SelectedType);
				engineSet.SetUInt(522,
												4, 
												((OLEInfo)dlgPasteSpecial.SelectedOLEInfo).DrawAspect);
				// The icon path is written only when present; the icon size fields below are
				// written regardless.
				if (((OLEInfo)dlgPasteSpecial.SelectedOLEInfo).IconPath != null)
				{
					engineSet.SetString(523, ((OLEInfo)dlgPasteSpecial.SelectedOLEInfo).IconPath);
				}
				engineSet.SetUInt(524,
												8,
												((OLEInfo)dlgPasteSpecial.SelectedOLEInfo).IconMM);
				engineSet.SetUInt(525,
												8,
												((OLEInfo)dlgPasteSpecial.SelectedOLEInfo).IconWidth);
				engineSet.SetUInt(526,
												8,
												((OLEInfo)dlgPasteSpecial.SelectedOLEInfo).IconHeight);

				aPasteSpecialTool.Execute(engineSet);

				// 붙이기(MIME Type)
				HwordDefine.MIME_TYPE nPasteMIMEType = HwordDefine.MIME_TYPE.DOCX;	// Default
				// If the executed action left item 513 in the set, its value picks the smart tag's
				// MIME type; otherwise DOCX is used.
				if (engineSet.ItemExist(513))
				{
					nPasteMIMEType = (HwordDefine.MIME_TYPE)engineSet.GetUInt(513);
				}
				HwordSmartTagManager.Inst.Show(hwndFrame.GetWindowHandle(), nPasteMIMEType);
			}
			aPasteSpecialTool.Dispose();
			dlgPasteSpecial.Dispose();
			return 0;
		}
		#endregion
	}
}
