using GalaSoft.MvvmLight;

namespace MultiCameraReview.DataModel.Control
{
    /// <summary>
    /// In and out time codes of what the preview player has open, as the time code bar shows them.
    /// </summary>
    public class DurationUiEntity : ObservableObject
    {
        private string _tcIn;
        private string _tcOut;

        public string TcIn
        {
            get { return _tcIn; }
            set { Set(() => TcIn, ref _tcIn, value); }
        }

        public string TcOut
        {
            get { return _tcOut; }
            set { Set(() => TcOut, ref _tcOut, value); }
        }
    }
}
