using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Lib.Base
{
    /// <summary>
    /// Runs work on the UI thread: the dispatcher of the WPF application, or, where there is no
    /// application, of the thread that first asks.
    /// </summary>
    public static class DispatcherHelper
    {
        private static Dispatcher _uiDispatcher;

        public static Dispatcher UiDispatcher
        {
            get
            {
                if (_uiDispatcher == null)
                {
                    _uiDispatcher = ApplicationDispatcher() ?? Dispatcher.CurrentDispatcher;
                }
                return _uiDispatcher;
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and returns when it is done.
        /// </summary>
        public static void InvokeOnUi(Action action)
        {
            if (UiDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UiDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
        }

        /// <summary>
        /// Runs the action now when on the UI thread, else queues it there.
        /// </summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (UiDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                BeginInvoke(action);
            }
        }

        public static DispatcherOperation BeginInvoke(Action action)
        {
            return UiDispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }

        /// <summary>
        /// Queues the action on the UI thread; the task ends when it has run.
        /// </summary>
        public static Task InvokeAsync(Action action)
        {
            var done = new TaskCompletionSource<object>();
            BeginInvoke(() =>
            {
                try
                {
                    action();
                    done.SetResult(null);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }

        private static Dispatcher ApplicationDispatcher()
        {
            try
            {
                return CurrentApplicationDispatcher();
            }
            catch (FileNotFoundException)
            {
                // No PresentationFramework (Mono): there is no WPF application.
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dispatcher CurrentApplicationDispatcher()
        {
            var application = System.Windows.Application.Current;
            return application != null ? application.Dispatcher : null;
        }
    }
}
