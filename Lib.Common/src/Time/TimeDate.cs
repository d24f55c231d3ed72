namespace Lib.Common.Time
{
    /// <summary>
    /// The date part of a time code.
    /// </summary>
    public struct TimeDate
    {
        public TimeDate(int year, int month, int day)
        {
            this = default(TimeDate);
            Year = year;
            Month = month;
            Day = day;
        }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int Day { get; private set; }
    }
}
