/*
 * Maps each ColorSchemeStyle to a Color in a dictionary. The indexer returns the default Color for
 * a style that was never added.
 */
using System;
using System.Windows.Media;
using System.Collections;
using System.Collections.Generic;

namespace Talretec.Controls.Widgets
{
	public sealed class ColorScheme : IEnumerable, IDisposable
	{
		private Dictionary<ColorSchemeStyle, Color> items;

		public string Name { get; set; }

		public int Count { get { return items.Count; } }
		public Color this[ColorSchemeStyle colorSchemeStyle]
		{
			get
			{
				Color color;
				items.TryGetValue(colorSchemeStyle, out color);
				return color;
			}
		}

		public ColorScheme()
		{
			items = new Dictionary<ColorSchemeStyle, Color>();
		}

		/// <summary>
		/// Copies by walking the enum from Dark1 to FollowedHyperlink. Every style in that range
		/// gets an entry, with the default Color where the source had none, and styles outside the
		/// range are not copied.
		/// </summary>
		public ColorScheme(ColorScheme colorScheme)
		{
			items = new Dictionary<ColorSchemeStyle, Color>();
			this.Name = colorScheme.Name;
			for (ColorSchemeStyle style = ColorSchemeStyle.Dark1; style <= ColorSchemeStyle.FollowedHyperlink; ++style)
			{
				Add(style, colorScheme[style]);
			}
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

			if (disposing)
			{
				if(items != null)
				{
					items.Clear();
					items = null;
				}
				this.Name = null;
			}
			disposed = true;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		/// <summary>
		/// Dictionary.Add throws on a style that is already present; SetAt replaces the entry
		/// instead.
		/// </summary>
		public void Add(ColorSchemeStyle colorSchemeStyle, Color color)
		{
			items.Add(colorSchemeStyle, color);
		}

		public void SetAt(ColorSchemeStyle colorSchemeStyle, Color color)
		{
			if (items.ContainsKey(colorSchemeStyle))
				items.Remove(colorSchemeStyle);
			items.Add(colorSchemeStyle, color);
		}
	}
}
