/*
 * Runs the HTML save dialog and stores the chosen path under the engine set's HTML file path item,
 * prefilled with any path already stored there. The engine set is kept in EngineSet for the
 * dialog's three callbacks: two read and write the HTML page title in that set, and the third
 * reacts to the selected save type. When that type is the ETC HTML mode and the slide type is not
 * the default, it creates the SaveHtmlOptionDlg command's actor. That actor receives a
 * slide-selection set built from the frame's custom shows, the page count and previously stored
 * choices. After a confirmed dialog, the result is stored back into EngineSet.
 */
using System;
using System.IO;

using Hsl.Define;
using Hsl.Util;
using Talretec.Foundation.UI;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Hsl.Dlg;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.File
{
    class SaveAsWebDlgActor : HslDlgActor
    {
        
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            // Stored before the dialog opens because the callbacks below read and write EngineSet
            // while the dialog is up.
            EngineSet = engineSet;

            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;
            string currentFileName = "";
            if (engineSet != null && engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HwpParamHtmlFilePath))
            {
                currentFileName = engineSet.GetString((int)HDEngineSet.eHDEngineSetId.HwpParamHtmlFilePath);
            }
            

            // Unlike the other save dialogs, this call passes a zero window handle and three
            // callbacks: one for type selection and two for getting and setting the page title.
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.SaveHtml, 
                currentFileName, out fileDialogInfo, false, false, System.IntPtr.Zero, ItemSelectedDelegate, HtmlPageTitleDelegate, HtmlPageSetTitleDelegate))
            {
                if (fileDialogInfo == null) return 0;
                // Missing dialog info or an empty name returns 0 without touching the stored path.
                if (string.IsNullOrEmpty(fileDialogInfo.FileName)) return 0;

                engineSet.SetString((int)HDEngineSet.eHDEngineSetId.HwpParamHtmlFilePath, fileDialogInfo.FileName);

                return 1;
            }

            return 0;
        }

        public string HtmlPageTitleDelegate()
        {
            // Reads the title straight from the stored engine set, so a title written through the
            // setter below is what the dialog reads back.
            return EngineSet.GetString((int)HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle);
        }

        public void HtmlPageSetTitleDelegate(string title)
        {
            EngineSet.SetString((int)HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle, title);
        }

        /// <summary>
        /// Only the ETC HTML type reacts; every early return below leaves EngineSet unchanged.
        /// </summary>
        public void ItemSelectedDelegate(int type)
        {
            if (type == (int)Talretec.Office.UI.HwpOpenEngine.ModeSaveWeb.eFileHtmlETC)
            {
                HslCommand command = HslApp.CommandManager.GetCommand("SaveHtmlOptionDlg") as HslCommand;
                if (command == null)
                    return;

                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return;

                HslAppModule.HslMarker marker = frame.GetMarker();
                if (marker == null) return;

                
                Hsl.Define.HslDef.HslSlideType slideType = frame.GetWorkPageSlideType();
                // A frame whose work page uses the default slide type gets no slide-selection
                // dialog.
                if (slideType == Hsl.Define.HslDef.HslSlideType.SLIDE_DEFAULT) return;

                Talretec.Controls.IActor actor = HslApp.ActorManager.Create(command, null);
                if (actor == null) return;

                IHslActor iActor = actor as IHslActor;
                if (iActor == null)
                    return;

                // An actor whose Init fails is disposed here, since this method created it.
                if (!iActor.Init(command))
                {
                    actor.Dispose();
                    return;
                }

                int showCount = frame.GetCustomShowsCount();
                // Holds one custom show name per index, starting at 0, in the frame's order.
                TalretecParameterArray pArray = new TalretecParameterArray(showCount);
                for (int i = 0; i < showCount; i++)
                {
                    pArray.SetString(i, frame.GetCustomShowsName(i));
                }

                // The page count for the current slide type becomes the total slide number shown
                // in the dialog.
                int pageCount = marker.GetPageCount((int)slideType);

                int showSlideSel = 0;
                int showIndexSlide = 0;
                string userSlide = string.Empty;

                if (EngineSet != null)
                {
                    TalretecParameterSet oEngineShowSlideSet = EngineSet.GetItemSet((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamUserSelectSlide);
                    // Previous selections are filled only if a stored selection exists;
                    // otherwise the defaults are 0 and empty.
                    if (oEngineShowSlideSet != null)
                    {
                        showSlideSel = (int)oEngineShowSlideSet.GetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamShowSlideSel);
                        userSlide = oEngineShowSlideSet.GetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamUserSlide);
                        showIndexSlide = (int)oEngineShowSlideSet.GetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamShowIndexSlide);
                    }                    
                }

                // The dialog-side sets use HDSet IDs, and the list of custom show names is nested
                // inside the slide set.
                TalretecParameterSet oDlgShowSlideListSet = new TalretecParameterSet((int)Hsl.Define.HDSet.eHDSetId.HWPParamShowSlideList);
                oDlgShowSlideListSet.SetItemArray((int)Hsl.Define.HDSet.eHDSetId.HwpParamShowSlideList, pArray);

                TalretecParameterSet oDlgShowSlideSet = new TalretecParameterSet((int)Hsl.Define.HDSet.eHDSetId.HWPParamShowSlideSet);
                oDlgShowSlideSet.SetUInt((int)Hsl.Define.HDSet.eHDSetId.HwpParamShowSlideSel, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, showSlideSel);
                oDlgShowSlideSet.SetString((int)Hsl.Define.HDSet.eHDSetId.HwpParamUserSlide, userSlide);
                // The index flag and the total count are written as 1-byte unsigned values, while
                // the selection mode uses a 4-byte value.
                oDlgShowSlideSet.SetUInt((int)Hsl.Define.HDSet.eHDSetId.HwpParamShowIndexSlide, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, showIndexSlide);
                oDlgShowSlideSet.SetItemSet((int)Hsl.Define.HDSet.eHDSetId.eHWPParamShowSlideList, oDlgShowSlideListSet);
                oDlgShowSlideSet.SetUInt((int)Hsl.Define.HDSet.eHDSetId.eHWPParamShowTotalSlide, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, pageCount);                

                // A nonzero return from Modify counts as confirmation. Only then are the edited
                // values copied into a new engine-side set and stored under the
                // user-selected-slide item, which the next opening reads back as its starting
                // values.
                if (iActor.Modify(ref oDlgShowSlideSet) != 0)
                {
                    TalretecParameterSet oEngineSet = new TalretecParameterSet((int)Hsl.Define.HDSet.eHDSetId.HWPParamShowSlideSet);

                    // Each item is copied only when the dialog set holds it, so an absent item is
                    // left out of the stored selection rather than reset to a default.
                    if(oDlgShowSlideSet.ItemExist((int)Hsl.Define.HDSet.eHDSetId.HwpParamShowSlideSel))
                        oEngineSet.SetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamShowSlideSel, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU4, oDlgShowSlideSet.GetUInt((int)Hsl.Define.HDSet.eHDSetId.HwpParamShowSlideSel));
                    if (oDlgShowSlideSet.ItemExist((int)Hsl.Define.HDSet.eHDSetId.HwpParamUserSlide))
                        oEngineSet.SetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamUserSlide, oDlgShowSlideSet.GetString((int)Hsl.Define.HDSet.eHDSetId.HwpParamUserSlide));                    
                    if (oDlgShowSlideSet.ItemExist((int)Hsl.Define.HDSet.eHDSetId.HwpParamShowIndexSlide))
                        oEngineSet.SetUInt((int)HDEngineSet.eHDEngineSetId.HwpParamShowIndexSlide, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, oDlgShowSlideSet.GetUInt((int)HDSet.eHDSetId.HwpParamShowIndexSlide));
                    if (oDlgShowSlideSet.ItemExist((int)Hsl.Define.HDSet.eHDSetId.eHWPParamShowTotalSlide))
                        oEngineSet.SetUInt((int)HDEngineSet.eHDEngineSetId.HwpParamShowTotalSlide, (int)TalretecParameterSet.eTalretecValType.eTalretecValueU1, oDlgShowSlideSet.GetUInt((int)HDSet.eHDSetId.eHWPParamShowTotalSlide));

                    EngineSet.SetItemSet((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamUserSelectSlide, oEngineSet);
                    oDlgShowSlideListSet.Dispose();
                    oEngineSet.Dispose();
                    oDlgShowSlideSet.Dispose();
                }
                else
                {
                    oDlgShowSlideListSet.Dispose();
                    oDlgShowSlideSet.Dispose();
                    // The cancel path disposes the actor and returns early; the confirm path
                    // disposes it after the sub-sets.
                    actor.Dispose();
                    return;
                }
                actor.Dispose();
            }            
        }
    }
}
