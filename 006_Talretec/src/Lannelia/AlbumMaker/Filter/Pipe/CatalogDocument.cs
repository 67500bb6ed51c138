/*
 * Converts between the catalog XML file and a Catalog whose Images are keyed by image Id, and
 * seeds a new file from the embedded Catalog.xml template. Load reads each Catalog/Contents/Image
 * with its required Id and SourcePath, optional CopyPath and any Tags/Tag names. It keeps only
 * images whose file exists on disk, so entries for missing files are also absent from the next
 * Save. Save writes the same nesting through DocumentInfo.WriterSettings.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using Talretec.Office.Util;
using Lannelia.AlbumMaker.Model;
using Talretec.Base.Type;

namespace Lannelia.AlbumMaker.Filter.Pipe
{
    sealed class CatalogDocument
    {
        public void Create(String path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);
            // Create refuses a path that already exists. DocumentManager therefore deletes a
            // damaged catalog before calling it again.
            Debug.AssertThrow(!File.Exists(path), ErrorCode.E_WIN32_FILE_EXISTS);

            try
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    StreamResourceInfo info = Application.GetResourceStream(new Uri("/AlbumMaker;Component/Resources/Data/Catalog.xml", UriKind.Relative));
                    using (StreamReader sr = new StreamReader(info.Stream))
                    {
                        sw.Write(sr.ReadToEnd());
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("사진목록 데이터를 생성할 수 없습니다.", e);
            }
        }

        public Catalog Load(String path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), ErrorCode.E_INVALIDARG);

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(path);

            Catalog catalog = new Catalog();

            //# <Catalog>
            foreach (XmlNode imageNode in xmlDocument.SelectNodes(@"Catalog/Contents/Image"))
            {
                //# <Catalog> <Image>
                if (imageNode.Attributes["Id"] == null || StringUtil.IsNullOrEmpty(imageNode.Attributes["Id"].Value))
                    throw new FileFormatException("Image 엘리먼트에 Id 속성이 존재하지 않습니다.");
                if (imageNode.Attributes["SourcePath"] == null || StringUtil.IsNullOrEmpty(imageNode.Attributes["SourcePath"].Value))
                    throw new FileFormatException("Image 엘리먼트에 SourcePath 속성이 존재하지 않습니다.");

                Model.Image image = new Model.Image(imageNode.Attributes["Id"].Value,
                                                        imageNode.Attributes["SourcePath"].Value);

                // CopyPath is optional. An empty CopyPath attribute is still copied here, while
                // Save writes the attribute only when it is non-empty.
                if (imageNode.Attributes["CopyPath"] != null)
                    image.CopyPath = imageNode.Attributes["CopyPath"].Value;

                //# <Catalog> <Image> <Tags> <Tag>
                foreach (XmlNode tagNode in imageNode.SelectNodes(@"Tags/Tag"))
                {
                    // Each Tag needs a Name attribute. Without one, reading .Value on null throws
                    // NullReferenceException, which DocumentManager.LoadCatalog handles as a
                    // damaged file.
                    image.Tags.Add(tagNode.Attributes["Name"].Value);
                }

                // An image whose file at image.Path does not exist is dropped without error. The
                // key is the Id attribute.
                if (System.IO.File.Exists(image.Path))  //# 파일이 존재하는지 확인
                    catalog.Images.Add(imageNode.Attributes["Id"].Value, image);
            }

            return catalog;
        }

        public void Save(Catalog catalog)
        {
            Save(catalog, DocumentInfo.CatalogFilePath);
        }

        public void Save(Catalog catalog, String path)
        {
            using (XmlWriter writer = XmlWriter.Create(path, DocumentInfo.WriterSettings))
            {
                writer.WriteStartDocument();

                //# <Catalog>
                writer.WriteStartElement(@"Catalog");

                //# <Catalog> <Contents>
                writer.WriteStartElement(@"Contents");

                foreach (Model.Image image in catalog.Images.Values)
                {
                    //# <Catalog> <Image>
                    writer.WriteStartElement(@"Image");

                    writer.WriteAttributeString(@"Id", image.Id);
                    writer.WriteAttributeString(@"SourcePath", image.SourcePath);

                    if (!StringUtil.IsNullOrEmpty(image.CopyPath))
                        writer.WriteAttributeString(@"CopyPath", image.CopyPath);

                    // The Tags element is written only when the image has at least one tag. Load
                    // reads an absent Tags element as no tags.
                    if (0 < image.Tags.Count)
                    {
                        //# <Catalog> <Image> <Tags>
                        writer.WriteStartElement(@"Tags");

                        foreach (String tag in image.Tags)
                        {
                            //# <Catalog> <Image> <Tags> <Tag>
                            writer.WriteStartElement(@"Tag");

                            writer.WriteAttributeString(@"Name", tag);

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                // Closes Contents. The next call closes Catalog.
                writer.WriteEndElement();

                writer.WriteEndElement();

                writer.WriteEndDocument();
            }
        }

    }
}
