// Outside the namespace so that Size, Point and Rect are WPF's, not Talretec.Base.Type's.
using Talretec.Base.Type;

namespace Lannelia.AlbumMaker.Service
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Resources;

    using Talretec.Controls.Manager;
    using Talretec.Office.Util;

    using Lannelia.AlbumMaker.DataLogic;
    using Lannelia.AlbumMaker.Model;

    public class DrawingUtil
    {
        /// <summary>
        /// Renders one album page to a frozen bitmap. A decodedWidth of 0 keeps the layout's own
        /// page size in pixels; any other value scales the page to that width and keeps the aspect
        /// ratio. Returns null for an unknown album, for a page index past the end, or when
        /// creating or rendering the bitmap fails.
        /// </summary>
        public static ImageSource GetAlbumSheetBitmap(string albumId, int pageIndex, int decodedWidth)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), ErrorCode.E_INVALIDARG);

            var album = AlbumTransaction.Instance.GetAlbum(albumId);
            if (album == null)
            {
                return null;
            }

            // With three pages, index 3 and above return null here.
            if (pageIndex > (album.Pages.Count - 1))
            {
                return null;
            }

            // The layout id comes from the page itself, so pages of one album can use different
            // album layouts; that layout's page size sets the canvas.
            var albumLayout = LayoutTransaction.Instance.GetAlbumLayout(album.Pages[pageIndex].AlbumLayoutId);

            DrawingVisual visual = new DrawingVisual();

            // Disposing the context closes it, which commits the drawing commands to the visual
            // before it is rendered below.
            using (DrawingContext context = visual.RenderOpen())
            {
                DrawAlbumPage(context, decodedWidth, new Size(albumLayout.PageWidth, albumLayout.PageHeight), album.Pages[pageIndex], LayoutTransaction.Instance.GetLayouts());
            }

            // Only bitmap creation and rendering are inside the try; an exception in DrawAlbumPage
            // above is not caught here.
            try
            {
                RenderTargetBitmap rtb = null;

                if (decodedWidth != 0)
                {
                    // decodedWidth / PageWidth is a double division because PageWidth is a double,
                    // e.g. an 800x600 page at width 400 gives a height of 600 * 0.5 = 300, the
                    // same ratio DrawAlbumPage uses.
                    rtb = new RenderTargetBitmap(decodedWidth, (int)(albumLayout.PageHeight * (decodedWidth / albumLayout.PageWidth)), 96, 96, PixelFormats.Default);
                }
                else
                {
                    // Sizes are truncated to whole pixels; at 96 DPI one layout unit becomes one
                    // pixel.
                    rtb = new RenderTargetBitmap((int)albumLayout.PageWidth, (int)albumLayout.PageHeight, 96, 96, PixelFormats.Default);
                }
                rtb.Render(visual);
                // Freezing makes the bitmap read-only so it can be shared, including across
                // threads.
                rtb.Freeze();

                return rtb;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Renders at the layout's native page size.
        /// </summary>
        public static ImageSource GetAlbumSheetBitmap(string albumId, int pageIndex)
        {
            return DrawingUtil.GetAlbumSheetBitmap(albumId, pageIndex, 0);
        }

        /// <summary>
        /// Loads an image packaged as an application resource, addressed by a relative path, and
        /// can decode it to a given width. Any exception yields null, including the one EndInit
        /// throws when no resource stream was found and no source was set.
        /// </summary>
        public static BitmapImage GetResourceImage(string path, int decodePixelWidth)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);

            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the finished image no longer
                // needs the stream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.CreateOptions = BitmapCreateOptions.DelayCreation |
                                      BitmapCreateOptions.IgnoreColorProfile;
                RenderOptions.SetEdgeMode(image, EdgeMode.Aliased);
                // Zero keeps the image's own pixel width; setting only DecodePixelWidth keeps the
                // aspect ratio.
                if (decodePixelWidth != 0)
                {
                    image.DecodePixelWidth = decodePixelWidth;
                }

                StreamResourceInfo resourceInfo = Application.GetResourceStream(new Uri(path, UriKind.Relative));
                if (resourceInfo != null)
                {
                    image.StreamSource = resourceInfo.Stream;
                }

                image.EndInit();
                image.Freeze();

                return image;
            }
            catch
            {
                return null;
            }
        }

        public static BitmapImage GetBitmapImage(string path)
        {
            return DrawingUtil.GetBitmapImage(path, 0, false);
        }

        /// <summary>
        /// reload true bypasses the WPF image cache, so a file changed on disk is decoded again.
        /// </summary>
        public static BitmapImage GetBitmapImage(string path, bool reload)
        {
            return DrawingUtil.GetBitmapImage(path, 0, reload);
        }

        /// <summary>
        /// Decodes to the given width and uses the image cache.
        /// </summary>
        public static BitmapImage GetBitmapImage(string path, int decodePixelWidth)
        {
            return DrawingUtil.GetBitmapImage(path, decodePixelWidth, false);
        }

        /// <summary>
        /// Loads an image file for display. When the file is missing or cannot be read, it returns
        /// the packaged placeholder image instead of failing. The result is frozen and fully read
        /// on load, so the file is not held open afterwards.
        /// </summary>
        public static BitmapImage GetBitmapImage(string path, int decodePixelWidth, bool reload)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);

            // A missing file is not an error here; the caller gets the placeholder, decoded at
            // full size.
            if (!File.Exists(path))
            {
                return DrawingUtil.GetResourceImage("Resources/invalid_image.png", 0);
            }

            try
            {
                Uri uriPath = new Uri(path, UriKind.RelativeOrAbsolute);

                // The created frame is not used; if creating it throws, the catch below returns
                // the placeholder.
                BitmapFrame.Create(uriPath); // image 유효성 체크

                BitmapImage image = new BitmapImage();
                RenderOptions.SetCachingHint(image, CachingHint.Cache); // 캐쉬 할건지 안할 건지 정의해 줄 수 있음.(default 캐쉬 기능)
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                // IgnoreImageCache forces a fresh decode even when the same URI was loaded before,
                // which matters once the file has been rewritten on disk.
                if (reload)
                {
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                }
                else
                {
                    image.CreateOptions = BitmapCreateOptions.DelayCreation |
                                          BitmapCreateOptions.IgnoreColorProfile;
                }

                if (decodePixelWidth != 0)
                {
                    image.DecodePixelWidth = decodePixelWidth;
                }

                image.UriSource = uriPath;
                image.EndInit();
                image.Freeze();

                return image;
            }
            catch
            {
                return DrawingUtil.GetResourceImage("Resources/invalid_image.png", 0);
            }
        }

        /// <summary>
        /// Builds an album's cover from its catalog images. No images gives null, one or two give
        /// the first image alone, and three or more give a collage of the first three; any further
        /// images are ignored.
        /// </summary>
        public static ImageSource GetAlbumCover(string albumId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), ErrorCode.E_INVALIDARG);

            IList<Lannelia.AlbumMaker.Model.Image> images = CatalogTransaction.Instance.GetImages(albumId);
            if (images.Count == 0)
            {
                return null;
            }

            // This path passes reload true, so a rewritten first image is read fresh; the collage
            // below uses the cache.
            if (images.Count < 3)
            {
                return DrawingUtil.GetBitmapImage(images[0].Path, true);
            }

            DrawingVisual visual = new DrawingVisual();
            // The context is not in a using block, so the Close call below must run before
            // rendering or the visual has no content.
            DrawingContext context = visual.RenderOpen();

            ImageBrush imageBrush = new ImageBrush(DrawingUtil.GetBitmapImage(images[0].Path));
            ImageBrush imageBrush2 = new ImageBrush(DrawingUtil.GetBitmapImage(images[1].Path));
            ImageBrush imageBrush3 = new ImageBrush(DrawingUtil.GetBitmapImage(images[2].Path));

            // UniformToFill scales each picture to cover its rectangle, keeps the aspect ratio,
            // and crops what overflows.
            imageBrush.Stretch = Stretch.UniformToFill;
            imageBrush2.Stretch = Stretch.UniformToFill;
            imageBrush3.Stretch = Stretch.UniformToFill;

            // A large top picture 332 high, then a 116-high bottom row split at x 116 into a
            // square and a wider picture; 332 + 116 = 448, the bitmap height.
            context.DrawRectangle(imageBrush, null, new Rect(0, 0, 312, 332));
            context.DrawRectangle(imageBrush2, null, new Rect(0, 332, 116, 116));
            context.DrawRectangle(imageBrush3, null, new Rect(116, 332, 192, 116));

            Pen pen = new Pen(Brushes.White, 4);
            pen.Freeze();

            // The white lines are drawn after the pictures, so they sit over the seams between
            // them.
            context.DrawLine(pen, new Point(0, 332), new Point(310, 332));
            context.DrawLine(pen, new Point(114, 332), new Point(114, 448));

            context.Close();

            // At 96 DPI the canvas maps one unit to one pixel.
            RenderTargetBitmap rtb = new RenderTargetBitmap(308, 448, 96, 96, PixelFormats.Default);
            rtb.Render(visual);
            rtb.Freeze();

            return rtb;
        }

        /// <summary>
        /// Draws a whole page into dc in layers, each painting over the one before: a white base,
        /// then the background, photos, frames and stickers. ratio scales every layout coordinate,
        /// e.g. a page width of 800 and a decodedWidth of 400 give 0.5; a decodedWidth of 0 keeps
        /// it at 1.
        /// </summary>
        public static void DrawAlbumPage(DrawingContext dc, int decodedWidth, Size pageSize, Page page, Layouts layouts)
        {
            Debug.AssertThrow(dc != null, ErrorCode.E_INVALIDARG);
            Debug.AssertThrow(page != null, ErrorCode.E_INVALIDARG);
            Debug.AssertThrow(layouts != null, ErrorCode.E_INVALIDARG);

            double ratio = 1;
            if (decodedWidth != 0)
            {
                ratio = decodedWidth / pageSize.Width;
            }

            dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, pageSize.Width * ratio, pageSize.Height * ratio));

            // Background, frame and sticker paths are appended to this directory under
            // PathManager.ExeDir; photo paths come from the catalog instead.
            string albumImagePath = PathManager.ExeDir + @"\Resource\HShow\albummaker\";

            DrawAlbumBackgroundImage(dc, pageSize, page, layouts, ratio, albumImagePath);
            DrawAlbumImage(dc, page, layouts, ratio, albumImagePath);
            DrawAlbumFrameImage(dc, page, layouts, ratio, albumImagePath);
            DrawAlbumStickerImage(dc, page, layouts, ratio, albumImagePath);
        }

        /// <summary>
        /// The page's own background path takes precedence over the page layout's default; with
        /// neither set, nothing is drawn and the white base stays visible.
        /// </summary>
        public static void DrawAlbumBackgroundImage(DrawingContext dc, Size pageSize, Page page, Layouts layouts, double ratio, string albumImagePath)
        {
            // An unknown album layout id throws from the dictionary lookup, and a page layout
            // index out of range throws from the list.
            PageLayout pageLayout = layouts.AlbumLayouts[page.AlbumLayoutId].PageLayouts[page.PageLayoutIndex];
            string filePath = null;

            if (!StringUtil.IsNullOrEmpty(page.BackgroundImagePath))
            {
                filePath = string.Format("{0}{1}", albumImagePath, page.BackgroundImagePath);
            }
            else if (!StringUtil.IsNullOrEmpty(pageLayout.BackgroundImagePath))
            {
                filePath = string.Format("{0}{1}", albumImagePath, pageLayout.BackgroundImagePath);
            }

            // Decoded to the scaled page width, e.g. 800 * 0.5 = 400 pixels; a missing file yields
            // the placeholder image, which is then stretched over the page.
            BitmapImage image = filePath == null ? null : DrawingUtil.GetBitmapImage(filePath, (int)(pageSize.Width * ratio));
            if (image != null)
            {
                dc.DrawImage(image, new Rect(0, 0, pageSize.Width * ratio, pageSize.Height * ratio));
            }
        }

        /// <summary>
        /// Draws each mapped catalog photo into its slot of the page layout, rotated about the slot
        /// centre and cropped to fill the slot.
        /// </summary>
        public static void DrawAlbumImage(DrawingContext dc, Page page, Layouts layouts, double ratio, string albumImagePath)
        {
            PageLayout pageLayout = layouts.AlbumLayouts[page.AlbumLayoutId].PageLayouts[page.PageLayoutIndex];
            LayoutInfo layoutInfo;

            foreach (MappingInfo mappingInfo in page.MappingInfos)
            {
                // LayoutIndex picks the slot; an index outside ImageLayouts throws.
                layoutInfo = pageLayout.ImageLayouts[mappingInfo.LayoutIndex].LayoutInfo;

                if (mappingInfo.ImageLayout != null)
                {
                    LayoutInfo cutLayoutInfo;
                    // A relative override multiplies each field by the slot's own, e.g. slot X 100
                    // and width 200 with factors 0.5 and 1.2 give X 50 and width 240; Angle is
                    // multiplied too, so a slot angle of 0 stays 0.
                    if (mappingInfo.ImageLayout.LayoutInfo.IsRelative)
                    {
                        cutLayoutInfo = new LayoutInfo(
                            layoutInfo.X * mappingInfo.ImageLayout.LayoutInfo.X, 
                            layoutInfo.Y * mappingInfo.ImageLayout.LayoutInfo.Y,
                            layoutInfo.Width * mappingInfo.ImageLayout.LayoutInfo.Width, 
                            layoutInfo.Height * mappingInfo.ImageLayout.LayoutInfo.Height,
                            layoutInfo.Angle * mappingInfo.ImageLayout.LayoutInfo.Angle, 
                            true);
                    }
                    else
                    {
                        // An absolute override replaces the slot placement entirely.
                        cutLayoutInfo = new LayoutInfo(
                            mappingInfo.ImageLayout.LayoutInfo.X, 
                            mappingInfo.ImageLayout.LayoutInfo.Y,
                            mappingInfo.ImageLayout.LayoutInfo.Width, 
                            mappingInfo.ImageLayout.LayoutInfo.Height,
                            mappingInfo.ImageLayout.LayoutInfo.Angle, 
                            false);
                    }

                    layoutInfo = cutLayoutInfo;
                }

                // The rotation centre is the slot centre scaled by ratio. A cut layout is kept in
                // layout units, so it is scaled here like any other slot.
                dc.PushTransform(new RotateTransform(layoutInfo.Angle, (layoutInfo.X + (layoutInfo.Width / 2D)) * ratio, (layoutInfo.Y + (layoutInfo.Height / 2D)) * ratio));

                // A photo whose file is missing is skipped, so the slot shows whatever lies
                // beneath rather than the placeholder.
                string path = CatalogTransaction.Instance.GetImagePath(mappingInfo.ImageId);
                if (File.Exists(path))
                {
                    // Decoded to the slot's scaled width, so the bitmap is no wider than the area
                    // it fills.
                    BitmapImage image = DrawingUtil.GetBitmapImage(path, (int)(layoutInfo.Width * ratio));
                    if (image != null)
                    {
                        ImageBrush imageBrush = new ImageBrush(image);
                        imageBrush.Stretch = Stretch.UniformToFill;
                        imageBrush.Freeze();

                        dc.DrawRectangle(imageBrush, null, new Rect(layoutInfo.X * ratio, layoutInfo.Y * ratio, layoutInfo.Width * ratio, layoutInfo.Height * ratio));
                    }
                }

                // Pop runs whether or not anything was drawn, matching the PushTransform above so
                // later photos are not rotated by this one.
                dc.Pop();
            }
        }

        /// <summary>
        /// Draws the frame picture around each mapped photo slot. A frame id on the mapping's
        /// ImageLayout takes precedence over the slot's own frame id. Placement always comes from
        /// the slot, not from the mapping's override, so frames do not follow a cut layout.
        /// </summary>
        public static void DrawAlbumFrameImage(DrawingContext dc, Page page, Layouts layouts, double ratio, string albumImagePath)
        {
            PageLayout pageLayout = layouts.AlbumLayouts[page.AlbumLayoutId].PageLayouts[page.PageLayoutIndex];
            LayoutInfo layoutInfo;

            foreach (MappingInfo mappingInfo in page.MappingInfos)
            {
                layoutInfo = pageLayout.ImageLayouts[mappingInfo.LayoutIndex].LayoutInfo;

                FrameImage frameImage = null;
                BitmapImage image = null;

                if (mappingInfo.ImageLayout != null && !StringUtil.IsNullOrEmpty(mappingInfo.ImageLayout.FrameImageId))
                {
                    // Override frames are fetched through LayoutTransaction, slot frames from the
                    // layouts dictionary passed in, where an unknown id throws.
                    frameImage = LayoutTransaction.Instance.GetFrameImage(mappingInfo.ImageLayout.FrameImageId);
                }
                else if (!StringUtil.IsNullOrEmpty(pageLayout.ImageLayouts[mappingInfo.LayoutIndex].FrameImageId)) 
                {
                    frameImage = layouts.FrameImages[pageLayout.ImageLayouts[mappingInfo.LayoutIndex].FrameImageId];
                }

                if (frameImage != null)
                {
                    string path = string.Format("{0}{1}", albumImagePath, frameImage.SourcePath);
                    // Frames are decoded at full size, with no decode width.
                    image = DrawingUtil.GetBitmapImage(path);
                }

                // The transform is pushed and popped even when there is no frame, which keeps the
                // pushes and pops paired.
                dc.PushTransform(new RotateTransform(layoutInfo.Angle, (layoutInfo.X + (layoutInfo.Width / 2D)) * ratio, (layoutInfo.Y + (layoutInfo.Height / 2D)) * ratio));

                if (frameImage != null)
                {
                    // Margins grow the slot outward before scaling, e.g. X 100, width 200 and left
                    // and right margins of 10 give X 90 and width 220, then times ratio.
                    dc.DrawImage(image, new Rect((layoutInfo.X - frameImage.LeftMargin) * ratio, (layoutInfo.Y - frameImage.TopMargin) * ratio, (frameImage.LeftMargin + layoutInfo.Width + frameImage.RightMargin) * ratio, (frameImage.TopMargin + layoutInfo.Height + frameImage.BottomMargin) * ratio));
                }

                dc.Pop();
            }
        }

        /// <summary>
        /// Draws the stickers defined by the page layout, not by the page, so every page using that
        /// layout shows the same stickers. Each sticker rotates about its top-left corner, not its
        /// centre.
        /// </summary>
        public static void DrawAlbumStickerImage(DrawingContext dc, Page page, Layouts layouts, double ratio, string albumImagePath)
        {
            PageLayout pageLayout = layouts.AlbumLayouts[page.AlbumLayoutId].PageLayouts[page.PageLayoutIndex];

            foreach (StickerLayout stickerLayout in pageLayout.StickerLayouts)
            {
                // An unknown StickerId throws from the dictionary lookup.
                StickerImage stickerImage = layouts.StickerImages[stickerLayout.StickerId];
                LayoutInfo layoutInfo = stickerLayout.LayoutInfo;

                string path = string.Format("{0}{1}", albumImagePath, stickerImage.SourcePath);

                // Decoded to the sticker's scaled width, like the photos.
                BitmapImage image = DrawingUtil.GetBitmapImage(path, (int)(stickerLayout.LayoutInfo.Width * ratio));
                ImageBrush imageBrush = new ImageBrush(image);
                imageBrush.Stretch = Stretch.UniformToFill;
                imageBrush.Freeze();

                dc.PushTransform(new RotateTransform(layoutInfo.Angle, layoutInfo.X * ratio, layoutInfo.Y * ratio));

                dc.DrawRectangle(imageBrush, null, new Rect(layoutInfo.X * ratio, layoutInfo.Y * ratio, layoutInfo.Width * ratio, layoutInfo.Height * ratio));

                dc.Pop();
            }
        }
    }
}
