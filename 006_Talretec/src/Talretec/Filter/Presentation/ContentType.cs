/*
 * Holds the fixed MIME content-type strings for the parts of a presentation package. The strings
 * cover package parts, presentation parts, images, relationships and plain XML.
 * ContentTypes.ToContentType returns the image entries from this class, chosen by lowercase file
 * extension. ContentTypes.Add takes the part strings as its contentType argument.
 */
using System;

namespace Talretec.Filter.Presentation
{
	#region ========================   ContentType   ==========================

	/// <summary>
	/// 문서를 구성하는 Part의 MIME 정보를 표현한 Content Type값을 저장합니다.
	/// </summary>
	/// <remarks>
	/// Content Type 값의 정보는 Fixed 되어 있습니다.
	/// </remarks>
	static internal class ContentType
	{        
		#region Members
		/// <summary>
		/// Presentation-level part types; each is passed as-is to ContentTypes.Add together with
		/// the part's folder and file name.
		/// </summary>
		public static string PresProps = "application/vnd.openxmlformats-officedocument.presentationml.presProps+xml";

		public static string TableStyles = "application/vnd.openxmlformats-officedocument.presentationml.tableStyles+xml";

		public static string ViewProps = "application/vnd.openxmlformats-officedocument.presentationml.viewProps+xml";

		public static string Theme = "application/vnd.openxmlformats-officedocument.theme+xml";

		public static string Slide = "application/vnd.openxmlformats-officedocument.presentationml.slide+xml";

        public static string SlideMaster = "application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml";

        public static string SlideLayout = "application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml";

        public static string ThemeOverride = "application/vnd.openxmlformats-officedocument.themeOverride+xml";

		/// <summary>
		/// Content type of the main presentation part, as distinct from the slide, master and
		/// layout parts above it.
		/// </summary>
		public static string OfficeDocument = "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml";

		public static string ExtendedProperties = "application/vnd.openxmlformats-officedocument.extended-properties+xml";

        /// <summary>
        /// The only part type here under the package namespace rather than the officedocument one,
        /// apart from Rels.
        /// </summary>
        public static string CoreProperties = "application/vnd.openxmlformats-package.core-properties+xml";



		/// <summary>
		/// Jpeg and Jpg hold the same MIME string. ContentTypes.ContainsImage deduplicates by
		/// extension, not by type, so "jpg" and "jpeg" still produce two image entries that share
		/// this value.
		/// </summary>
		public static string Jpeg = "image/jpeg";

        public static string Jpg = "image/jpeg";

		public static string Png = "image/png";

		/// <summary>
		/// Emf and Wmf use the x- prefixed image types.
		/// </summary>
		public static string Emf = "image/x-emf";

		public static string Wmf = "image/x-wmf";

        public static string Gif = "image/gif";



		/// <summary>
		/// Used for relationship parts.
		/// </summary>
		public static string Rels = "application/vnd.openxmlformats-package.relationships+xml";

        public static string Xml = "application/xml";
		#endregion
	}

	#endregion	// ContentType
}
