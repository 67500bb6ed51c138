/*
 * Fills one translation-result List from the translate manager, adding only items it does not yet
 * show. The widget's command name selects a result type number. A type marked invalid clears the
 * list. New items are appended with the translated text as caption and the TranslateData as tag.
 * Items whose ids the manager reports are colored red. The list's parent gets Visibility.MAX while
 * the list has items and Visibility.ONLY when it is empty. Progress_ValueChanged copies a progress
 * bar's value as a percentage into a label found in the current frame's workspace.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

namespace Hword.Updater.Translate
{
    class TranslateWSResultUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            List list = widget as List;
            if (list == null)
                return;

            if (list != null)
            {
                int nType = 0;

                // An unrecognized command name leaves nType at 0, the same value as the body-text
                // list.
                switch (widget.CommandRef.Name)
                {
                    case TalretecResourceKeyword.Translate.Result.LIST_BODY_TEXT:
                        nType = 0;
                        break;
                    case TalretecResourceKeyword.Translate.Result.LIST_HEADER_FOOTER:
                        nType = 1;
                        break;
                    case TalretecResourceKeyword.Translate.Result.LIST_BODY_TEXTBOX:
                        nType = 5;
                        break;
                    case TalretecResourceKeyword.Translate.Result.LIST_HEADER_TEXTBOX:
                        nType = 6;
                        break;
                    case TalretecResourceKeyword.Translate.Result.LIST_COMMENT:
                        nType = 2;
                        break;
                    case TalretecResourceKeyword.Translate.Result.LIST_FOOTNOTE:
                        nType = 4;
                        break;
                    case TalretecResourceKeyword.Translate.Result.LIST_ENDNOTE:
                        nType = 3;
                        break;
                }

                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null)
                    return;

                // Clearing the list and then marking the type valid makes the next step fetch from
                // index 0, because list.Count is now zero.
                if (frame.FrameProxy.GetTranslateManager().IsValidData(nType) == false)
                {
                    list.Clear();
                    frame.FrameProxy.GetTranslateManager().SetValidData(nType, true);
                }

                int nItemCount = frame.FrameProxy.GetTranslateManager().GetTranslateListCount(nType);
                // Only the missing tail is requested. Example: with 10 items shown and 25
                // available, GetTranslateList is asked for items starting at index 10.
                if (list.Count < nItemCount)
                {
                    List<HwordAppModule.TranslateData> pItemList = new List<HwordAppModule.TranslateData>();
                    // If this call returns false, nothing is added and the list keeps the items it
                    // already has.
                    if (frame.FrameProxy.GetTranslateManager().GetTranslateList(nType, list.Count, ref pItemList))
                    {
                        for (int i = 0; i < pItemList.Count; ++i)
                        {
                            Talretec.Controls.Data data = new Talretec.Controls.Data();
                            data.Caption = pItemList[i].strTranslatedText;
                            data.Tag = pItemList[i];
                            list.Add(data);
                        }
                    }
                    pItemList.Clear();
                }


                if (list.Count > 0)
                {
                    // Without a parent there is nothing to show, so the red marking is skipped as
                    // well.
                    if (list.Parent == null)
                        return;

                    list.Parent.Visibility = AttrType.Visibility.MAX;

                    // The returned ArrayList is used up as ids match: each matched id is removed,
                    // so the scan stops early once every reported id has been colored.
                    ArrayList pKeyList = frame.FrameProxy.GetTranslateManager().GetInvaildTranslateItems(nType);

                    if (pKeyList != null)
                    {
                        for (int i = 0; i < list.Count; ++i)
                        {
                            Talretec.Controls.Data data = list.GetItemAt(i) as Talretec.Controls.Data;

                            if (data == null)
                                continue;

                            HwordAppModule.TranslateData item = data.Tag as HwordAppModule.TranslateData;

                            // Each removal from pKeyList inside this foreach is followed at once
                            // by break, so the enumerator is not advanced after the list changes.
                            foreach (int nKey in pKeyList)
                            {
                                if (item.itemId == nKey)
                                {
                                    data.CaptionColor = Brushes.Red;
                                    pKeyList.Remove(nKey);
                                    break;
                                }
                            }

                            if (pKeyList.Count == 0)
                                break;
                        }
                    }
                }
                else
                {
                    if (list.Parent == null)
                        return;

                    list.Parent.Visibility = AttrType.Visibility.ONLY;
                }
            }
        }

        /// <summary>
        /// Acts only when the sender is a Progress and the target label exists in the current
        /// frame's workspace. The label shows Cur converted to int followed by "%".
        /// </summary>
        private void Progress_ValueChanged(object sender, System.EventArgs e)
        {
            Progress progressbar = sender as Progress;
            if (progressbar == null)
                return;

            Label label = FindControl("IDC_Label_TranslateProgress", true) as Label;

            if (label != null)
            {
                int progress = (int)progressbar.Cur;
                label.Caption = progress.ToString() + "%";
            }
        }

        /// <summary>
        /// Looks the id up through the current frame's workspace manager, also searching
        /// descendants when descendant is true.
        /// </summary>
        private static Talretec.Controls.Views.View FindControl(string id, bool descendant)
        {
            return HwordApp.FrameManager.CurrentFrame.WorkspaceManager.Find(id, descendant);
        }
    }
}
