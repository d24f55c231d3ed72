namespace MultiCameraReview.Common
{
    using GalaSoft.MvvmLight;

    /// <summary>
    /// The AutoClipTemplate.
    /// </summary>
    public class AutoClipTemplate : ObservableObject
    {
        /// <summary>
        /// Set through the constructor, so the parameterless form starts with IsCustom false.
        /// </summary>
        private bool _isCustom;

        private string _content;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoClipTemplate"/> class.
        /// </summary>
        public AutoClipTemplate()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoClipTemplate"/> class.
        /// </summary>
        /// <param name="isCustom">
        /// The isCustom.
        /// </param>
        public AutoClipTemplate(bool isCustom)
        {
            // Raises no change notification; the object is not yet observed during construction.
            this._isCustom = isCustom;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets 内容。
        /// </summary>
        public string Content
        {
            get
            {
                return this._content;
            }
            set
            {
                // No equality check, so assigning the same text still raises PropertyChanged.
                this._content = value;
                this.RaisePropertyChanged(() => this.Content);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is custom.
        /// </summary>
        public bool IsCustom
        {
            get
            {
                return this._isCustom;
            }
            set
            {
                // Like Content, notifies on every assignment even when the value is unchanged.
                this._isCustom = value;
                this.RaisePropertyChanged(() => this.IsCustom);
            }


        }

        #endregion
    }
}
