/*
 * Keeps the format-related ribbon and toolbar widgets in step with the current frame: enabled and
 * checked states, list contents and selection, combo text and items, visibility, and button
 * captions. Any updater that needs document state reads HslApp.Instance.Current at call time and
 * falls back to false, -1, 0 or no change when there is no frame or UI helper, so no frame
 * reference is kept between calls. The theme font panel rebuilds its grouped lists only when
 * schemes reload or the widget manager does not report the widget for the ThemeFont type, and then
 * restores the selection. The effect and background lists only answer the count, group and
 * selection hooks of their list base class. Checkable updaters share small base classes that store
 * one action id and ask the frame whether that action is checked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Office.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Format
{
    /// <summary>
    /// 디자인 글꼴 버튼을 갱신합니다.
    /// designfontbutton
    /// </summary>
    class ThemeFontButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Gives false if the base check fails or there is no current frame, so a missing frame
        /// never reaches IsEnabledAction. Otherwise the frame's answer for this fixed action id is
        /// the result.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(33955, true);
        }

        /// <summary>
        /// A fixed name returned through the base class hook; the other button updaters in this
        /// file follow the same pattern with their own names.
        /// </summary>
        protected override string GetDRMCommandName()
        {
            return "ThemeFontButton";
        }
    };

    /// <summary>
    /// Fills a Linear panel with one or two Expander groups. Each group holds a List of blank
    /// owner-drawn images whose pictures are requested later through Image_RequestSource. The user
    /// group comes first when it exists, so group index 0 means the user group when there are user
    /// schemes and the default group otherwise.
    /// </summary>
    class ThemeFontLinearUpdater : HslOwnerDrawUpdater
    {
        /// <summary>
        /// Both generated lists get this column count, so the scheme previews stack in one column.
        /// </summary>
        private const int m_ColCount = 1;

        public ThemeFontLinearUpdater()
        {
            // Every placeholder image made in RearrangeControl uses this size: 228 by 58 for each
            // scheme preview.
            ImageWidth = 228;
            ImageHeight = 58;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            Linear linear = widget as Linear;
            if (linear == null)
                return;

            // Clears the selection in every group first, so no stale highlight is left if the
            // helper later reports no current theme font. The cast assumes every child is an
            // Expander, as RearrangeControl builds it; a child of another type would throw
            // InvalidCastException.
            foreach (Widget widget2 in ((Panel)linear).Children)
            {
                List list = ((Expander)widget2).Child as List;
                if (list != null)
                    list.SelectedIndex = -1;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // CreateFontList runs on every update, before LoadFontSchemes is asked whether the
            // schemes changed.
            frame.CreateFontList();

            // The panel is rebuilt in two cases. The first is when LoadFontSchemes returns true;
            // the manager's ThemeFont controls are cleared before the rebuild. The second is when
            // the manager does not report this widget under ThemeFont. Otherwise the existing
            // groups stay and only the selection below changes.
            bool needsRearrange = false;
            if (uiHelper.LoadFontSchemes())
            {
                HslUpdateWidgetManager.Instance.ClearCtrl(HslUpdateWidgetManager.CtrlType.ThemeFont);
                needsRearrange = true;
            }
            else
            {
                if (!HslUpdateWidgetManager.Instance.IsContainCtrl(widget, HslUpdateWidgetManager.CtrlType.ThemeFont))
                    needsRearrange = true;
            }
            if (needsRearrange)
                RearrangeControl(linear);

            // GetThemeFontIndex fills both indexes by reference. The group index counts children
            // in the order RearrangeControl added them. With user schemes present, group 1 is the
            // default group; with none, group 0 is the default group. If it returns false, every
            // list stays unselected from the loop above.
            int groupIndex = -1;
            int index = -1;
            if ((uiHelper.GetThemeFontIndex(ref groupIndex, ref index)))
            {
                // If the child at that position is not an Expander, or its child is not a List,
                // the method stops with nothing selected.
                Expander expander = ((Panel)linear).GetAt(groupIndex) as Expander;
                if (expander == null)
                    return;
                List list = expander.Child as List;
                if (list == null)
                    return;

                list.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Clears the panel before checking frame and helper, so a missing frame leaves the Linear
        /// empty rather than stale. For example, with userCount 2 and defaultCount 5 the panel ends
        /// up with two expanders: the list with Id "0" has 2 items and the list with Id "1" has 5.
        /// With userCount 0 there is only the default expander, and its list has Id "0".
        /// </summary>
        private void RearrangeControl(Linear linear)
        {
            linear.Clear();

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // Argument 1 gives the count for the user group and 0 the count for the default group,
            // matching the captions assigned below.
            int userCount = uiHelper.GetFontSchemeCount(1);
            int defaultCount = uiHelper.GetFontSchemeCount(0);

            // This is the position each expander will take in the Linear. It is written into the
            // List Id and into every item's drawing info, and it advances only after the user
            // group is added.
            int groupIndex = 0;

            if (userCount > 0)
            {
                Expander userExpander = Expander.Create(HslApp.ControlEngine);
                userExpander.Caption = HslApp.StringManager.GetString("IDS_UserDesignFile");
                userExpander.ContainerType = ContainerType.Submenu;

                List userList = Talretec.Controls.Widgets.List.Create(HslApp.ControlEngine, null);
                // The Id holds the group position as a string; ThemeFontList_ExecuteContextMenu
                // compares it with "0".
                userList.Id = groupIndex.ToString();
                userList.CommandRef = HslApp.CommandManager.GetCommand("ThemeFontList");
                userList.ColCount = m_ColCount;
                userList.Style = ListItemStyle.IconTextDesc;
                userList.ExecuteContextMenu += new System.EventHandler(ThemeFontList_ExecuteContextMenu);
                userList.ContainerType = ContainerType.Submenu;

                for (int index = 0; index < userCount; index++)
                {
                    // Items have no caption. The picture is a null image of ImageWidth by
                    // ImageHeight, and its Tag carries the group index, the item and the Linear
                    // for the owner-draw code that fills it in.
                    Data item = new Data();
                    item.Caption = "";

                    item.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                    item.Image.Tag = new HslOwnerDrawUpdater.HslOwnerDrawingInfo(groupIndex, item, 0, linear);
                    // The image is drawn lazily: this updater's Image_RequestSource is called when
                    // the image raises RequestSource.
                    item.Image.RequestSource += new System.Windows.RoutedEventHandler(this.Image_RequestSource);
                    userList.Add(item);
                }

                userExpander.Child = userList;

                ((Panel)linear).Add(userExpander);

                ++groupIndex;
            }

            // The default group is added unconditionally, so a defaultCount of 0 still produces an
            // expander with an empty list.
            Expander defaultExpander = Expander.Create(HslApp.ControlEngine);
            defaultExpander.Caption = HslApp.StringManager.GetString("IDS_DefaultDesignFile");
            defaultExpander.ContainerType = ContainerType.Submenu;

            List defaultList = Talretec.Controls.Widgets.List.Create(HslApp.ControlEngine, null);
            defaultList.Id = groupIndex.ToString();
            defaultList.CommandRef = HslApp.CommandManager.GetCommand("ThemeFontList");
            defaultList.ColCount = m_ColCount;
            defaultList.Style = ListItemStyle.IconTextDesc;
            defaultList.ExecuteContextMenu += new System.EventHandler(ThemeFontList_ExecuteContextMenu);
            defaultList.ContainerType = ContainerType.Submenu;

            for (int index = 0; index < defaultCount; index++)
            {
                Data item = new Data();
                item.Caption = "";

                item.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                item.Image.Tag = new HslOwnerDrawUpdater.HslOwnerDrawingInfo(groupIndex, item, 0, linear);
                item.Image.RequestSource += new System.Windows.RoutedEventHandler(this.Image_RequestSource);
                defaultList.Add(item);
            }

            defaultExpander.Child = defaultList;

            ((Panel)linear).Add(defaultExpander);
        }

        /// <summary>
        /// Picks the context menu resource from the work page's slide type. For a slide page,
        /// layout or master, more than one slide master selects the "Master" variant. For example,
        /// a slide page with 2 masters opens IDC_DesignFontMasterPageMenu, and with 1 master it
        /// opens IDC_DesignFontPageMenu. Slide types not listed return without opening anything.
        /// </summary>
        private void ThemeFontList_ExecuteContextMenu(object sender, System.EventArgs e)
        {
            Widget widget = sender as Widget;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            List list = widget as List;
            if (list == null)
                return;

            string iConresID;

            switch (frame.GetWorkPageSlideType())
            {
                case HslDef.HslSlideType.HslSlidePage:
                    {
                        if (frame.GetSlideMasterCount() > 1)
                        {
                            iConresID = "IDC_DesignFontMasterPageMenu";
                            break;
                        }

                        iConresID = "IDC_DesignFontPageMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslSlideLayout:
                case HslDef.HslSlideType.HslSlideMaster:
                    {
                        if (frame.GetSlideMasterCount() > 1)
                        {
                            iConresID = "IDC_DesignFontMasterLayoutMenu";
                            break;
                        }

                        iConresID = "IDC_DesignFontMasterMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslSlideNote:
                    {
                        iConresID = "IDC_DesignFontNoteMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslNoteMaster:
                    {
                        iConresID = "IDC_DesignFontNoteMasterMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslHandoutMaster:
                    {
                        iConresID = "IDC_DesignFontHandoutMenu";
                        break;
                    }
                default:
                    return;
            }

            // Edit and Remove are added only for the list with Id "0" when the Linear has more
            // than one group. That happens only when the user group exists. When only the default
            // group exists, its list also has Id "0", but Count is 1, so it gets the plain menu.
            if (list.Id == "0")
            {
                // The List's parent is its Expander, and the Expander's parent is the Linear, as
                // RearrangeControl nests them.
                Linear parent = list.Parent.Parent as Linear;
                if (parent != null && parent.Count > 1)
                {
                    // A missing or empty caption skips that item. The added entries carry the
                    // command names "EditFont" and "RemoveFont".
                    string editCaption = HslApp.StringManager.GetString("IDS_Edit");
                    string removeCaption = HslApp.StringManager.GetString("IDS_Remove");
                    Talretec.Controls.Views.ContextMenu contextmenu = HslApp.ContextMenuManager.Load(iConresID, false);
                    if (!string.IsNullOrEmpty(editCaption))
                        contextmenu.Add(editCaption, "EditFont", null);
                    if (!string.IsNullOrEmpty(removeCaption))
                        contextmenu.Add(removeCaption, "RemoveFont", null);

                    HslApp.ContextMenuManager.Open(contextmenu, widget, widget);

                    return;
                }
            }

            // Every other case opens the menu straight from the resource id, with no extra items.
            HslApp.ContextMenuManager.Open(iConresID, widget, widget, false);
        }
    }

    class ThemeEffectButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // Same enable pattern as the font button, with its own action id.
            return frame.IsEnabledAction(33954, true);
        }

        protected override string GetDRMCommandName()
        {
            return "ThemeEffectButton";
        }
    };

    /// <summary>
    /// Supplies the hooks of its list base class for one group of format schemes shown four per
    /// row.
    /// </summary>
    class ThemeEffectListUpdater : HslListOwnerDrawUpdater
    {
        private const int m_ColCount = 4;

        public ThemeEffectListUpdater()
        {
            ImageWidth = 83;
            ImageHeight = 83;

            // Only this updater in the file sets ApplyDPI; the background list keeps the base
            // default.
            ApplyDPI = true;
        }

        /// <summary>
        /// Clears the list whenever its size differs from the helper's default-group scheme count.
        /// For example, a list holding 8 items while the helper reports 10 is cleared. With no
        /// frame or helper, the list is left as is.
        /// </summary>
        protected override void OnCheckItemCount(List list)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            int count = list.Count;
            if (uiHelper.GetFormatSchemeCount(0) != count)
                list.Clear();
        }

        /// <summary>
        /// Resets the selection, loads the format schemes, then attaches the context menu handler
        /// and sets the submenu container type.
        /// </summary>
        protected override void OnInitList(List list)
        {
            list.SelectedIndex = -1;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            uiHelper.LoadFormatSchemes();
            list.ExecuteContextMenu += new System.EventHandler(this.ThemeEffectList_ExecuteContextMenu);
            list.ContainerType = ContainerType.Submenu;
        }

        /// <summary>
        /// Returns 0 items when there is no frame or helper, otherwise the count from argument 0,
        /// which is the same value OnCheckItemCount compares against.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return 0;

            return uiHelper.GetFormatSchemeCount(0);
        }

        /// <summary>
        /// There is a single group, so every id maps to group 0.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        /// <summary>
        /// Only the item index from GetThemeEffectIndex is used; the group index is ignored because
        /// the list has one group. -1 means no selection, including when there is no frame or
        /// helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            int groupIndex = -1;
            int index = -1;
            if (uiHelper.GetThemeEffectIndex(ref groupIndex, ref index))
                return index;
            return -1;
        }

        /// <summary>
        /// Uses the same slide-type mapping as the font list but with the Effect resource ids, and
        /// adds no Edit or Remove items. The sender only has to be a List; it is passed on as both
        /// target and owner.
        /// </summary>
        private void ThemeEffectList_ExecuteContextMenu(object sender, System.EventArgs e)
        {
            Widget widget = sender as Widget;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            if (widget as List == null)
                return;

            string iConresID;

            switch (frame.GetWorkPageSlideType())
            {
                case HslDef.HslSlideType.HslSlidePage:
                    {
                        if (frame.GetSlideMasterCount() > 1)
                        {
                            iConresID = "IDC_DesignEffectMasterPageMenu";
                            break;
                        }

                        iConresID = "IDC_DesignEffectPageMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslSlideLayout:
                case HslDef.HslSlideType.HslSlideMaster:
                    {
                        if (frame.GetSlideMasterCount() > 1)
                        {
                            iConresID = "IDC_DesignEffectMasterLayoutMenu";
                            break;
                        }

                        iConresID = "IDC_DesignEffectMasterMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslSlideNote:
                    {
                        iConresID = "IDC_DesignEffectNoteMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslNoteMaster:
                    {
                        iConresID = "IDC_DesignEffectNoteMasterMenu";
                        break;
                    }
                case HslDef.HslSlideType.HslHandoutMaster:
                    {
                        iConresID = "IDC_DesignEffectHandoutMasterMenu";
                        break;
                    }
                default:
                    return;
            }

            HslApp.ContextMenuManager.Open(iConresID, widget, widget, false);
        }
    };

    // -------------------------------------------------------------------------------
    class ThemeBackgroundButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(34071, true);
        }

        protected override string GetDRMCommandName()
        {
            return "ThemeBackgroundButton";
        }
    };

    /// <summary>
    /// A fixed twelve-item list of 72 by 54 previews; only the selection comes from the document.
    /// </summary>
    class ThemeBackgroundListUpdater : HslListOwnerDrawUpdater
    {
        public ThemeBackgroundListUpdater()
        {
            ImageWidth = 72;
            ImageHeight = 54;
        }

        protected override int OnGetItemCount(string id)
        {
            // The count is constant for every id and is not read from the helper.
            return 12;
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            // The helper's background style index is passed through unchanged as the selected
            // item.
            return uiHelper.GetBackgroundStyleIndex();
        }
    };

    /// <summary>
    /// This and the other empty updaters below add nothing; all their behavior comes from their
    /// base class.
    /// </summary>
    class BackgroundDlgUpdater : HslUpdater
    {
    };

    class OriginSlideBackgroundUpdater : HslUpdater
    {
    };

    class HideBackgroundGraphicsUpdater : HslCheckableUpdater
    {
    }

    // -------------------------------------------------------------------------------
    class SlideSizeButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // Same enable pattern as the other buttons, with its own action id.
            return frame.IsEnabledAction(33043, true);
        }

        protected override string GetDRMCommandName()
        {
            return "SlideSizeButton";
        }
    };

    /// <summary>
    /// The three slide-size updaters differ only in the action id they check. Each reports false
    /// when there is no frame.
    /// </summary>
    class SlideSize43Updater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(32789);
        }
    };

    class SlideSize169Updater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(32790);
        }
    };

    class SlideSizeWideScreenUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(32791);
        }
    };

    // -------------------------------------------------------------------------------
    class PageSetupDlgUpdater : HslUpdater
    {
    }

    // -------------------------------------------------------------------------------
    class FontDlgUpdater : HslUpdater
    {
    }

    class FontNameComboUpdater : HslUpdater
    {
        private const int safeFontImageIndex = 6;
        private const int nonSafeFontImageIndex = 13;

        /// <summary>
        /// While the drop-down is open, the text the user is browsing is kept. Otherwise the text
        /// is overwritten with the helper's current font face name. The type icon is then refreshed
        /// from whichever name is shown. For example, with the list open on "Arial", the icon is
        /// computed for "Arial" even if the selection uses another face.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            FontNameCombo fontNameCombo = widget as FontNameCombo;
            if (fontNameCombo == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            HslTextFontHelper textFontHelper = frame.GetTextFontHelper();
            if (textFontHelper == null)
                return;

            string fontName = fontNameCombo.Text;
            if (!fontNameCombo.IsDropDownOpen)
            {
                fontName = uiHelper.GetCurrentFontFaceName();
                fontNameCombo.Text = fontName;
            }

            fontNameCombo.SetTypeIcon(textFontHelper.GetFontImageIndex(fontName, textFontHelper.IsSafeFont(fontName)));
        }
    }

    class FontSizeComboUpdater : HslUpdater
    {
        /// <summary>
        /// Remembers the face name the current size items were built for, per instance, so the list
        /// is rebuilt only when the face changes.
        /// </summary>
        private string m_FontFaceName = string.Empty;

        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            SpinCombo spinCombo = widget as SpinCombo;
            if (spinCombo == null)
                return;

            HslMarker marker = frame.GetMarker();
            if (marker == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // The face name comes from the marker, while the sizes for that face come from the UI
            // helper.
            string fontFaceName = marker.GetCurrentFontFaceName();

            bool needRefresh = false;

            // A rebuild happens when the combo is empty or the face changed to a non-empty name.
            // An empty or null face name never triggers a rebuild on its own, so the previous
            // sizes stay.
            if (spinCombo.ItemsCount == 0)
            {
                needRefresh = true;
            }
            else if (!string.IsNullOrEmpty(fontFaceName) && m_FontFaceName != fontFaceName)
            {
                needRefresh = true;
            }

            if (needRefresh)
            {
                // If the helper gives null or an empty list, the old items are kept, but
                // m_FontFaceName is still updated. That face is then not retried until the combo
                // empties or the face changes.
                List<int> fontSizes = uiHelper.GetFontSizes(fontFaceName);
                if (fontSizes != null && fontSizes.Count > 0)
                {
                    spinCombo.ClearItems();

                    foreach (int fontSize in fontSizes)
                        spinCombo.AddItem(new Data(string.Format("{0}", fontSize), null, (double)Talretec.Office.Util.UnitConverter.PtToLogical(fontSize, 914400)));
                }

                m_FontFaceName = fontFaceName;
            }

            // When the pair's Key is false, Cur is left untouched and the combo is only marked
            // IsDontCare.
            KeyValuePair<bool, float> value = uiHelper.GetValue(ActionId);
            if (value.Key)
            {
                spinCombo.Cur = value.Value;
            }
            else
            {
                spinCombo.IsDontCare = true;
            }
        }
    }

    /// <summary>
    /// Inherits the whole combo behavior, including its own separate face name cache.
    /// </summary>
    class FontSizeComboToolbarUpdater : FontSizeComboUpdater
    {
    }

    class DecreaseSpacingUpdater : HslUpdater
    {
    }

    class IncreaseSpacingUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 영문 모두 대문자 갱신
    /// allupcase
    /// </summary>
    class AllUpperCaseUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 영문 모두 소문자 갱신
    /// alllowcase
    /// </summary>
    class AllLowerCaseUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 대/소문자 바꾸기 갱신
    /// switchcase
    /// </summary>
    class SwitchCaseUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 각 단어의 첫 글자를 대문자로  갱신
    /// titlecase
    /// </summary>
    class TitleCaseUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 문장의 첫 글자를 대문자로 갱신
    /// sentencecase
    /// </summary>
    class SentenceCaseUpdater : HslUpdater
    {
    }

    /// <summary>
    /// 첫 단어의 첫 글자만 대문자로 갱신
    /// sentencecaseonly
    /// </summary>
    class SentenceCaseOnlyUpdater : HslUpdater
    {
    }

    class ChangeTextButtonUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Runs the base first, so the option check below has the final say on Visibility.
            base.OnVisible(widget);
            // Under the TalroTo option this button is hidden, while ConvertCaseDlgUpdater shows
            // its own widget under the same option.
            if (widget.Engine.Framework.IsOption("TalroTo"))
                widget.Visibility = AttrType.Visibility.Hidden;
            else
                widget.Visibility = AttrType.Visibility.Visible;
        }

        protected override string GetDRMCommandName()
        {
            return "ChangeTextButton";
        }
    }

    class ConvertCaseDlgUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Calls the base first; the branches below then overwrite Visibility in every case.
            base.OnVisible(widget);
            //overriding base method - to consider 대소문자바꾸기 correctly 
            if (( widget.Engine.Framework.IsOption("TalroTo")))
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                // Without TalroTo, the widget is shown only when its parent button has the
                // IDS_ChangeText caption. Any other parent, or none, hides it.
                Talretec.Controls.Widgets.Button btnWidget = widget.Parent as Talretec.Controls.Widgets.Button;
                if (btnWidget == null)
                {
                    widget.Visibility = AttrType.Visibility.Hidden;
                }
                else
                {
                    //display properly 
                    if (btnWidget.Caption.CompareTo(HslApp.StringManager.GetString("IDS_ChangeText")) == 0)
                        widget.Visibility = AttrType.Visibility.Visible;
                    else
                        widget.Visibility = AttrType.Visibility.Hidden;
                }
            }
        }
    }

    /// <summary>
    /// Stores one action id from the subclass constructor. The checked state is the frame's
    /// IsCheckedAction for that id, and false when there is no frame.
    /// </summary>
    class FontStyleBaseUpdater : HslCheckableUpdater
    {
        private int m_ActionID;

        public FontStyleBaseUpdater(int actionID)
        {
            m_ActionID = actionID;
        }

        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(m_ActionID);
        }
    }

    /// <summary>
    /// This and the following style updaters only fix the action id passed to the base.
    /// </summary>
    class BoldUpdater : FontStyleBaseUpdater
    {
        public BoldUpdater()
            : base(33814)
        {
        }
    }

    class ItalicUpdater : FontStyleBaseUpdater
    {
        public ItalicUpdater()
            : base(33815)
        {
        }
    }

    class UnderlineUpdater : FontStyleBaseUpdater
    {
        public UnderlineUpdater()
            : base(33816)
        {
        }
    }

    class StrikeOutUpdater : FontStyleBaseUpdater
    {
        public StrikeOutUpdater()
            : base(33818)
        {
        }

        /// <summary>
        /// While the helper reports a selected chart form (anything but -1), the widget is disabled
        /// and the base update is skipped, so its checked state is not refreshed. A missing frame
        /// or helper also returns before the base update and leaves the widget unchanged.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (uiHelper.GetSelectedChartForm() != -1)
            {
                widget.IsEnabled = false;
                return;
            }
            base.OnUpdate(widget, flag);
        }
    }

    class TextShadowUpdater : FontStyleBaseUpdater
    {
        public TextShadowUpdater()
            : base(33817)
        {
        }
    }

    class TextEmbossUpdater : FontStyleBaseUpdater
    {
        public TextEmbossUpdater()
            : base(33819)
        {
        }
    }

    class SetKumimojiUpdater : FontStyleBaseUpdater
    {
        public SetKumimojiUpdater()
            : base(33912)
        {
        }

        /// <summary>
        /// Same rule as StrikeOutUpdater: a selected chart form disables the widget and skips the
        /// base update.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (uiHelper.GetSelectedChartForm() != -1)
            {
                widget.IsEnabled = false;
                return;
            }
            base.OnUpdate(widget, flag);
        }
    }

    class FontChangerDlgUpdater : HslUpdater
    {
    }

    class ParaDlgUpdater : HslUpdater
    {
    }

    /// <summary>
    /// Same shape as FontStyleBaseUpdater: one stored action id whose checked state is read from
    /// the frame.
    /// </summary>
    class TextAlignHorzBaseUpdater : HslCheckableUpdater
    {
        int m_ActionID;
        public TextAlignHorzBaseUpdater(int actionID)
        {
            m_ActionID = actionID;
        }

        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(m_ActionID);
        }
    }

    /// <summary>
    /// The horizontal alignment subclasses only choose the action id.
    /// </summary>
    class ParaLeftUpdater : TextAlignHorzBaseUpdater
    {
        public ParaLeftUpdater()
            : base(33798)
        {
        }
    }

    class ParaCenterUpdater : TextAlignHorzBaseUpdater
    {
        public ParaCenterUpdater()
            : base(33799)
        {
        }
    }

    class ParaRightUpdater : TextAlignHorzBaseUpdater
    {
        public ParaRightUpdater()
            : base(33800)
        {
        }
    }

    class ParaBothUpdater : TextAlignHorzBaseUpdater
    {
        public ParaBothUpdater()
            : base(33801)
        {
        }
    }

    class ParaDistributionUpdater : TextAlignHorzBaseUpdater
    {
        public ParaDistributionUpdater()
            : base(33802)
        {
        }
    }

    partial class TextAlignVertBaseUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// The action id checked on the frame, and the anchor-center value the helper must report
        /// for the button to show as checked.
        /// </summary>
        int m_ActionID;
        bool m_IsVertCenter;

        public TextAlignVertBaseUpdater(int actionID, bool isVertCenter)
        {
            m_ActionID = actionID;
            m_IsVertCenter = isVertCenter;
        }

        /// <summary>
        /// The base update runs first. Then, for Button widgets only, the image, caption and
        /// description hooks run in that order. Other widget types get only the base update.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button == null)
                return;

            OnChangeImage(button);
            OnChangeCaption(button);
            ChangeDesc(button);
        }

        /// <summary>
        /// Checked requires the action to be checked and the helper's anchor-center flag to equal
        /// m_IsVertCenter. Both subclasses pass false, so an action that is checked while
        /// anchor-center reports true still shows as unchecked.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            return frame.IsCheckedAction(m_ActionID) && m_IsVertCenter == uiHelper.IsCheckedTextVAlignAnchorCenter();
        }

        /// <summary>
        /// Casts the helper's integer to the enum. It falls back to TextVerticalNone without a
        /// frame or helper, so subclasses then use their horizontal images and captions.
        /// </summary>
        protected HslDef.TextVerticalType GetTextDirection()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return HslDef.TextVerticalType.TextVerticalNone;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return HslDef.TextVerticalType.TextVerticalNone;

            return (HslDef.TextVerticalType)(uiHelper.GetTextDirection());
        }

        /// <summary>
        /// The default image and caption hooks leave the button unchanged.
        /// </summary>
        protected virtual void OnChangeImage(Talretec.Controls.Widgets.Button button)
        {
        }

        protected virtual void OnChangeCaption(Talretec.Controls.Widgets.Button button)
        {
        }

        /// <summary>
        /// An empty result makes ChangeDesc keep the button's existing tooltip; the same holds for
        /// GetHelpTooltipDesc and Desc.
        /// </summary>
        protected virtual string GetHelpTooltipCaption(Talretec.Controls.Widgets.Button button)
        {
            return "";
        }

        /// <summary>
        /// Puts the help text for the current text direction on the button: the tooltip caption
        /// and the description. An empty text from the subclass leaves the button's own.
        /// </summary>
        protected void ChangeDesc(Talretec.Controls.Widgets.Button button)
        {
            string caption = GetHelpTooltipCaption(button);
            if (!string.IsNullOrEmpty(caption))
            {
                button.ToolTip = caption;
            }

            string desc = GetHelpTooltipDesc(button);
            if (!string.IsNullOrEmpty(desc))
            {
                button.Desc = desc;
            }
        }


        protected virtual string GetHelpTooltipDesc(Talretec.Controls.Widgets.Button button)
        {
            return "";
        }
    }

    /// <summary>
    /// With TextVerticalNone, the button shows the top-alignment image and captions. Any other
    /// direction swaps in the left-alignment image and captions. Each hook calls GetTextDirection
    /// again, so one OnUpdate asks the helper four times.
    /// </summary>
    class ParaTopUpdater : TextAlignVertBaseUpdater
    {
        public ParaTopUpdater()
            : base(33803, false)
        {
        }

        protected override void OnChangeImage(Talretec.Controls.Widgets.Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                button.Image = HslApp.ImageManager.GetImage("sm_paratop.xaml");
            else
                button.Image = HslApp.ImageManager.GetImage("sm_cellalignlefttop.xaml");
        }

        protected override void OnChangeCaption(Talretec.Controls.Widgets.Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                button.Caption = HslApp.StringManager.GetString("IDS_ParaTop");
            else
                button.Caption = HslApp.StringManager.GetString("IDS_Left");
        }

        protected override string GetHelpTooltipCaption(Talretec.Controls.Widgets.Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                return HslApp.StringManager.GetString("IDS_ParaTop");
            else
                return HslApp.StringManager.GetString("IDS_Left");
        }

        /// <summary>
        /// The description lookups pass ContainerType.Submenu to GetString, while the caption
        /// lookups do not.
        /// </summary>
        protected override string GetHelpTooltipDesc(Talretec.Controls.Widgets.Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                return HslApp.StringManager.GetString("IDS_ParaTop_Desc", ContainerType.Submenu);
            else
                return HslApp.StringManager.GetString("IDS_ParaLeft_Desc", ContainerType.Submenu);
        }
    }

    /// <summary>
    /// Mirrors ParaTopUpdater: middle-alignment resources for TextVerticalNone, and
    /// centre-alignment resources for any other direction.
    /// </summary>
    class ParaMiddleUpdater : TextAlignVertBaseUpdater
    {
        public ParaMiddleUpdater()
            : base(33804, false)
        {
        }

        protected override void OnChangeImage(Talretec.Controls.Widgets.Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                button.Image = HslApp.ImageManager.GetImage("sm_paramiddle.xaml");
            else
                button.Image = HslApp.ImageManager.GetImage("sm_cellaligncentertop.xaml");
        }

        protected override void OnChangeCaption(Talretec.Controls.Widgets.Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                button.Caption = HslApp.StringManager.GetString("IDS_ParaMiddle");
            else
                button.Caption = HslApp.StringManager.GetString("IDS_Center");
        }

        protected override string GetHelpTooltipCaption(Talretec.Controls.Widgets.Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                return HslApp.StringManager.GetString("IDS_ParaMiddle");
            else
                return HslApp.StringManager.GetString("IDS_Center");
        }

        protected override string GetHelpTooltipDesc(Talretec.Controls.Widgets.Button button)
        {
            // As in ParaTopUpdater, only the description strings are looked up with
            // ContainerType.Submenu.
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalNone)
                return HslApp.StringManager.GetString("IDS_ParaMiddle_Desc", ContainerType.Submenu);
            else
                return HslApp.StringManager.GetString("IDS_ParaCenter_Desc", ContainerType.Submenu);
        }
    }
}
