/*
 * Keeps the reviewers menu in step with the marker's track-change author list. An empty list hides
 * the reviewers separator and removes a Reviewers entry. Otherwise the separator is shown and a
 * "Reviewers" command item is added for each author not already listed. Items are matched by
 * caption, so repeated updates do not add duplicates.
 */
using System;

using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Review
{
    /// <summary>
    /// 검토
    /// </summary>
    class ReviewersButtonUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame oFrame = HwordFrameManager.Instance.ActiveFrame;
            if (oFrame == null)
                return;

            if (HwordApp.Marker == null)
                return;

            MenuItemBase oMenuItem = widget as MenuItemBase;
            if (oMenuItem == null)
                return;

            Widget pSepa = oMenuItem.Find("IDC_ReviewersSeparator", true) as Widget;
            String sNames;

            sNames = HwordApp.Marker.GetTrackChangeAuthorList();
            // This assumes the marker returns a string here. Unlike AllReviewersUpdater, there is
            // no null test before Length.
            int length = sNames.Length;
            if (length == 0)
            {
                //이름이 없으면..
                if (pSepa != null)
                    pSepa.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;

                // Only one entry is removed per update: the one at the index found by command
                // name.
                MenuItemBase pFindMenu = oMenuItem.FindByCommandName("Reviewers", false) as MenuItemBase;
                if (pFindMenu != null)
                {
                    int pos = oMenuItem.FindIndexByCommandName("Reviewers");
                    oMenuItem.RemoveAt(pos);
                }
            }
            else
            {
                if (pSepa != null)
                    pSepa.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

                if (sNames.Contains(";"))
                {
                    // The last split element is skipped. For "A;;B;", this adds A, then the
                    // no-icon placeholder for the empty name, then B.
                    string[] names = sNames.Split(';');
                    for (int i = 0; i < names.Length - 1; i++)
                    {
                        // sNames is reused for each single author from this point.
                        sNames = names[i];

                        if (sNames.Length == 0)
                        {
                            // An unnamed author gets the resource caption as its item text, and
                            // that caption is also what the duplicate check looks for.
                            string sIconMsg = HwordApp.StringManager.GetString("IDS_TRACKANGE_NOICON", false);
                            if (oMenuItem.FindByCaption(sIconMsg) == null)
                                oMenuItem.Add(sIconMsg, "Reviewers");
                        }
                        else
                        {
                            if (oMenuItem.FindByCaption(sNames) == null)
                            {
                                MenuItemBase pMenu = oMenuItem.Add(sNames, "Reviewers");

                                // Only named authors added here get a text colour, taken from the
                                // marker's colour for that author.
                                ColorInfo uiClr = HwordParameterSetUtil.ToColorInfo((uint)HwordApp.Marker.GetTrackChangeAuthorColor(sNames));
                                pMenu.SetTextColor(uiClr.ArgbValue);
                            }
                        }
                    }
                }
                else
                {
                    // A single name without ';' is looked up by id rather than by caption, and is
                    // added without a colour.
                    int iIndex = oMenuItem.FindIndexById(sNames);
                    var pMenu = oMenuItem.GetAt(iIndex);
                    if (pMenu == null)
                        oMenuItem.Add(sNames, "Reviewers");
                }
            }
        }
    }
}
