/*
 * Keeps two timeline values in memory, the scroll position (default 0) and the seconds unit size
 * (default 2.5). Both are read and written by property id. The int overload of GetProperty returns
 * either value boxed and null for other ids, while the two typed getters each accept one id and
 * throw ArgumentOutOfRangeException for the rest. Dispose only sets a flag.
 */
using Hsl.Define;
using System;

namespace Hsl
{
	class HslWorkspaceProperty : IDisposable
	{
		// The property ids under this class's name (the actors write HslWorkspaceProperty.X).
		public const HslDef.HslWorkspaceProperty HSL_TIMELINE_SCROLL_POSITION = HslDef.HslWorkspaceProperty.HSL_TIMELINE_SCROLL_POSITION;
		public const HslDef.HslWorkspaceProperty HSL_TIMELINE_SECONDS_UNITSIZE = HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE;

		private double ScrollPosition { get; set; }
		private double SecondsUnitSize { get; set; }

		#region 생성자
		public HslWorkspaceProperty()
		{
			ScrollPosition = 0;
			SecondsUnitSize = 2.5;	// 기본 2.5 를 셋팅.
		}
		#endregion

		#region IDisposable 멤버
		private bool disposed;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			disposed = true;
		}
		#endregion

		public object GetProperty(int id)
		{
			// The int is cast to the enum without a range check, so an unknown id falls through to
			// null instead of throwing.
			switch ((HslDef.HslWorkspaceProperty)id)
			{
				case HslDef.HslWorkspaceProperty.HSL_TIMELINE_SCROLL_POSITION:
					// The double comes back boxed, so callers unbox it, e.g.
					// (double)GetProperty(id).
					return ScrollPosition;
				case HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE:
					return SecondsUnitSize;
			}

			return null;
		}

		/// <summary>
		/// Any other id is ignored without error.
		/// </summary>
		internal void SetProperty(HslDef.HslWorkspaceProperty workspaceProperty, double p)
		{
			switch (workspaceProperty)
			{
				case HslDef.HslWorkspaceProperty.HSL_TIMELINE_SCROLL_POSITION:
					ScrollPosition = p;
					break;
				case HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE:
					SecondsUnitSize = p;
					break;
			}

		}

		/// <summary>
		/// An enum argument picks this overload and an int picks the object one. This overload
		/// serves only the seconds unit size; the scroll position must be read through
		/// GetDoubleProperty.
		/// </summary>
		internal double GetProperty(HslDef.HslWorkspaceProperty workspaceProperty)
		{
			switch (workspaceProperty)
			{
				case HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE:
					return SecondsUnitSize;
				default:
					break;
			}

			throw new ArgumentOutOfRangeException("workspaceProperty");
		}

		/// <summary>
		/// Serves only the scroll position; asking for the seconds unit size here throws.
		/// </summary>
		internal double GetDoubleProperty(HslDef.HslWorkspaceProperty workspaceProperty)
		{
			switch (workspaceProperty)
			{
				case HslDef.HslWorkspaceProperty.HSL_TIMELINE_SCROLL_POSITION:
					return ScrollPosition;
				default:
					break;
			}

			throw new ArgumentOutOfRangeException("workspaceProperty");
		}
	}
}
