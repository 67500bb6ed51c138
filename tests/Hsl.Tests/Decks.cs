using System.IO;
using System.IO.Compression;
using System.Text;

namespace Hsl.Tests
{
    /// <summary>Small Open XML presentations for the tests: the slides the engine stand-in reads (ppt/slides/slideN.xml), made of shapes.</summary>
    internal static class Decks
    {
        private const string P = "http://schemas.openxmlformats.org/presentationml/2006/main", A = "http://schemas.openxmlformats.org/drawingml/2006/main";

        /// <summary>A title placeholder holding text in typeface.</summary>
        public static string Title(string text, string typeface) { return Shape("<p:ph type=\"ctrTitle\"/>", text, typeface); }

        /// <summary>A text shape that is no title.</summary>
        public static string Body(string text, string typeface) { return Shape("<p:ph type=\"body\" idx=\"1\"/>", text, typeface); }

        private static string Shape(string placeholder, string text, string typeface)
        {
            return "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"Shape\"/><p:cNvSpPr/><p:nvPr>" + placeholder + "</p:nvPr></p:nvSpPr><p:spPr/><p:txBody><a:bodyPr/>"
                + "<a:p><a:r><a:rPr lang=\"en-US\"><a:latin typeface=\"" + typeface + "\"/></a:rPr><a:t>" + text + "</a:t></a:r></a:p></p:txBody></p:sp>";
        }

        /// <summary>A presentation in the temp folder with a slide of each shapes string given.</summary>
        public static string Write(params string[] slides)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pptx");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                for (int i = 0; i < slides.Length; i++)
                {
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry("ppt/slides/slide" + (i + 1) + ".xml").Open(), Encoding.UTF8))
                    {
                        writer.Write("<p:sld xmlns:p=\"" + P + "\" xmlns:a=\"" + A + "\"><p:cSld><p:spTree>" + slides[i] + "</p:spTree></p:cSld></p:sld>");
                    }
                }
            }
            return path;
        }
    }
}
