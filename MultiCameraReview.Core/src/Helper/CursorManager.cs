using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Lib.Base;

namespace MultiCameraReview.Core.Helper
{
    public static class CursorManager
    {
        /// <summary>
        /// A null element only logs an error, and the action still runs. It runs on the UI thread
        /// before the cursor is reset, so the wait cursor shows while it works.
        /// </summary>
        public static void PerformTimeConsumingOperation(this FrameworkElement frameworkElement, Action action)
        {
            bool isCursorChanged = false;
            if (frameworkElement == null)
            {
                LogWriter.Write(TraceEventType.Error, "CursorManager::PerformTimeConsumingOperation Main Host is Null,CursorManager not work!");
            }   
            else
            {
                frameworkElement.Cursor = Cursors.Wait;
                isCursorChanged = true;
            }
            try
            {
                DispatcherHelper.InvokeOnUi(action);
            }
            catch (Exception ex)
            {
                LogWriter.Write(TraceEventType.Critical, "CursorManager::PerformTimeConsumingOperation " + ex.Message, ex);
            }
            finally
            {
                // Resets to Arrow only when this method set Wait and the cursor still shows Wait,
                // so a cursor someone else set meanwhile is kept.
                if (isCursorChanged && frameworkElement.Cursor == Cursors.Wait)
                {
                    frameworkElement.Cursor = Cursors.Arrow;
                }
            }

        }
    }
}
