using System.Threading.Tasks;
using Lib.Common.Time;
using MultiCameraReview.Common;
using MultiCameraReview.Common.Message;

namespace MultiCameraReview.Controls.Components
{
    public interface ISoftwarePlayerManager
    {
        bool IsActive { get; }

        bool IsRecorderOrClipAlreadyLoaded { get; set; }

        Task View(ClipInfo clipInfo, string markIn = null, string markOut = null);

        Task ShowAsync(bool activate);

        bool Execute(ComwrapperMessage message);

        bool IsVisible();

        void SelectInMosaicLoadedRecorder();

        void GoToTc(TimeCode timeCode);
    }
}
