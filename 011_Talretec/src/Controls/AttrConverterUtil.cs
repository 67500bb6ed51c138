/*
 * Converts between the WPF HorizontalAlignment and VerticalAlignment values and the
 * AttrType.HorizAlign and AttrType.VertAlign enums, in both directions. The mapping does not
 * round-trip for Stretch: Stretch becomes None, and None converts back to Center.
 */
using Talretec.Foundation.Interface;
using System.Windows;

namespace Talretec.Controls
{
	public sealed class AttrConverterUtil
	{
		/// <summary>
		/// The four overloads are chosen by argument type alone, so a caller never names the
		/// direction of the conversion.
		/// </summary>
		public static AttrType.HorizAlign Convert(HorizontalAlignment horizAlign)
		{
			switch (horizAlign) {
			case HorizontalAlignment.Left:
				return AttrType.HorizAlign.Left;
			case HorizontalAlignment.Center:
				return AttrType.HorizAlign.Center;
			case HorizontalAlignment.Right:
				return AttrType.HorizAlign.Right;
			// Stretch, and any value not listed above, maps to None.
			case HorizontalAlignment.Stretch:
			default:
				return AttrType.HorizAlign.None;
			}
		}

		public static HorizontalAlignment Convert(AttrType.HorizAlign horizAlign)
		{
			switch (horizAlign) {
			case AttrType.HorizAlign.Left:
				return HorizontalAlignment.Left;
			case AttrType.HorizAlign.Center:
				return HorizontalAlignment.Center;
			case AttrType.HorizAlign.Right:
				return HorizontalAlignment.Right;
			// None and any unknown value fall back to Center, so Stretch becomes None and then
			// comes back as Center.
			case AttrType.HorizAlign.None:
			default:
				return HorizontalAlignment.Center;
			}
		}

		public static AttrType.VertAlign Convert(VerticalAlignment horizAlign)
		{
			switch (horizAlign) {
			case VerticalAlignment.Top:
				return AttrType.VertAlign.Top;
			case VerticalAlignment.Center:
				return AttrType.VertAlign.Center;
			case VerticalAlignment.Bottom:
				return AttrType.VertAlign.Bottom;
			case VerticalAlignment.Stretch:
			default:
				return AttrType.VertAlign.None;
			}
		}

		public static VerticalAlignment Convert(AttrType.VertAlign vertAlign)
		{
			switch (vertAlign) {
			case AttrType.VertAlign.Top:
				return VerticalAlignment.Top;
			case AttrType.VertAlign.Center:
				return VerticalAlignment.Center;
			case AttrType.VertAlign.Bottom:
				return VerticalAlignment.Bottom;
			// As in the horizontal case, None and unknown values come back as Center, never
			// Stretch.
			case AttrType.VertAlign.None:
			default:
				return VerticalAlignment.Center;
			}
		}
	}
}
