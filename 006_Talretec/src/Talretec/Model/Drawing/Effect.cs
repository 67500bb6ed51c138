/*
 * Defines one sealed effect class per kind, each reporting a fixed eEffectType through its Type
 * property and built only through its static Create. Numeric settings with a fixed range are
 * passed through MathUtil.Clamp in their setters, and nullable ones treat null as unset. Required
 * Color or Brush members reject null through Debug.AssertThrow. Constructors assign through those
 * same setters, so the checks also guard the factories.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class AlphaModFix : Effect
	{
		private float? amount;

		public eEffectType Type { get { return eEffectType.alphaModFix; } }
		public float? Amount
		{
			get { return this.amount; }
			// Null clears the amount without clamping; any other value is held to 0..1, so 1.5 is
			// stored as 1 and -0.2 as 0.
			set
			{
				if (value == null)
				{
					this.amount = value;
					return;
				}
				this.amount = MathUtil.Clamp(value.Value, 0f, 1f);
			}
		}

		private AlphaModFix()
		{
		}

		public static AlphaModFix Create()
		{
			return new AlphaModFix();
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class BiLevel : Effect
	{
		private float threshold;

		public eEffectType Type { get { return eEffectType.biLevel; } }
		public float Threshold
		{
			get { return this.threshold; }
			// Threshold is not nullable, so every assignment is clamped to 0..1; the constructor
			// goes through here too, so Create(1.7f) yields a threshold of 1.
			set { this.threshold = MathUtil.Clamp(value, 0f, 1.0f); }
		}

		private BiLevel(float threshold)
		{
			this.Threshold = threshold;
		}

		public static BiLevel Create(float threshold)
		{
			return new BiLevel(threshold);
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class ColorChange : Effect
	{
		private Color fromColor;
		private Color toColor;

		public eEffectType Type { get { return eEffectType.clrChange; } }
		public Color FromColor
		{
			get { return this.fromColor; }
			set
			{
				// A null colour fails here with ErrorCode.NullReference; since the constructor
				// uses this setter, ColorChange.Create with a null from or to colour fails the
				// same way.
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.fromColor = value;
			}
		}
		public Color ToColor
		{
			get { return this.toColor; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.toColor = value;
			}
		}
		public bool? UseAlpha { get; set; }

		/// <summary>
		/// The from colour is assigned first, so a null from colour stops construction before the
		/// to colour is checked.
		/// </summary>
		private ColorChange(Color from, Color to)
		{
			this.FromColor = from;
			this.ToColor = to;
		}

		public static ColorChange Create(Color from, Color to)
		{
			return new ColorChange(from, to);
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class Duotone : Effect
	{
		private Color darkColor;
		private Color brightColor;

		public eEffectType Type { get { return eEffectType.duotone; } }
		public Color DarkColor
		{
			get { return this.darkColor; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.darkColor = value;
			}
		}
		public Color BrightColor
		{
			get { return this.brightColor; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.brightColor = value;
			}
		}

		/// <summary>
		/// Both colours are required; the setter checks run in dark-then-bright order during
		/// construction.
		/// </summary>
		private Duotone(Color dark, Color bright)
		{
			this.DarkColor = dark;
			this.BrightColor = bright;
		}

		public static Duotone Create(Color dark, Color bright)
		{
			return new Duotone(dark, bright);
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class Grayscale : Effect
	{
		/// <summary>
		/// Has no settings of its own; only its Type distinguishes it.
		/// </summary>
		public eEffectType Type { get { return eEffectType.grayscl; } }

		private Grayscale() {}

		public static Grayscale Create()
		{
			return new Grayscale();
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class Luminance : Effect
	{
		private float? brightness;
		private float? contrast;

		public eEffectType Type { get { return eEffectType.lum; } }
		public float? Brightness
		{
			get { return this.brightness; }
			// Brightness and Contrast share the same rule: null leaves the value unset, and
			// anything else is held to -1..1, so 2 becomes 1 and -3 becomes -1.
			set
			{
				if (value == null)
				{
					this.brightness = value;
					return;
				}
				this.brightness = MathUtil.Clamp(value.Value, -1f, 1f);
			}
		}
		public float? Contrast
		{
			get { return this.contrast; }
			set
			{
				if (value == null)
				{
					this.contrast = value;
					return;
				}
				this.contrast = MathUtil.Clamp(value.Value, -1f, 1f);
			}
		}

		private Luminance()
		{
		}

		public static Luminance Create()
		{
			return new Luminance();
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class FillOverlay : Effect
	{
		private Brush brush;
		private float? blendAlpha;

		public eEffectType Type { get { return eEffectType.fillOverlay; } }
		public Brush Brush
		{
			get { return this.brush; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.brush = value;
			}
		}
		/// <summary>
		/// BlendType is a plain auto-property with no check, unlike Brush, which must be non-null.
		/// </summary>
		public eBlendType BlendType { get; set; }
		public float? BlendAlpha
		{
			get { return this.blendAlpha; }
			// Null clears the blend alpha; other values are held to 0..1.
			set
			{
				if (value == null)
				{
					this.blendAlpha = value;
					return;
				}
				this.blendAlpha = MathUtil.Clamp(value.Value, 0f, 1f);
			}
		}

		private FillOverlay(Brush brush, eBlendType blendType)
		{
			this.Brush = brush;
			this.BlendType = blendType;
		}

		public static FillOverlay Create(Brush brush, eBlendType blendType)
		{
			return new FillOverlay(brush, blendType);
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class InnerShadow : Effect
	{
		private Color color;

		public eEffectType Type { get { return eEffectType.innerShdw; } }
		public Color Color
		{
			get { return this.color; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.color = value;
			}
		}
		/// <summary>
		/// Blur, direction and distance are optional and stored as given, without range checks.
		/// </summary>
		public int? BlurRadius { get; set; }
		public Degree Direction { get; set; }
		public int? Distance { get; set; }

		private InnerShadow(Color color)
		{
			this.Color = color;
		}

		public static InnerShadow Create(Color color)
		{
			return new InnerShadow(color);
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class OuterShadow : Effect
	{
		private Color color;

		public eEffectType Type { get { return eEffectType.outerShdw; } }
		public Color Color
		{
			get { return this.color; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.color = value;
			}
		}
		public int? BlurRadius { get; set; }
		public Degree Direction { get; set; }
		public int? Distance { get; set; }
		/// <summary>
		/// Apart from Color, each setting is an unchecked auto-property left at its default until
		/// assigned.
		/// </summary>
		public eRectAlign? Align { get; set; }
		public Degree XSkew { get; set; }
		public Degree YSkew { get; set; }
		public float? XScale { get; set; }
		public float? YScale { get; set; }
		public bool? RotationStyle { get; set; }

		private OuterShadow(Color color)
		{
			this.Color = color;
		}

		public static OuterShadow Create(Color color)
		{
			return new OuterShadow(color);
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class Reflection : Effect
	{
		/// <summary>
		/// Unlike the shadow and glow effects, Reflection needs no colour, so Create takes no
		/// arguments and every setting is an optional auto-property without range checks.
		/// </summary>
		public eEffectType Type { get { return eEffectType.reflection; } }
		public int? BlurRadius { get; set; }
		public Degree Direction { get; set; }
		public int? Distance { get; set; }
		public eRectAlign? Align { get; set; }
		public Degree XSkew { get; set; }
		public Degree YSkew { get; set; }
		public float? XScale { get; set; }
		public float? YScale { get; set; }
		public bool? RotationStyle { get; set; }
		public float? StartAlpha { get; set; }
		public float? StartPos { get; set; }
		public float? EndAlpha { get; set; }
		public float? EndPos { get; set; }
		public Degree FadeDirection { get; set; }

		private Reflection()
		{
		}

		public static Reflection Create()
		{
			return new Reflection();
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class Glow : Effect
	{
		private Color color;

		public eEffectType Type { get { return eEffectType.glow; } }
		public Color Color
		{
			get { return this.color; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.color = value;
			}
		}
		/// <summary>
		/// Radius is optional and unchecked; only the colour is required.
		/// </summary>
		public int? Radius { get; set; }

		private Glow(Color color)
		{
			this.Color = color;
		}

		public static Glow Create(Color color)
		{
			return new Glow(color);
		}
	}

	/// <summary>
	/// Office Effect
	/// </summary>
	public sealed class SoftEdge : Effect
	{
		public eEffectType Type { get { return eEffectType.softEdge; } }
		/// <summary>
		/// Radius is a plain int with no range check; Create stores whatever it is given, including
		/// zero or negative values.
		/// </summary>
		public int Radius { get; set; }

		private SoftEdge(int radius)
		{
			this.Radius = radius;
		}

		public static SoftEdge Create(int radius)
		{
			return new SoftEdge(radius);
		}
	}
}
