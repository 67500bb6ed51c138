/*
 * Fills an owner-drawn list with effect-preset thumbnails for the image that the frame's
 * HslUIImageManager reports. The thumbnails are kept in
 * HslApp.ImageManager.OwnerDrawImageEffectThumbnail, keyed by image ID, action ID and item index.
 * OnGetDrawItem renders one thumbnail through the frame and stores it under targetImageUniqueID.
 * OnUpdate later reads that set back: a complete set is copied into the list directly, while a
 * size change, a missing set or a wrong count falls back to the base list update. Subclasses
 * supply the item count the cached set must match.
 */
using System;
using System.Collections.Generic;

using Talretec.Foundation.Interface;
using Talretec.Foundation;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Util;

using TalretecOfficeModule;
using HslAppModule;

namespace Hsl.Updater.Picture
{
    /// <summary>
    /// 画面効果プリセットリスト更新プロセス
    /// </summary>
    class PictureEffectPresetListUpdater : HslListOwnerDrawUpdater
    {
        /// <summary>
        /// ID of the image whose thumbnails the list currently shows. OnGetDrawItem stores new
        /// thumbnails under it, so OnUpdate sets it before each base update.
        /// </summary>
        private string targetImageUniqueID;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PictureEffectPresetListUpdater()
        {
            // Default size of 60 by 60, kept until the first OnUpdate replaces it with the size
            // the image manager reports.
            ImageWidth = 60;
            ImageHeight = 60;
        }

        protected override int OnGetItemCount(string id)
        {
            return 0;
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

            HslUIImageManager uiImageManager = frame.GetUIImageManager() as HslUIImageManager;
            if (uiImageManager == null)
                return -1;

            return uiImageManager.GetPictureEffectPresetIndex(ActionId);
        }

        protected override IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int etcInfo = 0)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return IntPtr.Zero;

            IntPtr hbmp = IntPtr.Zero;
            // With ApplyDPI set, the requested size is converted through
            // CoordinateUtil.DipToPixel; otherwise ImageWidth and ImageHeight are passed
            // unchanged.
            if (ApplyDPI)
                hbmp = frame.GetOwnerDrawItem(OnGetActionId(),
                    groupIndex, itemIndex,
                    (int)CoordinateUtil.DipToPixel(ImageWidth, true),
                    (int)CoordinateUtil.DipToPixel(ImageHeight, false),
                    true, etcInfo);
            else
                hbmp = frame.GetOwnerDrawItem(OnGetActionId(),
                    groupIndex, itemIndex, ImageWidth, ImageHeight, true, etcInfo);

            // A zero handle is returned without caching, so that index stays missing from the
            // cached set.
            if (hbmp != IntPtr.Zero)
            {
                Image imageEffectThumbnail = Image.CreateFromHBitmap(
                    HslApp.ControlEngine, hbmp, false, false);

                HslApp.ImageManager.OwnerDrawImageEffectThumbnail.AddImageEffectThumbnail(
                    targetImageUniqueID, OnGetActionId(), itemIndex, imageEffectThumbnail);
            }

            return hbmp;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIImageManager uiImageManager =
                frame.GetUIImageManager() as HslUIImageManager;
            if (uiImageManager == null)
                return;

            List listCtrl = widget as List;
            if (listCtrl == null)
                return;

            int width = 0;
            int height = 0;
            string imageUniqueID = "";

            // When the manager has no item info, the base update runs and the stored size and ID
            // stay as they were.
            if (!uiImageManager.GetPictureEffectPresetItemInfo(
                ref width, ref height, ref imageUniqueID, OnGetActionId()))
            {
                base.OnUpdate(widget, flag);
                return;
            }

            // For the same image, a zero or changed width or height, say 80 reported against a
            // stored 60, clears the list and redraws at the new size through the base. With the
            // size unchanged, control falls through to the cache path below.
            if (!String.IsNullOrEmpty(targetImageUniqueID) &&
                targetImageUniqueID.Equals(imageUniqueID))
            {
                if (width == 0 || width != ImageWidth ||
                    height == 0 || height != ImageHeight)
                {
                    if (listCtrl != null)
                        listCtrl.Clear();

                    ImageWidth = width;
                    ImageHeight = height;
                    targetImageUniqueID = imageUniqueID;
                    base.OnUpdate(widget, flag);
                    return;
                }
            }

            if (listCtrl != null)
                listCtrl.Clear();

            ImageWidth = width;
            ImageHeight = height;
            targetImageUniqueID = imageUniqueID;

            Dictionary<int, Image> imageEffectThumbnailList =
                HslApp.ImageManager.OwnerDrawImageEffectThumbnail
                .GetImageEffectThumbnailSet(imageUniqueID, OnGetActionId());
            if (imageEffectThumbnailList == null)
            {
                base.OnUpdate(widget, flag);
                return;
            }

            int itemCount = OnGetItemCount(listCtrl.Id);

            // The cache is used only when it holds exactly the subclass's count, for example 16
            // for art effects. With 15 cached entries, as when one draw returned no bitmap, the
            // list goes to the base update instead.
            if (imageEffectThumbnailList.Count != itemCount)
            {
                base.OnUpdate(widget, flag);
                return;
            }

            for (int presetIndex = 0; presetIndex < itemCount; ++presetIndex)
            {
                if (imageEffectThumbnailList.ContainsKey(presetIndex))
                {
                    Image image = imageEffectThumbnailList[presetIndex];
                    // Null cached entries are skipped, leaving a gap rather than a placeholder
                    // item.
                    if (image == null)
                        continue;

                    Data item = new Data(
                        OnGetDrawItemCaption(0, presetIndex),
                        (ITalretecImage)image.Clone());

                    listCtrl.Add(item);
                }
            }

            listCtrl.SelectedIndex = OnGetSelectedIndex(listCtrl.Id);
        }
    }
}
