using System;
using Lib.Common.Enum;

namespace TORBETOR.MultiReview.Application
{
    /// <summary>
    /// One cell of the clip grid: the clip at page/bank/index on a camera. Its duration is in
    /// fields (50 a second in PAL, 59.94 in NTSC).
    /// </summary>
    public class Clip
    {
        private const string EmptyClip = "Empty Clip";

        public Clip(byte page, byte bank, byte index, char channel)
        {
            Page = page;
            Bank = bank;
            Index = index;
            Channel = channel;
        }

        public byte Page { get; private set; }

        public byte Bank { get; private set; }

        public byte Index { get; private set; }

        public char Channel { get; private set; }

        public string Name { get; private set; }

        public ulong Duration { get; private set; }

        public FrameRate FrameRate { get; private set; }

        /// <summary>
        /// Name and length as the grid cell shows them.
        /// </summary>
        public string Properties
        {
            get { return Duration == 0 ? EmptyClip : string.Format("{0}\n{1}", Name, GetDurationAsString()); }
        }

        public void SetInfo(string name, ulong duration, FrameRate frameRate)
        {
            Name = name;
            Duration = duration;
            FrameRate = frameRate;
        }

        /// <summary>
        /// The LSM position: page, bank and index as decimal digits (page 1, bank 2, index 3 is 123).
        /// </summary>
        public uint GetPos()
        {
            return (uint)(Page * 100 + Bank * 10 + Index);
        }

        /// <summary>
        /// Clips of an NTSC server are 29.97 drop frame.
        /// </summary>
        public bool IsDrop()
        {
            return FrameRate == FrameRate.NTSC || FrameRate == FrameRate.NTSCDrop;
        }

        public TimeSpan GetDuration()
        {
            var fieldsPerSecond = IsDrop() ? 60000d / 1001d : 50d;
            return TimeSpan.FromMilliseconds(Math.Floor(Duration * 1000d / fieldsPerSecond));
        }

        /// <summary>
        /// "mm:ss", or "hh:mm:ss" from one hour on.
        /// </summary>
        public string GetDurationAsString()
        {
            var duration = GetDuration();
            return duration.TotalHours >= 1 ? duration.ToString(@"hh\:mm\:ss") : duration.ToString(@"mm\:ss");
        }
    }
}
