/*
 * Models a presentation slide and its background. A Slide needs a non-null layout, checked in the
 * setter that the constructor also uses. A Slide can also carry a theme override whose colour,
 * format and font schemes are set through write-only properties. SlideBackground holds either a
 * direct brush or a style reference, and each setter clears the other so only one is in force.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Presentation {
	using Debug = Talretec.Base.Type.Debug;
	using ColorScheme = Talretec.Model.Drawing.ColorScheme;
	using Effects = Talretec.Model.Drawing.Effects;
	using FontScheme = Talretec.Model.Drawing.FontScheme;
	using FormatScheme = Talretec.Model.Drawing.FormatScheme;
	using StyleRef = Talretec.Model.Drawing.StyleRef;
	using ThemeOverride = Talretec.Model.Drawing.ThemeOverride;

	public sealed class Slide : CommonSlide {
		// variables

		Layout layout;

		// properties

		public Layout Layout

		{
			get { return layout; }

			set {
				Debug.AssertThrow(value != null);

				layout = value;
			}
		}

		public ThemeOverride ThemeOverride { get; set; }

		public ColorScheme ColorScheme
		{
			set {
				// Creates the override on first use; later scheme setters reuse it, so setting the
				// colour, format and font schemes in turn fills one shared override.
				if (ThemeOverride == null) {
					ThemeOverride = ThemeOverride.Create();
				}
				ThemeOverride.ColorScheme = value;
			}
		}

		public FormatScheme FormatScheme
		{
			set {
				if (ThemeOverride == null) {
					ThemeOverride = ThemeOverride.Create();
				}
				ThemeOverride.FormatScheme = value;
			}
		}

		public FontScheme FontScheme
		{
			set {
				if (ThemeOverride == null) {
					ThemeOverride = ThemeOverride.Create();
				}
				ThemeOverride.FontScheme = value;
			}
		}

		// constructors

		Slide(Layout layout) {
			Layout = layout;
		}

		// operations

		public static Slide Create(Layout layout) {
			return new Slide(layout);
		}
	}

	// 배경. 배경의 타입은 여러 가지임
	public sealed class SlideBackground {
		Talretec.Model.Drawing.Brush brush;
		StyleRef brushRef;

		public Talretec.Model.Drawing.eBWMode? BWMode { get; set; }

		public Talretec.Model.Drawing.Brush Brush {
			get { return brush; }
			set {
				Debug.AssertThrow(value != null);

				brush = value;
				// Dropping the reference keeps a single fill source, while Effects and
				// ShadeToTitle stay as they were.
				brushRef = null;
			}
		}

		public Talretec.Model.Drawing.Effects Effects { get; set; }

		public bool? ShadeToTitle { get; set; }

		public StyleRef BrushRef {
			get { return brushRef; }
			set {
				Debug.AssertThrow(value != null);

				brushRef = value;
				// A referenced fill also clears Effects and ShadeToTitle, unlike the Brush setter.
				brush = null;
				Effects = null;
				ShadeToTitle = null;
			}
		}

		// constructors

		SlideBackground(Talretec.Model.Drawing.Brush brush, StyleRef brushRef) {
			this.brush = brush;
			this.brushRef = brushRef;
		}

		// operations

		public static SlideBackground Create(Talretec.Model.Drawing.Brush brush) {
			return new SlideBackground(brush, null);
		}

		public static SlideBackground Create(StyleRef brushRef) {
			return new SlideBackground(null, brushRef);
		}
	}
}
