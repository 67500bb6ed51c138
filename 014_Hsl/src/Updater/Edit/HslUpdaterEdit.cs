/*
 * Supplies the UI state updaters for edit commands; all but one inherit the base behavior
 * unchanged, and that one maintains the insert-slide gallery. The gallery is a Linear holding one
 * Expander per slide master, and each Expander wraps a List with one owner-drawn image item per
 * layout. On each update the gallery is either rebuilt from the current frame's master and layout
 * counts or, when its shape still matches, refreshed in place. Thumbnails start as null images
 * whose RequestSource handler draws them on demand. Each list's Id carries its master index as
 * text, so the refresh code can parse it back.
 */
using System;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Edit
{
    internal class CutUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class CopyUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class DuplicateUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class PasteUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class PasteSpecialDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class PasteImageUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class CopyPropertyUpdater : Hsl.Updater.HslCheckableUpdater
    {
    }

    internal class CopyPropertyMultiUpdater : Hsl.Updater.HslCheckableUpdater
    {
    }

    internal class CopyPropertySingleUpdater : Hsl.Updater.HslCheckableUpdater
    {
    }

    internal class CopyPropertyDlgUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class InsertSlideUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class InsertSlideLinearUpdater : Hsl.Updater.HslOwnerDrawUpdater
    {
        /// <summary>
        /// Command attached to every rebuilt List; the constructor sets it, and it must be set
        /// before the first rebuild.
        /// </summary>
        protected string CommandName { get; set; }
        /// <summary>
        /// Number of thumbnail columns in each master's list.
        /// </summary>
        private const int m_ColCount = 4;

        public InsertSlideLinearUpdater()
            : base()
        {
            CommandName = "InsertSlideList";
            ImageWidth = 100;
            // Height starts equal to width, so the first update recomputes it from the slide's
            // aspect ratio and rebuilds unless the slide is square.
            ImageHeight = 100;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            Linear linear = widget as Linear;
            if (linear == null)
                return;

            // Selection is cleared in every list on each update; each child is cast straight to
            // Expander, so the gallery is expected to hold only the Expanders that
            // RearrangeControl adds.
            foreach (Widget p in linear.Children)
            {
                List cList = ((Expander)p).Child as List;
                if (cList != null)
                    cList.SelectedIndex = -1;
            }

            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            bool rearrange = false;
            System.Drawing.SizeF slideSize = curFrame.GetSlideSize();
            // Height follows the slide aspect ratio at a fixed width and is truncated toward zero:
            // a 960 by 540 slide gives 0.5625 and 56 pixels, a 720 by 540 slide gives 0.75 and 75.
            // A changed height invalidates every image already drawn, so it forces a rebuild.
            float ratio = slideSize.Height / slideSize.Width;
            int ImgHeight = (int)(ImageWidth * ratio);
            if (ImgHeight != ImageHeight)
            {
                ImageHeight = ImgHeight;
                rearrange = true;
            }

            // An empty gallery is always built, and a structural mismatch with the document also
            // forces a rebuild.
            if (rearrange == false && linear.Count == 0)
                rearrange = true;
            if (rearrange == false && IsRearrange(linear))
                rearrange = true;

            if (rearrange == true)
            {
                RearrangeControl(linear);
            }
            else
            {
                int index = 0;
                // Refresh path: masters are matched to expanders by position, and a caption is
                // only applied when a name exists for that index.
                System.Collections.Generic.List<string> masterNameArray = curFrame.GetSlideMasterNames();
                foreach (Widget widget1 in linear.Children)
                {
                    Expander widget1Expander = (Expander)widget1;
                    if (masterNameArray.Count > index)
                        widget1Expander.Caption = masterNameArray[index];

                    List subList = widget1Expander.Child as List;
                    if (subList != null)
                    {
                        int seIndex = 0;
                        foreach (Data subListItem in (subList).ItemsSource)
                        {
                            // The frame decides for each master and layout position whether a
                            // thumbnail is stale. A stale item hands its old image to the image
                            // manager and gets a fresh null placeholder tagged with the master
                            // index parsed from the list Id, so it is redrawn at the current size
                            // on the next request.
                            if (curFrame.IsResetOwnerDraw(ActionId, index, seIndex, ImageWidth, ImageHeight) == true)
                            {
                                HslApp.ControlEngine.ImageManager.ResetOwnerDraw(ActionId, index, seIndex, subList.ItemsSource.GetAt(seIndex),
                                    new HslOwnerDrawingInfo(int.Parse(subList.Id), null, 0, widget), ImageWidth, ImageHeight, Image_RequestSource);
                                subListItem.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                                subListItem.Image.Tag = new HslOwnerDrawingInfo(int.Parse(subList.Id), subListItem, 0, widget);
                                subListItem.Image.RequestSource += Image_RequestSource;
                            }
                            ++seIndex;
                        }
                    }
                    ++index;
                }
            }
        }

        private bool IsRearrange(Linear linear)
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return false;

            // Returns true as soon as the master count or any master's layout count differs from
            // the gallery, or a slot lacks the expected Expander or List; with no current frame it
            // reports no change.
            int masterCount = curFrame.GetSlideMasterCount();
            if (masterCount != linear.Count)
                return true;

            for (int i = 0; i < masterCount; ++i)
            {
                int layoutCount = curFrame.GetSlideLayoutCount(i);
                Expander expander = linear.GetAt(i) as Expander;
                if (expander == null)
                    return true;
                List list = expander.Child as List;
                if (list == null)
                    return true;

                if (layoutCount != list.Count)
                    return true;
            }
            
            return false;
        }

        private void RearrangeControl(Linear linear)
        {
            // The gallery is cleared before the frame check, so with no document it stays empty,
            // and the next update sees Count 0 and rebuilds.
            linear.Clear();

            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;

            System.Collections.Generic.List<string> masterNameArray = curFrame.GetSlideMasterNames();
            int masterIndex = 0;
            foreach (string name in masterNameArray)
            {
                Expander expander = Expander.Create(HslApp.ControlEngine);
                expander.Caption = name;

                List list = List.Create(HslApp.ControlEngine);
                // This string form of the master index is what OnUpdate reads back with int.Parse.
                list.Id = masterIndex.ToString();
                list.CommandRef = HslApp.CommandManager.GetCommand(CommandName);
                list.ColCount = m_ColCount;

                int layoutCount = curFrame.GetSlideLayoutCount(masterIndex);
                for (int i = 0; i < layoutCount; ++i)
                {
                    Data item = new Data();
                    item.Caption = "";
                    // Items start with empty captions and blank images of the current size;
                    // RequestSource supplies the drawing when an image is first needed.
                    item.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                    item.Image.Tag = new HslOwnerDrawingInfo(masterIndex, item, 0, linear);
                    item.Image.RequestSource += Image_RequestSource;
                    list.Add(item);
                }

                expander.Child = list;
                linear.Add(expander);

                ++masterIndex;
            }
        }
    }

    internal class OtherLayoutUpdater : Hsl.Updater.HslUpdater
    {
    }
}
