using System;
using Talretec.Base.Type;
using Talretec.Office.Util;

namespace Talretec.Filter.Presentation
{
	#region =======================   ContentTypes   ========================

	/// <summary>
	/// Package에 저장될 파일들의 MIME 정보를 저장하는 Class 입니다.
	/// </summary>
	/// <remarks>
	/// Package내에 어떠한 파일이 어떠한 종류의 문서로 작성되었는지 Content-Type
	/// 헤더에서 확인할 수 있으며, 텍스트 문서와 같이 별도의 Content-Type 헤더가
	/// 없는 파일을 작성하는 경우를 위해 MIME 타입을 Package에 기록해야 합니다.
	/// </remarks>
	sealed internal class ContentTypes
	{
		ContentTypes()
		{
		}

		public static ContentTypes Create()
		{
			return (new ContentTypes());
		}

		public List<Item> Collection
		{
			get { return this.collection; }
		}

		public List<ImageItem> ImageCollection
		{
			get { return this.imageCollection; }
		}

		/// <summary>
		/// The folder name is concatenated directly, so it must end with a separator, e.g.
		/// "/ppt/slides/" and "slide1.xml" give "/ppt/slides/slide1.xml".
		/// </summary>
		public void Add(string relationFolderName, string fileName, string contentType)
		{
			Debug.AssertThrow((relationFolderName != null && relationFolderName != ""), ErrorCode.Unknown);
			Debug.AssertThrow((fileName != null && fileName != ""), ErrorCode.Null);
			Debug.AssertThrow((contentType != null), ErrorCode.Null);

			Collection.Add(Item.Create(relationFolderName + fileName, contentType));
		}

		/// <summary>
		/// Expects a leading dot, which is trimmed: ".png" is stored as "png". Duplicates are
		/// skipped.
		/// </summary>
		public void AddImage(string ext)
		{
			Debug.AssertThrow((ext != null), ErrorCode.Argument);

			string extension = StringUtil.TrimLeft(ext, 1);
			if (true == ContainsImage(extension)) return;

			ImageCollection.Add(ImageItem.Create(extension, this.ToContentType(extension)));
		}

		/// <summary>
		/// Matching is case-insensitive, as is the duplicate check in ContainsImage, so
		/// "PNG" and "png" share one entry.
		/// </summary>
		private string ToContentType(string extension)
		{
			Debug.AssertThrow((extension != null), ErrorCode.Null);

			extension = extension.ToLower();
			if (extension == "jpeg")
			{
				return ContentType.Jpeg;
			}
			else if (extension == "jpg")
			{
				return ContentType.Jpg;
			}
			else if (extension == "png")
			{
				return ContentType.Png;
			}
			else if (extension == "emf")
			{
				return ContentType.Emf;
			}
			else if (extension == "wmf")
			{
				return ContentType.Wmf;
			}
            else if (extension == "gif")
            {
			return ContentType.Gif;
            }
			else
			{
				// Unrecognised extensions are still recorded, with "unknown" as the content type.
				return "unknown";
			}
		}

		private bool ContainsImage(string extension)
		{
			Debug.AssertThrow((extension != null), ErrorCode.Null);

			foreach (ImageItem item in this.ImageCollection)
			{
				if (string.Equals(item.Extension, extension, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}


		#region =========================   Item   ============================

		/// <summary>
		/// Content Type을 저장하기 위해 사용하는 Class입니다.
		/// </summary>
		public sealed class Item
		{
			private readonly string pathName;
			private readonly string contentType;


			private Item(string pathName, string contentType)
			{
				Debug.AssertThrow((pathName != null && pathName != ""), ErrorCode.Unknown);
				Debug.AssertThrow((contentType != null), ErrorCode.Null);

				this.pathName    = pathName;
				this.contentType = contentType;
			}

			public static Item Create(string pathName, string contentType)
			{
				return (new Item(pathName, contentType));
			}

			public string PathName
			{
				get { return this.pathName; }
			}

			public string ContentType
			{
				get { return this.contentType; }
			}
		}

		#endregion	// Item






		#region =======================   ImageItem   =========================

		/// <summary>
		/// Content Type 중 Image에 대한 Content Type 을 저장하기 위해 사용하는
		/// Class입니다.
		/// </summary>
		public sealed class ImageItem
		{
			private readonly string extension;
			private readonly string contentType;


			private ImageItem(string extension, string contentType)
			{
				Debug.AssertThrow((extension != null), ErrorCode.Null);
				Debug.AssertThrow((contentType != null), ErrorCode.Null);

				this.extension   = extension;
				this.contentType = contentType;
			}

			public static ImageItem Create(string extension, string contentType)
			{
				return (new ImageItem(extension, contentType));
			}

			public string Extension
			{
				get { return this.extension; }
			}

			public string ContentType
			{
				get { return this.contentType; }
			}
		}

		#endregion	// ImageItem





		#region Members

		private List<Item> collection = List<Item>.Create();
		private List<ImageItem> imageCollection = List<ImageItem>.Create();
		#endregion
	}

	#endregion	// ContentTypes
}
