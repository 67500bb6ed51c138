/*
 * Replaces the default popup with the OLE insert dialog. It loads the defaults of frame action
 * 54286 into a fresh engine set and passes any excluded class IDs to the dialog. After the user
 * confirms, it fills the set from the chosen object and executes the action in in-place OLE mode.
 * The method returns 0 on every path.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hword.Dlg;
using HwordAppModule;
using TalretecBaseModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class InsertFileDlgActor : HwordDlgActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            InsertOLEDlg insertOLEDlg = new InsertOLEDlg(Hword.HwordApp.FrameManager.CurrentFrame.GetWindowHandle(true));
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            TalretecAction action = activeFrame.CreateAction(54286);
            // engineSet is passed by reference and replaced here, so the set the caller passed in
            // is not used.
            engineSet = new TalretecParameterSet(0);
            action.GetDefault(engineSet);

            if(engineSet.ItemExist(28681))
            {
                var extendInfo = new TalretecParameterArray(0);
                extendInfo = engineSet.GetItemArray(28681);
                var ClassIdExcludeList = new List<Guid>();

                // Each string in the array must parse as a Guid, because new Guid throws
                // FormatException otherwise.
                for (int i = 0; i < extendInfo.GetCount(); ++i)
                {
                    string ClassIdStr = extendInfo.GetString(i);
                    ClassIdExcludeList.Add(new Guid(ClassIdStr));
                }
                insertOLEDlg.SetClassIdExclude(ClassIdExcludeList);
            }

            // 대화상자 실행
            if (insertOLEDlg.ShowDialog() == true)
            {
                // A chosen file path that DrawUtil.IsImageFilterEnabled rejects stops the insert
                // with a security error.
                if (insertOLEDlg.SelectedOLEInfo != null && DrawUtil.IsImageFilterEnabled(insertOLEDlg.SelectedOLEInfo.FilePath) == false)
                {
                    ((Talretec.Controls.Framework)HwordApp.Framework).ErrorMessageUsingKey("IDS_TALRETEC_BASE_ERROR_PREVENT_BY_SECURITY");
                    return 0;
                }

                // OLE객체를 선택하지 않으면 무시
                if (insertOLEDlg.SelectedOLEInfo == null)
                {
                    action.Dispose();
                    insertOLEDlg.Dispose();
                    engineSet.Dispose();
                    return 0;
                }

                // OLE객체를 생성
                string classId = "{" + insertOLEDlg.SelectedOLEInfo.GUID.ToString() + "}";
                // Item 28677 is removed first so that it exists only when the icon branch below
                // sets it again. The class ID gets braces added because Guid.ToString() gives
                // none.
                engineSet.RemoveItem(28677);
                engineSet.SetString(28675, classId);
                engineSet.SetUInt(28673, 6, insertOLEDlg.SelectedOLEInfo.SelectedType);
                engineSet.SetInt(28676, 4, insertOLEDlg.SelectedOLEInfo.DrawAspect);
                engineSet.SetString(28674, insertOLEDlg.SelectedOLEInfo.FilePath);
                // 아이콘일 경우 따로 설정 해준다
                if (insertOLEDlg.SelectedOLEInfo.DrawAspect == 4)
                {
                    engineSet.SetString(28677, insertOLEDlg.SelectedOLEInfo.IconPath);
                    engineSet.SetInt(28678, 4, insertOLEDlg.SelectedOLEInfo.IconMM);
                    engineSet.SetInt(28679, 4, insertOLEDlg.SelectedOLEInfo.IconWidth);
                    engineSet.SetInt(28680, 4, insertOLEDlg.SelectedOLEInfo.IconHeight);
                }


                // In-place mode starts before the action runs. It is ended afterwards only when
                // the frame no longer reports it, so an in-place session that is still active
                // keeps running.
                HwordFrameManager.Instance.ActiveFrame.StartOleInplaceMode();
                action.Execute(engineSet);
                if (!HwordFrameManager.Instance.ActiveFrame.IsOleInplaceMode())
                {
                    HwordFrameManager.Instance.ActiveFrame.EndOleInplaceMode();
                }
            }

            action.Dispose();
            insertOLEDlg.Dispose();
            engineSet.Dispose();

            return 0;
        }
        
    }
}
