using Talretec.Base.Type;
using TargetCreator = Talretec.Filter.Drawing.Relationships.TargetCreator;

namespace Talretec.Filter.Presentation
{
	/// <summary>
	/// Relationship type URIs of the presentation package.
	/// </summary>
	internal static class RelationshipType
	{
		const string OfficeRelationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";

		public static readonly string OfficeDocument = OfficeRelationships + "officeDocument";
		public static readonly string ExtendedProperties = OfficeRelationships + "extended-properties";
		public static readonly string CoreProperties = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
		public static readonly string SlideMaster = OfficeRelationships + "slideMaster";
		public static readonly string SlideLayout = OfficeRelationships + "slideLayout";
		public static readonly string Slide = OfficeRelationships + "slide";
		public static readonly string Theme = OfficeRelationships + "theme";
		public static readonly string ThemeOverride = OfficeRelationships + "themeOverride";
		public static readonly string PresProps = OfficeRelationships + "presProps";
		public static readonly string ViewProps = OfficeRelationships + "viewProps";
		public static readonly string TableStyles = OfficeRelationships + "tableStyles";
	}

	/// <summary>
	/// A target that is always the same file beside the presentation part.
	/// </summary>
	internal sealed class FixedTargetCreator : TargetCreator
	{
		readonly string target;

		FixedTargetCreator(string target) { this.target = target; }

		public static FixedTargetCreator Create(string target) { return new FixedTargetCreator(target); }

		public string CreateName(object relatedObject, int typeCount) { return target; }
	}

	internal static class PresPropsTargetCreator
	{
		public static TargetCreator Create() { return FixedTargetCreator.Create("presProps.xml"); }
	}

	internal static class ViewPropsTargetCreator
	{
		public static TargetCreator Create() { return FixedTargetCreator.Create("viewProps.xml"); }
	}

	internal static class TableStylesTargetCreator
	{
		public static TargetCreator Create() { return FixedTargetCreator.Create("tableStyles.xml"); }
	}

	/// <summary>
	/// A target named by a save manager, so every part that refers to the object gets the same
	/// file name; the prefix leads from the referring part's folder to the object's.
	/// </summary>
	internal sealed class SavedTargetCreator<TObject> : TargetCreator where TObject : class
	{
		readonly SaveManager<TObject> manager;
		readonly string prefix;

		SavedTargetCreator(SaveManager<TObject> manager, string prefix)
		{
			Debug.AssertThrow(manager != null, ErrorCode.InvalidArgument);
			Debug.AssertThrow(prefix != null, ErrorCode.InvalidArgument);

			this.manager = manager;
			this.prefix = prefix;
		}

		public static SavedTargetCreator<TObject> Create(SaveManager<TObject> manager, string prefix)
		{
			return new SavedTargetCreator<TObject>(manager, prefix);
		}

		public string CreateName(object relatedObject, int typeCount)
		{
			Debug.AssertThrow(relatedObject is TObject, ErrorCode.InvalidArgument);

			return prefix + manager.GetName(relatedObject as TObject);
		}
	}

	internal static class ThemeTargetCreator
	{
		public static TargetCreator Create(SaveManager<Talretec.Model.Drawing.Theme> manager, string prefix)
		{
			return SavedTargetCreator<Talretec.Model.Drawing.Theme>.Create(manager, prefix);
		}
	}

	internal static class ThemeOverrideTargetCreator
	{
		public static TargetCreator Create(SaveManager<Talretec.Model.Drawing.ThemeOverride> manager, string prefix)
		{
			return SavedTargetCreator<Talretec.Model.Drawing.ThemeOverride>.Create(manager, prefix);
		}
	}

	internal static class SlideMasterTargetCreator
	{
		public static TargetCreator Create(SaveManager<Talretec.Model.Presentation.SlideMaster> manager, string prefix)
		{
			return SavedTargetCreator<Talretec.Model.Presentation.SlideMaster>.Create(manager, prefix);
		}
	}

	/// <summary>
	/// Layouts are referred to from masters and slides, both one folder below ppt/.
	/// </summary>
	internal static class SlideLayoutTargetCreator
	{
		public static TargetCreator Create(SaveManager<Talretec.Model.Presentation.Layout> manager)
		{
			return SavedTargetCreator<Talretec.Model.Presentation.Layout>.Create(manager, "../slideLayouts/");
		}
	}

	/// <summary>
	/// Slides are named by position: the n-th slide relationship of the presentation part is
	/// slides/slide{n}.xml, as Writer.Save names the files.
	/// </summary>
	internal sealed class SlideTargetCreator : TargetCreator
	{
		SlideTargetCreator() { }

		public static SlideTargetCreator Create() { return new SlideTargetCreator(); }

		public string CreateName(object relatedObject, int typeCount)
		{
			return "slides/slide" + (typeCount + 1).ToString() + ".xml";
		}
	}
}
