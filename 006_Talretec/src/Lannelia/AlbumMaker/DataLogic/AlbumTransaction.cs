/*
 * Builds, edits and exports photo albums. A lazily created single instance turns image IDs or file
 * paths into catalog image IDs, lays them out over the page layouts of an album theme, and stores
 * the result through the album data handler. Creating an album, changing its theme and refreshing
 * it all rebuild the pages with the private CreateAlbum. AddImages and DeleteImages change the
 * existing pages in place, then save with an update type that names the change. Export walks the
 * pages in order and either writes a presentation document with backgrounds, framed and cropped
 * pictures and stickers, or renders each page to a numbered PNG file.
 */
using Talretec.Base.Type;
using Talretec.Model.Drawing;
using Talretec.Model.Presentation;
using Talretec.Office.Util;
using Lannelia.AlbumMaker.DataAccess;
using Lannelia.AlbumMaker.Filter;
using Lannelia.AlbumMaker.Model;
using Lannelia.AlbumMaker.Service;
using Lannelia.AlbumMaker.Util;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Image = Lannelia.AlbumMaker.Model.Image;

namespace Lannelia.AlbumMaker.DataLogic
{
    // Inside the namespace so that List<T> and Stream are the framework's, not Talretec.Base.Type's.
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 사진첩 트랜잭션.
    /// </summary>
    public sealed class AlbumTransaction
    {
        #region 생성자

        /// <summary>
        /// 생성자.
        /// </summary>
        private AlbumTransaction() { }

        #endregion


        #region 변수

        /// <summary>
        /// Created on the first read of Instance and reused for every later call.
        /// </summary>
        private static AlbumTransaction instance;

        /// <summary>
        /// Album store captured once when the single instance is built; every album read, insert,
        /// update and delete in this class goes through it.
        /// </summary>
        private AlbumDataHandler data_handler_album = AlbumDataHandler.Instance;

        #endregion


        #region 속성

        /// <summary>
        /// 싱글톤 객체.
        /// </summary>
        public static AlbumTransaction Instance
        {
            get
            {
                // The constructor is private, so this getter is the only place an instance is
                // made.
                if (instance == null)
                    instance = new AlbumTransaction();

                return instance;
            }
        }

        #endregion


        #region 함수


        /// <summary>
        /// 주어진 이미지 ID나 경로로 이미지 ID를 찾아 반환합니다.
        /// 이미지가 카탈로그에 없으면 카탈로그에 저장하고 그 이미지 ID를 반환합니다.
        /// </summary>
        /// <param name="imageIdOrPaths">이미지 ID나 이미지 파일 경로 컬렉션</param>
        /// <returns>이미지 ID 컬렉션</returns>
        private IList<string> GetImageIds(IList<string> imageIdOrPaths)
        {
            List<string> imageIds = new List<string>();

            foreach (string imageIdOrPath in imageIdOrPaths)
            {
                // Each entry is first tried as a catalog lookup; a null result sends the entry
                // down the file branch below.
                Image image = CatalogTransaction.Instance.GetImage(imageIdOrPath);                

                if (image == null)
                {
                    // An entry that is neither found in the catalog nor an existing file is
                    // dropped without error, so the result can be shorter than the input, while
                    // duplicates are kept. Example: [known ID, missing path, existing new file]
                    // gives two IDs, the second one just added to the catalog.
                    if (File.Exists(imageIdOrPath))
                        imageIds.Add(CatalogTransaction.Instance.AddImage(imageIdOrPath));
                }
                else
                {
                    imageIds.Add(image.Id);
                }
            }

            return imageIds;
        }

        /// <summary>
        /// Builds a new album in memory from an ordered list of image IDs but does not store it;
        /// callers save it. Images are placed slot by slot in list order, so the list order becomes
        /// the album's image order. The first page is always added, even for an empty list, which
        /// leaves one page with no mappings.
        /// </summary>
        private Album CreateAlbum(String id, String name, String description, String albumLayoutId, IList<String> imageIds)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumLayoutId), ErrorCode.INVALID_ARGUMENT);

            //이미지가 들어있는 큐
            Queue<string> queue = new Queue<string>(imageIds);
            //사진첩
            Album album = new Album(id, name, description, DateTime.Now, DateTime.Now);
            //사진첩 테마
            AlbumLayout albumLayout = LayoutDataHandler.Instance.SelectAlbumLayout(albumLayoutId);
            //현재 설정할 용지
            Page page = new Page(albumLayoutId, 0);
            //첫번째 용지 설정
            int mappingIndex = 0;
            foreach (ImageLayout imageLayout in albumLayout.PageLayouts[0].ImageLayouts)
            {
                if (queue.Count == 0) break;

                // The mapping index is the slot position within the page layout, counted from 0;
                // export later uses it to find the slot's frame and position.
                page.MappingInfos.Add(new MappingInfo(mappingIndex++, queue.Dequeue()));
            }

            album.Pages.Add(page);

            // Later pages cycle through page layouts 1 to Count-1, because layout 0 is used only
            // for the first page; a theme with a single layout reuses layout 0. A page that got no
            // image is not added. Example: slot counts [4,
            // 2, 3] and 10 images give pages of 4, 2, 3 and 1 images on layouts 0, 1, 2, 1.
            int firstLayout = albumLayout.PageLayouts.Count > 1 ? 1 : 0;
            while (queue.Count != 0)
            {
                int before = queue.Count;
                for (int i = firstLayout; i < albumLayout.PageLayouts.Count; i++)
                {
                    page = new Page(albumLayoutId, i);
                    int index = 0;

                    foreach (ImageLayout imageLayout in albumLayout.PageLayouts[i].ImageLayouts)
                    {
                        if (queue.Count == 0) break;

                        page.MappingInfos.Add(new MappingInfo(index++, queue.Dequeue()));
                    }

                    if (page.MappingInfos.Count != 0)
                        album.Pages.Add(page);
                }

                // Stops when a whole round of layouts took no image, for example when every later
                // layout has zero slots; without this the loop would never end while images
                // remain.
                if (queue.Count == before) break;
            }

            return album;
        }


        /// <summary>
        /// Returns the codec whose format GUID matches, or null when none does; it is only used to
        /// get the JPEG codec for re-saving photos.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] decoders = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo decoder in decoders)
            {
                if (decoder.FormatID == format.Guid)
                {
                    return decoder;
                }
            }
            return null;
        }


        /// <summary>
        /// 해당 앨범의 모든 이미지 크기의 합을 반환합니다.
        /// </summary>
        /// <param name="id">앨범 id</param>
        /// <returns>이미지 파일 크기</returns>
        public double GetAlbumImageSize(String id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);

            // Paths come from the catalog for each mapping, so an image mapped twice counts twice
            // and a missing file adds nothing. Example: files of 1000 and 2500 bytes give 3500.
            Album album = GetAlbum(id);

            double size = 0;

            foreach (Page page in album.Pages)
            {
                foreach (MappingInfo info in page.MappingInfos)
                {
                    string path = CatalogTransaction.Instance.GetImagePath(info.ImageId);
                    if (File.Exists(path))
                        size += new FileInfo(path).Length;
                }
            }
            return size;
        }


        /// <summary>
        /// HShow로 출력합니다.
        /// </summary>
        /// <param name="id">앨범 id</param>
        /// <param name="path">출력할 경로</param>
        public void ExportToHShow(String id, String path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.INVALID_ARGUMENT);

            Album album = GetAlbum(id);

            // The loop writes the first page into slide 0 and adds slides only for later pages, so
            // it relies on the blank document already holding one slide.
            Doc rtDoc = PresetDoc.Blank(PresetTheme.MsDefault("맑은 고딕", Emu.Length));
            // 9144000 by 6858000 EMU is 10 by 7.5 inches, a 4:3 slide that matches the 960 by 720
            // pixel canvas used below at 96 pixels per inch.
            rtDoc.SlideSize = Talretec.Base.Type.Size.Create(9144000, 6858000);
            rtDoc.SlideSizeType = eSizeType.screen4x3;

            int curSlideCount = 0;

            //변환 중에 만든 임시 이미지 파일들
            List<string> tempFiles = new List<string>();

            // Background and frame files are resolved against the process working directory plus
            // this folder; any that do not exist are simply not placed.
            string curDir = System.Environment.CurrentDirectory + "\\";
            string imageDir = "UxXml\\Drameza2016\\HShow\\Image\\";

            foreach (Page page in album.Pages)
            {
                if (curSlideCount != 0)
                {
                    Slide slide = Slide.Create(rtDoc.SlideMasters[0].Layouts[0]);
                    rtDoc.Slides.Add(slide);
                }

                Layouts layouts = LayoutTransaction.Instance.GetLayouts();
                // Each page's layout is looked up from that page's own album layout ID and page
                // layout index.
                AlbumLayout albumLayout = LayoutTransaction.Instance.GetAlbumLayout(page.AlbumLayoutId);
                PageLayout pageLayout = albumLayout.PageLayouts[page.PageLayoutIndex];
                // Built from the layout's page size and the 960 by 720 pixel slide; its X, Y,
                // Width and Height calls turn layout values into the pixel values that PxToLogical
                // then takes.
                Lannelia.AlbumMaker.Util.MatrixConverter converter = new Lannelia.AlbumMaker.Util.MatrixConverter(albumLayout.PageWidth, albumLayout.PageHeight, 960d, 720d);

                string bgImgPath = string.Empty;
                string frameImgPath = string.Empty;
                string imgPath = string.Empty;

                #region 배경 넣기

                // A background set on the page itself overrides the page layout's default.
                if (!StringUtil.IsNullOrEmpty(page.BackgroundImagePath))
                    bgImgPath = curDir + imageDir + page.BackgroundImagePath;
                else
                    bgImgPath = curDir + imageDir + pageLayout.BackgroundImagePath;

                if (File.Exists(bgImgPath))
                {
                    // The background covers the whole 960 by 720 pixel slide and is added before
                    // the photos.
                    Transformation tr = Transformation.Create(Talretec.Base.Type.Rect.Create(0, 0, UnitConverter.PxToLogical(960, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(720, rtDoc.LogicalUnit.Dpi)), null);
                    Picture imageBg = Picture.CreateFromFile(true, bgImgPath, tr);
                    rtDoc.Slides[curSlideCount].Forms.Add(imageBg, true);
                }

                #endregion

                #region 이미지 넣기

                LayoutInfo layoutInfo;
                FrameImage frameImage;
                System.Windows.Rect frameRect = new System.Windows.Rect();

                foreach (MappingInfo info in page.MappingInfos)
                {
                    // Reset for each image so the previous image's frame is never carried over.
                    frameImage = null;

                    // A frame chosen for this image takes priority; otherwise the template slot's
                    // frame is used, and with neither the image has no frame.
                    if (info.ImageLayout != null && !StringUtil.IsNullOrEmpty(info.ImageLayout.FrameImageId))
                        frameImage = LayoutTransaction.Instance.GetFrameImage(info.ImageLayout.FrameImageId);
                    else if (!StringUtil.IsNullOrEmpty(pageLayout.ImageLayouts[info.LayoutIndex].FrameImageId))
                        frameImage = layouts.FrameImages[pageLayout.ImageLayouts[info.LayoutIndex].FrameImageId];

                    // The template slot, found by the mapping's layout index, gives the default
                    // position, size and angle.
                    layoutInfo = pageLayout.ImageLayouts[info.LayoutIndex].LayoutInfo;

                    //사용자가 바꾼 배치 정보
                    if (info.ImageLayout != null)
                    {
                        LayoutInfo custom = info.ImageLayout.LayoutInfo;

                        // Relative values scale the template: a template width of 200 with factor
                        // 1.5 gives 300, and an angle factor of 0 removes the slot's rotation.
                        // Absolute values replace the template outright.
                        if (custom.IsRelative)
                            layoutInfo = new LayoutInfo(layoutInfo.X * custom.X, layoutInfo.Y * custom.Y, layoutInfo.Width * custom.Width, layoutInfo.Height * custom.Height, layoutInfo.Angle * custom.Angle, true);
                        else
                            layoutInfo = new LayoutInfo(custom.X, custom.Y, custom.Width, custom.Height, custom.Angle, false);
                    }

                    Talretec.Base.Type.Rect imageRect = Talretec.Base.Type.Rect.Create(converter.X(layoutInfo.X), converter.Y(layoutInfo.Y), converter.Width(layoutInfo.Width), converter.Height(layoutInfo.Height));

                    //액자
                    Picture framePicture = null;

                    if (frameImage != null)
                    {
                        frameImgPath = curDir + imageDir + frameImage.SourcePath;

                        if (File.Exists(frameImgPath))
                        {
                            // The frame grows the photo rectangle by its converted margins.
                            // Example: a photo at X 100 with a left margin converting to 10 and a
                            // right margin to 12 gives a frame at X 90 that is 22 wider.
                            frameRect.X = imageRect.X - converter.Width(frameImage.LeftMargin);
                            frameRect.Y = imageRect.Y - converter.Height(frameImage.TopMargin);
                            frameRect.Width = imageRect.Width + converter.Width(frameImage.LeftMargin) + converter.Width(frameImage.RightMargin);
                            frameRect.Height = imageRect.Height + converter.Height(frameImage.TopMargin) + converter.Height(frameImage.BottomMargin);

                            Transformation frameTran = Transformation.Create(Talretec.Base.Type.Rect.Create(UnitConverter.PxToLogical(frameRect.X, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Y, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Width, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Height, rtDoc.LogicalUnit.Dpi)), null);
                            framePicture = Picture.CreateFromFile(true, frameImgPath, frameTran);
                        }
                    }

                    imgPath = CatalogTransaction.Instance.GetImagePath(info.ImageId);

                    if (File.Exists(imgPath))
                    {
                        // This decoded bitmap is used only for its pixel size, which decides the
                        // crop further down.
                        BitmapImage bitmapImage = DrawingUtil.GetBitmapImage(imgPath, imageRect.Width);
                        Transformation imageTran = Transformation.Create(Talretec.Base.Type.Rect.Create(UnitConverter.PxToLogical(imageRect.X, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(imageRect.Y, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(imageRect.Width, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(imageRect.Height, rtDoc.LogicalUnit.Dpi)), null);
                        Picture picture;

                        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(imgPath))
                        {
                            // A new GUID name keeps temporary files apart; the path is built for
                            // every image, but a file is written only when the condition below
                            // holds.
                            string tempPath = DocumentInfo.TempSaveDir + "\\" + Guid.NewGuid() + ".jpg";

                            //BMP이거나 너무 큰 이미지는 JPG로 다시 저장
                            if (string.Compare(System.IO.Path.GetExtension(imgPath), ".bmp", true) == 0 || bitmap.Width > imageRect.Width && bitmap.Height > imageRect.Height)
                            {
                                System.Drawing.Bitmap resized = null;

                                if (bitmap.Width > imageRect.Width && bitmap.Height > imageRect.Height)
                                {
                                    System.Drawing.Size newSize = new System.Drawing.Size();

                                    // The shorter side is scaled to 2.5 times the slot's matching
                                    // side, keeping the aspect ratio. Example: 4000 by 3000 into a
                                    // 400 by 300 slot gives a height of 750 and a width of 4000 ×
                                    // 750 / 3000 = 1000.
                                    if (bitmap.Width > bitmap.Height)
                                    {
                                        newSize.Height = (int)(imageRect.Height * 2.5);
                                        newSize.Width = (int)(bitmap.Width * ((double)newSize.Height / bitmap.Height));
                                    }
                                    else
                                    {
                                        newSize.Width = (int)(imageRect.Width * 2.5);
                                        newSize.Height = (int)(bitmap.Height * ((double)newSize.Width / bitmap.Width));
                                    }

                                    resized = new System.Drawing.Bitmap(bitmap, newSize);
                                }

                                ImageCodecInfo codec = GetEncoder(ImageFormat.Jpeg);
                                System.Drawing.Imaging.Encoder quality = System.Drawing.Imaging.Encoder.Quality;
                                EncoderParameters parameters = new EncoderParameters(1);
                                // A single quality parameter set to 100 is passed to the JPEG
                                // encoder.
                                parameters.Param[0] = new EncoderParameter(quality, 100L);

                                // A BMP that is not oversized is re-encoded as JPEG at its own
                                // size.
                                if (resized == null)
                                    bitmap.Save(tempPath, codec, parameters);
                                else
                                    resized.Save(tempPath, codec, parameters);

                                // From here the picture is created from the temporary JPEG, which
                                // is recorded for deletion after saving.
                                imgPath = tempPath;
                                tempFiles.Add(tempPath);
                            }
                        }

                        picture = Picture.CreateFromFile(true, imgPath, imageTran);

                        //비율이 다르면 잘라서 맞춤
                        if (Math.Round((double)bitmapImage.PixelWidth / bitmapImage.PixelHeight, 3) != Math.Round((double)imageRect.Width / imageRect.Height, 3))
                        {
                            OffsetRect srcRect = null;
                            double scaledWidth = bitmapImage.PixelWidth * imageRect.Height / bitmapImage.PixelHeight;
                            double scaledHeight = bitmapImage.PixelHeight * imageRect.Width / bitmapImage.PixelWidth;
                            float cropX = Math.Abs((float)((scaledWidth - imageRect.Width) / scaledWidth));
                            float cropY = Math.Abs((float)((scaledHeight - imageRect.Height) / scaledHeight));

                            // A slot wider than the image trims top and bottom; otherwise left and
                            // right are trimmed.
                            if ((float)imageRect.Width / (float)imageRect.Height > (float)bitmapImage.PixelWidth / (float)bitmapImage.PixelHeight)
                                srcRect = OffsetRect.Create(0f, cropY / 2f, 0f, cropY / 2f);
                            else
                                srcRect = OffsetRect.Create(cropX / 2f, 0f, cropX / 2f, 0f);

                            picture.Image.SrcRect = srcRect;
                        }

                        if (framePicture != null)
                        {
                            // The frame and photo are grouped so the layout angle is applied once,
                            // to the whole group, around the frame rectangle.
                            Group group = Group.Create();
                            group.GroupShapeProperty.Transformation = Transformation.Create(Talretec.Base.Type.Rect.Create(UnitConverter.PxToLogical(frameRect.X, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Y, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Width, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Height, rtDoc.LogicalUnit.Dpi)), Degree.Create((float)layoutInfo.Angle));
                            // The child offset and extents equal the group's own rectangle, so
                            // children keep their own coordinates unscaled.
                            group.GroupShapeProperty.ChildOffset = Talretec.Base.Type.Point.Create(UnitConverter.PxToLogical(frameRect.X, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Y, rtDoc.LogicalUnit.Dpi));
                            group.GroupShapeProperty.ChildExtents = Talretec.Base.Type.Size.Create(UnitConverter.PxToLogical(frameRect.Width, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(frameRect.Height, rtDoc.LogicalUnit.Dpi));
                            // The photo is added before the frame, so the frame is drawn over it.
                            group.Childs.Add(picture);
                            group.Childs.Add(framePicture);
                            rtDoc.Slides[curSlideCount].Forms.Add(group, true);
                        }
                        else
                        {
                            rtDoc.Slides[curSlideCount].Forms.Add(picture, true);
                        }
                    }
                }

                #endregion

                #region 스티커 넣기

                string stickerPath = string.Empty;
                LayoutInfo stickerInfo = null;

                // Sticker paths come straight from the sticker image's SourcePath, not from the
                // working-directory folder used for backgrounds and frames.
                foreach (StickerLayout sticker in pageLayout.StickerLayouts)
                {
                    stickerPath = layouts.StickerImages[sticker.StickerId].SourcePath;
                    stickerInfo = sticker.LayoutInfo;

                    Talretec.Base.Type.Rect stickerRect = Talretec.Base.Type.Rect.Create(converter.X(stickerInfo.X), converter.Y(stickerInfo.Y), converter.Width(stickerInfo.Width), converter.Height(stickerInfo.Height));
                    DrawingUtil.GetBitmapImage(stickerPath, stickerRect.Width);
                    Transformation tr = Transformation.Create(Talretec.Base.Type.Rect.Create(UnitConverter.PxToLogical(stickerRect.X, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(stickerRect.Y, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(stickerRect.Width, rtDoc.LogicalUnit.Dpi), UnitConverter.PxToLogical(stickerRect.Height, rtDoc.LogicalUnit.Dpi)), null);

                    Picture stickerPicture = Picture.CreateFromFile(true, stickerPath, tr);

                    rtDoc.Slides[curSlideCount].Forms.Add(stickerPicture, true);
                }

                #endregion

                // Counts pages written so far; it is also the index of the slide that the next
                // page writes to.
                curSlideCount++;
            }

            Talretec.Filter.Presentation.Writer writer = Talretec.Filter.Presentation.Writer.Create(rtDoc);
            writer.Save(path);

            // Deleted only after saving, because the pictures were created from these paths.
            foreach (string tempFile in tempFiles)
            {
                if (File.Exists(tempFile))
                    File.Delete(tempFile);
            }
        }

        

        /// <summary>
        /// PNG로 출력합니다.
        /// </summary>
        /// <param name="id">앨범 id</param>
        /// <param name="dirPath">출력할 경로</param>
        public void ExportToPng(String id, String dirPath)
        {
            // The page count comes from the stored album, and each page image is produced by
            // DrawingUtil from the album ID and page index.
            Album album = data_handler_album.SelectAlbum(id);

            if (Directory.Exists(dirPath) == false)
                Directory.CreateDirectory(dirPath);

            for (int i = 0; i < album.Pages.Count; i++)
            {
                ImageSource imageSource = DrawingUtil.GetAlbumSheetBitmap(id, i);
                DrawingVisual visual = new DrawingVisual();
                DrawingContext dc = visual.RenderOpen();
                dc.DrawImage(imageSource, new System.Windows.Rect(0, 0, imageSource.Width, imageSource.Height));

                dc.Close();

                // Rendering at 96 DPI makes the pixel size equal to the source's width and height
                // in device-independent units, cut down to whole pixels.
                RenderTargetBitmap rtb = new RenderTargetBitmap((int)imageSource.Width, (int)imageSource.Height, 96d, 96d, PixelFormats.Pbgra32);

                rtb.Render(visual);

                PngBitmapEncoder encoder = new PngBitmapEncoder();

                encoder.Frames.Add(BitmapFrame.Create(rtb));

                // Files are numbered from 1 in page order, and a file with the same name in the
                // folder is overwritten.
                using (Stream outStream = File.Create(dirPath + "\\" + (i + 1) + ".png"))
                    encoder.Save(outStream);
            }
        }

        /// <summary>
        /// 사진첩 생성(이미 존재하는 이미지, 현재 설정된 기본 테마 사용).
        /// </summary>
        /// <param name="name">사진첩 이름</param>
        /// <param name="layoutId">템플릿 ID</param>
        /// <param name="imageIdOrPaths">이미지 ID나 파일 경로 리스트</param>
        /// <returns>앨범 아이디.</returns>
        public string CreateAlbum(String name, String layoutId, IList<String> imageIdOrPaths)
        {
            // Passes an empty description to the full overload.
            return CreateAlbum(name, layoutId, String.Empty, imageIdOrPaths);
        }

        /// <summary>
        /// 사진첩 생성.
        /// </summary>
        /// <param name="name">사진첩 이름</param>
        /// <param name="layoutId">템플릿 ID</param>
        /// <param name="description">앨범 설명</param>
        /// <param name="imageIdOrPaths">이미지 ID나 파일 경로 리스트</param>
        /// <returns>앨범 아이디.</returns>
        public string CreateAlbum(String name, String layoutId, String description, IList<String> imageIdOrPaths)
        {

            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(name), ErrorCode.INVALID_ARGUMENT);

            var layoutManager = LayoutTransaction.Instance;

            var layouts = layoutManager.GetLayouts();
            // A new GUID string becomes the album ID and is returned so the caller can refer to
            // the stored album.
            var id = System.Guid.NewGuid().ToString();
            // Entries that resolve to no image are dropped before layout.
            var album = CreateAlbum(id, name, description, layoutId, GetImageIds(imageIdOrPaths));
            data_handler_album.InsertAlbum(album);

            return id;
        }

        /// <summary>
        /// 사진첩 이름을 변경합니다.
        /// </summary>
        /// <param name="id">앨범 id</param>
        /// <param name="albumName">앨범이름</param>
        public void ChangeAlbumName(String id, String albumName)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumName), ErrorCode.INVALID_ARGUMENT);

            var album = data_handler_album.SelectAlbum(id);

            // Nothing is written when the name is unchanged, so LastWriteTime only moves on a real
            // rename.
            if (!album.Name.Equals(albumName))
            {
                album.Name = albumName;
                album.LastWriteTime = DateTime.Now;
                data_handler_album.UpdateAlbum(id, AlbumUpdateType.NameChanged, album);
            }
        }

        /// <summary>
        /// 앨범테마를 변경합니다.
        /// </summary>
        /// <param name="id">앨범 id</param>
        /// <param name="albumLayoutId">변경할 테마 id</param>
        public void ChangeAlbumTheme(string id, String albumLayoutId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumLayoutId), ErrorCode.INVALID_ARGUMENT);

            // Read first so the ID, name and description carry over to the rebuilt album.
            var oldAlbum = GetAlbum(id);

            List<string> imageIds = new List<string>();
            // Image order comes from the catalog's list for this album, not from the current
            // pages.
            foreach (var image in CatalogTransaction.Instance.GetImages(id))
            {
                imageIds.Add(image.Id);
            }

            //앨범 페이지 재생성.
            var album = CreateAlbum(oldAlbum.Id, oldAlbum.Name, oldAlbum.Description, albumLayoutId, imageIds);
            album.LastWriteTime = DateTime.Now;

            // Every page is rebuilt from scratch on the new theme, so backgrounds and per-image
            // layouts on the old pages do not carry over.
            data_handler_album.UpdateAlbum(id, AlbumUpdateType.ThemeChanged, album);
        }

        /// <summary>
        /// 앨범을 새로고침합니다. 이미지가 제거된 앨범인 경우 그 이미지를 제외시킵니다.
        /// </summary>
        /// <param name="albumId">앨범 아이디.</param>
        public void RefreshAlbum(string albumId)
        {
            var album = GetAlbum(albumId);
            var imageIds = new List<String>();
            var images = CatalogTransaction.Instance.GetImages(albumId);

            foreach (var image in images)
            {
                // Only catalog images whose file still exists are kept, in catalog order.
                if (File.Exists(image.Path))
                {
                    imageIds.Add(image.Id);
                }
            }                        

            // An album left with no existing images is deleted instead of being rebuilt.
            if(imageIds.Count == 0)
            {
                data_handler_album.DeleteAlbum(albumId);
                return;
            }

            // The rebuild uses the theme of the first page, so the stored album needs at least one
            // page here.
            Album album_tmp = CreateAlbum(albumId, album.Name, album.Description, album.Pages[0].AlbumLayoutId, imageIds);
            
            data_handler_album.UpdateAlbum(albumId, AlbumUpdateType.RefreshLayout, album_tmp);
        }

        /// <summary>
        /// 주어진 이미지 ID나 경로로 이미지들을 앨범에 추가.
        /// </summary>
        /// <param name="id">앨범 id</param>
        /// <param name="imageIdOrPaths">이미지 ID나 경로 리스트</param>
        public void AddImages(String id, IList<String> imageIdOrPaths)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);
            Debug.AssertThrow(imageIdOrPaths != null && imageIdOrPaths.Count != 0, ErrorCode.INVALID_ARGUMENT);

            // New images are resolved, and any new files are added to the catalog, before the
            // album is read.
            Queue<string> queue = new Queue<string>(GetImageIds(imageIdOrPaths));
            Album album = GetAlbum(id);
            AlbumLayout albumLayout = LayoutTransaction.Instance.GetAlbumLayout(album.Pages[album.Pages.Count - 1].AlbumLayoutId);
            int layoutIndex = 0;

            var lastPage = album.Pages[album.Pages.Count - 1];
                        
            // Empty slots on the last page are filled first. Example: a 4-slot layout with
            // mappings at 0 and 1 gets new images in slots 2 and 3.
            foreach (ImageLayout imageLayout in albumLayout.PageLayouts[lastPage.PageLayoutIndex].ImageLayouts)
            {
                if (queue.Count == 0) break;

                // A slot counts as used when any mapping already has its layout index.
                var tempMapInfos = lastPage.MappingInfos.Find(info => info.LayoutIndex == layoutIndex);
                
                if (tempMapInfos == null)
                {
                   lastPage.MappingInfos.Add(new MappingInfo(layoutIndex, queue.Dequeue()));
                }
                
                layoutIndex++;                        
            }

            
            int pageIndex = 0;
            // New pages continue with the layout after the last page's. After the last layout this
            // wraps to 1, since layout 0 is kept for the first page; a theme with a single layout
            // reuses layout 0. Example: with 3 layouts and a
            // last page on layout 2, next is 1.
            int firstLayout = albumLayout.PageLayouts.Count > 1 ? 1 : 0;
            int next = lastPage.PageLayoutIndex + 1 == albumLayout.PageLayouts.Count ? firstLayout : (lastPage.PageLayoutIndex + 1);
            int emptyLayouts = 0;

            for (int i = next; i < albumLayout.PageLayouts.Count; i++)
            {
                if (queue.Count == 0) break;

                // New pages take the theme ID of the last page's layout and number their slots
                // from 0.
                Page page2 = new Page(albumLayout.Id, i);
                layoutIndex = 0;

                foreach (ImageLayout imageLayout in albumLayout.PageLayouts[i].ImageLayouts)
                {
                    if (queue.Count == 0) break;

                    page2.MappingInfos.Add(new MappingInfo(layoutIndex++, queue.Dequeue()));
                }

                // A page that got images resets the count of empty layouts in a row; only pages
                // with at least one image are added.
                if (page2.MappingInfos.Count != 0)
                {
                    album.Pages.Add(page2);
                    pageIndex++;
                    emptyLayouts = 0;
                }
                else if (++emptyLayouts == albumLayout.PageLayouts.Count - firstLayout)
                    break;

                // Setting i to firstLayout - 1 lets the loop's increment continue at firstLayout.
                // The loop ends when the queue is empty, or when a whole round of layouts has no
                // slot.
                if(i == albumLayout.PageLayouts.Count - 1)
                    i = firstLayout - 1;

            }                       

            album.LastWriteTime = DateTime.Now;

            // The IDs are resolved a second time for the update call.
            data_handler_album.UpdateAlbum(id, AlbumUpdateType.PhotoAdded, album, GetImageIds(imageIdOrPaths));

        }

        /// <summary>
        /// 이미지를 변경합니다.
        /// </summary>
        /// <param name="albumId">앨범 id</param>
        /// <param name="targetImageOrder">바꿀 이미지의 앨범 내 순서</param>
        /// <param name="newImageId">바꿀 디디 이미지아이디</param>
        public void ChangeImage(string albumId, string targetImageOrder, string newImageId)
        {
            // Order counts mappings page by page and slot by slot from 0 and is compared as text.
            // Example: "5" matches the sixth image. With no match, nothing is changed or saved.
            Album album = data_handler_album.SelectAlbum(albumId);

            int order = 0;

            foreach (Page page in album.Pages)
            {
                foreach (MappingInfo info in page.MappingInfos)
                {
                    if (targetImageOrder.Equals(order.ToString()))
                    {
                        info.ImageId = newImageId;

                        // Only the first match is changed and saved before returning.
                        data_handler_album.UpdateAlbum(albumId, AlbumUpdateType.PhotoChanged, album, targetImageOrder, newImageId);
                        return;
                    }
                    order++;
                }
            }
        }

        /// <summary>
        /// 이미지들을 삭제합니다.
        /// </summary>
        /// <param name="albumId">앨범 id</param>
        /// <param name="ordersInAlbum">삭제할 이미지 order가 리스트로 들어갑니다.</param>
        public void DeleteImages(string albumId, List<int> ordersInAlbum)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), ErrorCode.INVALID_ARGUMENT);
            Debug.AssertThrow(ordersInAlbum != null && ordersInAlbum.Count != 0, ErrorCode.INVALID_ARGUMENT);

            Album album = data_handler_album.SelectAlbum(albumId);

            //데이터 베이스에 있는 이미지 리스트 중에서 현재 앨범에 추가된 이미지들을 리스트에 추가.
            IList<Image> images = CatalogTransaction.Instance.GetImages(albumId);

            // Removing from the last entry back keeps the earlier positions valid when the list is
            // ascending.
            for (int i = ordersInAlbum.Count - 1; i >= 0; i--)
            {
                images.RemoveAt(ordersInAlbum[i]);
            }

            // The remaining images, in catalog order, are dealt back into the existing slots.
            Queue<string> queue = new Queue<string>(images.Count());

            foreach (var image in images)
            {
                queue.Enqueue(image.Id);
            }

            int lastPageIndex = album.Pages.Count - 1;

            for (int i = 0; i < album.Pages.Count; i++)
            {
                int lastImageIndex = -1;

                for (int j = 0; j < album.Pages[i].MappingInfos.Count; j++)
                {
                    if (queue.Count != 0)
                    {
                        // Each slot keeps its layout index but gets a new mapping, so other
                        // settings on the old mapping are dropped.
                        album.Pages[i].MappingInfos[j] = new MappingInfo(album.Pages[i].MappingInfos[j].LayoutIndex, queue.Dequeue());
                        lastImageIndex = j;
                    }
                }

                // Mappings after the last filled slot are removed. Example: eight images on two
                // 4-slot pages with two deleted leave page 2 with two mappings and remove its last
                // two.
                if (lastImageIndex < album.Pages[i].MappingInfos.Count - 1)
                {
                    album.Pages[i].MappingInfos.RemoveRange(lastImageIndex + 1, album.Pages[i].MappingInfos.Count - 1 - lastImageIndex);
                }

                // When every image is gone, the first page stays with no mappings while all later
                // pages are removed.
                if (queue.Count == 0)
                {
                    lastPageIndex = i;
                    break;
                }
            }

            if (lastPageIndex < album.Pages.Count - 1)
            {
                album.Pages.RemoveRange(lastPageIndex + 1, album.Pages.Count - 1 - lastPageIndex);
            }

            album.LastWriteTime = DateTime.Now;

            // The deleted orders are passed on with the updated album.
            data_handler_album.UpdateAlbum(albumId, AlbumUpdateType.PhotoRemoved, album, ordersInAlbum);
        }

        /// <summary>
        /// ID에 해당하는 앨범을 삭제합니다.
        /// </summary>
        /// <param name="id">삭제할 앨범 ID</param>
        public void DeleteAlbum(String id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);

            data_handler_album.DeleteAlbum(id);
        }

        /// <summary>
        /// 모든 앨범을 가져옵니다.
        /// </summary>
        /// <returns>ID를 키 값으로 갖는 앨범 딕셔너리</returns>
        public Dictionary<String, Album> GetAllAlbums()
        {
            // Returns the handler's dictionary keyed by album ID as is.
            return data_handler_album.SelectAllAlbums();
        }

        /// <summary>
        /// ID에 해당하는 앨범의 이름을 가져옵니다.
        /// </summary>
        /// <param name="id">앨범의 ID</param>
        /// <returns>앨범 이름</returns>
        public String GetAlbumName(String id)
        {
            var album = GetAlbum(id);
            return album.Name;
        }

        /// <summary>
        /// ID에 해당하는 앨범을 가져옵니다.
        /// </summary>
        /// <param name="id">앨범의 ID</param>
        /// <returns>앨범 객체</returns>
        public Album GetAlbum(String id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);

            return data_handler_album.SelectAlbum(id);
        }

        /// <summary>
        /// ID에 해당하는 앨범의 이미지 개수를 가져옵니다.
        /// </summary>
        /// <param name="albumId">앨범의 ID</param>
        /// <returns>앨범의 이미지 개수</returns>
        public int GetImageCount(String albumId)
        {
            // Counted from the catalog's images for the album, not from its page mappings.
            return CatalogTransaction.Instance.GetImages(albumId).Count;
        }

        /// <summary>
        /// ID에 해당하는 앨범의 첫 번째 이미지를 반환합니다.
        /// </summary>
        /// <param name="id">앨범 ID</param>
        public Image GetFirstImage(String id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), ErrorCode.INVALID_ARGUMENT);

            Album album = data_handler_album.SelectAlbum(id);
            // Null is returned for a missing album, no pages or an empty first page.
            if (album == null) return null;
            if (album.Pages == null || album.Pages.Count == 0) return null;
            if (album.Pages[0].MappingInfos == null || album.Pages[0].MappingInfos.Count == 0) return null;

            return CatalogTransaction.Instance.GetImage(album.Pages[0].MappingInfos[0].ImageId);
        }

        /// <summary>
        /// 주어진 이미지가 앨범의 몇 번째 페이지에 있는지 찾아 인덱스 리스트로 반환합니다.
        /// </summary>
        /// <param name="albumId">앨범 ID</param>
        /// <param name="imageId">이미지 ID</param>
        public IList<Int32> GetPageIndexs(String albumId, String imageId)
        {
            Album album = data_handler_album.SelectAlbum(albumId);

            // A missing album gives null rather than an empty list.
            if (album == null) return null;

            int index = 0;

            List<Int32> pageIndexes = new List<Int32>();

            foreach (Page page in album.Pages)
            {
                foreach (MappingInfo info in page.MappingInfos)
                {
                    // One entry is added per matching mapping, so an image placed twice on page 2
                    // gives [2, 2].
                    if (imageId.Equals(info.ImageId))
                    {
                        pageIndexes.Add(index);
                    }
                }
                // The index advances once per page, so it is the page index, not a mapping
                // position.
                index++;
            }

            return pageIndexes;
        }

        /// <summary>
        /// 앨범 내에 해당 이미지가 존재하는지 여부를 반환합니다.
        /// </summary>
        /// <param name="albumId">앨범 ID</param>
        /// <param name="imageId">이미지 ID</param>
        /// <returns>존재하면 true, 부재하면 false</returns>
        public bool ExistsImage(String albumId, String imageId)
        {
            // Checks the catalog's image list for the album rather than the page mappings.
            foreach (var image in CatalogTransaction.Instance.GetImages(albumId))
            {
                if (image.Id.Equals(imageId))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 이미지가 0개인 앨범들을 삭제합니다.
        /// </summary>
        public void RemoveEmptyAlbums()
        {
            var albums = data_handler_album.SelectAllAlbums().Values;

            for (int i = albums.Count - 1; i >= 0; i--)
            {
                // Each album is judged by its catalog image count; albums are visited from the
                // last to the first.
                if (GetImageCount(albums.ElementAt(i).Id) == 0)
                {
                    data_handler_album.DeleteAlbum(albums.ElementAt(i).Id);
                }
            }
        }

        #endregion
    }
}
