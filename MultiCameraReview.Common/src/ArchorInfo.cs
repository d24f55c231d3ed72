/*
 * Holds two visibility values, ArchorTopVisible and ArchorBtnVisible, as a bindable object. Both
 * start Collapsed.
 */
using GalaSoft.MvvmLight;
using System.Windows;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// 拖慢结构
    /// </summary>
    public class ArchorInfo : ObservableObject
    {
        public ArchorInfo()
        {
            ArchorTopVisible = Visibility.Collapsed;
            ArchorBtnVisible = Visibility.Collapsed;
        }

        Visibility _archorTopVisible;

        public Visibility ArchorTopVisible
        {
            get
            {
                return _archorTopVisible;
            }
            set
            {
                _archorTopVisible = value;
                // There is no equality check, so assigning the current value still raises a change
                // notification to bindings; ArchorBtnVisible behaves the same way.
                RaisePropertyChanged(() => this.ArchorTopVisible);
            }
        }

        Visibility _archorBtnVisible;

        public Visibility ArchorBtnVisible
        {
            get
            {
                return _archorBtnVisible;
            }
            set
            {
                _archorBtnVisible = value;
                RaisePropertyChanged(() => this.ArchorBtnVisible);
            }
        }

    }
}
