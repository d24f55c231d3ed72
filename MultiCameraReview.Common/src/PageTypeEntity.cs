/*
 * Wraps a page type and its display name as an observable tab entry, with a selected flag and an
 * editing flag fixed at construction. The identifier, display value and selection setters ignore
 * unchanged values and raise PropertyChanging before storing and PropertyChanged after, so bound
 * views see only real changes. An empty display value is replaced by a default label, and GetIndex
 * turns the page type into a one-based number.
 */
using System.ComponentModel;
using GalaSoft.MvvmLight;
using Lib.Base;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// 页面类型实体。
    /// </summary>
    public class PageTypeEntity : ObservableObject
    {
        /// <summary>
        /// The single-argument constructor passes string.Empty, so entities built that way always
        /// show this label.
        /// </summary>
        const string DefaultDisplay = "No Name";
        private string _value;
        /// <summary>
        /// 页面类型。
        /// </summary>
        [Description("PageIdentifier")]
        public MultiCameraReview.Common.Message.PageType PageIdentifier
        {
            get { return this._pageType; }
            set
            {
                // Returning early on an equal value stops both notifications from firing for a
                // no-op set.
                if (this._pageType == value)
                {
                    return;
                }

                this.RaisePropertyChanging(() => this.PageIdentifier);
                this._pageType = value;
                this.RaisePropertyChanged(() => this.PageIdentifier);
            }
        }
        /// <summary>
        /// 页面类型。
        /// </summary>
        private MultiCameraReview.Common.Message.PageType _pageType = MultiCameraReview.Common.Message.PageType.PageNone;
        /// <summary>
        /// 获取页面类型结构体。
        /// </summary>
        /// <param name="pageNone"> 页面类型。 </param>
        /// <param name="pageDisplay"> 页面名称。 </param>
        /// <param name="isEditing"> 编辑状态。 </param>
        public PageTypeEntity(MultiCameraReview.Common.Message.PageType pageNone, string pageDisplay, bool isEditing = false)
        {
            this.PageIdentifier = pageNone;
            this.Value = pageDisplay;
            // _isSelected already defaults to false, so this assignment hits the early return and
            // raises nothing.
            this.IsSelected = false;
            this.IsEditing = isEditing;
        }

        /// <summary>
        /// 获取或设置值。
        /// </summary>
        [Description("Value")]
        public string Value
        {
            get
            {
                return this._value;
            }

            set
            {
                // An empty name becomes DefaultDisplay before the equality check, so setting "" on
                // an entity already showing "No Name" raises no notification.
                if (value.IsNullOrEmpty())
                {
                    value = DefaultDisplay;
                }

                if (this._value == value)
                {
                    return;
                }

                this.RaisePropertyChanging(() => this.Value);
                this._value = value;
                this.RaisePropertyChanged(() => this.Value);
            }
        }

        /// <summary>
        /// 实例化<see cref="PageTypeEntity"/>类。
        /// </summary>
        /// <param name="pageNone"> 页面类型实体。 </param>
        public PageTypeEntity(MultiCameraReview.Common.Message.PageType pageNone)
            : this(pageNone, string.Empty, false)
        {
        }

        private bool _isSelected;
        /// <summary>
        /// 获取或设置是否选中。
        /// </summary>
        [Description("IsSelected")]
        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                if (this._isSelected == value)
                {
                    return;
                }

                this.RaisePropertyChanging(() => this.IsSelected);
                this._isSelected = value;
                this.RaisePropertyChanged(() => this.IsSelected);
            }
        }

        /// <summary>
        /// 获取或设置是否是编辑状态。
        /// </summary>
        public bool IsEditing { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether 是否手动切换下面的Tab，否则是View中手动点击触发。
        /// </summary>
        public bool IsChangeFromCode { get; set; }

        /// <summary>
        /// Defines the GetIndex.
        /// </summary>
        /// <returns> 返回序号。 </returns>
        public int GetIndex()
        {
            // Adds one to the enum's underlying value, so a page type whose value is 0 gives 1.
            return (int)this.PageIdentifier + 1;
        }
    }
}
