/*
 * Pairs a theme index with a color, starting at index 0 and black until set.
 */
using System;

using System.Windows.Media;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{
	public sealed class ColorThemeInfo
	{
		public ColorThemeInfo()
		{
			this.Index = 0;
			this.Color = Colors.Black; // 기본 색상
		}

		public int Index { get; set; }		

		public Color Color { get; set; }
	}
}
