using GalaSoft.MvvmLight;
using MultiCameraReview.DataModel.Control;

namespace MultiCameraReview.Controls.Components.ViewModel
{
    /// <summary>
    /// The time code bar: the in and out of what the preview player has open.
    /// </summary>
    public class TimeCodeComponentsViewModel : ObservableObject, ITimeCodeComponentsViewModel
    {
        private DurationUiEntity _durationUiEntity = new DurationUiEntity();

        public static ITimeCodeComponentsViewModel Instance { get; set; }

        public DurationUiEntity DurationUiEntity
        {
            get { return _durationUiEntity; }
            set { Set(() => DurationUiEntity, ref _durationUiEntity, value); }
        }
    }
}
