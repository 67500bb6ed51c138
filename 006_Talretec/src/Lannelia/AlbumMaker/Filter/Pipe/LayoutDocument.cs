/*
 * Reads the layout definitions from the embedded Layout.xml resource. These are frame images,
 * sticker images, and album layouts made of page layouts that hold image and sticker placements.
 * Create replaces the file at the path with the resource text, and Load then builds one Layouts
 * object from it in three passes: FrameImages, StickerImages and AlbumLayouts. Unlike
 * AlbumDocument and CatalogDocument, Load checks no attributes. A missing required one makes its
 * .Value access throw NullReferenceException, and a malformed number throws FormatException.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using Talretec.Office.Util;
using Lannelia.AlbumMaker.Model;
using Talretec.Base.Type;

namespace Lannelia.AlbumMaker.Filter.Pipe
{
    // Inside the namespace so that List<T> is the framework's, not Talretec.Base.Type's.
    using System.Collections.Generic;

    sealed class LayoutDocument
    {
        public void Create(String path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);

            // Any existing file is deleted first, so after this call the file matches the embedded
            // resource. Unlike the other Create methods, failures here are not wrapped in a new
            // exception.
            if (File.Exists(path))
                File.Delete(path);

            using (StreamWriter sw = new StreamWriter(path))
            {
                StreamResourceInfo info = Application.GetResourceStream(new Uri("/AlbumMaker;component/Resources/Data/Layout.xml", UriKind.Relative));
                using (StreamReader sr = new StreamReader(info.Stream))
                {
                    sw.Write(sr.ReadToEnd());
                }
            }
        }

        public Layouts Load(String path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);
            
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(path);

            Layouts layouts = new Layouts();

            #region FrameImage

            foreach (XmlNode frameImageNode in xmlDocument.SelectNodes("Layouts/FrameImages/FrameImage"))
            {
                // Id and SourcePath are required. The Id is also the key in layouts.FrameImages.
                FrameImage frameImage = new FrameImage(frameImageNode.Attributes["Id"].Value, frameImageNode.Attributes["SourcePath"].Value);

                if (frameImageNode.Attributes["ContentMargin"] != null)
                {
                    // ContentMargin is four comma-separated numbers in left, top, right, bottom
                    // order. For example, "10,20,10,30" gives LeftMargin 10, TopMargin 20,
                    // RightMargin 10 and BottomMargin 30. Fewer than four parts throws
                    // IndexOutOfRangeException.
                    string[] tWithdrawalMargin = frameImageNode.Attributes["ContentMargin"].Value.Split(',');
                    frameImage.LeftMargin = double.Parse(tWithdrawalMargin[0]);
                    frameImage.TopMargin = double.Parse(tWithdrawalMargin[1]);
                    frameImage.RightMargin = double.Parse(tWithdrawalMargin[2]);
                    frameImage.BottomMargin = double.Parse(tWithdrawalMargin[3]);
                }

                layouts.FrameImages.Add(frameImage.Id, frameImage);
            }

            #endregion

            #region Sticker
            foreach (XmlNode stickerImageNode in xmlDocument.SelectNodes("Layouts/StickerImages/StickerImage"))
            {
                // A sticker image needs only Id and SourcePath and is keyed by its Id.
                StickerImage stickerImage = new StickerImage(stickerImageNode.Attributes["Id"].Value, stickerImageNode.Attributes["SourcePath"].Value);
                layouts.StickerImages.Add(stickerImage.Id, stickerImage);
            }
            #endregion

            foreach (XmlNode albumLayoutNode in xmlDocument.SelectNodes("Layouts/AlbumLayouts/AlbumLayout"))
            {
                // Id, Name, ThumbnailImagePath, PageWidth and PageHeight are all required.
                // PageWidth and PageHeight are parsed as doubles under the current culture.
                AlbumLayout albumLayout = new AlbumLayout(albumLayoutNode.Attributes["Id"].Value,
                                                            albumLayoutNode.Attributes["Name"].Value,
                                                            albumLayoutNode.Attributes["ThumbnailImagePath"].Value,
                                                            double.Parse(albumLayoutNode.Attributes["PageWidth"].Value),
                                                            double.Parse(albumLayoutNode.Attributes["PageHeight"].Value));

                List<PageLayout> pageLayouts = new List<PageLayout>();

                // Page layouts keep their document order in the list.
                foreach (XmlNode pageLayoutNode in albumLayoutNode.SelectNodes("PageLayout"))
                {
                    PageLayout pageLayout = new PageLayout();

                    if (pageLayoutNode.Attributes["BackgroundImagePath"] != null)
                        pageLayout.BackgroundImagePath = pageLayoutNode.Attributes["BackgroundImagePath"].Value;

                    List<ImageLayout> imageLayouts = new List<ImageLayout>();
                    foreach (XmlNode imageLayoutNode in pageLayoutNode.SelectNodes("ImageLayouts/ImageLayout"))
                    {
                        // Each ImageLayout needs a LayoutInfo child with X, Y, Width, Height,
                        // Angle and Relative. A missing child leaves layoutInfoNode null, and the
                        // attribute access below then throws.
                        XmlNode layoutInfoNode = imageLayoutNode.SelectSingleNode("LayoutInfo");

                        ImageLayout imageLayout = new ImageLayout(new LayoutInfo(double.Parse(layoutInfoNode.Attributes["X"].Value),
                                                                    double.Parse(layoutInfoNode.Attributes["Y"].Value),
                                                                    double.Parse(layoutInfoNode.Attributes["Width"].Value),
                                                                    double.Parse(layoutInfoNode.Attributes["Height"].Value),
                                                                    double.Parse(layoutInfoNode.Attributes["Angle"].Value),
                                                                    bool.Parse(layoutInfoNode.Attributes["Relative"].Value)));

                        // FrameImageId is optional. Unlike in AlbumDocument.Load, an empty value
                        // is kept as is.
                        if (imageLayoutNode.Attributes["FrameImageId"] != null)
                            imageLayout.FrameImageId = imageLayoutNode.Attributes["FrameImageId"].Value;

                        imageLayouts.Add(imageLayout);
                    }

                    pageLayout.ImageLayouts = imageLayouts;

                    #region Sticker
                    List<StickerLayout> stickerLayouts = new List<StickerLayout>();
                    foreach (XmlNode stickerLayoutNode in pageLayoutNode.SelectNodes("StickerLayouts/StickerLayout"))
                    {
                        XmlNode layoutInfoNode = stickerLayoutNode.SelectSingleNode("LayoutInfo");

                        StickerLayout stickerLayout = new StickerLayout(new LayoutInfo(double.Parse(layoutInfoNode.Attributes["X"].Value),
                                                                                            double.Parse(layoutInfoNode.Attributes["Y"].Value),
                                                                                            double.Parse(layoutInfoNode.Attributes["Width"].Value),
                                                                                            double.Parse(layoutInfoNode.Attributes["Height"].Value),
                                                                                            double.Parse(layoutInfoNode.Attributes["Angle"].Value),
                                                                                            bool.Parse(layoutInfoNode.Attributes["Relative"].Value)));

                        // The sticker id comes from the StickerLayout element's own Id attribute
                        // and is optional. Its LayoutInfo child is required, as for image layouts.
                        if (stickerLayoutNode.Attributes["Id"] != null)
                            stickerLayout.StickerId = stickerLayoutNode.Attributes["Id"].Value;

                        stickerLayouts.Add(stickerLayout);
                    }
                    pageLayout.StickerLayouts = stickerLayouts;

                    #endregion

                    pageLayouts.Add(pageLayout);
                }

                albumLayout.PageLayouts = pageLayouts;

                layouts.AlbumLayouts.Add(albumLayout.Id, albumLayout);
            }
            return layouts;
        }

        public void Save()
        {
        }
    }
}
