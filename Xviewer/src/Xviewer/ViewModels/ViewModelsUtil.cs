/*
 * Static helpers shared by the view models: a depth-first search of the WPF visual tree, a way to
 * make commands re-check CanExecute from any thread, background execution of delegates, player
 * error reporting and two readiness checks. The keyed AsyncRun keeps one long-lived
 * BackgroundWorker per token in a static dictionary. Each call stores the newest delegate and
 * signals that worker, which runs it and then waits again, so calls arriving during a run collapse
 * into one further run of the latest delegate. Calling it with a null delegate stops and forgets
 * that token's worker.
 */
using TORBETOR.Player.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Xviewer.Log;
using Xviewer.Metadata;
using Xviewer.Services;

namespace Xviewer.ViewModels
{
    public class ViewModelsUtil
    {
        /// <summary>
        /// Recursively search for the first child of a specified class T and name.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            // Confirm parent is valid.
            if (parent == null)
                return null;

            // Stays null when nothing matches, which the caller sees as not found.
            T foundChild = null;

            // Children are visited in index order and searched depth first, so the first match in
            // that order wins.
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                // If the child is not of the request child type, then recursively traverse down to find the child
                T childType = child as T;
                // Only children of another type are searched below; a child of type T whose name
                // does not match is skipped together with everything beneath it.
                if (childType == null)
                {
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child.
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    // A child that is not a FrameworkElement has no Name, so it can never match a
                    // given name.
                    FrameworkElement frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    // A null or empty name matches the first T found, whatever its name.
                    foundChild = (T)child;
                    break;
                }
            }
            return foundChild;
        }

        public static void RaiseInvalidateRequerySuggested()
        {
            // Off the UI thread the requery is posted asynchronously to the dispatcher; with no
            // application, or already on the UI thread, it runs at once.
            if (Application.Current != null && Application.Current.Dispatcher != null && !Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(CommandManager.InvalidateRequerySuggested));
            }
            else
            {
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public static void AsyncRun(Delegate method)
        {
            // A new worker per call; DynamicInvoke with no arguments means the delegate must take
            // no parameters.
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += (param, param1) =>
                                 {
                                     method.DynamicInvoke();
                                 };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// One worker per token, added on the first keyed call and removed when the token is called
        /// with a null delegate.
        /// </summary>
        private static Dictionary<string, WorkerThread> _workers = new Dictionary<string, WorkerThread>();

        public static void AsyncRun(string token, Delegate method)
        {
            if (method == null)
            {
                WorkerThread work;
                if (_workers.TryGetValue(token, out work))
                {
                    // Shutdown is set before go, so the woken loop sees it and exits; in the other
                    // order the loop could wake, find no shutdown and run the delegate once more.
                    work._shutdownEvent.Set();
                    work._goEvent.Set();
                    _workers.Remove(token);
                }
            }
            else
            {
                WorkerThread work;
                // The first call for a token creates the worker and starts its loop.
                if (!_workers.TryGetValue(token, out work))
                {
                    work = new WorkerThread();
                    _workers.Add(token, work);

                    work._backgroundWorker.DoWork += (param, param1) =>
                                                         {
                                                             // An infinite wait, so the loop sleeps until go is
                                                             // set.
                                                             while (work._goEvent.WaitOne(-1))
                                                             {
                                                                 // The request is cleared before the run, so one that
                                                                 // arrives while the delegate runs starts another run.
                                                                 work._goEvent.Reset();

                                                                 // A zero timeout only tests the event without
                                                                 // blocking.
                                                                 if (work._shutdownEvent.WaitOne(0))
                                                                 {
                                                                     break;
                                                                 }

                                                                 try
                                                                 {
                                                                     // _method is read at run time, so the most recently
                                                                     // stored delegate runs.
                                                                     work._method.DynamicInvoke();
                                                                 }
                                                                 catch (Exception ex)
                                                                 {
                                                                     // DynamicInvoke wraps what the delegate throws, so
                                                                     // the inner message is logged; catching keeps the
                                                                     // loop alive for later requests.
                                                                     CLog.Log.AddError("AsyncRun \"{0}\"", (ex.InnerException ?? ex).Message);
                                                                 }
                                                             }
                                                         };
                    work._backgroundWorker.RunWorkerAsync();
                }

                // The delegate is stored before go is set so the run sees it. Example: A starts
                // running, then B and C arrive; _method ends as C and go is set, so after A
                // exactly one more run follows, of C.
                work._method = method;
                work._goEvent.Set();
            }            
        }

        public static void ShowOKMsgBox(IDialogService dialogService, string msg1, string msg2)
        {
            // MvvmLight runs the lambda at once on the UI thread, otherwise posts it there.
            GalaSoft.MvvmLight.Threading.DispatcherHelper.CheckBeginInvokeOnUI(
                () => dialogService.Show(msg1, msg2, MessageBoxImage.Error, MessageBoxButton.OK));
        }

        public static void PlayerController_Error(IDialogService dialogService, object sender, ErrorEventArgs e)
        {
            // Every error is logged and the log written out; only a metadata lock also gets a
            // dialog.
            CLog.Log.AddError("PlayerController \"{0}\"", e.GetException().Message);
            CLog.Log.DoWriteLog();

            if (e.GetException() is MetadataLockException)
            {
                ShowOKMsgBox(dialogService, "The xml metadata file is currently used by another application." + Environment.NewLine +
                    "Please try again later...", "Error");
            }
        }

        public static bool IsOpen(IPlayerController playerController)
        {
            return playerController != null && playerController.IsOpen;
        }

        public static bool AreMetadataReady(IPlayerController playerController, MetadataViewModel metadataViewModel)
        {
            // Readiness is taken as a non-zero ShortDuration.
            return playerController != null && metadataViewModel.ShortDuration != 0;
        }

        /// <summary>
        /// State shared between the AsyncRun caller and the worker loop.
        /// </summary>
        private class WorkerThread
        {
            public BackgroundWorker _backgroundWorker = new BackgroundWorker();
            public Delegate _method;

            public ManualResetEvent _shutdownEvent = new ManualResetEvent(false);
            /// <summary>
            /// Manual reset, so a signal given while the delegate runs stays set until the loop
            /// resets it and is not lost.
            /// </summary>
            public ManualResetEvent _goEvent = new ManualResetEvent(false);

        }
    }
}
