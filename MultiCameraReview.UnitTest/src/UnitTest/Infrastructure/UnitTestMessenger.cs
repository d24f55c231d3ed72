/*
 * Records messages in memory instead of delivering them. Both single-message send methods append
 * the message to SentMessages, so a test can check what was sent. The params overloads discard
 * their arguments, and reading Messenger throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Core.Core.Messenger;
using System.Threading.Tasks;

namespace MultiCameraReview.UnitTest.Infrastructure
{
    public class UnitTestMessenger : IMultireviewMessenger
    {
        public UnitTestMessenger()
        {
            // Starts empty; the list is public and settable, so tests can read or replace it
            // between checks.
            this.SentMessages = new List<object>();
            Console.WriteLine("UnitTestMessenger initialized");
        }

        /// <summary>
        /// Gets or sets sent messages.
        /// </summary>
        public List<object> SentMessages { get; set; }

        #region Implement IMultireviewMessenger
        public Task SendMessage<T>(T t) where T : class
        {
            SentMessages.Add(t);
            // The returned task is already completed, so a caller awaiting it resumes at once.
            return Task.FromResult(0);
        }

        /// <summary>
        /// The arguments are ignored, so nothing is recorded for this form.
        /// </summary>
        public void SendMessage<T>(params object[] @params) where T : class
        {
        }

        public void SendMessageOnUI<T>(T t) where T : class
        {
            // The message is added at once on the calling thread, with no UI dispatch.
            SentMessages.Add(t);
        }

        public void SendMessageOnUI<T>(params object[] @params) where T : class
        {
        }

        public IMessenger Messenger
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
