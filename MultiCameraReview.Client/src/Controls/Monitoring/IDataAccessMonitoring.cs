using MultiCameraReview.DataModel.Monitoring.Native;

namespace MultiCameraReview.Controls.Monitoring
{
    /// <summary>
    /// Receives the data-access snapshot of the recorders and processes and publishes it as messages.
    /// </summary>
    public interface IDataAccessMonitoring
    {
        void NotifyDataChanged(NativeDataAccessInfo newData);
    }
}
