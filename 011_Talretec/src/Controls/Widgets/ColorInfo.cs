/*
 * Describes a color either as a fixed ARGB value or as a style looked up in a ColorScheme, with an
 * optional ColorEffect applied on read. The constructor used fixes Type, and Type decides which
 * source ArgbValue reads and which field Equals compares. Argb is the final color, and Desc falls
 * back to an RGB text built from it.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
	public sealed class ColorInfo : IDisposable
	{
		public ColorInfoType Type { get; private set; }

		public Color ArgbValue
		{
			get
			{
				// Scheme colors are resolved on every read, so a change to the scheme shows up at
				// once. With no scheme the result is Transparent; a style missing from the scheme
				// yields the indexer's default Color.
				if (Type == ColorInfoType.ColorScheme)
				{
					if (ColorSchemeRef == null)
						return Colors.Transparent;
					return ColorSchemeRef[ColorSchemeStyle];
				}
				return argbValue;
			}
			private set { argbValue = value; }
		}

		public ColorScheme ColorSchemeRef { get; set; }

		public ColorSchemeStyle ColorSchemeStyle { get; set; }

		public ColorEffect ColorEffect { get; set; }

		// Computed automatically: takes the ArgbValue (own value or the color scheme's color) and applies the color effect 
		public Color Argb
		{
			get { return ApplyEffect(this.ArgbValue); }
		}

		// human-readable description; falls back to the RGB values
		public string Desc
		{
			get
			{
				if (string.IsNullOrEmpty(desc))
				{
					Color color = this.Argb;
					// For example, an Argb of 255,128,0 gives "(RGB: 255,128,0)". Alpha is left
					// out, and the effect has already been applied.
					return "(RGB: " + color.R + "," + color.G + "," + color.B + ")";
				}
				return desc;
			}
			set { desc = value; }
		}

		private Color argbValue;
		private string desc;

		public ColorInfo(Color argb)
			: this(argb, null, null, null)
		{ }

		public ColorInfo(Color argb, ColorScheme colorSchemeRef)
			: this(argb, colorSchemeRef, null, null)
		{ }

		public ColorInfo(Color argb, ColorScheme colorSchemeRef, ColorEffect colorEffect)
			: this(argb, colorSchemeRef, colorEffect, null)
		{ }

		/// <summary>
		/// The ARGB constructors never set ColorSchemeStyle, and the scheme constructors never set
		/// argbValue, so the unused field keeps its default.
		/// </summary>
		public ColorInfo(Color argb, ColorScheme colorSchemeRef, ColorEffect colorEffect, string desc)
		{
			this.Type = ColorInfoType.ArgbValue;
			this.ArgbValue = argb;
			this.ColorSchemeRef = colorSchemeRef;
			this.ColorEffect = colorEffect;
			this.Desc = desc;
		}

		public ColorInfo(ColorSchemeStyle colorSchemeStyle)
			: this(colorSchemeStyle, null, null, null)
		{ }

		public ColorInfo(ColorSchemeStyle colorSchemeStyle, ColorScheme colorSchemeRef)
			: this(colorSchemeStyle, colorSchemeRef, null, null)
		{ }

		public ColorInfo(ColorSchemeStyle colorSchemeStyle, ColorScheme colorSchemeRef, ColorEffect colorEffect)
			: this(colorSchemeStyle, colorSchemeRef, colorEffect, null)
		{ }

		public ColorInfo(ColorSchemeStyle colorSchemeStyle, ColorScheme colorSchemeRef, ColorEffect colorEffect, string desc)
		{
			this.Type = ColorInfoType.ColorScheme;
			this.ColorSchemeRef = colorSchemeRef;
			this.ColorSchemeStyle = colorSchemeStyle;
			this.ColorEffect = colorEffect;
			this.Desc = desc;
		}

		public ColorInfo(ColorInfo colorInfo)
		{
			this.Type = colorInfo.Type;
			this.ArgbValue = colorInfo.argbValue; // ArgbValue just returns an argbValue field unless the Type is ColorScheme, in which case it checks back with the colorSchemeRef
			this.ColorSchemeRef = colorInfo.ColorSchemeRef;
			this.ColorSchemeStyle = colorInfo.ColorSchemeStyle;
			// The effect is deep-copied, while the scheme is shared by reference. Desc is read
			// through the getter, so a source without text passes on its RGB fallback, and the
			// copy then reports IsDesc as true.
			this.ColorEffect = null;
			if(colorInfo.ColorEffect != null)
				this.ColorEffect = new ColorEffect(colorInfo.ColorEffect);
			this.Desc = colorInfo.Desc;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private bool disposed;
		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			// The scheme reference is only cleared, not disposed, because copies can share it. The
			// owned effect is disposed.
			if (disposing)
			{
				this.ColorSchemeRef = null;
				if(this.ColorEffect != null)
				{
					this.ColorEffect.Dispose();
					this.ColorEffect = null;
				}
				this.Desc = null;
			}
			disposed = true;
		}

		public void Close()
		{
		}

		public override bool Equals(object right)
		{
			if (right == null)
				return false;

			if (this == right)
				return true;

			if (GetType() != right.GetType())
				return false;

			ColorInfo comparor = right as ColorInfo;

			if (this.Type != comparor.Type)
				return false;

			// Only the field chosen by Type is compared. ColorSchemeRef is never compared, so two
			// scheme colors with the same style but different schemes count as equal.
			if (this.Type == ColorInfoType.ArgbValue)
			{
				if (this.ArgbValue != comparor.ArgbValue)
					return false;
			}
			else // by style
			{
				if (this.ColorSchemeStyle != comparor.ColorSchemeStyle)
					return false;
			}

			if ((object)this.ColorEffect == (object)comparor.ColorEffect) // same instance or both NULL
				return true;

			// Note that we need to treat a NULL ColorEffect as a ColorEffect with no effects

			int leftCount = (this.ColorEffect == null) ? 0 : this.ColorEffect.Count;
			int rightCount = (comparor.ColorEffect == null) ? 0 : comparor.ColorEffect.Count;

			// Example: a null effect against an effect with Count 0 gives counts 0 and 0, so the
			// two infos are equal.
			if (leftCount == 0 && rightCount == 0)
				return true;

			if (this.ColorEffect == null || comparor.ColorEffect == null) // one or the other, but not both 0-count
				return false;

			if (!ColorEffect.Equals(comparor.ColorEffect))
				return false;

			return true;
		}

		/// <summary>
		/// A constant hash means equal instances always hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		private Color ApplyEffect(Color color)
		{
			if (this.ColorEffect != null)
				return this.ColorEffect.Apply(color);
			return color;
		}

		public bool IsDesc()
		{
			return !string.IsNullOrEmpty(desc);
		}
	}
}
