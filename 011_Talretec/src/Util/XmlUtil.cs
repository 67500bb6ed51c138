/*
 * Parses XML from a string, a file path or a stream and returns the root element, or null when
 * anything fails.
 */
using System.IO;
using System.Xml;

namespace Talretec.Util
{
    public sealed class XmlUtil
    {
        public static XmlNode CreateXmlNodeByText(string xmlText)
        {
            XmlDocument xmlDoc = null;

            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlText);
                // LoadXml uses default settings, so comments stay in the tree and invalid
                // characters throw, making this return null where the file and stream versions
                // would not.
                return xmlDoc.DocumentElement;
            }
            catch
            {
                //ERROR
                return null;
            }
        }

        public static XmlNode CreateXmlNodeByFilePath(string filePath)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CheckCharacters = false;    // To ignore 'A', 'A isn't a valid XML character'
                settings.IgnoreComments = true;
                // With these settings the loaded tree contains no comment or whitespace nodes.
                settings.IgnoreWhitespace = true;

                using (XmlReader reader = XmlReader.Create(filePath, settings))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(reader);
                    return xmlDoc.DocumentElement;
                }
            }
            catch (System.Exception)
            {
            }

            // Reached only when reading or parsing threw, including for a missing or unreadable
            // file.
            return null;
        }

        public static XmlNode CreateXmlNodeByStream(Stream stream)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CheckCharacters = false;    // To ignore 'A', 'A isn't a valid XML character'
                settings.IgnoreComments = true;      // To ignore comments
                settings.IgnoreWhitespace = true;    // To ignore whitespaces.

                // CloseInput defaults to false, so disposing the reader leaves the caller's stream
                // open.
                using (System.Xml.XmlReader reader = XmlReader.Create(stream, settings))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(reader);
                    return xmlDoc.DocumentElement;
                }
            }
            catch (System.Exception)
            {
            }

            // Any exception while reading, such as a null or unreadable stream, gives null.
            return null;
        }
    }
}
