/*
 * Holds a slide master's colour map, layouts and theme. The colour map and layout list start as
 * fresh instances. The theme comes from the constructor through its setter, so the theme, like the
 * colour map, rejects null. Layouts has no setter, so callers edit the list in place.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Presentation {
	using Debug = Talretec.Base.Type.Debug;
	using ColorMap = Talretec.Model.Drawing.ColorMap;
	using Theme = Talretec.Model.Drawing.Theme;

	public sealed class SlideMaster : CommonSlide {
		// properties

		public ColorMap ColorMap {
			get { return colorMap; }

			set {
				Debug.AssertThrow(value != null);

				colorMap = value;
			}
		}

		public List<Layout> Layouts {
			get { return layouts; }
		}

		public Theme Theme {
			get { return theme; }

			set {
				Debug.AssertThrow(value != null);

				theme = value;
			}
		}

		// variables

		ColorMap colorMap = ColorMap.Create();
		List<Layout> layouts = List<Layout>.Create();
		Theme theme;

		// constructors

		SlideMaster(Theme theme) {
			Theme = theme;
		}

		// operations

		public static SlideMaster Create(Theme theme) {
			return new SlideMaster(theme);
		}
	}
}
