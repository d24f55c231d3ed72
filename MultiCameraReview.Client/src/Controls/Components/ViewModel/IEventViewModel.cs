using System.Collections.ObjectModel;

namespace MultiCameraReview.Controls.Components.ViewModel
{
    public interface IEventViewModel
    {
        ObservableCollection<string> Events { get; }
    }
}
