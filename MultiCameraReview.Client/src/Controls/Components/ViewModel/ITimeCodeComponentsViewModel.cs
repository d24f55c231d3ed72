using MultiCameraReview.DataModel.Control;

namespace MultiCameraReview.Controls.Components.ViewModel
{
    public interface ITimeCodeComponentsViewModel
    {
        DurationUiEntity DurationUiEntity { get; set; }
    }
}
