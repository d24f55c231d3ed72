using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Common.Message;

namespace MultiCameraReview.Controls.Components.ViewModel
{
    /// <summary>
    /// The events pane of the main window: the warnings the components send, newest first.
    /// </summary>
    public class EventViewModel : IEventViewModel
    {
        public EventViewModel()
        {
            Events = new ObservableCollection<string>();
            Messenger.Default.Register<SendToWarningMessage>(this, message =>
                Events.Insert(0, string.Format("{0:HH:mm:ss} {1}", DateTime.Now, message.MessageContent)));
        }

        public static IEventViewModel Instance { get; set; }

        public ObservableCollection<string> Events { get; private set; }
    }
}
