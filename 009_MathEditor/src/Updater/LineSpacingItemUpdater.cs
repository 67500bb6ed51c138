/*
 * Each subclass stands for one line-spacing button and only overrides GetItemType; the shared
 * Update reads the current spacing from the app proxy and checks the button when that spacing
 * matches the subclass's item. The spacing type selects the test. For Frontback the value must
 * equal the amount tied to the item. For Frontbefore the before amount must be positive and the
 * item must be LINESPACING_FRONT, and for Frontafter the after amount must be positive and the
 * item must be LINESPACING_BACK. Widgets that are not buttons are skipped.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Type;

namespace MathEditor.Updater
{
    internal class LineSpacingItemUpdater : IUpdater
    {
        /// <summary>
        /// The six multiple items map to the Frontback values in Update, and FRONT and BACK map to
        /// the before and after amounts. None is what the base class returns, so it matches no
        /// case.
        /// </summary>
        public enum ItemType
        {
            None = -1,
            LINESPACING_1 = 0,
            LINESPACING_115 = 1,
            LINESPACING_15 = 2,
            LINESPACING_2 = 3,
            LINESPACING_25 = 4,
            LINESPACING_3 = 5,
            LINESPACING_FRONT = 6,
            LINESPACING_BACK = 7,
        }
        public virtual void Update(Widget widget, int flag)
        {
            var button = widget as Button;
            if (button == null)
            {
                return;
            }
            sbyte type = 0;
            short value = 0;
            short before = 0;
            short after = 0;
            MathEditorApp.Instance.AppProxy.GetLineSpacing(ref type,ref value, ref before, ref after);
       
            // Clearing first matters because every assignment below only sets the flag to true; a
            // type matching none of the three branches also leaves it unchecked.
            button.IsChecked = false;
            if (type == (sbyte)ST_LineSpacing.Frontback )
            {
                // Each case value is 240 times its multiple, for example 1.15 × 240 = 276 and 2.5
                // × 240 = 600, so a value of 276 checks only the LineSpacing115Updater button.
                switch (value)
                {
                    // 单倍行距
                    case 240:
                        // Only the matching item is set to checked; the others stay cleared, and
                        // a value outside the six cases leaves every item unchecked.
                        if (GetItemType() == ItemType.LINESPACING_1)
                            button.IsChecked = true;
                        break;
                    // 1.15倍行距
                    case 276:
                        if (GetItemType() == ItemType.LINESPACING_115)
                            button.IsChecked = true;
                        break;
                    // 1.5倍行距
                    case 360:
                        if (GetItemType() == ItemType.LINESPACING_15)
                            button.IsChecked = true;
                        break;
                    // 2倍行距
                    case 480:
                        if (GetItemType() == ItemType.LINESPACING_2)
                            button.IsChecked = true;
                        break;
                    // 2.5倍行距
                    case 600:
                        if (GetItemType() == ItemType.LINESPACING_25)
                            button.IsChecked = true;
                        break;
                    // 3倍倍行距
                    case 720:
                        if (GetItemType() == ItemType.LINESPACING_3)
                            button.IsChecked = true;
                        break;
                }
            }
            else if(type == (sbyte)ST_LineSpacing.Frontbefore )
            {
                // A zero or negative before amount leaves the front button unchecked even when the
                // type is Frontbefore.
                if (0 < before && GetItemType() == ItemType.LINESPACING_FRONT)
                    button.IsChecked = true;
            }
            else if (type == (sbyte)ST_LineSpacing.Frontafter)
            {
                // The after amount and the back button follow the same rule.
                if (0 < after && GetItemType() == ItemType.LINESPACING_BACK)
                    button.IsChecked = true;
            }
        }

        /// <summary>
        /// The base returns None, which no branch tests, so a plain LineSpacingItemUpdater only
        /// clears its button.
        /// </summary>
        protected virtual ItemType GetItemType()
        {
            return ItemType.None;
        }
    }

    /// <summary>
    /// The subclasses differ only in the item type they return; adding a spacing item needs an enum
    /// member, a subclass and a case in Update.
    /// </summary>
    internal class LineSpacing1Updater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_1;
        }
    }

    internal class LineSpacing115Updater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_115;
        }
    }

    internal class LineSpacing15Updater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_15;
        }
    }

    internal class LineSpacing2Updater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_2;
        }
    }

    internal class LineSpacing25Updater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_25;
        }
    }

    internal class LineSpacing3Updater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_3;
        }
    }

    internal class LineSpacingFrontUpdater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_FRONT;
        }
    }

    internal class LineSpacingBackUpdater : LineSpacingItemUpdater
    {
        protected override ItemType GetItemType()
        {
            return ItemType.LINESPACING_BACK;
        }
    }
}
