namespace MultiCameraReview.Common
{
    using Lib.Common.Enum;
    using Lib.Common.Time;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The MCRTimeCode_S.
    /// </summary>
    public struct MCRTimeCode_S
    {
        #region Fields

        /// <summary>
        /// The m_dw system format.
        /// </summary>
        public int m_dwSystemFormat;

        /// <summary>
        /// The m_dw tc year.
        /// </summary>
        public int m_dwTCYear;

        /// <summary>
        /// The m_dw TCM onth.
        /// </summary>
        public int m_dwTCMonth;

        /// <summary>
        /// The m_dw tcday.
        /// </summary>
        public int m_dwTCday;

        /// <summary>
        /// The m_dw TCHour.
        /// </summary>
        public int m_dwTCHour;

        /// <summary>
        /// The m_dw TCMinute.
        /// </summary>
        public int m_dwTCMinute;

        /// <summary>
        /// The m_dw TCSecond.
        /// </summary>
        public int m_dwTCSecond;

        /// <summary>
        /// The m_dw TCF rame.
        /// </summary>
        public int m_dwTCFrame;

        /// <summary>
        /// The m_dw parity.
        /// </summary>
        public int m_dwParity;

        #endregion

        #region Public Methods

        /// <summary>
        /// The ToTimeCode.
        /// </summary>
        /// <returns>
        /// The <see cref="TimeCode"/>.
        /// </returns>
        public TimeCode ToTimeCode()
        {
            // m_dwSystemFormat is cast straight to FrameRate without validation; any non-zero
            // m_dwParity counts as true.
            return new TimeCode((FrameRate)this.m_dwSystemFormat, this.m_dwTCYear, this.m_dwTCMonth, this.m_dwTCday, this.m_dwTCHour, this.m_dwTCMinute, this.m_dwTCSecond, this.m_dwTCFrame, this.m_dwParity != 0);
        }

        #endregion
    }

    /// <summary>
    /// The CustomCameraInfo_S.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct CustomCameraInfo_S
    {
        #region Fields
#pragma warning disable 169

        /// <summary>
        /// The _b channel info.
        /// </summary>
        [FieldOffset(8)]
        private bool _bChannelInfo;

        /// <summary>
        /// The _b channel info enable.
        /// </summary>
        [FieldOffset(12)]
        private bool _bChannelInfoEnable;

        /// <summary>
        /// Explicit offsets fix the byte layout: index at 0, flags at 4, 8 and 12, camera info from
        /// 16. Moving a field changes the layout seen by anything sharing this memory.
        /// </summary>
        [FieldOffset(0)]
        public int m_dwIndex;

        /// <summary>
        /// The m_b four times.
        /// </summary>
        [FieldOffset(4)]
        public bool m_bFourTimes;

        /// <summary>
        /// The m_st camera info.
        /// </summary>
        [FieldOffset(16)]
        public CameraInfo_S stCameraInfo;

#pragma warning restore 169

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether m_b channel info.
        /// </summary>
        public bool m_bChannelInfo
        {
            get
            {
                // The properties only wrap the private fields so the layout offsets stay on the
                // fields themselves.
                return this._bChannelInfo;
            }

            set
            {
                this._bChannelInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether m_b channel info enable.
        /// </summary>
        public bool m_bChannelInfoEnable
        {
            get
            {
                return this._bChannelInfoEnable;
            }

            set
            {
                this._bChannelInfoEnable = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// The CameraConfig_S.
    /// </summary>
    public class CameraConfig_S
    {
        #region Fields

        /// <summary>
        /// The m_dw channel num.
        /// </summary>
        public uint m_dwChannelNum;

        /// <summary>
        /// The m_dw enable num.
        /// </summary>
        public uint m_dwEnableNum;

        /// <summary>
        /// The m_cameras.
        /// </summary>
        public CustomCameraInfo_S[] m_Cameras;

        #endregion
    }
}
