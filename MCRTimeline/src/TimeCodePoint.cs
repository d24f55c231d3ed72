/*
 * Converts between timecodes and the double positions a timeline curve works with, measuring every
 * position in fields from the guard-band start. The base length is the guard band's span in
 * fields, and the start and end items are the guard-band bounds. The play start and end are
 * stored, but only StartTimeCode's frame rate is used when converting back.
 */
using System;
using Lib.Common.Time;
using System.Windows;

namespace MCRTimeline
{
	/// <summary>TimeCodeデータをTimelineCurveで扱う点データに変換するためのクラス</summary>
	public sealed class TimeCodePoint : Timeline.TimelinePointSource
	{
		/// <summary>
		/// <see cref="TimeCodePoint"/>を初期化する
		/// </summary>
		/// <param name="startTimeCode">開始TimeCode</param>
		/// <param name="endTimeCode">終了TimeCode</param>
		/// <param name="gstartTimeCode">GardBand開始TimeCode</param>
		/// <param name="gendTimeCode">GardBand終了TimeCode</param>
		public TimeCodePoint(TimeCode startTimeCode, TimeCode endTimeCode, TimeCode gstartTimeCode, TimeCode gendTimeCode) : base(GetAllLength(gstartTimeCode, gendTimeCode), false)
		{
			StartTimeCode = startTimeCode;
			EndTimeCode = endTimeCode;
			GardBandStartTimeCode = gstartTimeCode;
			GardBandEndTimeCode = gendTimeCode;
		}

		/// <summary>
		/// <see cref="TimeCodePoint"/>を初期化する
		/// </summary>
		/// <param name="gstartTimeCode">GardBand開始TimeCode</param>
		/// <param name="gendTimeCode">GardBand終了TimeCode</param>
		public TimeCodePoint(TimeCode gstartTimeCode, TimeCode gendTimeCode) : this(gstartTimeCode, gendTimeCode, gstartTimeCode, gendTimeCode)
		{
		}

		private static double GetAllLength(TimeCode startTimeCode, TimeCode endTimeCode)
		{
			// There is no ordering check: an end before the start gives a negative length.
			return (endTimeCode.ToTotalFields() - startTimeCode.ToTotalFields());
		}

        public override double ConvertPointFromItem(object currentItem)
		{
			// Anything else, null included, throws ArgumentException.
			if (currentItem is TimeCode) {
				var data = (TimeCode)currentItem;
                // Example: with the guard-band start at 1000 fields and an item at 1030 fields,
                // the point is 30.0.
                return (double)(data.ToTotalFields() - GardBandStartTimeCode.ToTotalFields());
			} else {
				throw new ArgumentException("currentItem type must is TimeCode.");
			}
		}
        
        /// <summary>
        /// Treats the point as a field offset from the guard band start,
        /// and uses the start timecode's frame rate. Convert.ToInt64 rounds to nearest, with halves
        /// going to even.
        /// </summary>
        public override object ConvertItemFromPoint(double currentIndex)
		{
			return TimeCode.FromTotalFields(Convert.ToInt64(currentIndex) + GardBandStartTimeCode.ToTotalFields(), StartTimeCode.FrameRate);
		}

        public override object GetPointInfo(double currentIndex)
		{
			// Same arithmetic as ConvertItemFromPoint, but it returns a display string: point 30.4
			// rounds to 30, and adding 1000 gives 1030 fields.
			var value = Convert.ToInt64(currentIndex) + GardBandStartTimeCode.ToTotalFields();
			var tc = StartTimeCode;
			tc = TimeCode.FromTotalFields(value, tc.FrameRate);
			return tc.ToStringWithoutDateMax24Hour();
		}

		public override object StartItem
		{
			get { return GardBandStartTimeCode; }
		}
		
		public override object EndItem
		{
			get { return GardBandEndTimeCode; }
		}
		
		/// <summary>
		/// Zero, because positions are already measured from the guard-band start.
		/// </summary>
		public override double StartPointOffset
		{
			get { return 0; }
		}

		public TimeCode StartTimeCode { get; private set; }

		public TimeCode EndTimeCode { get; private set; }

		public TimeCode GardBandStartTimeCode { get; private set; }

		public TimeCode GardBandEndTimeCode { get; private set; }
	}
}
