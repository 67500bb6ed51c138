/*
 * Holds the XML namespace URIs for the Open XML presentation package parts, plus the Dublin Core
 * and XML Schema instance namespaces that the core properties part uses.
 */
namespace Talretec.Filter
{
    /// <summary>
    /// The XML namespace URIs of the Open XML package parts.
    /// </summary>
    public static class Namespace
    {
        /// <summary>
        /// DrawingML elements for shapes, text and themes, shared across the document kinds.
        /// </summary>
        public const string DrawingML = "http://schemas.openxmlformats.org/drawingml/2006/main";
        public const string PresentationML = "http://schemas.openxmlformats.org/presentationml/2006/main";
        /// <summary>
        /// The document-level namespace of r:id attributes that point into a part's relationships.
        /// </summary>
        public const string Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        /// <summary>
        /// The namespace of the .rels parts themselves, which is different from the r:id namespace
        /// above.
        /// </summary>
        public const string PackageRelationships = "http://schemas.openxmlformats.org/package/2006/relationships";
        public const string ContentTypes = "http://schemas.openxmlformats.org/package/2006/content-types";
        /// <summary>
        /// The core properties part combines this namespace with the Dublin Core, DC terms, DCMI
        /// type and schema-instance namespaces below.
        /// </summary>
        public const string CoreProperties = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
        public const string ExtendedProperties = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
        public const string DocPropsVTypes = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        public const string PurlDc = "http://purl.org/dc/elements/1.1/";
        public const string PurlDcTerms = "http://purl.org/dc/terms/";
        public const string PurlDcmitype = "http://purl.org/dc/dcmitype/";
        public const string XMLSchemaInstance = "http://www.w3.org/2001/XMLSchema-instance";
    }
}
