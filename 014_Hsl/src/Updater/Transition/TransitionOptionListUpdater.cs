/*
 * Fills a list widget with the selectable options of the current frame's transition and selects
 * the option that matches the frame's current direction. OnUpdate clears the list and then routes
 * the transition ID either to DefaultTransitionOption or to ExceptionTransitionOption.
 * DefaultTransitionOption builds numbered or per-attribute entries according to the frame's
 * attribute type. ExceptionTransitionOption merges related transition IDs into one combined list
 * and computes the selection from fixed offsets. Per-attribute entries come from AddListItem,
 * which queries the frame for each attribute and labels it through GetDirectionResName and
 * GetDirectionImage. A result of -1 leaves the widget's selection unchanged.
 */
using System.Collections.Generic;
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using Talretec.Controls;
using Hsl.Updater.Animation;

namespace Hsl.Updater.Transition
{
    class TransitionOptionListUpdater : HslUpdater
    {
        /// <summary>
        /// Attribute values that GetDirectionResName switches on. Members count up by one from
        /// dir_left = 1, so dir_in is 9, ori_horz 11, img_color 13, rot_cw 16, curtain_center_red
        /// 18, character_balloon 25, scaleup_cw 29, pivotin_leftup 33, soft_right 41, ripple_center
        /// 45 and SubTypeEnd 50. GetDirectionImage switches on the same raw numbers. Reordering or
        /// inserting a member shifts every later value and breaks the pairing between labels and
        /// images.
        /// </summary>
        enum AttributeSubType
        {
            att_none = 0,

            dir_left = 1,
            dir_right,
            dir_up,
            dir_down,
            dir_leftdown,
            dir_leftup,
            dir_rightdown,
            dir_rightup,
            dir_in,
            dir_out,
            ori_horz,
            ori_vert,
            img_color,
            img_sepia,
            img_gray,
            rot_cw,
            rot_ccw,

            /// <summary>
            /// Curtain values run from 18 to 24. GetDirectionImage has images for 18 to 23 under
            /// transition 4114 but no branch for curtain_kabuki (24).
            /// </summary>
            curtain_center_red,
            curtain_left_red,
            curtain_down_red,
            curtain_center_purple,
            curtain_left_purple,
            curtain_down_purple,
            curtain_kabuki,

            /// <summary>
            /// Values 25 to 28 have labels in GetDirectionResName, but no attribute branch in
            /// GetDirectionImage tests for them.
            /// </summary>
            character_balloon,
            character_crab,
            character_bird,
            character_rikishi,

            /// <summary>
            /// Values 29 to 32. Under transition 4098, GetDirectionImage gives 29 and 32 the
            /// rotation images and gives 30 and 31 the out and in arrow images.
            /// </summary>
            scaleup_cw,
            scaleup_out,
            scaledown_in,
            scaleup_ccw,

            /// <summary>
            /// Values 33 to 40 match, in this order, the eight pivot images under transition 4100:
            /// four inward, then four outward.
            /// </summary>
            pivotin_leftup,
            pivotin_leftdown,
            pivotin_rightup,
            pivotin_rightdown,
            pivotout_leftup,
            pivotout_leftdown,
            pivotout_rightup,
            pivotout_rightdown,

            /// <summary>
            /// Values 41 to 44, which GetDirectionImage images under transition 4141.
            /// </summary>
            soft_right,
            soft_left,
            black_right,
            black_left,

            /// <summary>
            /// Values 45 to 49, which GetDirectionImage images under transition 4142.
            /// </summary>
            ripple_center,
            ripple_leftdown,
            ripple_rightdown,
            ripple_rightup,
            ripple_leftup,

            SubTypeEnd
        }

        /// <summary>
        /// Only a select-editable widget that is also a List with an Id gets filled. The transition
        /// ID read from the frame picks which builder fills the list, and the index the builder
        /// returns becomes the selection.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            // This call runs before the List cast, so a select-editable widget of another type is
            // measured and then left unfilled.
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(widget);

            Talretec.Controls.Widgets.List wid = widget as Talretec.Controls.Widgets.List;
            if (wid == null || wid.Id == null)
            {
                return;
            }

            wid.Clear();

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            int transitionOption = frame.GetTransitionID();
            int result = 0; 

            // The ten IDs rejected by IsDefaultOptionTransition are shown as grouped lists. Every
            // other ID, including one this class does not know, gets the attribute-type driven
            // list.
            if (IsDefaultOptionTransition(transitionOption))
            {
                result = DefaultTransitionOption(ref wid, ref frame, transitionOption);
            }
            else
            {
                result = ExceptionTransitionOption(ref wid, ref frame, transitionOption);
            }

            // -1 comes from attribute type 0 or 10, or from a transition that has no attributes.
            // The list stays as it was filled, possibly empty, and SelectedIndex keeps its
            // previous value.
            if (result == -1)
            {
                return;
            }

            wid.SelectedIndex = result;
            return;
        }

 

        /// <summary>
        /// Returns false exactly for the IDs handled by a case in ExceptionTransitionOption (7 and
        /// 8, 12 and 13, 15 and 16, 9, 20, 21 and 24). That switch therefore always finds a case
        /// for the IDs it receives, and both methods must be changed together when a group changes.
        /// </summary>
        bool IsDefaultOptionTransition(int transitionID)
        {
            switch (transitionID)
            {
                case 12:
                case 13:
                case 15:
                case 16:
                case 9:
                case 20:
                case 21:
                case 24:
                case 8:
                case 7:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Appends one entry whose text is the localized string named attrName and whose picture is
        /// GetDirectionImage(transitionID, attr). The order of these appends across calls sets the
        /// indices that the selection later refers to.
        /// </summary>
        void AddItemSource(ref Talretec.Controls.Widgets.List list, int transitionID, int attr, string attrName)
        {
            Talretec.Controls.Data item = new Talretec.Controls.Data(HslApp.StringManager.GetString(attrName, false),
                        GetDirectionImage(transitionID, attr));

            list.ItemsSource.Add(item);
        }

        /// <summary>
        /// Appends one entry for each attribute the frame reports for transitionID. Returns the
        /// in-block index of the entry whose direction equals the frame's current direction, or 0
        /// when none matches. Returns -1 with nothing added when the count is zero or negative. The
        /// index counts from this call's first entry, not from the start of the list, which is why
        /// ExceptionTransitionOption adds its own offsets.
        /// </summary>
        int AddListItem(ref Talretec.Controls.Widgets.List list, ref HslFrame frame, int transitionID)
        {
            int selectedIndex = 0;

            int curDirection = frame.GetTransitionDirection();
            int cnt = frame.GetAttributeCount(transitionID);
            if (cnt <= 0)
            {
                return -1;
            }

            for (int i = 0; i < cnt; ++i)
            {
                // attValue holds the attribute converted to a direction, and the current direction
                // is compared against it. dirValue converts that direction back to an attribute
                // value, and the label and image lookups switch on it. Example: if attribute 0
                // converts to direction 3 and back to 3, the entry gets the Up label and is
                // selected when the current direction is 3.
                int attId = frame.GetAttributeID(transitionID, i);
                int attValue = frame.ConvertAttToDir(transitionID, attId);

                int dirValue = frame.ConvertDirToAtt(transitionID, attValue);

                string resName = GetDirectionResName(transitionID, dirValue);


                AddItemSource(ref list, transitionID, dirValue, resName);

                // When several entries share the current direction, the last one matched is the
                // one returned.
                if (curDirection == attValue)
                {
                    selectedIndex = i;
                }
            }

            return selectedIndex;
        }

        /// <summary>
        /// Builds one list out of related transition IDs so that they appear as options of a single
        /// choice, and returns the combined index of the current ID. Each group appends its entries
        /// in a fixed order. The selection is a start offset chosen by the current ID, plus an
        /// in-block index from AddListItem for the multi-entry blocks.
        /// </summary>
        int ExceptionTransitionOption(ref Talretec.Controls.Widgets.List list, ref HslFrame frame, int transitionID)
        {
            int selectedIndex = 0;


            switch (transitionID)
            {
                case 7:
                case 8:
                    {

                        // The ID 8 block is appended first and the ID 7 block after it. The start
                        // of 2 for ID 7 lines up with an ID 8 block of two entries.
                        int cnt = 0;

                        if (transitionID == 8)
                        {
                            selectedIndex = 0;
                        }
                        else
                        {
                            selectedIndex = 2;
                        }

                        transitionID = 8;
                        cnt = AddListItem(ref list, ref frame, transitionID);

                        transitionID = 7;
                        cnt = AddListItem(ref list, ref frame, transitionID);
                        // The first AddListItem result is overwritten, so only the ID 7 block's
                        // in-block index is added, whichever of the two IDs is current. Example:
                        // current ID 7 whose direction matches the second entry of its block gives
                        // 2 + 1 = 3. Current ID 8 gives 0 plus that same in-block index.
                        selectedIndex += cnt;
                    }
                    break;
                case 12:
                case 13:
                    // Both entries pass attribute 0, which GetDirectionImage ignores for IDs 12,
                    // 13, 15 and 16. The result is 0 for ID 12 and 1 for ID 13, and the 15 and 16
                    // pair below follows the same pattern.
                    AddItemSource(ref list, 12, 0, "IDS_Transition_Attribute_fade_smoothly");
                    AddItemSource(ref list, 13, 0, "IDS_Transition_Attribute_fade_smoothly_black");

                    if (transitionID == 12)
                    {
                        selectedIndex = 0;
                    }
                    else
                    {
                        selectedIndex = 1;
                    }
                   
                    break;

                case 15:
                case 16:
                    AddItemSource(ref list, 15, 0, "IDS_Transition_Attribute_cut");
                    AddItemSource(ref list, 16, 0, "IDS_Transition_Attribute_cut_black");

                    if (transitionID == 15)
                    {
                        selectedIndex = 0;
                    }
                    else
                    {
                        selectedIndex = 1;
                    }
 
                    break;
                case 9:
                case 20:
                case 21:
                case 24:
                    {
                        // Order in the combined list: circle (20) at 0, diamond (21) at 1, the ID
                        // 9 block from 2, then the ID 24 block. The start of 4 for ID 24 lines up
                        // with an ID 9 block of two entries.
                        if (transitionID == 20)
                        {
                            selectedIndex = 0;
                        }
                        else if (transitionID == 21)
                        {
                            selectedIndex = 1;
                        }
                        else if (transitionID == 9)
                        {
                            selectedIndex = 2;
                        }
                        else
                        {
                            selectedIndex = 4;
                        }

                        int curDirection = frame.GetTransitionDirection();

                        AddItemSource(ref list, 20, 0, "IDS_Transition_Attribute_shape_circle_outward");
                        AddItemSource(ref list, 21, 0, "IDS_Transition_Attribute_shape_diamond_outward");

                        transitionID = 9;
                        int cnt = AddListItem(ref list, ref frame, transitionID);

                        transitionID = 24;
                        // As with the split group, only the last block's in-block index is added:
                        // the cross block has the square's attributes, so for 9 it is the same
                        // index. Circle and diamond are single entries and take none.
                        cnt = AddListItem(ref list, ref frame, transitionID);
                        // Example: current ID 24 whose direction matches the first entry of its
                        // block gives 4 + 0 = 4, and a match on the second entry gives 5. Current
                        // ID 9 with the same match gives 2 + 1 = 3.
                        if (selectedIndex >= 2)
                            selectedIndex += cnt;
                    }
                    break;

            }

            return selectedIndex;

        }

        /// <summary>
        /// Chooses the kind of entries from the frame's attribute type for transitionID. Types 0
        /// and 10 add nothing and return -1. Type 8 adds ten numbered entries. Any other type adds
        /// one entry per attribute through AddListItem, and a -1 from it is passed on.
        /// </summary>
        int DefaultTransitionOption(ref Talretec.Controls.Widgets.List list, ref HslFrame frame, int transitionID)
        {
            int attType = frame.GetAttributeType(transitionID);
            int curDirection = frame.GetTransitionDirection();
            int selectedIndex = 0;

            switch (attType)
            {
                case 0: //att none
                    return -1;
                case 8: //option as edit type    
                    {

                        int maxCnt = 10;

                        string description = HslApp.StringManager.GetFormatString("IDS_Transition_Option_Edit_Type", ContainerType.None);

                        // Entry i takes the localized format string with i as argument 0, or a
                        // null label when that string is null or empty. Current direction i
                        // selects index i - 1, so direction 4 selects 3. A direction outside 1 to
                        // 10 leaves the index at 0, unlike the clockwise list updater, which keeps
                        // -1.
                        for (int i = 1; i <= maxCnt; i = i + 1)
                        {
                            string entryLabel = null;
                            if (!string.IsNullOrEmpty(description))
                            {
                                entryLabel = string.Format(description, i);
                            }
                                    
                            Data item = new Data(entryLabel);
                            list.ItemsSource.Add(item);

                            if (curDirection == i)
                            {
                                selectedIndex = i - 1;
                            }
                        }
                    }
                    break;
                case 10:
                    return -1;
                // The result is relative to the list start, because this path appends only one
                // block.
                default: //option as image type..
                    selectedIndex = AddListItem(ref list, ref frame, transitionID);

                    break;
            }


            return selectedIndex;
        }

        /// <summary>
        /// Finds the picture for one option of a transition, first by transition ID and then by the
        /// raw attribute number. The attribute numbers follow AttributeSubType: 1 to 8 are
        /// directions, 9 and 10 are in and out, 11 and 12 are horizontal and vertical, and so on.
        /// An ID with no case returns null without calling the image manager. A listed ID with an
        /// attribute it has no branch for still passes the empty name to GetImage. The method is
        /// static, so it can be called without an instance.
        /// </summary>
        public static Talretec.Controls.Image GetDirectionImage(int transitionID, int attID)
        {
            string imageName = "";
            
            switch (transitionID)
            {
                // These IDs share the eight plain arrow images for attributes 1 to 8. Any other
                // attribute leaves the name empty.
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 10:
                case 4101://열기 
                case 4103:
                case 4104:
                case 4105:
                case 4110:
                case 4111:
                case 4112:
                    switch (attID)
                    {
                        case 1: //dir_left
                            imageName = @"transition_setting_direction_left.png";
                            break;
                        case 2: // dir_right
                            imageName = @"transition_setting_direction_right.png";
                            break;
                        case 3: //dir_up
                            imageName = @"transition_setting_direction_up.png";
                            break;
                        case 4: //dir_down
                            imageName = @"transition_setting_direction_down.png";
                            break;

                        case 5: // dir_leftdown
                            imageName = @"transition_setting_direction_left_down.png";
                            break;
                        case 6: // dir_leftup
                            imageName = @"transition_setting_direction_left_up.png";
                            break;
                        case 7: // dir_rightdown
                            imageName = @"transition_setting_direction_right_down.png";
                            break;
                        case 8: // dir_rightup
                            imageName = @"transition_setting_direction_right_up.png";
                            break;
                    }
                    break;
                // Attributes 11 and 12 (ori_horz and ori_vert) choose horizontal or vertical.
                case 6: // 모자이크
                    if (attID == 11)
                    {
                        imageName = @"transition_setting_mosaic_horizontal.png";
                    }
                    else if (attID == 12)
                    {
                        imageName = @"transition_setting_mosaic_vertical.png";
                    }
                    break;
                // IDs 7 and 8 both use attributes 9 and 10 (dir_in and dir_out) and differ only in
                // vertical versus horizontal images. These are the two blocks that
                // ExceptionTransitionOption merges.
                case 7: // 쪼개기
                    if (attID == 9)
                    {
                        imageName = @"transition_setting_split_vertical_inward.png";
                    }
                    else if (attID == 10)
                    {
                        imageName = @"transition_setting_split_vertical_outward.png";
                    }
                    break;
                case 8:
                    if (attID == 9)
                    {
                        imageName = @"transition_setting_split_horizontal_inward.png";
                    }
                    else if (attID == 10)
                    {
                        imageName = @"transition_setting_split_horizontal_outward.png";
                    }
                    break;
                // Only the four diagonal directions, 5 to 8, have images under this ID.
                case 11: // 레이더
                    if(attID == 6)
                    {
                        imageName = @"transition_setting_rader_left_up.png";

                    }else if(attID == 7)
                    {
                        imageName = @"transition_setting_rader_right_down.png";
                    }
                    else if (attID == 8)
                    {
                        imageName = @"transition_setting_rader_right_up.png";
                    }
                    else if (attID == 5) 
                    {
                        imageName = @"transition_setting_rader_left_down.png";
                    }


                    break;
                // IDs 12, 13, 15, 16, 20, 21 and 4116 ignore attID and always name one image. That
                // is why ExceptionTransitionOption can pass 0 for them.
                case 12: // 페이드
                    imageName = @"transition_setting_fade_smoothly.png";
                    break;
                case 13:
                    imageName = @"transition_setting_fade_smoothly_black.png";
                    break;
                case 15: // 자르기
                    imageName = @"transition_setting_cut.png";
                    break;
                case 16:
                    imageName = @"transition_setting_cut_balck.png";
                    break;
                // IDs 17, 18 and 19 use the mosaic pattern: attribute 11 is horizontal and 12 is
                // vertical.
                case 17:
                    if (attID == 12)
                    {
                        imageName = @"transition_setting_thread_vertical.png";
                    }
                    else if (attID == 11)
                    {
                        imageName = @"transition_setting_thread_horizontal.png";
                    }
                    break;
                case 18:
                    if (attID == 12)
                    {
                        imageName = @"transition_setting_blinds_vertical.png";
                    }
                    else if (attID == 11)
                    {
                        imageName = @"transition_setting_blinds_horizontal.png";
                    }
                    break;
                case 19: // 브러시
                    if (attID == 12)
                    {
                        imageName = @"transition_setting_brush_vertical.png";
                    }
                    else if (attID == 11)
                    {
                        imageName = @"transition_setting_brush_horizontal.png";
                    }
                    break;
                // IDs 9 and 24 use the in and out attributes 9 and 10, like the split IDs.
                // Together with 20 and 21 they form the four-ID shape group in
                // ExceptionTransitionOption.
                case 9:
                    if (attID == 9)
                    {
                        imageName = @"transition_setting_shape_cross_inward.png";
                    }
                    else if (attID == 10)
                    {
                        imageName = @"transition_setting_shape_cross_outward.png";
                    }
                    break;
                case 20: // 원형
                        imageName = @"transition_setting_shape_circle_outward.png";
                    break;
                case 21: // 마름모
                        imageName = @"transition_setting_shape_diamond_outward.png";
                    break;
                case 24:
                    if (attID == 9)
                    {
                        imageName = @"transition_setting_shape_square_inward.png";
                    }
                    else if (attID == 10)
                    {
                        imageName = @"transition_setting_shape_square_outward.png";
                    }
                    break;
                // Attributes 29 to 32 are scaleup_cw, scaleup_out, scaledown_in and scaleup_ccw.
                // Out and in reuse the arrow images, and the two turns reuse the rotation images
                // that 4099 also uses.
                case 4098:
                    if (attID == 30)
                    {
                        imageName = @"transition_setting_direction_out.png";
                    }
                    else if (attID == 31)
                    {
                        imageName = @"transition_setting_direction_in.png";
                    }
                    else if (attID == 29)
                    {
                        imageName = @"transition_setting_rotation_clockwise.png";
                    }
                    else if (attID == 32)
                    {
                        imageName = @"transition_setting_rotation_counterclockwise.png";
                    }
                    break;
                // Attributes 16 and 17 are rot_cw and rot_ccw.
                case 4099:
                    if (attID == 16)
                    {
                        imageName = @"transition_setting_rotation_clockwise.png";
                    }
                    else if (attID == 17)
                    {
                        imageName = @"transition_setting_rotation_counterclockwise.png";
                    }
                    break;
                // Attributes 33 to 40 are the pivot values, four inward and then four outward, in
                // enum order.
                case 4100: // 중심확대피벗
                    switch (attID)
                    {
                        case 33:
                            imageName = @"transition_setting_pivot_top_left_inward.png";
                            break;
                        case 34:
                            imageName = @"transition_setting_pivot_bottom_left_inward.png";
                            break;
                        case 35:
                            imageName = @"transition_setting_pivot_top_right_inward.png";
                            break;
                        case 36:
                            imageName = @"transition_setting_pivot_bottom_right_inward.png";
                            break;
                        case 37:
                            imageName = @"transition_setting_pivot_top_left_outward.png";
                            break;
                        case 38:
                            imageName = @"transition_setting_pivot_bottom_left_outward.png";
                            break;
                        case 39:
                            imageName = @"transition_setting_pivot_top_right_outward.png";
                            break;
                        case 40:
                            imageName = @"transition_setting_pivot_bottom_right_outward.png";
                            break;
                    }
                    break;

                // Attributes 1 to 4 are the same plain directions that the arrow group uses, here
                // with flip images.
                case 4102: // 회전판뒤집기
                    if (attID == 1)
                    {
                        imageName = @"transition_setting_flip_left.png";
                    }
                    else if (attID == 2)
                    {
                        imageName = @"transition_setting_flip_right.png";
                    }
                    else if (attID == 3)
                    {
                        imageName = @"transition_setting_flip_up.png";
                    }
                    else if (attID == 4)
                    {
                        imageName = @"transition_setting_flip_down.png";
                    }
                    break;

               case 4106:// 순서바꾸기
                    if (attID == 1)
                    {
                        imageName = @"transition_setting_change_order_left.png";
                    }
                    else if (attID == 2)
                    {
                        imageName = @"transition_setting_change_order_right.png";
                    }
                    break;
                case 4108: //회전문
                    if (attID == 1)
                    {
                        imageName = @"transition_setting_revolving_door_left_axis.png";
                    }
                    else if (attID == 2)
                    {
                        imageName = @"transition_setting_revolving_door_right_axis.png";
                    }
                    else if (attID == 3)
                    {
                        imageName = @"transition_setting_revolving_door_top_axis.png";
                    }
                    else if (attID == 4)
                    {
                        imageName = @"transition_setting_revolving_door_bottom_axis.png";
                    }
                    break;

                // Attributes 13, 14 and 15 are img_color, img_sepia and img_gray, and gray uses
                // the black-and-white image.
                case 4113: //필름 효과
                    if (attID == 13)
                    {
                        imageName = @"transition_setting_film_effect_color.png";
                    }
                    else if (attID == 15)
                    {
                        imageName = @"transition_setting_film_effect_black_white.png";
                    }
                    else if (attID == 14)
                    {
                        imageName = @"transition_setting_film_effect_sepia.png";
                    }
                    break;

                // Attributes 18 to 23 are the red and purple curtains. curtain_kabuki (24) has no
                // branch here.
                case 4114: //커튼
                    switch (attID)
                    {
                        case 18:
                            imageName = @"transition_setting_curtain_red_middle.png";
                            break;
                        case 19:
                            imageName = @"transition_setting_curtain_red_side.png";
                            break;
                        case 20:
                            imageName = @"transition_setting_curtain_red_top_bottom.png";
                            break;
                        case 21:
                            imageName = @"transition_setting_curtain_purple_middle.png";
                            break;
                        case 22:
                            imageName = @"transition_setting_curtain_purple_side.png";
                            break;
                        case 23:
                            imageName = @"transition_setting_curtain_purple_top_bottom.png";
                            break;
                    }
                    break;
                case 4116:
                    imageName = @"transition_setting_color.png";
                    break;

                case 4136:
                    if (attID == 1)
                    {
                        imageName = @"transition_setting_gallery_left.png";
                    }
                    else if (attID == 2)
                    {
                        imageName = @"transition_setting_gallery_right.png";
                    }
                    break;

                // Attributes 41 to 44 are soft_right, soft_left, black_right and black_left.
                case 4141: //부드럽게 나타내기
                    if (attID == 41)
                    {
                        imageName = @"transition_setting_appear_smoothly_from_right.png";
                    }
                    else if (attID == 42)
                    {
                        imageName = @"transition_setting_appear_smoothly_from_left.png";
                    }
                    else if (attID == 43)
                    {
                        imageName = @"transition_setting_appear_smoothly_from_right_black.png";
                    }
                    else if (attID == 44)
                    {
                        imageName = @"transition_setting_appear_smoothly_from_left_black.png";
                    }
                    break;

                // Attributes 45 to 49 are the five ripple origins, in enum order.
                case 4142: //물결
                    switch (attID)
                    {
                        case 45:
                            imageName = @"transition_setting_ripple_from_center.png";
                            break;
                        case 46:
                            imageName = @"transition_setting_ripple_from_lower_left.png";
                            break;
                        case 47:
                            imageName = @"transition_setting_ripple_from_lower_right.png";
                            break;
                        case 48:
                            imageName = @"transition_setting_ripple_from_upper_right.png";
                            break;
                        case 49:
                            imageName = @"transition_setting_ripple_from_upper_left.png";
                            break;
                    }
                    break;
                // Attributes 1 to 4 are plain directions, as under 4102 and 4108.
                case 4143:
                    if (attID == 1)
                    {
                        imageName = @"transition_setting_vortex_left.png";
                    }
                    else if (attID == 2)
                    {
                        imageName = @"transition_setting_vortex_right.png";
                    }
                    else if (attID == 3)
                    {
                        imageName = @"transition_setting_vortex_up.png";
                    }
                    else if (attID == 4)
                    {
                        imageName = @"transition_setting_vortex_down.png";
                    }

                    break;

                // This is the only path that returns without asking the image manager.
                default:
                    return null;
            }

            // Reached by every listed ID, even when no attribute branch matched and the name is
            // still empty.
            return HslApp.ImageManager.GetImage(imageName);
        }
        
        /// <summary>
        /// Returns the string resource name for an attribute value. A generic name is chosen first
        /// from the enum cast. For IDs 4108, 4101, 7, 8, 9 and 24, a specific name then replaces it
        /// for the attributes listed. Values with no case, such as 0 or anything from 50 up, leave
        /// the name empty.
        /// </summary>
        string GetDirectionResName(int transitionID, int attID)
        {
            string resName = "";
            // The cast accepts any int. A value with no member simply matches no case in either
            // switch.
            AttributeSubType type = (AttributeSubType)attID;
            switch (type)
            {
                case AttributeSubType.dir_left:
                    resName = "IDS_Transition_Attribute_Left";
                    break;
                case AttributeSubType.dir_right:
                    resName = "IDS_Transition_Attribute_Right";
                    break;
                case AttributeSubType.dir_up:
                    resName = "IDS_Transition_Attribute_Up";
                    break;
                case AttributeSubType.dir_down:
                    resName = "IDS_Transition_Attribute_Down";
                    break;
                case AttributeSubType.dir_leftdown:
                    resName = "IDS_Transition_Attribute_LeftDown";
                    break;
                case AttributeSubType.dir_leftup:
                    resName = "IDS_Transition_Attribute_LeftUp";
                    break;
                case AttributeSubType.dir_rightdown:
                    resName = "IDS_Transition_Attribute_RightDown";
                    break;
                case AttributeSubType.dir_rightup:
                    resName = "IDS_Transition_Attribute_RightUp";
                    break;
                case AttributeSubType.dir_in:
                    resName = "IDS_Transition_Attribute_In";
                    break;
                case AttributeSubType.dir_out:
                    resName = "IDS_Transition_Attribute_Out";
                    break;
                case AttributeSubType.ori_horz:
                    resName = "IDS_Transition_Attribute_Horizontal";
                    break;
                case AttributeSubType.ori_vert:
                    resName = "IDS_Transition_Attribute_Vertical";
                    break;
                case AttributeSubType.img_color:
                    resName = "IDS_Transition_Attribute_Color";
                    break;
                case AttributeSubType.img_sepia:
                    resName = "IDS_Transition_Attribute_Sepia";
                    break;
                case AttributeSubType.img_gray:
                    resName = "IDS_Transition_Attribute_Gray";
                    break;
                case AttributeSubType.rot_cw:
                    resName = "IDS_Transition_Attribute_Cw";
                    break;
                case AttributeSubType.rot_ccw:
                    resName = "IDS_Transition_Attribute_Ccw";
                    break;
                // curtain_down_red maps to the Donchou resource. The curtain cases are listed out
                // of enum order, which does not change any result.
                case AttributeSubType.curtain_center_red:
                    resName = "IDS_Transition_Attribute_Curtain";
                    break;
                case AttributeSubType.curtain_left_red:
                    resName = "IDS_Transition_Attribute_CurtainLeft";
                    break;
                case AttributeSubType.curtain_down_purple:
                    resName = "IDS_Transition_Attribute_Curtain_Purple_Down";
                    break;
                case AttributeSubType.curtain_center_purple:
                    resName = "IDS_Transition_Attribute_Curtain_Purple";
                    break;
                case AttributeSubType.curtain_left_purple:
                    resName = "IDS_Transition_Attribute_Curtain_Purple_Left";
                    break;
                case AttributeSubType.curtain_down_red:
                    resName = "IDS_Transition_Attribute_Donchou";
                    break;
                case AttributeSubType.curtain_kabuki:
                    resName = "IDS_Transition_Attribute_Kabuki";
                    break;
                case AttributeSubType.character_balloon:
                    resName = "IDS_Transition_Attribute_Balloon";
                    break;
                case AttributeSubType.character_crab:
                    resName = "IDS_Transition_Attribute_Crab";
                    break;
                case AttributeSubType.character_bird:
                    resName = "IDS_Transition_Attribute_Bird";
                    break;
                case AttributeSubType.character_rikishi:
                    resName = "IDS_Transition_Attribute_Rikishi";
                    break;
                case AttributeSubType.scaleup_cw:
                    resName = "IDS_Transition_Attribute_ScaleUp_Cw";
                    break;
                case AttributeSubType.scaleup_out:
                    resName = "IDS_Transition_Attribute_ScaleUp_Out";
                    break;
                case AttributeSubType.scaledown_in:
                    resName = "IDS_Transition_Attribute_ScaleDown_In";
                    break;
                case AttributeSubType.scaleup_ccw:
                    resName = "IDS_Transition_Attribute_ScaleUp_Ccw";
                    break;
                case AttributeSubType.pivotin_leftup:
                    resName = "IDS_Transition_Attribute_PovotIn_LeftUp";
                    break;
                case AttributeSubType.pivotin_leftdown:
                    resName = "IDS_Transition_Attribute_PovotIn_LeftDown";
                    break;
                case AttributeSubType.pivotin_rightup:
                    resName = "IDS_Transition_Attribute_PovotIn_RightUp";
                    break;
                case AttributeSubType.pivotin_rightdown:
                    resName = "IDS_Transition_Attribute_PovotIn_RightDown";
                    break;
                case AttributeSubType.pivotout_leftup:
                    resName = "IDS_Transition_Attribute_PovotOut_LeftUp";
                    break;
                case AttributeSubType.pivotout_leftdown:
                    resName = "IDS_Transition_Attribute_PovotOut_LeftDown";
                    break;
                case AttributeSubType.pivotout_rightup:
                    resName = "IDS_Transition_Attribute_PovotOut_RightUp";
                    break;
                case AttributeSubType.pivotout_rightdown:
                    resName = "IDS_Transition_Attribute_PovotOut_RightDown";
                    break;
                case AttributeSubType.ripple_center:
                    resName = "IDS_Transition_Attribute_Ripple_Center";
                    break;
                case AttributeSubType.ripple_leftdown:
                    resName = "IDS_Transition_Attribute_Ripple_LeftDown";
                    break;
                case AttributeSubType.ripple_rightdown:
                    resName = "IDS_Transition_Attribute_Ripple_RightDown";
                    break;
                case AttributeSubType.ripple_rightup:
                    resName = "IDS_Transition_Attribute_Ripple_RightUp";
                    break;
                case AttributeSubType.ripple_leftup:
                    resName = "IDS_Transition_Attribute_Ripple_LeftUp";
                    break;
                case AttributeSubType.soft_right:
                    resName = "IDS_Transition_Attribute_Appear_SoftRight";
                    break;
                case AttributeSubType.soft_left:
                    resName = "IDS_Transition_Attribute_Appear_SoftLeft";
                    break;
                case AttributeSubType.black_right:
                    resName = "IDS_Transition_Attribute_Appear_BlackRight";
                    break;
                case AttributeSubType.black_left:
                    resName = "IDS_Transition_Attribute_Appear_BlackLeft";
                    break;

            }


            // The overrides run after the generic switch, so they take precedence over it. For
            // 4108 and 4101 only directions 1 to 4 are renamed, so a diagonal keeps its generic
            // label. Example: ID 4101 with attribute 3 first gets the Up name and then the Open_Up
            // name.
            if(transitionID == 4108)
            {
                switch (type)
            {
                case AttributeSubType.dir_left:
                    resName = "IDS_Transition_Attribute_Revolying_Left";
                    break;
                case AttributeSubType.dir_right:
                    resName = "IDS_Transition_Attribute_Revolying_Right";
                    break;
                case AttributeSubType.dir_up:
                    resName = "IDS_Transition_Attribute_Revolying_Up";
                    break;
                case AttributeSubType.dir_down:
                    resName = "IDS_Transition_Attribute_Revolying_Down";
                    break;
            }

            }
            else if(transitionID == 4101)
            {
                 switch (type)
            {
                case AttributeSubType.dir_left:
                    resName = "IDS_Transition_Attribute_Open_Left";
                    break;
                case AttributeSubType.dir_right:
                    resName = "IDS_Transition_Attribute_Open_Right";
                    break;
                case AttributeSubType.dir_up:
                    resName = "IDS_Transition_Attribute_Open_Up";
                    break;
                case AttributeSubType.dir_down:
                    resName = "IDS_Transition_Attribute_Open_Down";
                    break;
            }
            }
            else if (transitionID == 7)
            {
                // For IDs 7, 8, 9 and 24 only in and out (9 and 10) are renamed. These are the
                // blocks that ExceptionTransitionOption labels through AddListItem.
                if (type == AttributeSubType.dir_in)
                {
                    resName = "IDS_Transition_Attribute_split_vertical_inward";
                }
                else if (type == AttributeSubType.dir_out)
                {
                    resName = "IDS_Transition_Attribute_split_vertical_outward";
                }
            }
            else if (transitionID == 8)
            {
                if (type == AttributeSubType.dir_in)
                {
                    resName = "IDS_Transition_Attribute_split_horizontal_inward";
                }
                else if (type == AttributeSubType.dir_out)
                {
                    resName = "IDS_Transition_Attribute_split_horizontal_outward";
                }
            }
                    else if (transitionID == 9)
            {
                if (type == AttributeSubType.dir_in)
                {
                    resName = "IDS_Transition_Attribute_shape_cross_inward";
                }
                else if (type == AttributeSubType.dir_out)
                {
                    resName = "IDS_Transition_Attribute_shape_cross_outward";
                }
            }
                    else if (transitionID == 24)
            {
                if (type == AttributeSubType.dir_in)
                {
                    resName = "IDS_Transition_Attribute_shape_square_inward";
                }
                else if (type == AttributeSubType.dir_out)
                {
                    resName = "IDS_Transition_Attribute_shape_square_outward";
                }
            }
            return resName;
        }
    }
}
