namespace MultiCameraReview.Common
{
    using System;

    using GalaSoft.MvvmLight;

    /// <summary>
    ///  Transition Duration.
    /// </summary>
    [Serializable]
    public class TransitionDuration : ObservableObject
    {
        #region Public Properties

        private int _second;

        /// <summary>
        /// Gets or sets 秒数。
        /// </summary>
        public int Second
        {
            get
            {
                return _second;
            }

            set
            {
                // Out-of-range assignments are dropped silently, so the previous value stays and
                // no change is raised.
                if (this._second == value)
                {
                    return;
                }
                if (value < 0)
                {
                    return;
                }

                // Seconds are limited to 0 through 59; a value of 60 is ignored rather than
                // carried into minutes.
                if (value > 59)
                {
                    return;
                }

                this._second = value;
                this.RaisePropertyChanged(() => this.Second);
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// 帧数。
        /// </summary>
        private int _frame;
        /// <summary>
        /// Gets or sets 帧数。
        /// </summary>
        public int Frame
        {
            get
            {
                return this._frame;
            }

            set
            {
                if (this._frame == value)
                {
                    return;
                }

                // Frames have only a lower bound; no check against the frame rate here.
                if (value < 0)
                {
                    return;
                }

                this._frame = value;
                this.RaisePropertyChanged(() => this.Frame);
            }
        }


        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransitionDuration"/> class.
        /// </summary>
        public TransitionDuration()
        {
            // Fields are set directly to skip the range checks and notifications; default is 0
            // seconds and 10 frames.
            this._frame = TransitionDurationHelper.DefaultFrame;
            this._second = TransitionDurationHelper.DefaultSecond;
        }

        #region Methods
        /// <summary>
        /// The Equals.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> 是否相等。
        /// </returns>
        public override bool Equals(object obj)
        {
            var temp = obj as TransitionDuration;
            if (temp == null)
            {
                return false;
            }

            // Equals is overridden without GetHashCode, so two equal instances may hash
            // differently in dictionaries.
            return temp.Frame == this.Frame && temp.Second == this.Second;
        }

        /// <summary>
        /// The ToString.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/> 字符。
        /// </returns>
        public override string ToString()
        {
            // Formatted as "second:frame" with no padding, for example 0 seconds and 10 frames
            // gives "0:10".
            return this._second + ":" + this._frame;
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// The TransitionDurationHelper.
    /// </summary>
    public class TransitionDurationHelper
    {
        #region Fields

        /// <summary>
        /// The DefaultFrame.
        /// </summary>
        public const int DefaultFrame = 10;

        /// <summary>
        /// The DefaultSecond.
        /// </summary>
        public const int DefaultSecond = 0;

        #endregion
    }
}
