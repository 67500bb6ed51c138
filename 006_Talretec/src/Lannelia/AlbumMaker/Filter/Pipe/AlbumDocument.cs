/*
 * Converts between the album XML file and a dictionary of Album objects keyed by album Id, and
 * seeds a new file from the Album.xml template embedded in the AlbumMaker assembly. Load walks
 * Albums/Album, then each Page, then each MappingInfo with its optional ImageLayout/LayoutInfo. At
 * each level it checks the required attributes and throws FileFormatException naming the first one
 * missing. Save writes the same nesting through DocumentInfo.WriterSettings. Albums without pages
 * are dropped on Load, so they do not survive a Save followed by a Load. DocumentManager calls
 * Create when the file is absent and treats any exception from Load as a damaged file.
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

    /// <summary>
    /// Holds no state. Each call works only on its arguments and the file at the given path.
    /// </summary>
    sealed class AlbumDocument
    {
        public void Create(String path)
        {
            // The path must be non-empty and must not name an existing file. Unlike
            // LayoutDocument.Create, this method never overwrites.
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);
            Debug.AssertThrow(!File.Exists(path), ErrorCode.E_INVALIDARG);

            try
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    // The relative pack URI names the embedded Album.xml resource of the
                    // AlbumMaker assembly. Its whole text is copied unchanged into the new file.
                    StreamResourceInfo info = Application.GetResourceStream(new Uri("/AlbumMaker;Component/Resources/Data/Album.xml", UriKind.Relative));
                    using (StreamReader sr = new StreamReader(info.Stream))
                    {
                        sw.Write(sr.ReadToEnd());
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, whether opening the target file or reading the resource, is
                // rethrown as a plain Exception that carries the original as InnerException.
                throw new Exception("앨범 데이터를 생성할 수 없습니다.", e);
            }
        }

        public Dictionary<String, Album> Load(String path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);

            XmlDocument xmlDocument = new XmlDocument();
            // XmlDocument.Load throws XmlException on malformed XML, and an IO exception if the
            // path cannot be read. Neither is caught here, so both reach the caller.
            xmlDocument.Load(path);

            Dictionary<string, Album> albums = new Dictionary<string, Album>();

            //# <Albums>
            foreach (XmlNode albumNode in xmlDocument.SelectNodes(@"Albums/Album"))
            {
                //# <Albums> <Album>
                if (albumNode.Attributes["Id"] == null || StringUtil.IsNullOrEmpty(albumNode.Attributes["Id"].Value))
                    throw new FileFormatException("Albums/Album 엘리먼트에 Id 속성이 존재하지 않습니다.");
                if (albumNode.Attributes["Name"] == null || StringUtil.IsNullOrEmpty(albumNode.Attributes["Name"].Value))
                    throw new FileFormatException("Albums/Album 엘리먼트에 Name 속성이 존재하지 않습니다.");
                // An empty Description, as in Description="", is accepted. Only an absent
                // attribute is rejected.
                if (albumNode.Attributes["Description"] == null)    //# Not StringUtil.IsNullorEmpty
                    throw new FileFormatException("Albums/Album 엘리먼트에 Description 속성이 존재하지 않습니다.");
                if (albumNode.Attributes["CreationTime"] == null || StringUtil.IsNullOrEmpty(albumNode.Attributes["CreationTime"].Value))
                    throw new FileFormatException("Albums/Album 엘리먼트에 CreationTime 속성이 존재하지 않습니다.");
                if (albumNode.Attributes["LastWriteTime"] == null || StringUtil.IsNullOrEmpty(albumNode.Attributes["LastWriteTime"].Value))
                    throw new FileFormatException("Albums/Album 엘리먼트에 LastWriteTime 속성이 존재하지 않습니다.");
                // Both times are parsed with DateTime.Parse under the current culture, matching
                // Save, which writes them with DateTime.ToString. A value written under a
                // different culture's format may throw FormatException here.
                Album album = new Album(albumNode.Attributes["Id"].Value,
                                            albumNode.Attributes["Name"].Value,
                                            albumNode.Attributes["Description"].Value,
                                            DateTime.Parse(albumNode.Attributes["CreationTime"].Value),
                                            DateTime.Parse(albumNode.Attributes["LastWriteTime"].Value));

                List<Page> pages = new List<Page>();

                //# <Albums> <Album> <Page>
                foreach (XmlNode pageNode in albumNode.SelectNodes("Page"))
                {
                    //# <Albums> <Album> <Page>s
                    if (pageNode.Attributes["AlbumLayoutId"] == null || StringUtil.IsNullOrEmpty(pageNode.Attributes["AlbumLayoutId"].Value))
                        throw new FileFormatException("Albums/Album/Page 엘리먼트에 AlbumLayoutId 속성이 존재하지 않습니다.");
                    // PageLayoutIndex must be an integer string. For example, int.Parse throws
                    // FormatException on "1.5".
                    if (pageNode.Attributes["PageLayoutIndex"] == null || StringUtil.IsNullOrEmpty(pageNode.Attributes["PageLayoutIndex"].Value))
                        throw new FileFormatException("Albums/Album/Page 엘리먼트에 PageLayoutIndex 속성이 존재하지 않습니다.");
                    Page page = new Page(pageNode.Attributes["AlbumLayoutId"].Value,
                                            int.Parse(pageNode.Attributes["PageLayoutIndex"].Value));

                    // BackgroundImagePath is optional. When it is absent, the Page keeps whatever
                    // value its constructor gave it.
                    if (pageNode.Attributes["BackgroundImagePath"] != null)
                        page.BackgroundImagePath = pageNode.Attributes["BackgroundImagePath"].Value;

                    List<MappingInfo> mappingInfos = new List<MappingInfo>();

                    //# <Albums> <Album> <Page> <MappingInfo>s
                    foreach (XmlNode mappingInfoNode in pageNode.SelectNodes("MappingInfo"))
                    {
                        //# <Albums> <Album> <Page> <MappingInfo>
                        if (mappingInfoNode.Attributes["LayoutIndex"] == null || StringUtil.IsNullOrEmpty(mappingInfoNode.Attributes["LayoutIndex"].Value))
                            throw new FileFormatException("Albums/Album/Page/MappingInfo 엘리먼트에 LayoutIndex 속성이 존재하지 않습니다.");
                        if (mappingInfoNode.Attributes["ImageId"] == null || StringUtil.IsNullOrEmpty(mappingInfoNode.Attributes["ImageId"].Value))
                            throw new FileFormatException("Albums/Album/Page/MappingInfo 엘리먼트에 ImageId 속성이 존재하지 않습니다.");

                        MappingInfo mappingInfo = new MappingInfo(int.Parse(mappingInfoNode.Attributes["LayoutIndex"].Value),
                                                                    mappingInfoNode.Attributes["ImageId"].Value);
                        // An ImageLayout is read only when the MappingInfo element has child nodes
                        // and one of them is an ImageLayout element. Otherwise
                        // mappingInfo.ImageLayout is left as constructed.
                        if (mappingInfoNode.ChildNodes != null && mappingInfoNode.ChildNodes.Count != 0)
                        {
                            XmlNode imageLayoutNode = mappingInfoNode.SelectSingleNode("ImageLayout");
                            if (imageLayoutNode != null)
                            {
                                //# <Albums> <Album> <Page> <MappingInfo>s <ImageLayout> <LayoutInfo>
                                XmlNode layoutInfoNode = imageLayoutNode.SelectSingleNode("LayoutInfo");
                                // Once an ImageLayout element is present, its LayoutInfo child and
                                // all six attributes (X, Y, Width, Height, Angle, Relative) are
                                // required.
                                if (layoutInfoNode == null)
                                    throw new FileFormatException("Albums/Album/Page/MappingInfo/ImageLayout 엘리먼트의 하위에 LayoutInfo 엘리먼트가 존재하지 않습니다.");
                                if (layoutInfoNode.Attributes["X"] == null || StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["X"].Value))
                                    throw new FileFormatException("Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 X 속성이 존재하지 않습니다.");
                                if (layoutInfoNode.Attributes["Y"] == null || StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Y"].Value))
                                    throw new FileFormatException("Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Y 속성이 존재하지 않습니다.");
                                if (layoutInfoNode.Attributes["Width"] == null || StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Width"].Value))
                                    throw new FileFormatException("Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Width 속성이 존재하지 않습니다.");
                                if (layoutInfoNode.Attributes["Height"] == null || StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Height"].Value))
                                    throw new FileFormatException("Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Height 속성이 존재하지 않습니다.");
                                if (layoutInfoNode.Attributes["Angle"] == null || StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Angle"].Value))
                                    throw new FileFormatException("Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Angle 속성이 존재하지 않습니다.");
                                if (layoutInfoNode.Attributes["Relative"] == null || StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Relative"].Value))
                                    throw new FileFormatException("Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Relative 속성이 존재하지 않습니다.");
                                // The five numbers are parsed with double.Parse under the current
                                // culture. Relative must be "True" or "False" in any letter case,
                                // which matches the bool.ToString output that Save writes.
                                LayoutInfo layoutInfo = new LayoutInfo(double.Parse(layoutInfoNode.Attributes["X"].Value),
                                                                        double.Parse(layoutInfoNode.Attributes["Y"].Value),
                                                                        double.Parse(layoutInfoNode.Attributes["Width"].Value),
                                                                        double.Parse(layoutInfoNode.Attributes["Height"].Value),
                                                                        double.Parse(layoutInfoNode.Attributes["Angle"].Value),
                                                                        bool.Parse(layoutInfoNode.Attributes["Relative"].Value));

                                // FrameImageId, written by Save, is optional and read back here.
                                mappingInfo.ImageLayout = new ImageLayout(layoutInfo);
                                if (imageLayoutNode.Attributes["FrameImageId"] != null && !StringUtil.IsNullOrEmpty(imageLayoutNode.Attributes["FrameImageId"].Value))
                                    mappingInfo.ImageLayout.FrameImageId = imageLayoutNode.Attributes["FrameImageId"].Value;
                            }
                        }

                        mappingInfos.Add(mappingInfo);
                    }

                    page.MappingInfos = mappingInfos;

                    pages.Add(page);
                }

                album.Pages = pages;

                // An album element with no Page children gets an empty list, so Count is 0 and the
                // album is left out of the result. A repeated album Id makes Dictionary.Add throw
                // ArgumentException, which reaches the caller.
                if (album.Pages.Count != 0)     //# 페이지가 없는 앨범은 표시하지 않는다.
                    albums.Add(album.Id, album);
            }

            return albums;
        }

        /// <summary>
        /// Writes to DocumentInfo.AlbumFilePath, the same file that DocumentManager.LoadAlbums
        /// reads.
        /// </summary>
        public void Save(Dictionary<String, Album> albums)
        {
            Save(albums, DocumentInfo.AlbumFilePath);
        }

        public void Save(Dictionary<String, Album> albums, String path)
        {
            // XmlWriter.Create replaces any existing file at the path. The file is complete only
            // once the using block has flushed and closed the writer.
            using (XmlWriter writer = XmlWriter.Create(path, DocumentInfo.WriterSettings))
            {
                writer.WriteStartDocument();

                //# <Albums>
                writer.WriteStartElement(@"Albums");

                // Albums are written in the dictionary's value order. The dictionary key itself is
                // not written; Load keys each album again by its Id attribute.
                foreach (Album album in albums.Values)
                {
                    writer.WriteStartElement(@"Album");

                    writer.WriteAttributeString(@"Id", album.Id);
                    writer.WriteAttributeString(@"Name", album.Name);
                    writer.WriteAttributeString(@"Description", album.Description);
                    // Both times use the current culture's default DateTime format, which Load
                    // parses back with DateTime.Parse. Fractional seconds are not written, so they
                    // are lost on reload.
                    writer.WriteAttributeString(@"CreationTime", album.CreationTime.ToString());
                    writer.WriteAttributeString(@"LastWriteTime", album.LastWriteTime.ToString());

                    foreach (Page page in album.Pages)
                    {
                        writer.WriteStartElement(@"Page");

                        writer.WriteAttributeString(@"AlbumLayoutId", page.AlbumLayoutId);
                        writer.WriteAttributeString(@"PageLayoutIndex", page.PageLayoutIndex.ToString());

                        // BackgroundImagePath is omitted when null or empty, and Load then treats
                        // it as absent.
                        if (!StringUtil.IsNullOrEmpty(page.BackgroundImagePath))
                            writer.WriteAttributeString(@"BackgroundImagePath", page.BackgroundImagePath);

                        foreach (MappingInfo mappingInfo in page.MappingInfos)
                        {
                            writer.WriteStartElement(@"MappingInfo");

                            writer.WriteAttributeString(@"LayoutIndex", mappingInfo.LayoutIndex.ToString());
                            writer.WriteAttributeString(@"ImageId", mappingInfo.ImageId);

                            // ImageLayout is written only when it is set. Its LayoutInfo child is
                            // always written with it, because Load requires that child whenever
                            // ImageLayout is present.
                            if (mappingInfo.ImageLayout != null)
                            {
                                writer.WriteStartElement("ImageLayout");

                                if (!StringUtil.IsNullOrEmpty(mappingInfo.ImageLayout.FrameImageId))
                                    writer.WriteAttributeString("FrameImageId", mappingInfo.ImageLayout.FrameImageId);

                                writer.WriteStartElement("LayoutInfo");

                                // The attribute order differs from Load's checks, but Load looks
                                // attributes up by name. Relative is written through bool.ToString
                                // as "True" or "False".
                                writer.WriteAttributeString("Relative", mappingInfo.ImageLayout.LayoutInfo.IsRelative.ToString());
                                writer.WriteAttributeString("X", mappingInfo.ImageLayout.LayoutInfo.X.ToString());
                                writer.WriteAttributeString("Y", mappingInfo.ImageLayout.LayoutInfo.Y.ToString());
                                writer.WriteAttributeString("Width", mappingInfo.ImageLayout.LayoutInfo.Width.ToString());
                                writer.WriteAttributeString("Height", mappingInfo.ImageLayout.LayoutInfo.Height.ToString());
                                writer.WriteAttributeString("Angle", mappingInfo.ImageLayout.LayoutInfo.Angle.ToString());

                                // These two calls close LayoutInfo and then ImageLayout. The call
                                // after the if block closes MappingInfo.
                                writer.WriteEndElement();
                                writer.WriteEndElement();
                            }

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                // Closes Albums. WriteEndDocument then ends the document.
                writer.WriteEndElement();

                writer.WriteEndDocument();
            }
        }
    }
}
