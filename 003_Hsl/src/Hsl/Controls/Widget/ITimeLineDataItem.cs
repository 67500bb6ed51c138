/*
 * Data that a timeline row exposes: bar number, preset class, start and end times and line bounds,
 * repeat and text-delay settings, UI state, group id and an optional button icon. Every member is
 * read-write. The DateTime? members and BtnIconType may hold null, so readers must handle an unset
 * value.
 */
using System;

namespace Hsl.Controls.Widget
{
	public interface ITimeLineDataItem
	{
		uint TimelineBarNumber
		{
			get;
			set;
		}

		uint PresetClass
		{
			get;
			set;
		}

		Boolean IsIndefiniteTime
		{
			get;
			set;
		}

		Boolean IsNextClick
		{
			get;
			set;
		}

		Boolean IsNextSlide
		{
			get;
			set;
		}

		Boolean IsIndefiniteRepeatCount
		{
			get;
			set;
		}

		DateTime? StartTime
		{
			get;
			set;
		}

		DateTime? EndTime
		{
			get;
			set;
		}

		DateTime? MinLinePos
		{
			get;
			set;
		}

		DateTime? MaxLinePos
		{
			get;
			set;
		}

		uint RepeatCount
		{
			get;
			set;
		}

		uint ItemUIState
		{
			get;
			set;
		}

		Int32 GroupID
		{
			get;
			set;
		}

		ButtonIconType? BtnIconType
		{
			get;
			set;
		}

		uint TextDelayType
		{
			get;
			set;
		}

		uint TextDelay
		{
			get;
			set;
		}

		Boolean TextIsAbsoluteDelay
		{
			get;
			set;
		}

		Boolean IsTextDelayControl
		{
			get;
			set;
		}

		DateTime? TextDelayStartTime
		{
			get;
			set;
		}

		DateTime? TextDelayEndTime
		{
			get;
			set;
		}
	}
}
