using Lib.Common.Enum;

namespace Lib.Common.Time
{
    /// <summary>
    /// A time code without its date: hour to frame, field parity and frame rate.
    /// </summary>
    public struct TcTime
    {
        public TcTime(FrameRate frameRate, int hour, int minute, int second, int frame, bool parity)
        {
            this = default(TcTime);
            FrameRate = frameRate;
            Hour = hour;
            Minute = minute;
            Second = second;
            Frame = frame;
            Parity = parity;
        }

        public FrameRate FrameRate { get; private set; }

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public int Second { get; private set; }

        public int Frame { get; private set; }

        public bool Parity { get; private set; }
    }
}
