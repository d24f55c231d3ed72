using System.Windows.Threading;

namespace Lib.Base
{
    /// <summary>
    /// Lets the current dispatcher run its queued work down to a priority before going on.
    /// </summary>
    public static class DispatcherPriorityExtensions
    {
        /// <summary>
        /// Runs a nested dispatcher frame until every operation queued above this priority has run.
        /// </summary>
        public static void PushFrame(this DispatcherPriority priority)
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(priority, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
