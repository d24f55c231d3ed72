using System.Collections.Generic;
using Lib.Common.Enum;

namespace TORBETOR.MultiReview.Application
{
    /// <summary>
    /// One bank of a clip grid page: 10 rows (LSM index 1..9, then 0) of 12 cameras (A..L).
    /// </summary>
    public class Bank
    {
        public const int RowCount = 10;
        public const int CameraCount = 12;

        private readonly List<Clip> _clips = new List<Clip>();

        public Bank(byte page, byte bank)
        {
            for (var row = 0; row < RowCount; row++)
            {
                for (var camera = 0; camera < CameraCount; camera++)
                {
                    _clips.Add(new Clip(page, bank, (byte)((row + 1) % RowCount), (char)('A' + camera)));
                }
            }
        }

        public IEnumerable<Clip> Clips
        {
            get { return _clips; }
        }

        /// <summary>
        /// Row is the LSM index of the clip: 1..9 are the first nine rows, 0 the tenth.
        /// </summary>
        public void SetInfo(byte row, char camera, string clipName, ulong duration, FrameRate frameRate)
        {
            var rowIndex = (row + RowCount - 1) % RowCount;
            var cameraIndex = char.ToUpperInvariant(camera) - 'A';
            if (cameraIndex < 0 || cameraIndex >= CameraCount)
            {
                return;
            }
            _clips[rowIndex * CameraCount + cameraIndex].SetInfo(clipName, duration, frameRate);
        }
    }
}
