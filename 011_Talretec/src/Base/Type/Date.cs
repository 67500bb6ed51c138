using System;

namespace Talretec.Base.Type
{
    /// <summary>
    /// A calendar day (no time of day), as stamped on files such as the package parts that
    /// Talretec.Util.PathUtil.SetCreationTime/SetModifiedTime write.
    /// </summary>
    public sealed class Date
    {
        public int Year { get; private set; }

        public int Month { get; private set; }

        public int Day { get; private set; }

        private Date(int year, int month, int day)
        {
            Year = year;
            Month = month;
            Day = day;
        }

        /// <summary>
        /// Throws when the three numbers do not name a day of the calendar.
        /// </summary>
        public static Date Create(int year, int month, int day)
        {
            Debug.AssertThrow(1 <= month && month <= 12 && 1 <= day && day <= DateTime.DaysInMonth(year, month), ErrorCode.InvalidArgument);
            return new Date(year, month, day);
        }

        /// <summary>
        /// Midnight, local time, of this day.
        /// </summary>
        public DateTime ToDateTime()
        {
            return new DateTime(Year, Month, Day, 0, 0, 0, DateTimeKind.Local);
        }
    }
}
