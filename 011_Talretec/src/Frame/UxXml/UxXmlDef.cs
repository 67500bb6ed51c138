/*
 * Supplies the prefix strings for UxXml XPath queries, Prefix for a child step and RootPrefix for
 * a descendant search, and builds a namespace manager that binds that prefix.
 */
using System.Xml;

namespace Talretec.Frame.UxXml
{
    public sealed class UxXmlDef
    {
        private static readonly string NamespaceUri = "http://www.drameza.com/office/UxXml";
        public static readonly string Namespace = "talretec";
        public static readonly string Prefix = Namespace + ":";
        public static readonly string RootPrefix = "//" + Namespace + ":";

        public static XmlNamespaceManager GetNsMgr(XmlNameTable nt)
        {
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(nt);
            nsMgr.AddNamespace(Namespace, NamespaceUri);
            return nsMgr;
        }
    }
}
