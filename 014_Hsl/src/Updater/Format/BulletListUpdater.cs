/*
 * Keeps a bullet-gallery list in step with the current selection. When the selection uses a
 * character bullet that has no built-in thumbnail, one extra image of that glyph is appended after
 * the fixed entries; any such extra entry is removed first, so the list never holds more than one.
 * OnInit reads the selection's bullet properties through the frame's marker into a parameter set
 * and returns quietly at the first missing piece. OnGetSelectedIndex asks the UI helper which
 * entry matches the action. The insert and remove helpers share the index constant that marks the
 * user-defined slot.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;
using Hsl.Messenger;
using Hsl.Util;
using System.Drawing;

namespace Hsl.Updater.Format
{
    class BulletListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Position of the single user-defined entry, appended after the fixed gallery items; a
        /// list of 9 items (8 + 1) means that entry is present.
        /// </summary>
        private readonly int UserDefineBulletIndex = 8;

        protected override void OnInit(Widget widget)
        {
            // The base class initialises the widget first; a leftover user-defined image is then
            // cleared before the current selection is examined.
            base.OnInit(widget);

            List list = widget as List;
            if (list == null)
                return;

            // Runs before the frame and property checks, so the extra entry is dropped even when a
            // later check ends initialisation early.
            RemoveUserDefineSymbolImage(list);

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            var marker = frame.GetMarker();
            if (marker == null)
                return;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return;

            var paramSet = new TalretecParameterSet((int)UserActionID.CmdParaBullet);
            if (paramSet == null)
                return;

            // Fills paramSet with the bullet properties of the current selection; on failure
            // nothing is known about the bullet, so the list keeps only its fixed entries.
            if (!marker.GetSelectedContentsProperties(paramSet))
                return;

            if (!paramSet.ItemExist((int)PropertyID.oBulletProperty))
                return;

            // The bullet data is a nested item set, and it is checked again for the same property
            // ID, this time for the bullet type.
            var bulletPropertys = paramSet.GetItemSet((int)PropertyID.oBulletProperty);
            if (bulletPropertys == null)
                return;

            if (!bulletPropertys.ItemExist((int)PropertyID.oBulletProperty))
                return;

            // A void-typed item is treated as having no bullet type, so no glyph is built.
            if (bulletPropertys.GetItemType((int)PropertyID.oBulletProperty) == (int)TalretecInterfaceType.OADT_VOID)
                return;

            int bulletType = bulletPropertys.GetInt((int)PropertyID.oBulletProperty);
            // Only character bullets get a custom thumbnail; other types return here without
            // adding one.
            if (bulletType != (int)BulletType.Character)
                return;

            // The font is read as an integer handle, which GetFaceName later resolves to a face
            // name.
            int font = bulletPropertys.GetInt((int)PropertyID.sBulletName);
            int bulletCode = (int)bulletPropertys.GetUInt((int)PropertyID.iSymbol); ;
            // The raw code is mapped according to the font; the (char) cast below keeps only the
            // low 16 bits, so a converted code of 0x1F600 would become 0xF600.
            bulletCode = helper.ConvertBulletCode(bulletCode, font);

            string bullet = ((char)bulletCode).ToString();
            // An index of -1 means no built-in thumbnail matches this glyph, which is the only
            // case where a user-defined image is built.
            int index = new HslTextBulletManager().GetBulletThumbnailImageIndex(bulletType, bullet);
            if (index == -1)
            {
                var fontHelper = frame.GetTextFontHelper();
                if (fontHelper != null)
                {
                    Font fontInform = null;
                    // When the face name is empty, fontInform stays null and the image is built
                    // with a null font.
                    string faceName = fontHelper.GetFaceName(font);
                    if(!string.IsNullOrEmpty(faceName))
                        fontInform = new System.Drawing.Font(faceName, (float)BulletUtil.fontSize);
                    InsertUserDefineSymbolImage(list, bullet, fontInform);
                }
            }
        }

        /// <summary>
        /// The id argument is not consulted; the selection comes from the UI helper, keyed by this
        /// updater's ActionId. A missing frame or helper gives -1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return -1;

            int index = helper.GetBulletListIndex(ActionId);
            return index;
        }

        /// <summary>
        /// Builds the glyph image and appends it as the last list entry.
        /// </summary>
        private void InsertUserDefineSymbolImage(List list, string bullet, Font font = null)
        {
            // Removing first keeps at most one user-defined entry, so repeated calls replace it
            // rather than stacking copies.
            RemoveUserDefineSymbolImage(list);

            DataSource ds = list.ItemsSource;
            if (ds == null)
                return;

            // The list is held event-locked only while the data source changes and is released
            // straight after.
            list.IsEventLock = true;
            ds.Add(new Data(null, (ITalretecImage)BulletUtil.GetBulletImage(HslApp.ControlEngine, bullet, font)));
            list.IsEventLock = false;
        }

        /// <summary>
        /// Removes the entry only when the count is exactly 9; with 8 or fewer items there is no
        /// user-defined entry, and other counts are left alone.
        /// </summary>
        private void RemoveUserDefineSymbolImage(List list)
        {
            if (list.Count == UserDefineBulletIndex + 1)
            {
                DataSource ds = list.ItemsSource;
                if (ds == null)
                    return;

                list.IsEventLock = true;
                ds.RemoveAt(UserDefineBulletIndex);
                list.IsEventLock = false;
            }
        }
    }
}
